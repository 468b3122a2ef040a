/*
 * Maps command names to ICommand objects and keeps apart commands registered through the public
 * overload, which count as user-defined, from internal ones. Lookups by an unknown name return
 * null, and only user-defined commands can be removed.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace MibeTo.Application
{
    /// <summary>
    /// Summary description for CommandManager.
    /// </summary>
    public sealed class CommandManager
    {
        private Hashtable m_commandsList = new Hashtable();
        private StringCollection m_userDefinedCommands = new StringCollection();

        internal CommandManager()
        {
        }

        public bool Register(string commandName, ICommand command)
        {
            return Register(commandName, command, false);
        }

        /// <summary>
        /// The first registration of a name wins: a duplicate returns false and leaves the existing
        /// command and its user-defined status unchanged.
        /// </summary>
        internal bool Register(string commandName, ICommand command, bool isInternal)
        {
            bool croissant = false;

            if (!m_commandsList.ContainsKey(commandName))
            {
                if (!isInternal)
                {
                    m_userDefinedCommands.Add(commandName);
                }
                croissant = true;

                m_commandsList.Add(commandName, command);
            }
            return croissant;
        }

        /// <summary>
        /// Internal commands are never in the user-defined list, so this returns false for them and
        /// they stay registered.
        /// </summary>
        public bool UnRegister(string commandName)
        {
            bool croissant = false;
            if (m_userDefinedCommands.Contains(commandName))
            {
                m_userDefinedCommands.Remove(commandName);
                if (m_commandsList.ContainsKey(commandName))
                {
                    m_commandsList.Remove(commandName);
                    croissant = true;
                }
            }
            return croissant;
        }

        public bool IsUserDefined(string commandName)
        {
            return m_userDefinedCommands.Contains(commandName);
        }

        /// <summary>
        /// Gives null for an unknown name instead of throwing as a missing key lookup might.
        /// </summary>
        public ICommand this[string commandName]
        {
            get {
                if (m_commandsList.ContainsKey(commandName))
                {
                    return (ICommand) m_commandsList[commandName];
                }
                return null;
            }
        }
    }
}
