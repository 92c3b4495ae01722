// The headless player: loads the scene, then reads one action a line from standard input until
// the input ends or the game quits, printing the engine stand-in's trace as it goes.
using System;
using UnityEngine;

Engine.SceneBuilder = Scene.Build;
Engine.LoadScene();
Engine.Frame();
for (string line; !Engine.QuitRequested && (line = Console.ReadLine()) != null;)
{
    try { Actions.Do(line); }
    catch (Exception e) { Console.WriteLine("? " + e.Message); }
}
