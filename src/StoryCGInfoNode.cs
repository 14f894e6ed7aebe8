/*
 * Holds inspector-set data for one story entry: an eStoryApearWay value, atlases, CG sprite names
 * and lines, descriptions, an enemy battle value, a boss sprite and a first-clear crystal count.
 * It has no behaviour.
 */
using UnityEngine; 

public class StoryCGInfoNode : MonoBehaviour 
{
	public eStoryApearWay m_eStoryApearWay ;  
	
	public UIAtlas m_UIAtlas ;
	public UIAtlas m_UIAtlas_456 ;
	public UIAtlas m_UIAtlas_dialog1 ;
	public UIAtlas m_UIAtlas_dialog2 ;
	public UIAtlas m_UIAtlas_dialog3 ;
	public UIAtlas m_UIAtlas_dialog4 ;

	public string[] m_CG_SpriteName ;	
	public string[] m_sCGWords ;
	public string   m_Describ ;
	public string   m_EnemyDescrib ;
	public int      m_EnemyBattleVol ;
	public string   m_BossSpriteName ;
	public int      m_nFirstPassAwardCrytal ;
}
