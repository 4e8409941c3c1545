namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// A contact of the address book; stored as "name|e-mail" in the numbered registry values
    /// melviLia_AdressbuchMail&lt;n&gt; (written by DlgAdressbuch).
    /// </summary>
    public interface IEmailAddress
    {
        string Name { get; }
        string Email { get; }
    }

    public class EmailAddress : IEmailAddress
    {
        public EmailAddress(string name, string email)
        {
            Name = name;
            Email = email;
        }

        public string Name { get; private set; }
        public string Email { get; private set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? Email : Name + " <" + Email + ">";
        }
    }
}
