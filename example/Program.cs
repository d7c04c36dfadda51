/*
 * Reads commands until input ends or the game quits, printing the screen after each.
 */
using System;
using UnityEngine;

var scene = new ClockScene();
Console.WriteLine(scene.Screen());
string line;
while (Engine.Running && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(scene.Run(line) ? scene.Screen() : $"unknown command: {line}");
}
