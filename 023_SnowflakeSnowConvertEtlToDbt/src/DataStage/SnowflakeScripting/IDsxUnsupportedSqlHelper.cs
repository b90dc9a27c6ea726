using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.SnowflakeScripting;

/// <summary>
/// Generates blocked or diagnostic SQL for a DataStage transformation while
/// recording the corresponding assessment issue.
/// </summary>
public interface IDsxUnsupportedSqlHelper
{
   /// <summary>
   /// Builds placeholder or diagnostic SQL for an unsupported transformation and records the issue
   /// in reportsBuilder in the same call.
   /// </summary>
   ISqlStatement Generate(
      Transformation transformation,
      IReadOnlyList<string> inputStageNames,
      IEtlAssessmentBuilderForPipelineContainer reportsBuilder);
}
