/*
 * Plugs the TRY_CONVERT call form into the shared XML try-conversion rewrite, supplying how the
 * XML target is recognised and where the operand sits.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces TRY_CONVERT(XML, &lt;operand&gt;) with the shared safe XML parse helper.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTryConvertToXmlReplacer : TSqlTryToXmlReplacerBase
{
    protected override object[] GetSelectionKeys() =>
    [
        "TRY_CONVERT",
        "[TRY_CONVERT]"
    ];

    protected override bool IsXmlConversion(SqlArgumentList arguments)
        => TSqlXmlConvertTarget.NamesXmlType(arguments);

    /// <summary>
    /// Only the two-argument form yields an operand; any other argument count returns null, so the
    /// base class skips the node.
    /// </summary>
    protected override SqlExpr? Operand(SqlArgumentList arguments)
        => arguments.Arguments.Count == 2
            ? arguments.Arguments[1].GetExpr()
            : null;
}
