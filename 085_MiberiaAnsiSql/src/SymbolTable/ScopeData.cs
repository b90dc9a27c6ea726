/*
 * Holds the settings for one scope: a three-part name, flags for how it is handled, optional
 * parameter lists and a symbol copy. Name, schema, database, flags given at construction and the
 * quote character are fixed once built. Key, the other flags and the parameter lists stay
 * settable.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class ScopeData
{
    public ScopeData(string name = null, bool isTopLevel = false, string schema = null, string database = null,
        bool isShared = false, char? quotedIdentifierCharacter = default)
    {
        Name = name;
        IsTopLevel = isTopLevel;
        IsShared = isShared;
        Schema = schema;
        Database = database;
        // PushScope starts true for every instance, while the settable flags start false.
        PushScope = true;
        QuotedIdentifierCharacter = quotedIdentifierCharacter;
    }

    public string Name { get; }

    public bool IsTopLevel { get; }

    public bool IsShared { get; }

    public string Schema { get; }

    public string Database { get; }

    public ISymbolKey Key { get; set; }

    public bool ModifyScope { get; set; }

    public bool PushScope { get; set; }

    /// <summary>
    /// This flags are used to mark if a scope comes from an external reference
    /// Ex: Stored Procedure generated from Views
    /// This is used to mark the symbols as external references
    /// </summary>
    public bool IsExternalReference { get; set; }

    public bool ShouldCopyChildSymbols { get; set; }

    public List<SqlType> ParameterTypes { get; set; }

    public List<string> ParameterNames { get; set; }

    public List<bool> OptionalValues { get; set; }

    /// <summary>
    /// Null or empty parts are skipped, so a null database, schema "dbo" and name "T" give "dbo.T".
    /// </summary>
    public string QualifiedName => string.Join(".", Names.Where(name => !string.IsNullOrEmpty(name)));

    public char? QuotedIdentifierCharacter { get; }

    /// <summary>
    /// Subclasses can override this to change which parts QualifiedName joins.
    /// </summary>
    protected virtual IEnumerable<string> Names
    {
        get
        {
            yield return Database;
            yield return Schema;
            yield return Name;
        }
    }

    public IScopeSymbol SymbolCopy { get; init; }
}
