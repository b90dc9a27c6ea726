/*
 * Decides whether a written name or a resolved symbol denotes a built-in object in the sys schema.
 * Name-based checks first require an explicit sys segment in the written name. They then resolve
 * the symbol and require both that the mapper reports it as built-in and that its schema is sys.
 * Object names are compared ignoring case.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlSystemCatalogObject
    {
        public const string SysSchemaName = "sys";

        private const int QualifiedNameMinimumSegmentCount = 2;

        /// <summary>
        /// A catalog view is only internal as its fully qualified sys.&lt;catalog_view&gt; form.
        /// Unqualified user tables carry the same SymbolTable item name.
        /// </summary>
        public static bool HasExplicitSysSchema(ISqlName tableOrQuery)
        {
            // The second-to-last segment is taken as the schema, so "db.sys.objects" yields "sys"
            // while a one-part "objects" is rejected before any lookup.
            var names = tableOrQuery.Names.ToList();
            if (names.Count < QualifiedNameMinimumSegmentCount)
                return false;

            return SysSchemaName.Equals(
                CommonUtils.StripIdentifierDelimiters(names[^2]), System.StringComparison.OrdinalIgnoreCase);
        }

        public static bool TryGetBuiltinSysSymbol(
            ISqlName name,
            ISystemCatalogMapper mapper,
            IAnsiSymbolResolver resolver,
            [NotNullWhen(true)] out IDdlSymbol symbol)
        {
            symbol = null;
            if (!HasExplicitSysSchema(name))
                return false;

            var itemName = name.GetName(NameFormat.WithQuotes);
            // An empty item name returns false without querying the resolver.
            if (string.IsNullOrEmpty(itemName))
                return false;

            var resolved = resolver.GetSymbol<IDdlSymbol>(itemName);
            if (!IsMatchingBuiltinSysSymbol(resolved, mapper))
                return false;

            symbol = resolved;
            return true;
        }

        public static bool IsBuiltinSysObject(
            ISqlName name,
            string objectName,
            ISystemCatalogMapper mapper,
            IAnsiSymbolResolver resolver)
        {
            if (!TryGetBuiltinSysSymbol(name, mapper, resolver, out var symbol))
                return false;

            return objectName.Equals(symbol.ObjectName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This overload skips the explicit-schema check on the written name, so a symbol resolved
        /// from an unqualified name can still pass.
        /// </summary>
        public static bool IsBuiltinSysObject(IDdlSymbol symbol, string objectName, ISystemCatalogMapper mapper)
        {
            return IsMatchingBuiltinSysSymbol(symbol, mapper) && objectName.Equals(symbol.ObjectName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Null is accepted and yields false, which is why callers may pass an unresolved lookup
        /// result directly.
        /// </summary>
        private static bool IsMatchingBuiltinSysSymbol([NotNullWhen(true)] IDdlSymbol symbol, ISystemCatalogMapper mapper)
        {
            return symbol is not null &&
                mapper.IsBuiltinViewOrTable(symbol) &&
                SysSchemaName.Equals(symbol.SchemaName, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
