/*
 * Keeps up to three favored plane indexes in memory and mirrors them to stored keys FavorList_0 to
 * FavorList_2 through DataSerializeMgr. The constructor loads the slots and clears the state
 * flags. SetFavor, RemoveFavor and the refresh methods change only SaveDataArr, and nothing is
 * stored until SaveData runs. A slot holding -1 is empty, and lookups return -1 when nothing
 * matches.
 */
using UnityEngine;

public class FavorDataMng
{
    private const int MaxData = 3;

    //保存数据
    private int[] SaveDataArr = new int[3];
    //保存状态
    private bool[] StateDataArr = new bool[3];

    //构造函数
    public FavorDataMng()
    {
        GetData();
        ResetStateData();
    }

    //获取关注的本地数据
    public void GetData()
    {
        for (int i = 0; i < MaxData; i++)
        {
            string key = string.Format("FavorList_{0}", i);
            // A missing key loads as -1, so unsaved slots start out empty.
            SaveDataArr[i] = DataSerializeMgr.GetInt(key, -1);
        }
    }

    //获取数据
    public int[] GetDataArr()
    {
        // This returns the live array, not a copy. RemoveRefreshArray replaces the array, so a
        // reference taken before that call stops seeing later changes.
        return SaveDataArr;
    }

    //重置状态数据
    public void ResetStateData()
    {
        for (int i = 0; i < MaxData; i++)
        {
            StateDataArr[i] = false;
        }
    }

    //返回状态数据
    public bool[] GetStateDataArr()
    {
        return StateDataArr;
    }

    //设置关注,返回关注值
    public int SetFavor(int index)
    {
        //判断空数据
        int Num = FindEmptyFavorCount();
        // The index goes into the first empty slot: [5,-1,-1] with index 8 becomes [5,8,-1] and
        // returns 1. When all three slots are full it returns -1. An index already stored is not
        // checked for.
        if (Num == -1)
        {
            return -1;
        }

        //存储数据
        SaveDataArr[Num] = index;

        return Num;
    }

    //设置关注,返回关注值
    public void SetFavor(int count, int index)
    {
        if (count < 0 || count >= MaxData)
        {
            return;
        }

        //存储数据
        SaveDataArr[count] = index;
    }

    //这是某个关注
    public int RemoveFavor(int index)
    {
        // Only the first slot holding the index is cleared, and the other slots keep their places.
        // The gap this leaves can be closed with RemoveRefreshArray.
        int Num = FindFavorCount(index);
        if (Num != -1)
        {
            //删除数据
            SaveDataArr[Num] = -1;
            return Num;
        }

        return -1;
    }

    //重置关注
    public void ResetFavor()
    {
        for (int i = 0; i < MaxData; i++)
        {
            //删除数据
            SaveDataArr[i] = -1;
        }
    }

    //寻找关注数量
    public int FindFavorCount(int index)
    {
        for (int i = 0; i < MaxData; i++)
        {
            if (SaveDataArr[i] == index)
                return i;
        }
        return -1;
    }

    //寻找关注索引
    public int FindFavorIndex(int count)
    {
        if (count < 0 || count >= MaxData)
            return -1;

        return SaveDataArr[count];
    }

    //找到可设置关注
    public int FindEmptyFavorCount()
    {
        // Empty slots hold -1, so searching for -1 finds the first free slot.
        return FindFavorCount(-1);
    }

    //更新关注数量
    public void removeFavorCount(int count)
    {
        if (count < 0 || count >= MaxData)
            return;

        SaveDataArr[count] = -1;
    }

    //刷新设置
    public void RemoveRefreshArray()
    {
        // Moves the filled slots to the front in their order, so [5,-1,7] becomes [5,7,-1].
        int cnt = 0;
        int[] TempArray = new int[]{-1, -1, -1};

        for (int i = 0; i < MaxData; i++)
        {
            int n = SaveDataArr[i];
            if (n != -1)
            {
                TempArray[cnt] = n; 
                cnt++;
            }
        }

        SaveDataArr = TempArray;
    }

    //刷新SaveDataArr
    public void SetRefreshArray(int index)
    {
        // Puts the index at the front and shifts the rest right, dropping the last slot: [5,7,9]
        // with index 2 becomes [2,5,7]. The copy is needed because slot 0 is overwritten before
        // the shift.
        int[] TempArray = new int[3];

        for (int i = 0; i < MaxData; i++)
        {
            TempArray[i] = SaveDataArr[i];
        }

        SetFavor(0, index);

        //从下标1开始设置
        for (int i = 1; i < MaxData; i++)
        {
            SaveDataArr[i] = TempArray[i - 1];
        }
    }

    //保存数据
    public void SaveData()
    {
        for (int i = 0; i < MaxData; i++)
        {
            string key = string.Format("FavorList_{0}", i);
            int savedata = SaveDataArr[i];
            DataSerializeMgr.SetInt(key, savedata);
        }
    }

    //清除数据
    public void ClearData()
    {
        for (int i = 0; i < MaxData; i++)
        {
            string key = string.Format("FavorList_{0}", i);
            DataSerializeMgr.SetInt(key, -1);
        }
    }

    //判断是不是已经关注的数据
    public int IsFavorData(int index)
    {
        // This reads the stored keys, not SaveDataArr, so edits not yet saved do not count.
        for (int i = 0; i < MaxData; i++)
        {
            string key = string.Format("FavorList_{0}", i);
            // Reads saved data with default -1, so an unsaved key matches no plane index.
            int savedPlaneIndex = DataSerializeMgr.GetInt(key, -1);

            if (savedPlaneIndex == index)
                return i;
        }

        return -1;
    }

    //判断是否是第一次登陆
    public bool IsFirstLogin()
    {
        // Returns true only when the stored flag is absent or false. The flag is written at once,
        // so every later call returns false.
        bool data = DataSerializeMgr.GetBool("IsFirstLogin", false);
        if (!data)
            DataSerializeMgr.SetBool("IsFirstLogin", true);

        return !data;
    }

    //存储了设置数据
    public bool IsHaveFavorData()
    {
        //目前显示到第一个数据
        for (int i=0; i<1; i++)
        {
            string key = string.Format("FavorList_{0}", i);
            // Only slot 0 is checked, with a default of 0 here, and a stored 0 or -1 both count as
            // no favor.
            int savedPlaneIndex = DataSerializeMgr.GetInt(key, 0);
            if (savedPlaneIndex != 0 && savedPlaneIndex != -1)
                return true;
        }

        return false;
    }

    //删除存储的关注的数据
    public void DeleteFavorData()
    {
        // Deleting the keys differs from ClearData, which writes -1, but GetData reads -1
        // afterwards in both cases.
        for (int i=0; i<3; i++)
        {
            string key = string.Format("FavorList_{0}", i);
            DataSerializeMgr.DeleteKey(key);
        }
    }

    //只有一个机体被关注
    public bool IsHaveOnlyOnePlaneFavorData()
    {
        int cnt = 0;
        for (int i=0; i<3; i++)
        {
            // Negative slots count as empty, so the method returns true for zero or one favored
            // plane.
            if (SaveDataArr[i] < 0)
                continue;
            
            cnt++;
        }

        //关注数量大于1
        if (cnt > 1)
        {
            return false;
        }

        return true;
    }
}
