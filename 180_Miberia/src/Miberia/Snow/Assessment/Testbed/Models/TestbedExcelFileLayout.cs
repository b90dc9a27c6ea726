/*
 * Immutable record describing an Excel sheet source: sheet name, header flag, connection manager
 * details, design-time and source paths, file-path expression with its variables, and collected
 * issue strings.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models
{
    /// <summary>
    /// Generated record equality compares the two list properties by reference, so layouts with
    /// identical list contents in separate instances are unequal.
    /// </summary>
    public sealed record TestbedExcelFileLayout(
        string Sheet,
        bool HeaderRow,
        string PackagePath,
        string ConnectionManagerName,
        bool IsProjectLevelConnection,
        string DesignTimePath,
        string SourcePath,
        string FileName,
        string FilePathExpression,
        IReadOnlyList<TestbedFlatFileVariable> ExpressionVariables,
        IReadOnlyList<string> Issues);
}
