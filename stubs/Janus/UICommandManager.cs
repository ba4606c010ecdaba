// Stand-in for the commercial Janus UI command manager and context menu: only the members
// LabScheduler's UI calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    /// <summary>
    /// Holds a form's commands, command bars and context menus, and raises CommandClick for
    /// command bar buttons.
    /// </summary>
    public class UICommandManager : Component, ISupportInitialize
    {
        /// <summary>Creates a manager owned by the given container.</summary>
        public UICommandManager(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>Gets the shared commands, whose Text the bars and menus show.</summary>
        public UICommandCollection Commands { get; } = new UICommandCollection();

        /// <summary>Gets the command bars.</summary>
        public List<UICommandBar> CommandBars { get; } = new List<UICommandBar>();

        /// <summary>Gets the context menus.</summary>
        public List<UIContextMenu> ContextMenus { get; } = new List<UIContextMenu>();

        /// <summary>Gets the built-in edit context menu (never shown).</summary>
        public UIContextMenu EditContextMenu { get; } = new UIContextMenu();

        /// <summary>Gets or sets the form or control the commands belong to.</summary>
        public Control ContainerControl { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public Guid Id { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public ImageList ImageList { get; set; }

        /// <summary>Gets or sets the top rebar.</summary>
        public UIRebar TopRebar { get; set; }

        /// <summary>Gets or sets the bottom rebar.</summary>
        public UIRebar BottomRebar { get; set; }

        /// <summary>Gets or sets the left rebar.</summary>
        public UIRebar LeftRebar { get; set; }

        /// <summary>Gets or sets the right rebar.</summary>
        public UIRebar RightRebar { get; set; }

        /// <summary>Raised when a command bar button is clicked.</summary>
        public event CommandEventHandler CommandClick;

        /// <summary>Makes the menu open on a right click over the control.</summary>
        public void SetContextMenu(Control control, UIContextMenu menu)
        {
            control.MouseUp += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    menu.Show(control, e.Location);
                }
            };
        }

        /// <summary>Does nothing.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Does nothing.</summary>
        public void EndInit()
        {
        }

        internal void OnCommandClick(UICommand command)
        {
            if (CommandClick != null)
            {
                CommandClick(this, new CommandEventArgs(command));
            }
        }
    }

    /// <summary>
    /// A context menu of commands, built afresh each time it opens.
    /// </summary>
    public class UIContextMenu : Component, ISupportInitialize
    {
        private readonly ContextMenuStrip strip = new ContextMenuStrip();

        /// <summary>Gets or sets the manager whose commands give the texts.</summary>
        public UICommandManager CommandManager { get; set; }

        /// <summary>Gets the menu's commands.</summary>
        public UICommandCollection Commands { get; } = new UICommandCollection();

        /// <summary>Gets or sets the menu's key.</summary>
        public string Key { get; set; }

        /// <summary>Raised before the menu opens, so its commands' Visible can be set.</summary>
        public event EventHandler Popup;

        /// <summary>Raised when one of the menu's commands is clicked.</summary>
        public event CommandEventHandler CommandClick;

        /// <summary>Does nothing.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Does nothing.</summary>
        public void EndInit()
        {
        }

        internal void Show(Control control, Point location)
        {
            if (Popup != null)
            {
                Popup(this, EventArgs.Empty);
            }
            strip.Items.Clear();
            foreach (UICommand command in Commands)
            {
                bool afterItem = strip.Items.Count > 0 && !(strip.Items[strip.Items.Count - 1] is ToolStripSeparator);
                if (command.Visible == InheritableBoolean.False)
                {
                    continue;
                }
                if (command.CommandType == CommandType.Separator)
                {
                    if (afterItem)
                    {
                        strip.Items.Add(new ToolStripSeparator());
                    }
                    continue;
                }
                UICommand clicked = command;
                ToolStripMenuItem item = new ToolStripMenuItem(command.TextFor(CommandManager));
                item.Click += (sender, e) =>
                {
                    if (CommandClick != null)
                    {
                        CommandClick(this, new CommandEventArgs(clicked));
                    }
                };
                strip.Items.Add(item);
            }
            if (strip.Items.Count > 0 && strip.Items[strip.Items.Count - 1] is ToolStripSeparator)
            {
                strip.Items.RemoveAt(strip.Items.Count - 1);
            }
            if (strip.Items.Count > 0)
            {
                strip.Show(control, location);
            }
        }
    }
}
