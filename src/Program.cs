using FTD;

namespace FTD
{
    #region Entry Point
#if WINDOWS || XBOX
    static class Program
    {
        static void Main(string[] args)
        {
            using (Main game = new Main())
            {
                game.Run();
            }
        }
    }
#endif
    #endregion
}
