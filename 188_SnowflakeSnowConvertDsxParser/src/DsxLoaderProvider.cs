/*
 * Registers a MEF-exported loader that claims files with a .dsx or .DSX extension and returns a
 * new DsxParser for each item, whatever its name, repository or host.
 */
using Zenletia.Common.Store;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Dsx.Parser
{
    [Export(typeof(LoaderProvider))]
    public class DsxLoaderProvider : LoaderProvider
    {
        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        {
            return new DsxParser();
        }

        protected override IEnumerable<string> SupportedExtensions
        {
            get
            {
                yield return ".dsx";
                yield return ".DSX";
            }
        }
    }
}
