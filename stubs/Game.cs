// Stand-in for the game's own classes that the mod touches. It keeps state and runs the hooks,
// and has no physics: positions and velocities change only where code sets them.
using System.Collections.Generic;
using System.Linq;
using RWCustom;
using UnityEngine;

public enum SoundID
{
    Slugcat_Pick_Up_Spear,
    Slugcat_Stash_Spear_On_Back,
    Scavenger_Knuckle_Hit_Ground,
    Slugcat_Normal_Jump,
    Slugcat_Rocket_Jump,
    Slugcat_Terrain_Impact_Medium,
    Slugcat_Skid_On_Ground_Init,
    Slugcat_In_Corridor_Step,
    Swollen_Water_Nut_Terrain_Impact
}

public class RainWorld
{
    public InGameTranslator inGameTranslator = new InGameTranslator();
}

public class InGameTranslator
{
    /// <summary>
    /// Returns the text unchanged, whereas the game's translator looks it up for the current
    /// language.
    /// </summary>
    public string Translate(string text) => text;
}

public class RainWorldGame
{
    public RainWorld rainWorld = new RainWorld();
    public RoomCamera[] cameras = new RoomCamera[0];
    public List<AbstractCreature> Players = new List<AbstractCreature>();
}

public class FContainer
{
}

public interface IDrawable
{
}

public class RoomCamera
{
    public HUD.HUD hud;
    public readonly Dictionary<IDrawable, FContainer> containerOf = new Dictionary<IDrawable, FContainer>();
    private readonly Dictionary<string, FContainer> containers = new Dictionary<string, FContainer>();

    public FContainer ReturnFContainer(string name)
    {
        if (!containers.TryGetValue(name, out FContainer container))
            containers[name] = container = new FContainer();
        return container;
    }

    public void MoveObjectToContainer(IDrawable drawable, FContainer container)
    {
        // Only records the mapping, whereas the game moves the drawable's sprites into that
        // container.
        containerOf[drawable] = container;
    }
}

public class Room
{
    public Room(RainWorldGame game)
    {
        this.game = game;
    }

    public RainWorldGame game;
    public List<UpdatableAndDeletable> updateList = new List<UpdatableAndDeletable>();
    public List<(SoundID id, float volume, float pitch)> playedSounds = new List<(SoundID id, float volume, float pitch)>();

    public void AddObject(UpdatableAndDeletable obj)
    {
        updateList.Add(obj);
        obj.room = this;
    }

    public void Update()
    {
        updateList.RemoveAll(obj => obj.slatedForDeletetion);
        foreach (UpdatableAndDeletable obj in updateList.ToList())
            obj.Update(false);
    }

    public void PlaySound(SoundID soundId, BodyChunk chunk) => PlaySound(soundId, chunk, false, 1f, 1f);
    public void PlaySound(SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch) => PlaySound(soundId, chunk.pos, vol, pitch);

    public void PlaySound(SoundID soundId, Vector2 pos, float vol, float pitch)
    {
        // Only records id, volume and pitch. Position and loop are dropped and nothing is heard,
        // unlike the game, which plays the sound.
        playedSounds.Add((soundId, vol, pitch));
    }
}

public class UpdatableAndDeletable
{
    public Room room;
    public bool slatedForDeletetion;

    public virtual void Update(bool eu)
    {
    }

    public void Destroy()
    {
        slatedForDeletetion = true;
    }
}

public class CosmeticSprite : UpdatableAndDeletable, IDrawable
{
    public Vector2 pos;
    public Vector2 vel;
}

public class ExplosionSpikes : CosmeticSprite
{
    public ExplosionSpikes(Room room, Vector2 pos, int spikes, float innerRad, float lifeTime, float width, float length, Color color)
    {
        // Keeps only the room and position and ignores the other arguments, so nothing is drawn as
        // it would be in the game.
        this.room = room;
        this.pos = pos;
    }
}

public class AbstractPhysicalObject
{
    public AbstractPhysicalObject(PhysicalObject realizedObject)
    {
        this.realizedObject = realizedObject;
    }

