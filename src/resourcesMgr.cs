/*
 * Gathers every GameObject under Resources/Prefab into a name-keyed dictionary that GetGameObject
 * serves from, while LoadObjResource loads a single prefab by path without touching that
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using System;

public class resourcesMgr : Singleton<resourcesMgr>
{
    public Dictionary<string, GameObject> m_resourceList;

    public void LoadAllAssets()
    {
        // Each call replaces the dictionary, so calling again reloads from scratch rather than
        // adding.
        m_resourceList = new Dictionary<string, GameObject>();

        UnityEngine.Object[] objs = Resources.LoadAll("Prefab");
        foreach (var v in objs)
        {
            Type kind = v.GetType();
            // An exact type check keeps only GameObjects and skips every other asset type in the
            // folder.
            if (kind == typeof(GameObject))
            {
                // On a repeated name the first object stays and each later one only logs an error.
                if (!m_resourceList.ContainsKey(v.name))
                {
                    m_resourceList.Add(v.name, (GameObject)v);
                }
                else
                    Debug.LogError("same resource name:" + v.name);
            }
        }
    }
    public GameObject LoadObjResource(string name)
    {
        // Goes to Resources on every call; a missing prefab logs a warning and returns null.
        GameObject obj = Resources.Load("Prefab/" + name) as GameObject;
        if (obj == null)
        {
            Debug.LogWarning("Load resource error:" + name);
            return null;
        }
        return obj;
    }

    public GameObject GetGameObject(string name)
    {
        // The cache is created in LoadAllAssets, which must run first; unknown names return null.
        if (m_resourceList.ContainsKey(name))
            return m_resourceList[name];
        return null;
    }

}
