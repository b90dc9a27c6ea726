/*
 * Exported for TSql-to-Snow, this delegate turns each CREATE PARTITION SCHEME into a comment
 * preceded by an issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCreatePartitionSchemeReplacer :
  TSqlUnsupportedDdlCommentOutReplacer<TSqlCreatePartitionScheme>
{
  protected override IssueName Issue => IssueName.ServiceBrokerNotCovered;

  /// <summary>
  /// This overrides the empty default argument list, so the issue text says why the statement is
  /// dropped and suggests a clustering key in its place.
  /// </summary>
  protected override string[] IssueArguments =>
    ["CREATE PARTITION SCHEME HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO FILEGROUPS AND MANAGES STORAGE AUTOMATICALLY WITH MICRO-PARTITIONS, SO THE FILEGROUP MAPPING IS NOT CARRIED OVER. IF THE PARTITIONING SERVED LARGE ORDERED SCANS, DEFINE A CLUSTERING KEY WITH ALTER TABLE ... CLUSTER BY (COLS) INSTEAD."]
  ;
}
