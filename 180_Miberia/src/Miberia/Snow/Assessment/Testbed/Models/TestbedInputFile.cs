using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>One SSIS-declared input file the pipeline will need to materialize, together with the connection manager it was found on.</summary>
public sealed record TestbedInputFile(string Kind, string PackagePath, string Task, string Operation, string ConnectionManagerName, string ConnectionManagerDtsId, bool IsProjectLevelConnection, int? FileUsageType, string DesignTimePath, string SourcePath, string FileSpec, bool Recurse, string FileName, string StagePath, string Expression, IReadOnlyList<TestbedFlatFileVariable> ExpressionVariables, string FlatFileObject, IReadOnlyList<string> Issues)
{
    /// <summary>
    /// This is an init property outside the positional list, so positional construction and
    /// deconstruction leave it out; it stays null unless an object initializer sets it.
    /// </summary>
    public string FileSpecExpression { get; init; }
}
