/*
 * Supplies the loader for the Ansi source language, building a parser on each GetLoader call. The
 * error message customizer is optional: with AllowDefault, composition passes null when none is
 * exported, and that stored value goes to every parser built.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Ansi.Script.Parser;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[Export(typeof(ISqlLoaderProvider))]
public class AnsiLoaderProvider : ISqlLoaderProvider
{
    private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

    [ImportingConstructor]
    public AnsiLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
    {
        this.errorMessageCustomizer = errorMessageCustomizer;
    }

    public SourceLanguage Language => SourceLanguage.Ansi;

    public IRepoLoader GetLoader()
    {
        return new AnsisParser(errorMessageCustomizer, false);
    }
}
