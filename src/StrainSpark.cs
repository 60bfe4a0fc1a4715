/*
 * A cosmetic spark whose velocity shrinks by a fifth each tick and which deletes itself once its
 * life runs out.
 */
using UnityEngine;

namespace RotundWorld
{
    // A short spark flying off a straining creature
    public class StrainSpark : CosmeticSprite
    {
        public float life = 1f;
        public float lifeTime;
        public Color color;

        public StrainSpark(Vector2 pos, Vector2 vel, float lifeTime, Color color)
        {
            this.pos = pos;
            this.vel = vel;
            this.lifeTime = lifeTime;
            this.color = color;
        }

        public override void Update(bool eu)
        {
            pos += vel;
            vel *= 0.8f;
            // For example, a lifeTime of 10 takes life down by 0.1 per tick, so the spark lasts
            // about ten updates.
            life -= 1f / lifeTime;
            if (life <= 0f) Destroy();
            base.Update(eu);
        }
    }
}
