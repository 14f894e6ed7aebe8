/*
 * Handles clicks on the quit panel's buttons, chosen by this object's name. The quit button exits
 * the application. The cancel button finds the ApplicationQuit-tagged object, hides its panel and
 * clears its IsEscape, which resumes time.
 */
using UnityEngine;

public class ApplicationQuitButtonEvent : MonoBehaviour
{
	private enum eURL
	{
		FLYING_PANDA,
		SKY_BANGBANG,
	}
	
	private GameObject root;

	void Start ()
	{
		root = GameObject.FindWithTag("ApplicationQuit");
	}

	void Update ()
	{
	
	}
	
	private void OnClick()
	{
		if(transform.name == "QuitButton")
		{
			Application.Quit();
		}
		else if(transform.name == "CancelButton")
		{
			ApplicationQuit component = root.GetComponent<ApplicationQuit>();
			if(null != component)
			{
				component.AllActive(false);
				component.IsEscape = false;
			}
		}
		else if(transform.name == "FlyingPandaButton")
		{
			
		}
		else if(transform.name == "SkyBangbangButton")
		{
			
		}
	}
}
