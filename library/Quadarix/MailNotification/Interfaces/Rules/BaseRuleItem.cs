/*
 * Common base of conditions and actions: each subclass supplies three-part display text and a
 * validity check, and inherits a reflection lookup of its description, ordering by display text
 * and an optional shutdown hook.
 */
using System;
using System.Reflection;
using Quadarix.MailNotification.Interfaces.Attributes;

namespace Quadarix.MailNotification.Interfaces.Rules
{
    public abstract class BaseRuleItem
    {
        public abstract void GetDisplayText(out string start, out string link, out string end);
        public abstract bool ValidateItem();

        /// <summary>
        /// Inherited attributes count because of the true flag; returns null when the class carries
        /// no DescriptionAttribute.
        /// </summary>
        public DescriptionAttribute GetDescriptionAttribute()
        {
            Type type = this.GetType();
            Object[] objects = type.GetCustomAttributes(typeof(DescriptionAttribute), true);
            if (objects.Length == 1)
            {
                return (DescriptionAttribute)objects[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Concatenates start, link and end for this item and for obj, then compares them with
        /// culture-sensitive string.Compare; obj must be a BaseRuleItem or the cast throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            string start, link, end;
            GetDisplayText(out start, out link, out end);
            string combinedText = start + link + end;

            ((BaseRuleItem)obj).GetDisplayText(out start, out link, out end);
            string combinedText2 = start + link + end;

            return string.Compare(combinedText, combinedText2);
        }

        /// <summary>
        /// Empty by default, so overriding it is optional.
        /// </summary>
        public virtual void ShutDown()
        {
        }
    }
}
