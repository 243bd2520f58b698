using System;

namespace Brimedor.Db
{
    /// <summary>
    /// One server timer, keyed by its ServerTimerRule name: its tickets and when it next changes.
    /// </summary>
    public class DbTimer
    {
        public string _id;
        public DateTime UpdateAt;
        public int Tickets;
        public int TicketsPurchased;
        public int AdsWatched;
    }
}
