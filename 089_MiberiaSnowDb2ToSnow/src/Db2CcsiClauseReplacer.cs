using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    /// <summary>
    /// 
    /// https://www.ibm.com/docs/pt-br/db2-for-zos/11?topic=options-using-staging-tables
    /// 
    /// -> staging-clause ...
    /// Where staging-name must identify an existing staging table, and the requirements
    /// of table-ccsid-clause and data-capture-clause are those stated for the materialized query table.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CcsiClauseReplacer : BaseRemoveNodeReplacer<Db2CcsiClause, Db2ToSnowContext>
    {
    }
}
