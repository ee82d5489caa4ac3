// Stand-in for the machine's web browser, which the parts start by name (Process.Start("IEXPLORE.EXE", url)): an
// executable script of that name on the PATH that records each URL it is given in a file.
using System;
using System.IO;
using System.Linq;

namespace VisualStudioHost
{
    public static class Browser
    {
        private static string log;

        /// <summary>Puts IEXPLORE.EXE in the folder and the folder first on the PATH.</summary>
        public static void Install(string folder)
        {
            Directory.CreateDirectory(folder);
            log = Path.Combine(folder, "urls.txt");
            var script = Path.Combine(folder, "IEXPLORE.EXE");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>The URLs opened so far.</summary>
        public static string[] Urls
        {
            get { return log != null && File.Exists(log) ? File.ReadAllLines(log).Where(l => l.Length > 0).ToArray() : new string[0]; }
        }
    }
}
