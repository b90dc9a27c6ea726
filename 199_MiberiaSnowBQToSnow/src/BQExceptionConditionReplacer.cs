/*
 * Maps each BigQuery exception condition to Snowflake's OTHER exception condition, without reading
 * anything from the source node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof (IExtensibleAstDelegate))]
public class BQExceptionConditionReplacer : SingleReplaceAstDelegate<BQ.Sql.Ast.BQExceptionCondition, SqlExceptionCondition, BQToSnowContext>
{
    protected override SqlExceptionCondition NewNode(BQ.Sql.Ast.BQExceptionCondition node, BQToSnowContext ctx) =>
        Sf.ExceptionOther();
}
