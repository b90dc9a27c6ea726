/*
 * Turns a mart model into the write model its result status calls for and adds any package macro
 * the chosen strategy needs to the caller's collection. Merge and insert run DeduplicateByKey
 * first and set the unique key from the entry. The three hop statuses take their macro and spec
 * config from HopMacros, and replace adds the dedup macro. Non-mart queries and unlisted statuses
 * throw.
 */
using App.Resources;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace AssessmentAdapters;

static partial class ReplaceIfRows
{
    internal const string ReplaceIfRowsName = "replace_if_rows";
    internal const string ReplaceIfRowsDescription = "One input row per key: the write applies each key once. Rows sharing a key that differ keep the first in the order of the written columns.";

    /// <summary>
    /// Attaches the write strategy of the entry's status to the model, adding the package macros
    /// it needs.
    /// </summary>
    internal static ISqlQueryForDbt ApplyStrategy(ISqlQueryForDbt query, ResultEntry entry,
        ICollection<DbtMacro> packageMacros)
    {
        // Only mart models carry the metadata and config preamble changed below; any other query
        // throws with the status and query type.
        if (query is not MartQueryForDbt mart)
        {
            throw new InvalidOperationException(
                $"{StringTable.GetString641()}{entry.Status}{StringTable.GetString642()}{query.GetType().Name}");
        }

        switch (entry.Status)
        {
            // Merge takes the unique key and the set of updated columns from the entry.
            case ResultStatus.merge:
                return DeduplicateByKey(mart, entry) with
                {
                    Metadata = mart.Metadata with
                    {
                        IncrementalStrategy = StringTable.GetString643(),
                        UniqueKey = entry.KeyColumns.ToArray(),
                        MergeUpdateColumns = entry.UpdateColumns.ToArray(),
                    }
                };

            case ResultStatus.insert:
                // Insert clears MergeUpdateColumns so none carry over from the mart's metadata.
                packageMacros.Add(IncrementalStrategyMacroFactory.CreateInsertOnly());
                return DeduplicateByKey(mart, entry) with
                {
                    Metadata = mart.Metadata with
                    {
                        IncrementalStrategy = StringTable.GetString308(),
                        UniqueKey = entry.KeyColumns.ToArray(),
                        MergeUpdateColumns = null,
                    }
                };

            // Unlike merge and insert, these statuses skip DeduplicateByKey and force incremental
            // materialization.
            case ResultStatus.synchronized:
            case ResultStatus.scd2:
            case ResultStatus.combination:
                var (strategy, macro) = HopMacros.BuildStrategyMacro(entry.Status);
                packageMacros.Add(macro);
                // The strategy name is passed as the block's name because the macro body reads its
                // spec from config under that same key.
                var specBlock = HopMacros.RenderSpecBlock(strategy, entry.Spec);
                var result = mart with
                {
                    Metadata = mart.Metadata with
                    {
                        Materialization = DbtModelMaterialization.incremental,
                        IncrementalStrategy = strategy,
                        UniqueKey = entry.KeyColumns.ToArray(),
                        MergeUpdateColumns = null,
                    }
                };
                var preamble = mart.JinjaConfigPreamble;
                // A null or empty preamble is replaced by the spec block; otherwise the block is
                // appended after a separator, so the existing config stays in place.
                result.JinjaConfigPreamble = preamble is { Length: > 0 }
                    ? string.Concat(preamble, StringTable.GetString178(), specBlock)
                    : specBlock;
                return result;

            case ResultStatus.replace:
                // Replace leaves the mart's unique key and update columns untouched and changes
                // only materialization and strategy.
                packageMacros.Add(BuildDedupMacro());
                return mart with
                {
                    Metadata = mart.Metadata with
                    {
                        Materialization = DbtModelMaterialization.incremental,
                        IncrementalStrategy = StringTable.GetString309(),
                    }
                };

            default:
                throw new InvalidOperationException($"{StringTable.GetString644()}{entry.Status}");
        }
    }

    /// <summary>
    /// Uses the same parameter name and library subfolder as the hop macros, with its body taken
    /// whole from the string table.
    /// </summary>
    internal static DbtMacro BuildDedupMacro() =>
        new(StringTable.GetString645(), [StringTable.GetString639()], StringTable.GetString646())
        { Subfolder = PackageMacroModelGenerator.LibraryFolder };

    private static SqlEmit Emit => SqlEmit.Instance;

    /// <summary>
    /// Wraps a name as a single identifier expression with default comments.
    /// </summary>
    private static SqlExpr NameExpr(string name) =>
        Emit.SingleNameExpr(Emit.IdentMultipleLines(name, default(Comments)));
}
