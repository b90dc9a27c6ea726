/*
 * Exported for TSql-to-Snow, this delegate turns each DROP DATABASE into a comment preceded by an
 * issue that takes no arguments.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDropDatabaseReplacer :
  TSqlUnsupportedDdlCommentOutReplacer<TSqlDropDatabase>
{
  protected override IssueName Issue => IssueName.DropDatabaseNotCovered;
}
