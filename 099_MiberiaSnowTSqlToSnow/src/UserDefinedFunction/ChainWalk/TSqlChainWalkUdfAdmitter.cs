using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;

/// <summary>
/// Admits a recursive hierarchy-walk function: its body is read into the model
/// by the shape reader, and the model is then checked against the function's
/// declaration and the catalog.
/// </summary>
public static class TSqlChainWalkUdfAdmitter
{
    /// <summary>
    /// Admits a recursive walk function: only value-neutral options, a body of
    /// the walk shape, a RETURNS width reaching the chain length, names that
    /// stay apart from the emitted ones, key and next-id columns of the id type,
    /// and item columns of a non-Unicode character type. Returns null otherwise.
    /// </summary>
    public static TSqlChainWalkUdf Admit(SqlCreateFunction function, TSqlPreProcessContext ctx)
    {
        // Any characteristic that is not a value-neutral WITH option declines the function before
        // its body is read.
        if (!HasOnlyValueNeutralOptions(function))
        {
            return null;
        }

        // A null result means the body does not have the walk shape.
        TSqlChainWalkUdf walk = TSqlChainWalkUdfShape.Read(function);
        // A RETURNS type narrower than the chain local would truncate the built chain, so such
        // functions are declined.
        if (walk == null || !ReturnsTheChain(function, walk) || !KeepsEmittedNamesApart(function, walk))
        {
            return null;
        }

        // The Snow-format table name is the one the catalog lookups below resolve against.
        string table = walk.Table.TableOrQuery.GetName(NameFormat.Snow);
        // Key and next-id columns must both carry the walk's id type; item columns must be
        // non-Unicode char or varchar. A column the catalog cannot resolve fails its check.
        if (!HasIdType(table, walk.KeyColumn, walk.IdType, ctx) ||
            !HasIdType(table, walk.NextColumn, walk.IdType, ctx) ||
            !walk.ItemColumns.All(column =>
                TSqlXmlImplicitConversion.ResolveColumnType(table, column, ctx)?.Value is SqlType.Char
                    or SqlType.Varchar))
        {
            return null;
        }

        return walk;
    }

    /// <summary>
    /// Every characteristic must be a WITH option list holding only schema
    /// binding, encryption or inline options, which leave the function's values
    /// unchanged.
    /// </summary>
    private static bool HasOnlyValueNeutralOptions(SqlCreateFunction function)
    {
        // An empty Specs list passes, since All is true when there is nothing to check.
        return function.Specs.All(characteristic =>
            characteristic is TSqlWithProcedureOption withOption &&
            withOption.ProcedureOption.All(option => option is TSqlSchemaBindingOption or TSqlEncryptionOption or TSqlInlineOption));
    }

    private static bool ReturnsTheChain(SqlCreateFunction function, TSqlChainWalkUdf walk)
    {
        // Only a data-type RETURNS clause with a declared length qualifies; a type with no
        // declared length declines.
        return function.ReturnsClause is { HasValue: true, Value.ReturnsType: SqlReturnsDataType { DataType: { } dataType } } &&
               TSqlChainWalkUdfShape.DeclaredLength(dataType) is { } length && length >= walk.ChainLength;
    }

    private static bool KeepsEmittedNamesApart(SqlCreateFunction function, TSqlChainWalkUdf walk)
    {
        // Names are compared in canonical form, independent of how the source quoted them.
        string name = function.SchemaQualifiedRoutineName.GetName(NameFormat.Canonical);
        string table = walk.Table.TableOrQuery.GetName(NameFormat.Canonical);
        // The parameter is checked without its leading @, as it appears among the emitted names.
        string parameter = walk.StartParameter.TrimStart('@');

        // The function, table and parameter names must be regular identifiers. The table must not
        // be named walk, the alias must be neither w nor walk, and the parameter must not match an
        // emitted walk column; any of these clashes declines the function.
        return TSqlChainWalkUdfShape.IsRegularIdentifier(name) &&
               TSqlChainWalkUdfShape.IsRegularIdentifier(table) &&
               TSqlChainWalkUdfShape.IsRegularIdentifier(parameter) &&
               !string.Equals(table, "walk", System.StringComparison.OrdinalIgnoreCase) &&
               !string.Equals(walk.Alias, "w", System.StringComparison.OrdinalIgnoreCase) &&
               !string.Equals(walk.Alias, "walk", System.StringComparison.OrdinalIgnoreCase) &&
               !TSqlChainWalkUdfEmitter.WalkColumns
                    .Contains(parameter, System.StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks that the catalog type of the table's column is the id type.
    /// </summary>
    private static bool HasIdType(string table, string column, SqlType idType, TSqlPreProcessContext ctx)
    {
        // A column the catalog cannot resolve compares as null and fails the check.
        return TSqlXmlImplicitConversion.ResolveColumnType(table, column, ctx)?.Value == idType;
    }
}
