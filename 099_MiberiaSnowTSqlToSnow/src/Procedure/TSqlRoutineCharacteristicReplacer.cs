/*
 * Records on the shared conversion context whether a routine declares an encryption option or a
 * replication clause. It is exported for both the TSql->Snow and Sy->Snow pipelines.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlRoutineCharacteristicReplacer : TSqlSingleReplaceAstDelegate<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void EnterNode(ISqlRoutineCharacteristic node, TSqlToSnowContext ctx)
        {
            // Any other routine characteristic passes through with no effect. The two flags are
            // only ever set to true here and are never cleared, so one matching option keeps the
            // flag on for the context.
            switch (node)
            {
                case TSqlEncryptionOption _:
                    ctx.ProcedureExecutedWithEncryption = true;
                    break;
                case TSqlForReplicationClause _:
                    ctx.ProcedureExecutedForReplication = true;
                    break;
            }
        }
    }
}
