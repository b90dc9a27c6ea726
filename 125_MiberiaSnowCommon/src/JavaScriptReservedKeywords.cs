/*
 * Answers whether a string is a JavaScript reserved word, using one fixed set built in the
 * constructor and a lazily created shared instance. Lookups are exact and case-sensitive, since
 * the set uses the default string comparer.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miberia.Snow.Common;

public class JavaScriptReservedKeywords : IReservedKeywordsInformation
{
    /// <summary>
    /// Lazy's default thread-safe mode runs the factory once, so concurrent first reads of Instance
    /// share one object.
    /// </summary>
    private static readonly Lazy<JavaScriptReservedKeywords> LazyInstance = new Lazy<JavaScriptReservedKeywords>(() => new JavaScriptReservedKeywords());
    private readonly ISet<string> reservedKeywords;

    /// <summary>
    /// Protected so subclasses can construct their own copies; each instance builds a separate
    /// immutable set, which is never changed after this point.
    /// </summary>
    protected JavaScriptReservedKeywords()
    {
        reservedKeywords = ImmutableHashSet.Create
        (
            "abstract",
            "break",
            "char",
            "cursor",
            "debugger",
            "double",
            "export",
            "finally",
            "goto",
            "in",
            "let",
            "null",
            "public",
            "super",
            "throw",
            "try",
            "volatile",
            "arguments",
            "byte",
            "class",
            "default",
            "else",
            "extends",
            "float",
            "if",
            "instanceof",
            "long",
            "package",
            "return",
            "switch",
            "throws",
            "typeof",
            "while",
            "await",
            "case",
            "const",
            "delete",
            "enum",
            "false",
            "for",
            "implements",
            "int",
            "native",
            "private",
            "short",
            "synchronized",
            "transient",
            "var",
            "with",
            "boolean",
            "catch",
            "continue",
            "do",
            "eval",
            "final",
            "function",
            "import",
            "interface",
            "new",
            "protected",
            "static",
            "this",
            "true",
            "void",
            "yield"
        );
    }
    
    public static JavaScriptReservedKeywords Instance => LazyInstance.Value;

    public bool IsReservedKeyword(string keyword)
    {
        // Case matters here: "Class" or "NULL" return false even though "class" and "null" are in
        // the set.
        return reservedKeywords.Contains(keyword);
    }
    
}
