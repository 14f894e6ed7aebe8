/*
 * Row in a parts list. It shows or hides a selection cursor and an equipped marker, and it sets
 * its count label and its parts sprite. The caller drives all of this state; PartsInfo is held
 * here for the caller.
 */
using UnityEngine;

public class PartsListItem : MonoBehaviour
{
    public PartsAbilityInfo PartsInfo;

    public GameObject selectionCursor;     // 선택됨을 표시하는 커서
    public GameObject EquipImage;
    public GameObject parts;
    public GameObject Count;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowCursor()
    {
        NGUITools.SetActive(selectionCursor, true);
    }

    public void HideCursor()
    {
        NGUITools.SetActive(selectionCursor, false);
    }

    public void SetItemCount(string count)
    {
        // The count arrives as ready-made text and is written directly into the label.
        Count.GetComponent<UILabel>().text = count;
    }

    public void SetPartsImageName(string name)
    {
        parts.GetComponent<UISprite>().spriteName = name;
    }

    public void ShowEquip()
    {
        NGUITools.SetActive(EquipImage, true);
    }

    public void HideEquip()
    {
        NGUITools.SetActive(EquipImage, false);
    }
}
