/*
 * Supplies lineage object-name settings by overriding four ObjectNameConfiguration values with
 * fields from the assessment configuration. Each property reads the provider's Configuration on
 * every access, so later changes to it are picked up.
 */
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Common
{
    [System.ComponentModel.Composition.Export(typeof(IObjectNameConfiguration))]
    public class SnowLineageConfiguration : ObjectNameConfiguration
    {
        private readonly Miberia.Snow.Assessment.IAssessmentConfigurationProvider configurationProvider;

        [System.ComponentModel.Composition.ImportingConstructor]
        public SnowLineageConfiguration(Miberia.Snow.Assessment.IAssessmentConfigurationProvider configurationProvider)
        {
            // Throws ArgumentNullException when either the provider or its Configuration is null,
            // because ?. yields null in both cases. The check runs only at construction.
            System.ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);
            this.configurationProvider = configurationProvider;
        }

        public override int LanguageNamesLimitCount => configurationProvider.Configuration.MaxNamesNumber;

        public override int DefinitionNamesLimitCount => configurationProvider.Configuration.MaxDefinitionNamesNumber;

        public override bool EnclosedQualifiedNamesAllowed => configurationProvider.Configuration.EnclosedQualifiedNamesAllowed;

        public override char QuotedIdentifiersCharacter => configurationProvider.Configuration.QuotedIdentifiersCharacter;
    }
}
