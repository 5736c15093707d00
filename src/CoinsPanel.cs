/*
 * Shows GameManager's coin count at Start and rewrites it whenever DataChangedEvent reports a
 * change named exactly "coins".
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class CoinsPanel : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI coinsTextField;
    
    void Start()
    {
        coinsTextField.text = GameManager.instance.coins.ToString();

        GameManager.instance.DataChangedEvent.AddListener(dataName =>
        {
            if (dataName == "coins")
                coinsTextField.text = GameManager.instance.coins.ToString();
        });
    }
}
