/*
 * Lines up the arguments of a cursor OPEN with the cursor's declared parameters.
 * InitializeLocalContext stores the parameter symbols and a name-to-index map over the call
 * arguments in the local context. BuildNewArgumentList walks the parameters in order, taking each
 * one's call argument or its default. BuildUsingArgumentsList wraps that list in a USING clause.
 * GetArguments is a separate path: it resolves the opened cursor and maps each parameter name to
 * an expression, taking positional and named arguments from a queue.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public static class OraCursorArgumentsUtils
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public static void InitializeLocalContext(
        Sequence<SqlArgumentBase, SqlComma> callArguments,
        OraToSnowContext ctx,
        ref OraCursorOpenLocalContext localCtx)
    {
        // BuildNewArgumentList reads the name-to-index map directly, so this branch must have run
        // first; with no parameter symbols the local context is left as it was.
        if (ctx.ParameterSymbols is not null)
        {
            localCtx.ParameterSymbols = ctx.ParameterSymbols;
            localCtx.ParameterNameToIndexDictionary =
                SymbolUtils.GetArgumentIndexes(callArguments, localCtx.ParameterSymbols);
        }
    }

    public static List<SqlArgumentBase> BuildNewArgumentList(
        Sequence<SqlArgumentBase, SqlComma> arguments,
        OraToSnowContext ctx,
        OraCursorOpenLocalContext localCtx)
    {
        var newArgumentList = new List<SqlArgumentBase>();

        foreach (var symbol in ctx.ParameterList!)
        {
            // Parameters missing from the map take their declared default. Present ones go to
            // FixNewArgumentList, which may add nothing, so the result can be shorter than the
            // parameter list.
            if (localCtx.ParameterNameToIndexDictionary.ContainsKey(symbol!.Name))
            {
                FixNewArgumentList(arguments, localCtx, newArgumentList, symbol);
            }
            else
            {
                newArgumentList.Add(Sql.Argument(symbol.DefaultValue!));
            }
        }

        return newArgumentList;
    }

    public static SqlUsing? BuildUsingArgumentsList(
        List<SqlArgumentBase> newArgumentList)
    {
        var newArgumentListNode = Sql.ArgumentList(newArgumentList);
        var usingItemList = new List<ISqlUsingItem>();
        foreach (var argument in newArgumentListNode.Arguments)
        {
            usingItemList.Add(Sql.UsingItem(argument));
        }

        SqlUsing? usingStatement = null;
        // An empty list yields null rather than an empty USING clause.
        if (usingItemList.Count > 0)
        {
            usingStatement = Sql.Using(true, usingItemList, true);
        }

        return usingStatement;
    }

    public static IDictionary<string, SqlExpr> GetArguments(this OraPlOpenStatement node,
        IAnsiSymbolResolver resolver)
    {
        var name = node.CursorName!.GetName();
        var cursor = resolver.GetSymbol<ISqlCursorDeclareSymbol>(name);

        var args = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);

        if (cursor is null)
        {
            return args;
        }

        // A missing argument list counts as no arguments, so every parameter falls back to its
        // default.
        IEnumerable<SqlArgumentBase> callArgs = node.ArgumentList.Value?.Arguments ?? Enumerable.Empty<SqlArgumentBase>();
        var arguments = new Queue<SqlArgumentBase>(callArgs);
        var parameters = cursor.Symbols.OfType<IParameterSymbol>().ToList();

        // Example: with parameters (a, b, c) and call (1, c => 3), a gets 1. Then c gets 3 and i
        // steps back, so b is retried with no argument left and takes its default. Finally c's
        // TryAdd keeps 3. Call arguments beyond the parameter count are never dequeued.
        for (var i = 0; i < parameters.Count; i++)
        {
            var parameter = parameters[i];
            arguments.TryDequeue(out var nodeValue);
            // The index and parameter are passed by ref because a named argument holds the index
            // back, so the current parameter is taken up again by the next call argument.
            AddParameterValue(args, nodeValue, parameters, ref i, ref parameter);
        }

        return args;
    }

    private static void FixNewArgumentList(
        Sequence<SqlArgumentBase, SqlComma> arguments,
        OraCursorOpenLocalContext localCtx,
        List<SqlArgumentBase> newArgumentList,
        IParameterSymbol? symbol)
    {
        var index = localCtx.ParameterNameToIndexDictionary![symbol!.Name];

        // For index -1 the parameter's default is used, or a placeholder literal when it has none.
        if (index == -1)
        {
            var value = symbol.DefaultValue is not null ? SqlEmit.Instance.Argument(symbol.DefaultValue) : SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr("DEFAULT VALUE NOT FOUND"));

            newArgumentList.Add(Sql.Argument(value!));
        }
        else if (index < arguments?.Count)
        {
            SqlArgumentBase? value = arguments[index] is SqlNamedArgument namedArgument ? Sql.Argument(namedArgument.Expr!) : arguments[index];
            newArgumentList.Add(value!);
        }
    }

    private static void AddParameterValue(
        IDictionary<string, SqlExpr?> parameters,
        SqlArgumentBase? value,
        IList<IParameterSymbol?> symbols,
        ref int parameterIndex,
        ref IParameterSymbol? parameter)
    {
        switch (value)
        {
            case null:
                // TryAdd keeps a value already set by an earlier named argument instead of
                // replacing it with the default.
                parameters.TryAdd(parameter!.Name, parameter.DefaultValue);
                break;
            case SqlArgument argument:
                parameters.Add(parameter!.Name, argument.Expr);
                break;
            case SqlNamedArgument namedValue:
                {
                    var name = namedValue.ParameterName!.GetName();

                    var named = symbols.FirstOrDefault(s => s!.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

                    // A named argument fills only the parameter it names; parameters left unfilled
                    // once the call arguments run out take their defaults.
                    if (named is not null)
                    {
                        parameters[named.Name] = namedValue.Expr;
                    }

                    // The decrement cancels the loop's increment, so this argument consumes no
                    // parameter position. A name that matches no parameter is dropped the same
                    // way.
                    parameterIndex--;
                    break;
                }
        }
    }
}
