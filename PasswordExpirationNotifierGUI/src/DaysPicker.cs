/*
 * Chooses when a reminder goes out within the days before expiration: every day, or only on the
 * days ticked in the embedded SpecficDaysPicker. Days passes straight through to that picker
 * (setting {N} lists N..1 with N ticked); the list can be ticked only while IsEveryDay is off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordExpirationNotifierGUI
{
    public class DaysPicker : UserControl
    {
        private RadioButton rbEveryDay;
        private RadioButton rbSpecificDays;
        private SpecficDaysPicker specficDaysPicker;

        public DaysPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True to remind every day; false to remind only on the ticked days.
        /// </summary>
        public bool IsEveryDay
        {
            get { return rbEveryDay.Checked; }
            set
            {
                rbEveryDay.Checked = value;
                rbSpecificDays.Checked = !value;
            }
        }

        /// <summary>
        /// The ticked days before expiration, in ascending order.
        /// </summary>
        public int[] Days
        {
            get { return specficDaysPicker.Days; }
            set { specficDaysPicker.Days = value; }
        }

        private void rbEveryDay_CheckedChanged(object sender, EventArgs e)
        {
            specficDaysPicker.Enabled = !rbEveryDay.Checked;
        }

        private void InitializeComponent()
        {
            this.rbEveryDay = new RadioButton();
            this.rbSpecificDays = new RadioButton();
            this.specficDaysPicker = new SpecficDaysPicker();
            this.SuspendLayout();
            this.rbEveryDay.AutoSize = true;
            this.rbEveryDay.Location = new Point(3, 0);
            this.rbEveryDay.Name = "rbEveryDay";
            this.rbEveryDay.TabIndex = 0;
            this.rbEveryDay.Text = "Every day";
            this.rbEveryDay.CheckedChanged += new EventHandler(this.rbEveryDay_CheckedChanged);
            this.rbSpecificDays.AutoSize = true;
            this.rbSpecificDays.Location = new Point(100, 0);
            this.rbSpecificDays.Name = "rbSpecificDays";
            this.rbSpecificDays.TabIndex = 1;
            this.rbSpecificDays.Text = "On the ticked days";
            this.specficDaysPicker.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.specficDaysPicker.Location = new Point(0, 20);
            this.specficDaysPicker.Name = "specficDaysPicker";
            this.specficDaysPicker.Size = new Size(405, 44);
            this.specficDaysPicker.TabIndex = 2;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.AddRange(new Control[] { this.rbEveryDay, this.rbSpecificDays, this.specficDaysPicker });
            this.Name = "DaysPicker";
            this.Size = new Size(405, 64);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
