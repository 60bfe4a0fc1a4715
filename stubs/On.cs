// Stand-in for the hook namespace On that the game's hook generator makes: each hook is an event
// of delegates that take the original method; the last registered runs outermost.
using System;

namespace On
{
    public static class Player
    {
        public delegate void orig_Update(global::Player self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Player self, bool eu);
        public delegate void orig_UpdateAnimation(global::Player self);
        public delegate void hook_UpdateAnimation(orig_UpdateAnimation orig, global::Player self);
        public delegate void orig_GraphicsModuleUpdated(global::Player self, bool actuallyViewed, bool eu);
        public delegate void hook_GraphicsModuleUpdated(orig_GraphicsModuleUpdated orig, global::Player self, bool actuallyViewed, bool eu);

        public static event hook_Update Update;
        public static event hook_UpdateAnimation UpdateAnimation;
        public static event hook_GraphicsModuleUpdated GraphicsModuleUpdated;

        internal static orig_Update WrapUpdate(orig_Update own) =>
            Hooks.Wrap(Update, own, (hook, orig) => (self, eu) => hook(orig, self, eu));

        internal static orig_UpdateAnimation WrapUpdateAnimation(orig_UpdateAnimation own) =>
            Hooks.Wrap(UpdateAnimation, own, (hook, orig) => self => hook(orig, self));

        internal static orig_GraphicsModuleUpdated WrapGraphicsModuleUpdated(orig_GraphicsModuleUpdated own) =>
            Hooks.Wrap(GraphicsModuleUpdated, own, (hook, orig) => (self, actuallyViewed, eu) => hook(orig, self, actuallyViewed, eu));
    }

    public static class Creature
    {
        public delegate void orig_Update(global::Creature self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Creature self, bool eu);

        public static event hook_Update Update;

        internal static orig_Update WrapUpdate(orig_Update own) =>
            Hooks.Wrap(Update, own, (hook, orig) => (self, eu) => hook(orig, self, eu));
    }

    internal static class Hooks
    {
        // Wraps the method's own part in each registered hook, in the order they were added
        public static TOrig Wrap<THook, TOrig>(THook hooks, TOrig own, Func<THook, TOrig, TOrig> bind) where THook : Delegate
        {
            TOrig call = own;
            if (hooks == null) return call;
            foreach (Delegate hook in hooks.GetInvocationList())
                call = bind((THook)hook, call);
            return call;
        }
    }
}
