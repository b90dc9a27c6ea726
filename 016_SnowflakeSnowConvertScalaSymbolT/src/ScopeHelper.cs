/*
 * Finds symbols and the scopes that hold them, rewrites generic names with concrete type names,
 * and splits dotted names. A qualified key is tried first: its parent key is resolved and that
 * parent is searched with the pruned key. After that, the lookup falls back to the scope's own
 * symbols, and the resolver overload repeats this across its scope stack. The name-rewriting
 * methods all funnel into ReplaceTypeParametersWithArguments.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using System.Text;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.IO;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public static class ScopeHelper
{
    /// <summary>
    /// A null name gives null without building a key. Otherwise the name becomes a key through
    /// SclSymbolKeyFactory.
    /// </summary>
    public static ISymbol? GetSymbol(this IScope scope, string? name)
    {
        if (name is null)
        {
            return null;
        }

        var propKey = SclSymbolKeyFactory.CreateKey(name);
        var symbol = scope.GetSymbol(propKey);
        return symbol;
    }

    /// <summary>
    /// Returns the first scope found by three checks in order. A qualified key is resolved through
    /// its parent first. Then this scope is returned if one of its named symbols, or any of its
    /// symbols, has the key. A qualified key whose parent is not found still gets both local checks
    /// with the full key, and a null key gives null.
    /// </summary>
    public static IScope? GetSymbolScope(
            this IScope scope,
            ISymbolKey? symbolKey,
            ExceptionHandler? exceptionHandler = null,
            CancellationToken cancellationToken = default)
    {
        IScope? result = null;
        if (symbolKey != null)
        {
            result = TryGetAsQualifiedSymbolScope(scope, symbolKey, result, exceptionHandler, cancellationToken);

            result = result ??
                TryGetAsNamedContextScope(scope, symbolKey, result) ??
                TryGetAsLocalSymbolScope(scope, symbolKey, result);
        }

        return result;
    }

    /// <summary>
    /// With exactly concreteNameCount entries and a non-empty name, the generic part is rewritten
    /// and appended to the text before its position, and a negative position keeps the name.
    /// Otherwise a bracket list of the keys is built, padded with the first key up to the count,
    /// and its literal text in the name is replaced. For example, keys A and B with a count of 3
    /// give "[A,B,A]". That branch calls First, so it throws on an empty dictionary.
    /// </summary>
    public static string? ReplaceGenericName(string? name, IDictionary<string, ISclTypeSymbol> concreteInfo, int concreteNameCount)
    {
        var genericName = string.Empty;

        if (concreteInfo.Keys.Count == concreteNameCount && !string.IsNullOrEmpty(name))
        {
            genericName = GenericsHelper.GetGenericPartName(name!, out var pos);
            var fullConcreteName = ReplaceTypeParametersWithArguments(concreteInfo, genericName);
            var newName = pos >= 0 ? name?[..pos] + fullConcreteName : name;
            return newName;
        }
        else
        {
            var keys = concreteInfo.Keys.ToList();
            var firstKey = keys.First();

            while (keys.Count < concreteNameCount)
            {
                keys.Add(firstKey);
            }

            genericName = "[" + string.Join(",", keys) + "]";
            var fullConcreteName = ReplaceTypeParametersWithArguments(concreteInfo, genericName);
            var newName = name?.Replace(genericName, fullConcreteName);
            return newName;
        }
    }


    public static string? ReplaceGenericNameForAll(
          string? name,
         IDictionary<string, ISclTypeSymbol> concreteInfo)
    {
        string? newName = name;

        // Null or empty names come back unchanged. Any other name is rewritten as a whole string.
        if (!string.IsNullOrEmpty(name))
        {
            return ReplaceTypeParametersWithArguments(concreteInfo, newName);
        }

        return newName;
    }

    public static string? ReplaceGenericNameForFullMemberName(string? fullMemberName, IDictionary<string, ISclTypeSymbol> concreteInfo)
    {
        var genericName =
            GenericsHelper.GetGenericPartNameIncludingMember(fullMemberName, out var pos);
        var fullConcreteName = ReplaceTypeParametersWithArguments(concreteInfo, genericName);
        var newName = pos >= 0 ? fullMemberName?[..pos] + fullConcreteName : fullMemberName;
        return newName;
    }

    /// <summary>
    /// The qualifier is the full name cut at the last occurrence of oldName, with its generics
    /// rewritten. The function part is the text before the first '(' plus the parameter type full
    /// names. For "p.C[T].f(T)", oldName "f(T)" and one parameter whose FullName is Int, this gives
    /// "p.C[T]." (then rewritten) and "f(Int)". oldName must contain '(' and occur in any non-empty
    /// full name, since a -1 index makes Remove throw.
    /// </summary>
    public static string ReplaceGenericFunctionName(string? oldName, string? oldFullQualifiedName, IEnumerable<ISclSymbol> paramTypes, IDictionary<string, ISclTypeSymbol> concreteInfo, int concreteNameCount)
    {
        var affectedOnResult = ReplaceGenericNameForFullMemberName(
            string.IsNullOrEmpty(oldFullQualifiedName) ? string.Empty : oldFullQualifiedName.Remove(oldFullQualifiedName.LastIndexOf(oldName)),
            concreteInfo);

        var paramsTypesQualifiedName = string
            .Join(",", paramTypes
                            .OfType<ISclTypeSymbol>()
                            .Select(x => x.FullName?.Trim() ?? string.Empty));

        var functionName = oldName.Remove(oldName.IndexOf("(", StringComparison.Ordinal)) + "(" + paramsTypesQualifiedName + ")";
        var newName = affectedOnResult + functionName;
        return newName;
    }


    /// <summary>
    /// Drops the last part, so "a.b.f(x.y)" gives "a.b" and a single part gives an empty string.
    /// </summary>
    public static string GetScopeFullName(string fullName)
    {
        var fullNameParts = GetNameParts(fullName).ToArray();
        var takingLength = fullNameParts.Length - 1; //We remove the last element
        var nameParts = fullNameParts.Take(takingLength);
        return string.Join(".", nameParts);
    }


    /// <summary>
    /// Splits on dots only when both the parenthesis depth and the square-bracket depth are zero.
    /// "pkg.Map[k.V].get(a.b)" yields "pkg", "Map[k.V]" and "get(a.b)". An empty string yields one
    /// empty part, and a surplus closing bracket leaves its depth negative, so later dots no longer
    /// split.
    /// </summary>
    public static IList<string> GetNameParts(this string fullname)
    {
        var result = new List<string>();

        var sb = new StringBuilder();
        var nestingLevelPar = 0; // Para Fucntions with parameters
        var nestingLevelCor = 0; // Para Fucntions with generic arguments
        foreach (var ch in fullname)
        {
            if (ch == '(')
            {
                nestingLevelPar++;
                sb.Append(ch);
            }
            else if (ch == ')')
            {
                nestingLevelPar--;
                sb.Append(ch);
            }
            else if (ch == '[')
            {
                nestingLevelCor++;
                sb.Append(ch);
            }
            else if (ch == ']')
            {
                nestingLevelCor--;
                sb.Append(ch);
            }
            else if (ch == '.' && nestingLevelCor == 0 && nestingLevelPar == 0)
            {
                result.Add(sb.ToString());
                sb.Clear();
            }
            else
            {
                sb.Append(ch);
            }
        }

        result.Add(sb.ToString());

        return result;
    }

    /// <summary>
    /// Under the root folder, the leading path segments are skipped, one more than the number of
    /// separators in the root. For example, a root with two separators drops the first three
    /// segments. Outside the root, every segment is kept, and the remaining segments are joined
    /// with underscores.
    /// </summary>
    public static string GetNotebookScopeName(string filePath, string rootFolderPath)
    {
        filePath = PathsHelper.NormalizePath(filePath);
        rootFolderPath = PathsHelper.NormalizeFolderPath(rootFolderPath);

        //We always remove the extension
        string fileWithNotExtension = Path.ChangeExtension(filePath, null);
        int posWithStart = 0;

        if (fileWithNotExtension.StartsWith(rootFolderPath))
        {
            posWithStart = rootFolderPath.Count(c => c == Path.DirectorySeparatorChar) + 1;
        }
        else
        {
            //The volume separator must be replaced as the Anonymous namespace is not willing to accept that character and it is not letting us create our Symbol
            fileWithNotExtension = fileWithNotExtension.Replace(Path.VolumeSeparatorChar.ToString(), string.Empty);
        }

        return string.Join("_", fileWithNotExtension.Split(Path.DirectorySeparatorChar).Skip(posWithStart));
    }

    /// <summary>
    /// Gets the current scope
    /// </summary>
    /// <param name="scope">The symbol resolver</param>
    /// <returns>The current scope being handled by the symbol resolver</returns>
    public static IScope? GetCurrentScope(this ISclSymbolResolver scope)
    {
        return scope.ScopeStack?.Peek().Item1;
    }

    /// <summary>
    /// A qualified key is first resolved through the resolver. If that fails, each stacked scope is
    /// searched in the stack's enumeration order, and the first hit wins.
    /// </summary>
    public static IScope? GetSymbolScope(
        this ISclSymbolResolver resolver,
        ISymbolKey? symbolKey,
        ExceptionHandler? exceptionHandler = null,
        CancellationToken cancellationToken = default)
    {
        IScope? result = null;
        if (symbolKey is IQualifiedSymbolKey qualifiedSymbolKey)
        {
            result = resolver.GetSymbolScope(qualifiedSymbolKey, exceptionHandler, cancellationToken);
            if (result is not null)
            {
                return result;
            }
        }

        foreach (var queuedScope in resolver.ScopeStack)
        {
            result = queuedScope.Item1.GetSymbolScope(symbolKey, exceptionHandler, cancellationToken);
            if (result is not null)
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// When the parent key resolves to a scope, that scope is searched with the parent pruned from
    /// the key. The IScope overload handles any further qualification the same way.
    /// </summary>
    private static IScope? GetSymbolScope(
        this ISclSymbolResolver resolver,
        IQualifiedSymbolKey symbolKey,
        ExceptionHandler? exceptionHandler,
        CancellationToken cancellationToken)
    {
        IScope? result = null;
        if (resolver.GetSymbol(symbolKey.ParentKey, exceptionHandler, cancellationToken) is IScope parentScope)
        {
            result = parentScope.GetSymbolScope(symbolKey.PruneParent());
        }

        return result;
    }

    private static IScope? GetSymbolScopeQ(this IScope scope,
        IQualifiedSymbolKey symbolKey,
        ExceptionHandler? exceptionHandler,
        CancellationToken cancellationToken)
    {
        IScope? result = null;
        if (scope.GetSymbol(symbolKey.ParentKey, exceptionHandler, cancellationToken) is IScope parentScope)
        {
            result = parentScope.GetSymbolScope(symbolKey.PruneParent());
        }

        return result;
    }

    /// <summary>
    /// Returns the passed result when no key matches, which is null when reached from
    /// GetSymbolScope.
    /// </summary>
    private static IScope TryGetAsLocalSymbolScope(this IScope scope, ISymbolKey symbolKey, IScope? result)
    {
        if (scope.Symbols.Any(x => x.Key.Equals(symbolKey)))
        {
            return scope;
        }

        return result;
    }

    private static IScope? TryGetAsNamedContextScope(this IScope scope, ISymbolKey symbolKey, IScope? result)
    {
        if (scope.NamedSymbols().FirstOrDefault(x => x.Key.Equals(symbolKey)) is not null)
        {
            return scope;
        }

        return result;
    }

    private static IScope? TryGetAsQualifiedSymbolScope(this IScope scope, ISymbolKey symbolKey, IScope? result, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
    {
        if (symbolKey is IQualifiedSymbolKey qualifiedSymbolKey)
        {
            result = scope.GetSymbolScopeQ(qualifiedSymbolKey, exceptionHandler, cancellationToken);
        }

        return result;
    }

    /// <summary>
    /// Each key's replacement works on the previous step's output, in dictionary order. An empty
    /// dictionary returns the input unchanged.
    /// </summary>
    private static string ReplaceTypeParametersWithArguments(IDictionary<string, ISclTypeSymbol> concreteInfo, string genericName)
    {
        string fullConcreteName = genericName;
        foreach (var typeParam in concreteInfo.Keys)
        {
            fullConcreteName = GenericsHelper.ReplaceGenericName(typeParam, fullConcreteName, concreteInfo[typeParam].FullName);
        }
        return fullConcreteName;
    }
}
