/*
 * Switches this object's UISprite between two named sprites through a two-value state, and Start
 * selects the before sprite.
 */
using UnityEngine;

public class SpriteTextureChange : MonoBehaviour {
	
	public enum SPRITE_STATE
	{
		STATE_NONE		= 0,
		STATE_BEFORE	= 1,
		STATE_AFTER		= 2,
	}
	
	public string	beforeTexture;
	public string	afterTexture;
	
	/// <summary>
	/// Starts as STATE_NONE, so the first SetState(STATE_BEFORE) always counts as a change and
	/// applies the sprite.
	/// </summary>
	private SPRITE_STATE	currentState ;
	//----
	// Unity Function -------------
	//----
	void Start () {
		
		SetState(SPRITE_STATE.STATE_BEFORE);
	}
	
	// Update is called once per frame
	void Update () {
		
			
	}
	
	//----
	// Custom Function ---------
	//----
	public void SetState(SpriteTextureChange.SPRITE_STATE state)
	{
		// Setting the state it already has does nothing.
		if(currentState == state)return;
		
		currentState = state ;
		OnChangeTexture() ;
	}
	
	void OnChangeTexture()
	{
		string textureName = beforeTexture ;
		// Any state other than STATE_AFTER, including STATE_NONE, shows beforeTexture.
		if(currentState == SPRITE_STATE.STATE_AFTER)
		{
			textureName = afterTexture ;
		}
		
		UISprite sprite = gameObject.GetComponent<UISprite>() ;
		sprite.spriteName = textureName ;
	}
}
