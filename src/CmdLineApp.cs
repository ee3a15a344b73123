using System;
using System.Collections.Generic;
using System.IO;

namespace LR.App
{
    /// <summary>
    /// Base class of a command-line tool: reads the options, prints the usage and runs Main.
    /// </summary>
    public abstract class CmdLineApp
    {
        private class Option
        {
            public string Name, Value, Syntax, Description;
            public char Letter;
            public bool HasValue, Required, IsSet;
        }

        #region member-variables
        private List<Option> m_options = new List<Option>();
        protected string[] m_opttail;
        #endregion

        protected TextWriter StdOut { get { return (Console.Out); } }

        protected abstract string[] UsageLines { get; }

        /// <summary>
        /// The tool's own work; its result is the exit code.
        /// </summary>
        protected abstract int Main();

        /// <summary>
        /// Reads the options in front of the patterns, then runs Main; on a wrong command line
        /// it prints the usage and returns 1.
        /// </summary>
        public int Enter(string[] args)
        {
            int i = 0;
            for (; i < args.Length && args[i].StartsWith('-'); i++)
            {
                Option opt = m_options.Find(o => args[i] == "-" + o.Letter || args[i] == "--" + o.Name);
                if (opt == null || (opt.HasValue && ++i >= args.Length))
                    return (Usage());
                opt.IsSet = true;
                if (opt.HasValue)
                    opt.Value = args[i];
            }
            m_opttail = args[i..];

            if (!AdjustCmdLineOptions())
                return (Usage());
            return (Main());
        }

        protected void AddCmdLineOption(string name, char letter, bool hasValue, bool required,
            string defaultValue, string syntax, string description)
        {
            m_options.Add(new Option { Name = name, Letter = letter, HasValue = hasValue, Required = required,
                Value = defaultValue, Syntax = syntax, Description = description });
        }

        /// <summary>
        /// False when a required option was not given.
        /// </summary>
        protected virtual bool AdjustCmdLineOptions()
        {
            return (!m_options.Exists(o => o.Required && !o.IsSet));
        }

        protected bool IsOptionSet(char letter)
        {
            return (m_options.Find(o => o.Letter == letter).IsSet);
        }

        /// <summary>
        /// The value given on the command line, else the option's default.
        /// </summary>
        protected string GetOption(char letter)
        {
            return (m_options.Find(o => o.Letter == letter).Value);
        }

        private int Usage()
        {
            foreach (string line in UsageLines)
                Console.Error.WriteLine(line);
            foreach (Option opt in m_options)
                Console.Error.WriteLine("  {0,-18}{1}", opt.Syntax, opt.Description);
            return (1);
        }
    }
}
