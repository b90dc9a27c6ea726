using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.DB2.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.DB2.Sql.Ast.Db2ProcedureBody, Miberia.SnowFlake.Sql.Ast.SfRoutineBody, Miberia.Snow.Db2ToSnow.Db2ToSnowContext>;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CreateProcedureBodyReplacer : SingleReplaceAstDelegate<
        Db2ProcedureBody,
        SfRoutineBody,
        Db2ToSnowContext>
    {
        protected override void BeforeChildren(Db2ProcedureBody node, Db2ToSnowContext ctx)
        {
            ISqlStatement statement = node.Stat;
            //the id of the last declare statement is saved in this list to be used later
            int? id = null;
            if (statement is SqlCompoundStat compoundStat)
            {
                foreach (var stats in compoundStat.Statements)
                {
                    if (stats is Db2Stat db2Stat && db2Stat.Stat is SqlDeclareStatement)
                    {
                        id = stats.GetHashCode();
                    }
                }
            }
            // A hash code can be zero or negative. Such an id is recorded too; only the
            // no-DECLARE case records nothing.
            if (id.HasValue)
            {
                ctx.LastDeclareStatementId.Add(id.Value);
            }
        }
        protected override SfRoutineBody NewNode(Db2ProcedureBody node, Db2ToSnowContext ctx)
        {
            // Only compound bodies are rebuilt, ending with ';' as Db2CompoundStatReplacer ends a
            // nested block. A single statement is wrapped as it is in the $$-delimited body.
            ISqlStatement processedContent = node.Stat is SqlCompoundStat sqlCompound ? Sf.Stat(Db2CompoundStatUtils.CreateSfCompoundStat(sqlCompound), true) : node.Stat;
            
            List<ISqlStatement> container = new List<ISqlStatement>() { processedContent };
            
            SfDoubleDollarSignBody ddsb = Sf.DoubleDollarSignBody(container);
            return Sf.RoutineBody(ddsb);
        }
    }
}
