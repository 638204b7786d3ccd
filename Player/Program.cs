// The start: dotnet run --project Player -- <Theme> [seed]; commands come on standard input.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string strRoot = Host.FindProjectRoot();
            // Saves go under the project root, which FindProjectRoot finds by climbing to the
            // folder holding Assets/Lua, or else takes as the current folder.
            Host host = new Host(strRoot, Path.Combine(strRoot, "Saves"));
            // Without an argument the theme is GodOfWealth; a theme with no Assets/Themes folder
            // ends the run with exit code 1.
            string strTheme = args.Length > 0 ? args[0] : "GodOfWealth";
            if (!Host.HasTheme(strTheme))
            {
                Console.WriteLine("no theme " + strTheme);
                return 1;
            }
            // A second argument is the seed; without one -1 is passed and Random is not reseeded.
            host.EnterTheme(strTheme, args.Length > 1 ? int.Parse(args[1]) : -1);
            Console.WriteLine("ready: " + host.m_strTheme);
            string strLine;
            // The loop ends at the end of input or when Execute returns null for quit.
            while ((strLine = Console.ReadLine()) != null)
            {
                string strOut = host.Execute(strLine);
                if (strOut == null)
                {
                    break;
                }
                Console.WriteLine(strOut);
            }
            host.Quit();
            return 0;
        }
    }
}
