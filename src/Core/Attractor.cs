/*
 * Keeps a static pool of Attractor objects whose liveness is the Valid flag. Init empties the
 * pool, and the pool's Initialize hook marks each instance it hands out as valid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FTD.Utility;

namespace FTD.Core
{
    #region Attractor class
    public class Attractor
    {
        #region Constructor stuff

        public bool Valid;

        #endregion

        #region Attractor management

        static readonly Pool<Attractor> _attractors = new Pool<Attractor>(20,
            t => t.Valid) {Initialize = t => t.Valid = true, Deinitialize = t => { }};


        public static void Init()
        {
            _attractors.RemoveAll();
        }
        #endregion
    }
    #endregion
}
