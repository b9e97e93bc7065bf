/*
 * Attaches three pieces of display text to a class and joins them into one string;
 * BaseRuleItem.GetDescriptionAttribute reads it back by reflection.
 */
using System;

namespace Quadarix.MailNotification.Interfaces.Attributes
{
    public class DescriptionAttribute : Attribute
    {
        private string _start;
        private string _link;
        private string _end;

        public DescriptionAttribute(string start, string link, string end)
        {
            this.Start = start;
            this.Link = link;
            this.End = end;
        }

        public string Start
        {
            set { this._start = value; }
            get { return this._start; }
        }

        public string Link
        {
            set { this._link = value; }
            get { return this._link; }
        }
        
        public string End
        {
            set { this._end = value; }
            get { return this._end; }
        }

        public string GetDescription()
        {
            // Puts the same decoded separator between Start and Link and between Link and End; a
            // null part adds nothing, because string concatenation treats null as empty.
            return Start + StringEncoding.Decode("IAA=") + Link + StringEncoding.Decode("IAA=") + End;
        }
    }
}
