/*
 * Rewrites a column's DEFAULT constraint when the utility in TSqlEmptyStringDefaultUtils can
 * convert its clause. IsApplicable checks the source column only, passing its one type as both the
 * declared type and the target type. NewNode then works on the converted column but takes the
 * default from ctx.OriginalNode. It finds the matching converted option by position, copies it
 * with the new clause and its decorations, and can add an empty-string EWI. It then splices the
 * copy back into the converted option list. Only the first rewritable default of a column is
 * handled.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlEmptyStringColumnDefaultReplacer
    : TSqlSingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, TSqlToSnowContext>
{
    /// <summary>
    /// Highest priority among the delegates ordered by SCPriority.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// Declines columns with no type, and columns whose declared type IsDateOrTimeType accepts,
    /// because FindRewritableDefault returns null for those.
    /// </summary>
    protected override bool IsApplicable(SqlColumnDefinition node, TSqlToSnowContext context)
    {
        // The source type is passed twice below, because at this point no converted type exists to
        // compare against.
        SqlDataType? sourceType = node.ColumnType.Value;
        return sourceType is not null
               && FindRewritableDefault(node, sourceType, sourceType) is not null;
    }

    /// <summary>
    /// node is the converted column, while ctx.OriginalNode is expected to be the source column; if
    /// either type is missing, the column is returned unchanged.
    /// </summary>
    protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, TSqlToSnowContext ctx)
    {
        SqlDataType? convertedType = node.ColumnType.Value;
        if (convertedType is null ||
            ctx.OriginalNode is not SqlColumnDefinition originalColumn ||
            originalColumn.ColumnType.Value is not SqlDataType declaredType)
        {
            return node;
        }

        // The rewritable default is looked up on the original column, with its declared type
        // against the converted type.
        SqlDefaultColumnConstraint? originalDefault = FindRewritableDefault(
            originalColumn,
            declaredType,
            convertedType);

        // The rewrite is run again with the real converted type; if it now fails, the converted
        // column is kept as is.
        if (originalDefault is null ||
            !TSqlEmptyStringDefaultUtils.TryRewriteEmptyStringDefault(
                originalDefault.DefaultClause,
                declaredType.Value,
                convertedType,
                out SqlDefaultClause convertedClause,
                out bool shouldReportEmptyString))
        {
            return node;
        }

        // Maps the original default to the converted option at the same position. For example,
        // original options [NULL, DEFAULT ''] put the default at index 1, so converted option 1 is
        // used.
        ISqlColumnDefinitionOption? convertedOption = GetOptionAtSameIndex(
            originalColumn,
            node,
            originalDefault);

        // If that option is not a default constraint, or no option exists at that position, the
        // original default is copied instead.
        SqlDefaultColumnConstraint sourceDefault = convertedOption as SqlDefaultColumnConstraint
                                                   ?? originalDefault;

        var rewrittenDefault = sourceDefault.Copy(
            defaultClause: convertedClause);
        // Decorations of the copied default move onto its replacement so that earlier EWIs are not
        // lost.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(
            rewrittenDefault,
            sourceDefault);

        // The second out value of the rewrite decides whether the temporal empty-string issue is
        // reported.
        if (shouldReportEmptyString)
        {
            EwiProcessor.AddEwiDecoration(
                rewrittenDefault,
                ctx,
                IssueName.SnowEmptyStringNotSupportedInTemporalType);
        }

        // The option list is rebuilt in order, with exactly one slot replaced.
        var columnOptions = new List<ISqlColumnDefinitionOption>();
        bool replaced = false;
        foreach (ISqlColumnDefinitionOption option in node.ColumnOptions)
        {
            // The match is by reference to the mapped option. If no option was mapped, the first
            // default constraint is used. If neither is found, the rewritten default is not added.
            if (!replaced
                && (ReferenceEquals(option, convertedOption)
                    || (convertedOption is null && option is SqlDefaultColumnConstraint)))
            {
                columnOptions.Add(rewrittenDefault);
                replaced = true;
                continue;
            }

            columnOptions.Add(option);
        }

        // A new column is built from the rebuilt list; the input node is not modified.
        return node.Copy(
            columnOptions: (Sequence<ISqlColumnDefinitionOption>)columnOptions);
    }

    /// <summary>
    /// Returns the first default constraint whose clause the utility can rewrite, or null.
    /// </summary>
    private static SqlDefaultColumnConstraint? FindRewritableDefault(
        SqlColumnDefinition node,
        SqlDataType declaredColumnType,
        SqlDataType snowflakeColumnType)
    {
        // Date and time declared types are excluded, whatever their defaults are.
        if (TSqlEmptyStringDefaultUtils.IsDateOrTimeType(declaredColumnType.Value))
        {
            return null;
        }

        foreach (ISqlColumnDefinitionOption option in node.ColumnOptions)
        {
            if (option is SqlDefaultColumnConstraint defaultConstraint
                && TSqlEmptyStringDefaultUtils.TryRewriteEmptyStringDefault(
                    defaultConstraint.DefaultClause,
                    declaredColumnType.Value,
                    snowflakeColumnType,
                    out _,
                    out _))
            {
                return defaultConstraint;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds originalOption by reference in the original column, then returns the option at the
    /// same index in the converted column. Returns null if the option is absent or the converted
    /// column is shorter.
    /// </summary>
    private static ISqlColumnDefinitionOption? GetOptionAtSameIndex(
        SqlColumnDefinition originalColumn,
        SqlColumnDefinition convertedColumn,
        ISqlColumnDefinitionOption originalOption)
    {
        int index = 0;
        foreach (ISqlColumnDefinitionOption option in originalColumn.ColumnOptions)
        {
            if (ReferenceEquals(option, originalOption))
            {
                // The converted sequence is walked with an enumerator, because only enumeration is
                // used here, not indexing.
                var convertedOptions = convertedColumn.ColumnOptions.GetEnumerator();
                int convertedIndex = 0;
                while (convertedOptions.MoveNext())
                {
                    if (convertedIndex == index)
                    {
                        return convertedOptions.Current;
                    }

                    convertedIndex++;
                }

                return null;
            }

            index++;
        }

        return null;
    }
}
