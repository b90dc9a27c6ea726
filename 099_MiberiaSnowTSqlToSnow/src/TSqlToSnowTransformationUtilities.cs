using System.Linq;
using Miberia.Snow.Common.Traversals.PrintEwis;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Tables;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlToSnowTransformationUtilities
{
    /// <summary>
    /// Applies the TSql -> Snow transformation visitors over the given <paramref name="ast"/>,
    /// producing a fresh <see cref="TSqlEmbeddedStatementContext"/>.
    /// </summary>
    /// <param name="ast">The AST to transform (updated in place on success).</param>
    /// <param name="jsContext">The <see cref="TSqlToJSContext"/> holding the services and shared state.</param>
    /// <param name="embeddedContext">
    /// Output: the newly built embedded context on success; otherwise <c>null</c>.
    /// </param>
    /// <returns><c>true</c> if the transformation ran without throwing; otherwise <c>false</c>.</returns>
    public static bool ApplyTransformToSnow(ref IAst ast, TSqlToJSContext jsContext, out TSqlEmbeddedStatementContext embeddedContext)
    {
        // A new embedded context is built for every call, so state placed on it does not carry
        // over to the next statement.
        embeddedContext = CreateTSqlEmbeddedContextFromJsContext(jsContext);
        return ExecuteTransformToSnow(ref ast, jsContext, ref embeddedContext);
    }

    /// <summary>
    /// Applies the TSql -> Snow transformation visitors over the given <paramref name="ast"/>
    /// reusing a caller-provided <see cref="TSqlEmbeddedStatementContext"/> (no new context built).
    /// This overload lets callers keep one embedded context alive across several transformations
    /// that share the same visitor walker. The <paramref name="embeddedContext"/> is nulled out
    /// on failure.
    /// </summary>
    public static bool ApplyTransformToSnowGivenContext(ref IAst ast, TSqlToJSContext jsContext, ref TSqlEmbeddedStatementContext embeddedContext)
    {
        return ExecuteTransformToSnow(ref ast, jsContext, ref embeddedContext);
    }

    /// <summary>
    /// Builds a fresh <see cref="TSqlEmbeddedStatementContext"/> copying every shared field from
    /// the given <paramref name="jsContext"/> (schemas, evaluators, queues, graphs, etc.) so a
    /// transformation run shares the same runtime state as the procedure-body walk.
    /// </summary>
    public static TSqlEmbeddedStatementContext CreateTSqlEmbeddedContextFromJsContext(TSqlToJSContext jsContext)
    {
        // The services and graphs are shared by reference with jsContext. Bindings,
        // BindingNameToIndexMapping and ReferenceVariables start empty so each statement gets its
        // own binding list.
        return new TSqlEmbeddedStatementContext(jsContext.EwiManager, jsContext.LocationService, jsContext.ExceptionHandler)
        {
           CustomSchemaName = jsContext.CustomSchemaName,
           CustomDatabaseName = jsContext.CustomDatabaseName,
           SymbolResolver = jsContext.SymbolResolver,
           ParentFileName = jsContext.ParentFileName,
           TransformationVisitors = jsContext.TransformationVisitors,
           IsEmbeddedInProceduralBlock = true,
           ItemInstance = jsContext.ItemInstance,
           Bindings = new(),
           BindingNameToIndexMapping = new (StringComparer.OrdinalIgnoreCase),
           HasExec = jsContext.HasExec,
           CodeModelWriter = jsContext.CodeModelWriter,
           OverrideInstanceAsFailed = jsContext.OverrideInstanceAsFailed,
           ReferenceVariables = new(),
           UdfManager = jsContext.UdfManager,
           AssessmentState = jsContext.AssessmentState,
           HasScalarValue = jsContext.HasScalarValue,
           BulkInsertManager = jsContext.BulkInsertManager,
           NameGenerator = jsContext.NameGenerator,
           ObjectIdIsNull = jsContext.ObjectIdIsNull,
           IsFirstElementSelect = jsContext.IsFirstElementSelect,
           FunctionDependenciesGraph = jsContext.FunctionDependenciesGraph,
           FunctionFoldAdmissions = jsContext.FunctionFoldAdmissions,
           AssessmentSetup = jsContext.AssessmentSetup,
           CurrentFileLocator = jsContext.CurrentFileLocator,
           EmbeddedCodeStartLine = jsContext.EmbeddedCodeStartLine,
           CodeUnitInformationHierarchy = jsContext.CodeUnitInformationHierarchy,
           TopLevelsInformation = jsContext.TopLevelsInformation
        };
    }
    
    /// <summary>
    /// Transforms a user-defined function body (SQL → Snow) using a dedicated <see cref="TSqlEmbeddedInFunctionContext"/>
    /// built from the function-specific state of the incoming <see cref="TSqlFunctionToSqlContext"/>.
    /// </summary>
    /// <param name="ast">AST to transform (updated in place)</param>
    /// <param name="sqlContext">Function-level context carrying the shared walker + services</param>
    /// <returns>True if the transformation ran without an exception; false otherwise</returns>
    public static bool ApplyTransformToSnowForFunctions(ref IAst ast, TSqlFunctionToSqlContext sqlContext)
    {
        try
        {
            var walker = sqlContext.TransformationVisitors;
            // With no visitor walker, nothing can run, so this is reported as a failed
            // transformation rather than an exception.
            if(walker ==null) return false;
            
            var transformer = walker
                .GetReplacer<TSqlEmbeddedInFunctionContext>("TSql->Snow");
            
            var embeddedContext = new TSqlEmbeddedInFunctionContext(sqlContext.EwiManager, sqlContext.LocationService, sqlContext.ExceptionHandler)
            {
                CustomSchemaName = sqlContext.CustomSchemaName,
                CustomDatabaseName = sqlContext.CustomDatabaseName,
                SourceLanguage = sqlContext.SourceLanguage,
                SourceCteNames = sqlContext.SourceCteNames,
                SymbolResolver = sqlContext.SymbolResolver,
                IsEmbeddedInProceduralBlock = true,
                ItemInstance = sqlContext.ItemInstance,
                // Bindings/BindingNameToIndexMapping are left null here because they reference
                // the JSExpr AST and are not consumed by SQL-level lowering.
                CodeModelWriter = sqlContext.CodeModelWriter,
                OverrideInstanceAsFailed = sqlContext.OverrideInstanceAsFailed,
                UdfManager = sqlContext.UdfManager,
                AssessmentState = sqlContext.AssessmentState,
                // Carry the CTE name counter so CTE identifiers emitted during
                // function body transformation don't collide with CTE names generated in the
                // calling statement.
                CteNameManager = sqlContext.CteNameManager,
                CteColumnReads = sqlContext.CteColumnReads,
                AssignmentSelfReadOwners = sqlContext.AssignmentSelfReadOwners,
                AssignmentEntryValues = sqlContext.AssignmentEntryValues,
                CompoundAssignments = sqlContext.CompoundAssignments,
                IsInsideMainReturn = sqlContext.IsInsideMainReturn,
                VariableInlining = sqlContext.VariableInlining,
                FoldScope = sqlContext.FoldScope,
                TableFunctionScope = sqlContext.TableFunctionScope,
                ConstantFillScope = sqlContext.ConstantFillScope,
                SplitFillScope = sqlContext.SplitFillScope,
                EmitsReturnedExpressionAlone = sqlContext.EmitsReturnedExpressionAlone,
                EnclosingFunctionName = sqlContext.EnclosingFunctionName,
                AssessmentSetup = sqlContext.AssessmentSetup,
                EmbeddedCodeStartLine = sqlContext.EmbeddedCodeStartLine,
                FunctionPattern = sqlContext.FunctionPattern,
                IsInsideIf = sqlContext.IsInsideIf,
                CodeUnitInformationHierarchy = sqlContext.CodeUnitInformationHierarchy,
                UseScopeHandler = sqlContext.UseScopeHandler,
                TransformationVisitors = walker
            };

            // An existing graph on the new context is kept when the source has none. The fold
            // admissions and call cycles are copied even when null.
            if(sqlContext.FunctionDependenciesGraph is not null) embeddedContext.FunctionDependenciesGraph = sqlContext.FunctionDependenciesGraph;
            embeddedContext.FunctionFoldAdmissions = sqlContext.FunctionFoldAdmissions;
            embeddedContext.FunctionCallCycles = sqlContext.FunctionCallCycles;

            return transformer.Execute(ref ast, embeddedContext, sqlContext);
        }
        catch (Exception)
        {
            return false;
        }
    }
    
    /// <summary>
    /// Transforms and emplaces in JS target node 
    /// </summary>
    /// <param name="node"></param>
    /// <param name="target"></param>
    /// <param name="ctx"></param>
    public static void TransformNodeToSnowAndAddJSStat(ICompound node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        IAst ast = node;
        // A failed run leaves embeddedContext null, and the null-conditional below then records
        // that no identity function exists.
        var transformationApplied = ApplyTransformToSnow(ref ast, ctx, out var embeddedContext);
        if (transformationApplied)
        {
            // This cast yields null when the transformed root is not a SqlCompound, and that null
            // is passed on unchanged.
            var transformedSqlNode = ast as SqlCompound;
            TSqlToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(transformedSqlNode, target, embeddedContext);
        }
        ctx.HasIdentityFunction = embeddedContext?.IdentityHelperCall != null;
    }

    /// <summary>
    /// Determines weather an <see cref="ISqlName"/> is true if the sql name its a temporary table name that starts with "#" or "##"
    /// </summary>
    /// <param name="sqlName"></param>
    public static void CheckTemporaryTable(this ISqlName sqlName, ref CreateTableContextStruct localCtx)
    {
        var fullNameString = GetTemporaryTableObjectName(sqlName);

        // We don't need to ensure that regular temp table is at the start because "#" characters are naked not allowed in sql names
        localCtx.IsTemporal |= fullNameString.StartsWith("#");
    }
    
    /// <summary>
    /// Determines weather an <see cref="ISqlName"/> is a global temporary table false if it not. Global temp tables have a '##' prefix.
    /// </summary>
    /// <param name="sqlName"></param>
    public static bool IsGlobalTemporaryTable(this ISqlName sqlName)
    {
        var fullNameString = GetTemporaryTableObjectName(sqlName);
        // The name is read with its brackets stripped, so "[##t]" counts as global.
        return fullNameString.StartsWith("##");
    }
    
    private static string GetTemporaryTableObjectName(ISqlName sqlName)
    {
        // Only the last name part is tested, so a schema or database qualifier never hides the '#'
        // prefix.
        var name = sqlName switch
        {
            SqlDotName sqlDotName => sqlDotName.Right.GetName(),
            SqlName nameSequence => nameSequence.Names.Last(),
            _ => sqlName.Names.LastOrDefault() ?? sqlName.GetName()
        };

        // Bracket quoting is removed so the '#' check sees the bare name, for example "[#tmp]"
        // becomes "#tmp".
        return name.Replace("[", string.Empty).Replace("]", string.Empty);
    }

    public static SqlName GetTransformedSimpleName(TSqlAtName node, TSqlFunctionToSqlContext ctx)
    {
        var sql = SqlEmit.Instance;
        var name = new ProcedureVariableTransformationProvider().TransformName(sql.SimpleName(node.Name.Text), ctx);
        // The variable name is recorded only inside an IF. Outside one it is reset to empty so a
        // stale name does not leak.
        ctx.IfVariableName = ctx.IsInsideIf ? name : string.Empty;
        return sql.SimpleName(name);
    }

    /// <summary>
    /// Core Transformation to snow method, it needs an ast, the tooling ,that will the transformation to happen 
    /// embedded 
    /// </summary>
    /// <param name="ast"></param>
    /// <param name="jsContext"></param>
    /// <param name="embeddedContext"></param>
    /// <returns></returns>
    private static bool ExecuteTransformToSnow(ref IAst ast, TSqlToJSContext jsContext, ref TSqlEmbeddedStatementContext embeddedContext)
    {
        try
        {
            var transformer = jsContext.TransformationVisitors
                .GetReplacer<TSqlEmbeddedStatementContext>("TSql->Snow");
            var value = transformer.Execute(ref ast, embeddedContext, jsContext);

            var ewiReporter =
                new EwisReporterPrinter(jsContext, true);
            // EWIs are printed even when the visitors report no change, and printing one still
            // counts the run as applied.
            var ewiPrinted = ewiReporter.ReportPrintEwis(ref ast);

            return value || ewiPrinted;
        }
        catch (Exception)
        {
            // On an exception the caller's context is nulled, including one passed in to the
            // given-context overload, so callers must check it before reuse.
            embeddedContext = null;
            return false;

        }
    }
}
