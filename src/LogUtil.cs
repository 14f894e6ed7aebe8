/*
 * Writes a message to the Unity console, but only when running in the Windows or macOS editor.
 */
using System;
using UnityEngine;

public class LogUtil 
{
	[Obsolete("歹 捞惑 荤侩登瘤 臼嚼聪促. Debug.Log甫 荤侩窍技夸")]
	public static void Print( string log )
	{
		if( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor )
		{
			Debug.Log( log );
		}
	}
}
