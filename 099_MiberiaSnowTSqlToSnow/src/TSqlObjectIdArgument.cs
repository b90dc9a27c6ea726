/*
 * Rewrites the argument of an OBJECT_ID call into an upper-case string literal naming the
 * converted, fully qualified object, and predicts how many dot-separated parts that literal will
 * have. Build strips single quotes, qualifies the name through a name provider taken from the
 * conversion context, and drops double quotes. TryGetEmittedPartCount runs Build itself and walks
 * the resulting expression, so the count follows whatever was emitted. GetConvertedName applies
 * the same qualification to a plain string.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlObjectIdArgument
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    /// <summary>
    /// Rebuilds an <c>OBJECT_ID</c> argument as an upper-case string literal holding the
    /// converted, fully qualified object name.
    /// </summary>
    public static SqlArgumentBase Build(SqlArgumentBase argument, TSqlToSnowContext ctx)
    {
        // A ? start token marks a placeholder argument, which is kept untouched.
        if (argument.GetStart().Text == "?")
        {
            return argument;
        }

        var objectNameExpression = FunctionArgumentUtils.GetExpression(argument);
        if (objectNameExpression is null)
        {
            return argument;
        }

        var objectName = GetObjectName(objectNameExpression);
        if (objectName.Length == 0)
        {
            // Expressions other than a literal, N-literal or single name are kept as they are,
            // only rewrapped in a new argument.
            return Sql.Argument(objectNameExpression);
        }

        // All single quotes are removed, so 'dbo.Orders' becomes dbo.Orders; text made only of
        // quotes ends up empty and is emitted as an empty literal.
        var convertedObjectName = RemoveSingleQuotes(objectName);
        if (convertedObjectName.Length == 0)
        {
            return Sql.Argument(
                Sql.LiteralExpr(
                    Sql.Literal(string.Empty)));
        }

        var fullObjectName = GetFullObjectName(convertedObjectName, ctx);
        return Sql.Argument(CreateArgumentExpression(fullObjectName));
    }

    public static string GetConvertedName(string objectName, TSqlToSnowContext ctx)
    {
        return GetFullObjectName(objectName, ctx).GetName(NameFormat.AsAlias).ToUpperInvariant().Replace("\"", string.Empty);
    }

    /// <summary>
    /// Whether <paramref name="objectId"/> is a single <c>OBJECT_ID</c> lookup whose argument is (or
    /// builds into) a compile-time string of dot-separated name parts. The check reuses
    /// <see cref="Build(SqlArgumentBase, TSqlToSnowContext)"/> so the emitted name and the counted
    /// parts can never drift apart.
    /// </summary>
    /// <param name="objectId">The <c>OBJECT_ID</c> call to inspect.</param>
    /// <param name="ctx">The conversion context.</param>
    /// <param name="parts">The number of dot-separated parts when this returns <c>true</c>.</param>
    public static bool TryGetEmittedPartCount(SqlFunctionExpr objectId, TSqlToSnowContext ctx, out int parts)
    {
        parts = 0;
        // Exactly one argument is required; with zero or several, parts stays 0 and the result is
        // false.
        if (objectId.ArgumentList.Arguments.Count != 1 ||
            FunctionArgumentUtils.GetExpression(Build(objectId.ArgumentList.Arguments[0], ctx)) is not { } emittedExpression ||
            !TryCountSeparators(emittedExpression, out var separators))
        {
            return false;
        }

        // N separators mean N + 1 parts: MYDB.DBO.ORDERS has 2 dots, so parts is 3.
        parts = separators + 1;
        return true;
    }

    /// <summary>
    /// Counts the dot separators of an emitted name expression: string concatenations add up,
    /// a string literal is counted text-wise, and <c>DB_NAME()</c>/<c>CURRENT_DATABASE()</c> report
    /// their single emitted part. Anything else is not compile-time deterministic.
    /// </summary>
    private static bool TryCountSeparators(SqlExpr expression, out int separators)
    {
        separators = 0;
        if (expression is SqlBinaryOperation {
                Left: var left,
                Right: var right
            } and (SqlPlus or SqlConcatenation))
        {
            // Both sides must be countable, otherwise the whole concatenation is not; DB_NAME() +
            // '.DBO.T' gives 0 + 2 = 2 separators.
            if (!TryCountSeparators(left, out var leftParts) ||
                !TryCountSeparators(right, out var rightParts))
            {
                return false;
            }

            separators = leftParts + rightParts;
            return true;
        }

        if (TSqlObjectNameStaticName.TryGetQuotedLiteral(expression, out var literalText))
        {
            // Empty text, or text with brackets or double quotes, is rejected, since a dot inside
            // a delimited part could not be told from a separator by counting.
            if (literalText.Length == 0 || literalText.IndexOfAny(['[', ']', '"']) >= 0)
            {
                return false;
            }

            foreach (var character in literalText)
            {
                if (character == '.')
                {
                    separators++;
                }
            }

            return true;
        }

        // A database-name call counts as one part with no separators; any other expression makes
        // the count fail.
        return expression is SqlFunctionExpr function && IsDatabaseNameFunction(function);
    }

    private static bool IsDatabaseNameFunction(SqlFunctionExpr function)
    {
        var name = FunctionArgumentUtils.GetFunctionName(function);
        return name.Equals("DB_NAME", System.StringComparison.OrdinalIgnoreCase) ||
               name.Equals("CURRENT_DATABASE", System.StringComparison.OrdinalIgnoreCase);
    }

    private static string GetObjectName(SqlExpr expression)
    {
        return expression switch
        {
            SqlLiteralExpr literal => literal.Literal.Text,
            SqlNLiteralExpr literal => literal.GetLiteral(LiteralFormat.Raw),
            SqlSingleNameExpr single => single.Name.Text,
            _ => string.Empty,
        };
    }

    private static string RemoveSingleQuotes(string objectName)
    {
        return objectName.Replace("'", string.Empty);
    }

    private static TSqlNameProvider CreateNameProvider(TSqlToSnowContext ctx, ISqlName lookupName)
    {
        // Database and schema are derived from the lookup name itself and passed to the provider
        // together with the context's existing-qualification setting.
        TSqlNameProvider.GetProcessedNameResultForTables(
            ctx,
            lookupName,
            out var schemaName,
            out var databaseName);
        return TSqlNameProvider.ForContext(
            ctx,
            databaseName,
            schemaName,
            ctx.UseExistingNameQualification);
    }

    private static SqlName GetFullObjectName(string objectName, TSqlToSnowContext ctx)
    {
        // A name with a leading or trailing dot is kept as a bare simple name and is not
        // qualified.
        if (objectName.StartsWith('.') || objectName.EndsWith('.'))
        {
            return Sql.SimpleName(objectName);
        }

        var name = CommonUtils.EmitSqlName(objectName);
        // A left part ending in a dot marks the db..object form. The trailing dot is cut off and
        // the name is rebuilt as a double-dot identifier, with the object name first and the
        // database second, before qualification.
        if (name is SqlDotName { Left: var left, Right: var right } && left.GetName(NameFormat.AsAlias).EndsWith('.'))
        {
            var fullTName = Sql.SimpleName(right.GetName(NameFormat.AsAlias));
            var fullDatabase = Sql.SimpleName(left.GetName(NameFormat.AsAlias)[..^1]);
            var doubleDotName = TSql.DoubleDotIdentifier(fullTName, fullDatabase);
            return CreateNameProvider(ctx, doubleDotName).GetNewName(doubleDotName, false);
        }
        return CreateNameProvider(ctx, name).GetNewName(name, false);
    }

    private static SqlExpr CreateArgumentExpression(SqlName fullObjectName)
    {
        // Upper-casing and removing double quotes makes a delimited name such as "MyDb"."dbo"."T"
        // read MYDB.DBO.T.
        return Sql.LiteralExpr(Sql.Literal(fullObjectName.GetName(NameFormat.AsAlias).ToUpperInvariant().Replace("\"", string.Empty)));
    }
}
