namespace DB.Database
{
    public static class Database
    {
        /// <summary>
        /// The quote of the goods being traded, null until goods are chosen or when the code is unknown.
        /// </summary>
        public static QuoteStock QuoteStock { get; set; }
    }
}
