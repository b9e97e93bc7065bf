/*
 * Carries the clicked link string to LinkClicked handlers on notification views; the constructor
 * stores it through the settable Link property.
 */
using System;

namespace Quadarix.Windows.Forms.CF.Interfaces.Notification
{
    public delegate void LinkClickedEventHandler(object sender, LinkClickedArgs e);

    public class LinkClickedArgs : EventArgs
    {
        private string _link;
        public LinkClickedArgs(string link)
        {
            this.Link = link;
        }
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }
    }
}
