// Stand-in for ComponentOne's command classes (C1.Win.C1Command: C1Command, C1CommandControl,
// C1ContextMenu, C1CommandLink, C1CommandHolder, ClickEventArgs and the enums the designer code sets),
// written from the program's calls: a command keeps its text, image and enabled state and runs its
// Click handlers; a link shows a command in a toolbar or a context menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    /// <summary>A command was run; CallerLink is the link it was run from (null when none).</summary>
    public class ClickEventArgs : EventArgs
    {
        public ClickEventArgs(C1CommandLink callerLink)
        {
            CallerLink = callerLink;
        }

        public C1CommandLink CallerLink { get; private set; }
    }

    /// <summary>Look of the controls (only the system look is drawn; the setting is kept).</summary>
    public enum VisualStyle { System }

    /// <summary>What a toolbar button shows: with Image, the command's image only (the text goes to the tooltip).</summary>
    [Flags]
    public enum ButtonLookFlags { Image = 1 }

    public class C1Command : Component
    {
        private string text;
        private Image image;
        private Icon icon;
        private Image iconImage;
        private bool enabled = true;

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnChanged();
            }
        }

        /// <summary>Shortcut shown beside the text (display only).</summary>
        public string ShortcutText { get; set; }

        public string ToolTipText { get; set; }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                OnChanged();
            }
        }

        /// <summary>Icon shown where no Image is set.</summary>
        public Icon Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                iconImage = value != null ? value.ToBitmap() : null;
                OnChanged();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                OnChanged();
            }
        }

        public event ClickEventHandler Click;

        /// <summary>Raised when what a link shows of the command changes.</summary>
        internal event EventHandler Changed;

        /// <summary>The image a link shows: Image, else the Icon.</summary>
        internal Image ShownImage
        {
            get { return image ?? iconImage; }
        }

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        /// <summary>Runs the command's Click handlers when it is enabled.</summary>
        internal void Invoke(C1CommandLink link)
        {
            if (enabled && Click != null) Click(this, new ClickEventArgs(link));
        }
    }

    /// <summary>A command that stands for a control in a toolbar; it hosts none here and acts as a command.</summary>
    public class C1CommandControl : C1Command
    {
    }

    /// <summary>A command holding links: in a toolbar it is a drop-down button listing them, each running its command.</summary>
    public class C1ContextMenu : C1Command
    {
        public C1ContextMenu()
        {
            CommandLinks = new C1CommandLinks();
            CommandLinks.Changed += (s, e) => OnChanged();
        }

        public C1CommandLinks CommandLinks { get; private set; }

        /// <summary>Kept: every link is shown.</summary>
        public bool HideNonRecentLinks { get; set; }

        /// <summary>Whether the items show the commands' tooltips.</summary>
        public bool ShowToolTips { get; set; }

        public VisualStyle VisualStyleBase { get; set; }

        /// <summary>Menu items for the links (separators where a link has Delimiter).</summary>
        internal ToolStripItem[] CreateItems()
        {
            var items = new List<ToolStripItem>();
            foreach (C1CommandLink link in CommandLinks)
            {
                if (link.Delimiter && items.Count > 0) items.Add(new ToolStripSeparator());
                var item = new ToolStripMenuItem(link.ShownText, link.Command != null ? link.Command.ShownImage : null);
                item.Enabled = link.Command == null || link.Command.Enabled;
                if (ShowToolTips && link.Command != null) item.ToolTipText = link.Command.ToolTipText;
                var clicked = link;
                item.Click += (s, e) => clicked.Run();
                items.Add(item);
            }
            return items.ToArray();
        }
    }

    /// <summary>Shows a command in a toolbar or menu.</summary>
    public class C1CommandLink : Component
    {
        private C1Command command;
        private string text;
        private bool delimiter;

        public C1Command Command
        {
            get { return command; }
            set
            {
                if (command != null) command.Changed -= Command_Changed;
                command = value;
                if (command != null) command.Changed += Command_Changed;
                OnChanged();
            }
        }

        /// <summary>Text shown instead of the command's (null: the command's).</summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnChanged();
            }
        }

        /// <summary>A separator is shown before the link.</summary>
        public bool Delimiter
        {
            get { return delimiter; }
            set
            {
                delimiter = value;
                OnChanged();
            }
        }

        /// <summary>Position among the links (kept; links are shown in the order they were added).</summary>
        public int SortOrder { get; set; }

        internal event EventHandler Changed;

        internal string ShownText
        {
            get { return text ?? (command != null ? command.Text : null) ?? string.Empty; }
        }

        internal void Run()
        {
            if (command != null) command.Invoke(this);
        }

        private void Command_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>The links of a toolbar or context menu, in the order added.</summary>
    public class C1CommandLinks : IEnumerable<C1CommandLink>
    {
        private readonly List<C1CommandLink> links = new List<C1CommandLink>();

        internal event EventHandler Changed;

        public void AddRange(C1CommandLink[] range)
        {
            foreach (var link in range)
            {
                links.Add(link);
                link.Changed += (s, e) => OnChanged();
            }
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public IEnumerator<C1CommandLink> GetEnumerator()
        {
            return links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Holds a form's commands.</summary>
    public class C1CommandHolder : Component, ISupportInitialize
    {
        public C1CommandHolder()
        {
            Commands = new CommandCollection();
        }

        public CommandCollection Commands { get; private set; }

        public Form Owner { get; set; }

        public VisualStyle VisualStyle { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public class CommandCollection : IEnumerable<C1Command>
        {
            private readonly List<C1Command> commands = new List<C1Command>();

            public void Add(C1Command command)
            {
                commands.Add(command);
            }

            public IEnumerator<C1Command> GetEnumerator()
            {
                return commands.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