    public PhysicalObject realizedObject;
    public List<Player.AbstractOnBackStick> stuckObjects = new List<Player.AbstractOnBackStick>();
}

public class AbstractCreature : AbstractPhysicalObject
{
    public AbstractCreature(Creature realizedCreature) : base(realizedCreature)
    {
    }

    public Creature realizedCreature => realizedObject as Creature;
}

public class BodyChunk
{
    public BodyChunk(PhysicalObject owner, int index, float rad, float mass)
    {
        this.owner = owner;
        this.index = index;
        this.rad = rad;
        this.mass = mass;
    }

    public PhysicalObject owner;
    public int index;
    public Vector2 pos;
    public Vector2 vel;
    public float rad;
    public float mass;
    public bool collideWithTerrain = true;

    public void MoveFromOutsideMyUpdate(bool eu, Vector2 newPos)
    {
        pos = newPos;
    }
}

public class PhysicalObject : UpdatableAndDeletable
{
    public PhysicalObject(int chunks, float rad, float mass)
    {
        abstractPhysicalObject = new AbstractPhysicalObject(this);
        bodyChunks = new BodyChunk[chunks];
        for (int i = 0; i < chunks; i++)
            bodyChunks[i] = new BodyChunk(this, i, rad, mass);
    }

    public AbstractPhysicalObject abstractPhysicalObject;
    public BodyChunk[] bodyChunks;
    public GraphicsModule graphicsModule;
    public List<Creature.Grasp> grabbedBy = new List<Creature.Grasp>();
    public int collisionLayer = 1;
    public float gravity = 1f;
    public bool submerged;

    public BodyChunk firstChunk => bodyChunks[0];
    public float TotalMass => bodyChunks.Sum(chunk => chunk.mass);

    public void ChangeCollisionLayer(int newCollisionLayer)
    {
        // Only sets the field, whereas the game also moves the object between the room's collision
        // lists.
        collisionLayer = newCollisionLayer;
    }
}

public class Creature : PhysicalObject
{
    public Creature(int chunks, float rad, float mass, int graspCount) : base(chunks, rad, mass)
    {
        abstractPhysicalObject = new AbstractCreature(this);
        grasps = new Grasp[graspCount];
    }

    public class Grasp
    {
        public Grasp(Creature grabber, PhysicalObject grabbed, int graspUsed, BodyChunk grabbedChunk)
        {
            this.grabber = grabber;
            this.grabbed = grabbed;
            this.graspUsed = graspUsed;
            this.grabbedChunk = grabbedChunk;
        }

        public Creature grabber;
        public PhysicalObject grabbed;
        public int graspUsed;
        public BodyChunk grabbedChunk;
    }

    public Grasp[] grasps;
    public bool dead;
    public IntVector2? enteringShortCut;

    public AbstractCreature abstractCreature => abstractPhysicalObject as AbstractCreature;
    public BodyChunk mainBodyChunk => bodyChunks[0];
    public bool Consious => !dead;

    public override void Update(bool eu)
    {
        // The creature's own part is empty here, so only the hooks do any work. The game's
        // Creature.Update runs its own logic beneath them.
        On.Creature.WrapUpdate((self, e) => { })(this, eu);
    }

    public void Die()
    {
        dead = true;
    }

    public void ReleaseGrasp(int grasp)
    {
        if (grasps[grasp] == null) return;
        grasps[grasp].grabbed.grabbedBy.Remove(grasps[grasp]);
        grasps[grasp] = null;
    }
}

public class SlugcatStats
{
    public class Name
    {
        public Name(string value)
        {
            this.value = value;
        }

        public string value;
    }

    public Name name;
    public int foodToHibernate = 4;
    public int maxFood = 7;
}

public class Player : Creature
{
    public Player() : base(2, 9f, 0.35f, 2)
    {
    }

    public struct InputPackage
    {
        public int x;
        public int y;
        public bool jmp;
        public bool pckp;

        public IntVector2 IntVec => new IntVector2(x, y);
    }

