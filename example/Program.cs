// Plays the engine's part: builds scenes and sends their objects messages.
using Fungus;
using UnityEngine;
using UnityEngine.SceneManagement;

var flowchart = new GameObject().AddComponent<Flowchart>();
// Loads the scene before building the player because a new GameObject records the active scene
// when constructed. Nothing here calls Start by itself, so it is sent by hand once speed,
// rotateSpeed and flowchart are set.
GameObject Player(string scene)
{
    SceneManager.LoadScene(scene);
    var player = new GameObject();
    player.AddComponent<CharacterController>();
    var controller = player.AddComponent<PlayerController>();
    (controller.speed, controller.rotateSpeed, controller.flowchart) = (2, 180, flowchart);
    player.SendMessage("Start");
    return player;
}

// Starting in Town reads the saved last scene, so it must be saved before Player runs.
PlayerPrefs.SetString("_lastScene", "Cafe");
var player = Player("Town");
Console.WriteLine($"Town: {player.transform.position} {player.transform.rotation}");
// Full forward input for a one-second frame.
Input.axes["Vertical"] = Time.deltaTime = 1;
player.SendMessage("Update");
Console.WriteLine($"Walked: {player.transform.position}");

var model = new GameObject();
var clickable = model.AddComponent<ClickableObject>();
(clickable.flowchart, clickable.clickMessage) = (flowchart, "Talk");
var part = new GameObject();
part.transform.SetParent(model.transform);
var renderer = part.AddComponent<Renderer>();
// Start is sent only after the part is parented, so it runs on the finished hierarchy.
model.SendMessage("Start");
part.SendMessage("OnMouseEnter");
model.SendMessage("Update");
Console.WriteLine($"Lit: {renderer.material.GetColor("_EmissionColor")}");
part.SendMessage("OnMouseDown");
Console.WriteLine($"Received: {string.Join(", ", flowchart.messages)}");

// With anyKey never set, 119 seconds plus the earlier one-second walking frame make 120 idle
// seconds.
Time.deltaTime = 119;
player.SendMessage("Update");
Console.WriteLine($"Idle: {SceneManager.GetActiveScene().name}");
// Starting in the Apartment is expected to erase the saved scene, printing empty quotes.
Player("Apartment");
Console.WriteLine($"Apartment: \"{PlayerPrefs.GetString("_lastScene")}\"");
