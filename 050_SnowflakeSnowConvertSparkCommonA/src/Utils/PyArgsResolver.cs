/*
 * Flattens the argument list of a Python call AST into one array of PyArgInfo entries, each an
 * expression, an index and, for keyword arguments, a name, kept in traversal order. The public
 * lookups call Resolve(PyFuncCall), which descends through positional arguments, star and
 * double-star sequences and keyword arguments. Each overload passes down the index its entries
 * should start at. GetArgExpr and GetArgExprAndIndex then pick one entry by keyword name or by
 * array position, and the literal helpers pass the chosen expressions to PyLiteralResolver.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// This class is used mainly to resolve the args of a py function call.
/// </summary>
public static class PyArgsResolver
{
    public static PyExpr? GetArgExpr(PyFuncCall funcCall, int idx, string? nameArg = null)
    {
        PyExpr? argExpr = null;
        var args = Resolve(funcCall);

        // A matching keyword name wins over the position; if none matches, idx is tried. For f(a,
        // b, x=c), name "x" gives c, and name "y" with idx 1 gives b.
        if (nameArg is not null && args.Any(arg => arg?.Name == nameArg))
        {
            argExpr = args.FirstOrDefault(arg => arg?.Name == nameArg)?.Expr;
        }
        else if (idx >= 0 && idx < args.Length && args[idx].Name is null)
        {
            argExpr = args[idx].Expr;
        }

        return argExpr;
    }
    /// <summary>
    /// Gets the arg expression and its index in the function call.
    /// </summary>
    /// <param name="funcCall">The function call to analyze.</param>
    /// <param name="idx">The position index of the argument.</param>
    /// <param name="nameArg">Optional name of the argument.</param>
    /// <returns>A tuple containing the expression and its index, or (null, -1) if not found.</returns>
    public static (PyExpr? expr, int index) GetArgExprAndIndex(PyFuncCall funcCall, int idx, string? nameArg = null)
    {
        PyExpr? argExpr = null;
        int argIndex = -1;
        var args = Resolve(funcCall);

        // Same selection rules as GetArgExpr; the returned index is the entry's recorded Index,
        // and (null, -1) means nothing matched.
        if (nameArg is not null && args.Any(arg => arg?.Name == nameArg))
        {
            var namedArg = args.First(arg => arg?.Name == nameArg);
            argExpr = namedArg.Expr;
            argIndex = namedArg.Index;
        }
        else if (idx >= 0 && idx < args.Length && args[idx].Name is null)
        {
            argExpr = args[idx].Expr;
            argIndex = args[idx].Index;
        }

        return (argExpr, argIndex);
    }

    public static string? GetArgLiteralValue(this PyFuncCall funcCall, int idx, string? nameArg = null)
    {
        return PyLiteralResolver.Resolve(GetArgExpr(funcCall, idx, nameArg), true);
    }
    /// <summary>
    /// Returns one resolved literal per flattened entry, named ones included, in the same order; a
    /// call without arguments gives an empty array.
    /// </summary>
    public static string?[] GetArgsLiteral(PyFuncCall funcCall)
    {
        return
        [
            .. Resolve(funcCall).Select(argInfo => PyLiteralResolver.Resolve(argInfo.Expr, true))
        ];
    }

    public static PyArgInfo[] Resolve(PyFuncCall funcCall)
    {
        var result = PyArgInfo.EmptyArray;
        // A call with no Arguments value resolves to the empty array.
        if (funcCall.Arguments.HasValue)
        {
            result = Resolve(funcCall.Arguments.Value);
        }

        return result;
    }

    private static PyArgInfo[] Resolve(PyArguments arguments)
    {
        return Resolve(arguments.Args);
    }

    private static PyArgInfo[] Resolve(PyArgs args)
    {
        var result = PyArgInfo.EmptyArray;

        // Two shapes are handled: positional expressions optionally followed by a comma and
        // keyword part, or a keyword part alone; any other PyArgs gives an empty array.
        if (args is PyArgsExprs pyArgsExprs)
        {
            for (int i = 0; i < pyArgsExprs.ArgExprs.Count; i++)
            {
                var argExpr = pyArgsExprs.ArgExprs[i];
                // Positional item i is numbered i.
                result = result.Concat(Resolve(argExpr, i)).ToArray();
            }

            if (pyArgsExprs.CommaKwargs.HasValue)
            {
                // The keyword part continues numbering at the count of entries so far, so for f(a,
                // b, x=c) the keyword c gets index 2.
                result = result.Concat(Resolve(pyArgsExprs.CommaKwargs.Value, result.Length)).ToArray();
            }
        }
        else if (args is PyArgsKwargs pyArgsKwargs)
        {
            // With no positional arguments the keyword part starts numbering at 0.
            result = result.Concat(Resolve(pyArgsKwargs.Kwargs, 0)).ToArray();
        }

        return result;
    }
    private static PyArgInfo[] Resolve(PyCommaKwargs commaKwargs, int idx)
    {
        return Resolve(commaKwargs.Kwargs, idx);
    }

    /// <summary>
    /// Resolves the arguments from a PyArgExpr at a specific index position.
    /// </summary>
    /// <param name="argExpr">The argument expression to analyze.</param>
    /// <param name="idx">The position index of the argument.</param>
    /// <returns>An array of resolved argument information.</returns>
    public static PyArgInfo[] Resolve(PyArgExpr argExpr, int idx)
    {
        PyArgInfo[] result;
        // Each known case produces a single entry at idx; unknown kinds produce none.
        switch (argExpr)
        {
            case PyArgStarExpr pyArgStarExpr:
                result = Resolve(pyArgStarExpr.StarredExpr, idx);
                break;
            case PyArgAssigExpr pyArgAssigExpr:
                result = Resolve(pyArgAssigExpr.AssignmentExpr, idx);
                break;
            case PyArgExprExpr pyArgExprExpr:
                result = Resolve(pyArgExprExpr.Expr, idx);
                break;
            default:
                result = PyArgInfo.EmptyArray;
                break;
        }

        return result;
    }

    public static PyArgInfo[] Resolve(PyNamedExpr namedExpr, int idx)
    {
        PyArgInfo[] result;
        switch (namedExpr)
        {
            case PyNamedExprName pyNamedExprName:
                // For the name-binding form only the bound value expression is recorded; the bound
                // name is not kept as the entry's name.
                result = Resolve(pyNamedExprName.AssignmentExpr.Expr, idx);
                break;
            case PyNamedExprExpr pyNamedExprExpr:
                result = Resolve(pyNamedExprExpr.Expr, idx);
                break;
            default:
                result = PyArgInfo.EmptyArray;
                break;
        }

        return result;
    }

    /// <summary>
    /// Resolves the argument from a PyKwargs at a specific index position.
    /// </summary>
    /// <param name="kwargs">The kwargs to analyze.</param>
    /// <param name="idx">The position index of the kwargs.</param>
    /// <returns>An array of resolved argument information.</returns>
    public static PyArgInfo[] Resolve(PyKwargs kwargs, int idx)
    {
        PyArgInfo[] result;
        // Three shapes are handled: star items followed by double-star items, star items only, or
        // double-star items only.
        switch (kwargs)
        {
            case PyKwargsStarDoubleStar pyKwargsStarDoubleStar:
                result = Resolve(pyKwargsStarDoubleStar, idx);
                break;
            case PyKwargsStar pyKwargsStar:
                result = Resolve(pyKwargsStar.KwargsStarSeq, idx);
                break;
            case PyKwargsDoubleStar pyKwargsDoubleStar:
                result = Resolve(pyKwargsDoubleStar.KwargsDoubleStarSeq, idx);
                break;
            default:
                result = PyArgInfo.EmptyArray;
                break;
        }

        return result;
    }

    private static PyArgInfo[] Resolve(PyKwargsStarDoubleStar kwargsStarDoubleStar, int idx)
    {
        // From idx 0 with two star entries numbered 0 and 1, the double-star entries start at 2.
        var starArgs = Resolve(kwargsStarDoubleStar.KwargsStarSeq, idx);
        // Double-star numbering continues right after the last star index, so the first double-star
        // item takes the next index after the last star item.
        var doubleStarArgs = Resolve(kwargsStarDoubleStar.KwargsDoubleStarSeq, idx + starArgs.Length);
        return [.. starArgs.Concat(doubleStarArgs)];
    }

    private static PyArgInfo[] Resolve(PyKwargsStarSeq kwargsStarSeq, int idx)
    {
        // The first item is numbered idx. Since its entry carries idx, the rest follow one by one:
        // from idx 2, three items get 2, 3 and 4.
        var result = Resolve(kwargsStarSeq.KwargOrStar, idx);
        for (int i = 0; i < kwargsStarSeq.KwargOrStars.Count; i++)
        {
            var commaKwargOrStar = kwargsStarSeq.KwargOrStars[i];
            // The numbering reads result[0], so the first item must resolve to an entry before any
            // further item is handled.
            result = [.. result.Concat(Resolve(commaKwargOrStar, result[0].Index + i + 1))];
        }

        return result;
    }

    private static PyArgInfo[] Resolve(PyCommaKwargOrStar commaKwargOrStar, int idx)
    {
        return Resolve(commaKwargOrStar.KwargOrStar, idx);
    }

    public static PyArgInfo[] Resolve(PyKwargOrStar kwargOrStar, int idx)
    {
        PyArgInfo[] result;
        switch (kwargOrStar)
        {
            case PyKwargOrStarKwarg pyKwargOrStarKwarg:
                result = Resolve(pyKwargOrStarKwarg.Kwarg, idx);
                break;
            case PyKwargOrStarStar pyKwargOrStarStar:
                result = Resolve(pyKwargOrStarStar.StarredExpr, idx);
                break;
            default:
                result = PyArgInfo.EmptyArray;
                break;
        }

        return result;
    }

    private static PyArgInfo[] Resolve(PyStarredExpr starredExpr, int idx)
    {
        // Star entries carry no name, so name lookups never match them, while positional lookups
        // can return them.
        return [new PyArgInfo(starredExpr.Expr, idx)];
    }

    private static PyArgInfo[] Resolve(PyAssignmentExpr assignmentExpr, int idx)
    {
        return [new PyArgInfo(assignmentExpr.Expr, idx)];
    }

    private static PyArgInfo[] Resolve(PyKwarg kwarg, int idx)
    {
        // Only keyword arguments record a name, which is what GetArgExpr and GetArgExprAndIndex
        // match nameArg against.
        return [new PyArgInfo(kwarg.Expr, idx, kwarg.Name.Text)];
    }


    private static PyArgInfo[] Resolve(PyKwargsDoubleStarSeq kwargsDoubleStarSeq, int idx)
    {
        var result = PyArgInfo.EmptyArray;

        // Unlike the star sequence there is no separate first item; item i is numbered idx + i.
        // From idx 3, two items get 3 and 4, and an empty sequence gives an empty array.
        for (int i = 0; i < kwargsDoubleStarSeq.KwargOrDoubleStars.Count; i++)
        {
            var kwargOrDoubleStar = kwargsDoubleStarSeq.KwargOrDoubleStars[i];
            result = [.. result.Concat(Resolve(kwargOrDoubleStar, idx + i))];
        }

        return result;
    }

    /// <summary>
    /// Resolves the argument from a PyKwargOrDoubleStar at a specific index position.
    /// </summary>
    /// <param name="kwargOrDoubleStar">The kwargOrDoubleStar to analyze.</param>
    /// <param name="idx">The position index of the kwargOrDoubleStar.</param>
    /// <returns>An array of resolved argument information.</returns>
    public static PyArgInfo[] Resolve(PyKwargOrDoubleStar kwargOrDoubleStar, int idx)
    {
        PyArgInfo[] result;
        switch (kwargOrDoubleStar)
        {
            case PyKwargOrDoubleStarKwarg pyKwargOrDoubleStarKwarg:
                result = Resolve(pyKwargOrDoubleStarKwarg.Kwarg, idx);
                break;
            case PyKwargOrDoubleStarDoubleStar pyKwargOrDoubleStarDoubleStar:
                result = Resolve(pyKwargOrDoubleStarDoubleStar.DoubleStarExpr, idx);
                break;
            default:
                result = PyArgInfo.EmptyArray;
                break;
        }

        return result;
    }

    private static PyArgInfo[] Resolve(PyDoubleStarExpr doubleStarExpr, int idx)
    {
        // A double-star entry has no name either, so it is found only by position.
        return [new PyArgInfo(doubleStarExpr.Expr, idx)];
    }

    private static PyArgInfo[] Resolve(PyExpr expr, int idx)
    {
        return [new PyArgInfo(expr, idx)];
    }
}
