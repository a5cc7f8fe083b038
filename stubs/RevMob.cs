// Stand-in for the RevMob ad SDK (not rebuilt): no ad is fetched or shown; showing a fullscreen
// ad only prints "RevMob: fullscreen ad".
using System;
using System.Collections.Generic;

public class RevMob
{
    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        return new RevMob();
    }

    public void CreateFullscreen() { }

    public void ShowFullscreen()
    {
        Console.WriteLine("RevMob: fullscreen ad");
    }
}
