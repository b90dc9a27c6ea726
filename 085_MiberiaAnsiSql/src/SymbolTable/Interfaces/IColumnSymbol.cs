using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface IColumnSymbol :
    ISqlTypeSymbol,
    ISerializableSymbolWithType,
    ILocalScopeSymbol,
    ISymbolWithParent
{
    /// <summary>
    /// Kept alongside ConstraintTypes; new code reads the flags enum instead of this string set.
    /// </summary>
    [System.Obsolete("Use ConstraintTypes instead.")]
    ImmutableHashSet<string> ColumnConstraintTypes { get; }
    string ColumnTargetName { get; }
    string OriginName { get; }
    /// <summary>
    /// Collation name of the column, if any.
    /// </summary>
    string CollationName { get; }
    SqlExpr DefaultExpressionValue { get; }
    SqlConstraintType ConstraintTypes { get; }
    string ColumnFormatValue { get; }

    IReadOnlyList<string> EnumDomainValues { get; }

    /// <summary>
    /// Foreign key reference of this column, when the column takes part in a
    /// <c>FOREIGN KEY</c> clause.
    /// </summary>
    string ForeignKeyReferencedTable { get; }
    /// <summary>
    /// These foreign key fields describe a single reference; a multi-column key is matched through
    /// ForeignKeyConstraintId and ordered by ForeignKeyOrdinal.
    /// </summary>
    string ForeignKeyReferencedColumn { get; }
    string ForeignKeyConstraintId { get; }
    /// <summary>
    /// Position of the column within its foreign key constraint.
    /// </summary>
    int ForeignKeyOrdinal { get; }

    /// <summary>
    /// Predicate of the column's <c>CHECK</c> clause, or null when there is none.
    /// </summary>
    string CheckPredicate { get; }

    /// <summary>
    /// Decomposed form of <see cref="CheckPredicate"/>, or null.
    /// </summary>
    PredicateDecomposition CheckDecomposition { get; }

    /// <summary>
    /// Flag tests on the ConstraintTypes bit mask; a column can carry several flags at once.
    /// </summary>
    bool IsPrimaryKey => (ConstraintTypes & SqlConstraintType.PrimaryKey) != 0;

    bool IsCaseSpecific => (ConstraintTypes & SqlConstraintType.CaseSpecific) != 0;
    bool IsUppercase => (ConstraintTypes & SqlConstraintType.Uppercase) != 0;

    /// <summary>
    /// Name used when the symbol is serialized.
    /// </summary>
    string ISerializableSymbol.SymbolTypeName => "COLUMN";
}
