/*
 * Fills the labels of a story info box through one setter per field and shows or hides the whole
 * box with SetShow.
 */
using UnityEngine; 

public class StoryInfoMsgBox : MonoBehaviour {
	
	public UILabel m_SotryDescr ;
	public UILabel m_StoryTitleDescr ;
	public UILabel m_StoryEnemyDescr ;
	public UILabel m_StoryFirstPassDescr ;
	public UILabel m_StoryOurMessage ;
	public UISprite m_StoryDescSprite ;
	public UIAtlas  m_UIAtlas ;
	public GameObject m_PanelFirstPassReward ;
	
	public void SetStoryTitleDescr(string ss)
	{
		m_StoryTitleDescr.text = ss ;
	}
	public void SetStoryDescr(string ss)
	{
		m_SotryDescr.text = ss ;
	}
	
	public void SetStoryEnemyDesc(int vol)
	{
		// Both numeric setters pad the value with a space on each side; for example, 1200 becomes
		// " 1200 ".
		string enemies_describ = string.Format(" {0} " , vol  );
		m_StoryEnemyDescr.text = enemies_describ ;
	}
	
	public void SetStoryStoryOurMessage(int vol)
	{
		string our_message = string.Format(" {0} " , vol  );
		m_StoryOurMessage.text = our_message ;
	}
	
	public void SetStoryFirstPassAwardCrytal(string ss)
	{
		// An empty string hides the first-pass label and its reward panel, and any other text
		// shows both. A null argument does not equal string.Empty, so it takes the show branch.
		if( ss == string.Empty )
		{
			m_StoryFirstPassDescr.gameObject.SetActive( false ) ;
			m_PanelFirstPassReward.gameObject.SetActive(false) ;
		}
		else 
		{
			m_StoryFirstPassDescr.text = ss ;			
			m_StoryFirstPassDescr.gameObject.SetActive( true ) ;
			m_PanelFirstPassReward.gameObject.SetActive(true) ;
		}
	}
	
	public void SetStoryDescPicName(string ss)
	{
	}
	
	public void SetShow(bool bshow)
	{
		gameObject.SetActive(bshow) ;
	} 			
}
