/*
 * Adds to the transform, symbol resolver and location contexts the custom database and schema
 * names, logger, UDF manager, function transformation map and embedded code position.
 */
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.Collections.Concurrent;

namespace Miberia.Snow.Common;

public interface ISqlToSnowContext : ISqlTransformContext, ISymbolResolverContext, ILocationContext
{
    TransformationVisitors TransformationVisitors { get; }
    string CustomSchemaName { get; }
    string CustomDatabaseName { get; }
    bool CommentIfMissingDependencies { get; }
    ILogger Logger { get; }
    UdfManager UdfManager { get; }
    /// <summary>
    /// A ConcurrentDictionary, so several threads may read and add transformations at once.
    /// </summary>
    ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; }
    bool ShouldMigrateToSnowScript { get; }
    string ProcedureOrFunctionName { get; }
    int CellId { get; }
    int EmbeddedCodeStartColumn { get; }
}
