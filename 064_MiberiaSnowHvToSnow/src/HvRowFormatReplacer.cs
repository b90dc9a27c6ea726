using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

#region HvRowFormatReplacer

[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvRowFormatReplacer : BaseCommentOutEwiReplacer<HvRowFormat, HvToSnowContext>
{
    /// <summary>
    /// The issue is fixed: neither the node's contents nor the context change which issue is
    /// applied.
    /// </summary>
    protected override IssueName IssueToApply(HvRowFormat node, HvToSnowContext ctx)
    {
        return IssueName.UnsupportedRowFormat;
    }
}
#endregion
