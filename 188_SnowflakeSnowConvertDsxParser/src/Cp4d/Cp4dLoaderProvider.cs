/*
 * Exports a MEF loader provider under the "Cp4dDataStage" flavor that claims ".json" items and
 * creates a Cp4dJsonParser for each, passing along the logger injected at composition.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Dsx.Parser.Cp4d
{
    /// <summary>
    /// Supplies a <see cref="Cp4dJsonParser"/> loader for <c>.json</c> items.
    /// </summary>
    [Export(typeof(LoaderProvider))]
    public class Cp4dLoaderProvider : LoaderProvider
    {
        private readonly ILogger? logger;

        /// <summary>
        /// AllowDefault lets composition succeed with no exported logger; the field then stays null
        /// and parsers log nothing.
        /// </summary>
        [ImportingConstructor]
        public Cp4dLoaderProvider([Import(AllowDefault = true)] ILogger? logger)
        {
            this.logger = logger;
        }

        protected override string Flavor => "Cp4dDataStage";

        protected override IEnumerable<string> SupportedExtensions
        {
            get
            {
                yield return ".json";
            }
        }

        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host) =>
            new Cp4dJsonParser(logger);
    }
}
