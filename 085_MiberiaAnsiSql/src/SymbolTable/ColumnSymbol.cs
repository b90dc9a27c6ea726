/*
 * Builds a column entry for the symbol table. Each entry holds a key, a name, a resolved SQL type
 * and a target name. It can also hold the optional facts a column definition carries: default
 * expression, format, enum domain values, check predicate and its decomposition, foreign key
 * target, constraint id and ordinal, origin name and collation name.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.Utils;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;
public partial class ColumnSymbol : IColumnSymbol, ILocalScopeSymbol
{
    /// <summary>
    /// Leaves every property unset; the lazy column subclass chains to it, and its deserializer
    /// fills the fields afterwards.
    /// </summary>
    protected ColumnSymbol() { }
    /// <summary>
    /// Stores each argument directly in its property without validation, so a null type or
    /// constraint set stays null; omitted arguments leave the foreign key ordinal at 0.
    /// </summary>
    public ColumnSymbol(
        ISymbolKey key,
        string columnName,
        SqlSymbolType type,
        ImmutableHashSet<string> columnConstraintTypes,
        string columnTarget,
        IScope? parent = null,
        SqlExpr? defaultExpressionValue = null,
        string? columnFormatValue = null,
        SqlConstraintType constraintType = default,
        IReadOnlyList<string>? enumDomainValues = null,
        string? foreignKeyReferencedTable = null,
        string? foreignKeyReferencedColumn = null,
        string? checkPredicate = null,
        string? foreignKeyConstraintId = null,
        int foreignKeyOrdinal = 0,
        PredicateDecomposition? checkDecomposition = null,
        string? originName = null,
        string? collationName = null)
    {
        Key = key;
        Name = columnName;
        Type = type;
        ColumnTargetName = columnTarget;
        OriginName = originName;
        CollationName = collationName;
        ColumnConstraintTypes = columnConstraintTypes;
        Parent = parent;
        DefaultExpressionValue = defaultExpressionValue;
        // The single constraint-type argument goes to ConstraintTypes, which is separate from the
        // string set already stored in ColumnConstraintTypes.
        ConstraintTypes = constraintType;
        ColumnFormatValue = columnFormatValue;
        EnumDomainValues = enumDomainValues;
        ForeignKeyReferencedTable = foreignKeyReferencedTable;
        ForeignKeyReferencedColumn = foreignKeyReferencedColumn;
        CheckPredicate = checkPredicate;
        ForeignKeyConstraintId = foreignKeyConstraintId;
        ForeignKeyOrdinal = foreignKeyOrdinal;
        CheckDecomposition = checkDecomposition;
    }
}
