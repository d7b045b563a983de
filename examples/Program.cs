// The host's part for the game's first scene: builds what the landing page scene holds, runs frames
// until the landing page loads a level, and prints that level (the log is printed as it goes).
using System;
using UnityEngine;

new GameObject("Kongregate").AddComponent<KongregateGameObject>();
GameObject logo = new GameObject("LogoSprite");
LandingPage page = new GameObject("LandingPage").AddComponent<LandingPage>();
page.logo_sprite_ = logo;
page.logo_animation_ = logo.AddComponent<Animation>();

for (int frame = 0; frame < 300 && Application.loadedLevelName == null; frame++)
{
    Host.RunFrame(1f / 30f);
}
Console.WriteLine("Level loaded: " + Application.loadedLevelName);
