using RotundWorld;
using UnityEngine;
using Xunit;

// The plug-in's hooks are static events and its options static fields: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's part for one test: a game with one room, a camera with a HUD, and a player
// fed by a controller that the test sets
public class World : Player.PlayerController
{
    static World()
    {
        new BellyPlus().OnEnable();
    }

    public World()
    {
        new BPOptions();
        BellyPlus.backFoodHint1 = BellyPlus.backFoodHint2 = false;
        UnityEngine.Random.InitState(1);
        game.cameras = new[] { new RoomCamera { hud = new HUD.HUD() } };
        room = new Room(game);
        player = AddPlayer(new Vector2(100f, 20f));
        player.controller = this;
    }

    public readonly RainWorldGame game = new RainWorldGame();
    public readonly Room room;
    public readonly Player player;
    private Player.InputPackage next;

    public override Player.InputPackage GetInput() => next;

    public Player AddPlayer(Vector2 pos)
    {
        Player p = Place(new Player { graphicsModule = new PlayerGraphics() }, pos);
        game.Players.Add(p.abstractCreature);
        return p;
    }

    // A creature stuck pointing away from the player, by default its rear just ahead of the player
    public T AddStuck<T>(T creature, float headX = 145f) where T : Creature
    {
        BellyClass.Belly belly = BellyClass.GetBelly(Place(creature, new Vector2(headX, 20f)));
        belly.isStuck = true;
        belly.stuckVector = new Vector2(1f, 0f);
        return creature;
    }

    // Lays the chunks out in a row from pos, toward -x
    public T Place<T>(T obj, Vector2 pos) where T : PhysicalObject
    {
        for (int i = 0; i < obj.bodyChunks.Length; i++)
            obj.bodyChunks[i].pos = pos - new Vector2(15f * i, 0f);
        room.AddObject(obj);
        return obj;
    }

    public void Tick(int x = 0, int y = 0, bool jmp = false, bool pckp = false)
    {
        next = new Player.InputPackage { x = x, y = y, jmp = jmp, pckp = pckp };
        room.Update();
    }

    public BellyClass.Belly Belly(Creature c) => BellyClass.GetBelly(c);
}
