/*
 * Converts any SQL IF node into JavaScript at medium priority by delegating to the shared
 * if-statement transformer, which ELSE nodes also pass through.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlIfStatementTransformer : TSqlBaseTransformer<SqlBaseIf, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;
    
    protected override void Transform(SqlBaseIf node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        IfStatementTransformer.TransformIfStatement(node, target, ctx);
    }
}
