using UnityEngine;

/// <summary>
/// No logic here; the stone script drives this level.
/// </summary>
public class Level175 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
