namespace Miberia.Assessment.GenericScanner.Common
{
    public static class Constants
    {
        /// <summary>
        /// 1024 * 1024 * 1024 is 1,073,741,824 bytes; it still fits in int before widening to long.
        /// </summary>
        public const long MaxKnownFileSizeToBeAnalyzed = 1024 * 1024 * 1024; //By default 1GB
        /// <summary>
        /// Files above 41,943,040 bytes (40mb) get the large-file progress message.
        /// </summary>
        public const long LargeFileSize = 1024  * 1024 * 40;
        public const long MaxUnknownFileSizeToBeAnalyzed = 1024 * 1024 * 10; //By default 10mb
        public const long ReportTokensProgressEach = 760313; //Just a number I came up with to start reporting progress for large files withou resting much to performance
        public const int MaxTokenCollectionSize = 100000000; //100 Millon tokens collected as maximum

        public const string GENERICSTECHNOLOGYURI = "https://www.legacy-tools.example/solution/other-legacy-platforms";
    }

    /// <summary>
    /// AssumedBySize marks a classification taken from file size rather than content.
    /// </summary>
    public enum EntryBinaryClassification
    {
        TRUE,
        FALSE,
        UNKNOWN,
        AssumedBySize,
    }
}
