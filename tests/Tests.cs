/*
 * Tests drive the player and a clickable model by sending messages by name, the way the engine
 * would. xUnit builds a new Tests instance per test, so the fields and constructor give each test
 * a fresh flowchart, model and part. Scene, PlayerPrefs, Input and Time are static, so their
 * values carry over between tests.
 */
using Fungus;
using UnityEngine;
using static UnityEngine.SceneManagement.SceneManager;
using Xunit;

public class Tests
{
    Flowchart flowchart = new GameObject().AddComponent<Flowchart>();
    ClickableObject clickable = new GameObject().AddComponent<ClickableObject>();
    Renderer part = new GameObject().AddComponent<Renderer>();

    public Tests()
    {
        (clickable.flowchart, clickable.clickMessage) = (flowchart, "Talk");
        part.transform.SetParent(clickable.transform);
        // Start is sent after the part is parented, so it runs on the finished hierarchy.
        clickable.gameObject.SendMessage("Start");
    }

    /// <summary>
    /// Loads the scene first because the new GameObject records the active scene when constructed.
    /// </summary>
    GameObject Player(string scene)
    {
        LoadScene(scene);
        var player = new GameObject();
        player.AddComponent<CharacterController>();
        var controller = player.AddComponent<PlayerController>();
        (controller.speed, controller.rotateSpeed, controller.flowchart) = (2, 180, flowchart);
        player.SendMessage("Start");
        return player;
    }

    /// <summary>
    /// One frame: the flag is set, the mouse message goes to the part, and then the model gets
    /// Update. Passing "Update" sends the part no mouse message, since the part has no Update
    /// method.
    /// </summary>
    Color Frame(string mouseMessage, bool disableClicks)
    {
        flowchart.SetBooleanVariable("disableClicks", disableClicks);
        part.gameObject.SendMessage(mouseMessage);
        clickable.gameObject.SendMessage("Update");
        return part.material.GetColor("_EmissionColor");
    }

    [Fact]
    public void PointingAtAPartLightsTheModel()
    {
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f), Frame("OnMouseEnter", false));
        Assert.True(part.material.IsKeywordEnabled("_EMISSION"));
        // The pointer is still over the part from the frame before, yet the light is expected to
        // go out while clicks are disabled.
        Assert.Equal(Color.clear, Frame("Update", true));
        Assert.Equal(Color.clear, Frame("OnMouseExit", false));
    }

    [Fact]
    public void ClickingAPartSendsTheClickMessageOnce()
    {
        Frame("OnMouseDown", false);
        Frame("OnMouseDown", true);
        clickable.clickMessage = "";
        // With an empty clickMessage the click is expected to send nothing, so only the first
        // click's "Talk" is recorded.
        Frame("OnMouseDown", false);
        Assert.Equal(new[] { "Talk" }, flowchart.messages);
    }

    [Fact]
    public void StartingInTheApartmentErasesSavedProgress()
    {
        PlayerPrefs.SetString("_lastScene", "Bar");
        Player("Apartment");
        // GetString also gives "" for a missing key, so this passes whether the key was deleted or
        // set to "".
        Assert.Equal("", PlayerPrefs.GetString("_lastScene"));
    }

    [Fact]
    public void StartingInTownStandsAtTheDoorOfTheLastScene()
    {
        PlayerPrefs.SetString("_lastScene", "Convenience Store");
        var door = Player("Town").transform;
        Assert.Equal((new Vector3(0, 2.2f, 25), 180f), (door.position, door.rotation.y));
        PlayerPrefs.SetString("_lastScene", "Moon");
        // An unknown last scene is expected to leave the player at the origin.
        Assert.Equal(new Vector3(), Player("Town").transform.position);
    }

    [Fact]
    public void UpdateTurnsThenWalksAlongTheFacing()
    {
        var player = Player("Cafe");
        (Input.axes["Horizontal"], Input.axes["Vertical"], Time.deltaTime) = (1, 1, 0.5f);
        player.SendMessage("Update");
        flowchart.SetBooleanVariable("disableClicks", true);
        player.SendMessage("Update");
        // The second Update, made with disableClicks set, is expected to change neither value.
        Assert.Equal((90f, 1f), (player.transform.rotation.y, player.transform.position.x));
    }

    [Fact]
    public void TitleLoadsAfter120SecondsWithNoKeyHeld()
    {
        var player = Player("Cafe");
        // Each frame lasts 60 seconds. Cafe is expected to remain after the idle frame and after
        // the held-key frame, and Title to follow the third, so the 120 seconds are counted over
        // the two frames without a key.
        foreach (bool anyKey in new[] { false, true, false })
        {
            Assert.Equal("Cafe", GetActiveScene().name);
            (Input.anyKey, Time.deltaTime) = (anyKey, 60);
            player.SendMessage("Update");
        }
        Assert.Equal("Title", GetActiveScene().name);
    }
}
