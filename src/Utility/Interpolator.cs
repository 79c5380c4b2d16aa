/*
 * Pooled interpolators, kept in the same way as GameTimer. Main advances them every frame beside
 * the game timers; the game starts none, so the pool stays empty.
 */
namespace FTD.Utility
{
    public sealed class Interpolator
    {
        static readonly Pool<Interpolator> interpolators = new Pool<Interpolator>(10, i => i.valid)
        {
            Initialize = i => i.valid = true
        };

        bool valid;

        public static void Update(float dt)
        {
            interpolators.CleanUp();
        }
    }
}
