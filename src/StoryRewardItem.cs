/*
 * Inspector data for one story's rewards: the story id, how many of the three slots are used, and
 * a type, item Id and count per slot.
 */
using UnityEngine;

public class StoryRewardItem : MonoBehaviour
{
    public enum ItemTpye
    {
        None,
        Gold,
        Crystal,
        Prop,
        MainPlane,
        SubPlane
    }
    /// <summary>
    /// 隶属的story ID
    /// </summary>
    public int Stroy_ID;
    /// <summary>
    /// 至少一种type 最多三种
    /// </summary>
    public int HaveTypeCount;

    /// <summary>
    /// A type of None marks a slot that holds no reward.
    /// </summary>
    public ItemTpye Type_0;
    public int Item_Id_0;
    public int Count_0;


    public ItemTpye Type_1;
    public int Item_Id_1;
    public int Count_1;

    public ItemTpye Type_2;
    public int Item_Id_2;
    public int Count_2;

}
