using System.Diagnostics;
using System.IO;
using System.Threading;
using WpfApplication1;
using Xunit;

namespace WpfApplication1.Tests
{
    public class ImportSvcTests
    {
        // CallThread starts CallSvc.exe with the mode saved in CurrentMode\Mode. A shell script stands in for
        // CallSvc.exe and notes its argument, so this runs where scripts do: on Linux, under Mono.
        [Fact]
        public void CallThreadHandsTheSavedModeToCallSvc()
        {
            if (Path.DirectorySeparatorChar != '/')
                return;
            string called = Path.GetFullPath("called.txt");
            // The script is placed in the working directory, under the relative name that
            // CallThread starts.
            string script = Path.GetFullPath("CallSvc.exe");
            // A file left from an earlier run would let the wait below pass too early.
            File.Delete(called);
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > '" + called + "'\n");
            Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            // This overwrites the current user's saved mode.
            new ModifyRegistry().Write("CurrentMode", "Mode", 6);

            ImportSvc.CallThread();

            // CallThread returns before the script runs, so the test polls for up to 100 × 100 ms
            // = 10 s.
            for (int i = 0; i < 100 && !File.Exists(called); i++)
                Thread.Sleep(100);
            File.Delete(script);
            string argument = File.ReadAllText(called);
            File.Delete(called);
            // echo adds the newline.
            Assert.Equal("6\n", argument);
        }
    }
}
