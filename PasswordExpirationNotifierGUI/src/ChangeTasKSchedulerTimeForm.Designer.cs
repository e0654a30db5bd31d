using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PasswordExpirationNotifierGUI
{
    partial class ChangeTasKSchedulerTimeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Windows Form Designer generated code

        /// <summary>
        /// Освобождение все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
         [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeTasKSchedulerTimeForm));
            this.label1 = new System.Windows.Forms.Label();
            this.btSave = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.taskRunTimepicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Time for starting task scheduler:";
            // 
            // btSave
            // 
            this.btSave.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.save;
            this.btSave.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btSave.Location = new System.Drawing.Point(80, 50);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(71, 23);
            this.btSave.TabIndex = 8;
            this.btSave.Text = "Save";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btCancel
            // 
            this.btCancel.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.delete;
            this.btCancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btCancel.Location = new System.Drawing.Point(162, 50);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 9;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // taskRunTimepicker
            // 
            this.taskRunTimepicker.Checked = false;
            this.taskRunTimepicker.CustomFormat = "HH:mm:ss";
            this.taskRunTimepicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.taskRunTimepicker.Location = new System.Drawing.Point(167, 17);
            this.taskRunTimepicker.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.taskRunTimepicker.Name = "taskRunTimepicker";
            this.taskRunTimepicker.ShowUpDown = true;
            this.taskRunTimepicker.Size = new System.Drawing.Size(72, 20);
            this.taskRunTimepicker.TabIndex = 10;
            this.taskRunTimepicker.Value = new System.DateTime(2012, 3, 13, 14, 3, 0, 0);
            this.taskRunTimepicker.ValueChanged += new System.EventHandler(this.taskRunTimepicker_ValueChanged);
            // 
            // ChangeTasKSchedulerTimeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(255, 83);
            this.Controls.Add(this.taskRunTimepicker);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(263, 110);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(263, 110);
            this.Name = "ChangeTasKSchedulerTimeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Change Task Scheduler Time";
            this.Load += new System.EventHandler(this.ChangeTasKSchedulerTimeForm_Load);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Время запуска TaskScheduler
        /// </summary>
        private Label label1;
        /// <summary>
        /// Кнопка сохранения таймера запуска TaskScheduler
        /// </summary>
        private Button btSave;
        /// <summary>
        /// Кнопка отмены настройки
        /// </summary>
        private Button btCancel;
        #endregion
        #region Fields


        /// <summary>
        /// DateTimePicker для задания времени запуска Task Scheduler
        /// </summary>
        public DateTimePicker taskRunTimepicker;
        /// <summary>
        /// Определяет было ли изменено время запуска задачи Task Scheduler
        /// </summary>
        public bool tasktimeChanged;

        #endregion
    }
}
