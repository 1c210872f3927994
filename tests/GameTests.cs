using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The example's own scenes on the stand-in; its state is static, so the tests of this one class run
// one at a time, each from a freshly loaded scene.
public class GameTests
{
    const string PaintingLine = "Picture of me and Wallbert after our dad didn't take us to the zoo. Good times.";

    /// <summary>
    /// Each accessor looks its object up afresh, so it follows whichever scene is loaded.
    /// </summary>
    Player player => GameObject.Find("Player").GetComponent<Player>();
    Interact inter => GameObject.Find("ScriptBlock").GetComponent<Interact>();
    string dialogue => GameObject.Find("DialogueText").GetComponent<Text>().text;
    Transform camera => Camera.main.transform;
    /// <summary>
    /// Found without the active filter, since the prompt is inactive while hidden.
    /// </summary>
    GameObject prompt => Engine.objects.Find(o => o.tag == "ui");

    public GameTests()
    {
        Example.Register();
        Engine.held.Clear();
        Load("SampleScene");
    }

    /// <summary>
    /// Two frames are needed: the first builds the scene at its end, and the second sends Start to
    /// the new scripts.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// This teleports rather than walks. The frame's physics compares overlaps with the last
    /// frame's and sends the enters and exits.
    /// </summary>
    void MoveTo(float x, float z)
    {
        player.transform.position = new Vector3(x, 0, z);
        Engine.Frame();
    }

