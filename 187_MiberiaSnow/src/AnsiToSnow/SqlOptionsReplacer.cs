using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Transforms sequences of SqlExternalTableOptions to correct S.Snow Partition Expression equivalent.
/// </summary>
public abstract class SqlOptionsReplacer : MultiReplaceAstDelegate<ISqlExternalTableOption, ISqlDdlOption, ToSnowContext>
{
    /// <summary>
    /// Builds the option that reports the options that could not be converted.
    /// </summary>
    protected abstract ISqlDdlOption GetUnsupportedOptions(IssueName issue, ArrayList<ISqlDdlOption> options,
        IEnumerable<string> optionNames, IReplacerEwiProcessorContext ctx);

    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <inheritdoc/>
    protected override bool IsApplicable(ISqlExternalTableOption node, ToSnowContext context)
    {
        // Only options sitting directly under a DDL statement are rewritten; the same option type
        // elsewhere is left untouched.
        return context.Parent is ISqlDdl;
    }

    /// <inheritdoc/>
    protected sealed override bool ReplaceNode(ISqlExternalTableOption node,
        ToSnowContext ctx, out ISqlDdlOption[] result)
    {
        var resultOptions = new ArrayList<ISqlDdlOption>();
        var formatOptions = new ArrayList<ISqlDdlOption>();
        var formatOptionNames = new ArrayList<string>();
        //We grab all the optional SqlProperties which we ingnore during TransformOptions we will be processed by CreateFileFormatClause
        var extraFormatOptions = new List<SqlNameExprValue>();
        // Each option lands in exactly one bucket: file-format options go to the format clause,
        // transformed ones are kept unless flagged for removal, and the rest are reported as
        // unsupported.
        foreach (var option in node.GetOptionsList())
        {
            if (option is SqlNameExprValue option2 && option2.IsFileFormatOption(ctx.ItemInstance))
                extraFormatOptions.Add(option2);
            else if (option.WasOptionTransformed(ctx.ItemInstance))
            {
                if (!option.GetShouldNodeBeRemoved(ctx.ItemInstance))
                    resultOptions.Add(option);
            }
            else
            {
                formatOptions.Add(option);
                // Only named options contribute a name to the report, so the name list can be
                // shorter than the unsupported option list.
                if (option is SqlNameExprValue nameValue)
                    formatOptionNames.Add(nameValue.Name.GetName(NameFormat.Simple).ToLowerInvariant());
            }

        }

        // A negative file type means no file format clause is produced, and the collected format
        // options are then dropped from the output.
        if (ctx.ExternalTableFileType >= 0)
        {
            // transform Load Options into File Format Options
            var fileFormatClause = CreateFileFormatClause(ctx, extraFormatOptions);
            resultOptions.Add(fileFormatClause);
        }

        // Unsupported options
        if (formatOptions.Count > 0)
        {
            // One combined option carries every unsupported option, so a single issue is raised
            // per option list rather than one per option.
            resultOptions.Add(GetUnsupportedOptions(IssueName.TheFollowingExternalTableOptionIsNotSupportedWithSoToOaOptions   , formatOptions, formatOptionNames, ctx));
        }

        // Always returns true, so the original option node is replaced even when the result array
        // is empty.
        result = resultOptions.ToArray();
        return true;
    }

    /// <summary>
    /// Mutates the passed list and publishes it on the context, so later rules see the same list,
    /// including any added SKIP_HEADER entry.
    /// </summary>
    private ISqlDdlOption CreateFileFormatClause(ToSnowContext context, List<SqlNameExprValue> formatOptions)
    {
        //if there is a NEED skip header we need to ADD that property to the Format-option list before converting to file_format
        if (context.NeedsSkipHeader)
            formatOptions.Add(Sql.NameExprValue(Sql.SimpleName("SKIP_HEADER"), true, Sql.LiteralExpr(1)));

        //Then we publish this Extra Format Options into the context so that the code table can be prepared for that
        context.ExtraFileFormatOptions = formatOptions;
        // The context file type is cast straight to FileType, so it must hold a valid enum value
        // once it is not negative.
        var fileFormat = Sf.FileFormat(Sf.FileTypeKeyword((FileType)context.ExternalTableFileType), formatOptions);
        context.HasFileFormat = true;
        // return as normal file format clause
        return Sf.FileFormatClause(fileFormat, true, true);
    }
}
