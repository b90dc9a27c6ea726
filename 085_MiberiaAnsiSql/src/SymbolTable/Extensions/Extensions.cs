/*
 * Helpers for SQL AST nodes that build names (stripping double quotes, joining name parts,
 * prefixing the current top-level database) and keep per-node flags as decorations on an
 * IDecorable instance. Each flag has a writer that saves a value for the node under a fixed long
 * key and a reader that goes through GetScopeDecoration with the same key. A reader called before
 * its writer returns its default: false, null or an empty string. The semantic-validity flag
 * stores a name rather than a bool, and an empty string means valid.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.Store;

namespace Miberia.AnsiSql.SymbolTable.Extensions;

public static class Extensions
{
    private const string Asterisk = "*";

    #region Code-Scope Flags

    /// <summary>
    /// Keys passed to IDecorable.GetDecoration. Each flag's writer and reader must use the same
    /// key, and all nine values differ.
    /// </summary>
    private const long IgnoredScopeKey = 638247536905703410; //ignored_scope
    private const long SymbolKey = 638236458594683520; //symbol
    private const long ScopeSymbolKey = 638260390367452189; //scope_key
    private const long ScopeKey = 638260397257532189; //scope
    private const long ScopeNameKey = 638261866207532189; //scope_name
    private const long OpenedScopeKey = 639201560207532789; //scopeOpened
    private const long InvalidSemanticSyntaxKey = 639201078239532789; //invalidSemanticSyntaxKey
    private const long DuplicateScopeKey = 639264901173452189; //duplicated procedure
    private const long IsTopLevelAnonymousStatementKey = 638850773720714740; //top_level_anonymous_statement

    #endregion

    /// <summary>
    /// Any non-null alias counts as an alias.
    /// </summary>
    public static bool HasAlias(this ISqlTableReference node) => node.GetTableAlias() != null;

    public static ISymbolKey ToKey(this string name, ISymbolTableLoader ctx) => ctx.Factory.KeyFactory.CreateKey(name);

    public static string GetQualifiedName(this ISqlName name) => name.GetName(NameFormat.SimpleQualified).RemoveQuotes();

    /// <summary>
    /// Null or empty parts are dropped before joining, e.g. names [null, "s", "t"] give "s.t".
    /// </summary>
    public static string GetQualifiedName(this IReferenceSymbol symbol) =>
        string.Join('.', symbol.Names.Where(n => !string.IsNullOrEmpty(n)));

    public static string GetName(this ISqlName name) => name.GetName(NameFormat.Simple).RemoveQuotes();
    /// <summary>
    /// An empty string matches, because the pattern allows zero characters, and returns true.
    /// </summary>
    public static bool ContainsOnlyAlphaNumericCharacters(this string inputString) => Regex.IsMatch(inputString, "^[a-zA-Z0-9_]*$", RegexOptions.Compiled);

    internal static bool IsSelectAll(this SqlSelectBody node)
    {
        // A null node gives false through the null-conditional. Only the first column is checked
        // for an asterisk, so a projection like "a, *" is not reported.
        return node?.Columns.First is SqlSingleNameExpr { HasAsterisk: true };
    }

    internal static string RemoveQuotes(this string name)
    {
        // Removes every run of double quotes anywhere in the string, not just at the ends, e.g.
        // "a""b" becomes ab. Other quote styles are kept.
        return Regex.Replace(name, "[\"]+", string.Empty, RegexOptions.Compiled);
    }

    /// <summary>
    /// Returns the fully qualified name of the node; names with two parts are
    /// prefixed with the current top-level database, when there is one.
    /// </summary>
    public static string GetFullQualifiedName(this IObjectNameConfiguration configuration, ISqlName node,
        SqlSymbolLoaderContext ctx)
    {
        // Only two-part names get the prefix, e.g. name s.t with database db gives db.s.t. Other
        // part counts, or no current database, return the name unchanged. Unlike GetQualifiedName,
        // quotes are not removed here.
        var nameCount = configuration.NameCount(node);
        var name = node.GetName(NameFormat.SimpleQualified);
        if (nameCount == 2 && !string.IsNullOrEmpty(ctx.CurrentTopLevelDatabase))
            return ctx.CurrentTopLevelDatabase + "." + name;
        return name;
    }

    /// <summary>
    /// ShouldCloseScope reads back the value saved here and gives false for a node that was never
    /// marked.
    /// </summary>
    public static void MarkScopeStatus(this ICompound node, IDecorable instance, bool isScopeOpened) =>
        instance.GetDecoration<bool>(OpenedScopeKey).Save(node, isScopeOpened);

    public static bool ShouldCloseScope(this ICompound node, IDecorable instance) =>
        GetScopeDecoration<bool>(node, instance, OpenedScopeKey, false);

    /// <summary>
    /// Used in situations when semantical analysis decides to invalidate the current scope.
    /// </summary>
    public static bool IsScopeSemanticallyInvalid(this SqlDataDefinitionLanguage node, IDecorable instance,
        out string originalName)
    {
        // A node that was never marked, or was marked valid, reads as an empty string, so the
        // method returns false and originalName is empty.
        originalName = GetScopeDecoration(node, instance, InvalidSemanticSyntaxKey, string.Empty);
        return !string.IsNullOrEmpty(originalName);
    }

    public static bool IsScope(this ICompound node, IDecorable instance) =>
        GetScopeDecoration<bool>(node, instance, ScopeKey, false);

    /// <summary>
    /// Null until SetScopeSymbolKey has saved a key for the node.
    /// </summary>
    public static ISymbolKey GetScopeKey(this ICompound node, IDecorable instance) =>
        GetScopeDecoration<ISymbolKey>(node, instance, ScopeSymbolKey, null);

    internal static void IgnoreScope(this ICompound node, IDecorable instance) =>
        instance.GetDecoration<bool>(IgnoredScopeKey).Save(node, true);

    internal static bool ShouldBeIgnored(this ICompound node, IDecorable instance) =>
        GetScopeDecoration<bool>(node, instance, IgnoredScopeKey, false);

    internal static void MarkAsSymbol(this ICompound node, IDecorable instance) =>
        instance.GetDecoration<bool>(SymbolKey).Save(node, true);

    internal static bool IsSymbol(this ICompound node, IDecorable instance) =>
        GetScopeDecoration<bool>(node, instance, SymbolKey, false);

    internal static void SetScopeSymbolKey(this ICompound node, IDecorable instance, ISymbolKey symbolKey) =>
        instance.GetDecoration<ISymbolKey>(ScopeSymbolKey).Save(node, symbolKey);

    internal static void MarkAsScope(this ICompound node, IDecorable instance) =>
        instance.GetDecoration<bool>(ScopeKey).Save(node, true);

    internal static void SetQueryName(this ICompound node, IDecorable instance, string alias) =>
        instance.GetDecoration<string>(ScopeNameKey).Save(node, alias);

    internal static string GetScopeSymbolName(this ICompound node, IDecorable instance) =>
        GetScopeDecoration(node, instance, ScopeNameKey, string.Empty);

    /// <summary>
    /// Return True if this node represents a Procedure
    /// that has been mark by Attachment phase as a duplicated scope.
    /// </summary>
    public static bool IsDuplicateScope(this ICompound node, IDecorable instance) =>
        GetScopeDecoration<bool>(node, instance, DuplicateScopeKey, false);

    internal static void MarkScopeAsDuplicate(this ICompound node, IDecorable instance) =>
        instance.GetDecoration<bool>(DuplicateScopeKey).Save(node, true);

    internal static void MarkScopeAsSemanticallyInvalid(this ICompound node, IDecorable instance)
    {
        // The saved value is the node's qualified name, which IsScopeSemanticallyInvalid hands
        // back as originalName. A node that is not an ISqlNamedElement, or has no name, saves an
        // empty or null value, which that reader treats as not invalid.
        var originalName = node is ISqlNamedElement namedElement
            ? namedElement.GetName()?.GetName(NameFormat.SimpleQualified)
            : string.Empty;
        instance.GetDecoration<string>(InvalidSemanticSyntaxKey).Save(node, originalName);
    }

    /// <summary>
    /// Overwrites any saved name with an empty string, which the reader treats as valid.
    /// </summary>
    internal static void MarkScopeAsValid(this ICompound node, IDecorable instance) =>
        instance.GetDecoration<string>(InvalidSemanticSyntaxKey).Save(node, string.Empty);

    internal static void MarkAsTopLevelAnonymousStatement(this ICompound node, IDecorable instance) =>
        instance.GetDecoration<bool>(IsTopLevelAnonymousStatementKey).Save(node, true);

    public static bool IsTopLevelAnonymousStatement(this ICompound node, IDecorable instance) =>
        GetScopeDecoration<bool>(node, instance, IsTopLevelAnonymousStatementKey, false);

    /// <summary>
    /// Falls back to the default when there is no decoration store for the key or no entry for this
    /// node, so reading never creates an entry.
    /// </summary>
    private static T GetScopeDecoration<T>(ICompound node, IDecorable instance, long decorationKey,
        T defaultValue)
    {
        var decoration = instance.GetDecoration<T>(decorationKey);
        if (decoration is not null && decoration.TryGetValue(node, out var value))
            return value;
        return defaultValue;
    }
}
