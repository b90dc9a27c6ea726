// The properties of ColumnSymbol and of the lazy column symbols, which the constructors, serializers and
// interfaces (IColumnSymbol, ILazyColumnNameSymbol, ILazyColumnExpressionSymbol) of those classes use and
// no file of the first commit declares. Written from those callers.
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable;

public partial class ColumnSymbol
{
    public ISymbolKey Key { get; protected set; }

    public string Name { get; protected set; }

    /// <summary>The column's data type (lazy columns work it out when asked).</summary>
    public virtual SqlSymbolType Type { get; protected set; }

    /// <summary>The scope (table, view, query) the column belongs to.</summary>
    public IScope? Parent { get; protected set; }

    public virtual ImmutableHashSet<string> ColumnConstraintTypes { get; protected set; }

    public virtual string ColumnTargetName { get; protected set; }

    public string OriginName { get; protected set; }

    public virtual string CollationName { get; protected set; }

    public SqlExpr DefaultExpressionValue { get; protected set; }

    public SqlConstraintType ConstraintTypes { get; protected set; }

    public string ColumnFormatValue { get; protected set; }

    public IReadOnlyList<string> EnumDomainValues { get; protected set; }

    public string ForeignKeyReferencedTable { get; protected set; }

    public string ForeignKeyReferencedColumn { get; protected set; }

    public string ForeignKeyConstraintId { get; protected set; }

    public int ForeignKeyOrdinal { get; protected set; }

    public string CheckPredicate { get; protected set; }

    public PredicateDecomposition CheckDecomposition { get; protected set; }
}

internal partial class LazyColumnNameSymbol
{
    /// <summary>The root scope the referenced column is resolved from (null: the parent's own lookup).</summary>
    private IScope root;

    /// <summary>The name of the column referenced, in the same query.</summary>
    public string ColumnReference { get; private set; }

    /// <summary>Makes the key of <see cref="ColumnReference"/>.</summary>
    internal SqlSymbolKeyFactory KeyFactory { get; private set; }
}

public partial class LazyColumnExpressionSymbol
{
    /// <summary>The root scope the names of the expression are resolved from (null: the parent's own lookup).</summary>
    private IScope root;

    /// <summary>The expression of the select list whose type is the column's.</summary>
    public ICompound NodeReference { get; protected set; }
}

public partial class LocalVariableSymbol
{
    public ISymbolKey Key { get; private set; }

    public string Name { get; private set; }

    public SqlSymbolType Type { get; private set; }

    /// <summary>Whether the variable is declared at script level (not inside a routine).</summary>
    public bool AtScriptLevel { get; private set; }

    public SqlExpr DefaultValue { get; private set; }
}

public partial class ParameterSymbol
{
    public ISymbolKey Key { get; private set; }

    public string Name { get; private set; }

    public SqlSymbolType Type { get; private set; }

    public ParameterModeKind Mode { get; private set; }

    public SqlExpr DefaultValue { get; private set; }
}
