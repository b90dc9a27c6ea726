/*
 * Turns a SQL ELSE node into JavaScript for the TSql->Javascript export by passing the node,
 * target slot and context to the shared if-statement transformer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlElseTransformer : TSqlBaseTransformer<SqlElse, TSqlToJSContext>
{
    protected override void Transform(SqlElse node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        IfStatementTransformer.TransformElse(node, target, ctx);
    }
}