    // What feeds the player its input each tick; the host sets it
    public abstract class PlayerController
    {
        public abstract InputPackage GetInput();
    }

    public class Tongue
    {
        public bool Attached;
    }

    public class AbstractOnBackStick
    {
        public AbstractOnBackStick(AbstractPhysicalObject player, AbstractPhysicalObject item)
        {
            A = player;
            B = item;
            A.stuckObjects.Add(this);
            B.stuckObjects.Add(this);
        }

        public AbstractPhysicalObject A;
        public AbstractPhysicalObject B;

        public void Deactivate()
        {
            A.stuckObjects.Remove(this);
            B.stuckObjects.Remove(this);
        }
    }

    public enum BodyModeIndex { Default, Crawl, Stand, ZeroG }
    public enum AnimationIndex { None, BellySlide, GetUpOnBeam }
    public enum ObjectGrabability { CantGrab, OneHand }

    public PlayerController controller;
    public InputPackage[] input = new InputPackage[10];
    public SlugcatStats slugcatStats = new SlugcatStats();
    public int FoodInStomach;
    public Player onBack;
    public Tongue tongue;
    public bool isNPC;
    public bool lungsExhausted;
    public bool standing = true;
    public int flipDirection = 1;
    public float EffectiveRoomGravity = 1f;
    public BodyModeIndex bodyMode = BodyModeIndex.Default;
    public AnimationIndex animation = AnimationIndex.None;
    public IntVector2? corridorTurnDir;
    public bool straightUpOnHorizontalBeam;
    public bool rocketJumpFromBellySlide;
    public int simulateHoldJumpButton;
    public int slideCounter;
    public int initSlideCounter;
    public int forceSleepCounter;
    public float sleepCurlUp;
    public int jumpChunkCounter;
    public int noGrabCounter;
    public int noPickUpOnRelease;
    public float aerobicLevel;

    public SlugcatStats.Name SlugCatClass => slugcatStats.name;
    public int MaxFoodInStomach => slugcatStats.maxFood;

    public override void Update(bool eu)
    {
        On.Player.WrapUpdate((self, e) => self.OwnUpdate(e))(this, eu);
    }

    private void OwnUpdate(bool eu)
    {
        for (int i = input.Length - 1; i > 0; i--)
            input[i] = input[i - 1];
        input[0] = controller != null ? controller.GetInput() : new InputPackage();
        base.Update(eu);
        UpdateAnimation();
    }

    public void UpdateAnimation()
    {
        On.Player.WrapUpdateAnimation(self => { })(this);
    }

    public void GraphicsModuleUpdated(bool actuallyViewed, bool eu)
    {
        // The game snaps whatever is held to the player
        On.Player.WrapGraphicsModuleUpdated((self, viewed, e) =>
        {
            foreach (Grasp grasp in self.grasps)
                if (grasp != null) grasp.grabbedChunk.pos = self.mainBodyChunk.pos;
        })(this, actuallyViewed, eu);
    }

    public void AerobicIncrease(float f)
    {
        aerobicLevel += f;
    }

    public void SlugcatGrab(PhysicalObject obj, int graspUsed)
    {
        grasps[graspUsed] = new Grasp(this, obj, graspUsed, obj.firstChunk);
        obj.grabbedBy.Add(grasps[graspUsed]);
    }

    // An object heavier than this share of the player's mass is carried as a heavy load
    public bool HeavyCarry(PhysicalObject obj) => obj.TotalMass > TotalMass * 0.6f;

    /// <summary>
    /// Here only carryable items can be grabbed, one-handed, and everything else is CantGrab. The
    /// game's Grabability also lets some creatures be grabbed and has more grab kinds.
    /// </summary>
    public ObjectGrabability Grabability(PhysicalObject obj) => obj is PlayerCarryableItem ? ObjectGrabability.OneHand : ObjectGrabability.CantGrab;
}

public class Lizard : Creature
{
    public Lizard() : base(3, 8f, 0.5f, 1)
    {
    }

    public LizardAI AI = new LizardAI();
}

public class LizardAI
{
    public FriendTracker friendTracker = new FriendTracker();
}

