/*
 * Holds the story reward entries, indexed directly by story id, plus a current entry. Start keeps
 * its object alive across scene loads.
 */
using UnityEngine;
/// <summary>
/// 所有 【奖励找下】的知识 数据表中数据
/// </summary>
public class QDataStoryRewardItem : MonoBehaviour
{
    public StoryRewardItem[] m_StoryRewardItem;
    private StoryRewardItem Curr_StoryRewardItem;
    public StoryRewardItem getStoryRewardItem_ByStoryId(int _StoryId)
    {
        // The id must be a valid array index into m_StoryRewardItem.
        return m_StoryRewardItem[_StoryId];
    }
    public StoryRewardItem _Curr_StoryRewardItem
    {
        get
        {
            return Curr_StoryRewardItem;
        }
        set
        {
            Curr_StoryRewardItem = value;
        }
    }
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
