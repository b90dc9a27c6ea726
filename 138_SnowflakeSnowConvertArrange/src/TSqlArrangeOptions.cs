using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange
{
    /// <summary>
    /// Options that control how a <see cref="TSqlFileArranger"/> run writes the arranged files.
    /// </summary>
    public sealed record TSqlArrangeOptions
    {
        /// <summary>
        /// Gets the SQL dialect to arrange.
        /// </summary>
        public TSqlFlavor Flavor { get; init; }

        /// <summary>
        /// Gets a value indicating whether unqualified, database-less objects are assigned to
        /// a default database or schema.
        /// </summary>
        public bool AssignDefaultDatabase { get; init; }

        /// <summary>
        /// Gets the line terminator used for all written files. Defaults to <see cref="Environment.NewLine"/>.
        /// </summary>
        public string NewLine { get; init; } = Environment.NewLine;

        /// <summary>
        /// Gets the T-SQL parser version used to parse input scripts. Defaults to <see cref="SqlVersion.Sql150"/>.
        /// </summary>
        public SqlVersion ParserVersion { get; init; } = SqlVersion.Sql150;

        /// <summary>
        /// Gets the threshold of newline characters above which a content-less
        /// database-less input file is treated as a problematic bulk dump rather than a
        /// batch-separated script. Defaults to <c>20000</c>.
        /// </summary>
        public int MaxUnknownFileLines { get; init; } = 20000;
    }
}
