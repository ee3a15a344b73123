/*
 * Turns a command line into a WhereEngine search and prints each directory and file name the
 * engine reports, one per line. App builds on LR.App.CmdLineApp. Its constructor registers the b,
 * d, e and f options. AdjustCmdLineOptions copies the parsed options and trailing patterns onto
 * the m_engine field, and Main attaches the print handlers and runs the search. The engine field
 * is the only state these members share, so it has to be configured before DoWhere runs.
 */
using System;
using Shell.NET.Core;
using Shell.NET.Core.Engines                      ;
using Shell.NET.Core.Expressions                  ;
using Shell.NET.Core.Expression                   ;
using Shell.NET.Core.SymbolTables                 ;
using Shell.NET.Core.Values                       ;
using Shell.NET.Core.Values.Arrays                ;
using Shell.NET.Core.Values.Objects               ;
using Shell.NET.Core.Values.Objects.FileSystem    ;
using Shell.NET.Core.Values.Objects.Misc          ;


namespace Shell.NET.Where
{
    /// <summary>
    /// A namespace doc-class used only for doco-comments.
    /// </summary>
    class NamespaceDoc
    {
    }

    public class App : LR.App.CmdLineApp
    {
#pragma warning disable 1591

        /// <summary>
        /// Application entry point.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            LR.App.CmdLineApp app = new App();
            // Whatever Enter returns becomes the process exit code.
            System.Environment.Exit(app.Enter(args));
        }

        #region member-variables
        private WhereEngine   m_engine = new WhereEngine()             ;
        #endregion

        /// <summary>
        /// A constructor scoped as protected.
        /// </summary>
        protected App()
        {
            AddCmdLineOption("basedir", 'b', true , false, "", "-b directory", "set base directory.");
            AddCmdLineOption("dirs-only",  'd', false, false, "false", "-d", "search only for directories.");
            AddCmdLineOption("exclude", 'e', true, false, ""   , "-e filepattern", "exclude file patterns.");
            AddCmdLineOption("files-only",  'f', false, false, "false", "-f", "search only for files.");
        }

        /// <summary>
        /// Overload the static usage lines.
        /// </summary>
        protected override string[] UsageLines
        {
            get
            {
                string[]  lines =  
                {
                     "usage: Where [options] filepattern*"
                };

                return (lines);
            }
        }

        /// <summary>
        /// Overload standard method.
        /// </summary>
        protected override bool AdjustCmdLineOptions()
        {
            if (!base.AdjustCmdLineOptions())
                return (false);

            // The command line is rejected when no trailing file pattern was given, because those
            // patterns are the only includes the engine receives.
            if (m_opttail == null || m_opttail.Length < 1)
                return (false);

            m_engine.OptDirsOnly = IsOptionSet('d');
            m_engine.OptFilesOnly = IsOptionSet('f');

            // An empty -b value means the option was not given, so the engine keeps its own base
            // directory.
            if (!GetOption('b').Equals(""))
                m_engine.BaseDirectory = GetOption('b');

            // Only one exclude pattern can come from -e, since the option yields a single value.
            if (!GetOption('e').Equals(""))
                m_engine.Excludes.Add(GetOption('e'));

            foreach (string strInclude in m_opttail)
                m_engine.Includes.Add(strInclude)       ;

            return (true);
        }

        /// <summary>
        /// Main method for this tool.
        /// </summary>
        protected override int Main()
        {
            // The handlers are attached before DoWhere so that matches reported during the search
            // are printed.
            m_engine.OnFoundDirectory += new WhereEngine.FoundDirectory(OnFoundDirectory);
            m_engine.OnFoundFile += new WhereEngine.FoundFile(OnFoundFile);

            m_engine.DoWhere();
            // Returns 0 whenever DoWhere returns normally.
            return (0);
        }

        /// <summary>
        /// Directory and file matches are printed the same way, so the output does not show which
        /// kind each name is.
        /// </summary>
        private void OnFoundDirectory(string name)
        {
            StdOut.WriteLine("{0}", name);
        }
        private void OnFoundFile(string name)
        {
            StdOut.WriteLine("{0}", name);
        }

#pragma warning restore 1591

    }
}
