/*
 * Generic base for persistent components: Awake keeps the object across scene loads and stores it
 * as Instance, which is null before any Awake runs and is replaced by each later one.
 */
using UnityEngine;

/// <summary>
/// Mono单列模式
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class MonoSingleton<T> : MonoBehaviour where T:MonoBehaviour
{
    //MonoBehavior的实例作为Mono单列的私有成员
    private static T m_instance;

    //Mono公共调用
    public static T Instance
    {
        get
        {
           
                return m_instance;
            
           
        }
    }

    protected virtual void Awake()
    {
        Debug.Log("MonoSingletonAwake");
        DontDestroyOnLoad(gameObject);
        m_instance = this as T;//将当前脚本组件传值给m_instance
    }
}
