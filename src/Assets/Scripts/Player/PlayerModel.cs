/*
 * Adds role display fields to RoleConfig and exposes the last awakened instance through a static
 * field.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
	public class PlayerModel  : RoleConfig {
		public static PlayerModel instance;

		public int LifeCount = 999;
		public string ModelName = "Player1";
		public string skill = "无";
		public string description=string.Empty;
		public string Name = "马努加努";
		public string money = "6元";
		
		void Awake(){
			instance = this;
		}
	}
}
