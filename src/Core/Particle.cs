/*
 * Runs a pooled particle system. Create takes an instance from a shared pool and fills it in, and
 * Update moves, spins, fades and scales each live particle by fixed amounts per call. A particle
 * is retired when its Life count runs out, or, if its Life is -1, when its opacity reaches 0.
 * Update and RemoveAllExcept only clear Valid, then call the pool's CleanUp. Draw renders one
 * layer per call, so each layer needs its own call. ForegroundActive reports whether the most
 * recent Update saw any live foreground particle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FTD.Core
{
    public sealed class Particle
    {
        /// <summary>
        /// The pool is built with 1000 and treats Valid as its liveness test. Initialize marks each
        /// handed-out particle as live.
        /// </summary>
        static readonly FTD.Utility.Pool<Particle> _particles = new FTD.Utility.Pool<Particle>(1000, t => t.Valid)
        {
            Initialize = t => { t.Valid = true; },
            Deinitialize = t => { }
        };

        public bool Valid;
        /// <summary>
        /// The number of further moving updates before the particle is retired. A value of -1 means
        /// it lives until its opacity reaches 0.
        /// </summary>
        public int Life;
        /// <summary>
        /// Updates to wait before the particle starts moving. Draw does not check this, so a
        /// delayed particle is still drawn at its start position.
        /// </summary>
        public int DelayStart;

        /// <summary>
        /// Opacity is on a 0–255 scale and becomes the alpha byte. All velocities are added once
        /// per Update call and are not scaled by time.
        /// </summary>
        public float Opacity, OpacityVelocity;
        public float Rotation, RotationVelocity;
        public float Scale, ScaleVelocity;

        public Color Col;
        
        public Vector2 Position, Velocity;

        public Vector2 Centre;

        public Texture2D Sprite;

        public Action<Particle> Step;
        public ParticleLayerType Layer;

        static bool _foregroundActive = false;
        public static bool ForegroundActive
        {
            get { return _foregroundActive; }
        }

        public static void Init()
        {
            _particles.RemoveAll();
        }

        public static Particle Create(Texture2D sprite, Color col, ParticleLayerType layer, Vector2 startPos, Vector2 velocity, float startAngle, float angleVelocity, int life, float opacity, float opacityVelocity, float scale, float scaleVelocity, int delayStart)
        {
            Particle p = _particles.New();
            p.Position = startPos;
            p.Velocity = velocity;
            p.Col = col;

            // Angles are passed in degrees and stored in radians.
            p.Rotation = MathHelper.ToRadians(startAngle);
            p.RotationVelocity = MathHelper.ToRadians(angleVelocity);

            p.Sprite = sprite;
            // The sprite's centre is used as the drawing origin, so rotation and scaling pivot
            // around the middle.
            p.Centre = new Vector2(sprite.Width / 2, sprite.Height / 2);
            p.Life = life;
            p.Layer = layer;

            p.DelayStart = delayStart;

            p.Opacity = opacity;
            p.OpacityVelocity = opacityVelocity;
            p.Scale = scale;
            p.ScaleVelocity = scaleVelocity;
            
            return p;
        }

        public static Particle Create(Texture2D sprite, ParticleLayerType layer, Vector2 startPos, Vector2 velocity, float startAngle, float angleVelocity, int life, float opacity, float opacityVelocity, float scale, float scaleVelocity, int delayStart)
        {
            return Create(sprite, Color.White, layer, startPos, velocity, startAngle, angleVelocity,
                          life, opacity, opacityVelocity, scale, scaleVelocity, delayStart);
        }

        public static Particle Create(Texture2D sprite, ParticleLayerType layer, Vector2 startPos, Vector2 velocity, float startAngle, float angleVelocity, float opacity, float opacityVelocity)
        {
            // These overloads pass a life of -1. A particle with positive opacity and a
            // non-negative opacity velocity therefore stays until Init or RemoveAllExcept removes
            // it.
            return Create(sprite, Color.White, layer, startPos, velocity, startAngle, angleVelocity,
                          -1, opacity, opacityVelocity, 1.0f, 0.0f, 0);
        }

        public static Particle Create(Texture2D sprite, ParticleLayerType layer, Vector2 startPos, Vector2 velocity, float startAngle, float angleVelocity, float opacity, float opacityVelocity, float scale, float scaleVelocity)
        {
            return Create(sprite, Color.White, layer, startPos, velocity, startAngle, angleVelocity,
                          -1, opacity, opacityVelocity, scale, scaleVelocity, 0);
        }

        public static Particle Create(Texture2D sprite, Color col, ParticleLayerType layer, Vector2 startPos, Vector2 velocity, float startAngle, float angleVelocity, float opacity, float opacityVelocity, float scale, float scaleVelocity)
        {
            return Create(sprite, col, layer, startPos, velocity, startAngle, angleVelocity,
                          -1, opacity, opacityVelocity, scale, scaleVelocity, 0);
        }

        public static void Update(float dt, bool foregroundOnly)
        {
            // This is cleared on every call, so it reflects only the current pass.
            _foregroundActive = false;

            for (int i = 0; i < _particles.ValidCount; i++)
            {
                Particle p = _particles[i];

                if (p.Valid)
                {
                    // In foreground-only mode, particles on every other layer are frozen: they are
                    // neither moved nor counted down.
                    if (foregroundOnly == false || p.Layer == ParticleLayerType.Foreground)
                    {
                        if (p.Layer == ParticleLayerType.Foreground)
                        {
                            //are there any active particles?
                            _foregroundActive = true;
                        }

                        if (p.DelayStart > 0)
                        {
                            p.DelayStart--;
                        }
                        else
                        {
                            p.Position += p.Velocity;

                            p.Rotation = MathHelper.WrapAngle(p.Rotation + p.RotationVelocity);
                            // Opacity is clamped to 0–255 and scale to 0–100. Clamping makes a
                            // fading particle land on exactly 0, which the removal test below
                            // relies on.
                            p.Opacity = MathHelper.Clamp(p.Opacity + p.OpacityVelocity, 0.0f, 255.0f);

                            p.Scale = MathHelper.Clamp(p.Scale + p.ScaleVelocity, 0.0f, 100.0f);

                            if (p.Life > -1)
                            {
                                // Post-decrement: a Life of 2 passes checks at 2 and 1 and is
                                // retired at 0, so Life n lasts n+1 moving updates.
                                if (p.Life-- == 0) p.Valid = false;
                            }
                            else if (p.Opacity == 0.0f)
                            {
                                p.Valid = false;
                            }
                        }
                    }
                }
            }

            // CleanUp runs after the loop, so retiring particles inside the loop never changes the
            // indexes still being visited.
            _particles.CleanUp();
        }


        public static void RemoveAllExcept(ParticleLayerType layer)
        {
            for (int i = 0; i < _particles.ValidCount; i++)
            {
                Particle p = _particles[i];

                if (p.Valid)
                {
                    if (p.Layer != layer)
                    {
                        p.Valid = false;
                    }
                }
            }

            _particles.CleanUp();
        }

        
        public static void Draw(SpriteBatch batch, ParticleLayerType layer)
        {
            // Tiles and Foreground use alpha blending. The other layers draw additively, so
            // overlapping particles brighten each other.
            if(layer == ParticleLayerType.Tiles || layer == ParticleLayerType.Foreground)
            {
                batch.Begin(SpriteBlendMode.AlphaBlend);
            }
            else
            {
                batch.Begin(SpriteBlendMode.Additive);
            }

            for (int i = 0; i < _particles.ValidCount; i++)
            {
                Particle p = _particles[i];

                if (p.Valid)
                {
                    if (p.Layer == layer)
                    {
                        // Positions are relative to the board, so the grid offset is added at draw
                        // time. The float opacity is truncated to a byte for the alpha.
                        batch.Draw(p.Sprite, p.Position + Core.Board.GridOffset, null, new Color(p.Col.R, p.Col.G, p.Col.B, (byte)(p.Opacity)), p.Rotation,
                                        p.Centre, p.Scale, SpriteEffects.None, 0);
                    }
                }
            }
            
            batch.End();
        }
    }
}
