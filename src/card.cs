/*
 * Fills a card's title, picture and faction icon from the shared lists on the object named "game",
 * indexed by cardId, and hands clicks to that object. Ids below 10 get the demon icon and ids 20
 * and above the exorcist icon, while ids 10 to 19 keep whatever icon sprite was already set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class card : MonoBehaviour
{
    public bool available;
    public int cardId;
    public GameObject game;
    public GameObject cardModel;
    public GameObject cardButton;
    public GameObject cardTitle;
    public GameObject cardImage;
    public GameObject cardIcon;

    // Start is called before the first frame update
    void Start()
    {
        game = GameObject.Find("game");

        cardTitle.GetComponent<Text>().text = game.GetComponent<game>().cardTitles[cardId];
        cardImage.GetComponent<Image>().sprite = game.GetComponent<game>().cardImages[cardId];

        if (cardId < 10)
        {
            cardIcon.GetComponent<Image>().sprite = game.GetComponent<game>().cardIconDemon;
        }

        if (cardId >= 20)
        {
            cardIcon.GetComponent<Image>().sprite = game.GetComponent<game>().cardIconExorcist;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CardClick()
    {
        Debug.Log("click at card " + gameObject);
        // SelectCard reads cardClicked, so it must be set before that call.
        game.GetComponent<game>().cardClicked = gameObject;
        game.GetComponent<game>().SelectCard();
    }
    public void CardHide()
    {
    }
    public void CardReveal()
    {
    }
}
