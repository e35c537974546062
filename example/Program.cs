// The start. Unity's part: the room scene is built and booted, then each line of input is a command
// (tap NAME, back, wait SECONDS) until the input ends; PlayerPrefs are written at the end, as Unity does on quit.
using System;
using UnityEngine;

RoomScene.Build();
Console.Write(RoomScene.Report());
for(string line; (line = Console.ReadLine()) != null; ){
	Console.WriteLine("> " + line);
	Console.Write(RoomScene.Command(line));
}
PlayerPrefs.Save();
