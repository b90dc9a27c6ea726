/*
 * Comments out a DB2 update query target name and attaches the EWI that query or table names in
 * UPDATE are not supported; the base class does both.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using System.ComponentModel.Composition;

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2UpdateQueryTargetNameReplacer : BaseCommentOutEwiReplacer<Db2UpdateQueryTargetName, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(Db2UpdateQueryTargetName node, Db2ToSnowContext ctx)
            => IssueName.Ewi_QueryOrTableNamesInUpdateNotSupported;
    }
}
