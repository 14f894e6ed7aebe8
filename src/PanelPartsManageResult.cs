/*
 * Result popup for a combine. Init looks up the part's data by ID, fills the icon, grade, usable
 * plane and effect labels and the styled name, then plays audioClip. ButtonOK is wired up by the
 * panel that creates this popup.
 */
using UnityEngine;
using System;

public class PanelPartsManageResult : MonoBehaviour {
	
	public GameObject PartsIcon;
	public GameObject ClassDescription;
	public GameObject MountSeries;
	public GameObject PartsFeature;
	
	public GameObject ButtonOK;
	
	public GameObject PartsName;
	
	public AudioClip audioClip;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PlaySound()
	{
		NGUITools.PlaySound(audioClip, 1f, 1f);
	}
	
	public void Init( int partsID )
	{
		QDataPartsAbility data = QGameDataMgr.Get.FindPartsAbilityItem(partsID);
	
		PartsIcon.GetComponent<UISlicedSprite>().spriteName = data.IconResource;
		ClassDescription.GetComponent<UILabel>().text = data.ScriptGrade;
		MountSeries.GetComponent<UILabel>().text = data.ScriptUsablePlane;
		// Literal backslash-n sequences in the effect text become spaces, so the feature label
		// stays on one line.
		PartsFeature.GetComponent<UILabel>().text = data.ScriptEffect.Replace("\\n", " ");
		Global.UtilFunction.SetPartsNameEffectStyle( PartsName.GetComponent<UILabel>(), data );
		
		PlaySound();
	}
}