    /// <summary>
    /// Gives up after 600 frames, ten seconds of game time, and leaves the assertions that follow
    /// to fail.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
            Engine.Frame();
    }

    static void AssertAt(float x, float y, float z, Vector3 v)
    {
        Assert.Equal(x, v.x, 0.01);
        Assert.Equal(y, v.y, 0.01);
        Assert.Equal(z, v.z, 0.01);
    }

    [Fact]
    public void MenuZLoadsThePrologue()
    {
        Load("Menu");
        Engine.Press(KeyCode.Z);
        Assert.NotNull(GameObject.Find("Story").GetComponent<mollyprologue>());
    }

    [Fact]
    public void PrologueTypesItsTextThenLoadsSampleScene()
    {
        Load("Prologue");
        GameObject story = GameObject.Find("Story");
        Engine.Run(4);
        Assert.Equal(story.GetComponent<mollyprologue>().s, story.GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Player"));
        Engine.Run(3);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void ArrowKeyMovesTurnsAndWalksThenIdles()
    {
        Example.Hold(KeyCode.UpArrow, 0.5f);
        AssertAt(15, 0, 0, GameObject.FindGameObjectWithTag("playermodel").transform.rotation.eulerAngles);
        Animator anim = player.GetComponentInChildren<Animator>();
        Assert.Equal("walk", anim.state);
        // Physics runs before Update in each frame, so movement lags the keys by one frame. The
        // position is checked only after this extra frame.
        Engine.Frame();
        AssertAt(27, 0, 0.5f * player.movementspeed, player.transform.position);
        Assert.Equal("idle", anim.state);
    }

    [Fact]
    public void ZAtPaintingShowsItsLineThatClosesBy3sLater()
    {
        // 0.8 from the painting at 29, inside its unit box.
        MoveTo(28.2f, 0);
        Engine.Press(KeyCode.Z);
        Engine.Run(5);
        Assert.Equal(PaintingLine, dialogue);
        Engine.Run(3);
        Assert.Equal("", dialogue);
        Assert.Equal(0, GameObject.Find("UIC").GetComponent<CanvasGroup>().alpha);
        // A second Z without leaving opens nothing, while stepping out to 27 and back in makes it
        // open again.
        Engine.Press(KeyCode.Z);
        Assert.False(inter.open);
        MoveTo(27, 0);
        MoveTo(28.2f, 0);
        Engine.Press(KeyCode.Z);
        Assert.True(inter.open);
    }

    [Fact]
    public void ZAtDoorFadesMovesThePlayerAndFadesBack()
    {
        CanvasGroup fader = GameObject.Find("Fader").GetComponent<CanvasGroup>();
        // A floor tile left on the way in, and the door itself left during the fade.
        GameObject.Find("tile").transform.position = new Vector3(27, 0, 0);
        Engine.Frame();
        // 0.8 from the door at z -2.
        MoveTo(27, -1.2f);
        Engine.Press(KeyCode.Z);
        Example.Hold(KeyCode.UpArrow, 0.5f);
        Engine.Run(0.4f);
        Assert.Equal(1, fader.alpha);
        AssertAt(27, 0, -0.2f, player.transform.position);
        Engine.Run(0.2f);
        AssertAt(0, 0, 0, player.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(0, fader.alpha);
    }

    [Fact]
    public void ZAtHammerPicksItUp()
    {
        MoveTo(25.5f, 0);
        MoveTo(27, 0);
        MoveTo(28.2f, 0);
        Engine.Press(KeyCode.Z);
        Assert.Empty(player.items);
        // Eight seconds cover the painting's line, which shows within five and closes within three
        // more, so Z is free again.
        Engine.Run(8);
        MoveTo(27, 0);
        MoveTo(25.5f, 0);
        Engine.Press(KeyCode.Z);
        Assert.Equal(new[] { 1 }, player.items);
        Assert.Null(GameObject.Find("hammer"));
    }

    [Fact]
    public void TrapShowsItsSpriteThenTeleportsThePlayer()
    {
        // The trap is at x 3, so 2.4 lies within its unit box.
        MoveTo(2.4f, 0);
        Assert.True(GameObject.Find("TrapSprite").GetComponent<SpriteRenderer>().enabled);
        Engine.Run(0.6f);
        Assert.Null(GameObject.Find("trap"));
        // Found by its plain name because the stub's Instantiate keeps the name unchanged.
        Assert.NotNull(GameObject.Find("Teleportblock"));
        Engine.Run(1);
        AssertAt(27, 0, 0, player.transform.position);
    }

    [Fact]
    public void MollyFixesTheCameraAndRandomMakesItFollow()
    {
        Assert.Null(camera.parent);
        AssertAt(29.5f, 2.45f, -6.2f, camera.position);
        // The origin lies in random and outside molly, whose box starts past x 24.
        MoveTo(0, 0);
        Assert.Same(player.transform, camera.parent);
        AssertAt(0, 5, -6.4f, camera.position);
        MoveTo(27, 0);
        Assert.Null(camera.parent);
    }

    [Fact]
    public void GroundIs72TilesAndRebuildsWithMapsize()
    {
        ground g = GameObject.Find("Ground").GetComponent<ground>();
        Assert.Equal(72, g.l_groundtile.Count);
        // The corners at x 6 and -5 and z 3 and -2 match a 12 by 6 grid, which is 72 tiles.
        AssertAt(6, -1.1f, 3, g.l_groundtile[0].transform.position);
        AssertAt(-5, -1.1f, -2, g.l_groundtile[71].transform.position);
        g.mapsize = new Vector2(4, 2);
        g.createground = true;
        Engine.Frame();
        // Counted after the frame because Destroy only takes effect at its end; until then the old
        // tiles would still be listed.
        Assert.Equal(8, Engine.objects.FindAll(o => o.tag == "ground").Count);
        Assert.False(g.createground);
    }

    [Fact]
    public void DaiAddsTheItemAndRemovesItsComponentAsSet()
    {
        Objects hammer = GameObject.Find("hammer").GetComponent<Objects>();
        Objects painting = GameObject.Find("painting1").GetComponent<Objects>();
        hammer.destroyedafterinteract = true;
        hammer.DAI();
        painting.DAI();
        // The component removal is deferred to the end of this frame.
        Engine.Frame();
        Assert.Equal(new[] { 1 }, player.items);
        Assert.Null(hammer.gameObject.GetComponent<Objects>());
        Assert.NotNull(painting.gameObject.GetComponent<Objects>());
    }

    [Fact]
    public void ZIsIgnoredWhereNothingIsNearAndWhileADialogueIsOpen()
    {
        // At the start, x 27, the painting is 2 away and nothing else is within 1.
        Engine.Press(KeyCode.Z);
        Assert.False(inter.open);
        MoveTo(28.2f, 0);
        Engine.Press(KeyCode.Z);
        Engine.Run(2);
        MoveTo(27, 0);
        MoveTo(28.2f, 0);
        // Coming back while the dialogue is still open shows no prompt.
        Assert.False(prompt.activeInHierarchy);
        Engine.Press(KeyCode.Z);
        Engine.Frame();
        Assert.Equal(1, GameObject.Find("UIC").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void LeavingAnObjectHidesThePromptAndDropsTheTag()
    {
        MoveTo(28.2f, 0);
        Assert.True(prompt.activeInHierarchy);
        Assert.Equal("painting1", inter.objtag);
        MoveTo(27, 0);
        Assert.False(prompt.activeInHierarchy);
        Assert.Equal("", inter.objtag);
    }

    [Fact]
    public void SentenceEndPausesTheTyping()
    {
        MoveTo(28.2f, 0);
        Engine.Press(KeyCode.Z);
        // Once the sentence's full stop is shown, 0.45 s with no new letter shows the pause.
        RunUntil(() => dialogue.EndsWith("zoo."));
        Engine.Run(0.45f);
        Assert.EndsWith("zoo.", dialogue);
        Load("Prologue");
        Text story = GameObject.Find("Story").GetComponent<Text>();
        RunUntil(() => story.text.EndsWith("alone."));
        Engine.Run(0.45f);
        Assert.EndsWith("alone.", story.text);
    }

    [Fact]
    public void EmptyLineStillClosesAndFreesZ()
    {
        MoveTo(25.5f, 0);
        Engine.Press(KeyCode.Z);
        Assert.True(inter.open);
        Engine.Run(4.1f);
        Assert.False(inter.open);
    }

    [Fact]
    public void GroundTileSetsOnMeOnEnterAndClearsItOnExit()
    {
        GroundType tile = GameObject.Find("tile").GetComponent<GroundType>();
        MoveTo(-3, 0);
        Assert.True(tile.onMe);
        // At -5 the player is 2 from the tile at -3 and off it.
        MoveTo(-5, 0);
        Assert.False(tile.onMe);
    }

    [Fact]
    public void UnknownAreaLeavesTheCameraAndRandomReparentsOnce()
    {
        areamanager random = GameObject.Find("random").GetComponent<areamanager>();
        // A name the camera does not react to, so entering leaves the camera unparented.
        random.areaname = "kitchen";
        MoveTo(0, 0);
        Assert.Null(camera.parent);
        Assert.Same(random.transform, random.location);
        random.areaname = "random";
        MoveTo(0, 10);
        MoveTo(0, 0);
        // Moved by hand while parented. Leaving random and entering again keeps this offset, so
        // the camera ends 2 along x with the player.
        camera.position = new Vector3(0, 7, -3);
        MoveTo(0, 10);
        MoveTo(2, 0);
        AssertAt(2, 7, -3, camera.position);
    }
}
