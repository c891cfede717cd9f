/*
 * Static lookups into XML text assets under Resources. Each call loads and parses its file anew,
 * takes every element with the given tag, and reads the child whose name matches. When several
 * children match, the last one in document order wins. With no match, the default result stays: 0
 * or an empty string.
 */
using UnityEngine;
using System.Xml;

public class LoadObjectiveXMLData : MonoBehaviour {



	public static int LoadFromXml(string levelName, string objectiveName)
	{
		
		int objectiveValue = 0;

		XmlDocument xmlDocument = new XmlDocument ();
		// With no resolver, no external entities or DTDs are fetched while parsing.
		xmlDocument.XmlResolver = null;

		// Resources.Load returns null for a missing asset, which makes the .text read below throw.
		TextAsset targetsFile = (TextAsset)Resources.Load ("Objectives");
	
		xmlDocument.LoadXml (targetsFile.text);
		
		XmlNodeList nodelist = xmlDocument.GetElementsByTagName (levelName);
		
		
		foreach (XmlNode node in nodelist) {
			XmlNodeList child = node.ChildNodes;
			
			foreach(XmlNode thisnode in child)
			{
				if(thisnode.Name==objectiveName)
				{
					// int.Parse throws on text that is not a plain integer, such as an empty
					// element.
					objectiveValue=int.Parse(thisnode.InnerText);
				}
			}
			
		}
		
		return objectiveValue;
		
	}







	public static string ObjectiveDescription(string xmlName, int objectiveId, string language)
	{
		string ObjectiveDescription = string.Empty;


		// Objective 3 is looked up under the tag "objective_Id_3".
		string id = "objective_Id_" + objectiveId.ToString();

		XmlDocument xmlDocument = new XmlDocument ();
		xmlDocument.XmlResolver = null;

		TextAsset targetsFile = (TextAsset)Resources.Load (xmlName);
		
		xmlDocument.LoadXml (targetsFile.text);

		XmlNodeList nodelist = xmlDocument.GetElementsByTagName (id);
		


		foreach (XmlNode node in nodelist) {
			XmlNodeList child = node.ChildNodes;
			
			foreach(XmlNode thisnode in child)
			{
				if(thisnode.Name==language)
				{
					ObjectiveDescription = thisnode.InnerText;
				}
			}
			
		}




		return ObjectiveDescription;

	}

	public static string ButtonName(string xmlName, string buttonName, string language)
	{
		string text = string.Empty;


		XmlDocument xmlDocument = new XmlDocument ();
		xmlDocument.XmlResolver = null;

		TextAsset targetsFile = (TextAsset)Resources.Load (xmlName);
		
		xmlDocument.LoadXml (targetsFile.text);
		

		
		XmlNodeList nodelist = xmlDocument.GetElementsByTagName (buttonName);
		



		foreach (XmlNode node in nodelist) {
			XmlNodeList child = node.ChildNodes;
			
			foreach(XmlNode thisnode in child)
			{
				if(thisnode.Name==language)
				{
					text = thisnode.InnerText;
				}
			}
			
		}
		
		return text;
		
	}
	

	/// <summary>
	/// The ratio string, after an underscore (an XML name cannot start with a digit), is used as a
	/// child element name: "2.167" reads the element "_2.167".
	/// </summary>
	public static string ImageLinks (string contentName, string imageRatio)//contentName = "MoreScreenShotsLink" ; imageRatio = "2.167"
	{
		return ButtonName ("BasicTexts",contentName,"_" + imageRatio);
	}
	
	public static string UrlName (string contentName)
	{
		// Reads the "url" child of contentName in the BasicTexts file.
		return ButtonName ("BasicTexts",contentName,"url");
	}

}
