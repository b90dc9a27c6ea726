// Added: the repository's loader provider for Redshift scripts (flavor "RedShift", as the engine's loader host
// names the language), written like 078's PgsLoaderProvider; the first commit holds none for Redshift.
// 120's workspace tasks find the parser of a .sql file through it.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.RS.Script.Parser;

[Export(typeof(LoaderProvider))]
public class RSsLoaderProvider : LoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

    [ImportingConstructor]
    public RSsLoaderProvider(
        [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    }

    protected override string Flavor => "RedShift";

    protected override IEnumerable<string> SupportedExtensions
    {
        get { yield return ".sql"; }
    }

    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    {
        return new RSsParser(parsingErrorMessageCustomizer);
    }
}
