// Stand-in for Telerik UI for WinForms, written from the project's callers: the element base
// types, the enums the designers set, and the namespaces the callers import.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility
    {
        Visible,
        Hidden
    }

    public enum DisplayStyle
    {
        Image,
        Text
    }

    public enum RadAutoSizeMode
    {
        WrapAroundChildren
    }

    public enum BorderDrawModes
    {
        RightOverTop
    }

    public enum RadFitToSizeMode
    {
        FitToParentBounds
    }

    public enum RadEasingType
    {
        InQuad
    }

    public enum ValueResetFlags
    {
        Local
    }

    /// <summary>Key of a visual property that can be reset.</summary>
    public sealed class RadProperty
    {
        internal RadProperty()
        {
        }
    }

    /// <summary>
    /// Look-only settings shared by all elements; they have no counterpart in the Windows Forms
    /// controls used here.
    /// </summary>
    public class RadElement
    {
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public bool AutoSize { get; set; }
        public RadAutoSizeMode AutoSizeMode { get; set; }
        public Rectangle Bounds { get; set; }
        public string Class { get; set; }
        public bool ClipDrawing { get; set; }
        public Padding Margin { get; set; }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public double Opacity { get; set; }
        public Padding Padding { get; set; }
        public bool StretchVertically { get; set; }
        public int ZIndex { get; set; }
        public virtual ElementVisibility Visibility { get; set; }
    }

    /// <summary>
    /// An element shown as a tool strip item. Enabled and Visibility also apply to the items it
    /// holds, as in a ribbon group.
    /// </summary>
    public class RadItem : RadElement
    {
        private readonly ToolStripItem toolStripItem;
        private RadItem parent;
        private bool enabled = true;
        private ElementVisibility visibility = ElementVisibility.Visible;
        private string text;

        internal RadItem(ToolStripItem toolStripItem)
        {
            this.toolStripItem = toolStripItem;
            ChildItems = new RadItemCollection(this);
            if (toolStripItem != null)
                toolStripItem.Click += delegate(object sender, EventArgs e) { OnClick(e); };
        }

        public event EventHandler Click;

        /// <summary>The Windows Forms item this element hands on to (null for pure containers).</summary>
        internal ToolStripItem ToolStripItem
        {
            get { return toolStripItem; }
        }

        /// <summary>The items this element holds; containers show it as their Items.</summary>
        internal RadItemCollection ChildItems { get; private set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Text
        {
            get { return toolStripItem != null ? toolStripItem.Text : text; }
            set
            {
                text = value;
                if (toolStripItem != null)
                    toolStripItem.Text = value;
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                UpdateState();
            }
        }

        public override ElementVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                UpdateState();
            }
        }

        public Image Image
        {
            get { return toolStripItem.Image; }
            set { toolStripItem.Image = value; }
        }

        public ContentAlignment ImageAlignment
        {
            get { return toolStripItem.ImageAlign; }
            set { toolStripItem.ImageAlign = value; }
        }

        public ContentAlignment TextAlignment
        {
            get { return toolStripItem.TextAlign; }
            set { toolStripItem.TextAlign = value; }
        }

        public DisplayStyle DisplayStyle
        {
            get { return toolStripItem.DisplayStyle == ToolStripItemDisplayStyle.Text ? DisplayStyle.Text : DisplayStyle.Image; }
            set { toolStripItem.DisplayStyle = value == DisplayStyle.Text ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image; }
        }

        public string ToolTipText
        {
            get { return toolStripItem.ToolTipText; }
            set { toolStripItem.ToolTipText = value; }
        }

        public bool AutoToolTip
        {
            get { return toolStripItem.AutoToolTip; }
            set { toolStripItem.AutoToolTip = value; }
        }

        public ContentAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public RadFitToSizeMode FitToSizeMode { get; set; }
        public bool FlipText { get; set; }
        public bool ShowBorder { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
        public Orientation TextOrientation { get; set; }

        private bool IsEnabled
        {
            get { return enabled && (parent == null || parent.IsEnabled); }
        }

        private bool IsVisible
        {
            get { return visibility == ElementVisibility.Visible && (parent == null || parent.IsVisible); }
        }

        protected virtual void OnClick(EventArgs e)
        {
            EventHandler handler = Click;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>Called when items are added to or removed from this element.</summary>
        internal virtual void OnItemsChanged()
        {
        }

        internal void SetParent(RadItem newParent)
        {
            parent = newParent;
            UpdateState();
        }

        private void UpdateState()
        {
            if (toolStripItem != null)
            {
                toolStripItem.Enabled = IsEnabled;
                toolStripItem.Available = IsVisible;
            }
            foreach (RadItem item in ChildItems)
                item.UpdateState();
        }
    }

    /// <summary>The items an element holds.</summary>
    public class RadItemCollection : Collection<RadItem>
    {
        private readonly RadItem owner;

        internal RadItemCollection(RadItem owner)
        {
            this.owner = owner;
        }

        public void AddRange(RadItem[] items)
        {
            foreach (RadItem item in items)
                Add(item);
        }

        protected override void InsertItem(int index, RadItem item)
        {
            base.InsertItem(index, item);
            if (owner != null)
            {
                item.SetParent(owner);
                owner.OnItemsChanged();
            }
        }

        protected override void RemoveItem(int index)
        {
            this[index].SetParent(null);
            base.RemoveItem(index);
            if (owner != null)
                owner.OnItemsChanged();
        }

        protected override void ClearItems()
        {
            foreach (RadItem item in this)
                item.SetParent(null);
            base.ClearItems();
            if (owner != null)
                owner.OnItemsChanged();
        }
    }

    /// <summary>Holds the key of the back colour.</summary>
    public class VisualElement
    {
        public static readonly RadProperty BackColorProperty = new RadProperty();
    }

    /// <summary>
    /// A formatted part of a control (a grid row) whose fill and font can be set and reset.
    /// </summary>
    public abstract class LightVisualElement : VisualElement
    {
        public static readonly RadProperty NumberOfColorsProperty = new RadProperty();
        public static readonly RadProperty DrawFillProperty = new RadProperty();

        public abstract Color BackColor { get; set; }
        public abstract Font Font { get; set; }
        public int NumberOfColors { get; set; }
        public bool DrawFill { get; set; }

        /// <summary>Drops a value set on this element so the control's default applies again.</summary>
        public abstract void ResetValue(RadProperty property, ValueResetFlags flags);
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On
    }

    public enum SortStyle
    {
        None
    }
}

namespace Telerik.WinControls.Themes
{
    /// <summary>A theme component; themes have no effect in this stand-in.</summary>
    public class Office2010BlueTheme : System.ComponentModel.Component
    {
    }
}

// Namespaces the callers import without using any type from them: each holds one internal
// marker so that the using directives resolve.
namespace Telerik.WinControls.Primitives
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.WinControls.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.WinControls.RichTextBox.Model.Enums
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.WinControls.RichTextBox.Model.Paragraphs
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.WinControls.RichTextBox.Proofing.Providers.Hunspell
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.WinControls.RichTextBox.Proofing.UI
{
    internal static class NamespaceMarker
    {
    }
}
