namespace Miberia.Hv.Script.Ast
{
    /// <summary>
    ///  Keywords in Hvscripts.
    /// </summary>
    public enum HvsShellCommandKeywords
    {
        /// <summary>
        /// Cast to Keyword when constructing keywords, so reordering changes the stored kind
        /// values.
        /// </summary>
        HADOOP,
        HDFS,
    }
}
