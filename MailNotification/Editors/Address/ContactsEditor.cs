/*
 * Opens the address form for a rule item, seeded from optional Parameters. Element 1, when
 * present, is cast to the AddressType passed to the form (All by default). Element 0 is cast to a
 * string for the view's AddressField. The item's addresses are copied into the form before it is
 * shown.
 */
using Quadarix.MailNotification.Interfaces;
using Quadarix.Windows.Forms.CF;

namespace Quadarix.MailNotification.Editors.Address
{
    public class ContactsEditor : RuleEditor
    {
        public override void Execute(IFactory factory)
        {
            AddressType type = AddressType.All;
            if (this.Parameters != null && this.Parameters.Length > 1)
            {
                type = (AddressType)this.Parameters[1];
            }
            IAddressRuleItem form = (IAddressRuleItem)FormManager.GetForm(typeof(RulesAddressForm), new object[] { type });
            if (this.Parameters != null && this.Parameters.Length > 0)
            {
                ((IAddressView)form).AddressField = (string)this.Parameters[0];
            }
            IAddressRuleItem iform = (IAddressRuleItem)this.RuleItem;
            form.Addresses = iform.Addresses;
            // Only an OK result copies the edited addresses back to the rule item; the form is
            // returned to FormManager either way.
            if (FormManager.ShowForm((System.Windows.Forms.Form)form) == System.Windows.Forms.DialogResult.OK)
            {
                iform.Addresses = form.Addresses;
            }
            FormManager.ReturnForm((System.Windows.Forms.Form)form);
        }
    }
}
