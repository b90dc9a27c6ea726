using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

public static class EtlSqlProcessorLineageExtensions
{
    /// <summary>
    /// Best-effort <see cref="IEtlSqlProcessor.TransformSqlQuery(string, string, string?, string?, Dictionary{string, string}?)"/> run,
    /// swallowing failures: the statement still translates unchanged, but its lineage edges are lost.
    /// </summary>
    public static void TryCaptureLineage(this IEtlSqlProcessor sqlProcessor, string sql, string fileName,
        string lineageId, string? implicitScope, ILogger logger, string componentDescription)
    {
        try
        {
            // The result is discarded; only the lineage decorations recorded during the run matter
            // here.
            sqlProcessor.TransformSqlQuery(sql, fileName, implicitScope, lineageId);
        }
        catch (Exception ex)
        {
            // Any exception, including NotSupportedException for unparseable SQL, is logged and
            // swallowed.
            logger.LogWarning(ex, "Lineage capture failed for {Component}; continuing translation.", componentDescription);
        }
    }
}
