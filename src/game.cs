/*
 * Runs the round loop of a five-seat guard game on the object named "game". PrepareGame copies and
 * shuffles the deck, and TargetSecondGuard lets the lead guard (guard1) pick a helper through the
 * TargetSecondGuardP1 to P5 handlers. GetVote opens voting for one second, then Draw3cards either
 * deals the three top cards to guard1 or passes the lead. Clicks then go through SelectCard by
 * phase: in phase 3 one card is burnt and two go to guard2 (Draw2cards), and in phase 4 one more
 * is burnt and the last is stored in inventory (TapCard). Every card flight shares cardMove,
 * cardMoveTarget, the two dummies and t, which Update interpolates, so callers wait a second
 * between moves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class game : MonoBehaviour

{

    /// <summary>
    /// 3 while guard1 burns one of three drawn cards, 4 while one of the two handed to guard2 is
    /// burnt; SelectCard branches on it.
    /// </summary>
    public int phase;
    public GameObject phaseText;
    public List<GameObject> figures;
    public List<GameObject> players;
    /// <summary>
    /// Index into players of the lead guard; seats run 1 to 5 and wrap back to 1.
    /// </summary>
    public int playerNo;
    public GameObject guard1;
    public GameObject guard2;

    public GameObject cardClicked;

    public List<GameObject> pointsRed;
    public List<GameObject> pointsRedActive;
    public List<GameObject> pointsWhite;
    public List<GameObject> pointsWhiteActive;
    public List<GameObject> inventory;
    public List<GameObject> inventoryRed;
    public List<GameObject> inventoryWhite;
    /// <summary>
    /// Yes votes counted by player.Vote during the one-second window opened in GetVote.
    /// </summary>
    public int votes;
    public int votesTotal;
    private int randomCard;
    public List<Sprite> cardSprites;
    public GameObject cardPoint;
    public GameObject cardPointCouple;
    /// <summary>
    /// Cards in play this round; slot 0 holds null so the drawn cards sit at 1 to 3, matching the
    /// cardPositions slots they fly to.
    /// </summary>
    public List<GameObject> cardsDraw = new List<GameObject>();
    public bool cardMoving;
    public int cardMoveTargetNo;
    public GameObject cardMove;
    public GameObject cardMoveTarget;
    /// <summary>
    /// Move progress from 0; Update adds about 1.11 per second, so after CardMove's 0.9 seconds it
    /// reaches 0.9 × 1.1111 ≈ 1, the end pose.
    /// </summary>
    public float t;
    /// <summary>
    /// Start and end poses copied at the start of a move, so the card's own motion doesn't shift
    /// the interpolation's start point.
    /// </summary>
    public GameObject startDummy;
    public GameObject endDummy;
    public List<GameObject> deckStart = new List<GameObject>();
    public List<GameObject> deckTemp = new List<GameObject>();
    /// <summary>
    /// Draw pile after DeckShuffle: null at index 0, and the top card is the last element.
    /// </summary>
    public List<GameObject> deck = new List<GameObject>();
    public List<GameObject> graveyard = new List<GameObject>();
    public List<string> cardTitles;
    public List<Sprite> cardImages;
    public Sprite cardIconDemon;
    public Sprite cardIconExorcist;
    /// <summary>
    /// Seat 1 to 5 picked as helper; becomes guard2 after the vote whatever its result.
    /// </summary>
    public int guard2candidate;

    /// <summary>
    /// While cardMoving, interpolates position per axis and rotation between the dummies;
    /// Mathf.Lerp and Quaternion.Lerp clamp t at 1, so the card rests on the target if t
    /// overshoots.
    /// </summary>
    private void Update()
    {
        if (cardMoving == true)
        {
            t = t + Time.deltaTime * 1.1111f;
            cardMove.transform.position = new Vector3(Mathf.Lerp(startDummy.transform.position.x, endDummy.transform.position.x, t), Mathf.Lerp(startDummy.transform.position.y, endDummy.transform.position.y, t), Mathf.Lerp(startDummy.transform.position.z, endDummy.transform.position.z, t));
            cardMove.transform.rotation = Quaternion.Lerp(startDummy.transform.rotation, endDummy.transform.rotation, t);
        }
    }
    void Start()
    {
        PrepareGame();
    }
    /// <summary>
    /// deck is refilled from deckStart first because DeckShuffle reads deck by index up to
    /// deckStart.Count.
    /// </summary>
    private void PrepareGame()
    {
        guard1 = players[1];
        guard2 = players[2];

        deck.Clear();
        for (int x = 0; x < deckStart.Count; x++)
        {
            deck.Add(deckStart[x]);
        }

        DeckShuffle();
        TargetSecondGuard();
    }

    /// <summary>
    /// Moves the lead to the next seat and wraps: from 4 it becomes 5, and from 5 the increment
    /// gives 6, which resets to 1.
    /// </summary>
    public void NextPlayer()
    {
        if (playerNo <= 6)
        {
            playerNo++;
        }
        if (playerNo == 6)
        {
            playerNo = 1;
        }

        guard1 = players[playerNo];
        votesTotal = 0;
    }

    public void DeckHide()
    {
        for (int x = 0; x <= deck.Count; x++)
        {
        }
    }
    /// <summary>
    /// Copies deck into deckTemp, then rebuilds deck as null followed by random picks. Random.Range
    /// with int bounds excludes the upper bound, and the lower bound of 1 means deckTemp[0] is
    /// never picked, so deckStart's first entry stays out of the shuffled deck and N entries yield
    /// N − 1 cards.
    /// </summary>
    public void DeckShuffle()
    {
        deckTemp.Clear();
        for (int x = 0; x < deckStart.Count; x++)
        {
            deckTemp.Add(deck[x]);
        }
        deck.Clear();
        deck.Add(null);
        for (int x = 1; x < deckStart.Count; x++)
        {
            randomCard = Random.Range(1, deckTemp.Count);
            deck.Add(deckTemp[randomCard]);
            deckTemp.RemoveAt(randomCard);
            // Stacks cards 1.25 units apart along −z by their position in the deck, e.g. x = 4
            // gives z = −5, so the top card has the most negative z.
            deck[x].transform.localPosition = new Vector3(0, 0, x * -1.25f);
        }
    }
    public void CardsDraw()
    {
        for (int x = 0; x <= 3; x++)
        {
            cardsDraw[x] = deck[deck.Count];
            cardsDraw[x].GetComponent<card>().CardReveal();
        }
    }

    /// <summary>
    /// Hides the helper buttons, clears votes and leaves the vote buttons of seats 1 to 5 open for
    /// exactly one second before Draw3cards judges the count.
    /// </summary>
    public IEnumerator GetVote()
    {
        phaseText.GetComponent<Text>().text = "Hlasuj pro pomocnou hlídku";
        UnTargetSecondGuard();
        votes = 0;
        Debug.Log("GetVote");
        for (int x = 1; x < 6; x++)
        {
            players[x].GetComponent<player>().voteYes.GetComponent<Button>().interactable = true;
            players[x].GetComponent<player>().voteNo.GetComponent<Button>().interactable = true;
        }

        yield return new WaitForSeconds(1f);

        for (int y = 1; y < 6; y++)
        {
            players[y].GetComponent<player>().voteYes.GetComponent<Button>().interactable = false;
            players[y].GetComponent<player>().voteNo.GetComponent<Button>().interactable = false;
        }
        guard2 = players[guard2candidate];
        phaseText.GetComponent<Text>().text = "";
        StartCoroutine(Draw3cards());
    }

    public IEnumerator Draw3cards()
    {
        // A strict majority of the players.Count − 1 voters: with 5 seats, 3 yes votes pass (6 >
        // 5) and 2 fail (4 is not > 5).
        if (votes * 2 > (players.Count - 1))
        {
            Debug.Log("votes OK - Draw cards; YES:" + votes + ", NO" + (players.Count - 1 - votes));
            cardMove = guard2;
            cardMoveTarget = players[guard2candidate];
            CardMove();

            // Each Add reads the top card before DrawCard pops it, so cardsDraw[n] is the card
            // flying to guard1's slot n.
            cardsDraw.Clear();
            cardsDraw.Add(null);
            cardsDraw.Add(deck[deck.Count - 1]);
            cardMoveTargetNo = 1;
            DrawCard();

            Debug.Log("DrawCard: " + cardMove);
            yield return new WaitForSeconds(1f);

            // Plays the card model's animation once its one-second flight has ended.
            cardsDraw[cardMoveTargetNo].GetComponent<card>().cardModel.GetComponent<Animation>().Play();


            cardMoveTargetNo = 2;
            cardsDraw.Add(deck[deck.Count - 1]);
            DrawCard();
            Debug.Log("DrawCard: " + cardMove);
            yield return new WaitForSeconds(1f);

            cardsDraw[cardMoveTargetNo].GetComponent<card>().cardModel.GetComponent<Animation>().Play();


            cardMoveTargetNo = 3;
            cardsDraw.Add(deck[deck.Count - 1]);
            DrawCard();
            Debug.Log("DrawCard: " + cardMove);
            yield return new WaitForSeconds(1f);

            cardsDraw[cardMoveTargetNo].GetComponent<card>().cardModel.GetComponent<Animation>().Play();


            // The buttons open only after all three cards land, and phase 3 routes the next click
            // to Draw2cards.
            cardsDraw[1].GetComponent<card>().cardButton.GetComponent<Button>().interactable = true;
            cardsDraw[2].GetComponent<card>().cardButton.GetComponent<Button>().interactable = true;
            cardsDraw[3].GetComponent<card>().cardButton.GetComponent<Button>().interactable = true;
            phaseText.GetComponent<Text>().text = "Spal jednu kartu. Zbylé dvě půjdou k pomocné hlídce.";
            phase = 3;
        }
        else
        {
            // Failed vote: the lead passes to the next seat and helper selection opens again.
            Debug.Log("votes NOT OK - Next Guard; YES:" + votes + ", NO" + (players.Count - 1 - votes));
            NextPlayer();
            TargetSecondGuard();
        }

    }

    /// <summary>
    /// StartCoroutine runs CardMove up to its first yield at once, so the dummies already hold the
    /// top card's pose before RemoveAt pops it from the deck.
    /// </summary>
    private void DrawCard()
    {
        cardMove = deck[deck.Count - 1];
        cardMoveTarget = guard1.GetComponent<player>().cardPositions[cardMoveTargetNo];
        StartCoroutine(CardMove());
        deck.RemoveAt(deck.Count - 1);
    }

    /// <summary>
    /// Draw2cards sets phase 4 only after its waits, so a single click in phase 3 cannot also enter
    /// the phase 4 branch.
    /// </summary>
    public void SelectCard()
    {
        if (phase == 3)
        {
            phaseText.GetComponent<Text>().text = "Spal jednu kartu. Druhá se umístí do inventáře a ostatní ji uvidí.";
            Debug.Log("SelectCard from 3");
            cardsDraw[1].GetComponent<card>().cardButton.GetComponent<Button>().interactable = false;
            cardsDraw[2].GetComponent<card>().cardButton.GetComponent<Button>().interactable = false;
            cardsDraw[3].GetComponent<card>().cardButton.GetComponent<Button>().interactable = false;
            StartCoroutine(Draw2cards());
        }
        if (phase == 4)
        {
            Debug.Log("SelectCard from 2");
            cardsDraw[1].GetComponent<card>().cardButton.GetComponent<Button>().interactable = false;
            cardsDraw[2].GetComponent<card>().cardButton.GetComponent<Button>().interactable = false;
            StartCoroutine(TapCard());
        }

    }

    /// <summary>
    /// Removing the burnt card shifts the other two down to cardsDraw 1 and 2, which then fly to
    /// guard2's slots 1 and 2.
    /// </summary>
    public IEnumerator Draw2cards()
    {
        Debug.Log("Draw2cards");
        cardsDraw.Remove(cardClicked);
        graveyard.Add(cardClicked);
        cardMove = cardClicked;
        // After the Add, Count − 2 is the entry already on the graveyard, so the burnt card flies
        // onto it; graveyard needs at least one entry beforehand.
        cardMoveTarget = graveyard[graveyard.Count - 2];
        StartCoroutine(CardMove());
        yield return new WaitForSeconds(1f);

        cardMove = cardsDraw[1];
        cardMoveTarget = guard2.GetComponent<player>().cardPositions[1];
        StartCoroutine(CardMove());
        yield return new WaitForSeconds(1f);
        cardMove = cardsDraw[2];
        cardMoveTarget = guard2.GetComponent<player>().cardPositions[2];
        StartCoroutine(CardMove());
        yield return new WaitForSeconds(1f);
        cardsDraw[1].GetComponent<card>().cardButton.GetComponent<Button>().interactable = true;
        cardsDraw[2].GetComponent<card>().cardButton.GetComponent<Button>().interactable = true;
        phase = 4;
    }
    public IEnumerator TapCard()
    {
        Debug.Log("TapCard");
        cardsDraw.Remove(cardClicked);
        graveyard.Add(cardClicked);
        cardMove = cardClicked;
        cardMoveTarget = graveyard[graveyard.Count - 2];
        StartCoroutine(CardMove());
        yield return new WaitForSeconds(1f);


        cardMove = cardsDraw[1];
        // inventory[0] is an anchor moved 60 units per stored card before the flight, e.g. anchor
        // plus two cards puts it at x = 120.
        inventory[0].transform.localPosition = new Vector3((inventory.Count - 1) * 60, 0, 0);
        cardMoveTarget = inventory[0];
        StartCoroutine(CardMove());
        inventory.Add(cardsDraw[1]);
        // After the burn cardsDraw is null plus one card, so this removes the card just stored.
        cardsDraw.RemoveAt(cardsDraw.Count - 1);

        yield return new WaitForSeconds(1f);
        // Looks among earlier inventory cards for the partner of a new card with id 5 or less,
        // whose id is 10 higher (new 3 pairs with 13); the last match found is kept.
        for (int x = 1; x < inventory.Count - 1; x++)
        {
            if ((inventory[inventory.Count - 1].GetComponent<card>().cardId <= 5) && (inventory[x].GetComponent<card>().cardId == inventory[inventory.Count - 1].GetComponent<card>().cardId + 10))
            {
                cardPoint = inventory[inventory.Count - 1];
                cardPointCouple = inventory[x];
            }
        }
        // Ids 6 to 9 activate the last red point token and fly it to pointsRed[0], which is first
        // placed at (active count − 2) × 50, e.g. 100 with four active.
        if (inventory[inventory.Count - 1].GetComponent<card>().cardId == 6 || inventory[inventory.Count - 1].GetComponent<card>().cardId == 7 || inventory[inventory.Count - 1].GetComponent<card>().cardId == 8 || inventory[inventory.Count - 1].GetComponent<card>().cardId == 9)
        {
            cardMove = pointsRed[pointsRed.Count - 1];
            pointsRedActive.Add(pointsRed[pointsRed.Count - 1]);
            pointsRed.RemoveAt(pointsRed.Count - 1);
            pointsRed[0].transform.localPosition = new Vector3((pointsRedActive.Count - 2) * 50, 0, 0);
            cardMoveTarget = pointsRed[0];
            StartCoroutine(CardMove());
        }

        phase = 4;


        // Passes the lead with the same wrap as NextPlayer, 5 going to 1, but leaves votesTotal
        // unchanged.
        playerNo++;
        if (playerNo == 6)
        {
            playerNo = 1;
        }

        guard1 = players[playerNo];
        TargetSecondGuard();
    }

    /// <summary>
    /// Snapshots both poses, lets Update animate for 0.9 seconds, then clears the shared move
    /// fields and resets t for the next move.
    /// </summary>
    public IEnumerator CardMove()
    {
        Debug.Log("card moving...");
        startDummy.transform.position = cardMove.transform.position;
        startDummy.transform.rotation = cardMove.transform.rotation;
        endDummy.transform.position = cardMoveTarget.transform.position;
        endDummy.transform.rotation = cardMoveTarget.transform.rotation;
        cardMoving = true;
        yield return new WaitForSeconds(0.9f);
        cardMove = null;
        cardMoveTarget = null;
        t = 0.0f;
        cardMoving = false;

    }
    public void CheckGameOver()
    {

    }

    /// <summary>
    /// Shows the pick button on every seat from 1 to 5 except guard1, so the lead cannot pick
    /// itself.
    /// </summary>
    public void TargetSecondGuard()
    {
        Debug.Log("TargetSecondGuard");
        for (int x = 1; x < 6; x++)
        {
            if (players[x] != guard1)
            {
                players[x].GetComponent<player>().playerButton.SetActive(true);
            }
        }
        phaseText.GetComponent<Text>().text = "Jako hlavní hlídka vyber pomocnou hlídku";
    }
    public void UnTargetSecondGuard()
    {
        Debug.Log("UnTargetSecondGuard");
        for (int x = 1; x < 6; x++)
        {
            if (players[x] != guard1)
            {
                players[x].GetComponent<player>().playerButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Records seat 1 as the candidate and starts the vote; the P2 to P5 handlers do the same for
    /// their seats.
    /// </summary>
    public void TargetSecondGuardP1()
    {
        guard2candidate = 1;
        StartCoroutine(GetVote());
    }
    public void TargetSecondGuardP2()
    {
        guard2candidate = 2;
        StartCoroutine(GetVote());
    }
    public void TargetSecondGuardP3()
    {
        guard2candidate = 3;
        StartCoroutine(GetVote());
    }
    public void TargetSecondGuardP4()
    {
        guard2candidate = 4;
        StartCoroutine(GetVote());
    }
    public void TargetSecondGuardP5()
    {
        guard2candidate = 5;
        StartCoroutine(GetVote());
    }


    public void ExitGame()
    {

        SceneManager.LoadScene("menu");
    }
    public void NewGame()
    {
        Debug.Log("NewGame");
        // Reloading the scene resets this state and runs Start and PrepareGame again.
        SceneManager.LoadScene("game");
    }
}
