using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Immutable;
using Miberia.Common.SymbolTable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol for an object that is embedded within another statement.
/// </summary>
public interface IEmbeddedObjectSymbol : IDdlSymbol
{
  /// <summary>
  /// The complete name of the object.
  /// <para>Example: [Schema].[Name]</para>
  /// </summary>
  string ObjectQualifiedName { get; }

  /// <summary>
  /// The kind of the code element that contains the object.
  /// </summary>
  ElementKind ParentElementKind { get; }

  /// <summary>
  /// If true, the object is at the topmost level of nesting within the parent element.
  /// <para>Not at the top for Column symbols defined in a Common Table Expression (CTE)</para>
  /// </summary>
  bool HasOnlyOneNestingLevel { get; }

}
