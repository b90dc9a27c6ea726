/*
 * Makes the script parser available through MEF as a LoaderProvider for .sql files. Each loader
 * request gets a fresh VtsParser carrying the optional error message customizer.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.Vt.Script.Parser;

[Export(typeof(LoaderProvider))]
public class VtsLoaderProvider : LoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

    /// <summary>
    /// AllowDefault lets composition succeed with a null customizer when none is exported.
    /// </summary>
    [ImportingConstructor]
    public VtsLoaderProvider(
        [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    }

    protected override string Flavor => "Vertica";

    protected override IEnumerable<string> SupportedExtensions
    {
        get { yield return ".sql"; }
    }

    /// <summary>
    /// Item name, repository and host are not used.
    /// </summary>
    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    {
        return new VtsParser(parsingErrorMessageCustomizer);
    }
}
