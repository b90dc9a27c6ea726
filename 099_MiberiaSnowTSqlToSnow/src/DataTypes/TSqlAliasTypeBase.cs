/*
 * Finds the built-in symbol type behind a T-SQL user-defined alias type so that replacers can
 * rewrite the alias. The lookup passes the type's internal name to the shared type solver, along
 * with a callback into the symbol resolver.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

public static class TSqlAliasTypeBase
{
    public static bool TryGetBaseType(
        ISqlDataType? dataType,
        IAnsiSymbolResolver? symbolResolver,
        [NotNullWhen(true)] out SqlSymbolType? baseType)
    {
        baseType = null;

        // There is no base type without a resolver, for a type that is not user-defined, or for
        // one already translated.
        if (symbolResolver is null ||
            dataType is not TSqlUserDefinedType userDefinedType ||
            !TSqlTranslatedUserDefinedTypeNames.IsUntranslated(userDefinedType))
        {
            return false;
        }

        return TSqlTypeSolver.Instance.TryGetAliasBaseType(
            userDefinedType.TypeName.GetName(NameFormat.InternalName),
            key => symbolResolver.GetSymbol(key),
            out baseType);
    }
}
