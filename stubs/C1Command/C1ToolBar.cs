// Stand-in for ComponentOne's toolbar and its dock (C1.Win.C1Command.C1ToolBar, C1CommandDock), written
// from the program's calls: the toolbar is a ToolStrip with a button per command link (image and/or
// text of the command, a separator before a Delimiter link); clicking a button runs the command.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public class C1ToolBar : ToolStrip
    {
        private int buttonWidth;
        private int minButtonSize;
        private ButtonLookFlags buttonLookHorz;
        private bool movable = true;

        public C1ToolBar()
        {
            Dock = DockStyle.None;
            GripStyle = ToolStripGripStyle.Hidden;
            CommandLinks = new C1CommandLinks();
            CommandLinks.Changed += (s, e) => RebuildButtons();
        }

        public C1CommandLinks CommandLinks { get; private set; }

        public C1CommandHolder CommandHolder { get; set; }

        /// <summary>What the buttons show (the toolbar lies horizontally).</summary>
        public ButtonLookFlags ButtonLookHorz
        {
            get { return buttonLookHorz; }
            set
            {
                buttonLookHorz = value;
                RebuildButtons();
            }
        }

        /// <summary>Kept: the toolbar is never vertical.</summary>
        public ButtonLookFlags ButtonLookVert { get; set; }
        public bool ButtonLookEnforceHorz { get; set; }
        public bool ButtonLookEnforceVert { get; set; }

        /// <summary>Width of a button in pixels (0: fits its content).</summary>
        public int ButtonWidth
        {
            get { return buttonWidth; }
            set
            {
                buttonWidth = value;
                RebuildButtons();
            }
        }

        /// <summary>Least width and height of a button in pixels.</summary>
        public int MinButtonSize
        {
            get { return minButtonSize; }
            set
            {
                minButtonSize = value;
                RebuildButtons();
            }
        }

        /// <summary>Whether the toolbar shows a grip to move it by.</summary>
        public bool Movable
        {
            get { return movable; }
            set
            {
                movable = value;
                GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
            }
        }

        public VisualStyle VisualStyleBase { get; set; }

        private void RebuildButtons()
        {
            SuspendLayout();
            var old = new ToolStripItem[Items.Count];
            Items.CopyTo(old, 0);
            Items.Clear();
            foreach (var item in old) item.Dispose();

            foreach (C1CommandLink link in CommandLinks)
            {
                if (link.Delimiter && Items.Count > 0) Items.Add(new ToolStripSeparator());
                Items.Add(CreateButton(link));
            }
            ResumeLayout();
        }

        private ToolStripItem CreateButton(C1CommandLink link)
        {
            var command = link.Command;
            var menu = command as C1ContextMenu;
            ToolStripItem button;
            if (menu != null)
            {
                var dropDown = new ToolStripDropDownButton();
                dropDown.DropDownItems.AddRange(menu.CreateItems());
                button = dropDown;
            }
            else
            {
                button = new ToolStripButton();
                button.Click += (s, e) => link.Run();
            }
            button.Text = link.ShownText;
            button.Image = command != null ? command.ShownImage : null;
            button.Enabled = command == null || command.Enabled;
            button.ToolTipText = command != null && !string.IsNullOrEmpty(command.ToolTipText) ? command.ToolTipText : link.ShownText;
            bool imageOnly = (buttonLookHorz & ButtonLookFlags.Image) != 0 && button.Image != null;
            button.DisplayStyle = imageOnly ? ToolStripItemDisplayStyle.Image :
                (button.Image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text);
            if (imageOnly && (buttonWidth > 0 || minButtonSize > 0))
            {
                button.AutoSize = false;
                button.Size = new Size(Math.Max(buttonWidth, minButtonSize), Math.Max(minButtonSize, button.Height));
            }
            return button;
        }
    }

    /// <summary>A panel the toolbar sits in; the docking settings are kept (it does not float or re-dock).</summary>
    public class C1CommandDock : Panel, ISupportInitialize
    {
        /// <summary>A command dock holds its toolbars along the top of the form unless placed otherwise.</summary>
        public C1CommandDock()
        {
            Dock = DockStyle.Top;
        }

        public bool AllowFloat { get; set; }
        public bool AutoDockBottom { get; set; }
        public bool AutoDockLeft { get; set; }
        public bool AutoDockRight { get; set; }
        public bool AutoDockTop { get; set; }
        public int Id { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
