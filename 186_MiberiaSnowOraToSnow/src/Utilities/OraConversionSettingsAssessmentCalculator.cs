/*
 * Exposes Oracle conversion settings as assessment fields, each a boolean rendered by the base
 * class's FormatBooleanValue, and exports the calculator through MEF as an IAssessmentCalculator.
 * Settings held as Disable flags are negated so that each field states whether its transformation
 * is turned on.
 */
namespace Miberia.Snow.OraToSnow.Utilities;

using System.ComponentModel.Composition;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;

[Export(typeof(IAssessmentCalculator))]
public class OraConversionSettingsAssessmentCalculator : ConversionSettingsAssessmentCalculator
{
    private readonly OraConversionService conversionService;

    [ImportingConstructor]
    public OraConversionSettingsAssessmentCalculator(IMigrationDataService migrationDataService, [Import(AllowDefault = true)] OraConversionService conversionService = null) 
        : base(migrationDataService)
    {
       // The container may leave the service null because AllowDefault is set, so a new
       // OraConversionService is created and the properties below always have an instance to read.
       this.conversionService = conversionService ?? new OraConversionService();
    }

    /// <summary>
    /// Negated: when DisableDateAsTimestamp is true, this field reports false.
    /// </summary>
    [AssessmentField("TransformDateAsTimestamp")]
    public string TransformDateAsTimestamp => FormatBooleanValue(!this.conversionService.DisableDateAsTimestamp);

    [AssessmentField("TransformOuterJoinsToAnsi")]
    public string TransformOuterJoinsToAnsi => FormatBooleanValue(this.conversionService.OuterJoinsToOnlyAnsiSyntax);

    [AssessmentField("EnableRowIdConversion")]
    public string EnableRowIdConversion => FormatBooleanValue(this.conversionService.EnableRowIdConversion);

    [AssessmentField("TransformPackagesAsSchemas")]
    public string TransformPackagesAsSchemas => FormatBooleanValue(!this.conversionService.DisablePackagesAsSchemas);

    [AssessmentField("TransformSynonyms")]
    public string TransformSynonyms => FormatBooleanValue(!this.conversionService.DisableSynonym);
}
