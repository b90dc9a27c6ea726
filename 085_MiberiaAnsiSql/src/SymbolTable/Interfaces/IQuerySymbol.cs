using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Immutable;
using Miberia.Common.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// The symbol for a SqlSelect, SqlDelete, SqlUpdate and SqlInsert that contains commons information about their source, some
/// extracted values and their contents.
/// </summary>
public interface IQuerySymbol : IScopeSymbol, ILocalScopeSymbol, ISerializableSymbol
{
  /// <summary>
  /// The name given to source in these statements:
  /// <example>
  /// <code>
  /// DELETE STAFF FROM DETAILED_CUBICLE STAFF WHERE STAFF.CUBICLE_ID = 'D-3321'
  /// -- DETAILED_CUBICLE is named STAFF
  /// </code>
  /// </example>
  /// </summary>
  string? Alias { get; }

  /// <summary>
  /// Set to true if the source is a inline table valued function and the selection has a *
  /// example:
  /// SELECT [*] FROM dbo.ufnGetContactInformation (resources located in: TestFiles/Lifted/Dml/Select/InlineTableValues5.sql)
  /// </summary>
  /// <remarks>
  /// Parameters like this are to be taken into account when preflights need to resolve the select all column by column
  /// </remarks>
  bool SelectAll { get; }

  /// <summary>
  /// Names of the objects whose columns were expanded through
  /// <see cref="SelectAll"/>.
  /// </summary>
  ImmutableHashSet<string> TablesAllSelected { get; }
}
