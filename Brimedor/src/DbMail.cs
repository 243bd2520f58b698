using System;
using System.Collections.Generic;

namespace Brimedor.Db
{
    /// <summary>
    /// A mail sent to players, in the language asked for; what it holds for the player comes with
    /// DbPlayerMail.
    /// </summary>
    public class DbMail
    {
        public string _id;
        public DateTime Created;
        public DateTime ValidTo;
        public string Subject;
        public string Body;
        public List<DbMailCurrency> Currencies;
        public bool Collectable;
    }
}
