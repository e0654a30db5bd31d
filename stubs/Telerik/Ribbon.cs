// Stand-in for Telerik UI for WinForms, written from the project's callers: the ribbon and its
// items, handed on to a Windows Forms ToolStrip and its items.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    public enum RadDirection
    {
        Down
    }

    public enum PageViewItemButtonsAlignment
    {
        ContentAfterButtons
    }

    /// <summary>
    /// A ribbon, shown as one tool strip: the items of every tab's groups in a row, each group
    /// set off by a separator. The strip is built in EndInit, once the designer has filled the
    /// tabs and groups.
    /// </summary>
    public class RadRibbonBar : ToolStrip, ISupportInitialize
    {
        public RadRibbonBar()
        {
            CommandTabs = new RadItemCollection(null);
            RibbonBarElement = new RadRibbonBarElement();
            ExitButton = new RadRibbonBarButtonElement();
            OptionsButton = new RadRibbonBarButtonElement();
            RootElement = new RadElement();
            GripStyle = ToolStripGripStyle.Hidden;
            LayoutStyle = ToolStripLayoutStyle.Flow;
        }

        public RadItemCollection CommandTabs { get; private set; }
        public RadRibbonBarElement RibbonBarElement { get; private set; }
        public RadRibbonBarButtonElement ExitButton { get; private set; }
        public RadRibbonBarButtonElement OptionsButton { get; private set; }
        public RadElement RootElement { get; private set; }
        public bool CloseButton { get; set; }
        public bool MaximizeButton { get; set; }
        public bool MinimizeButton { get; set; }
        public bool ShowExpandButton { get; set; }
        public int QuickAccessToolBarHeight { get; set; }
        public Image StartButtonImage { get; set; }
        public string ThemeName { get; set; }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            Items.Clear();
            foreach (RadItem tab in CommandTabs)
            {
                foreach (RadItem group in tab.ChildItems)
                {
                    if (Items.Count > 0)
                        Items.Add(group.ToolStripItem);
                    AddLeaves(group);
                }
            }
            ResumeLayout();
        }

        private void AddLeaves(RadItem container)
        {
            foreach (RadItem item in container.ChildItems)
            {
                if (item is RadRibbonBarGroup || item is RadRibbonBarButtonGroup)
                    AddLeaves(item);
                else
                    Items.Add(item.ToolStripItem);
            }
        }
    }

    /// <summary>The ribbon's own chrome (quick access bar, application button); not shown here.</summary>
    public class RadRibbonBarElement : RadElement
    {
        public RadRibbonBarElement()
        {
            QuickAccessToolBar = new RadElement();
            ApplicationButtonElement = new RadElement();
        }

        public RadElement QuickAccessToolBar { get; private set; }
        public RadElement ApplicationButtonElement { get; private set; }
    }

    /// <summary>A button of the ribbon's own chrome (Exit, Options); not shown here.</summary>
    public class RadRibbonBarButtonElement : RadElement
    {
        public RadRibbonBarButtonElement()
        {
            ButtonElement = new RadElement();
        }

        public RadElement ButtonElement { get; private set; }
        public string Text { get; set; }
    }

    /// <summary>A ribbon tab: holds the groups.</summary>
    public class RibbonTab : RadItem
    {
        public RibbonTab()
            : base(null)
        {
        }

        public RadItemCollection Items
        {
            get { return ChildItems; }
        }

        public bool AutoEllipsis { get; set; }
        public bool AutoFlipMargin { get; set; }
        public BorderDrawModes BorderDrawMode { get; set; }
        public Color BorderLeftShadowColor { get; set; }
        public PageViewItemButtonsAlignment ButtonsAlignment { get; set; }
        public bool IsSelected { get; set; }
        public int NumberOfColors { get; set; }
    }

    /// <summary>A ribbon group, shown as a separator before its items.</summary>
    public class RadRibbonBarGroup : RadItem
    {
        public RadRibbonBarGroup()
            : base(new ToolStripSeparator())
        {
        }

        public RadItemCollection Items
        {
            get { return ChildItems; }
        }

        public Orientation Orientation { get; set; }
    }

    /// <summary>A row of items inside a ribbon group.</summary>
    public class RadRibbonBarButtonGroup : RadItem
    {
        public RadRibbonBarButtonGroup()
            : base(null)
        {
        }

        public RadItemCollection Items
        {
            get { return ChildItems; }
        }

        public bool ShowBackColor { get; set; }
    }

    /// <summary>A push button; hands on to a ToolStripButton.</summary>
    public class RadButtonElement : RadItem
    {
        public RadButtonElement()
            : base(new ToolStripButton())
        {
        }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState toggleState)
        {
            ToggleState = toggleState;
        }

        public ToggleState ToggleState { get; private set; }
    }

    /// <summary>
    /// A button that stays pressed while On. A click switches the state; ToggleStateChanged is
    /// raised only when the state really changes, whether by a click or by code.
    /// </summary>
    public class RadToggleButtonElement : RadButtonElement
    {
        private ToggleState toggleState;

        public event StateChangedEventHandler ToggleStateChanged;

        public ToggleState ToggleState
        {
            get { return toggleState; }
            set
            {
                if (value == toggleState)
                    return;
                toggleState = value;
                ((ToolStripButton)ToolStripItem).Checked = value == ToggleState.On;
                StateChangedEventHandler handler = ToggleStateChanged;
                if (handler != null)
                    handler(this, new StateChangedEventArgs(value));
            }
        }

        protected override void OnClick(EventArgs e)
        {
            ToggleState = NextState();
            base.OnClick(e);
        }

        internal virtual ToggleState NextState()
        {
            return toggleState == ToggleState.On ? ToggleState.Off : ToggleState.On;
        }
    }

    /// <summary>An option button: a click turns it On; only code turns it Off.</summary>
    public class RadRadioButtonElement : RadToggleButtonElement
    {
        internal override ToggleState NextState()
        {
            return ToggleState.On;
        }
    }

    /// <summary>A button with a drop-down menu; hands on to a ToolStripDropDownButton.</summary>
    public class RadDropDownButtonElement : RadItem
    {
        public RadDropDownButtonElement()
            : base(new ToolStripDropDownButton())
        {
        }

        public RadItemCollection Items
        {
            get { return ChildItems; }
        }

        public Size ArrowButtonMinSize { get; set; }
        public RadDirection DropDownDirection { get; set; }
        public bool ExpandArrowButton { get; set; }

        internal override void OnItemsChanged()
        {
            ToolStripDropDownButton button = (ToolStripDropDownButton)ToolStripItem;
            button.DropDownItems.Clear();
            foreach (RadItem item in ChildItems)
                button.DropDownItems.Add(item.ToolStripItem);
        }
    }

    /// <summary>A menu entry; hands on to a ToolStripMenuItem.</summary>
    public class RadMenuItem : RadItem
    {
        public RadMenuItem()
            : base(new ToolStripMenuItem())
        {
        }
    }

    /// <summary>An entry of a drop-down list.</summary>
    public class RadListDataItem
    {
        internal RadDropDownListElement Owner;

        public string Text { get; set; }

        public bool TextWrap { get; set; }

        /// <summary>Position of the item in its list, or -1 outside a list.</summary>
        public int RowIndex
        {
            get { return Owner == null ? -1 : Owner.Items.IndexOf(this); }
        }

        /// <summary>The bound object, or the text when the item was added by hand.</summary>
        internal object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>The entries of a drop-down list, kept in step with the combo box.</summary>
    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        private readonly RadDropDownListElement owner;
        private readonly ToolStripComboBox comboBox;

        internal RadListDataItemCollection(RadDropDownListElement owner, ToolStripComboBox comboBox)
        {
            this.owner = owner;
            this.comboBox = comboBox;
        }

        protected override void InsertItem(int index, RadListDataItem item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            comboBox.Items.Insert(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            comboBox.Items.RemoveAt(index);
        }

        protected override void ClearItems()
        {
            foreach (RadListDataItem item in this)
                item.Owner = null;
            base.ClearItems();
            comboBox.Items.Clear();
        }
    }

    /// <summary>
    /// A drop-down list; hands on to an editable ToolStripComboBox. SelectedIndexChanged is not
    /// raised while SuspendSelectionEvents is true, nor while the list is filled from DataSource.
    /// </summary>
    public class RadDropDownListElement : RadItem, ISupportInitialize
    {
        private readonly ToolStripComboBox comboBox;
        private object dataSource;
        private bool filling;

        public RadDropDownListElement()
            : base(new ToolStripComboBox())
        {
            comboBox = (ToolStripComboBox)ToolStripItem;
            Items = new RadListDataItemCollection(this, comboBox);
            comboBox.SelectedIndexChanged += delegate
            {
                PositionChangedEventHandler handler = SelectedIndexChanged;
                if (handler != null && !SuspendSelectionEvents && !filling)
                    handler(this, new PositionChangedEventArgs());
            };
        }

        public event PositionChangedEventHandler SelectedIndexChanged;

        public RadListDataItemCollection Items { get; private set; }

        public bool SuspendSelectionEvents { get; set; }

        /// <summary>Fills the list with one item per element of the source; nothing is selected.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                filling = true;
                try
                {
                    Items.Clear();
                    IEnumerable source = value as IEnumerable;
                    if (source != null)
                    {
                        foreach (object element in source)
                            Items.Add(new RadListDataItem { Text = Convert.ToString(element), Value = element });
                    }
                }
                finally
                {
                    filling = false;
                }
            }
        }

        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
            set { comboBox.SelectedIndex = value; }
        }

        public RadListDataItem SelectedItem
        {
            get { return comboBox.SelectedItem as RadListDataItem; }
        }

        /// <summary>
        /// The selected item's value. Setting a value that no item has leaves nothing selected
        /// and keeps the shown text.
        /// </summary>
        public object SelectedValue
        {
            get
            {
                RadListDataItem item = SelectedItem;
                return item == null ? null : item.Value ?? item.Text;
            }
            set
            {
                foreach (RadListDataItem item in Items)
                {
                    if (Equals(item.Value ?? item.Text, value))
                    {
                        comboBox.SelectedIndex = item.RowIndex;
                        return;
                    }
                }
                string text = comboBox.Text;
                comboBox.SelectedIndex = -1;
                comboBox.Text = text;
            }
        }

        public int DefaultItemsCountInDropDown
        {
            get { return comboBox.MaxDropDownItems; }
            set { comboBox.MaxDropDownItems = value; }
        }

        public int MaxLength
        {
            get { return comboBox.MaxLength; }
            set { comboBox.MaxLength = value; }
        }

        public object AutoCompleteAppend { get; set; }
        public object AutoCompleteDataSource { get; set; }
        public object AutoCompleteDisplayMember { get; set; }
        public object AutoCompleteSuggest { get; set; }
        public object AutoCompleteValueMember { get; set; }
        public object DefaultValue { get; set; }
        public string DisplayMember { get; set; }
        public RadEasingType DropDownAnimationEasing { get; set; }
        public bool DropDownAnimationEnabled { get; set; }
        public string EditableElementText { get; set; }
        public RadElement EditorElement { get; set; }
        public object EditorManager { get; set; }
        public object Filter { get; set; }
        public string FilterExpression { get; set; }
        public bool Focusable { get; set; }
        public IFormatProvider FormatInfo { get; set; }
        public string FormatString { get; set; }
        public bool FormattingEnabled { get; set; }
        public int ItemHeight { get; set; }
        public object MaxValue { get; set; }
        public object MinValue { get; set; }
        public object NullValue { get; set; }
        public object Owner { get; set; }
        public int OwnerOffset { get; set; }
        public bool ShowImageInEditorArea { get; set; }
        public SortStyle SortStyle { get; set; }
        public object Value { get; set; }
        public string ValueMember { get; set; }

        public void ClosePopup()
        {
            comboBox.DroppedDown = false;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A push button control; hands on to Button.</summary>
    public class RadButton : Button, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A text box control; hands on to TextBox.</summary>
    public class RadTextBox : TextBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A label control; hands on to Label.</summary>
    public class RadLabel : Label, ISupportInitialize
    {
        public ContentAlignment TextAlignment
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A colour picker; hands on to ColorDialog.</summary>
    public class RadColorDialog : ColorDialog
    {
        public Color SelectedColor
        {
            get { return Color; }
        }
    }

    /// <summary>
    /// A spell checker. No dictionary is available here, so checking finds nothing and says so.
    /// </summary>
    public class RadSpellChecker : Component
    {
        public void Check(Control control)
        {
            MessageBox.Show(control.FindForm(), "No spelling dictionary is installed.", "Spelling");
        }
    }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
    }
}
