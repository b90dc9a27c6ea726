/*
 * Matches array expressions only while the comparison flag is set, which is the reverse of
 * SqlArrayConstructExpressionReplacer's condition. Its target node type is the array type itself
 * rather than a function call.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Common;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlArrayExpressionReplacer : SingleReplaceAstDelegate<SqlArrayExpression, SqlArrayExpression, ToSnowContext> 
    {
        protected override bool IsApplicable(SqlArrayExpression node, ToSnowContext ctx) 
        {
            // The flag is set and cleared by SqlComparisonArrayExpressionReplacer's BeforeChildren
            // and AfterChildren hooks.
            return ctx.IsArrayExpressionInsideComparisonArray;
        }       
    }
}
