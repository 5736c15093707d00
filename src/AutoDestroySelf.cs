/*
 * Destroys its own GameObject after a delay that is scheduled in Start, then runs any registered
 * listeners. The setup methods return this, so they can be chained right after instantiation, but
 * only changes made before Start affect the delay.
 */
using UnityEngine;
using UnityEngine.Events;

public class AutoDestroySelf : MonoBehaviour
{
    [SerializeField] private bool fetchTimeFromConstants;
    public float afterSeconds = 3f;
    
    float afterFinalValue
    {
        get
        {
            if (fetchTimeFromConstants)
            {
                // With the flag set, the delay is a fixed 1 second and afterSeconds is ignored.
                return 1f; 
            }
            return afterSeconds;
        }
    }

    private UnityEvent OnDestroyedEvent = new UnityEvent();

    void Start()
    {
        this.WaitAndDo(afterFinalValue, () =>
        {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so listeners still run after it is
            // called.
            OnDestroyedEvent?.Invoke();
        });

    }

    public AutoDestroySelf OnDestroyed(UnityAction action)
    {
        OnDestroyedEvent.AddListener(action);
        return this;
    }

    public AutoDestroySelf WinOnDestroyed()
    {
        OnDestroyedEvent.AddListener(GameManager.instance.LevelPassed);
        return this;
    }

    public AutoDestroySelf SetTime(float time)
    {
        // Clearing the flag makes the given time take effect instead of the fixed 1 second.
        fetchTimeFromConstants = false;
        afterSeconds = time;
        return this;
    }
}
