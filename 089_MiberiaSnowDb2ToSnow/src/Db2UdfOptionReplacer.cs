/*
 * Removes the listed DB2 and SQL routine characteristics, covering options such as external
 * action, CCSID, parallel, dispatch, inherit, null-call, secured, specific name and SQL data
 * access, when the context's parent is a SqlCreateFunction. BaseRemoveNodeReplacer performs the
 * removal. Any characteristic not listed, and these same ones under any other parent, is left for
 * other replacers.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    using Miberia.Snow.Common;

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2UdfOptionReplacer : BaseRemoveNodeReplacer<ISqlRoutineCharacteristic, Db2ToSnowContext>
    {
        protected override bool IsApplicable(ISqlRoutineCharacteristic node, Db2ToSnowContext context)
        {
            // We need add as EWI each node, but is necesary remove some of them that do not are valid in Snow syntax
            return
                context.Parent is SqlCreateFunction &&
                (
                node is Db2ExternalAction ||
                node is Db2ParameterCcsid ||
                node is Db2ParallelClause ||
                node is Db2DispatchClause ||
                node is Db2InheritSpecial ||
                node is Db2InheritIsolation ||
                node is SqlSpecificName ||
                node is Db2NullCall ||
                node is Db2SecuredClause ||
                node is SqlModifiesOrReadsSQL ||
                node is SqlContainsOrNoSQL ||
                node is SqlNullCallClause ||
                node is SqlNullClauseRoutine
                );
        }
    }
}
