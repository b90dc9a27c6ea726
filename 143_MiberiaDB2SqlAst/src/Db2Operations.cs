// Added: the abstract bases of the DB2 binary operations (Db2LtEqC is an evaluation operation; the
// delegate provider has hooks for all three) are not in the first commit. Written from their callers
// (Db2LtEqC's constructors and Copy overrides, the delegate provider), in the form of the other
// dialects' generated bases (TSqlBinaryOperation, TSqlCalculationOperation, TSqlEvaluationOperation);
// the DB2 evaluation operation also carries the quantifier alias of a comparison (ANY/SOME/ALL).
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast;

public abstract class Db2BinaryOperation : SqlExpr, IDb2Ast
{
    /// <summary>
    /// Left operand; every constructor except the error, text and atom ones sets it from its
    /// argument, and those three leave it null.
    /// </summary>
    public readonly SqlExpr Left;
    /// <summary>
    /// Operator token between the operands; the error, text and atom constructors leave it at its
    /// default value.
    /// </summary>
    public readonly Db2Operator Operator;
    public readonly SqlExpr Right;
    /// <summary>
    /// Copied from Db2LanguageServices.InitToken by the static constructor, so reading it in each
    /// constructor guarantees that Db2LanguageServices has been type-initialized before any node of
    /// this hierarchy exists.
    /// </summary>
    private static readonly Nil InitToken;
    public const string NodeName = "BinaryOperation";

    /// <summary>
    /// Each concrete node builds its copy here; Copy passes its arguments through unchanged, so
    /// what a null operand means is decided by the override.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract Db2BinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

    [ExcludeFromCodeCoverage]
    public Db2BinaryOperation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        => CopyBinaryOperation(left, right, trackerTokenSource);

    /// <summary>
    /// Builds a node from parts without source location; the trailing int is never read, and 0 is
    /// passed on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2BinaryOperation(SqlExpr left, Db2Operator @operator, SqlExpr right, int __filler)
        : base(0)
    {
        _ = InitToken;
        Left = left;
        Operator = @operator;
        Right = right;
    }

    /// <summary>
    /// Builds a parsed node: the location goes to SqlExpr by reference and the node is marked as
    /// not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2BinaryOperation(ref LocationInfo locationInfo, SqlExpr left, Db2Operator @operator, SqlExpr right)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Left = left;
        Operator = @operator;
        Right = right;
    }

    /// <summary>
    /// Error node: the operands and operator are left unset, so code that reads Left or Right must
    /// allow null here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2BinaryOperation(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2BinaryOperation(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2BinaryOperation(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// All DB2 binary operations report the DB2 language services unless a subclass overrides this.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => Db2LanguageServices.Instance;

    static Db2BinaryOperation()
    {
        InitToken = Db2LanguageServices.InitToken;
    }
}

/// <summary>
/// Arithmetic-style subset; it adds no fields and only narrows the return type of Copy.
/// </summary>
public abstract class Db2CalculationOperation : Db2BinaryOperation
{
    /// <summary>
    /// Hides the base NodeName, so the value a caller gets depends on the static type it names.
    /// </summary>
    public new const string NodeName = "CalculationOperation";

    [ExcludeFromCodeCoverage]
    protected abstract Db2CalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// Hides rather than overrides the base Copy: a call through a Db2BinaryOperation reference
    /// still goes to CopyBinaryOperation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new Db2CalculationOperation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        => CopyCalculationOperation(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected Db2CalculationOperation(SqlExpr left, Db2Operator @operator, SqlExpr right, int __filler)
        : base(left, @operator, right, 0) { }

    [ExcludeFromCodeCoverage]
    protected Db2CalculationOperation(ref LocationInfo locationInfo, SqlExpr left, Db2Operator @operator, SqlExpr right)
        : base(ref locationInfo, left, @operator, right) { }

    [ExcludeFromCodeCoverage]
    protected Db2CalculationOperation(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected Db2CalculationOperation(Sequence<PlainAtom> text)
        : base(text) { }

    [ExcludeFromCodeCoverage]
    protected Db2CalculationOperation(PlainAtom node)
        : base(node) { }
}

/// <summary>
/// Comparison subset of binary operations: the operator may be followed by a quantifier alias
/// (ANY, SOME, ALL) before the right operand.
/// </summary>
public abstract class Db2EvaluationOperation : Db2BinaryOperation
{
    /// <summary>
    /// Optional ANY/SOME/ALL quantifier; the error, text and atom constructors leave it at the
    /// default Option value.
    /// </summary>
    public readonly Option<SqlQuantifierAlias> Alias;
    public new const string NodeName = "EvaluationOperation";

    /// <summary>
    /// The alias is a nullable Option, so the override can tell an omitted alias (null) from an
    /// explicitly given Option, including an empty one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract Db2EvaluationOperation CopyEvaluationOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// This has a different parameter list from the base Copy, so it overloads that method instead
    /// of hiding it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2EvaluationOperation Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        => CopyEvaluationOperation(left, alias, right, trackerTokenSource);

    /// <summary>
    /// Same as the base part constructor, plus the quantifier; the filler is not read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2EvaluationOperation(SqlExpr left, Db2Operator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
        : base(left, @operator, right, 0)
    {
        Alias = alias;
    }

    /// <summary>
    /// Parsed comparison node; the operands, operator and location go to the base, and only the
    /// alias is stored here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2EvaluationOperation(ref LocationInfo locationInfo, SqlExpr left, Db2Operator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
        : base(ref locationInfo, left, @operator, right)
    {
        Alias = alias;
    }

    [ExcludeFromCodeCoverage]
    protected Db2EvaluationOperation(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected Db2EvaluationOperation(Sequence<PlainAtom> text)
        : base(text) { }

    [ExcludeFromCodeCoverage]
    protected Db2EvaluationOperation(PlainAtom node)
        : base(node) { }
}
