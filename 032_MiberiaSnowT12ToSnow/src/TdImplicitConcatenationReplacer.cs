/*
 * Replaces an implicit concatenation of adjacent values with one explicit concatenation expression
 * built by a shared utility.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdImplicitConcatenationReplacer : TdSingleReplaceAstDelegate<TdImplicitConcatenation, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override SqlExpr NewNode(TdImplicitConcatenation node, T12ToSnowReplacerContext ctx)
        {
            // The node's values are copied into a list in their original order before being handed
            // over.
            return TdToSnowTransformationUtilities.TransformListToConcatenationExpr(node.Values.ToList());
        }
    }
}
