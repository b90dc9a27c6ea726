/*
 * Registers, through MEF, a loader provider that hands each ".dtsx" item to a new DtsxParser. The
 * parser gets the imported logger and "SourceLanguage" string, and either may be null because both
 * imports allow defaults.
 */
using Zenletia.Common.Store;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SsisExpr.Parser;

[Export(typeof(LoaderProvider))]
public class DtsxLoaderProvider : LoaderProvider
{
    private readonly ILogger logger;
    private readonly string sourceLanguage;

    [ImportingConstructor]
    public DtsxLoaderProvider([Import(AllowDefault = true)] ILogger logger, [Import("SourceLanguage", AllowDefault = true)] string sourceLanguage)
    {
        this.logger = logger;
        this.sourceLanguage = sourceLanguage;
    }

    /// <summary>
    /// A fresh parser is made per item, so no parser state is shared between packages.
    /// </summary>
    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    {
        return new DtsxParser { SqlSourceLanguage = sourceLanguage, Logger = logger };
    }

    protected override IEnumerable<string> SupportedExtensions
    {
        get { yield return ".dtsx"; }
    }
}
