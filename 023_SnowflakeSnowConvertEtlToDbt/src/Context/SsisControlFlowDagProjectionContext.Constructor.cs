// Written for this build from its one caller (SsisControlFlowDagProjectionContext.CreateFrom); the first commit
// does not hold the constructor of this partial class.
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public partial class SsisControlFlowDagProjectionContext
{
    /// <summary>
    /// The caches and definitions are kept by reference; the package name falls back to the input file's stem.
    /// </summary>
    public SsisControlFlowDagProjectionContext(string inputFileName, IReadOnlyList<EtlVariableDefinition> allDefinitions,
        IDecorated decoratedInstance, Dictionary<string, string> transformedSqlCache,
        IEtlAssessmentBuilderForFile assessmentBuilder, IReadOnlyDictionary<string, string> boundFlatFileSourceLandPaths)
    {
        InputFileName = inputFileName;
        fileStemPackageName = SsisNameUtilities.GetPackageNameFromFileName(inputFileName);
        AllDefinitions = allDefinitions;
        this.decoratedInstance = decoratedInstance;
        TransformedSqlCache = transformedSqlCache;
        AssessmentBuilder = assessmentBuilder;
        BoundFlatFileSourceLandPaths = boundFlatFileSourceLandPaths;
        RowsetSourceQueries = new Dictionary<string, RowsetSourceInfo>();
    }
}
