/*
 * Translates parts of a parsed DataStage BASIC expression into SQL AST nodes: substring and
 * field-extraction calls, literals, the @TRUE/@FALSE variables, identifier references, and binary
 * operators written as symbols or keywords. Each method calls Translate for its sub-expressions
 * and threads the same translation context through. That context supplies the character set, the
 * declared job parameters, link and column renames, type resolution and issue annotation. Binary
 * translation always tries comparisons first. Symbol and keyword operators are both normalised to
 * a shared ComparisonKind, so one comparison path, including its zero-comparison rewrite, serves
 * both syntaxes.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.Ds.DsBasicExpr.AST;
using Operator = Snowflake.Ds.DsBasicExpr.AST.Operator;
using Keyword = Snowflake.Ds.DsBasicExpr.AST.Keyword;
using Snowflake.Ds.DsBasicExpr.Parser;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using static Miberia.AnsiSql.AST.SqlEmitExt;


namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

/// <summary>
/// Base translator for DsBasicExpression language
/// </summary>
public abstract partial class BaseDsBasicExpressionTranslator
{
    /// <summary>
    /// DS Substring(str, len): the last len characters of str.
    /// </summary>
    private SqlExpr TranslateSubstringTail(Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression str,
        Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression len,
        DsxBasicExpressionTranslationContext ctx)
    {
        // SUBSTR(str, GREATEST(LENGTH(str) - len + 1, 1), len)
        var lengthCall = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("LENGTH")),
            Sql.ArgumentList([Sql.Argument(Translate(str, ctx))])
        );

        // start = GREATEST(LENGTH(str) - len + 1, 1)
        var startExpr = ClampStartToOne(
            Sql.Plus(
                Sql.Minus(lengthCall, Translate(len, ctx)),
                Sql.LiteralExpr(Sql.Literal(1))
            )
        );

        // The start is one-based and counts back len characters from the end. Example: 'ABCDEF'
        // (LENGTH 6) with len 2 gives GREATEST(6-2+1, 1) = 5, and SUBSTR(..., 5, 2) returns 'EF'.
        // With len 10, the raw start 6-10+1 = -3 is clamped to 1, so the whole string comes back.
        // str and len are each translated more than once, so they appear repeatedly in the emitted
        // SQL.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("SUBSTR")),
            Sql.ArgumentList([
                Sql.Argument(Translate(str, ctx)),
                Sql.Argument(startExpr),
                Sql.Argument(Translate(len, ctx))
            ])
        );
    }

    /// <summary>
    /// DS Substring(str, start, len):
    ///   SUBSTR(str, start, len), where a start that is not a known positive integer
    ///   literal is clamped to GREATEST(start, 1).
    /// </summary>
    private SqlExpr TranslateSubstringSlice(Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression str,
        Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression start,
        Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression len,
        DsxBasicExpressionTranslationContext ctx)
    {
        // The start is translated once and then possibly wrapped, so the check below inspects the
        // DataStage node, not the SQL result.
        var startExpr = Translate(start, ctx);
        // Only a positive integer literal such as 3 is emitted bare. Columns, computed starts and
        // literals like 0 or -2 get GREATEST, so start 0 becomes position 1.
        if (!IsKnownPositiveInteger(start))
        {
            startExpr = ClampStartToOne(startExpr);
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("SUBSTR")),
            Sql.ArgumentList([
                Sql.Argument(Translate(str, ctx)),
                Sql.Argument(startExpr),
                Sql.Argument(Translate(len, ctx))
            ])
        );
    }

    /// <summary>
    /// Builds GREATEST(start, 1) so the resulting position is never below one.
    /// </summary>
    private SqlExpr ClampStartToOne(SqlExpr start)
    {
        // Shared by both substring forms. Any start expression passes through unchanged as the
        // first argument.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("GREATEST")),
            Sql.ArgumentList([
                Sql.Argument(start),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(1)))
            ])
        );
    }

    /// <summary>
    /// True when the expression is an integer literal greater than zero, so the
    /// start clamping can be skipped.
    /// </summary>
    private static bool IsKnownPositiveInteger(Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression expr)
    {
        // The expression must be a literal node of Integer kind whose text parses as a 32-bit int
        // under invariant culture. A literal too large for int fails TryParse and is treated as
        // not known, so it still gets clamped.
        if (expr is Snowflake.Ds.DsBasicExpr.AST.DsBasicExprLiteralExpr literal &&
            literal.Value is { Kind: Snowflake.Ds.DsBasicExpr.AST.LiteralKind.Integer } numeric &&
            int.TryParse(numeric.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
        {
            // A parsed 0 or negative value returns false, so such starts are clamped too.
            return value > 0;
        }

        // Any non-literal, any non-integer literal or any unparsable text lands here.
        return false;
    }

    /// <summary>
    /// DS Field(str, delim, occurrence [, fields]):
    ///   single field → SPLIT_PART(str, delim, occurrence)
    ///   n fields    → ARRAY_TO_STRING(ARRAY_SLICE(SPLIT(str, delim), occurrence-1, occurrence+fields-1), delim)
    /// </summary>
    private SqlExpr TranslateFieldExtraction(Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression str,
        Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression delim,
        Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression occurrence,
        Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression fields,
        DsxBasicExpressionTranslationContext ctx)
    {
        // SPLIT_PART is used only when the field count is the literal 1. Every other count,
        // including an expression that evaluates to 1 at run time, takes the array path below.
        if (IsSingleFieldExtraction(fields))
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("SPLIT_PART")),
                Sql.ArgumentList([
                    Sql.Argument(Translate(str, ctx)),
                    Sql.Argument(Translate(delim, ctx)),
                    Sql.Argument(Translate(occurrence, ctx))
                ])
            );
        }

        // Example: 'a,b,c,d' with delim ',', occurrence 2 and fields 2. SPLIT gives four elements,
        // ARRAY_SLICE(…, 1, 3) keeps indexes 1 and 2 (the end is exclusive) = ['b','c'], and
        // ARRAY_TO_STRING rejoins them as 'b,c'.
        var splitCall = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("SPLIT")),
            Sql.ArgumentList([
                Sql.Argument(Translate(str, ctx)),
                Sql.Argument(Translate(delim, ctx))
            ])
        );

        // occurrence is one-based in DataStage, and the array index is zero-based, hence the minus
        // one. The end is occurrence+fields-1, which is exclusive in ARRAY_SLICE, so exactly
        // fields elements are kept.
        var startExpr = Sql.Minus(Translate(occurrence, ctx), Sql.LiteralExpr(Sql.Literal(1)));
        // occurrence is translated again here, so it is emitted once in the start and once in the
        // end expression.
        var endExpr = Sql.Minus(Sql.Plus(Translate(occurrence, ctx), Translate(fields, ctx)), Sql.LiteralExpr(Sql.Literal(1)));

        var arrayCall = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("ARRAY_SLICE")),
            Sql.ArgumentList([
                Sql.Argument(splitCall),
                Sql.Argument(startExpr),
                Sql.Argument(endExpr)
            ])
        );

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("ARRAY_TO_STRING")),
            Sql.ArgumentList([
                Sql.Argument(arrayCall),
                Sql.Argument(Translate(delim, ctx))
            ])
        );
    }

    /// <summary>
    /// Same literal test as IsKnownPositiveInteger, but it requires exactly 1. A count literal
    /// outside int range fails the parse and returns false.
    /// </summary>
    private static bool IsSingleFieldExtraction(Snowflake.Ds.DsBasicExpr.AST.DsBasicExprExpression fields)
    {
        if (fields is Snowflake.Ds.DsBasicExpr.AST.DsBasicExprLiteralExpr literal &&
            literal.Value is { Kind: Snowflake.Ds.DsBasicExpr.AST.LiteralKind.Integer } numeric &&
            int.TryParse(numeric.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
        {
            return value == 1;
        }

        return false;
    }


    private SqlExpr TranslateLiteral(DsBasicExprLiteral literalValue, DsxBasicExpressionTranslationContext ctx)
    {
        // Dispatches on the DataStage literal kind. Unknown kinds become an Unsupported node
        // instead of throwing.
        switch (literalValue.Kind)
        {
            case Snowflake.Ds.DsBasicExpr.AST.LiteralKind.SingleQuoteString:
            case Snowflake.Ds.DsBasicExpr.AST.LiteralKind.DoubleQuoteString:
            case Snowflake.Ds.DsBasicExpr.AST.LiteralKind.BackslashString:
                // All three string kinds share the same handling. Surrounding quotes are stripped
                // and escapes are decoded for the context's character set. A result containing CR
                // or LF is wrapped in an NlString literal rather than a plain one.
                var stringLiteral = PreProcessString(literalValue.Text, ctx.CharacterSet);
                return Sql.LiteralExpr(
                    stringLiteral.Contains('\n') || stringLiteral.Contains('\r')
                        ? Sql.NlString(stringLiteral)
                        : Sql.Literal(stringLiteral));
            case Snowflake.Ds.DsBasicExpr.AST.LiteralKind.Integer:
                // A numeric literal with more than 38 digits (sign excluded) exceeds the
                // maximum supported precision and is flagged.
                var numericText = literalValue.Text;
                // The sign is excluded from the digit count. Example: "-123" has signLength 1 and
                // 3 digits. A 39-digit literal exceeds 38 and is replaced by a placeholder
                // carrying an UnsupportedDecimalPrecision issue with the original text.
                var signLength = numericText.Length > 0 && (numericText[0] == '+' || numericText[0] == '-') ? 1 : 0;

                if (numericText.Length - signLength > 38)
                {
                    return ctx.AddEwiToExpression(
                        UnsupportedPlaceholder(),
                        IssueName.UnsupportedDecimalPrecision,
                        numericText);
                }

                // Integer text is passed through verbatim, with no parsing, so leading zeros or a
                // plus sign survive.
                return Sql.LiteralExpr(Sql.Literal(numericText, Miberia.AnsiSql.AST.LiteralKind.Integer));
            case Snowflake.Ds.DsBasicExpr.AST.LiteralKind.RealNumber:
            case Snowflake.Ds.DsBasicExpr.AST.LiteralKind.ScientificNumber:
                // Real and scientific literals also keep their source text unchanged, typed as
                // Real.
                return Sql.LiteralExpr(Sql.Literal(literalValue.Text, Miberia.AnsiSql.AST.LiteralKind.Real));
            default:
                return Unsupported(ctx, "Unsupported literal kind: " + literalValue.Kind);
        }
    }

    private SqlExpr TranslateAtVariable(DsBasicExprAtVariable atVariable) => atVariable.Name.Text.ToUpperInvariant() switch
    {
        "TRUE" => Sql.LiteralExpr(Sql.Literal("TRUE", Miberia.AnsiSql.AST.LiteralKind.Boolean)),
        "FALSE" => Sql.LiteralExpr(Sql.Literal("FALSE", Miberia.AnsiSql.AST.LiteralKind.Boolean)),
        _ => throw new NotSupportedException(atVariable.GetType().Name)
    };

    private string PreProcessString(string literalValueText, string characterSet)
    {
        string stringValue;

        // Text is indexed at both ends, so it must be non-empty. Quotes are stripped only when the
        // first and last characters are a matching single-quote or double-quote pair.
        // Backslash-delimited or mismatched text is decoded as-is.
        if ((literalValueText[0] == '\'' && literalValueText[literalValueText.Length - 1] == '\'' ||
             (literalValueText[0] == '"' && literalValueText[literalValueText.Length - 1] == '"')))
        {
            stringValue = literalValueText.Substring(1, literalValueText.Length - 2);
        }
        else
        {
            stringValue = literalValueText;
        }

        return DsxUnicodeEscapeUtils.Decode(stringValue, characterSet);
    }
    
    private SqlExpr TranslateIdRef(DsBasicExprIdentRef idRef, DsxBasicExpressionTranslationContext ctx)
    {
        // Job-parameter checks run before any column handling, so a declared parameter name
        // shadows a column of the same name.
        var idRefText = idRef.Id.Text;

        // A whole job parameter token.
        var quotedParameter = DsxJobParameterResolver.ExtractWholeToken(idRefText);
        if (quotedParameter != null)
        {
            return QuotedJobParameterVar(quotedParameter);
        }

        // A bare identifier that names a declared job parameter.
        if (ctx.IsJobParameterDeclared(idRefText))
        {
            return QuotedJobParameterVar(idRefText);
        }

        SqlExpr result;
        // A dotted name is read as link.column, with each part passed through the context's rename
        // rules. Three or more parts cannot be mapped and become Unsupported.
        if (idRefText.IndexOf('.') != -1)
        {
            var parts = idRefText.Split('.');
            if (parts.Length == 2)
            {
                result = Sql.MemberAccessExpr(
                    Sql.SingleNameExpr(ctx.RenameLinkNameIfRequired(parts[0])),
                    Sql.SimpleName(Sql.IdentMultipleLines(ctx.RenameColumnNameIfRequired(parts[1])))
                );
            }
            else
            {
                return Unsupported(ctx, "Cannot translate IdRef expression");
            }
        }
        else
        {
            // An undotted name is emitted as a plain identifier with no rename applied.
            result = Sql.SingleNameExpr(Sql.Ident(idRefText));
        }

        // Names whose type the context cannot resolve are still emitted but annotated with an
        // issue. Job parameters return earlier and never get this annotation.
        if (ctx.ResolveType(idRef) == null)
        {
            result = ctx.AddEwiToExpression(result, IssueName.UnsupportedTypeResolveForVariable, idRef.Id.Text);
        }

        return result;
    }

    private static SqlExpr QuotedJobParameterVar(string tokenName)
    {
        // The token is wrapped in # markers before it is turned into an identifier expression. The
        // result is then enclosed in single quotes inside a String literal, so the quotes are part
        // of the literal text.
        var varName = DsxJobParameterResolver.BuildIdentifierExpression($"#{tokenName}#");
        return Sql.LiteralExpr(Sql.Literal($"'{varName}'", Miberia.AnsiSql.AST.LiteralKind.String));
    }

    private SqlExpr TranslateBinaryExpression(DsBasicExprExpression left,
        DsBasicExprOperator op,
        DsBasicExprExpression right,
        DsxBasicExpressionTranslationContext ctx)
    {
        // Comparisons translate their own operands, possibly rewriting them, so this check must
        // come before the operands are translated generically.
        if (TryTranslateComparison(op.Kind, left, right, ctx, out SqlExpr comparisonResult))
        {
            return comparisonResult!;
        }

        // For non-comparison operators, both sides are translated up front, even for the operator
        // that ends in Unsupported.
        SqlExpr translatedLeft = Translate(left, ctx);
        SqlExpr translatedRight = Translate(right, ctx);

        switch (op.Kind)
        {
            case Operator.Concat:
                // Concatenation receives both the original nodes and their translations.
                return TranslateConcatenation(left, right, translatedLeft, translatedRight, ctx);
            case Operator.Plus:
            case Operator.Minus:
            case Operator.Multiply:
            case Operator.Divide:
                return TranslateArithmetic(translatedLeft, op.Kind, translatedRight, ctx);
            // Ampersand is the symbolic AND, and Exclamation below is the symbolic OR.
            case Operator.Ampersand:
                // Wrap OR in parentheses to maintain operator precedence in AND expressions
                // DataStage Expression: (A = '' or B = '') and C = 'X'
                // CORRECT: (A = '' OR B = '') AND C = 'X'
                // INCORRECT: A = '' OR (B = '' AND C = 'X')
                if (IsOrExpression(left))
                {
                    translatedLeft = Sql.ParenthesizedExpr(new[] { translatedLeft });
                }
                return Sql.And(translatedLeft, translatedRight);
            case Operator.Exclamation:
                // No parentheses are added here, since an AND operand already binds tighter than
                // OR in SQL.
                return Sql.Or(translatedLeft, translatedRight);
            default:
                return Unsupported(ctx, op.Text);
        }
    }

    private SqlExpr TranslateKeywordBinaryExpression(DsBasicExprExpression left,
        DsBasicExprKeyword op,
        DsBasicExprExpression right,
        DsxBasicExpressionTranslationContext ctx)
    {
        // Keyword comparisons take the same comparison path as symbolic ones, so both syntaxes get
        // the zero-comparison rewrite.
        if (TryTranslateComparison(op.Kind, left, right, ctx, out SqlExpr comparisonResult))
        {
            return comparisonResult!;
        }

        SqlExpr translatedLeft = Translate(left, ctx);
        SqlExpr translatedRight = Translate(right, ctx);

        switch (op.Kind)
        {
            case Keyword.And:
                // Wrap OR in parentheses to maintain operator precedence in AND expressions
                // KeywordExpression format: <OR expression> <AND expression>
                // For example: True or True and False translates to: True or (True and False)
                // Whereas the correct translation is: (True or True) and False
                if (IsOrExpression(left))
                {
                    translatedLeft = Sql.ParenthesizedExpr(new[] { translatedLeft });
                }
                return Sql.And(translatedLeft, translatedRight);
            case Keyword.Or:
                return Sql.Or(translatedLeft, translatedRight);
            // The Cat keyword shares the concatenation translation with the symbolic Concat
            // operator.
            case Keyword.Cat:
                return TranslateConcatenation(left, right, translatedLeft, translatedRight, ctx);
            default:
                return Unsupported(ctx, op.Text);
        }
    }

    private bool TryTranslateComparison(Snowflake.Ds.DsBasicExpr.AST.Operator op,
        DsBasicExprExpression left,
        DsBasicExprExpression right,
        DsxBasicExpressionTranslationContext ctx,
        [NotNullWhen(true)] out SqlExpr? result)
    {
        // Both overloads only normalise the operator to a ComparisonKind, and the third overload
        // does the work.
        return TryTranslateComparison(ComparisonKindFor(op), left, right, ctx, out result);
    }

    private bool TryTranslateComparison(Snowflake.Ds.DsBasicExpr.AST.Keyword op,
        DsBasicExprExpression left,
        DsBasicExprExpression right,
        DsxBasicExpressionTranslationContext ctx,
        [NotNullWhen(true)] out SqlExpr? result)
    {
        return TryTranslateComparison(ComparisonKindFor(op), left, right, ctx, out result);
    }

    private bool TryTranslateComparison(ComparisonKind? kind,
        DsBasicExprExpression left,
        DsBasicExprExpression right,
        DsxBasicExpressionTranslationContext ctx,
        [NotNullWhen(true)] out SqlExpr? result)
    {
        // The result is false with a null result when the operator is not a comparison or
        // SqlComparison yields no builder. The caller then falls back to its operator switch.
        if (kind.HasValue &&
            SqlComparison(kind.Value) is { } comparison)
        {
            result = TranslateComparison(left, right, comparison, ctx);
            return true;
        }

        result = null;
        return false;
    }

    private SqlExpr TranslateComparison(DsBasicExprExpression left,
        DsBasicExprExpression right,
        Func<SqlExpr, SqlExpr, SqlExpr> compare,
        DsxBasicExpressionTranslationContext ctx)
    {
        // The zero-literal rewrite is tried before the generic left-compare-right form.
        if (TryTranslateMantissaZeroComparison(left, right, compare, ctx, out SqlExpr mantissaResult))
        {
            return mantissaResult!;
        }

        return compare(Translate(left, ctx), Translate(right, ctx));
    }

    private bool TryTranslateMantissaZeroComparison(DsBasicExprExpression left,
        DsBasicExprExpression right,
        Func<SqlExpr, SqlExpr, SqlExpr> compare,
        DsxBasicExpressionTranslationContext ctx,
        [NotNullWhen(true)] out SqlExpr? result)
    {
        // When one side unwraps to a single argument and the other is the literal zero, the
        // comparison becomes argument versus TRUNC(argument, 0). Example with Equal: 4.25 =
        // TRUNC(4.25, 0) is 4.25 = 4, which is false. For 4.0 it is true, so the test holds only
        // when there is no fractional part.
        if (TryGetUnaryMantissaArgument(left, out var leftArgument) &&
            IsZeroLiteral(right))
        {
            result = compare(Translate(leftArgument, ctx), TranslateWholeNumber(leftArgument, ctx));
            return true;
        }

        if (TryGetUnaryMantissaArgument(right, out var rightArgument) &&
            IsZeroLiteral(left))
        {
            // When the zero is on the left, TRUNC goes on the left, which keeps the operand order
            // for non-symmetric operators. For example, 0 < M(x) becomes TRUNC(x, 0) < x.
            result = compare(TranslateWholeNumber(rightArgument, ctx), Translate(rightArgument, ctx));
            return true;
        }

        result = null;
        return false;
    }

    private SqlExpr TranslateWholeNumber(DsBasicExprExpression argument, DsxBasicExpressionTranslationContext ctx)
    {
        // Builds TRUNC(argument, 0) through BuildScaleFn, with a scale of zero.
        return BuildScaleFn("TRUNC", Translate(argument, ctx), Sql.LiteralExpr(Sql.Literal(0)));
    }

    /// <summary>
    /// Four operator kinds map to NotEqual, and two each to LessOrEqual and GreaterOrEqual. Every
    /// other operator yields null, which tells TryTranslateComparison that this is not a
    /// comparison.
    /// </summary>
    private static ComparisonKind? ComparisonKindFor(Snowflake.Ds.DsBasicExpr.AST.Operator op) => op switch
    {
        Snowflake.Ds.DsBasicExpr.AST.Operator.Eq => ComparisonKind.Equal,
        Snowflake.Ds.DsBasicExpr.AST.Operator.Hash or Snowflake.Ds.DsBasicExpr.AST.Operator.NotEq or
            Snowflake.Ds.DsBasicExpr.AST.Operator.LtGt or Snowflake.Ds.DsBasicExpr.AST.Operator.GtLt => ComparisonKind.NotEqual,
        Snowflake.Ds.DsBasicExpr.AST.Operator.Lt => ComparisonKind.Less,
        Snowflake.Ds.DsBasicExpr.AST.Operator.Gt => ComparisonKind.Greater,
        Snowflake.Ds.DsBasicExpr.AST.Operator.Le or Snowflake.Ds.DsBasicExpr.AST.Operator.EqLt => ComparisonKind.LessOrEqual,
        Snowflake.Ds.DsBasicExpr.AST.Operator.Ge or Snowflake.Ds.DsBasicExpr.AST.Operator.GtEq => ComparisonKind.GreaterOrEqual,
        _ => null,
    };

    /// <summary>
    /// The keyword forms map one-to-one onto the six comparison kinds. Non-comparison keywords such
    /// as And, Or and Cat yield null.
    /// </summary>
    private static ComparisonKind? ComparisonKindFor(Snowflake.Ds.DsBasicExpr.AST.Keyword op) => op switch
    {
        Snowflake.Ds.DsBasicExpr.AST.Keyword.Eq => ComparisonKind.Equal,
        Snowflake.Ds.DsBasicExpr.AST.Keyword.Ne => ComparisonKind.NotEqual,
        Snowflake.Ds.DsBasicExpr.AST.Keyword.Lt => ComparisonKind.Less,
        Snowflake.Ds.DsBasicExpr.AST.Keyword.Gt => ComparisonKind.Greater,
        Snowflake.Ds.DsBasicExpr.AST.Keyword.Le => ComparisonKind.LessOrEqual,
        Snowflake.Ds.DsBasicExpr.AST.Keyword.Ge => ComparisonKind.GreaterOrEqual,
        _ => null,
    };
}
