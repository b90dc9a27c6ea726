/*
 * Holds the conversion switches supplied through MEF imports, each defaulting to false when no
 * export exists. The RowId switch can be overridden per asynchronous flow, which lets tests change
 * it without touching the imported value.
 */
namespace Miberia.Snow.OraToSnow
{
    using System.ComponentModel.Composition;
    using System.Threading;

    /// <summary>
    /// Gathers conversion-related settings for the conversion process.
    /// </summary>
    [Export]
    public class OraConversionService
    {
        /// <summary>
        /// Static and async-local, so an override set in one logical call flow is not seen by
        /// concurrent flows. A null value means no override.
        /// </summary>
        private static readonly AsyncLocal<bool?> testEnableRowIdConversion =
            new AsyncLocal<bool?>();
        private bool enableRowIdConversion;

        /// <summary>
        /// Initializes a new instance of the <see cref="OraConversionService"/> class.
        /// </summary>
        [ImportingConstructor]
        public OraConversionService()
        {
        }

        [Import("DisableDateAsTimestamp", AllowDefault = true)]
        public bool DisableDateAsTimestamp { get; set; }

        [Import("OuterJoinsToOnlyAnsiSyntax", AllowDefault = true)]
        public bool OuterJoinsToOnlyAnsiSyntax { get; set; }

        [Import("EnableRowIdConversion", AllowDefault = true)]
        public bool EnableRowIdConversion
        {
            // An override, when present, wins over the imported value.
            get => testEnableRowIdConversion.Value ?? this.enableRowIdConversion;
            set => this.enableRowIdConversion = value;
        }

        /// <summary>
        /// Passing null clears the override and restores the imported value.
        /// </summary>
        public void SetTestEnableRowIdConversion(bool? value)
        {
            testEnableRowIdConversion.Value = value;
        }

        [Import("DisableSynonym", AllowDefault = true)]
        public bool DisableSynonym { get; set; }

        [Import("DisablePackagesAsSchemas", AllowDefault = true)]
        public bool DisablePackagesAsSchemas { get; set; }
    }
}
