/*
 * Handles T-SQL MERGE statements inside procedures at normal priority by passing each one to a
 * shared utility.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export(Constants.TSqlToJs.TransformerKey, typeof(IExtensibleAstDelegate))]
public class TSqlMergeStatementTransformer: TSqlBaseTransformer<TSqlMergeStatement, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;
    protected override void Transform(TSqlMergeStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // The node, target slot and context go unchanged to TransformNodeToSnowAndAddJSStat, which
        // produces the output.
        TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
    }
}
