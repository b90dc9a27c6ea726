namespace Miberia.Snow.TSqlToSnow.Json
{
    /// <summary>
    /// Options read from a FOR JSON PATH clause.
    /// </summary>
    public readonly struct TSqlForJsonPathOptions
    {
        /// <summary>
        /// A null rootName means no root wrapper. Any non-null name, even an empty one, wraps the
        /// array.
        /// </summary>
        public TSqlForJsonPathOptions(bool keepNullValues, string rootName)
        {
            KeepNullValues = keepNullValues;
            RootName = rootName;
        }

        public bool KeepNullValues { get; }

        public string RootName { get; }
    }
}
