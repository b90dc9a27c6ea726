/*
 * Performs string-level analysis of Scala type and member names with square-bracket type
 * arguments. Bracket and parenthesis nesting is tracked by counters rather than by a parser, so
 * only the top-level type-argument list is found, split or removed. Most helpers treat a top-level
 * '.' as the start of a new segment, so generics count only after the last dot. GetTypeParameters
 * relies on LastIndexOfTopLevelGenerics to find the list and on TryConsumeCompleteTypeAndSeparator
 * to take one argument per call.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public static class GenericsHelper
{
    /// <summary>
    /// Replaces only whole-word matches. With "T", "Map[T, TT]" and "Int", the result is "Map[Int,
    /// TT]".
    /// </summary>
    static public string ReplaceGenericName(string genericSingleName, string fullConcreteName, string concreteName)
    {
        var replacingRegex = $"\\b{genericSingleName}\\b";
        return Regex.Replace(fullConcreteName, replacingRegex, concreteName);
    }

    /// <summary>
    /// Scans from the left with a depth counter. Each depth-0 '[' records a start, and a depth-0
    /// '.' clears it. For "a.List[Map[K,V]]" it returns "[Map[K,V]]" with startIndex 6. For
    /// "Foo[T].bar" it returns the whole name with startIndex -1.
    /// </summary>
    static public string GetGenericPartName(string name, out int startIndex)
    {
        startIndex = -1;
        var mainBracketIdx = -1;
        var nestedCounter = 0;
        for (int i = 0; i < name.Length; i++)
        {
            switch (name[i])
            {
                case '[' when nestedCounter == 0:
                    mainBracketIdx = i;
                    nestedCounter++;
                    break;
                case '[':
                    nestedCounter++;
                    break;
                case '.' when nestedCounter == 0:
                    mainBracketIdx = -1;
                    break;
                case ']':
                    nestedCounter--;
                    break;
            }
        }

        startIndex = mainBracketIdx;
        return mainBracketIdx >= 0
            ? name[startIndex..]
            : name;
    }

    /// <summary>
    /// Scans from the right, so the parameter list is passed first. ')' and ']' raise the counter,
    /// and '(' and non-matching '[' lower it. For "foo[T](x)" the '[' is seen at counter 1, giving
    /// "[T](x)" with startIndex 3. The dot check ignores depth: the first dot from the right only
    /// sets the flag, and a second one returns the whole name.
    /// </summary>
    public static string GetGenericPartNameIncludingMember(string name, out int startIndex)
    {
        startIndex = -1;
        var nestedCounter = 0;
        var withinMemberAccess = false;
        for (int i = name.Length - 1; i >= 0; i--)
        {
            switch (name[i])
            {
                case ')':
                    nestedCounter++;
                    break;
                case '(':
                    nestedCounter--;
                    break;
                case '[' when nestedCounter == 1:
                    startIndex = i;
                    return name[startIndex..];
                case '[':
                    nestedCounter--;
                    startIndex = -1;
                    break;
                case '.' when withinMemberAccess:
                    startIndex = -1;
                    return name;
                case '.':
                    withinMemberAccess = true;
                    break;
                case ']':
                    nestedCounter++;
                    break;
            }
        }

        return startIndex >= 0
            ? name[startIndex..]
            : name;
    }

    /// <summary>
    /// The iterator is lazy and yields each top-level argument after skipping the '[' itself. For
    /// "Map[String, List[Int]]" it yields "String" and then "List[Int]". A name with no top-level
    /// brackets yields nothing.
    /// </summary>
    static public IEnumerable<string> GetTypeParameters(string typeName)
    {
        var idx = LastIndexOfTopLevelGenerics(typeName);
        if (idx >= 0)
        {
            idx++;
            bool shouldContinue = false;
            do
            {
                if (!TryConsumeCompleteTypeAndSeparator(idx: ref idx, typeName: typeName,
                        shouldContinue: out shouldContinue,
                        firstTypeParam: out string result))
                {
                    break;
                }

                yield return result;
            } while (shouldContinue);
        }
    }

    private static bool TryConsumeCompleteTypeAndSeparator(ref int idx, string typeName, out bool shouldContinue,
        out string firstTypeParam)
    {
        firstTypeParam = null;
        shouldContinue = false;
        StringBuilder typeBuilder = null;
        var level = 0;
        while (idx < typeName.Length)
        {
            if (typeBuilder == null)
            {
                typeBuilder = new StringBuilder();
            }

            switch (typeName[idx])
            {
                case '(' or '[':
                    level++;
                    typeBuilder.Append(typeName[idx]);
                    idx++;
                    break;
                case ')':
                    level--;
                    typeBuilder.Append(typeName[idx]);
                    idx++;
                    break;
                // A ']' followed by '(' is kept and lowers the level even at depth 0. This keeps a
                // construct such as "[T](x)" intact inside a single argument.
                case ']' when FunctionArgsFollow(idx, typeName):
                    typeBuilder.Append(typeName[idx]);
                    level--;
                    idx++;
                    break;
                case ']' when level > 0:
                    typeBuilder.Append(typeName[idx]);
                    level--;
                    idx++;
                    break;
                // A ']' at depth 0 is the closing bracket of the outer list, so it is consumed but
                // not copied.
                case ']':
                    idx++;
                    break;
                case '\t' or '\n' or '\r' or ' ':
                    idx++;
                    break;
                case ',' when level == 0:
                    firstTypeParam = typeBuilder.ToString();
                    shouldContinue = true;
                    idx++;
                    return true;
                case ',':
                    typeBuilder.Append(typeName[idx]);
                    idx++;
                    break;
                default:
                    typeBuilder.Append(typeName[idx]);
                    idx++;
                    break;
            }
        }

        if (typeBuilder?.Length > 0)
        {
            firstTypeParam = typeBuilder.ToString();
            return true;
        }

        return false;
    }

    static private bool FunctionArgsFollow(int idx, string typeName)
        => idx + 1 < typeName.Length && typeName[idx + 1] == '(';

    /// <summary>
    /// Returns the index of the last depth-0 '[' that comes after any depth-0 '.', or -1 when there
    /// is none.
    /// </summary>
    private static int LastIndexOfTopLevelGenerics(string str)
    {
        var idx = -1;
        int level = 0;
        for (int i = 0; i < str.Length; i++)
        {
            switch (str[i])
            {
                case '[':
                    if (level == 0)
                    {
                        idx = i;
                    }

                    level++;
                    break;
                case ']':
                    level--;
                    break;
                case '.':
                {
                    if (level == 0)
                    {
                        idx = -1;
                    }

                    break;
                }
            }
        }

        return idx;
    }

    /// <summary>
    /// Strips the top-level argument list, so "scala.List[Int]" becomes "scala.List". Null or empty
    /// input gives "".
    /// </summary>
    static public string GetGenericName(string typeName)
    {
        if (string.IsNullOrEmpty(typeName))
        {
            return string.Empty;
        }

        var idx = LastIndexOfTopLevelGenerics(typeName);
        return idx >= 0
            ? typeName[..idx]
            : typeName;
    }

    /// <summary>
    /// Because T is a class, != compares references, not Equals. other is enumerated twice, once by
    /// Count() and once by the loop.
    /// </summary>
    static public bool EqualsPositions<T>(this IList<T> list, IEnumerable<T> other) where T : class
    {
        if (list.Count != other.Count())
        {
            return false;
        }

        var i = 0;
        foreach (var item in other)
        {
            if (item != list[i])
            {
                return false;
            }

            i++;
        }

        return true;
    }

    static public bool IsGeneric(ISclSymbol symbol)
    {
        if (symbol is ISclFunctionSymbol)
        {
            // A function is generic only when '[' comes before '('. "map[B](f)" is generic;
            // "apply(xs: Seq[Int])" is not, and neither is a name without '(' (IndexOf gives -1).
            var typeParameterDeclarationIndex = symbol.Name.IndexOf("[");
            var parameterListDeclarationIndex = symbol.Name.IndexOf("(");

            return typeParameterDeclarationIndex >= 0 && typeParameterDeclarationIndex < parameterListDeclarationIndex;
        }

        return IsGeneric(symbol?.FullName);
    }

    /// <summary>
    /// "List[Int]" counts as generic, while "List[Int].head" does not, because the name must end
    /// with ']'.
    /// </summary>
    static public bool IsGeneric(string typeName)
        => !string.IsNullOrEmpty(typeName) &&
           typeName.Contains("[") && typeName.EndsWith("]");
}
