/*
 * Registers, through the MEF export, a loader provider that gives each .pjb item a new
 * DSJobDefSDOParser and passes on the imported logger, which is null when no logger is exported.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO;

[Export(typeof(LoaderProvider))]
public class DSJobDefSDOLoaderProvider : LoaderProvider
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public DSJobDefSDOLoaderProvider([Import(AllowDefault = true)] ILogger logger)
    {
        this.logger = logger;
    }

    protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        => new DSJobDefSDOParser { Logger = logger };

    protected override IEnumerable<string> SupportedExtensions
    {
        get
        {
            // Only these two casings are listed, so a mixed form such as ".Pjb" is not among the
            // supported extensions.
            yield return ".pjb";
            yield return ".PJB";
        }
    }
}
