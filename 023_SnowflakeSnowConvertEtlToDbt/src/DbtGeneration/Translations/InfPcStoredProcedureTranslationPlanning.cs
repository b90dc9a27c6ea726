#nullable disable
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translation-time helpers for <see cref="InfPcConnectedNormalSpTransformation"/>.
/// They only consult IR-model fields and a
/// <see cref="IEtlAssessmentBuilderForPipelineContainer"/>.
/// </summary>
internal static class InfPcStoredProcedureTranslationPlanning
{
  private const string ErrorFunctionPrefix = "ERROR(";

  /// <summary>
  /// Maps a Snowflake data-type name to the corresponding <see cref="SqlTypeAlias"/> for CTE column types.
  /// </summary>
  /// <param name="snowflakeType">The Snowflake type name (e.g. "VARCHAR", "NUMBER").</param>
  /// <returns>The mapped <see cref="SqlTypeAlias"/>.</returns>
  internal static SqlTypeAlias MapToTypeAlias(string snowflakeType)
  {
    // Matching ignores case, so "varchar" and "VARCHAR" map alike. Any unlisted name, including an
    // empty string, falls back to Varchar; a null name throws here.
    return snowflakeType.ToUpperInvariant() switch
    {
      "VARCHAR" => SqlTypeAlias.Varchar,
      "TEXT" => SqlTypeAlias.Varchar,
      "NUMBER" => SqlTypeAlias.Number,
      "INTEGER" => SqlTypeAlias.Integer,
      "INT" => SqlTypeAlias.Int,
      "FLOAT" => SqlTypeAlias.Float,
      "BOOLEAN" => SqlTypeAlias.Boolean,
      "TIMESTAMP" => SqlTypeAlias.Timestamp,
      "DATE" => SqlTypeAlias.Date,
      "BINARY" => SqlTypeAlias.Binary,
      _ => SqlTypeAlias.Varchar,
    };
  }

  /// <summary>
  /// Scans every output port of the transformation (output parameters, input/output
  /// parameters, return value) whose DEFAULT expression references Informatica's
  /// ERROR() function, and registers one assessment EWI per match.
  /// </summary>
  internal static void ReportDefaultValueErrors(
      InfPcConnectedNormalSpTransformation transformation,
      IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
  {
    // Ports are gathered in a fixed order (output, input/output, return value), so EWIs are
    // registered in that order.
    var allPorts = new List<Snowflake.SnowConvert.EtlToDbt.Models.Columns.Column>();
    allPorts.AddRange(transformation.OutputParameterPorts);
    allPorts.AddRange(transformation.InputOutputParameterPorts);
    // Only the return-value port may be absent; the two port lists are added without a null check.
    if (transformation.ReturnValuePort != null)
    {
      allPorts.Add(transformation.ReturnValuePort);
    }

    foreach (var port in allPorts)
    {
      // The prefix match is a plain substring test, so "ISERROR(" or "ERROR(" inside a string
      // literal also counts as a match.
      if (!string.IsNullOrEmpty(port.DefaultValue) &&
          port.DefaultValue.Contains(ErrorFunctionPrefix, System.StringComparison.OrdinalIgnoreCase))
      {
        // One EWI per matching port, so several ports on one transformation yield several entries
        // under the same Id.
        assessmentBuilder.RegisterEwi(
            transformation.Id,
            Miberia.Snow.Issues.IssueName.EtlErrorFunctionNotSupported,
            port.Name);
      }
    }
  }
}
