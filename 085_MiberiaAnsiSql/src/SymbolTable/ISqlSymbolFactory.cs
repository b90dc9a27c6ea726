using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Builds a scope symbol for a node; data is passed by ref so the delegate can update the shared
/// scope data it is given.
/// </summary>
public delegate IScopeSymbol CreateScopeDelegate<in TNode, in TContext>(TNode node, TContext ctx, ref ScopeData data)
  where TNode : class, ICompound
  where TContext : SqlSymbolLoaderContext;

/// <summary>
/// Builds a plain symbol for a node; data is passed by ref so the delegate can update the shared
/// symbol data it is given.
/// </summary>
public delegate ISymbol CreateSymbolDelegate<in TNode, in TContext>(TNode node, TContext ctx, ref SymbolData data)
  where TNode : class, ISqlCompound
  where TContext : SqlSymbolLoaderContext;

/// <summary>
/// Receives a symbol key once it is known for a node, so the source builder for that node can be
/// updated with it.
/// </summary>
public interface ISymbolKeyUpdater
{
  /// <summary>
  /// Called with the node, its source builder and the key that was produced for it.
  /// </summary>
  void NotifySymbolKey(ICompound node, AstSourceBuilder itemInstance, ISymbolKey symbolKey);
}

/// <summary>
/// Defines a contract for creating SQL scope symbols that represent database objects.
/// This interface provides factory methods for creating symbols of various database constructs
/// such as functions, procedures, tables, and custom data types, each with different definition contexts.
/// </summary>
/// <remarks>
/// <para>All symbols created by this factory are automatically registered in the appropriate repository.</para>
/// </remarks>
public interface ISqlSymbolFactory
{
  /// <summary>
  /// Factory for every symbol key made through this interface; key shapes must come from it to stay
  /// comparable.
  /// </summary>
  SqlSymbolKeyFactory KeyFactory { get; }

  /// <summary>
  /// Creates a function symbol from a SQL CREATE FUNCTION statement.
  /// The symbol is automatically registered in the scope symbols repository.
  /// </summary>
  /// <param name="key">The unique symbol key that identifies this function in the symbol table.</param>
  /// <param name="node">The AST node representing the CREATE FUNCTION statement.</param>
  /// <param name="ctx">The context containing the symbol loader and other environment information.</param>
  /// <returns>An IFunctionSymbol representing the created function symbol.</returns>
  IFunctionSymbol CreateFunction(ISymbolKey key, SqlCreateFunction node, SqlSymbolLoaderContext ctx);

  /// <summary>
  /// Creates a procedure symbol from a SQL CREATE PROCEDURE statement.
  /// The symbol is automatically registered in the scope symbols repository.
  /// </summary>
  /// <param name="key">The unique symbol key that identifies this procedure in the symbol table.</param>
  /// <param name="node">The AST node representing the CREATE PROCEDURE statement.</param>
  /// <param name="ctx">The context containing the symbol loader and other environment information.</param>
  /// <returns>An IProcedureSymbol representing the created procedure symbol.</returns>
  IProcedureSymbol CreateProcedure(ISymbolKey key, SqlCreateProcedure node, SqlSymbolLoaderContext ctx);

  /// <summary>
  /// Creates a table symbol from a SQL CREATE TABLE statement.
  /// The symbol is automatically registered in the scope symbols repository.
  /// </summary>
  /// <param name="key">The unique symbol key that identifies this table in the symbol table.</param>
  /// <param name="node">The AST node representing the CREATE TABLE statement.</param>
  /// <param name="ctx">The context containing the symbol loader and other environment information.</param>
  /// <returns>An ITableSymbol representing the created table symbol.</returns>
  ITableSymbol CreateTable(ISymbolKey key, SqlCreateTable node, SqlSymbolLoaderContext ctx);

  /// <summary>
  /// Creates an external-table symbol from an external-table DDL statement.
  /// The symbol is automatically registered in the scope symbols repository.
  /// </summary>
  /// <param name="key">The unique symbol key that identifies this external table in the symbol table.</param>
  /// <param name="node">The AST node representing the external-table DDL.</param>
  /// <param name="context">The context containing the symbol loader and other environment information.</param>
  /// <returns>An ITableSymbol representing the created external table symbol.</returns>
  ITableSymbol CreateExternalTable(ISymbolKey key, ISqlCreateExternalTable node, SqlSymbolLoaderContext context);

  /// <summary>
  /// Creates a custom type symbol from a SQL CREATE TYPE statement.
  /// The symbol is automatically registered in the scope symbols repository.
  /// </summary>
  /// <param name="key">The unique symbol key that identifies this type in the symbol table.</param>
  /// <param name="node">The AST node representing the CREATE TYPE statement.</param>
  /// <param name="ctx">The context containing the symbol loader and other environment information.</param>
  /// <returns>An ISqlCustomTypeSymbol representing the created custom type symbol.</returns>
  ISqlCustomTypeSymbol CreateCustomType(ISymbolKey key, SqlCreateType node, SqlSymbolLoaderContext ctx);
}
