/*
 * Resolves calls to packaged routines where the call leaves out trailing or named parameters that
 * the package specification gives defaults. TryGetSpecContext splits the call name into a package
 * path and a member, then collects the spec's routine declarations with that member name.
 * TryMapDeclaration and TryMapArguments match the supplied arguments to one declaration's
 * parameters. CreateDeclaredArityKey then builds a lookup key at the declaration's full parameter
 * count, so the call can find the symbol registered for the complete signature.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.SymbolTable;

public static class OraPackageSpecDefaultResolution
{
    /// <summary>
    /// Succeeds only when a declaration maps the call and a scalar function is registered under the
    /// full-arity key; a missing spec, no matching declaration or a lookup miss all return false
    /// with a null result.
    /// </summary>
    public static bool TryResolveFunctionCall(
        ISqlNodeWithSignatureCall functionExpr,
        SqlSymbolKeyFactory keyFactory,
        Func<ISymbolKey, ISymbol> getSymbol,
        out IScalarFunction? scalarFunction)
    {
        scalarFunction = null;
        if (!TryGetSpecContext(functionExpr, keyFactory, getSymbol, out var package, out var member, out var declarations) ||
            !TryMapDeclaration(functionExpr, keyFactory, getSymbol, declarations!, out var parameters, out var argumentIndexes))
        {
            return false;
        }

        var declaredKey = CreateDeclaredArityKey(package!, member!, keyFactory, getSymbol, functionExpr, parameters!, argumentIndexes!);
        if (getSymbol(declaredKey) is IScalarFunction declaredFunction)
        {
            scalarFunction = declaredFunction;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs the same mapping as TryResolveFunctionCall without the symbol lookup. In the returned
    /// plan, entry i of argumentIndexes is the call argument bound to parameters[i], or -1 when
    /// that parameter falls back to its default.
    /// </summary>
    public static bool TryGetArgumentPlan(
        ISqlNodeWithSignatureCall functionExpr,
        SqlSymbolKeyFactory keyFactory,
        Func<ISymbolKey, ISymbol> getSymbol,
        out List<OraPlParameterDeclaration>? parameters,
        out List<int>? argumentIndexes)
    {
        parameters = null;
        argumentIndexes = null;
        return TryGetSpecContext(functionExpr, keyFactory, getSymbol, out _, out _, out var declarations) &&
               TryMapDeclaration(functionExpr, keyFactory, getSymbol, declarations!, out parameters, out argumentIndexes);
    }

    /// <summary>
    /// Builds the key that a call with every parameter supplied would produce. The qualified name
    /// is schema.package.member when the package has a schema, and package.member otherwise.
    /// </summary>
    private static ISymbolKey CreateDeclaredArityKey(
        OraPackageSymbol package,
        string member,
        SqlSymbolKeyFactory keyFactory,
        Func<ISymbolKey, ISymbol> getSymbol,
        ISqlNodeWithSignatureCall functionExpr,
        List<OraPlParameterDeclaration> parameters,
        List<int> argumentIndexes)
    {
        var packageName = package.PackageName;
        if (!string.IsNullOrEmpty(package.SchemaName))
        {
            packageName = package.SchemaName + "." + package.PackageName;
        }

        var arguments = functionExpr.GetParameterExpressions()?.ToList() ?? new List<IParameterExpression>();
        var types = new List<SqlType>(parameters.Count);
        for (var i = 0; i < parameters.Count; i++)
        {
            var argumentIndex = argumentIndexes[i];
            // A bound parameter takes the type of the argument actually passed, and an omitted one
            // takes its declared type. Example: for f(a NUMBER, b VARCHAR2 DEFAULT 'x') called as
            // f(1), the indexes are [0, -1], giving [type of 1, VARCHAR2].
            types.Add(argumentIndex < 0
                ? GetDeclaredType(parameters[i], keyFactory)
                : GetSuppliedType(arguments[argumentIndex], keyFactory, getSymbol));
        }

        return keyFactory.CreateKey(
            packageName + "." + member,
            types,
            Enumerable.Repeat(string.Empty, parameters.Count).ToList(),
            new List<bool>(),
            true);
    }

    /// <summary>
    /// Needs at least two name tokens, so a bare routine name never resolves here. Everything
    /// before the last token is joined with dots and looked up as the owning package, which must be
    /// a package symbol that has a spec node.
    /// </summary>
    private static bool TryGetSpecContext(
        ISqlNodeWithSignatureCall functionExpr,
        SqlSymbolKeyFactory keyFactory,
        Func<ISymbolKey, ISymbol> getSymbol,
        out OraPackageSymbol? package,
        out string? member,
        out List<OraPlRoutineElement>? declarations)
    {
        package = null;
        member = null;
        declarations = null;

        var tokens = functionExpr.GetName()?.Names?.ToList();
        if (getSymbol == null || keyFactory == null || tokens == null || tokens.Count < 2)
        {
            return false;
        }

        var packageName = string.Join('.', tokens.Take(tokens.Count - 1));
        if (getSymbol(keyFactory.CreateKey(packageName)) as OraPackageSymbol is not { } ownerPackage ||
            ownerPackage.GetSpecNode() is not { } spec)
        {
            return false;
        }

        var memberName = tokens[tokens.Count - 1];
        package = ownerPackage;
        member = memberName;
        // Only routine elements wrapped as semicolon-terminated declaration items count. Names are
        // compared with NamesMatch, so overloads that share the member name are all kept, in spec
        // order.
        declarations = spec.PackageContent
            .OfType<SqlDeclarationItemWithSemiColon>()
            .Select(item => item.Item)
            .OfType<OraPlRoutineElement>()
            .Where(declaration => declaration is IOraNodeWithSignatureDeclaration &&
                                 declaration.GetHeading()?.Name is SqlName name &&
                                 NamesMatch(keyFactory, name.GetName(), memberName))
            .ToList();
        return declarations.Count > 0;
    }

    private static bool TryMapDeclaration(
        ISqlNodeWithSignatureCall functionExpr,
        SqlSymbolKeyFactory keyFactory,
        Func<ISymbolKey, ISymbol> getSymbol,
        List<OraPlRoutineElement> declarations,
        out List<OraPlParameterDeclaration>? parameters,
        out List<int>? argumentIndexes)
    {
        parameters = null;
        argumentIndexes = null;

        // The first declaration in spec order that maps successfully wins, even if a later
        // overload would also fit.
        foreach (var declaration in declarations)
        {
            var declaredParameters = GetDeclaredParameters(declaration);
            // A declaration with no parameters is skipped, because a call can omit nothing from
            // it.
            if (declaredParameters.Count != 0 &&
                TryMapArguments(functionExpr, keyFactory, getSymbol, declaredParameters, out var indexes))
            {
                parameters = declaredParameters;
                argumentIndexes = indexes;
                return true;
            }
        }

        return false;
    }

    private static List<OraPlParameterDeclaration> GetDeclaredParameters(OraPlRoutineElement declaration)
    {
        if (declaration.GetHeading()?.ParametersList is not { HasValue: true } parameterList)
        {
            return new List<OraPlParameterDeclaration>();
        }
        return parameterList.Value.ParametersDeclarionList.OfType<OraPlParameterDeclaration>().ToList();
    }

    /// <summary>
    /// Returns false when the call supplies as many arguments as there are parameters or more, so
    /// only calls that leave out at least one parameter are handled here.
    /// </summary>
    private static bool TryMapArguments(
        ISqlNodeWithSignatureCall functionExpr,
        SqlSymbolKeyFactory keyFactory,
        Func<ISymbolKey, ISymbol> getSymbol,
        List<OraPlParameterDeclaration> parameters,
        out List<int>? argumentIndexes)
    {
        argumentIndexes = null;
        var arguments = functionExpr.GetParameterExpressions()?.ToList();
        const int Unset = -1;
        var argumentCount = arguments?.Count ?? 0;
        if (argumentCount >= parameters.Count)
        {
            return false;
        }

        var indexes = Enumerable.Repeat(Unset, parameters.Count).ToList();
        var positionalIndex = 0;
        for (var argumentIndex = 0; argumentIndex < argumentCount; argumentIndex++)
        {
            var argument = arguments![argumentIndex];
            var argumentName = argument.GetParameterName();
            // Unnamed arguments fill slots from 0 upward in order. Named ones go to the parameter
            // whose name matches, and FindIndex gives -1 when none does.
            var destination = string.IsNullOrEmpty(argumentName)
                ? positionalIndex++
                : parameters.FindIndex(parameter => NamesMatch(keyFactory, GetDeclaredName(parameter), argumentName));

            // Rejects an unknown name or a position past the end. It also rejects a slot already
            // filled, for example a positional argument landing on a parameter an earlier named
            // argument took. An argument whose type differs from the declared type is rejected
            // too.
            if (destination < 0 || destination >= indexes.Count || indexes[destination] != Unset ||
                !keyFactory.TypesComparer.Equals(GetDeclaredType(parameters[destination], keyFactory), GetSuppliedType(argument, keyFactory, getSymbol)))
            {
                return false;
            }

            indexes[destination] = argumentIndex;
        }

        // Each slot left unfilled must belong to a parameter that has a default, otherwise the
        // call does not match this declaration.
        if (parameters.Where((_, index) => indexes[index] == Unset).Any(parameter => !parameter.IsDefaultValue()))
        {
            return false;
        }

        argumentIndexes = indexes;
        return true;
    }

    private static SqlType GetDeclaredType(OraPlParameterDeclaration parameter, SqlSymbolKeyFactory keyFactory)
    {
        // A parameter type the analyzer cannot build becomes SqlType.DefaultType rather than
        // failing.
        return keyFactory.TypeAnalyzer.CreateType(parameter.GetParameterType())?.Value ?? SqlType.DefaultType;
    }

    private static SqlType GetSuppliedType(IParameterExpression argument, SqlSymbolKeyFactory keyFactory, Func<ISymbolKey, ISymbol> getSymbol)
    {
        // An argument whose expression type the solver cannot find also becomes
        // SqlType.DefaultType.
        return keyFactory.TypeSolver.GetType(argument.GetExpr(), getSymbol, null, false)?.Value ?? SqlType.DefaultType;
    }

    private static string GetDeclaredName(OraPlParameterDeclaration parameter)
    {
        return !parameter.Name.HasValue ? string.Empty : parameter.Name.Value.GetName();
    }

    private static bool NamesMatch(SqlSymbolKeyFactory keyFactory, string? left, string? right)
    {
        // Empty or null names never match. Otherwise both names go through the factory's key
        // normalization and the resulting keys are compared ordinally.
        return !string.IsNullOrEmpty(left) &&
               !string.IsNullOrEmpty(right) &&
               string.Equals(keyFactory.CreateKey(left)?.Key, keyFactory.CreateKey(right)?.Key, StringComparison.Ordinal);
    }
}
