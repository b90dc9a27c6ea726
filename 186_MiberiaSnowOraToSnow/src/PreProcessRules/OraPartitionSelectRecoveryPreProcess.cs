/*
 * Attaches a recoverable partition predicate to SELECT bodies that have no parse errors, through
 * the same decorator used for DELETE and UPDATE.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraPartitionSelectRecoveryPreProcess : BaseSearchAstDelegate<OraSelectBody, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

    protected override void Visit(OraSelectBody node, OraPreprocessContext ctx)
    {
        if (node.IsError)
        {
            return;
        }

        // GetSinglePartitionTarget supplies the partition, schema and table triple.
        OraPartitionRecoveryDecorator.Decorate(node, node.GetSinglePartitionTarget(), ctx);
    }
}
