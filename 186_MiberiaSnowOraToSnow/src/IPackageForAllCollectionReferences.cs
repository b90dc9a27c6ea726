using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow;

public interface IPackageForAllCollectionReferences
{
    /// <summary>
    /// Registers a package variable as a collection with the given columns and returns the
    /// package's collection map.
    /// </summary>
    IDictionary<string, PackageVariableCollectionInfo> Add(
        string packageName,
        string variableName,
        IEnumerable<IColumnSymbol> columns);

    /// <summary>
    /// Returns every collection registered for the package, keyed by variable name.
    /// </summary>
    IDictionary<string, PackageVariableCollectionInfo> GetPackage(string packageName);

    /// <summary>
    /// The out parameter carries the collection name when the INTO target is a registered
    /// collection.
    /// </summary>
    bool IsCollection(SqlInto node, out string collectionName);

    bool IsCollection(string collectionName);

    /// <summary>
    /// Looks up a registered package collection by name.
    /// </summary>
    /// <param name="name">
    /// The collection name, optionally qualified as <c>PACKAGE.COLLECTION</c>.
    /// </param>
    /// <returns>
    /// The collection descriptor, or <see langword="null"/> when no collection with that name is registered.
    /// </returns>
    PackageVariableCollectionInfo? GetCollection(string name);
}
