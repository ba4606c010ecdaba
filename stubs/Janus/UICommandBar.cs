// Stand-in for the commercial Janus UI command bar and rebar: a ToolStrip of text buttons in a
// docked panel; only the members LabScheduler's UI calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    /// <summary>
    /// A bar of command buttons; a click raises the manager's CommandClick.
    /// </summary>
    public class UICommandBar : ToolStrip, ISupportInitialize
    {
        /// <summary>Creates an empty bar.</summary>
        public UICommandBar()
        {
            GripStyle = ToolStripGripStyle.Hidden;
        }

        /// <summary>Gets or sets the manager whose commands give the texts and get the clicks.</summary>
        public UICommandManager CommandManager { get; set; }

        /// <summary>Gets the bar's commands.</summary>
        public UICommandCollection Commands { get; } = new UICommandCollection();

        /// <summary>Gets or sets the bar's key.</summary>
        public string Key { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public InheritableBoolean AllowCustomize { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public new InheritableBoolean AllowMerge { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public InheritableBoolean LockCommandBar { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public InheritableBoolean ShowCustomizeButton { get; set; }

        /// <summary>Accepted and ignored (buttons show text).</summary>
        public CommandStyle CommandsStyle { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public int RowIndex { get; set; }

        /// <summary>Does nothing.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Does nothing.</summary>
        public void EndInit()
        {
        }

        /// <summary>Builds the buttons once the command texts are all set.</summary>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            Items.Clear();
            foreach (UICommand command in Commands)
            {
                if (command.Visible == InheritableBoolean.False)
                {
                    continue;
                }
                if (command.CommandType == CommandType.Separator)
                {
                    Items.Add(new ToolStripSeparator());
                    continue;
                }
                UICommand shared = (CommandManager == null ? null : CommandManager.Commands[command.Key]) ?? command;
                ToolStripButton button = new ToolStripButton(command.TextFor(CommandManager));
                button.Click += (sender, args) =>
                {
                    if (CommandManager != null)
                    {
                        CommandManager.OnCommandClick(shared);
                    }
                };
                Items.Add(button);
            }
        }
    }

    /// <summary>
    /// A docked panel holding command bars; its height follows the bars it holds.
    /// </summary>
    public class UIRebar : Panel, ISupportInitialize
    {
        /// <summary>Gets or sets the manager the rebar belongs to.</summary>
        public UICommandManager CommandManager { get; set; }

        /// <summary>Gets the command bars (add them to Controls as well to show them).</summary>
        public List<UICommandBar> CommandBars { get; } = new List<UICommandBar>();

        /// <summary>Does nothing.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Does nothing.</summary>
        public void EndInit()
        {
        }

        /// <summary>Fits a top or bottom rebar's height to its bars.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int height = 0;
            foreach (Control control in Controls)
            {
                height += control.Height;
            }
            if ((Dock == DockStyle.Top || Dock == DockStyle.Bottom) && height > 0 && height != Height)
            {
                Height = height;
            }
        }
    }
}
