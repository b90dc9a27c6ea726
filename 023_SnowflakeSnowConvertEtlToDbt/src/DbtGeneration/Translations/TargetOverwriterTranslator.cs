/*
 * Exports, through MEF, a translator for TargetOverwriterTransformation elements. It passes its
 * imported services to TargetTranslator and inherits the translation from it, changing only the
 * type name it applies to.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class TargetOverwriterTranslator : TargetTranslator
{
    [ImportingConstructor]
    public TargetOverwriterTranslator(
        IInfPcSqlValueMigrator sqlValueMigrator,
        IEtlSqlProcessor sqlProcessor,
        [Import(AllowDefault = true)] ILogger? logger = null
    )
        : base(sqlValueMigrator, sqlProcessor, logger) { }

    /// <summary>
    /// Falls back to the short type name if FullName is null, so the matched key is never null.
    /// </summary>
    public override string TypeNameToApplyTo =>
        typeof(TargetOverwriterTransformation).FullName ?? nameof(TargetOverwriterTransformation);
}
