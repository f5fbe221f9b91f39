/*
 * Chooses and instantiates fish group models. Start turns the inspector list into a map from fish
 * id to a list that holds each pair proRate times, so GetGroup picks a model with weight proRate.
 * GetPreGroup instead picks any pair uniformly and ignores the weights.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FishGroupItemPair
{
    public int proRate;
    public int id;
	public string sid;
    public string modelPath;
	public bool isShow = true;
}

public class FishGroupManager : MonoBehaviour
{
    public FishGroupItemPair[] groupsModels;

    private Dictionary<int, List<FishGroupItemPair>> fishToGroupMap_ = new Dictionary<int, List<FishGroupItemPair>>();

    public void Start()
    {
        foreach (FishGroupItemPair pair in groupsModels)
        {
            if (pair.proRate <= 0)
                continue;
            List<FishGroupItemPair> groups = null;
            if (fishToGroupMap_.ContainsKey(pair.id))
            {
                groups = fishToGroupMap_[pair.id];
            } else
            {
                groups = new List<FishGroupItemPair>();
                fishToGroupMap_[pair.id] = groups;
            }

            // With pair A at proRate 3 and pair B at 1 for the same id, the list is A, A, A, B, so
            // A is picked three times in four; a proRate of zero or less adds no entries.
            for (int i = 0; i < pair.proRate; i++)
            {
                groups.Add(pair);
            }
        }
    }

    public FishGroupItemPair GetPreGroup()
    {
        int rnd = Random.Range(0, groupsModels.Length);

        return groupsModels[rnd];
    }

    public GameObject GetGroup(int selectFish)
    {
        if (!fishToGroupMap_.ContainsKey(selectFish))
        {
            BJDebug.LogError("[error] no fish group models found " + selectFish);
            // 防止找不到
            return AssetBundleLoad.Instance.CreateGameObject(GetLastParm(groupsModels[0].modelPath));
        }

        List<FishGroupItemPair> fishPairs = fishToGroupMap_[selectFish];
        int rnd = Random.Range(0, fishPairs.Count);

        return AssetBundleLoad.Instance.CreateGameObject(GetLastParm(fishPairs[rnd].modelPath));
    }

    /// <summary>
    /// 获得 集群的键值
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public string GetLastParm(string path)
    {
        // The text after the last slash is the asset name: "a/b/c" gives "c", and a path with no
        // slash is returned whole.
        string[] parms = path.Split('/');
        return parms[parms.Length - 1];
    }
}
