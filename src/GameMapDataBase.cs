/*
 * Loads every row of the GameMap table once, when the instance is constructed, and groups the maps
 * by chapter. Infinity maps go into infinityChapterMaps and all others into chapterMaps. Both
 * dictionaries are public and mutable, and ChapterUnlockIndex exposes the per-chapter unlock
 * records built alongside them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMapDataBase : MonoBehaviour
{
    public  Dictionary<string, List<GameMapModel>> chapterMaps = new Dictionary<string, List<GameMapModel>>();
    public  Dictionary<string, List<GameMapModel>> infinityChapterMaps = new Dictionary<string, List<GameMapModel>>();
    private Dictionary<string, ChapterUnlockIndexModel> chapeterUnlockIndex = new Dictionary<string, ChapterUnlockIndexModel>();

    public GameMapDataBase()
    {
        Init();
    }

    public static GameMapDataBase Instance
    {
        get
        {
            return Singleton<GameMapDataBase>.Instance;
        }
    }

    public Dictionary<string, ChapterUnlockIndexModel> ChapterUnlockIndex
    {
        get
        {
            return chapeterUnlockIndex;
        }
    }

    private void Init()
    {
        GameMapModel[] models = DatabaseManager.GetAllByTable<GameMapModel>("GameMap"); //通过数据库管理器，查询出所有的 Database.GameMap对象
        //将GameMap对象初始化到  地图集合中
        for (int i = models.Length - 1; i >= 0; i--)
		{
            if (models[i].VictoryType == GameVictoryType.Infinity) //根据不同类型的地图初始化到不同的集合中去
            {
                AddModelToDictionary(infinityChapterMaps, models[i]);
            }
            else
            {
                AddModelToDictionary(chapterMaps, models[i]);
            }
		}
    }

    private void AddModelToDictionary(Dictionary<string, List<GameMapModel>> dic, GameMapModel model)
    {
        List<GameMapModel> models = null;
        // An unlock record is made when a map joins a chapter list that already exists; the first
        // map of a chapter only creates the list. The record set is shared by both dictionaries
        // and keyed by chapter alone.
        if (dic.TryGetValue(model.Chapter, out models))
        {
            models.Add(model);
            if (!chapeterUnlockIndex.ContainsKey(model.Chapter))
            {
                chapeterUnlockIndex.Add(model.Chapter, new ChapterUnlockIndexModel(model.Chapter));
            }

        }
        else
        {
            models = new List<GameMapModel>();
            models.Add(model);
            dic.Add(model.Chapter, models);
        }
    }
}
