namespace Brimedor.Db
{
    /// <summary>
    /// The warchief's level and total experience.
    /// </summary>
    public class DbWarchief
    {
        public int Level;
        public int Experience;
    }
}
