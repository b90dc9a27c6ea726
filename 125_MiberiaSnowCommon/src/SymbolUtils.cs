/*
 * Extension helpers that ask a symbol resolver about names found in the SQL tree: whether a name
 * is a local variable or a parameter, which query symbol stands behind a derived table alias, and
 * which parameters a procedure or function declares. GetArgumentIndexes then pairs such a
 * parameter list with a call's argument sequence to record which argument position, if any, feeds
 * each parameter. Lookups that find no symbol yield false, null or an empty list.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.Common;

public static class SymbolUtils
{
    public static bool IsLocalOrParameterSymbol(this ISqlName singleNameAccess, IAnsiSymbolResolver? resolver)
    {
        // Local variables are checked first; the parameter lookup runs only when that fails.
        return IsLocalVariable(singleNameAccess, resolver) || IsParameter(singleNameAccess, resolver);
    }
    
    public static bool IsParameter(this ISqlName singleNameAccess, IAnsiSymbolResolver? resolver)
    {
        return SymbolIsOfType<IParameterSymbol>(singleNameAccess, resolver);
    }

    public static bool IsLocalVariable(ISqlName singleNameAccess, IAnsiSymbolResolver? resolver)
    {
        return SymbolIsOfType<ILocalVariableSymbol>(singleNameAccess, resolver);
    }
    
    public static ISymbolKey GetSymbolKey(string name)
    {
        return SqlSymbolKeyFactory.Instance.CreateKey(name);
    }

    public static TSymbolType? GetSymbol<TSymbolType>(this ISymbolResolverContext ctx, string name)
        where TSymbolType : class, ISymbol
    {
        return ctx.SymbolResolver.GetSymbol<TSymbolType>(name);
    }

    public static IQuerySymbol? GetCurrentQuerySymbol(this ISymbolResolverContext ctx, string derivedTableAlias)
    {
        // A null resolver leaves symbol null, so the method returns null.
        ISymbol? symbol = ctx.SymbolResolver?.GetSymbol(
            SqlSymbolKeyFactory.Instance.CreateKey(derivedTableAlias));

        // An alias symbol is not the query itself, so the query is sought in the enclosing scope:
        // close the current scope, look again, then reopen a scope keyed by the same alias so the
        // resolver is left as deep as before the call. If CloseScope returns false, the alias
        // symbol stays and the cast below yields null.
        if (symbol is AliasSymbol && ctx.SymbolResolver != null)
        {
            if (ctx.SymbolResolver.CloseScope())
            {
                symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(derivedTableAlias));
                ctx.SymbolResolver.OpenScope(SqlSymbolKeyFactory.Instance.CreateKey(derivedTableAlias));
            }
        }

        return symbol as IQuerySymbol;
    }
    
    public static List<IParameterSymbol> GetProcedureParameterSymbols(ISymbolResolverContext ctx, ISqlNamedElement node, out bool isProcedureKnown)
    {
        IProcedureSymbol? procedure = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(node);
        List<IParameterSymbol> parameters = new();
        // The out flag separates an unresolved procedure (false, empty list) from a resolved one
        // with no parameters (true, empty list).
        isProcedureKnown = false;

        if (procedure is null)
        {
            return parameters;
        }

        isProcedureKnown = true;
        return procedure.GetParameters(ctx.SymbolResolver.KeyFactory);
    }

    public static List<IParameterSymbol> GetFunctionParameterSymbols(ISymbolResolverContext ctx, ISqlNamedElement node)
    {
        // A function symbol that is not also a signature symbol is treated like an unresolved one
        // and yields an empty list.
        ISignatureSymbol? function = ctx.SymbolResolver.GetSymbol<IFunctionSymbol>(node) as ISignatureSymbol;
        List<IParameterSymbol> parameters = new();

        if (function is null)
        {
            return parameters;
        }

        return function.GetParameters(SqlSymbolKeyFactory.Instance);
    }

    public static Dictionary<string, int> GetArgumentIndexes(Sequence<SqlArgumentBase, SqlComma>? callArguments, List<IParameterSymbol> parameterSymbols)
    {
        // Keys match case-insensitively, so Add throws on names that repeat or differ only in
        // case. Each starts at -1, meaning no argument feeds it. Example: parameters (a, b, c) and
        // call f(1, c => 2) give a=0, b=-1, c=1.
        Dictionary<string, int> parameterIndexes = new(StringComparer.OrdinalIgnoreCase);

        foreach (IParameterSymbol param in parameterSymbols)
        { 
            parameterIndexes.Add(param.Name, -1);
        }
        
        SetDefaultValuesIndex(callArguments, parameterSymbols, ref parameterIndexes);
        return parameterIndexes;
    }
    
    /// <summary>
    /// True when a parameter with a default is directly followed by one without, e.g. (x = 1, y)
    /// gives true and (x, y = 1) gives false; null entries count as having no default.
    /// </summary>
    public static bool HasDefaultParametersInMiddle(List<IParameterSymbol> parameterSymbols)
    {
        if (parameterSymbols is null || parameterSymbols.Count <= 1)
        {
            return false;
        }

        for (int i = 1; i < parameterSymbols.Count; i++)
        {
            IParameterSymbol? currentParm = parameterSymbols[i - 1];

            if (currentParm?.DefaultValue is not null)
            {
                IParameterSymbol? nextParam = parameterSymbols[i];
                
                if (nextParam?.DefaultValue is null)
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    private static bool SymbolIsOfType<TSymbolType>(ISqlName singleNameAccess, IAnsiSymbolResolver? resolver)
        where TSymbolType : ISymbol
    {
        // The name is taken in simple qualified form, and a null resolver means no match.
        string identifier = singleNameAccess.GetName(NameFormat.SimpleQualified);

        if (resolver is null)
        {
            return false;
        }
        
        return resolver.GetSymbol<TSymbolType>(identifier) is not null; 
    }

    private static void SetDefaultValuesIndex(
        Sequence<SqlArgumentBase, SqlComma>? arguments,
        List<IParameterSymbol> parameterSymbols,
        ref Dictionary<string, int> parameterIndexes)
    {
        // With more arguments than parameters the positions cannot be paired, so every index stays
        // at -1.
        if (arguments?.Count > parameterSymbols.Count)
        {
            return;
        }

        // A null argument sequence makes the lifted comparison false, so the loop is skipped.
        for (int i = 0; i < arguments?.Count; i++)
        {
            var arg = arguments[i];
            // A named argument is placed by its own name; a positional one takes the parameter at
            // the same position.
            string paramName = arg is SqlNamedArgument namedArg
                ? namedArg.ParameterName.GetName(NameFormat.SimpleQualified)
                : parameterSymbols[i].Name;

            // Names that match no parameter are ignored rather than added.
            if (parameterIndexes.ContainsKey(paramName))
            {
                parameterIndexes[paramName] = i;
            }
        }
    }
}
