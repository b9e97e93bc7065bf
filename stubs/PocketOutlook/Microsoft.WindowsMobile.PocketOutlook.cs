// Stand-in for the device's Microsoft.WindowsMobile.PocketOutlook and Microsoft.WindowsMobile.Status:
// accounts, contacts, tasks, appointments and SMS over the store folder (see Store.cs).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using PocketOutlook;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    /// <summary>
    /// Serves e-mail accounts, contacts and tasks from the store's XML files, reading the file
    /// again each time one of those properties is read. Adding an item to a folder's Items rewrites
    /// that whole file. Send writes an SMS into Outbox under a name made from the current ticks.
    /// After Dispose, only the e-mail, contact and task properties throw ObjectDisposedException.
    /// </summary>
    public class OutlookSession : IDisposable
    {
        private bool disposed;

        public List<EmailAccount> EmailAccounts
        {
            get
            {
                List<EmailAccount> accounts = new List<EmailAccount>();
                foreach (string name in Load<string>("Accounts.xml"))
                {
                    accounts.Add(new EmailAccount { Name = name });
                }
                return accounts;
            }
        }

        public SmsAccount SmsAccount
        {
            get { return new SmsAccount { Name = "SMS" }; }
        }

        public Folder<Contact> Contacts
        {
            get { return new Folder<Contact>(Load<Contact>("Contacts.xml"), "Contacts.xml"); }
        }

        public Folder<Task> Tasks
        {
            get { return new Folder<Task>(Load<Task>("Tasks.xml"), "Tasks.xml"); }
        }

        private List<T> Load<T>(string fileName)
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("OutlookSession");
            }
            return Store.Load<T>(fileName);
        }

        public void Dispose()
        {
            this.disposed = true;
        }
    }

    public class Account
    {
        public string Name { get; set; }
    }

    public class EmailAccount : Account
    {
    }

    public class SmsAccount : Account
    {
    }

    public class Folder<T>
    {
        internal Folder(List<T> items, string fileName)
        {
            this.Items = new ItemCollection<T>(items, fileName);
        }

        public ItemCollection<T> Items { get; private set; }
    }

    /// <summary>Items of a store file; an added item is saved at once.</summary>
    public class ItemCollection<T> : Collection<T>
    {
        private string fileName;

        internal ItemCollection(List<T> items, string fileName) : base(items)
        {
            this.fileName = fileName;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Store.Save(Path.Combine(Store.Folder(string.Empty), this.fileName), new List<T>(this));
        }
    }

    public class Contact
    {
        public string FileAs { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string Email3Address { get; set; }
    }

    public class Task
    {
        public string Subject { get; set; }
        public string Categories { get; set; }
    }

    public enum MeetingStatus
    {
        NotMeeting,
        Meeting,
        Received,
        ReceivedAndCanceled
    }

    public class Appointment
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public MeetingStatus MeetingStatus { get; set; }
    }

    public class Recipient
    {
        public Recipient()
        {
        }

        public Recipient(string address)
        {
            this.Address = address;
        }

        public string Address { get; set; }
    }

    public class SmsMessage
    {
        public SmsMessage()
        {
            this.To = new List<Recipient>();
        }

        public string Body { get; set; }
        public List<Recipient> To { get; set; }

        /// <summary>Sending puts the message in Outbox/.</summary>
        public void Send()
        {
            Store.Save(Path.Combine(Store.Folder("Outbox"), DateTime.Now.Ticks + ".xml"), this);
        }
    }
}

namespace Microsoft.WindowsMobile.Status
{
    using Microsoft.WindowsMobile.PocketOutlook;

    public static class SystemState
    {
        /// <summary>The appointment in Appointments.xml that is under way now, else null.</summary>
        public static Appointment CalendarAppointment
        {
            get
            {
                foreach (Appointment appointment in Store.Load<Appointment>("Appointments.xml"))
                {
                    if (appointment.Start <= DateTime.Now && DateTime.Now < appointment.End)
                    {
                        return appointment;
                    }
                }
                return null;
            }
        }
    }
}
