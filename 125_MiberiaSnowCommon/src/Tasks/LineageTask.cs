/*
 * Base class for data lineage collectors. It fixes the task kind, friendly name, error message
 * format and contract to the lineage values, and builds the per-source LineageContext that derived
 * collectors work with. Construction passes every dependency straight to SnowConvertCollector.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Contracts;
using Miberia.Common.Tasks;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using SelveDor.Lineage;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.Common.Tasks;

public abstract class LineageTask: SnowConvertCollector<LineageContext>
{
    protected LineageTask(
        TransformationVisitors transformationVisitors,
        ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider
    )
        : base(
            transformationVisitors,
            symbolTable,
            taskExecutionHandler,
            configurationProvider
        ) { }

    public override TaskKind Kind => TaskKind.Lineage;

    protected override string FriendlyName => "Data lineage analysis";

    protected override string ErrorMessage => "Error when analyzing data lineage for the file {0}, Error message: {1}";

    protected override string Contract => "Lineage";


    /// <summary>
    /// Builds a new context for each source from the builder, a symbol resolver for that source,
    /// its locator token and the inventory's data lineage exceptions. The line offset, item name
    /// and cell id are passed through unchanged.
    /// </summary>
    protected override LineageContext CreateContext(
        AstSource source,
        ref AstSourceBuilder builder,
        int lineOffset = 0,
        int cellId = 0
    ) => 
        new(
            builder,
            CreateSymbolResolverForSource(source), source.GetLocatorToken(),
            exceptionsInventory.GetDataLineageExceptions(),
            null,
            lineOffset,
            builder.GetItemName(),
            cellId
        );
}
