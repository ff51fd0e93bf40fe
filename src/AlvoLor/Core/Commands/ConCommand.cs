/*
 * Registers named console commands in a static table as each is constructed and runs them from a
 * typed line. Execute first reads, once, every static ConCommand field in the assembly so their
 * initializers run and fill the table, then splits the line into words and calls the first word's
 * callback with the rest.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace AlvoLor.Core.Commands
{
    public class ConCommand
    {
        /// <summary>
        /// Keyed by name; a later command with the same name replaces the earlier one.
        /// </summary>
        private static readonly Dictionary<string, ConCommand> commands = new Dictionary<string, ConCommand>();
        private static bool hasLoadedCommands;

        private readonly Action<string[]> callback;

        public ConCommand(string name, Action callback)
            : this(name, parameters => callback(), string.Empty, ConFlags.None)
        {
        }

        public ConCommand(string name, Action<string[]> callback, string description, ConFlags flags)
        {
            this.callback = callback;
            commands[name] = this;
        }

        public static bool Execute(string line)
        {
            if (!hasLoadedCommands)
            {
                // Commands are static fields: reading them registers them.
                hasLoadedCommands = true;
                foreach (Type type in typeof(ConCommand).Assembly.GetTypes())
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        // Open generic types are skipped, as their static fields can't be read.
                        if (field.FieldType == typeof(ConCommand) && !type.ContainsGenericParameters)
                        {
                            field.GetValue(null);
                        }
                    }
                }
            }

            List<string> words = new List<string>();
            // Double quotes group spaces: say "hello world" x gives say, hello world and x; ""
            // gives an empty word.
            foreach (Match match in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
            {
                words.Add(match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value);
            }

            ConCommand command;
            if (words.Count == 0 || !commands.TryGetValue(words[0], out command))
            {
                return false;
            }

            // The callback gets only the arguments: a bare "quit" passes an empty array.
            command.callback(words.GetRange(1, words.Count - 1).ToArray());
            return true;
        }
    }
}
