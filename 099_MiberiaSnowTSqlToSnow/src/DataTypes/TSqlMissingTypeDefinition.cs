using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.Snow.TSqlToSnow.DataTypes;

namespace Miberia.Snow.TSqlToSnow.DataTypes
{
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable.Extensions;
    using Miberia.AnsiSql.SymbolTable.Interfaces;
    using Miberia.Snow.TSqlToSnow.DataTypes;
    using Miberia.Transact.Sql.Ast;

    /// <summary>
    /// Detects user-defined types that were left untranslated and are not
    /// declared as a CREATE TYPE in this transformation input.
    /// </summary>
    public static class TSqlMissingTypeDefinition
    {
        /// <summary>
        /// True when <paramref name="dataType"/> is a user-defined type that was left untranslated
        /// and no CREATE TYPE resolves; outputs its name. Skips when
        /// <paramref name="instance"/> closes no scope of <paramref name="declaringRoutine"/>.
        /// </summary>
        public static bool TryGetMissingTypeName(
            ISqlDataType? dataType,
            ISqlNodeWithSignatureDefinition? declaringRoutine,
            IDecorable? instance,
            IAnsiSymbolResolver? symbolResolver,
            [NotNullWhen(true)] out string? typeName)
        {
            // Every false return leaves the out value null, which matches the NotNullWhen(true)
            // contract.
            typeName = null;

            // Nested (Exec/statement-level) declarations must keep their source names.
            if (symbolResolver == null || declaringRoutine == null || declaringRoutine.GetScopeKey(instance!) == null ||
                !declaringRoutine.ShouldCloseScope(instance!))
            {
                return false;
            }

            // Only user-defined type names (unknown UDDTs and table types, SqlType.UserDefined here) are reported. A name that resolves
            // to a CREATE TYPE, looked up under the routine's database key, is treated as present.
            if (dataType is not TSqlUserDefinedType udt
                || !TSqlTranslatedUserDefinedTypeNames.IsUntranslated(udt)
                || udt.Value != SqlType.UserDefined
                || udt.TypeName == null
                || TSqlUseDatabaseTypeResolver.ResolveCustomType(
                    symbolResolver, udt.TypeName, TSqlUseDatabaseTypeResolver.GetDatabaseKey(declaringRoutine, instance), out _) != null)
            {
                return false;
            }

            // An empty name is reported as not missing, so the result is true only with a
            // non-empty name.
            typeName = udt.TypeName.GetName();
            return !string.IsNullOrEmpty(typeName);
        }
    }
}
