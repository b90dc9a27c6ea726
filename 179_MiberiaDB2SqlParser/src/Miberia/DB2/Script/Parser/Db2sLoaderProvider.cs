// Added: the loader provider of DB2 scripts, which the repository asks for a ".sql" file under the "DB2" flavor
// (the engine's DB2 conversion); the first commit does not hold it. Written as the twin of 049's VtsLoaderProvider.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.DB2.Script.Parser;

[Export(typeof(LoaderProvider))]
public class Db2sLoaderProvider : LoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

    [ImportingConstructor]
    public Db2sLoaderProvider(
        [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    }

    protected override string Flavor => "DB2";

    protected override IEnumerable<string> SupportedExtensions
    {
        get { yield return ".sql"; }
    }

    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    {
        return new Db2sParser(parsingErrorMessageCustomizer);
    }
}
