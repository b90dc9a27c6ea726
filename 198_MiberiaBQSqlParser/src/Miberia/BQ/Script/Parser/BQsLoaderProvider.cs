// Added: the loader provider of BigQuery scripts (not in the first commit), which the engine's repository asks
// for the '.sql' files of the flavor "BigQuery"; taken over from the Vertica script parser's (049), loading with BQsParser.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.BQ.Script.Parser;

/// <summary>
/// Exported through MEF as a LoaderProvider, so the host discovers it by type without a direct
/// reference.
/// </summary>
[Export(typeof(LoaderProvider))]
public class BQsLoaderProvider : LoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

    /// <summary>
    /// AllowDefault lets composition succeed when no customizer is exported; the customizer is then
    /// null and parsers fall back to default error messages.
    /// </summary>
    [ImportingConstructor]
    public BQsLoaderProvider(
        [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    }

    protected override string Flavor => "BigQuery";

    protected override IEnumerable<string> SupportedExtensions
    {
        get { yield return ".sql"; }
    }

    /// <summary>
    /// A new parser is created per loaded item; the item name, repository and host are not used.
    /// </summary>
    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    {
        return new BQsParser(parsingErrorMessageCustomizer);
    }
}
