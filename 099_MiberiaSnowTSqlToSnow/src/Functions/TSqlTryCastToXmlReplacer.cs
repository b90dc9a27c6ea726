/*
 * Supplies the TRY_CAST-specific hooks for a shared try-to-xml replacement: the names that select
 * a call, a test that the cast target is the XML type, and extraction of the value being cast.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Strips try-prefix from try-casts to xml into regular cast.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTryCastToXmlReplacer: TSqlTryToXmlReplacerBase
{
    protected override object[] GetSelectionKeys()
    {
        // The bracket-quoted spelling of the name is listed alongside the bare one.
        return new object[] { "TRY_CAST", "[TRY_CAST]" };
    }
    protected override bool IsXmlConversion(SqlArgumentList arguments)
    {
        return arguments.Arguments.First is SqlCompositeArgument compositeArgument &&
               compositeArgument.PostArguments.First is TSqlAsDataTypePostArgument
               { Type: { Value: SqlType.Xml } };
    }

    protected override SqlExpr Operand(SqlArgumentList arguments)
    {
        // Returns null when the first argument is not a composite carrying an operand.
        if (arguments.Arguments.First is SqlCompositeArgument compositeArgument &&
            compositeArgument.Argument.HasValue)
        {
            return compositeArgument.Argument.Value.GetExpr();
        }

        return null;
    }
}
