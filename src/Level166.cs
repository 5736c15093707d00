/*
 * Runs a card-ordering level with three cards and three slots. Dragging a card takes it out of its
 * slot and makes it cardInHand, which disables battleButton. Releasing the card puts it in the
 * first empty slot. When the held card's trigger touches another card, that card moves to the only
 * free slot, the one the held card left, so the cards swap as you drag. With no card held, the
 * battle button wins if the slots hold cards[2], cards[1], cards[0] in order, and spawns the wrong
 * prefab otherwise.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Level166 : MonoBehaviour
{
    public AudioClip slideSound;
    public Button battleButton;
    public List<Transform> cards;
    public List<Transform> cardPlaces;
    List<Slot> slots;

    Transform _cardInHand;
    /// <summary>
    /// The setter keeps battleButton interactable only while no card is held.
    /// </summary>
    Transform cardInHand
    {
        get => _cardInHand;
        set
        {
            _cardInHand = value;
            battleButton.interactable = value == null;
        }
    }

    bool over;
    class Slot
    {
        public Transform pos;
        public Transform cardIn;
    }

    private void PutCardToEmptyPlace(Transform card)
    {
        // The previous slot is found but freed only after the empty slot is chosen, so the card
        // can't go back into the slot it is leaving.
        var prevSlot = slots.FirstOrDefault(v => v.cardIn == card);
        var currentSlot = GetEmptySlot();

        if (prevSlot != null)
        {
            prevSlot.cardIn = null;
        }

        currentSlot.cardIn = card;
        // Dragging stays off during the half-second slide, so the card can't be grabbed mid-move.
        card.GetComponent<DraggableItem>().enabled = false;
        AudioManager.instance.Play(slideSound);
        card.DOMove(currentSlot.pos.position, 0.5f).OnComplete(() =>
        {
            card.GetComponent<DraggableItem>().enabled = true;
        });
    }

    private Slot GetEmptySlot()
    {
        // Scans only the first three slots, in order, so the leftmost free slot is chosen.
        for (int i = 0; i < 3; i++)
        {
            if (slots[i].cardIn == null)
            {
                return slots[i];
            }
        }

        return null;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Start()
    {
        slots = new List<Slot>();
        for (int i = 0; i < 3; i++)
        {
            // Slot i starts out holding cards[i].
            slots.Add(new Slot()
            {
                pos = cardPlaces[i],
                cardIn = cards[i]
            });
        }

        for (int i = 0; i < cards.Count; i++)
        {
            var curCard = cards[i];
            curCard.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
            {
                if (cardInHand == curCard)
                {
                    PutCardToEmptyPlace(coll.transform);
                }
            });
           
            curCard.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
            {
                // A card still held is placed first, so it isn't left outside every slot.
                if (cardInHand != null)
                {
                    PutCardToEmptyPlace(cardInHand);
                }

                cardInHand = curCard;
                slots.Find(v => v.cardIn == curCard).cardIn = null;
                
            });

            curCard.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
            {
                PutCardToEmptyPlace(curCard);
                cardInHand = null;
            });
        }

        battleButton.onClick.AddListener(() =>
        {
            if (over)
            {
                return;
            }

            // The winning order is the reverse of the starting one: slot 0 holds cards[2] and slot
            // 2 holds cards[0].
            if(slots[0].cardIn == cards[2] && slots[1].cardIn == cards[1] && slots[2].cardIn == cards[0])
            {
                over = true;
                for (int i = 0; i < 3; i++)
                {
                    cards[i].GetComponent<DraggableItem>().enabled = false;
                }

                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, transform);
            }
        });
    }


}
