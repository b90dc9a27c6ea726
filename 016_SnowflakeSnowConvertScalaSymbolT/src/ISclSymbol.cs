/*
 * Defines the base of every Scala symbol: its short and full names, library, package, origin and
 * kind, along with renaming and building a concrete symbol from type information.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclSymbol : ISymbol
{
    /// <summary>
    /// Redeclared with the new modifier, which gives it a setter on this interface.
    /// </summary>
    new string FullName { get; set; }
    string Name { get; }
    string LibraryName { get; }
    string PackageName { get; }
    Origin Origin { get; }
    SclSymbolKind Kind { get; set; }

    /// <summary>
    /// Takes the new short name and the new full name separately, because Name and FullName are
    /// separate members.
    /// </summary>
    void Rename(string newName, string newFullName);
    ISclSymbol CreateConcreteSymbol(IDictionary<string, ISclTypeSymbol> concreteInfo,
        ISclSymbolResolver symbolResolver, IList<ISclTypeSymbol> parents);
}
