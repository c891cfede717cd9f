// Stand-in for the phone platform behind src/UnityHelper.cs: the device (channel, SIM, ids,
// version, phone and network state) and its ad, billing, gift-code, sign-in, statistics, notice
// and more-games services. None of these services is rebuilt. Billing always answers unpaid,
// restore finds nothing, gift codes are invalid and login never signs in; every call is recorded
// in Services.Calls and printed to stdout. Only a test's own call to
// Billing.AnswerNextPaymentAsPaidForTest makes one payment answer paid.
using System;
using System.Collections.Generic;

namespace PhonePlatform
{
	/// <summary>
	/// The device as the platform reports it. Plain values; the game reads them once at start.
	/// </summary>
	public static class Device
	{
		/// <summary>Game/channel id. Not one of the "zy001".."zy003" channels nor "null", so the generic billing flows run.</summary>
		public static string GameId = "standin";
		public static string ChannelId = "standin";
		/// <summary>SIM operator type; "CT" would switch the game to its China Telecom flows.</summary>
		public static string SimType = "CM";
		/// <summary>Advertising id as a device reports it when ad tracking is limited.</summary>
		public static string Idfa = "00000000-0000-0000-0000-000000000000";
		public static string Version = "1.0";
		/// <summary>Phone call state; empty while no call interrupts the game.</summary>
		public static string PhoneState = string.Empty;
		public static string Identifier = "standin-device";
		public static bool NetworkAvailable = true;
	}

	/// <summary>
	/// Records every platform call (a test reads or clears the list) and prints it.
	/// </summary>
	public static class Services
	{
		public static readonly List<string> Calls = new List<string>();

		public static void Record(string call)
		{
			lock (Calls)
			{
				Calls.Add(call);
			}
			Console.WriteLine("[platform] " + call);
		}

		public static void Statistics(string eventName)
		{
			Record("statistics " + eventName);
		}

		public static void ShowAd(int type)
		{
			Record("ad " + type);
		}

		public static void MoreGames()
		{
			Record("moregames");
		}

		public static void Notice()
		{
			Record("notice");
		}

		/// <summary>Sign-in service: never signs in.</summary>
		public static bool Login()
		{
			Record("login");
			return false;
		}

		/// <summary>Gift-code service: every code is invalid (-1 for both rewards).</summary>
		public static bool RedeemCode(string code, out int scrolls, out int coins)
		{
			Record("giftcode " + code);
			scrolls = -1;
			coins = -1;
			return false;
		}
	}

	/// <summary>
	/// Billing service: unpaid, unless a test asked for the next payment to be paid.
	/// </summary>
	public static class Billing
	{
		static bool nextPaid;

		/// <summary>For tests only: the next Pay call answers paid, once.</summary>
		public static void AnswerNextPaymentAsPaidForTest()
		{
			nextPaid = true;
		}

		public static bool Pay(string productId)
		{
			bool paid = nextPaid;
			nextPaid = false;
			Services.Record("billing " + productId + (paid ? " paid" : " unpaid"));
			return paid;
		}

		/// <summary>Restore: nothing was bought.</summary>
		public static string[] Restore()
		{
			Services.Record("restore");
			return new string[0];
		}

		public static void CancelRestore()
		{
			Services.Record("restore cancel");
		}
	}
}
