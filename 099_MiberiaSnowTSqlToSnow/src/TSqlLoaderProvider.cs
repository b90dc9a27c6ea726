/*
 * Exports, through MEF, the loader provider for the Transact source language; each GetLoader call
 * builds a new T-SQL script parser with DropNestedCommentCloses set and the imported error-message
 * customizer passed in.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Transact.Script.Parser;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ISqlLoaderProvider))]
#pragma warning disable MOB0094
public class TSqlLoaderProvider : ISqlLoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

    /// <summary>
    /// AllowDefault lets composition succeed with no customizer export, in which case the field
    /// holds null and null is passed to every parser.
    /// </summary>
    [ImportingConstructor]
    public TSqlLoaderProvider(
        [Import(AllowDefault = true)]
        ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
    {
        this.errorMessageCustomizer = errorMessageCustomizer;
    }

    public SourceLanguage Language => SourceLanguage.Transact;

    public Zenletia.Common.Store.IRepoLoader GetLoader() =>
        new TSqlScriptParser(errorMessageCustomizer)
        {
            DropNestedCommentCloses = true
        };
}
#pragma warning restore MOB0094
