namespace Brimedor.Db
{
    /// <summary>
    /// The player's own state of one mail, keyed by the mail's id.
    /// </summary>
    public class DbPlayerMail
    {
        public string _id;
        public bool Read;
        public bool Collected;
    }
}
