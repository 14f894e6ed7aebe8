/*
 * Mirrors the public Exp and Level fields into three child widgets of root named "Exp", "Level"
 * and "ExpGauge", first in Awake and again every frame.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
	public	GameObject	root;

	private	UILabel		m_labelExp;
	private	UILabel		m_labelLevel;
	private	UISlider	m_sliderExpGauge;

	public	int			Exp			= 99;
	public	int			Level		= 99;

	void Awake()
	{
		Transform		tr;

		tr				= root.transform.FindChild("Exp");
		m_labelExp		= tr.GetComponent<UILabel>();
	
		tr				= root.transform.FindChild("Level");
		m_labelLevel	= tr.GetComponent<UILabel>();

		tr				= root.transform.FindChild("ExpGauge");
		m_sliderExpGauge= tr.GetComponent<UISlider>();

		// Exp is treated as a percentage: Exp 45 shows "45%" and sets the slider to 0.45. Update
		// rewrites all three every frame, so change Exp and Level rather than the properties.
		ExpText			= Exp.ToString()		+ "%";
		LevelText		= Level.ToString();
		ExpGauge		= ((float)Exp) / 100;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		ExpText			= Exp.ToString()		+ "%";
		LevelText		= Level.ToString();
		ExpGauge		= ((float)Exp) / 100;
	}

	public string	ExpText {
		get { return m_labelExp.text; }
		set { m_labelExp.text	= value; }
	}
	
	public string	LevelText {
		get { return m_labelLevel.text; }
		set { m_labelLevel.text	= value; }
	}
	
	public float	ExpGauge {
		get { return m_sliderExpGauge.sliderValue; }
		set { m_sliderExpGauge.sliderValue = value; }
	}
}
