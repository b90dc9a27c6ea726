namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Helpful utilities for working with generic types names
/// </summary>
public static class GenericsHelper
{
    // Delimiters for generic names
    private const string LeftBracket = "[";
    private const string RightBracket = "]";

    /// <summary>
    /// Formats a type name containing a base type name with concrete generic types
    /// </summary>
    public static string BuildGenericName(string baseTypeName, IEnumerable<string> concreteTypeNames)
    {
        // Example: "Dict" with ["str", "int"] gives "Dict[str,int]", with no space after the
        // comma.
        return baseTypeName + LeftBracket + string.Join(",", concreteTypeNames) + RightBracket;
    }

    /// <summary>
    /// For a generic type, returns the name without the generic (void) part 
    /// </summary>
    public static string GetNamePart(string typeName)
    {
        if (string.IsNullOrEmpty(typeName))
        {
            return string.Empty;
        }

        if (IsGeneric(typeName))
        {
            // Cuts at the first "[", so "List[Dict[str,int]]" gives "List".
            return typeName.Remove(typeName.IndexOf(LeftBracket));
        }

        return typeName;
    }

    /// <summary>
    /// For a generic type, returns the generic part (void) of the name 
    /// </summary>
    public static string GetGenericPartName(string typeName)
    {
        if (IsGeneric(typeName))
        {
            // The result keeps both outer brackets, for example "[Dict[str,int]]".
            return typeName.Substring(typeName.IndexOf(LeftBracket));
        }

        return string.Empty;
    }

    /// <summary>
    /// Parses a type name and returns the string names of the type parameters used in an open generic type
    /// or the actual Concrete types when instantiating it.
    /// </summary>
    public static IEnumerable<string> GetTypeParameters(string typeName)
    {
        string generic = GetGenericPartName(typeName);
        if (!string.IsNullOrEmpty(generic))
        {
            // Strips the outer brackets before splitting; the part is at least "[]" because
            // IsGeneric requires both brackets.
            return GetParameters(generic.Substring(1, generic.Length - 2));
        }

        return new string[0];
    }

    /// <summary>
    /// Splits on top-level commas only, so "Dict[str,int],T" gives "Dict[str,int]" and "T".
    /// </summary>
    private static IEnumerable<string> GetParameters(string parameters)
    {
        var brackets = 0;
        var withEscapedComma = string.Empty;
        foreach (var c in parameters)
        {
            switch (c)
            {
                case '[':
                    brackets++;
                    withEscapedComma += c;
                    break;
                case ']':
                    brackets--;
                    withEscapedComma += c;
                    break;
                // Nested commas are kept; top-level commas become "|" as the split marker, so a
                // "|" already in a name also splits it.
                case ',' when brackets == 0:
                    withEscapedComma += '|';
                    break;
                default:
                    withEscapedComma += c;
                    break;
            }
        }

        // An empty parameter list such as "[]" gives one empty string, not an empty sequence.
        return withEscapedComma.Split('|');
    }

    /// <summary>
    /// Compares by reference identity at each position, not by Equals; the other sequence is
    /// enumerated twice.
    /// </summary>
    public static bool EqualsPositions<T>(this IList<T> list, IEnumerable<T> other) where T : class
    {
        if (list.Count != other.Count())
        {
            return false;
        }

        var index = 0;
        foreach (var element in other)
        {
            if (!ReferenceEquals(element, list[index]))
            {
                return false;
            }

            index++;
        }

        return true;
    }

    public static bool IsGeneric(string typeName)
    {
        // A name must contain "[" and end with "]" to count as generic; "A[" or "A]" are not
        // generic.
        return !string.IsNullOrEmpty(typeName) && typeName.Contains(LeftBracket) &&
               typeName.EndsWith(RightBracket);
    }
}
