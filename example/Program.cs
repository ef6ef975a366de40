using System;
using UnityEngine;

// The game's start: builds the scene, runs the loop and takes the player's actions from standard
// input, one a line (see README.md). Progress is kept in PlayerPrefs.json where the game runs; the
// Unity console goes to standard error.
PlayerPrefs.Open("PlayerPrefs.json");
GameScene.Build();
Host.Play();
Host.Frame();
Console.WriteLine(Player.Status());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    Console.WriteLine(Player.Do(line));
}
