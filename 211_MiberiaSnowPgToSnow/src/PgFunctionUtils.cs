/*
 * Static helpers used by the Pg-to-Snow rewriters. Some are tests: whether a routine parameter is
 * InOut or Out, and whether a routine declares LANGUAGE SQL. Another looks up a created function's
 * parameter symbols through the symbol resolver, and another maps an interval name to a divisor.
 * The CreateNewFunction overloads build function-call nodes through one shared SqlEmit instance.
 * CreateNewFunctionWithCompositeArgument first wraps its two arguments as a single "argument FROM
 * expr" composite argument, then builds the call from that.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

public static class PgFunctionUtils
{
    /// <summary>
    /// Every builder in this class emits nodes through this one instance.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static bool IsInOutOrOut(this SqlParameterDeclarationValue item)
    {
        // A parameter with no mode, where GetMode returns null, fails the pattern and yields
        // false.
        return item.GetMode()?.Mode is
            ParameterModeKind.InOut or
            ParameterModeKind.Out;
    }

    public static bool IsLanguageSql(
        IList<ISqlRoutineCharacteristic> specs,
        IList<ISqlRoutineCharacteristic> footerSpecs
        )
    {
        // Matches only a LANGUAGE clause whose name is the SQL keyword; any other language name
        // yields false.
        bool predicate(ISqlRoutineCharacteristic spec) => spec is SqlLanguageClause
        {
            LanguageName: SqlSpecificLanguage
            {
                Language: SqlLanguageNameKeyword
                {
                    Kind: (Keyword)LanguageName.SQL
                }
            }
        };

        // The clause may appear before or after the body, so a match in either list is enough.
        return specs.Any(predicate)
            || footerSpecs.Any(predicate);
    }

    public static IEnumerable<IParameterSymbol> GetFunctionParameterSymbols(
        SqlCreateFunction node,
        IAnsiSymbolResolver symbolResolver)
    {
        var specs = node
            .ParameterList.Value
            .ParametersDeclarionList;
        var calledSymbol = symbolResolver.GetSymbol<PgScalarFunctionSymbol>(node);
        return GetParameterList(specs, calledSymbol);
    }

    private static IEnumerable<IParameterSymbol> GetParameterList(
        Sequence<SqlParameterDeclaration, SqlComma> parameters,
        PgScalarFunctionSymbol? calledSymbol)
    {
        // When the resolver finds no function symbol, an empty sequence is returned instead of an
        // error.
        if (calledSymbol == null)
        {
            return [];
        }

        // Unnamed parameters are skipped, and each named one is looked up by its simple qualified
        // name. The query is deferred, so the lookups and the cast run only when the caller
        // enumerates the result.
        var paramList = parameters
            .Where(p => p.Name.HasValue)
            .Select((parameter, index) => calledSymbol.GetSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(parameter.Name.Value.GetName(NameFormat.SimpleQualified)))
            )
            .Cast<IParameterSymbol>();
        return paramList;
    }

    public static int ConvertStringChronologicalIntervalToNumber(string interval)
    {
        // Only the first letter is tested, ignoring case: "MILLENNIUM" gives 1000, "CENTURY" 100
        // and "DECADE" 10, and any other start gives 0.
        if (interval.StartsWith("M", StringComparison.OrdinalIgnoreCase))
        {
            return 1000;
        }
        else if (interval.StartsWith("C", StringComparison.OrdinalIgnoreCase))
        {
            return 100;
        }
        else if (interval.StartsWith("D", StringComparison.OrdinalIgnoreCase))
        {
            return 10;
        }
        else
        {
            return 0;
        }
    }

    public static SqlFunctionExpr CreateNewFunction(string functionName, string text, SqlArgumentBase timestamp)
    {
        // The text becomes a bare identifier as the first argument, so ("DATE_PART", "YEAR", ts)
        // builds DATE_PART(YEAR, ts).
        var argument = Sql.Argument(
            Sql.SingleNameExpr(Sql.Ident(text)));
        var arguments = Sql.ArgumentList(
                new List<SqlArgumentBase>()
                {
                    argument,

                    timestamp
                });

        return Sql.FunctionExpr(name: Sql.SingleNameExpr(Sql.Ident(functionName)), arguments);
    }

    /// <summary>
    /// Returns a <see cref="SqlFunctionExpr"/> using the provided argument list.
    /// </summary>
    public static SqlFunctionExpr CreateNewFunction(string functionName, SqlArgumentList arguments)
    {
        return Sql.FunctionExpr(
            name: Sql.SingleNameExpr(Sql.Ident(functionName)),
            argumentList: arguments);
    }

    /// <summary>
    /// Returns a <see cref="SqlFunctionExpr"/> using the provided arguments.
    /// </summary>
    /// <param name="functionName">The name of the function.</param>
    /// <param name="arguments">The arguments of the function.</param>
    public static SqlFunctionExpr CreateNewFunction(string functionName, params SqlArgumentBase[] arguments)
    {
        // Arguments keep the order they were given; calling with none builds a call with an empty
        // argument list.
        var args = Sql.ArgumentList(arguments.ToList());
        return Sql.FunctionExpr(name: Sql.SingleNameExpr(Sql.Ident(functionName)), argumentList: args);
    }

    /// <summary>
    /// Returns a <see cref="SqlFunctionExpr"/> using the provided <c>"argument FROM expr"</c>.
    /// </summary>
    public static SqlFunctionExpr CreateNewFunctionWithCompositeArgument(string functionName, SqlArgumentBase argument, SqlArgumentBase expr)
    {
        // The resulting call has exactly one argument, the composite "argument FROM expr".
        var args = CreateCompositeArgument(argument, expr);

        return CreateNewFunction(functionName, args);
    }

    private static SqlArgumentList CreateCompositeArgument(SqlArgumentBase argument, SqlExpr expr)
    {
        var postArgs = new List<ISqlPostArgument>
        {
            Sql.FromExprPostArgument(expr)
        };
        // The FROM post-argument carrying expr is the only post-argument attached.
        var compositeArgument = Sql.CompositeArgument(argument: argument, postArguments: postArgs.ToSeq());

        var args = Sql.ArgumentList(
            new List<SqlArgumentBase>
            {
                compositeArgument
            });
        return args;
    }
}
