/*
 * Edits a rule item's start and end times in a BetweenTimeForm taken from FormManager. The item's
 * times are copied into the form and copied back only when the form closes with OK, so Cancel
 * leaves the item unchanged. The form shows two time-only up-down pickers, and its setters keep
 * just the time of day, placed on today's date.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces;
using Quadarix.Windows.Forms.CF;

namespace Quadarix.MailNotification.Editors.BetweenTime
{
    public class BetweenTimeEditor : RuleEditor
    {
        public override void Execute(IFactory factory)
        {
            IBetweenTimeRuleItem item = (IBetweenTimeRuleItem)this.RuleItem;
            BetweenTimeForm form = (BetweenTimeForm)FormManager.GetForm(typeof(BetweenTimeForm));
            form.StartTime = item.StartTime;
            form.EndTime = item.EndTime;
            if (FormManager.ShowForm(form) == DialogResult.OK)
            {
                item.StartTime = form.StartTime;
                item.EndTime = form.EndTime;
            }
            // The form goes back to FormManager after both OK and Cancel, once its values have
            // been read.
            FormManager.ReturnForm(form);
        }
    }

    /// <summary>
    /// Picks the start and end times
    /// </summary>
    internal class BetweenTimeForm : DialogForm, IBetweenTimeRuleItem
    {
        private DateTimePicker dtpStartTime = new DateTimePicker();
        private DateTimePicker dtpEndTime = new DateTimePicker();

        public BetweenTimeForm()
        {
            this.Text = "Between Times";
            this.AddControl(new Label(), "lblStartTime", 4, 8, 80, 20);
            this.AddControl(this.dtpStartTime, "dtpStartTime", 88, 4, 148, 20);
            this.AddControl(new Label(), "lblEndTime", 4, 36, 80, 20);
            this.AddControl(this.dtpEndTime, "dtpEndTime", 88, 32, 148, 20);
            this.Controls["lblStartTime"].Text = "Start time:";
            this.Controls["lblEndTime"].Text = "End time:";
            this.dtpStartTime.Format = this.dtpEndTime.Format = DateTimePickerFormat.Time;
            this.dtpStartTime.ShowUpDown = this.dtpEndTime.ShowUpDown = true;
            this.ClientSize = new Size(240, 88);
        }

        #region IBetweenTimeRuleItem Members

        public DateTime StartTime
        {
            get { return this.dtpStartTime.Value; }
            // Keeps only the time of day: a value of 3 January 22:15 shows as today at 22:15, so
            // the value read back is dated today.
            set { this.dtpStartTime.Value = DateTime.Today + value.TimeOfDay; }
        }

        public DateTime EndTime
        {
            get { return this.dtpEndTime.Value; }
            set { this.dtpEndTime.Value = DateTime.Today + value.TimeOfDay; }
        }

        #endregion
    }
}
