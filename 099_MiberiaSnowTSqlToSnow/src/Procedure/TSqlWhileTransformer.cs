/*
 * Hands each T-SQL WHILE loop to the shared WhileTransformer for JavaScript output.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlWhileTransformer : TSqlBaseTransformer<SqlWhile, TSqlToJSContext>
{
    protected override void Transform(SqlWhile node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        WhileTransformer.TransformWhile(node, target, ctx);
    }
}
