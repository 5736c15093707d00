/*
 * Offers three wish buttons while the genie bobs up and down forever. The horn and tail buttons
 * always show the wrong prefab. Get-rich wins only once the text t has faded out.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class Level224 : MonoBehaviour
{
    public ButtonExtended getRichButton, growHornButton, growTailButton;
    public TextMeshProUGUI t;
    public Transform geine;

    void Start()
    {
        growHornButton.onPress.AddListener(()=>{Instantiate(GameManager.instance.wrongPrefab, transform);});
        growTailButton.onPress.AddListener(()=>{Instantiate(GameManager.instance.wrongPrefab, transform);});

        getRichButton.onPress.AddListener(()=>
        {
            // An alpha of 0.05 or less counts as faded, which leaves slack for a fade that has not
            // reached exactly zero.
            if(t.color.a <= 0.05f)
                Success();
            else
                Instantiate(GameManager.instance.wrongPrefab, transform);
        });


        var seq = DOTween.Sequence();

        // Both moves read the y at Start, so each loop rises 30 units over 3 s and returns to the
        // starting y over 3 s, a 6 s period.
        seq.Append(geine.DOMoveY(geine.transform.position.y + 30, 3).SetEase(Ease.InOutCubic));
        seq.Append(geine.DOMoveY(geine.transform.position.y, 3).SetEase(Ease.InOutCubic));
        // -1 repeats the sequence without end; nothing here kills it.
        seq.SetLoops(-1);

    }

    void Success()
    {
        this.WaitAndDo(0.2f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
