/*
 * Renames the SKIP_LEADING_ROWS table option to SKIP_HEADER for the BQ->Snow conversion, keeps its
 * value, and flags the result as a file format option.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQSkipLeadingRowsTableOptionReplacer : BQDdlOptionReplacer
{
    private const string SkipHeader = "SKIP_HEADER";
    protected override string OptionName => "SKIP_LEADING_ROWS";

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        // Replace SKIP_LEADING_ROWS with SKIP_HEADER
        var processedNode = node.Copy(Sql.SimpleName(SkipHeader), null, null, ctx);
        // The renamed copy is what gets flagged and returned, so the value is carried over
        // untouched.
        Decorations.MarkAsFileFormatOption(processedNode, ctx.ItemInstance);

        // This replacer only ever lowers the context's NeedsSkipHeader flag, and it does so after
        // the SKIP_HEADER option has been produced.
        ctx.NeedsSkipHeader = false;

        return processedNode;
    }
}
