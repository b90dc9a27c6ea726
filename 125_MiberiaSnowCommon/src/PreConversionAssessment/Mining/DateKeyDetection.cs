using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>Finds the integer columns that a date conversion reads through a cast to a string type.</summary>
internal static class DateKeyDetection
{
    /// <summary>The date conversion functions that can carry such a key.</summary>
    private static readonly HashSet<string> DateConversionFunctions = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "CONVERT",
        "TO_DATE",
    };

    /// <summary>
    /// A null name is rejected before the lookup, since a HashSet lookup with a null key matches
    /// nothing here and the guard keeps the answer false without probing.
    /// </summary>
    public static bool IsDateConversionFunction(string functionName) =>
        functionName is not null && DateConversionFunctions.Contains(functionName);

    /// <summary>
    /// Every operand of <paramref name="dateConversion"/> that resolves to an integer column stringified by a cast.
    /// </summary>
    public static IEnumerable<IColumnSymbol> DecodedColumns(
        SqlExpr dateConversion,
        ILanguageMappings mappings,
        IAnsiSymbolResolver resolver)
    {
        // Operands come lazily; a node that is neither a cast nor a function yields nothing, so
        // the sequence is empty.
        foreach (SqlExpr operand in ConversionOperands(dateConversion))
        {
            IColumnSymbol column = StringifiedIntegerColumn(operand, mappings, resolver);
            if (column is not null)
            {
                yield return column;
            }
        }
    }

    /// <summary>The operand of a cast, or every argument of a conversion function.</summary>
    private static IEnumerable<SqlExpr> ConversionOperands(SqlExpr dateConversion) => dateConversion switch
    {
        SqlCastSpecification cast => new[] { cast.CastOperand.Operand.Value1 },
        SqlFunctionExpr function => function.GetArguments().Select(argument => argument.GetExpr()),
        _ => Enumerable.Empty<SqlExpr>(),
    };

    /// <summary>
    /// The column an operand resolves to: below the first cast to a string type, any nested casts are skipped and the
    /// named column is returned when its declared type is an integer. Casts to other types are looked through.
    /// </summary>
    private static IColumnSymbol StringifiedIntegerColumn(SqlExpr value, ILanguageMappings mappings, IAnsiSymbolResolver resolver)
    {
        while (value is SqlCastSpecification cast)
        {
            // Only the first cast whose target is a string type decides; casts to other types
            // above it are looked through by the outer loop.
            if (cast.Target.GetDataType() is { } target && mappings.StringTypes.Contains(target))
            {
                SqlExpr operand = cast.CastOperand.Operand.Value1;
                // Nested casts below the string cast are stripped whatever their type, so
                // CAST(CAST(col AS BIGINT) AS VARCHAR) still reaches col.
                while (operand is SqlCastSpecification nested)
                {
                    operand = nested.CastOperand.Operand.Value1;
                }

                IColumnSymbol column = MiningResolution.ResolveNamedColumnOperand(operand, resolver);
                // A column whose type is unknown or not an integer gives null rather than stopping
                // the search at a different operand.
                return column?.Type?.Value is { } columnType && mappings.IntegerTypes.Contains(columnType) ? column : null;
            }

            value = cast.CastOperand.Operand.Value1;
        }

        // Reached when the operand chain ends without any cast to a string type.
        return null;
    }
}
