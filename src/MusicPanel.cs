/*
 * Dialog subclass whose Start and Update bodies are empty.
 */
using UnityEngine;

public class MusicPanel : BaseDialog 
{
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
