namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment
{
    /// <summary>
    /// Base shape of an inventory row. Count is per element per file. Line is text of the form
    /// "line,column" counted from zero, as in "4,7". GetAdditionalColumnsList names the extra
    /// columns and GetAdditionalColumnValues gives their values, matched by position as the
    /// examples show, so both arrays keep the same length and order.
    /// </summary>
    public interface IInventoryItem
    {
        /// <summary>
        /// Gets or sets the programming item in question.
        /// </summary>
        /// <example>def(2)</example>
        public string Element { get; init; }

        /// <summary>
        /// Gets or sets the unique id of the project that this item was found in.
        /// </summary>
        /// <example>6ed155bc-c3db-42db-8836-ab8db03b19b8</example>
        public string ProjectId { get; init; }

        /// <summary>
        /// Gets or sets the unique id of the file that this item was found in.
        /// </summary>
        /// <example>2224d1de-5d43-4235-ab47-86f20cb3feb3</example>
        public string FileId { get; init; }

        /// <summary>
        /// Gets or sets the count of how many occurences were found for this element in the file.
        /// </summary>
        /// <example>4</example>
        public int Count { get; init; }

        /// <summary>
        /// Gets or sets the unique id of an instance of the tool being executed.
        /// </summary>
        /// <example>ee49bf25-c3f6-42a8-b7ed-da364238b0fb</example>
        public string SessionId { get; init; }

        /// <summary>
        /// Gets or sets the line location in which the element was found in the file. The first line is specified as 0,0.
        /// </summary>
        /// <example>4,7</example>
        public string Line { get; init; }

        /// <summary>
        /// Gets or sets the unique id for the specific element.
        /// </summary>
        /// <example>17c0e401-add3-433a-9bd5-656d6f75f2b1</example>
        public string ExecutionId { get; init; }

        /// <summary>
        /// Gets an array with the additional column names.
        /// </summary>
        /// <example>["CustomColumn1", "CustomColumn2"]</example>
        public string[] GetAdditionalColumnsList();

        /// <summary>
        /// Returns the values of the additional columns.
        /// </summary>
        /// <example>["Value1", "Value2"]</example>
        public string[] GetAdditionalColumnValues();
    }
}
