// Stand-in for Office's command bars and ribbon interfaces (Microsoft.Office.Core), which can't
// run here: bars and controls kept in memory, a custom button's Execute raising its Click.
namespace Microsoft.Office.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public enum MsoBarPosition { msoBarTop = 1 }

    public enum MsoButtonStyle { msoButtonCaption = 2 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
    }

    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        public CommandBar ActiveMenuBar { get; private set; }

        public int Count { get { return bars.Count; } }

        /// <summary>A bar by its position (from 1) or its name; an unknown name throws.</summary>
        public CommandBar this[object Index]
        {
            get
            {
                if (Index is int)
                    return bars[(int)Index - 1];
                CommandBar bar = bars.Find(b => b.Name == (string)Index);
                if (bar == null)
                    throw new ArgumentException("No command bar is named " + Index);
                return bar;
            }
        }

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBar bar = new CommandBar(this, (string)Name);
            bars.Add(bar);
            if (MenuBar is bool && (bool)MenuBar)
                ActiveMenuBar = bar;
            return bar;
        }

        internal void Remove(CommandBar bar)
        {
            bars.Remove(bar);
        }

        public IEnumerator GetEnumerator()
        {
            return bars.GetEnumerator();
        }
    }

    public class CommandBar
    {
        private readonly CommandBars parent;

        /// <summary>parent is null for a context menu, which belongs to no collection.</summary>
        public CommandBar(CommandBars parent, string name)
        {
            this.parent = parent;
            Name = name;
            Controls = new CommandBarControls();
        }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public CommandBarControls Controls { get; private set; }

        public void Delete()
        {
            parent.Remove(this);
        }

        /// <summary>The first control whose Id and Tag match those given; Missing matches any.</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            return Controls.Find(Id, Tag, Recursive is bool && (bool)Recursive);
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        public int Count { get { return controls.Count; } }

        /// <summary>A control by its position (from 1) or its caption; an unknown caption throws.</summary>
        public CommandBarControl this[object Index]
        {
            get
            {
                if (Index is int)
                    return controls[(int)Index - 1];
                CommandBarControl control = controls.Find(c => c.Caption == (string)Index);
                if (control == null)
                    throw new ArgumentException("No control has the caption " + Index);
                return control;
            }
        }

        /// <summary>
        /// With no Id the control is the add-in's own (Id 1); with an Id it is Outlook's built-in
        /// command of that Id. Before is the position (from 1) it is put at.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl control;
            if (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup)
                control = new CommandBarPopup();
            else
                control = new CommandBarButton();
            control.Id = Id is int ? (int)Id : 1;
            control.Owner = this;
            controls.Insert(Before is int ? (int)Before - 1 : controls.Count, control);
            return control;
        }

        internal int IndexOf(CommandBarControl control)
        {
            return controls.IndexOf(control) + 1;
        }

        internal CommandBarControl Find(object Id, object Tag, bool Recursive)
        {
            foreach (CommandBarControl control in controls)
            {
                if ((!(Id is int) || control.Id == (int)Id) && (!(Tag is string) || control.Tag == (string)Tag))
                    return control;
                CommandBarPopup popup = control as CommandBarPopup;
                CommandBarControl found = Recursive && popup != null ? popup.Controls.Find(Id, Tag, true) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return controls.GetEnumerator();
        }
    }

    public class CommandBarControl
    {
        internal CommandBarControls Owner;

        public int Id { get; internal set; }

        public string Caption { get; set; }

        public string Tag { get; set; }

        public bool Visible { get; set; }

        public int Index { get { return Owner.IndexOf(this); } }

        /// <summary>Runs the control; Outlook's own built-in commands are not rebuilt here, so they do nothing.</summary>
        public virtual void Execute()
        {
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public MsoButtonStyle Style { get; set; }

        /// <summary>A custom button raises its Click, as a user's click does.</summary>
        public override void Execute()
        {
            bool cancelDefault = false;
            if (Id == 1 && Click != null)
                Click(this, ref cancelDefault);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup()
        {
            Controls = new CommandBarControls();
        }

        public CommandBarControls Controls { get; private set; }
    }
}
