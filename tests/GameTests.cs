/*
 * Plays whole turns through button names and game time, as a player would: the constructor loads
 * the menu, runs one frame so its scripts start, clicks NewGame and keeps the new game script.
 * Each test starts from fresh objects, since loading a scene empties the static object list and
 * the waiting coroutines. Helpers let enough game time pass after their clicks for the game's
 * timed steps to finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Plays the example's scenes through the stand-in's player loop, as a player clicks them.
public class GameTests
{
    private game g;

    public GameTests()
    {
        Scenes.Register();
        SceneManager.LoadScene("menu");
        PlayerLoop.Frame();
        Scenes.Click("NewGame");
        g = GameObject.Find("game").GetComponent<game>();
    }

    private static string[] Clickable()
    {
        return Scenes.Clickable().Select(b => b.gameObject.name).ToArray();
    }

    private string PhaseText()
    {
        return g.phaseText.GetComponent<Text>().text;
    }

    // the main guard nominates, the first players vote yes, the vote and the draws run out
    private void Nominate(int candidate, int yes)
    {
        Scenes.Click("P" + candidate);
        for (int x = 1; x <= yes; x++)
        {
            Scenes.Click("Yes" + x);
        }
        // Four seconds is 200 frames at 0.02 s, well past the vote, which closes after about one
        // second.
        PlayerLoop.Run(4);
    }

    private void Burn(GameObject burned)
    {
        Scenes.Click(burned.name);
        PlayerLoop.Run(3);
    }

    private static void AssertAt(GameObject place, GameObject moved)
    {
        // Compares x only, to within 0.1; the places made by Scenes differ by at least 10 in x, so
        // x alone tells them apart.
        Assert.Equal(place.transform.position.x, moved.transform.position.x, 0.1);
    }

    private void AssertNomination(int mainGuard)
    {
        Assert.Same(g.players[mainGuard], g.guard1);
        Assert.Equal("Jako hlavní hlídka vyber pomocnou hlídku", PhaseText());
        // The main guard's own P button must not be clickable, and the other four must be, in
        // player order.
        Assert.Equal(Enumerable.Range(1, 5).Where(x => x != mainGuard).Select(x => "P" + x), Clickable().Where(n => n.StartsWith("P")));
    }

    [Fact]
    public void SetUpShufflesTheDeckAndOpensTheNomination()
    {
        Assert.Null(g.deck[0]);
        // Only the set of cards is compared, sorted by name, so any shuffled order passes.
        Assert.Equal(g.deckStart.Skip(1).OrderBy(c => c.name), g.deck.Skip(1).OrderBy(c => c.name));
        AssertNomination(1);
    }

    [Fact]
    public void CardsShowTheirFaces()
    {
        foreach (card c in g.deckStart.Skip(1).Select(o => o.GetComponent<card>()))
        {
            Assert.Equal(g.cardTitles[c.cardId], c.cardTitle.GetComponent<Text>().text);
            Assert.Same(g.cardImages[c.cardId], c.cardImage.GetComponent<Image>().sprite);
            Sprite icon = c.cardId < 10 ? g.cardIconDemon : c.cardId >= 20 ? g.cardIconExorcist : null;
            Assert.Same(icon, c.cardIcon.GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void NominationOpensTheVoteForOneSecond()
    {
        Scenes.Click("P3");
        Assert.Equal("Hlasuj pro pomocnou hlídku", PhaseText());
        Assert.Equal(new[] { "Yes1", "No1", "Yes2", "No2", "Yes3", "No3", "Yes4", "No4", "Yes5", "No5", "ExitGame", "NewGame" }, Clickable());
        // 0.9 s is 45 frames and 0.2 s is 10 more, so the vote must close between frame 45 and
        // frame 55 after the click.
        PlayerLoop.Run(0.9f);
        Assert.Contains("Yes5", Clickable());
        PlayerLoop.Run(0.2f);
        Assert.DoesNotContain("Yes5", Clickable());
        Assert.Same(g.players[3], g.guard2);
    }

    [Fact]
    public void MajorityDrawsTheThreeTopCardsToTheMainGuard()
    {
        // The deck's last entry is its top: a deck ending A, B, C is expected to give C, B, A in
        // cardsDraw[1] to cardsDraw[3].
        var top = g.deck.Skip(g.deck.Count - 3).Reverse().ToList();
        Nominate(3, 3);
        Assert.Equal(top, g.cardsDraw.Skip(1));
        Assert.All(top, c => Assert.Contains(c.name, Clickable()));
        Assert.Equal(3, g.phase);
        // top[2], the third card drawn, is expected at the main guard's fourth position.
        AssertAt(g.players[1].GetComponent<player>().cardPositions[3], top[2]);
    }

    [Fact]
    public void FailedVotePassesTheMainGuardOnAndEachPlayerVotesOnce()
    {
        Scenes.Click("P3");
        // The repeated Yes1 and the Yes2 after No2 must not count, which leaves one yes vote out
        // of five, and that fails.
        foreach (string vote in new[] { "Yes1", "Yes1", "No2", "Yes2" })
        {
            Scenes.Click(vote);
        }
        PlayerLoop.Run(4);
        Assert.Null(g.cardsDraw.ElementAtOrDefault(1));
        AssertNomination(2);

        // the next vote counts only its own yes votes
        Nominate(3, 2);
        AssertNomination(3);
    }

    [Fact]
    public void TurnBurnsOneHandsTwoOnAndKeepsOne()
    {
        // a red card on top of the deck, drawn first
        GameObject red = g.deck.Last(c => c != null && c.GetComponent<card>().cardId is >= 6 and <= 9);
        g.deck.Remove(red);
        g.deck.Add(red);
        Nominate(3, 3);
        GameObject burned = g.cardsDraw[3], kept = g.cardsDraw[2];

        Burn(burned);
        Assert.Same(burned, g.graveyard[1]);
        AssertAt(g.graveyard[0], burned);
        Assert.Equal(new[] { red, kept }, g.cardsDraw.Skip(1));
        AssertAt(g.players[3].GetComponent<player>().cardPositions[2], kept);
        Assert.Equal(4, g.phase);

        // Once the second guard has clicked kept, the red card is the one that stays: it goes to
        // inventory[1], and one red point moves to the first red-point place.
        Burn(kept);
        Assert.Same(red, g.inventory[1]);
        AssertAt(g.inventory[0], red);
        Assert.Single(g.pointsRedActive);
        AssertAt(g.pointsRed[0], g.pointsRedActive[0]);
        AssertNomination(2);
    }

    [Fact]
    public void KeptDemonFindsItsPairInTheInventory()
    {
        // card11 goes into the inventory before the draw, and card1 goes on top of the deck so
        // that it is the card kept.
        GameObject demon = GameObject.Find("card1"), partner = GameObject.Find("card11");
        g.deck.Remove(partner);
        g.inventory.Add(partner);
        g.deck.Remove(demon);
        g.deck.Add(demon);
        Nominate(3, 3);
        Burn(g.cardsDraw[3]);
        Burn(g.cardsDraw[2]);
        Assert.Same(demon, g.cardPoint);
        Assert.Same(partner, g.cardPointCouple);
        AssertNomination(2);
    }

    [Fact]
    public void ExitGameOpensTheMenuAndNewGameAFreshGame()
    {
        // NewGame is clicked in the middle of a vote, so the fresh game must show the nomination
        // text rather than the vote.
        Scenes.Click("P3");
        Scenes.Click("NewGame");
        game fresh = GameObject.Find("game").GetComponent<game>();
        Assert.NotSame(g, fresh);
        Assert.Equal("Jako hlavní hlídka vyber pomocnou hlídku", fresh.phaseText.GetComponent<Text>().text);

        Scenes.Click("ExitGame");
        Assert.NotNull(GameObject.Find("menu"));
        Assert.Null(GameObject.Find("game"));
    }
}
