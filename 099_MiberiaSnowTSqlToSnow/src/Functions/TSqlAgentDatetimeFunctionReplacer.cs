/*
 * Rewrites T-SQL calls to the SQL Server Agent function msdb.dbo.AGENT_DATETIME(date, time) into a
 * Snowflake expression that builds a 'YYYY-MM-DD HH24:MI:SS' string from the two integers and
 * casts it to TIMESTAMP_NTZ(3). IsApplicable accepts a call only if it resolves to the built-in
 * function through a name written in the Agent database and both arguments are integer-like. An
 * argument is integer-like if it is a character literal that reads as an integer, or a numeric
 * constant, variable, cast or column whose type is in TruncatingNumericTypes. Column checks walk
 * the enclosing FROM clause and refuse views, CTEs, altered tables and ambiguous unqualified
 * references. NewNode then splits each integer into three two-digit groups with TRUNC and MOD.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Migrates the SQL Server Agent built-in function msdb.dbo.AGENT_DATETIME to
/// Snowflake.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public partial class TSqlAgentDatetimeFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string AgentDatabaseName = "msdb";
    private const string AgentSchemaName = "dbo";
    private const int ArgumentCount = 2;
    private const int ThreePartNameCount = 3;
    private const int TwoPartNameCount = 2;
    /// <summary>
    /// Dividing by 10000 peels off the leading group, such as the hours of an HHMMSS time value.
    /// </summary>
    private const int HighPartDivisor = 10000;
    /// <summary>
    /// Dividing the remainder by 100 separates the middle group from the last two digits.
    /// </summary>
    private const int LowPartDivisor = 100;
    private const string DateSeparator = "-";
    private const string TimeSeparator = ":";
    private const string DateTimeSeparator = " ";
    private const string DateTimeFormat = "YYYY-MM-DD HH24:MI:SS";
    /// <summary>
    /// Fractional-second precision of the TIMESTAMP_NTZ type that NewNode casts to.
    /// </summary>
    private const int DatetimePrecision = 3;

    private static readonly IdentifierNameComparer NameComparer =
        new IdentifierNameComparer(TSqlSymbolKeyFactory.Instance);
    /// <summary>
    /// Numeric types whose values are accepted as AGENT_DATETIME arguments; each is passed through
    /// TRUNC before splitting.
    /// </summary>
    private static readonly HashSet<SqlType> TruncatingNumericTypes = new()
    {
        SqlType.Tinyint,
        SqlType.Smallint,
        SqlType.Long,
        SqlType.Int8,
        SqlType.Int,
        SqlType.Integer,
        SqlType.Bigint,
        SqlType.Decimal,
        SqlType.Dec,
        SqlType.Numeric,
        SqlType.Real,
        SqlType.Double,
    };
    /// <summary>
    /// Matches optional spaces, an optional sign and an optional run of digits, so " -42 ", "+" and
    /// the empty string all match.
    /// </summary>
    private static readonly Regex IntegerTextPattern = new(
        "^ *(?<sign>[+-]?) *(?<digits>[0-9]*) *$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Accepts digits with an optional decimal point, or a leading point with digits, followed by
    /// an optional exponent whose digits may be empty.
    /// </summary>
    private static readonly Regex NumericLiteralPattern = new(
        "^(?:[0-9]+\\.?[0-9]*|\\.[0-9]+)(?:[eE][+-]?[0-9]*)?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Bare, bracketed and double-quoted spellings of the function name, returned by
    /// GetSelectionKeys.
    /// </summary>
    private static readonly object[] SelectionKeys =
    {
        "AGENT_DATETIME",
        "[AGENT_DATETIME]",
        "\"AGENT_DATETIME\""
    };

    /// <summary>
    /// Consulted by IsReadableFactor so columns from tables marked as altered are not treated as
    /// integer-like.
    /// </summary>
    private readonly ITSqlAlteredTableIndex alteredTables;

    /// <summary>
    /// Creates the delegate that applies the Agent datetime migration rule.
    /// </summary>
    /// <param name="alteredTables">The altered table index used to ignore modified tables.</param>
    [ImportingConstructor]
    public TSqlAgentDatetimeFunctionReplacer(ITSqlAlteredTableIndex alteredTables)
    {
        this.alteredTables = alteredTables;
    }

    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <inheritdoc />
    protected override object[] GetSelectionKeys()
    {
        return SelectionKeys;
    }

    /// <inheritdoc />
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only Transact sources with exactly two arguments qualify; other argument counts are left
        // unchanged.
        if (!string.Equals(context.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase) ||
            node.ArgumentList.Arguments.Count != ArgumentCount)
        {
            return false;
        }

        // Each argument must be a plain SqlArgument carrying an expression before symbol lookup is
        // attempted.
        bool positiveArguments = node.ArgumentList.Arguments
            .All(argument => argument is SqlArgument {Expr: not null});
        if (!positiveArguments || !IsAgentDatetimeBuiltIn(node, context))
        {
            return false;
        }

        // Argument types are judged on the source call, so they reflect the T-SQL expressions
        // rather than a node that may hold other expressions.
        SqlFunctionExpr source = GetSourceCall(node, context);
        return source.ArgumentList.Arguments.Count == ArgumentCount &&
               source.ArgumentList.Arguments.All(argument =>
                   IsIntegerArgument(argument, context));
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The Direct status is recorded on the original node only when the context carries one.
        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
        {
            AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance,
                FunctionMigrationStatus.Direct);
        }

        Sequence<SqlArgumentBase, SqlComma> sourceArguments =
            GetSourceCall(node, ctx).ArgumentList.Arguments;
        // Arguments are paired by position with the source call, so a character literal such as
        // '123456' becomes the integer literal 123456; any other argument keeps the node's
        // expression.
        List<SqlExpr> values = node.ArgumentList.Arguments
            .OfType<SqlArgument>()
            .Select((argument, index) => AsIntegerLiteral(sourceArguments[index]) ?? argument.Expr)
            .ToList();
        // The result reads date parts, a space, then time parts, matching DateTimeFormat.
        SqlConcatenation text = Sql.Concatenation(
            Sql.Concatenation(
                SplitParts(values[0], DateSeparator),
                Sql.LiteralExpr(DateTimeSeparator)),
            SplitParts(values[1], TimeSeparator));
        SqlFunctionExpr timestamp = Function("TO_TIMESTAMP_NTZ", text,
            Sql.LiteralExpr(DateTimeFormat));
        SqlDataTypeSize precision = Sql.DataTypeSize(Sql.LiteralPrecision(DatetimePrecision));
        return Sql.ExplicitCast(timestamp, Sql.DateTimeType(Sql.TimestampNTZ(precision)));
    }

    private static bool IsAgentDatetimeBuiltIn(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Without a resolver the call cannot be proved to be the built-in, so the rule does not
        // apply.
        IAnsiSymbolResolver? resolver = context.SymbolResolver;
        if (resolver is null)
        {
            return false;
        }

        SqlFunctionExpr source = GetSourceCall(node, context);
        ISqlName name = source.GetName();
        // The lookup is tried with the flag set to true first and falls back to false when that
        // returns no symbol.
        IFunctionSymbol? function = resolver.GetSymbol<IFunctionSymbol>(name, true)
                                     ?? resolver.GetSymbol<IFunctionSymbol>(name, false);
        if (function is not null && function.IsBuiltInElement &&
            NameComparer.Equals(function.DatabaseName, AgentDatabaseName) &&
            NameComparer.Equals(function.SchemaName, AgentSchemaName) &&
            NameComparer.Equals(function.ObjectName, "AGENT_DATETIME"))
        {
            // A resolved symbol is not enough: the written name must also place the call in the
            // Agent database.
            return IsWrittenInAgentDatabase(name.Names.ToList(),
                context.CurrentUseDatabaseName);
        }

        return false;
    }

    private static SqlFunctionExpr GetSourceCall(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Falls back to the given node when the context has no original function call.
        return context.OriginalNode is SqlFunctionExpr originalNode ? originalNode : node;
    }

    private bool IsTruncatingValue(SqlExpr value, TSqlToSnowContext context)
    {
        // Column names go to the FROM-clause check; @variables are handled below as constants.
        if (value is SqlExprName column and not TSqlAtNameExpr)
        {
            return IsTruncatingColumn(column, context);
        }

        // A null literal is rejected; a numeric literal must match NumericLiteralPattern; a
        // negation is accepted when its single inner expression is, so -(5) is checked as 5.
        bool isConstant = value switch
        {
            SqlLiteralExpr {Literal: null} => false,
            SqlLiteralExpr
            {
                Literal:
                {
                    Kind: LiteralKind.Integer or LiteralKind.Decimal,
                    Text: { } literalText
                }
            } => NumericLiteralPattern.IsMatch(literalText),
            TSqlAtNameExpr or SqlCastSpecification => true,
            SqlNegate {Expr: { } inner} =>
                CommonUtils.GetSingleInnerExpr(inner) is { } singleInner &&
                IsTruncatingValue(singleInner, context),
            _ => false
        };
        // Even a constant shape is accepted only when its resolved type is one of the truncating
        // numeric types.
        return isConstant && GetSourceType(value, context) is { } type &&
               TruncatingNumericTypes.Contains(type.Value);
    }

    private bool IsTruncatingColumn(SqlExprName column, TSqlToSnowContext context)
    {
        // A column can be judged only when it is a name inside a SELECT whose FROM clause exists.
        if (column is not ISqlName columnName ||
            context.GetParents().FirstOfType<SqlSelect>(context)?.SelectBody.FromClause is not
                { } from)
        {
            return false;
        }

        List<string> columnParts = columnName.Names.ToList();
        // For a name such as t.col the qualifier is "t"; an unqualified col has none.
        string? qualifier = columnParts.Count > 1 ? columnParts[^2] : null;
        List<IDdlSymbol?> tables = [];
        foreach (SqlFromElement element in from.Tables)
        {
            // Any FROM element that cannot be read aborts the check, so the column is not treated
            // as integer-like.
            if (!AreNamedTables(element, qualifier, context, tables))
            {
                return false;
            }
        }

        // When every element named another qualifier, no table remains to source the column.
        if (tables.Count is 0)
        {
            return false;
        }

        // Without a qualifier, a column in a nested query may also come from an outer
        // query table.
        if (qualifier is null && tables.Exists(HasUnknownColumns) && IsNestedQuery(context))
        {
            return false;
        }

        // A resolved column type decides directly; otherwise acceptance falls back to whether all
        // collected tables have unknown columns.
        if (GetSourceType(column, context) is { } type)
        {
            return TruncatingNumericTypes.Contains(type.Value);
        }

        return tables.TrueForAll(HasUnknownColumns);
    }

    private static bool HasUnknownColumns(IDdlSymbol? table)
    {
        // A table without a resolved symbol, or a built-in one, has columns whose types cannot be
        // checked.
        return table is null || table.IsBuiltInElement;
    }

    private static bool IsNestedQuery(TSqlToSnowContext context)
    {
        // The first SqlSelect among the parents encloses the column; a later SELECT, expression or
        // table factor means that query is itself nested.
        bool hasEnclosingQuery = false;
        foreach (Compound parent in context.GetParents())
        {
            if (!hasEnclosingQuery)
            {
                hasEnclosingQuery = parent is SqlSelect;
            }
            else if (parent is SqlSelect or SqlExpr or SqlTableFactor)
            {
                return true;
            }
        }

        return false;
    }

    private bool AreNamedTables(
        Compound element,
        string? qualifier,
        TSqlToSnowContext context,
        List<IDdlSymbol?> tables)
    {
        // Joins and parentheses are walked recursively; any other FROM element kind returns false.
        switch (element)
        {
            case SqlJoinedTable joined:
                return AreNamedTables(joined.TableReference, qualifier, context, tables) &&
                       AreNamedTables(joined.Join, qualifier, context, tables);
            case SqlJoinElement joinElement:
                // A join element with no second table reference has nothing further to check.
                return !joinElement.TableReference2.HasValue ||
                       AreNamedTables(joinElement.TableReference2.Value, qualifier, context,
                           tables);
            case SqlParenthesizedJoinedTable parenthesized:
                return AreNamedTables(parenthesized.Element, qualifier, context, tables);
            case SqlTableFactor factor:
                return IsReadableFactor(factor, qualifier, context, tables);
            default:
                return false;
        }
    }

    private bool IsReadableFactor(
        SqlTableFactor factor,
        string? qualifier,
        TSqlToSnowContext context,
        List<IDdlSymbol?> tables)
    {
        // The alias comes from an AS correlation name, keeping the last part of the name
        // unchanged.
        string? alias = factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value
            ?.GetName(NameFormat.LeaveLastPartUnchanged);
        // A non-table factor, such as a derived table, is acceptable only when the column's
        // qualifier clearly names something else.
        if (factor is not SqlTableOrQueryFactor named)
        {
            return IsOtherQualifier(qualifier, alias);
        }

        // Qualified and unqualified field references can denote different sources.
        // Ignore unrelated aliases, but never guess about an ambiguous column.
        if (IsOtherQualifier(qualifier, alias ?? named.TableOrQuery?.Names.LastOrDefault()))
        {
            return true;
        }

        if (IsCommonTableExpression(named, context))
        {
            return false;
        }

        IDdlSymbol? table = context.SymbolResolver.GetSymbol<IDdlSymbol>(named.TableOrQuery,
            false);
        // A resolved symbol is refused unless it is a table without altered columns that is not a
        // view; a name listed in the altered table index is refused whether or not it resolved.
        if ((table is not null &&
             (table is not ITableSymbol {HasAlteredColumns: false} || table is IViewSymbol)) ||
            alteredTables.IsAltered(table?.ObjectName ?? named.TableOrQuery?.GetName()))
        {
            return false;
        }

        // An unresolved table is added as null, which HasUnknownColumns later treats as unknown.
        tables.Add(table);
        return true;
    }

    private static bool IsOtherQualifier(string? qualifier, string? name)
    {
        // True only when a qualifier exists and the name is missing or differs, e.g. qualifier "a"
        // against alias "b".
        return qualifier is not null &&
               (name is null || !NameComparer.Equals(qualifier, name));
    }

    private static bool IsCommonTableExpression(
        SqlTableOrQueryFactor table,
        TSqlToSnowContext context)
    {
        // Every enclosing WITH clause is searched, so a CTE from an outer statement also counts.
        foreach (Compound parent in context.GetParents())
        {
            if (parent is not SqlWithCte ctes)
            {
                continue;
            }

            foreach (SqlWithElement element in ctes.CTEs)
            {
                if (element is not SqlCommonTableExpression cte)
                {
                    continue;
                }

                string? key = TSqlCommonTableExpressionNames.GetKey(cte,
                    TSqlSymbolKeyFactory.Instance);
                if (key is not null &&
                    TSqlCommonTableExpressionNames.Names(table, key,
                        TSqlSymbolKeyFactory.Instance))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// An argument is integer-like when it is a character literal that reads as an integer, or a
    /// value of a truncating numeric type (see IsTruncatingValue).
    /// </summary>
    private bool IsIntegerArgument(SqlArgumentBase argument, TSqlToSnowContext context)
    {
        // A character literal that reads as an integer is accepted before any type resolution.
        if (AsIntegerLiteral(argument) is not null)
        {
            return true;
        }

        SqlExpr? expression = FunctionArgumentUtils.GetExpression(argument);
        return expression is not null &&
               CommonUtils.GetSingleInnerExpr(expression) is { } value &&
               IsTruncatingValue(value, context);
    }

    private static SqlSymbolType? GetSourceType(SqlExpr value, TSqlToSnowContext context)
    {
        // Types are resolved through the context's symbol resolver for any symbol key the solver
        // asks for.
        return TSqlTypeSolver.Instance.GetType(value,
            key => context.SymbolResolver.GetSymbol(key), null, true);
    }

    private static SqlExpr? AsIntegerLiteral(SqlArgumentBase argument)
    {
        SqlExpr? expression = FunctionArgumentUtils.GetExpression(argument);
        string? text = GetCharacterLiteralText(
            expression is null ? null : CommonUtils.GetSingleInnerExpr(expression));
        // Returns null when the argument is not a character literal or its text does not read as
        // an integer.
        return text is not null && ReadIntegerText(text) is { } integer
            ? Sql.LiteralExpr(integer)
            : null;
    }

    private static string? GetCharacterLiteralText(SqlExpr? value)
    {
        // Both N'...' literals and plain string literals are read without their quotes.
        return value switch
        {
            SqlNLiteralExpr normal => normal.GetUnquotedLiteral(),
            SqlLiteralExpr {Literal.Kind: LiteralKind.String or LiteralKind.NLiteral} literal =>
                literal.GetUnquotedLiteral(),
            _ => null
        };
    }

    private static int? ReadIntegerText(string text)
    {
        Match match = IntegerTextPattern.Match(text);
        if (!match.Success)
        {
            return null;
        }

        string digits = match.Groups["digits"].Value;
        // A sign or spaces with no digits read as zero, so "" and " - " both give 0.
        if (digits.Length is 0)
        {
            return 0;
        }

        // Values outside the int range fail to parse and yield null, leaving the argument
        // unconverted.
        return int.TryParse(match.Groups["sign"].Value + digits, NumberStyles.AllowLeadingSign,
            CultureInfo.InvariantCulture, out int value)
            ? value
            : null;
    }

    private static bool IsWrittenInAgentDatabase(List<string> parts, string? currentDatabase)
    {
        // Two-part dbo.AGENT_DATETIME counts only while the current USE database is msdb;
        // three-part names must spell msdb.dbo; one-part and four-part names are rejected.
        return parts.Count switch
        {
            TwoPartNameCount => NameComparer.Equals(parts[0], AgentSchemaName) &&
                                NameComparer.Equals(currentDatabase, AgentDatabaseName),
            ThreePartNameCount => NameComparer.Equals(parts[0], AgentDatabaseName) &&
                                  NameComparer.Equals(parts[1], AgentSchemaName),
            _ => false
        };
    }

    private static SqlExpr SplitParts(SqlExpr value, string separator)
    {
        // For the time value 123456, high is 12, middle is TRUNC(3456 / 100) = 34 and low is 56,
        // giving "12:34:56".
        SqlFunctionExpr int64 = Function("TRUNC", value);
        SqlFunctionExpr high = Function("TRUNC",
            Sql.Div(int64, Sql.LiteralExpr(HighPartDivisor)));
        SqlFunctionExpr middle = Function("TRUNC", Sql.Div(
            Function("MOD", int64, Sql.LiteralExpr(HighPartDivisor)),
            Sql.LiteralExpr(LowPartDivisor)));
        SqlFunctionExpr low = Function("MOD", int64, Sql.LiteralExpr(LowPartDivisor));
        // TO_VARCHAR adds no zero padding, so 90507 gives "9:5:7".
        SqlExpr highText = Sql.Concatenation(
            Sql.Concatenation(AsText(high), Sql.LiteralExpr(separator)), AsText(middle));
        return Sql.Concatenation(Sql.Concatenation(highText, Sql.LiteralExpr(separator)),
            AsText(low));
    }

    private static SqlExpr AsText(SqlExpr value)
    {
        return Function("TO_VARCHAR", value);
    }

    /// <summary>
    /// Wraps each expression in an argument and builds a call with a single-part name.
    /// </summary>
    private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
    {
        List<SqlArgumentBase> values = [];
        foreach (SqlExpr argument in arguments)
        {
            values.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(values));
    }

}
