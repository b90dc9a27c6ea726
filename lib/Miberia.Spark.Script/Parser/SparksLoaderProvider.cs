// Added: the loader provider of Spark scripts (not in the first commit), which 208's DbxsLoaderProvider
// extends: the Hive script provider (159) under the flavor "Spark", loading with the Spark script parser.
using System.ComponentModel.Composition;
using Miberia.Hv.Script.Parser;
using Zenletia.Common.Store;

namespace Miberia.Spark.Script.Parser;

[Export(typeof(LoaderProvider))]
public class SparksLoaderProvider : HvsLoaderProvider
{
    protected override string Flavor => "Spark";

    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        => new SparksParser(parsingErrorMessageCustomizer);
}
