/*
 * Supplies the parse error text for SQL parsing through a MEF export, building an EWI comment for
 * IssueName.ParsingError from the line, column, offending token text and expression kind.
 */
using System.ComponentModel.Composition;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

[Export(typeof(ISqlParsingErrorMessageCustomizer))]
public class SnowConvertParsingErrorMessageProvider : ISqlParsingErrorMessageCustomizer
{
    private readonly IEwiFormatter formatProvider;

    [ImportingConstructor]
    public SnowConvertParsingErrorMessageProvider(IEwiFormatter formatProvider)
    {
        this.formatProvider = formatProvider;
    }

    public string GetErrorMessage(int code, string exprKind, int line, int col, Token? start)
    {
        // Token braces are doubled, the .NET composite-format escape, next to literal "{0}" to
        // "{5}" placeholder arguments; a missing token becomes an empty string.
        var formattedMessage = formatProvider.CreateEwiComment(
            IssueName.ParsingError,
            line,
            col,
            start?.val?.Replace("{", "{{").Replace("}", "}}") ?? string.Empty,
            exprKind,
            "{0}",
            "{1}",
            "{2}",
            "{3}",
            "{4}",
            "{5}");

        return formattedMessage;
    }
}