public class FriendTracker
{
    public Creature friend;
}

public class LanternMouse : Creature
{
    public LanternMouse() : base(2, 6f, 0.2f, 0)
    {
    }
}

public class Cicada : Creature
{
    public Cicada() : base(2, 7f, 0.3f, 1)
    {
    }
}

public class Scavenger : Creature
{
    public Scavenger() : base(3, 9f, 0.4f, 2)
    {
    }
}

public class Fly : Creature, IPlayerEdible
{
    public Fly() : base(1, 4f, 0.05f, 0)
    {
    }
}

public interface IPlayerEdible
{
}

public class PlayerCarryableItem : PhysicalObject
{
    public PlayerCarryableItem() : base(1, 5f, 0.1f)
    {
        collisionLayer = 2;
    }

    public int blink;

    public void Blink()
    {
        blink = 15;
    }
}

public class Mushroom : PlayerCarryableItem, IPlayerEdible, IDrawable
{
    public Vector2? growPos;
}

public class KarmaFlower : PlayerCarryableItem, IPlayerEdible, IDrawable
{
    public Vector2? growPos;
}

public class SlimeMold : PlayerCarryableItem, IPlayerEdible, IDrawable
{
    public Vector2? stuckPos;
}

public class GraphicsModule : IDrawable
{
}

public class BodyPart
{
    public Vector2 pos;
    public Vector2 vel;
}

public class GenericBodyPart : BodyPart
{
}

public class SlugcatHand : BodyPart
{
}

public class PlayerGraphics : GraphicsModule
{
    public Vector2[,] drawPositions = new Vector2[2, 2];
    public GenericBodyPart head = new GenericBodyPart();
    public SlugcatHand[] hands = { new SlugcatHand(), new SlugcatHand() };
}

public static class ModManager
{
    public class Mod
    {
        public string id;
    }

    public static List<Mod> ActiveMods = new List<Mod>();
}

namespace HUD
{
    public class HUD
    {
        public TextPrompt textPrompt = new TextPrompt();
    }

    public class TextPrompt
    {
        public readonly List<string> messages = new List<string>();

        public void AddMessage(string text, int wait, int time, bool darken, bool hideHud)
        {
            // Keeps only the text. The wait, time, darken and hideHud arguments are ignored and
            // nothing is shown, unlike the game's prompt.
            messages.Add(text);
        }
    }
}

namespace MoreSlugcats
{
    public static class MoreSlugcatsEnums
    {
        public static class SlugcatStatsName
        {
            public static readonly SlugcatStats.Name Gourmand = new SlugcatStats.Name("Gourmand");
        }
    }
}

namespace RWCustom
{
    public struct IntVector2
    {
        public int x;
        public int y;

        public IntVector2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 ToVector2() => new Vector2(x, y);
        public static bool operator ==(IntVector2 a, IntVector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(IntVector2 a, IntVector2 b) => !(a == b);
        public override bool Equals(object other) => other is IntVector2 v && this == v;
        public override int GetHashCode() => x * 397 ^ y;
    }

    public static class Custom
    {
        public static Vector2 DirVec(Vector2 from, Vector2 to) => (to - from).normalized;

        public static Vector2 PerpendicularVector(Vector2 from, Vector2 to)
        {
            Vector2 dir = DirVec(from, to);
            return new Vector2(-dir.y, dir.x);
        }

        public static Vector2 DegToVec(float degrees)
        {
            double rad = degrees * System.Math.PI / 180.0;
            return new Vector2((float)System.Math.Sin(rad), (float)System.Math.Cos(rad));
        }

        // A random vector of length 1
        public static Vector2 RNV() => DegToVec(360f * UnityEngine.Random.value);

        // Moves a share of the way to the target, then a fixed step more, without passing it
        public static float LerpAndTick(float from, float to, float lerp, float tick)
        {
            from = Mathf.Lerp(from, to, lerp);
            return from < to ? Mathf.Min(from + tick, to) : Mathf.Max(from - tick, to);
        }
    }
}
