/*
 * Exposes the Informatica parser to a MEF-composed loader host, which asks the exported provider
 * for a loader per item and receives a fresh InfPcParser carrying the injected logger.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.InfPc.Parser;

[Export(typeof(LoaderProvider))]
public class InfPcLoaderProvider : LoaderProvider
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcLoaderProvider([Import(AllowDefault = true)] ILogger logger)
    {
        this.logger = logger;
    }

    protected override IRepoLoader CreateLoader(
        string itemName,
        Repository repo,
        LoaderHost host)
    {
        // A new parser per call keeps items independent; the logger may be null because the import
        // allows a default.
        return new InfPcParser { Logger = logger };
    }

    protected override IEnumerable<string> SupportedExtensions
    {
        get
        {
            yield return ".xml";
            yield return ".XML";
            yield return ".Xml";
        }
    }
}
