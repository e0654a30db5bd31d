/*
 * Presents a checkable list of reminder days, one entry per day from the highest given day down to
 * 1, and reads back the ticked ones. Setting Days rebuilds the list and ticks the given values.
 * Reading Days finds items by their display text, which also serves as each item's key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace PasswordExpirationNotifierGUI
{
    public class SpecficDaysPicker : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbTriggerDays;
        private System.Windows.Forms.ListView lstVwDays;
        /// <summary>
        /// Largest day last passed to Days; both accessors count down from it, and it is 0 after a
        /// null or empty assignment.
        /// </summary>
        private int highestDay;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.gbTriggerDays = new System.Windows.Forms.GroupBox();
            this.lstVwDays = new System.Windows.Forms.ListView();
            this.gbTriggerDays.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTriggerDays
            // 
            this.gbTriggerDays.Controls.Add(this.lstVwDays);
            this.gbTriggerDays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTriggerDays.Location = new System.Drawing.Point(0, 0);
            this.gbTriggerDays.Name = "gbTriggerDays";
            this.gbTriggerDays.Size = new System.Drawing.Size(442, 92);
            this.gbTriggerDays.TabIndex = 0;
            this.gbTriggerDays.TabStop = false;
            this.gbTriggerDays.Text = "";
            // 
            // lstVwDays
            // 
            this.lstVwDays.CheckBoxes = true;
            this.lstVwDays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstVwDays.Location = new System.Drawing.Point(3, 16);
            this.lstVwDays.Name = "lstVwDays";
            this.lstVwDays.Size = new System.Drawing.Size(436, 73);
            this.lstVwDays.TabIndex = 0;
            this.lstVwDays.UseCompatibleStateImageBehavior = false;
            this.lstVwDays.View = System.Windows.Forms.View.SmallIcon;
            // 
            // SpecficDaysPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbTriggerDays);
            this.Name = "SpecficDaysPicker";
            this.Size = new System.Drawing.Size(442, 92);
            this.Load += new System.EventHandler(this.SpecficDaysPicker_Load);
            this.gbTriggerDays.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public SpecficDaysPicker()
        {
            InitializeComponent();
        }

        #region Get The Display String
        /// <summary>
        /// The text doubles as the item key, so the setter and getter must build it the same way; 1
        /// gives the singular form.
        /// </summary>
        private string GetDisplayString(int day)
        {
            #region Tracer

            Tracer.LogEntrace(day);
            #endregion

            string displayString = string.Empty;
            if (day == 1)
                displayString = day + " day before expiration";
            else
                displayString = day + " days before expiration";

            #region Tracer

            Tracer.LogExit(displayString);
            #endregion

            return displayString;
        } 
        #endregion

        #region Days
        public int[] Days
        {
            #region get

            get
            {
                #region Tracer

                Tracer.LogEntrace();
                #endregion

                List<int> days = new List<int>();

                for (int i = this.highestDay; 0 < i; i--)
                {
                    string displayString = GetDisplayString(i);
                    ListViewItem item = (lstVwDays.Items[displayString] as ListViewItem);
                    if ((item != null) && item.Checked)
                        days.Add(i);
                }    

                // If nothing is ticked, the highest day alone is returned, or 0 when Days was
                // never filled; after setting {7, 3, 1} and unticking everything, the result is
                // {7}.
                days.Sort();
                if (days.Count.Equals(0))
                    days.Add(highestDay);
                #region Tracer

                Tracer.LogExit(days);
                #endregion

                return days.ToArray();
            } 
            #endregion

            #region set

            set
            {
                this.lstVwDays.Items.Clear();
                // Copying into a new list keeps the caller's array in its own order when Sort runs
                // below.
                List<int> days = value != null ? new List<int>(value) : null;

                if ((days != null) && (days.Count > 0))
                {
                    days.Sort();
                    this.highestDay = days[days.Count - 1];

                    // For {7, 3, 1}: the values sort to 1, 3, 7 and highestDay becomes 7; seven
                    // items are then created from 7 down to 1, and the items for 1, 3 and 7 are
                    // ticked. Values of 0 or less get no item, so the null check below skips them.
                    for (int i = highestDay; 0 < i; i--)
                    {
                        string displayString = GetDisplayString(i);
                        ListViewItem item = new ListViewItem(displayString);
                        item.Name = displayString;
                        this.lstVwDays.Items.Add(item);
                    }

                    foreach (int day in days)
                    {
                        string displayString = GetDisplayString(day);
                        ListViewItem item = (this.lstVwDays.Items[displayString] as ListViewItem);
                        if (item != null)
                            item.Checked = true;
                    }
                }
                else
                    this.highestDay = 0;

            } 
            #endregion

        }



        #endregion

        private void SpecficDaysPicker_Load(object sender, EventArgs e)
        {
            lstVwDays.Enabled = true;
        }

      
    }
}
