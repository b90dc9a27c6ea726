using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Adds explicit VARCHAR conversions to function arguments whose data type Teradata converts
/// implicitly but Snowflake does not, e.g. <c>POSITION(dateValue IN text)</c>
/// gets its date literal wrapped in <c>TO_VARCHAR</c>.
/// <para>
/// Replacement of a <see cref="SqlArgumentList"/> in place (same type in and out), restricted
/// to a fixed set of function names: <c>INDEX</c>, <c>LOCATE</c> and <c>POSITION</c>.
/// For LOCATE only the first two arguments are converted to VARCHAR since the third is a
/// numeric starting position.
/// </para>
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdImplicitConversionReplacer :
TdSingleReplaceAstDelegate<SqlArgumentList, SqlArgumentList, T12ToSnowReplacerContext>
{
    // Default formats of the Teradata Datatypes
    private readonly Dictionary<SqlType, string> defaultTeradataFormats = new()
{
    {SqlType.Byteint, "MI999"},
    {SqlType.Smallint, "MI99999"},
    {SqlType.Integer, "MI9999999999"},
    {SqlType.Float, "MI0.00000000000000EEEEE"},
    {SqlType.Date, "YY/MM/DD"},
    {SqlType.Bigint, "MI9999999999999999999"},
    {SqlType.Decimal, "TM"}
};

    /// <summary>
    /// The formats are what Teradata uses when it converts a value of that type to text; Decimal
    /// uses TM and gets no fixed width.
    /// </summary>
    private static readonly SqlEmit SqlEmit = SqlEmit.Instance;

    /// <summary>
    /// Function names this delegate operates on. <c>LOCATE</c> gets the argument-count
    /// guard in <see cref="IsApplicable"/>; <see cref="NewNode"/> converts arguments to
    /// <c>VARCHAR</c> and replaces the argument list.
    /// </summary>
    private static readonly HashSet<string> ApplicableFunctionNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "index",
        "LOCATE",
        "position",
    };

    /// <inheritdoc />
    /// <remarks>
    /// Applies only when the enclosing expression is one of the functions in
    /// <see cref="ApplicableFunctionNames"/>, and additionally requires exactly two or three
    /// arguments when that function is <c>LOCATE</c>.
    /// </remarks>
    protected override bool IsApplicable(SqlArgumentList node, T12ToSnowReplacerContext context)
    {
        // Only parent function names: index, locate, position
        if (context.Parent is not SqlFunctionExpr functionExpr)
        {
            return false;
        }

        // Matching ignores case, so "Locate" and "INDEX" both qualify.
        var functionName = FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.Unquoted);

        if (!ApplicableFunctionNames.Contains(functionName))
        {
            return false;
        }
        
        // Only parent LOCATE Function name with op 2,3
        if (string.Equals(functionName, "LOCATE", StringComparison.OrdinalIgnoreCase))
        {
            int argumentCount = node.Arguments.Count;

            // LOCATE with any other argument count is left unchanged.
            return argumentCount == 2 || argumentCount == 3;
        }

        return true;
    }

    /// <inheritdoc />
    /// <remarks>
    /// Keeps arguments from the third one onward (<c>LOCATE</c>) untouched and converts the
    /// first two — or all arguments for the other functions — to VARCHAR where needed.
    /// </remarks>
    protected override SqlArgumentList NewNode(SqlArgumentList node, T12ToSnowReplacerContext ctx)
    {
        var arguments = node.Arguments;
        var newArguments = new List<SqlArgumentBase>();

        // NewNode works out the LOCATE check again from the parent, because IsApplicable gives it
        // no state.
        bool isLocateFunction = false;
        if (ctx.Parent is SqlFunctionExpr { } functionExpr)
        {

            var functionName = FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.Unquoted);
            isLocateFunction = string.Equals(functionName, "LOCATE", StringComparison.OrdinalIgnoreCase);
        }

        for (int i = 0; i < arguments.Count; i++)
        {
            var argument = arguments[i];
            
            // Keep the starting position argument of LOCATE as it is.
            if (isLocateFunction && i >= 2)
            {
                // The third LOCATE argument is the numeric start position and must stay a number.
                newArguments.Add(argument);
                continue;
            }
            
            SqlExpr expression = FunctionArgumentUtils.GetExpression(argument);
            var newCast = CreateVarcharCast(expression, ctx);

            // Arguments that CreateVarcharCast does not handle come back as they are but are still
            // wrapped as new arguments.
            newArguments.Add(SqlEmit.Argument(newCast));
        }

        return SqlEmit.ArgumentList(arguments: newArguments);
    }

    private SqlExpr ConvertLiteralToVarchar(SqlExpr argument)
    {
        SqlType innerType;

        // A negative number arrives as a negate around the literal; its type comes from the
        // absolute value, so -128 and 128 are both typed ByteInt.
        if (argument is SqlNegate negate && negate.Expr is SqlSignedNumericLiteral negativeNumericLiteral)
        {
            innerType = GetNumericType(negativeNumericLiteral);
        }
        else if (argument is SqlSignedNumericLiteral numeric)
        {
            innerType = GetNumericType(numeric);
        }
        else
        {
            // Whatever is neither a negate over a number nor a signed numeric literal is treated
            // as a date; CreateVarcharCast only sends dates here. A negate over something else
            // is returned as it is.
            if (argument is SqlNegate) return argument;
            innerType = SqlType.Date;
        }

        defaultTeradataFormats.TryGetValue(innerType, out var format);

        // Every SqlType that GetNumericType or this method produces has an entry, so this early
        // return only matters if the table shrinks.
        if (string.IsNullOrEmpty(format)) return argument;

        SqlLiteralExpr formatNode = SqlEmit.LiteralExpr(SqlEmit.Literal(format));

        var arguments = new List<SqlArgumentBase>
        {
            SqlEmit.Argument(argument),
            SqlEmit.Argument(formatNode)
        };

        // For Float the result is wrapped in REPLACE to turn each '+' into a space, so the text
        // keeps its width, as in Teradata.
        if (innerType == SqlType.Float)
        {
            var toVarchar = SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr("TO_VARCHAR"),
                SqlEmit.ArgumentList(arguments: arguments)
            );

            var replaceArguments = new List<SqlArgumentBase>
            {
                SqlEmit.Argument(toVarchar),
                SqlEmit.Argument(SqlEmit.LiteralExpr(SqlEmit.Literal('+'))),
                SqlEmit.Argument(SqlEmit.LiteralExpr(SqlEmit.Literal(' ')))
            };

            return SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr("REPLACE"),
                SqlEmit.ArgumentList(arguments: replaceArguments)
            );
        }
        
        return SqlEmit.FunctionExpr(
            SqlEmit.SingleNameExpr("TO_VARCHAR"),
            SqlEmit.ArgumentList(arguments: arguments)
        );
    }

    private SqlExpr ConvertCastToVarchar(SqlExplicitCast explicitCast, T12ToSnowReplacerContext context)
    {
        var arguments = new List<SqlArgumentBase>
        {
            SqlEmit.Argument(explicitCast),
        };
		
        // A cast to a type with no entry in the table gets TO_VARCHAR without a format.
        if (defaultTeradataFormats.TryGetValue(explicitCast.DataType.Value, out var format))
        {
            SqlLiteralExpr formatNode = SqlEmit.LiteralExpr(SqlEmit.Literal(format));
            arguments.Add(SqlEmit.Argument(formatNode));
        }

        return SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr("TO_VARCHAR"),
                SqlEmit.ArgumentList(arguments: arguments)
            );
    }
    
    private SqlExpr ConvertCastToVarchar(SqlCastSpecification argument, T12ToSnowReplacerContext context)
    {
        SqlExpr operandExpr = CastSpecificationUtils.ObtainCastOperandExpr(argument); 
        
        var format = CastSpecificationUtils.ObtainCastFormat(argument);
        string destFormat = string.Empty;
        bool makeSubstring = false;
        
        // Converts the number format of a numeric literal; a format without sign element gets an 'S' appended and the sign is removed afterwards.
        // Returns: TO_VARCHAR(CasttedLiteral, ConvertedFormat);
        if (operandExpr is SqlSignedNumericLiteral)
        {
            // The Teradata number format is mapped to a Snowflake one. With no sign element, 'S'
            // is appended so the width is fixed and the sign can be removed after.
            destFormat = NumberFormatConvertUtils.Instance.ConvertNumberFormat(format, false);
            if(!(destFormat.Contains("MI") || destFormat.Contains("S"))){
                destFormat += "S";
                makeSubstring = true;
            }
        }
        // For a date literal, formats that need function mappings are transformed whole; the others are converted to a Snowflake datetime format.
        // Returns: TO_VARCHAR(CasttedLiteral, ConvertedDateTimeFormat)
        else if (operandExpr is SqlDateLiteral)
        {
            // Date formats with elements that need function mappings are returned as a full
            // expression built by the transformer, not as one TO_VARCHAR.
            if (FormatTransformer.HasFunctionMappings(
                    format,
                    new TdToCharDatetimeFormatInformationProvider()))
            {
                return FormatTransformer.TransformFormat(
                    format,
                    operandExpr,
                    new TdToCharDatetimeFormatInformationProvider(),
                    context,
                    true,
                    true);
            }

            destFormat = FormatTransformer.TransformFormat(
                format,
                new TdDatetimeFormatInformationProvider(),
                true);
        }
        
        // For operands that are neither numeric nor date literals, destFormat stays empty, and
        // TO_VARCHAR gets an empty format string.
        var arguments = new List<SqlArgumentBase>
        {
            SqlEmit.Argument(operandExpr),
            SqlEmit.Argument(SqlEmit.LiteralExpr(SqlEmit.Literal(destFormat)))
        };

        if(makeSubstring){
            SqlFunctionExpr to_varcharExpr = SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr("TO_VARCHAR"),
                SqlEmit.ArgumentList(arguments: arguments));

            // The 'S' was appended last, so the sign is the final character of the output.
            // INSERT(str, len, 1, '') removes it. For example, format "999S" is 4 long, so the
            // character at position 4 is removed.
            List<SqlArgumentBase> arguments2 = 
            [
                SqlEmit.Argument(to_varcharExpr),
                SqlEmit.Argument(SqlEmit.LiteralExpr(SqlEmit.Literal(destFormat.Length))),
                SqlEmit.Argument(SqlEmit.LiteralExpr(SqlEmit.Literal(1))),
                SqlEmit.Argument(SqlEmit.LiteralExpr(SqlEmit.Literal(string.Empty))),
                ];

            return SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr("INSERT"),
                SqlEmit.ArgumentList(arguments: arguments2)
            );
        }

        return SqlEmit.FunctionExpr(
            SqlEmit.SingleNameExpr("TO_VARCHAR"),
            SqlEmit.ArgumentList(arguments: arguments)
        );
    }

    private SqlExpr CreateInPredicateWithImplicitConversion(SqlInPredicate argument, T12ToSnowReplacerContext context)
    {
        var rowElements = argument.RowValuePredicand;
        var leftExpr = CreateVarcharCast(rowElements, context);

        // Only a one-element parenthesized list has its value converted; longer lists and other
        // right sides stay as they are.
        if (argument.InPredicateValue is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
        {
            var rightExpr = CreateVarcharCast(parenthesized.Expr.First, context);
            
            var insideExpr = new List<SqlExpr> { rightExpr };

            return SqlEmit.InPredicate(leftExpr, SqlEmit.ParenthesizedExpr(expr: insideExpr));
        }

        return SqlEmit.InPredicate(leftExpr, argument.InPredicateValue);
    }

    private SqlExpr CreateVarcharCast(SqlExpr argument, T12ToSnowReplacerContext context){
        switch (argument)
        {
            case SqlDateLiteral or SqlNegate or SqlSignedNumericLiteral:
                return ConvertLiteralToVarchar(argument);
            case SqlExplicitCast explicitCast:
                return ConvertCastToVarchar(explicitCast, context);
            case SqlCastSpecification cast:
                return ConvertCastToVarchar(cast, context);
            case SqlInPredicate inPredicate:
                return CreateInPredicateWithImplicitConversion(inPredicate, context);
            default:
            {
                return argument;
            }
        }
    }

    private SqlType GetNumericType(SqlSignedNumericLiteral number)
    {
        // Only literals of the plain int range get integer types; larger whole numbers fall
        // through to the E check and then to Decimal, never to BigInt.
        string text = (number as SqlLiteralExpr)!.Literal.Text;

        if (int.TryParse(text, out int intValue))
        {
            // For example, 100 is ByteInt, 300 is SmallInt and 40000 is Integer.
            if (intValue >= sbyte.MinValue && intValue <= sbyte.MaxValue)
            {
                return SqlType.Byteint;
            }

            if (intValue >= short.MinValue && intValue <= short.MaxValue)
            {
                return SqlType.Smallint;
            }
            return SqlType.Integer;
        }

        // The check ignores case, so a lower-case exponent such as 1e5 is typed Float too.
        if (text.Contains("E", StringComparison.OrdinalIgnoreCase))
        {
            return SqlType.Float;
        }
        return SqlType.Decimal;
    }
}
