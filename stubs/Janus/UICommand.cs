// Stand-in for the commercial Janus UI command bars' commands, command collection, click event and
// enums: only the members LabScheduler's UI calls.
using System;
using System.Collections.Generic;

namespace Janus.Windows.UI
{
    /// <summary>A setting that is on, off or left to its parent (Default).</summary>
    public enum InheritableBoolean { Default, True, False }
}

namespace Janus.Windows.UI.CommandBars
{
    /// <summary>
    /// A command: the manager holds the shared one (with its Text), menus and bars hold one of the
    /// same Key each.
    /// </summary>
    public class UICommand
    {
        /// <summary>Creates a command with the given key.</summary>
        public UICommand(string key)
        {
            Key = key;
        }

        /// <summary>Gets or sets the key that names the command.</summary>
        public string Key { get; set; }

        /// <summary>Gets or sets the designer name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the text shown.</summary>
        public string Text { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public int ImageIndex { get; set; }

        /// <summary>Gets or sets whether this is a command or a separator.</summary>
        public CommandType CommandType { get; set; }

        /// <summary>Gets or sets whether the command shows; only False hides it.</summary>
        public InheritableBoolean Visible { get; set; }

        /// <summary>The text to show: the manager's command of the same key first.</summary>
        internal string TextFor(UICommandManager manager)
        {
            UICommand shared = manager == null ? null : manager.Commands[Key];
            return (shared == null ? null : shared.Text) ?? Text ?? Key;
        }
    }

    /// <summary>
    /// A list of commands that can also be indexed by key.
    /// </summary>
    public class UICommandCollection : List<UICommand>
    {
        /// <summary>Gets the first command with the given key, or null.</summary>
        public UICommand this[string key]
        {
            get { return Find(c => c.Key == key); }
        }
    }

    /// <summary>Whether a command is an ordinary command or a separator line.</summary>
    public enum CommandType { Command, Separator }

    /// <summary>How a command bar shows its commands; accepted and ignored (text is shown).</summary>
    public enum CommandStyle { Text }

    /// <summary>Handles a command click.</summary>
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    /// <summary>
    /// The command that was clicked.
    /// </summary>
    public class CommandEventArgs : EventArgs
    {
        /// <summary>Creates the arguments for a click on the given command.</summary>
        public CommandEventArgs(UICommand command)
        {
            Command = command;
        }

        /// <summary>Gets the clicked command.</summary>
        public UICommand Command { get; }
    }
}
