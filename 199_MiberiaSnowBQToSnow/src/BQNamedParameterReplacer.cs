/*
 * Turns a named query parameter into a Snowflake CLI variable reference built from its simple
 * qualified name. It also marks the context so that later steps know the script uses named
 * parameters.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQNamedParameterReplacer : SingleReplaceAstDelegate<BQNamedParameter, SfCliVariableNameExpr, BQToSnowContext>
{
    protected override bool IsApplicable(BQNamedParameter node, BQToSnowContext context)
    {
        // Parameters bound in dynamic SQL are skipped.
        return !node.IsDynamicSqlBindParameter(context.ItemInstance);
    }

    protected override SfCliVariableNameExpr NewNode(BQNamedParameter node, BQToSnowContext ctx)
    {
        ctx.ScriptContainsNamedParameters = true;

        return Sf.CliVariableNameExpr(node.GetName(NameFormat.SimpleQualified));

    }
}
