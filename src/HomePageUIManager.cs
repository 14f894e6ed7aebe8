/*
 * Holds inspector references for the home page panels and user display, and exposes a singleton
 * that is looked up or created on first access; enabling the component calls SetInfo, whose body
 * is empty.
 */
using UnityEngine;

public class HomePageUIManager : MonoBehaviour 
{
	public GameObject RankingPanel;
	public GameObject HangerPanel;

	public Plane3D plane3D;
	
	public UISprite Sprite_UserIcon;
	public UILabel Label_UserName;
	public UILabel Label_UserScore;
	
	static HomePageUIManager instance = null;
	/// <summary>
	/// Returns the cached instance, else the first HomePageUIManager found in the scene, else one
	/// added to a newly created GameObject.
	/// </summary>
	public static HomePageUIManager Get
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(HomePageUIManager)) as HomePageUIManager;
				if(instance == null)
				{
					GameObject go = new GameObject("HomePageUIManager");
					instance = go.AddComponent(typeof(HomePageUIManager)) as HomePageUIManager;
				}
			}
			
			return instance;
		}
	}	
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnEnable()
	{
		SetInfo();
	}
	
	void SetInfo()
	{
	}
	
}
