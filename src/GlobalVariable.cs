/*
 * Singleton ScriptableObject loaded on first access from the Resources asset named
 * GlobalVariables. It hands out increasing ids from a serialized counter.
 */
using UnityEngine;

[System.Serializable]
public sealed class GlobalVariable : ScriptableObject
{
    private static GlobalVariable instance;

    [SerializeField]
    private int lastId = 1;

    public int GetNewId()
    {
        // Pre-increments the counter, so with the default lastId of 1 the first id handed out is
        // 2.
        return ++lastId;
    }

    public static GlobalVariable Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<GlobalVariable>("GlobalVariables");
            }

            return instance;
        }
    }

    public void OnEnable()
    {

    }
}
