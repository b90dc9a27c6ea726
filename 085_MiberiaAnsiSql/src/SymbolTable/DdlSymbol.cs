/*
 * Abstract base for schema-qualified objects, holding a database, schema and object name plus a
 * built-in flag. Derived types supply SymbolTypeName and may override the names and
 * ReferencedElementKind. Name matching ignores case. ToString joins the non-empty names and can
 * wrap the result in one quote character. The ISerializableSymbol form exports the names as a
 * dictionary, with empty strings in place of null.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// A DDL symbol represents a symbol that may be refered by several other in a SQL
/// statement like a database, a procedure or a table
/// </summary>
public abstract class DdlSymbol : SqlScope, IDdlSymbol, ISerializableSymbol
{
    public abstract string SymbolTypeName { get; }

    /// <summary>
    /// Stays UnknownObject unless a derived type sets or overrides it.
    /// </summary>
    public virtual ElementKind ReferencedElementKind { get; protected set; } = ElementKind.UnknownObject;

    protected DdlSymbol() { }

    protected DdlSymbol(ISymbolKey key, string objectName, string schemaName, bool isBuiltInElement, string databaseName = null)
        : base(objectName)
    {
        SchemaName = schemaName;
        ObjectName = objectName;
        DatabaseName = databaseName;
        IsBuiltInElement = isBuiltInElement;
        Key = key;
    }
    public ISymbolKey Key { get; protected set; }

    public virtual string ObjectName { get; protected set; }

    public virtual string SchemaName { get; protected set; }
    public virtual string DatabaseName { get; protected set; }

    public virtual IList<string> Names => [DatabaseName, SchemaName, ObjectName];
    public bool IsBuiltInElement { get; set; }

    public virtual bool IsBuiltInCatalogObject => false;

    /// <summary>
    /// Built-in objects are left out of serialization.
    /// </summary>
    protected override bool ShouldSerialize => !IsBuiltInElement; 

    /// <summary>
    /// When set, ToString wraps the whole dotted name once, not each part.
    /// </summary>
    public char? QuotedIdentifierCharacter { get; set; }

    /// <summary>
    /// Given the schema name and the object name this method determines if the current
    /// symbol has the same names
    /// </summary>
    public bool Equals(string schemaName,string objectName, string databaseName)
    {
        // A stored null schema matches only a null argument. A stored schema never matches a null
        // argument, since Equals(null) is false. The database is compared the same way.
        var equalSchema = SchemaName?.Equals(schemaName, StringComparison.OrdinalIgnoreCase) ?? schemaName == null;
        var equalDataBase = DatabaseName?.Equals(databaseName, StringComparison.OrdinalIgnoreCase) ?? databaseName == null;
        // ObjectName must not be null here. For example, Equals("S", "T1", null) is true for
        // ObjectName t1, SchemaName s and no database.
        return ObjectName.Equals(objectName, StringComparison.OrdinalIgnoreCase) && equalSchema && equalDataBase;
    }

    public override string ToString()
    {
        var name = string.Join('.',Names.Where(x => !string.IsNullOrEmpty(x)));
        if (QuotedIdentifierCharacter.HasValue)
        {
            // For example, names db, s and t with quote character '"' give "db.s.t".
            return QuotedIdentifierCharacter.ToString() + name + QuotedIdentifierCharacter.ToString();
        }
        return name;
    }
    
    #region ISerializableSymbol

    object ISerializableSymbol.Serialize(string name, IEnumerable<object> innerSymbols)
    {
        // NAME takes the caller's argument rather than ObjectName, and INNERSYMBOLS passes the
        // caller's sequence through unchanged.
        return new Dictionary<string, object>()
        {
            {"NAME",name},
            {"SYMBOLTYPE", SymbolTypeName },
            {"SCHEMANAME", SchemaName ?? string.Empty},
            {"DATABASENAME", DatabaseName ?? string.Empty },
            {"INNERSYMBOLS", innerSymbols},
        };
    }

    #endregion
}
