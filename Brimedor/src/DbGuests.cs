    /// <summary>
    /// Pairs a player's ID with that player's display name.
    /// </summary>
    public class DbGuests
    {
        public string PlayerID;
        public string PlayerName;
    }
