/*
 * Exported for TSql-to-Snow, this delegate turns each DROP ROUTE into a comment preceded by an
 * issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDropRouteReplacer :
  TSqlUnsupportedDdlCommentOutReplacer<TSqlDropRoute>
{
  protected override IssueName Issue => IssueName.ServiceBrokerNotCovered;

  /// <summary>
  /// This overrides the empty default, so the issue text says why the statement is dropped.
  /// </summary>
  protected override string[] IssueArguments =>
    ["DROP ROUTE HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO SERVICE BROKER."];
}
