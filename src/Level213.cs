/*
 * A puzzle with four player buttons, each of which turns its transform through a list of z
 * rotations. Pressing Go sends the ball along the target each player currently faces. The Go
 * handler reads every player's angle index once, at click time. It then builds one DOTween
 * sequence tagged "seq" that moves the ball to the four chosen targets in order, half a second
 * each. A 0.3 s pause and a check follow every move. The first index that differs from that
 * player's RightIndex calls Fail, and Res later returns the ball; matching all four calls Success.
 */
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level213 : MonoBehaviour
{
    public AudioClip playerTurnSound, ballMoveSound, goalSound;

    public Button btnGo;

    public ButtonExtended player1Button;
    /// <summary>
    /// Angle index i also selects player1Targets[i], so the targets array must be at least as long;
    /// the same pairing holds for every player.
    /// </summary>
    public float[] player1zAngles;
    public Transform[] player1Targets;
    public int player1RightIndex;

    public ButtonExtended player2Button;
    public float[] player2zAngles;
    public Transform[] player2Targets;
    public int player2RightIndex;

    public ButtonExtended player3Button;
    public float[] player3zAngles;
    public Transform[] player3Targets;
    public int player3RightIndex;

    public ButtonExtended player4Button;
    public float[] player4zAngles;
    public Transform[] player4Targets;
    public int player4RightIndex;

    public GameObject ball;

    public Vector2 targetPos;

    Vector3 ballStartPos;

    void Start()
    {
        // Saved so Res can put the ball back after a failed run.
        ballStartPos = ball.transform.position;

        player1Button.onPress.AddListener(() => PlayerButtonAction(player1Button.transform, player1zAngles));
        player2Button.onPress.AddListener(() => PlayerButtonAction(player2Button.transform, player2zAngles));
        player3Button.onPress.AddListener(() => PlayerButtonAction(player3Button.transform, player3zAngles));
        player4Button.onPress.AddListener(() => PlayerButtonAction(player4Button.transform, player4zAngles));

        btnGo.onClick.AddListener(() =>
        {
            // Blocks a second sequence while one runs; Res is the only code here that enables it
            // again.
            btnGo.interactable = false;

            Sequence seq = DOTween.Sequence().SetId("seq");
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);

            // Captured at click time, so turning a player while the ball moves doesn't change the
            // route.
            var p1Index = GetActiveIndex(player1Button.transform, player1zAngles);
            seq.Append(ball.transform.DOMove(player1Targets[p1Index].transform.position, 0.5f).OnStart(() =>
            AudioManager.instance.Play(ballMoveSound)));
            seq.AppendInterval(0.3f);
            // A wrong player stops the run here, because Fail kills the "seq" sequence and the
            // later moves never play.
            seq.AppendCallback(() =>
            {
                if (p1Index != player1RightIndex)
                {
                    Fail();
                }
            });

            var p2Index = GetActiveIndex(player2Button.transform, player2zAngles);
            seq.Append(ball.transform.DOMove(player2Targets[p2Index].transform.position, 0.5f).OnStart(() =>
            AudioManager.instance.Play(ballMoveSound)));
            seq.AppendInterval(0.3f);
            seq.AppendCallback(() =>
            {
                if (p2Index != player2RightIndex)
                {
                    Fail();
                }
            });

            var p3Index = GetActiveIndex(player3Button.transform, player3zAngles);
            seq.Append(ball.transform.DOMove(player3Targets[p3Index].transform.position, 0.5f).OnStart(() =>
            AudioManager.instance.Play(ballMoveSound)));
            seq.AppendInterval(0.3f);
            seq.AppendCallback(() =>
            {
                if (p3Index != player3RightIndex)
                {
                    Fail();
                }
            });

            var p4Index = GetActiveIndex(player4Button.transform, player4zAngles);
            seq.Append(ball.transform.DOMove(player4Targets[p4Index].transform.position, 0.5f).OnStart(() =>
            AudioManager.instance.Play(ballMoveSound)));
            seq.AppendInterval(0.3f);
            seq.AppendCallback(() =>
            {
                if (p4Index != player4RightIndex)
                {
                    Fail();
                }
                else
                {
                    Success();
                }
            });
        });
    }

    /// <summary>
    /// Finds the index whose angle matches the current rotation, using the last match if angles
    /// repeat and 0 if none match. It then steps one forward and wraps past the end. Example: with
    /// angles {0, 90, 180} at 180 the index is 2, which becomes 3 and wraps to 0.
    /// </summary>
    void PlayerButtonAction(Transform t, float[] zAngles)
    {
        int currentIndex = 0;

        for (int i = 0; i < zAngles.Length; i++)
        {
            if (t.rotation == Quaternion.Euler(0, 0, zAngles[i]))
            {
                currentIndex = i;
            }
        }

        currentIndex++;
        if (currentIndex > zAngles.Length - 1)
        {
            currentIndex = 0;
        }

        t.rotation = Quaternion.Euler(0, 0, zAngles[currentIndex]);
        AudioManager.instance.Play(playerTurnSound);
    }

    /// <summary>
    /// Returns the first index whose angle equals the current rotation, or 0 when none does, so an
    /// unmatched rotation takes the route of index 0.
    /// </summary>
    int GetActiveIndex(Transform t, float[] zAngles)
    {
        for (int i = 0; i < zAngles.Length; i++)
        {
            if (t.rotation == Quaternion.Euler(0, 0, zAngles[i])) return i;
        }
        return 0;
    }

    void Res()
    {
        // Stops any move still running so the ball stays where it is put back.
        DOTween.Kill("seq");
        ball.transform.position = ballStartPos;
        btnGo.interactable = true;
    }

    void Fail()
    {
        DOTween.Kill("seq");
        // Res runs only once the wrong-answer prefab is destroyed, which is spawned half a second
        // after the kill.
        this.WaitAndDo(0.5f, () =>
        {
            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
        });
        return;
    }

    void Success()
    {
        AudioManager.instance.Play(goalSound);
        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
