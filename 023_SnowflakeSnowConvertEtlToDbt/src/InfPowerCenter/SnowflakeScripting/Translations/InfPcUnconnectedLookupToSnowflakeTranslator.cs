/*
 * Exported through MEF as the translator for InfPcUnconnectedLookup elements. Translate returns an
 * empty result for other transformations and for flat-file lookups without a SQL override.
 * Otherwise it builds a qualified UDF name, hands it and a deferred definition builder to
 * InfPcSharedObjectEmitter with the reusable-transformation tracker, and returns the unit it gets
 * back as the result's only orchestration unit.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations
{
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Models.InformaticaSpecific;
    using SnowConvert.EtlToDbt.Services.Interfaces;
    using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
    using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
    using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
    using Snowflake.SnowConvert.EtlToDbt.Utils;

    /// <summary>
    /// Translates an Informatica unconnected <c>LOOKUP()</c> transformation to
    /// a Snowflake SQL UDF built by <see cref="InfPcUnconnectedLookupUdfBuilder"/>
    /// and shared across mappings. Flat-file lookups without a SQL override
    /// emit nothing here.
    /// </summary>
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
    public class InfPcUnconnectedLookupToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator
    {
        /// <summary>
        /// Passed only to the UDF definition builder.
        /// </summary>
        private readonly SourceLanguage dialect;
        private readonly IInfPcReusableTransformationTracker tracker;

        [ImportingConstructor]
        public InfPcUnconnectedLookupToSnowflakeTranslator(
            SourceLanguage dialect,
            IInfPcReusableTransformationTracker tracker)
        {
            this.dialect = dialect;
            this.tracker = tracker;
        }

        public string TypeNameToApplyTo => typeof(InfPcUnconnectedLookup).FullName;

        public SnowflakeTranslationResult Translate(Models.Transformation transformation, IEtlIrToSnowflakeContext context)
        {
            if (!(transformation is InfPcUnconnectedLookup lookup))
            {
                return new(null, null);
            }

            // A context that is not the Informatica-specific type makes this cast throw.
            var infPcContext = (IInfPcEtlIrToSnowflakeContext)context;

            if (lookup.FlatFileSource != null && string.IsNullOrWhiteSpace(lookup.SqlOverride))
            {
                // Flat-file lookups are translated inline as a staged table scan; no UDF is emitted.
                return new(null, null);
            }

            var qualifiedUdfName = InfPcUnconnectedLookupUdfBuilder.BuildQualifiedName(lookup, infPcContext.MappingName);
            // The definition is built inside the lambda, so the emitter decides whether it runs;
            // the qualified name is passed both as the tracking key and as the name.
            var udfUnit = InfPcSharedObjectEmitter.TryClaimAndBuild(
                tracker, qualifiedUdfName, qualifiedUdfName,
                () => InfPcUnconnectedLookupUdfBuilder.TryBuildDefinition(lookup, qualifiedUdfName, dialect, infPcContext));

            // A null unit from the emitter also yields an empty result, with no statements and no
            // units.
            if (udfUnit == null)
            {
                return new(null, null);
            }

            // UDF emitted alone.
            return new SnowflakeTranslationResult(
                null,
                null,
                false,
                null,
                null,
                null,
                null,
                null,
                false,
                new ISnowflakeEtlOrchestrationUnit[] { udfUnit });
        }
    }
}
