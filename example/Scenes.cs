// Stands in for the Unity editor's scenes "menu" and "game": the objects and inspector fields that the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of the two scenes and wires each button to a method of the script it drives.
/// Register puts Menu and Game into the scene table, so loading a scene runs one of them after the
/// old objects are cleared. Game creates five players, each with a nomination button, Yes and No
/// buttons and four card positions. It then adds fifteen cards to deckStart after a leading object
/// named deck. Clickable and Click are how Program and the tests press buttons: a click runs the
/// button's action, then one frame.
/// </summary>
public static class Scenes
{
    // demons below 10 (6-9 red), plain 10-19, exorcists from 20
    public static readonly int[] cardIds = { 1, 2, 3, 6, 7, 8, 9, 11, 12, 13, 14, 15, 20, 21, 22 };

    public static void Register()
    {
        SceneManager.scenes["menu"] = Menu;
        SceneManager.scenes["game"] = Game;
    }

    // the buttons of active objects that can be clicked now
    public static IEnumerable<Button> Clickable()
    {
        return GameObject.FindObjectsOfType<Button>().Where(b => b.interactable);
    }

    // a click on the button of that name, then the frame it happens in
    public static void Click(string name)
    {
        // A name that no clickable button has is ignored, but the frame still runs; if two
        // clickable buttons share a name, only the first in scene order is clicked.
        Clickable().FirstOrDefault(b => b.gameObject.name == name)?.onClick();
        PlayerLoop.Frame();
    }

    private static void Menu()
    {
        menu m = new GameObject("menu").AddComponent<menu>();
        NewButton("NewGame", m.NewGame, true);
    }

    private static void Game()
    {
        game g = new GameObject("game").AddComponent<game>();
        g.phaseText = With<Text>("phaseText");
        // Index 0 is null so that nominate[x] belongs to player x for x from 1 to 5; players keeps
        // the same one-based layout with a null first entry.
        Action[] nominate = { null, g.TargetSecondGuardP1, g.TargetSecondGuardP2, g.TargetSecondGuardP3, g.TargetSecondGuardP4, g.TargetSecondGuardP5 };
        g.players = new List<GameObject> { null };
        for (int x = 1; x < 6; x++)
        {
            player p = new GameObject("player" + x).AddComponent<player>();
            p.playerId = x;
            // Slot n of player x sits at x = 100x + 10n, e.g. player 3's fourth slot (n = 3) at
            // 330, so every slot has its own x, apart from the graveyard at -100 and the red
            // points at -1000.
            p.cardPositions = Enumerable.Range(0, 4).Select(n => At("position", x * 100 + n * 10)).ToList();
            p.playerButton = NewButton("P" + x, nominate[x], true);
            p.playerButton.SetActive(false);
            p.voteYes = NewButton("Yes" + x, p.Vote, false);
            // A No vote only disables both of this player's buttons, so neither can be clicked
            // again until something makes them interactable.
            p.voteNo = NewButton("No" + x, () => p.voteYes.GetComponent<Button>().interactable = p.voteNo.GetComponent<Button>().interactable = false, false);
            g.players.Add(p.gameObject);
        }
        g.playerNo = 1;
        g.startDummy = new GameObject("startDummy");
        g.endDummy = new GameObject("endDummy");
        g.graveyard.Add(At("graveyard", -100));
        g.inventory = new List<GameObject> { new GameObject("inventory") };
        // All five red-point places share x = -1000.
        g.pointsRed = Enumerable.Range(0, 5).Select(n => At("pointRed", -1000)).ToList();
        g.pointsRedActive = new List<GameObject>();
        g.deckStart.Add(new GameObject("deck"));
        // Ids run from 0 to 22 so cardTitles and cardImages can be indexed by cardId directly; ids
        // not in cardIds get entries that no card uses.
        int ids = cardIds.Max() + 1;
        g.cardTitles = Enumerable.Range(0, ids).Select(id => "Karta " + id).ToList();
        g.cardImages = Enumerable.Range(0, ids).Select(id => new Sprite()).ToList();
        g.cardIconDemon = new Sprite();
        g.cardIconExorcist = new Sprite();
        foreach (int id in cardIds)
        {
            card c = new GameObject("card" + id).AddComponent<card>();
            c.cardId = id;
            c.cardModel = With<Animation>("model");
            // The button takes the card's own name, so clicking "card7" clicks this card; the card
            // object is made first, so GameObject.Find by that name returns the card, not its
            // button.
            c.cardButton = NewButton(c.gameObject.name, c.CardClick, false);
            c.cardTitle = With<Text>("title");
            c.cardImage = With<Image>("image");
            c.cardIcon = With<Image>("icon");
            g.deckStart.Add(c.gameObject);
        }
        NewButton("ExitGame", g.ExitGame, true);
        NewButton("NewGame", g.NewGame, true);
    }

    private static GameObject NewButton(string name, Action onClick, bool interactable)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.onClick = onClick;
        button.interactable = interactable;
        return button.gameObject;
    }

    private static GameObject With<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>().gameObject;
    }

    // a place the cards move to, apart from the others
    private static GameObject At(string name, float x)
    {
        GameObject place = new GameObject(name);
        place.transform.position = new Vector3(x, 0, 0);
        return place;
    }
}
