/*
 * Registry of package-level collection variables, keyed by package name and then by variable name,
 * both compared case-insensitively. Add records a variable's columns under its package.
 * IsCollection takes the qualified name of the first target of a bulk collect into clause and
 * checks it by name. GetCollection splits a dotted name at its last dot and looks the variable up
 * in its package.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export(typeof(IPackageForAllCollectionReferences))]
    public partial class PackageForAllCollectionReferences : IPackageForAllCollectionReferences
    {
        private readonly ConcurrentDictionary<string, IDictionary<string, PackageVariableCollectionInfo>> references;

        public PackageForAllCollectionReferences()
        {
            references = new ConcurrentDictionary<string, IDictionary<string, PackageVariableCollectionInfo>>(
                StringComparer.OrdinalIgnoreCase);
        }

        public IDictionary<string, PackageVariableCollectionInfo> Add(string packageName, string variableName, IEnumerable<IColumnSymbol> columns)
        {
            // The stored full name joins package and variable with a dot, e.g. "hr_pkg" and "tab"
            // give "hr_pkg.tab".
            var info = new PackageVariableCollectionInfo(packageName + "." + variableName, columns);

            // A new package gets a fresh inner dictionary holding this variable. For a known
            // package the variable is added with TryAdd, so a duplicate name keeps its first info.
            // Either way the package's dictionary is returned.
            return references.AddOrUpdate(
                packageName,
                new ConcurrentDictionary<string, PackageVariableCollectionInfo>(StringComparer.OrdinalIgnoreCase)
                {
                    [variableName] = info
                },
                /* updateValueFactory => */ (key, value) =>
                {
                    // The cast holds because the inner dictionaries created in this method are
                    // ConcurrentDictionary instances.
                    _ = ((ConcurrentDictionary<string, PackageVariableCollectionInfo>)value).TryAdd(variableName, info);
                    return value;
                });
        }

        public bool IsCollection(SqlInto node, out string collectionName)
        {
            if (node is OraPlBulkCollectIntoClause collectIntoClause &&
                collectIntoClause.Arguments.First is OraPlBulkCollectionItem collectionItem &&
                collectionItem.Item.Value is ISqlName bulkName)
            {
                collectionName = bulkName.GetName(NameFormat.Qualified);
                return IsCollection(collectionName);
            }

            // Any other kind of into clause, or a first target that is not a plain name, yields an
            // empty name and false.
            collectionName = string.Empty;
            return false;
        }

        public PackageVariableCollectionInfo? GetCollection(string name)
        {
            // "hr_pkg.tab" splits into package "hr_pkg" and variable "tab", and "a.b.c" into "a.b"
            // and "c". A name without a dot looks in the package named "".
            var parts = name.Split('.');
            var packageName = string.Join('.', parts[..^1]);
            var variableName = parts[^1];

            return GetPackage(packageName).TryGetValue(variableName, out var result)
                       ? result
                       : null;
        }

        public IDictionary<string, PackageVariableCollectionInfo> GetPackage(string packageName)
        {
            // An unknown package yields a new empty dictionary that is not stored, so anything
            // added to it is lost to later lookups.
            return references.TryGetValue(packageName, out IDictionary<string, PackageVariableCollectionInfo>? result)
                       ? result
                       : new Dictionary<string, PackageVariableCollectionInfo>();
        }
    }
}
