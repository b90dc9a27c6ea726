// Added: the repository's loader provider for PostgreSQL scripts (flavor "PostgreSQL", as the engine's
// loader host names the language), written like the other script parsers' providers (049 VtsLoaderProvider,
// 124 AnsisLoaderProvider); the first commit holds none for PostgreSQL. 120's workspace tasks find the
// parser of a .sql file through it.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.Pg.Script.Parser;

/// <summary>
/// Exported through MEF as a LoaderProvider, so the host discovers it by type without a direct
/// reference.
/// </summary>
[Export(typeof(LoaderProvider))]
public class PgsLoaderProvider : LoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

    [ImportingConstructor]
    public PgsLoaderProvider(
        [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    }

    protected override string Flavor => "PostgreSQL";

    protected override IEnumerable<string> SupportedExtensions
    {
        get { yield return ".sql"; }
    }

    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    {
        return new PgsParser(parsingErrorMessageCustomizer);
    }
}
