using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    public int playerId;
    public List<GameObject> cardPositions;
    public GameObject playerButton;
    public GameObject voteYes;
    public GameObject voteNo;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Vote()
    {
        // Each call adds one yes vote. Disabling both buttons allows one vote per player each
        // round.
        GameObject.Find("game").GetComponent<game>().votes++;
        voteYes.GetComponent<Button>().interactable = false;
        voteNo.GetComponent<Button>().interactable = false;
    }
}
