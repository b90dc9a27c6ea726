using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    ///strpos ( string, substring ) → integer 
    ///Returns first starting index of the specified substring within string, or zero if it's not present.
    ///The string index of the first character is 1.
    ///Example: strpos('Lorem Ipsum Dolor', 'Ipsum') → 7
    ///
    /// ANSI SQL has no direct equivalent of the strpos function. However it is possible achieve the result
    /// using the position function.
    /// O: POSITION( 'substring' IN subject) => 'zero' if not present or '1' for the first characters like PG
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgStrposReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        protected override object SelectionKey => $@"STRPOS";

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
        {
            // Only the two-argument form is rewritten; calls with any other argument count are
            // left as they are.
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            var arguments = node.ArgumentList.Arguments;
            // The order is swapped because STRPOS takes the string first while POSITION takes the
            // substring before IN, so strpos(s, 'x') becomes POSITION('x' IN s).
            var inPredicate = Sql.InPredicate(arguments[1], arguments[0]);
            var newArguments = new List<SqlArgumentBase> { Sql.Argument(inPredicate) };
                
            // The IN predicate must be the only argument so that it renders as POSITION(a IN b)
            // and not as a comma list.
            return node.Copy(Sql.SingleNameExpr((SqlIdent)"POSITION"), Sql.ArgumentList(newArguments), ctx);
        }
    }
}
