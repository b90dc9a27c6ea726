/*
 * In a function decorated as JavaScript, turns a RETURNS INTEGER clause into RETURNS DOUBLE and
 * leaves every other returns clause as it was.
 */
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQReturnsTypeReplacer : BaseReplaceAstDelegate<SqlReturnsClause, SqlReturnsClause, BQToSnowContext>
{
    protected override bool IsApplicable(SqlReturnsClause node, BQToSnowContext ctx)
    {
        //NOTE THAT WE ARE REPLACING THE RETUNRS CLAUSE FOR JAVASCRIPT
        return Decorations.GetJavascriptFunction(node, ctx.ItemInstance);
    }

    protected override bool Replace(SqlReturnsClause node, BQToSnowContext ctx, out SqlReturnsClause result)
    {
        // The cast requires ReturnsType to be a SqlReturnsDataType; for example RETURNS integer
        // becomes RETURNS DOUBLE, while RETURNS STRING comes back as the same node.
        result = ((SqlReturnsDataType)node.ReturnsType).DataType.GetName(NameFormat.SimpleQualified).Equals("integer", StringComparison.OrdinalIgnoreCase) ?
            Sql.ReturnsClause(Sql.ReturnsDataType(Sf.DoubleType())) : node;

        return true;
    }
}
