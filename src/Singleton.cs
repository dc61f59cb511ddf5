using UnityEngine;

/// <summary>
/// The one instance of T, made on first use.
/// </summary>
public class Singleton<T> : Object where T : class, new()
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }
}
