// Plays the host's part: loads the plug-in as the game's loader would, builds a room with a
// player and a stuck lizard, feeds the player scripted input and ticks the room.
using System;
using System.Linq;
using RotundWorld;
using UnityEngine;

ModManager.ActiveMods.Add(new ModManager.Mod { id = "rotundworld" });
new BellyPlus().OnEnable();
UnityEngine.Random.InitState(1);

RainWorldGame game = new RainWorldGame();
game.cameras = new[] { new RoomCamera { hud = new HUD.HUD() } };
Room room = new Room(game);

Player player = new Player { graphicsModule = new PlayerGraphics(), controller = new ScriptedController() };
player.bodyChunks[0].pos = new Vector2(100f, 20f);
player.bodyChunks[1].pos = new Vector2(90f, 20f);
game.Players.Add(player.abstractCreature);
room.AddObject(player);

// A lizard stuck head first in a corridor, just ahead of the player
Lizard lizard = new Lizard();
for (int i = 0; i < lizard.bodyChunks.Length; i++)
    lizard.bodyChunks[i].pos = new Vector2(145f - 15f * i, 20f);
BellyClass.Belly belly = BellyClass.GetBelly(lizard);
belly.isStuck = true;
belly.stuckVector = new Vector2(1f, 0f);
belly.myFlipValX = 1;
belly.myFlipValY = 1;
room.AddObject(lizard);

for (int frame = 0; frame < 400; frame++)
{
    room.Update();
    foreach (AbstractCreature abstractPlayer in game.Players)
        (abstractPlayer.realizedCreature as Player).GraphicsModuleUpdated(true, false);
}

Console.WriteLine($"lizard strain: {belly.stuckStrain:F1}, loosen progress: {belly.loosenProg:F4}, came loose: {!belly.isStuck}");
Console.WriteLine($"pusher exhaustion: {BellyClass.GetBelly(player).corridorExhaustion}, heat: {BellyClass.GetBelly(player).myHeat}");
foreach (var sound in room.playedSounds.GroupBy(sound => sound.id))
    Console.WriteLine($"sound {sound.Key} x{sound.Count()}");

// Walks into the lizard, then taps jump every 20 frames while still walking
class ScriptedController : Player.PlayerController
{
    private int frame;

    public override Player.InputPackage GetInput()
    {
        frame++;
        return new Player.InputPackage { x = 1, jmp = frame > 60 && frame % 20 == 0 };
    }
}
