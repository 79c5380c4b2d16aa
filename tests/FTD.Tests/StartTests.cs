/*
 * The game started as the program starts it: Main on the stand-in host, Run, with a pad script.
 */
using System;
using System.IO;
using Xunit;

namespace FTD.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsThroughTheLogoAndTitleToTheMenuAndQuits()
        {
            // Console.In is swapped for the pad script and restored in finally, so a failing Run
            // does not leave later tests reading it.
            TextReader input = Console.In;
            using (Harness harness = new Harness())
            {
                Console.SetIn(new StringReader("1 Start\n30\n1 Start\n30\n1 DPadUp\n10\n1 A\n10\n1 A\n10\n"));
                try
                {
                    harness.Game.Run();
                }
                finally
                {
                    Console.SetIn(input);
                }

                // The run is expected to reach the menu music, open the FTD container under the
                // harness storage, write the save and end with an Exit.
                Assert.Contains("cue played: Menu Song", harness.Output);
                Assert.Contains("container opened: " + Path.Combine(harness.Storage, "FTD"), harness.Output);
                Assert.True(File.Exists(harness.SavePath));
                Assert.EndsWith("run ended: Exit", harness.Output.TrimEnd());
            }
        }
    }
}
