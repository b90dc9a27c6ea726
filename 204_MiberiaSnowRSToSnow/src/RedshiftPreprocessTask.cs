/*
 * Preprocesses Redshift sources by building an RSToSnowPreProcessContext for each source. That
 * context wires in the source's locator and name, a new symbol resolver, the logger, the
 * target-language choice, the item's dependency graph and the set of procedures with transaction
 * control statements. The set is injected under a named contract that RedshiftTransformationTask
 * also imports, so both tasks' contexts reference that dictionary.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("RedShift", typeof(ISnowConvertTask))]
public class RedshiftPreprocessTask : SourcePreprocessor<RSToSnowPreProcessContext>
{
    /// <summary>
    /// A concurrent dictionary used as a set of procedure names. It is passed to every context this
    /// task creates, so preprocessing of different sources may touch it concurrently.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> proceduresWithTransactionControlStatements;

    [ImportingConstructor]
    public RedshiftPreprocessTask(TransformationVisitors transformationVisitors,
        [Import("RedShift")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
        IAssessmentConfigurationProvider configurationProvider,
        [Import("ProceduresWithTransactionControlStatements")] ConcurrentDictionary<string, byte> proceduresWithTransactionControlStatements)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
    {
        this.proceduresWithTransactionControlStatements = proceduresWithTransactionControlStatements;
    }

    protected override RSToSnowPreProcessContext CreateContext(AstSource source, ref AstSourceBuilder builder,
        int lineOffset = 0, int cellId = 0)
    {
        // The symbol resolver is cast to IAnsiSymbolResolver, which throws if the table returns
        // another resolver type.
        var context = new RSToSnowPreProcessContext
        {
            ItemInstance = builder,
            CurrentFileLocator = source.GetLocatorToken(),
            SymbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(),
            ParentFileName = source.GetItemName(),
            Logger = Logger,
            ShouldMigrateToSnowScript = PLTargetLanguage == Constants.TargetLanguages.SnowScript,
            TransformationVisitors = TransformationVisitors,
            DependencyGraph = DependenciesGraph.TryGetValue(builder.Name, out var graph) ? graph : null,
            ProceduresWithTransactionControlStatements = proceduresWithTransactionControlStatements,
            UserDefinedFunctionTargetTransformation = UserDefinedFunctionTargetTransformation,
        };
        return context;
    }
}
