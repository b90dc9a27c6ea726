/*
 * Supplies the BigQuery loader to composition and hands each new parser the optional error-message
 * customizer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Script.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.BQToSnow;

[Export(typeof(ISqlLoaderProvider))]
public class BQLoaderProvider : ISqlLoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer? errorMessageCustomizer;

    /// <summary>
    /// With AllowDefault, the customizer is null when no export exists, and that null is passed on
    /// to every parser.
    /// </summary>
    [ImportingConstructor]
    public BQLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
    {
        this.errorMessageCustomizer = errorMessageCustomizer;
    }

    public SourceLanguage Language => SourceLanguage.BigQuery;

    public IRepoLoader GetLoader()
    {
        return new BQsParser(errorMessageCustomizer, false);
    }
}
