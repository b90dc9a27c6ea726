using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol that points to a language element (table, view, custom type, etc).
/// </summary>
public interface IReferenceSymbol : IScopeSymbol, ISerializableSymbol
{
    /// <summary>
    /// The kind of definition that is being referenced.
    /// </summary>
    ElementKind ReferencedElementKind { get; } 

    /// <summary>
    /// The simple names that point to this reference.
    /// </summary>
    /// <example>
    /// <code>database.schema.table</code> would be a fully qualified name with the following simple names:
    /// <code>database</code>, <code>schema</code> and <code>table</code>
    /// </example>
    IList<string> Names { get; } 

}
