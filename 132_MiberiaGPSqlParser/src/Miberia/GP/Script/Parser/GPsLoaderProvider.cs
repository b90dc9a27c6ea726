// Added: the loader provider of Greenplum scripts (not in the first commit), which the engine's repository asks
// for the '.sql' files of the flavor "Greenplum"; taken over from the BigQuery script parser's (198), loading with GPsParser.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.GP.Script.Parser;

/// <summary>
/// Exported through MEF as a LoaderProvider, so the host discovers it by type without a direct
/// reference.
/// </summary>
[Export(typeof(LoaderProvider))]
public class GPsLoaderProvider : LoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

    /// <summary>
    /// AllowDefault lets composition succeed when no customizer is exported; the customizer is then
    /// null and parsers fall back to default error messages.
    /// </summary>
    [ImportingConstructor]
    public GPsLoaderProvider(
        [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    }

    protected override string Flavor => "Greenplum";

    protected override IEnumerable<string> SupportedExtensions
    {
        get { yield return ".sql"; }
    }

    /// <summary>
    /// A new parser is created per loaded item; the item name, repository and host are not used.
    /// </summary>
    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    {
        return new GPsParser(parsingErrorMessageCustomizer);
    }
}
