/*
 * Adds symbol-lookup helpers for Oracle conversion: whether a symbol of a given kind exists,
 * whether a type name matches a type kind through OraTypeSolver, whether a typed symbol is a
 * cursor, and whether a name is an OUT or IN OUT parameter. The cursor and parameter checks return
 * false when lookup finds nothing.
 */
using System;
using System.Buffers;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow
{
    internal static class OraSymbolExtensions
    {
        internal static bool IsSymbolOfType<T>(this IAnsiSymbolResolver resolver, string symbolName)
            where T : ISymbol
        {
            return resolver.GetSymbol<T>(symbolName) != null;
        }

        internal static bool IsTypeOf<T>(this ISymbolResolver symbolResolver, string typeName, out ISqlSymbolType type)
            where T : ISqlSymbolType
        {
            // Lookups requested by OraTypeSolver are routed through the supplied resolver, and the
            // matched type is handed back through the out parameter.
            return OraTypeSolver.Instance.IsType(typeName, (key) => symbolResolver.GetSymbol(key), out type, typeof(T));
        }

        internal static bool IsCursor(this ISqlTypeSymbol symbol, ISymbolResolver resolver)
        {
            // SYS_REFCURSOR matches by name ignoring case; otherwise IsPackageCursor looks for a
            // user-defined type whose resolved kind is a ref cursor type.
            return symbol.Type.Name.Equals("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase)
                || IsPackageCursor(symbol, resolver);
        }

        internal static bool IsOutParameter(this Miberia.AnsiSql.AST.ISqlName node, IAnsiSymbolResolver resolver)
        {
            var nameToUse = node.GetName(Miberia.AnsiSql.AST.NameFormat.ValueName);
            var symbol = resolver.GetSymbol<IParameterSymbol>(nameToUse);

            // The null-conditional makes a missing symbol compare unequal to both modes, so
            // unknown names give false, and IN parameters give false too.
            return symbol?.Mode == Miberia.AnsiSql.AST.ParameterModeKind.InOut 
                || symbol?.Mode == Miberia.AnsiSql.AST.ParameterModeKind.Out;
        }

        private static bool IsPackageCursor(this ISqlTypeSymbol symbol, ISymbolResolver resolver)
        {
            // Any type that is not a SqlUserDefinedSymbolType returns false here without a lookup.
            if (!(symbol.Type is SqlUserDefinedSymbolType userDefinedType))
            {
                return false;
            }

            // The as cast yields null both when no symbol is found and when the symbol is not a
            // custom type, and either case returns false below.
            var resolvedCustomTypeSymbol = resolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(userDefinedType.Name)) as ISqlCustomTypeSymbol;

            return resolvedCustomTypeSymbol is not null && resolvedCustomTypeSymbol.Kind is IOraRefCursorTypeSymbol;
        }
    }
}
