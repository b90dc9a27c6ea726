using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// This transformer is exported under the T-SQL to JavaScript contract and is found through MEF
/// composition.
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlEmptyStatementTransformer : TSqlBaseTransformer<TSqlEmptyStat, TSqlToJSContext>
{
    /// <summary>
    /// Low priority lets more specific transformers for this node take precedence over the plain
    /// empty statement.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;
    protected override void Transform(TSqlEmptyStat node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Add an empty stat instead of an empty block to avoid errors when an if has this node as single child:
        // `if (CheckIf()) ;` instead of `if (CheckIf()) {}`
        var blockStatement = JSEmit.Instance.EmptyStat();
        TargetUtils.Add(target, blockStatement);
    }
}
