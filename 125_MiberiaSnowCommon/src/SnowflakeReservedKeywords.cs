/*
 * Classifies Snowflake SQL reserved words and answers whether an identifier is reserved, either at
 * all or of a given kind. One case-insensitive dictionary maps each word to a ReservedKeywordKind
 * value used as bit flags, so CAST, LEFT and RIGHT carry two kinds each. Most kind checks go
 * through IsKeywordOfKind, which tests for any shared flag, while IsAReservedShowCommand and
 * GetIdentsOfKind compare the whole value. Callers reach it either through the two MEF export
 * contracts or through the lazily created Instance, and nothing changes the dictionary after
 * construction.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
namespace Miberia.Snow.Common;

/// <summary>
/// Exported under a named IReservedKeywordsInformation contract and under
/// ISnowflakeReservedKeywords, so importers of either contract resolve to this class.
/// </summary>
[Export("SnowflakeReservedKeywords", typeof(IReservedKeywordsInformation))]
[Export(typeof(ISnowflakeReservedKeywords))]
public class SnowflakeReservedKeywords : IReservedKeywordsInformation, ISnowflakeReservedKeywords
{
    /// <summary>
    /// Created on first read of Instance; Lazy's default thread-safe mode keeps the constructor
    /// from running twice.
    /// </summary>
    private static readonly Lazy<SnowflakeReservedKeywords> LazyInstance = new Lazy<SnowflakeReservedKeywords>(() => new SnowflakeReservedKeywords());
    /// <summary>
    /// OrdinalIgnoreCase makes "select", "Select" and "SELECT" the same key. The initializer calls
    /// Add for each entry, so listing a word twice throws when an instance is constructed; to give
    /// a word two kinds, OR the flags in one entry as CAST does.
    /// </summary>
    private readonly Dictionary<string, ReservedKeywordKind> reservedWordsDictionary = new Dictionary<string, ReservedKeywordKind>(StringComparer.OrdinalIgnoreCase)
    {
        // AnsiReserved
        { "ALL", ReservedKeywordKind.AnsiReserved },
        { "ALTER", ReservedKeywordKind.AnsiReserved },
        { "AND", ReservedKeywordKind.AnsiReserved },
        { "ANY", ReservedKeywordKind.AnsiReserved },
        { "AS", ReservedKeywordKind.AnsiReserved },
        { "BETWEEN", ReservedKeywordKind.AnsiReserved },
        { "BY", ReservedKeywordKind.AnsiReserved },
        { "CHECK", ReservedKeywordKind.AnsiReserved },
        { "COLUMN", ReservedKeywordKind.AnsiReserved },
        { "CONNECT", ReservedKeywordKind.AnsiReserved },
        { "CREATE", ReservedKeywordKind.AnsiReserved },
        { "CURRENT", ReservedKeywordKind.AnsiReserved },
        { "DELETE", ReservedKeywordKind.AnsiReserved },
        { "DISTINCT", ReservedKeywordKind.AnsiReserved },
        { "DROP", ReservedKeywordKind.AnsiReserved },
        { "ELSE", ReservedKeywordKind.AnsiReserved },
        { "EXISTS", ReservedKeywordKind.AnsiReserved },
        { "FOLLOWING", ReservedKeywordKind.AnsiReserved },
        { "FOR", ReservedKeywordKind.AnsiReserved },
        { "FROM", ReservedKeywordKind.AnsiReserved },
        { "GRANT", ReservedKeywordKind.AnsiReserved },
        { "GROUP", ReservedKeywordKind.AnsiReserved },
        { "HAVING", ReservedKeywordKind.AnsiReserved },
        { "IN", ReservedKeywordKind.AnsiReserved },
        { "INSERT", ReservedKeywordKind.AnsiReserved },
        { "INTERSECT", ReservedKeywordKind.AnsiReserved },
        { "INTO", ReservedKeywordKind.AnsiReserved },
        { "IS", ReservedKeywordKind.AnsiReserved },
        { "LIKE", ReservedKeywordKind.AnsiReserved },
        { "NOT", ReservedKeywordKind.AnsiReserved },
        { "NULL", ReservedKeywordKind.AnsiReserved },
        { "OF", ReservedKeywordKind.AnsiReserved },
        { "ON", ReservedKeywordKind.AnsiReserved },
        { "OR", ReservedKeywordKind.AnsiReserved },
        { "ORDER", ReservedKeywordKind.AnsiReserved },
        { "REVOKE", ReservedKeywordKind.AnsiReserved },
        { "ROW", ReservedKeywordKind.AnsiReserved },
        { "ROWS", ReservedKeywordKind.AnsiReserved },
        { "SAMPLE", ReservedKeywordKind.AnsiReserved },
        { "SELECT", ReservedKeywordKind.AnsiReserved },
        { "SET", ReservedKeywordKind.AnsiReserved },
        { "START", ReservedKeywordKind.AnsiReserved },
        { "TABLE", ReservedKeywordKind.AnsiReserved },
        { "TABLESAMPLE", ReservedKeywordKind.AnsiReserved },
        { "THEN", ReservedKeywordKind.AnsiReserved },
        { "TO", ReservedKeywordKind.AnsiReserved },
        { "TRIGGER", ReservedKeywordKind.AnsiReserved },
        { "UNION", ReservedKeywordKind.AnsiReserved },
        { "UNIQUE", ReservedKeywordKind.AnsiReserved },
        { "UPDATE", ReservedKeywordKind.AnsiReserved },
        { "VALUES", ReservedKeywordKind.AnsiReserved },
        { "WHENEVER", ReservedKeywordKind.AnsiReserved },
        { "WHERE", ReservedKeywordKind.AnsiReserved },
        { "WITH", ReservedKeywordKind.AnsiReserved },

        // SnowflakeReserved
        { "ILIKE", ReservedKeywordKind.SnowflakeReserved },
        { "INCREMENT", ReservedKeywordKind.SnowflakeReserved },
        { "MINUS", ReservedKeywordKind.SnowflakeReserved },
        { "QUALIFY", ReservedKeywordKind.SnowflakeReserved },
        { "REGEXP", ReservedKeywordKind.SnowflakeReserved },
        { "RLIKE", ReservedKeywordKind.SnowflakeReserved },
        { "SOME", ReservedKeywordKind.SnowflakeReserved },
        
        // ReservedShowCommand
        { "ACCOUNT", ReservedKeywordKind.ReservedShowCommand },
        { "DATABASE", ReservedKeywordKind.ReservedShowCommand },
        { "CONNECTION", ReservedKeywordKind.ReservedShowCommand },
        { "GSCLUSTER", ReservedKeywordKind.ReservedShowCommand },
        { "ISSUE", ReservedKeywordKind.ReservedShowCommand },
        { "ORGANIZATION", ReservedKeywordKind.ReservedShowCommand },
        { "SCHEMA", ReservedKeywordKind.ReservedShowCommand },
        { "VIEW", ReservedKeywordKind.ReservedShowCommand },

        // ReservedColumnReference
        { "CASE", ReservedKeywordKind.ReservedColumnReference },
        { "CAST", ReservedKeywordKind.ReservedColumnReference | ReservedKeywordKind.ReservedFunctionName },
        { "FALSE", ReservedKeywordKind.ReservedColumnReference },
        { "TRUE", ReservedKeywordKind.ReservedColumnReference },
        { "TRY_CAST", ReservedKeywordKind.ReservedColumnReference },
        { "WHEN", ReservedKeywordKind.ReservedColumnReference },

        // ReservedColumnName
        { "CONSTRAINT", ReservedKeywordKind.ReservedColumnName },
        { "DEFAULT", ReservedKeywordKind.ReservedColumnName },
        { "CURRENT_DATE", ReservedKeywordKind.ReservedColumnName },
        { "CURRENT_TIME", ReservedKeywordKind.ReservedColumnName },
        { "CURRENT_TIMESTAMP", ReservedKeywordKind.ReservedColumnName },
        { "CURRENT_USER", ReservedKeywordKind.ReservedColumnName },
        { "LOCALTIME", ReservedKeywordKind.ReservedColumnName },
        { "LOCALTIMESTAMP", ReservedKeywordKind.ReservedColumnName },

        // ReservedTableNameAlias 
        { "CROSS", ReservedKeywordKind.ReservedTableNameAlias },
        { "FULL", ReservedKeywordKind.ReservedTableNameAlias },
        { "INNER", ReservedKeywordKind.ReservedTableNameAlias },
        { "JOIN", ReservedKeywordKind.ReservedTableNameAlias },
        { "LATERAL", ReservedKeywordKind.ReservedTableNameAlias },
        { "LEFT", ReservedKeywordKind.ReservedTableNameAlias| ReservedKeywordKind.ReservedFunctionName },
        { "NATURAL", ReservedKeywordKind.ReservedTableNameAlias },
        { "RIGHT", ReservedKeywordKind.ReservedTableNameAlias| ReservedKeywordKind.ReservedFunctionName },
        { "USING", ReservedKeywordKind.ReservedTableNameAlias }
    };

    protected SnowflakeReservedKeywords()
    {
    }

    public static SnowflakeReservedKeywords Instance => LazyInstance.Value;

    /// <summary>
    /// True for a word of any kind. A null keyword makes the dictionary lookup throw
    /// ArgumentNullException, and the same holds for every query below that reaches the dictionary.
    /// </summary>
    public bool IsReservedKeyword(string keyword)
    {
        return reservedWordsDictionary.ContainsKey(keyword);
    }

    /// <summary>
    /// Matches on exact value equality, not flags: passing ReservedColumnReference alone leaves out
    /// CAST, whose value also has ReservedFunctionName, and only passing that combined value
    /// returns it. With no arguments the result is an empty list.
    /// </summary>
    public List<string> GetIdentsOfKind(params ReservedKeywordKind[] kindParams)
    {
        return reservedWordsDictionary
            .Where(kv => kindParams.Contains(kv.Value))
            .Select(kv => kv.Key)
            .ToList();
    }

    /// <summary>
    /// A flag test, so a word listed with ReservedColumnName plus another kind still counts.
    /// </summary>
    public bool IsASnowflakeReservedColumnName(string keyword)
    {
        return IsKeywordOfKind(keyword, ReservedKeywordKind.ReservedColumnName);
    }
    
    public bool IsAReservedColumnReference(string keyword)
    {
        return IsKeywordOfKind(keyword, ReservedKeywordKind.ReservedColumnReference);
    }
    
    /// <summary>
    /// Unlike IsKeywordOfKind this compares the whole value, so a word whose entry combined
    /// ReservedShowCommand with another flag would return false.
    /// </summary>
    public bool IsAReservedShowCommand(string keyword)
    {
        return reservedWordsDictionary.TryGetValue(keyword, out var kind) &&
               kind == ReservedKeywordKind.ReservedShowCommand;
    }
    
    /// <summary>
    /// Only the AnsiReserved and SnowflakeReserved groups count; for example "CASE" or "JOIN"
    /// return false here although IsReservedKeyword accepts them.
    /// </summary>
    public bool IsAnAnsiOrSnowflakeReservedKeyword(string columnName)
    {
        return IsAnAnsiReservedKeyword(columnName) || IsASnowflakeReservedKeyword(columnName);
    }

    /// <summary>
    /// Worked cases: "SELECT" gives true, "CURRENT_DATE" gives false, and an unlisted word gives
    /// false because the first test already fails.
    /// </summary>
    public bool IsReservedKeywordWithoutReservedColumnNames(string columnName)
    {
        return IsReservedKeyword(columnName) && !IsASnowflakeReservedColumnName(columnName);
    }
    
    public bool IsReservedFunctionName(SqlIdent node, ToSnowContext ctx)
    {
        // The cast assumes the context is a SearchState at run time; any other ToSnowContext
        // throws InvalidCastException.
        var parents = ((SearchState)ctx).GetParents();
        // Needs more than two parents with a SqlFunctionExpr at index 1, and the text must carry
        // the ReservedFunctionName flag, which only CAST, LEFT and RIGHT have; "LEFT" at other
        // positions in the tree returns false.
        return  parents.Count > 2      &&
                parents[1] is SqlFunctionExpr &&
                IsKeywordOfKind(node.Text, ReservedKeywordKind.ReservedFunctionName);
    }

    /// <summary>
    /// This helper and the next are called only by IsAnAnsiOrSnowflakeReservedKeyword.
    /// </summary>
    private bool IsAnAnsiReservedKeyword(string keyword)
    {
        return IsKeywordOfKind(keyword, ReservedKeywordKind.AnsiReserved);
    }
    
    private bool IsASnowflakeReservedKeyword(string keyword)
    {
        return IsKeywordOfKind(keyword, ReservedKeywordKind.SnowflakeReserved);
    }
    
    /// <summary>
    /// A word matches when its flags share at least one bit with keywordKind, so CAST matches both
    /// ReservedColumnReference and ReservedFunctionName; an unlisted ident returns false.
    /// </summary>
    private bool IsKeywordOfKind(string ident, ReservedKeywordKind keywordKind)
    {
        return reservedWordsDictionary.TryGetValue(ident, out var kind) &&
            (kind & keywordKind) != 0;
    }
}
