/*
 * Builds one object holding a hidden canvas as the demo script's TryAgain panel and an empty-fuel
 * play area, then reads commands from standard input. A line naming a public static bool field of
 * the script sets it true; any other line is sent as a message. One frame and a status line follow
 * each command.
 */
using System;
using UnityEngine;

var scene = new GameObject();
var tryAgain = scene.AddComponent<Canvas>();
tryAgain.enabled = false;
scene.AddComponent<GoogleMobileAdsDemoScript>().TryAgain = tryAgain;
var playArea = scene.AddComponent<PlayArea>();
playArea.fuel = 0;
// Runs pending Start methods before the first command is read.
MonoBehaviour.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    var flag = typeof(GoogleMobileAdsDemoScript).GetField(line, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
    if (flag?.FieldType == typeof(bool))
    {
        flag.SetValue(null, true);
    }
    else
    {
        scene.SendMessage(line);
    }
    MonoBehaviour.Frame();
    Console.WriteLine($"coins {PlayerPrefs.GetInt("Total_COINS")}, reward {GoogleMobileAdsDemoScript.reward}, fuel {playArea.fuel}/{playArea.fuelCapacity}, time left {playArea.timeLeft}, TryAgain {(tryAgain.enabled ? "shown" : "hidden")}");
}
scene.SendMessage("OnApplicationQuit");
