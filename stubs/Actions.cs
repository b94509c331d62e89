// Working replacement of the Crad.Windows.Forms.Actions library (ActionList and Action) that the
// forms' designer code uses: an action carries Text, ToolTipText, Image and Enabled for every menu
// item and button bound to it, raises Execute when one of them is clicked and Update when the
// application is idle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crad.Windows.Forms.Actions
{
    public class Action : Component
    {
        internal readonly List<object> Targets = new List<object>();
        string text = "", toolTipText = "";
        Image image;
        bool enabled = true;

        public event EventHandler Execute;
        public event EventHandler Update;

        public string Text { get { return text; } set { text = value; Refresh(); } }
        public string ToolTipText { get { return toolTipText; } set { toolTipText = value; Refresh(); } }
        public Image Image { get { return image; } set { image = value; Refresh(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Refresh(); } }

        public void DoExecute()
        {
            if (enabled && Execute != null) Execute(this, EventArgs.Empty);
        }

        internal void DoUpdate()
        {
            if (Update != null) Update(this, EventArgs.Empty);
        }

        // Copies the action's state onto each bound item; empty texts and images leave the item's own.
        internal void Refresh()
        {
            foreach (object target in Targets) Apply(target);
        }

        internal void Apply(object target)
        {
            ToolStripItem item = target as ToolStripItem;
            if (item != null)
            {
                if (text.Length > 0) item.Text = text;
                if (toolTipText.Length > 0) item.ToolTipText = toolTipText;
                if (image != null) item.Image = image;
                item.Enabled = enabled;
                return;
            }
            Control control = (Control)target;
            if (text.Length > 0) control.Text = text;
            if (image != null && control is ButtonBase) ((ButtonBase)control).Image = image;
            control.Enabled = enabled;
        }

        internal void TargetClick(object sender, EventArgs e)
        {
            DoExecute();
        }
    }

    public class ActionList : Component, ISupportInitialize
    {
        readonly List<Action> actions = new List<Action>();
        ContainerControl containerControl;

        public ActionList()
        {
            Application.Idle += ApplicationIdle;
        }

        public List<Action> Actions { get { return actions; } }

        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set
            {
                containerControl = value;
                containerControl.Disposed += delegate { Application.Idle -= ApplicationIdle; };
            }
        }

        public void SetAction(Component target, Action action)
        {
            action.Targets.Add(target);
            if (target is ToolStripItem)
                ((ToolStripItem)target).Click += action.TargetClick;
            else
                ((Control)target).Click += action.TargetClick;
            action.Apply(target);
        }

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (Action action in actions) action.Refresh();
        }

        void ApplicationIdle(object sender, EventArgs e)
        {
            // Updates only while the owning form is shown.
            if (containerControl != null && !containerControl.Visible) return;
            foreach (Action action in actions) action.DoUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            Application.Idle -= ApplicationIdle;
            base.Dispose(disposing);
        }
    }
}
