// Stand-in for VSTO's Microsoft.Office.Tools.Ribbon: the ribbon base class, its factory, and the
// tab, group, menu, button and separator that Ribbon1's designer code builds. The host reads
// Tabs -> Groups -> Items (Label, Visible, Enabled), raises the ribbon's Load with PerformLoad and
// a button's Click with PerformClick. As in Office, a click reaches the handler only when the
// button and everything that holds it are visible and enabled.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public class RibbonControlEventArgs : EventArgs { }
    public class RibbonUIEventArgs : EventArgs { }

    /// <summary>Items of a tab, group or menu; each knows what holds it.</summary>
    public class RibbonComponentCollection<T> : Collection<T> where T : RibbonComponent
    {
        private readonly RibbonComponent owner;
        internal RibbonComponentCollection(RibbonComponent owner) { this.owner = owner; }
        protected override void InsertItem(int index, T item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class RibbonComponent
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool Visible { get; set; } = true;
        public RibbonComponent Parent { get; internal set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonControl : RibbonComponent
    {
        public bool Enabled { get; set; } = true;
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonTab() { Groups = new RibbonComponentCollection<RibbonGroup>(this); }
        public RibbonComponentCollection<RibbonGroup> Groups { get; }
        public RibbonPosition Position { get; set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        public RibbonGroup() { Items = new RibbonComponentCollection<RibbonControl>(this); }
        public RibbonComponentCollection<RibbonControl> Items { get; }
    }

    public class RibbonMenu : RibbonControl
    {
        public RibbonMenu() { Items = new RibbonComponentCollection<RibbonControl>(this); }
        public RibbonComponentCollection<RibbonControl> Items { get; }
        public bool ShowImage { get; set; }
        public RibbonControlSize ControlSize { get; set; }
    }

    public class RibbonButton : RibbonControl
    {
        public bool ShowImage { get; set; }
        public RibbonControlSize ControlSize { get; set; }
        public event RibbonControlEventHandler Click;

        /// <summary>A user's click: raises Click when the button can be reached; returns whether it did.</summary>
        public bool PerformClick()
        {
            for (RibbonComponent c = this; c != null; c = c.Parent)
            {
                if (!c.Visible || (c is RibbonControl rc && !rc.Enabled)) return false;
            }
            Click?.Invoke(this, new RibbonControlEventArgs());
            return true;
        }
    }

    public class RibbonSeparator : RibbonControl { }

    /// <summary>Where a tab goes among Office's own tabs.</summary>
    public sealed class RibbonPosition
    {
        internal RibbonPosition(string beforeOfficeId) { BeforeOfficeId = beforeOfficeId; }
        public string BeforeOfficeId { get; }
    }

    public class RibbonPositionFactory
    {
        public RibbonPosition BeforeOfficeId(string officeId) => new RibbonPosition(officeId);
    }

    public class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();
        public RibbonPositionFactory RibbonPosition { get; } = new RibbonPositionFactory();
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonMenu CreateRibbonMenu() => new RibbonMenu();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
        public RibbonSeparator CreateRibbonSeparator() => new RibbonSeparator();
    }

    public class RibbonBase : Component
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Tabs = new RibbonComponentCollection<RibbonTab>(null);
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public RibbonComponentCollection<RibbonTab> Tabs { get; }
        public event RibbonUIEventHandler Load;
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }

        /// <summary>Raised by the host once the ribbon is shown.</summary>
        public void PerformLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    /// <summary>Base of the add-in's generated Globals.Ribbons: finds the ribbons built by its factory.</summary>
    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;
        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }
        protected T GetRibbon<T>() where T : RibbonBase => factory.Ribbons.OfType<T>().FirstOrDefault();
    }
}
