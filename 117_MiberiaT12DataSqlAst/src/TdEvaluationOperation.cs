using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Represents a sql operator. 
/// </summary>
/// <remarks>
/// RULE #R29: All Ast classes must inherit from some class associated to the SQL Language
/// (in this case <see cref="TdBinaryOperation"/>.  
/// Each one of all possible Sql construct must have a class representing it. In this case
/// this class represents the str_exp rule. 
/// </remarks>
public abstract class TdEvaluationOperation : TdBinaryOperation
{
    #region Constants

    /// <summary>
    /// Name given to <see cref="TdEvaluationOperation"/> nodes.
    /// </summary>
    public new const string NodeName = "EvaluationOperation";

    #endregion

    #region Copy
    /// <summary>
    /// RULE #R39: To be able to track faster the <see cref="LocationInfo"/> inside an <see cref="Ast"/>.
    /// All child classes need to implement <see cref="CopyCalculationOperation"/> and <see cref="CopyBinaryOperation"/>
    /// from the parent class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract TdEvaluationOperation CopyEvaluationOperation(global::Miberia.AnsiSql.AST.SqlExpr left, global::Miberia.AnsiSql.AST.SqlExpr right, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// RULE #R38: Every node must has a implementation of Copy. When a node is copied
    /// its <see cref="LocationInfo"/> info is transfered to the new node. Also if the
    /// parameters are not specify, then the node will use its current value of the members. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdEvaluationOperation Copy(global::Miberia.AnsiSql.AST.SqlExpr left = null, global::Miberia.AnsiSql.AST.SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Public entry point that hands the copy to the subclass through the abstract hook, so
        // callers can copy any evaluation operation without knowing its concrete type. A null left
        // or right is passed straight down to that hook.
        return CopyEvaluationOperation(left, right, trackerTokenSource);
    }
    #endregion

    #region Construction and Initialization
    /// <summary>
    /// RULE #R3: Every constructor has to be marked with <see cref="ExcludeFromCodeCoverageAttribute"/> for syntax
    /// completion of the QGen using the T4 Templates.
    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="TdEvaluationOperation"/> class.
    /// <param name="left">
    /// represents the <see cref="BinaryOp.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="BinaryOp.Operator"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="BinaryOp.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdEvaluationOperation(global::Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, global::Miberia.AnsiSql.AST.SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdEvaluationOperation"/> class.
    /// Represents a sql operator 
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// <param name="left">
    /// represents the <see cref="BinaryOp.Left"/> member.
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="BinaryOp.Operator"/> member.
    /// </param>
    /// <param name="right">
    /// represents the <see cref="BinaryOp.Right"/> member.
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdEvaluationOperation(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, global::Miberia.AnsiSql.AST.SqlExpr right) :
        base(ref locationInfo, left, @operator, right) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdEvaluationOperation"/> class.
    /// Represents a sql operator. 
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// <param name="isError">
    /// Was used to make nodes that work as Errors. Never used but left for backwards compatibility.
    /// All nodes of Errors should use the ErrorAst infrastructure.
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdEvaluationOperation(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdEvaluationOperation"/> class.
    /// Represents a sql operator. 
    /// <param name="text">
    /// represents the <see cref="PlainAtom.Text"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdEvaluationOperation(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdEvaluationOperation"/> class.
    /// Represents a sql operator. 
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdEvaluationOperation(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

    /// <summary>
    /// RULE #R16: The rest of the constructors for a class of Ast must be protected, they can not
    /// have any public visibility.
    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="TdEvaluationOperation"/> class.
    /// </summary>
    /// <remarks>
    /// Constructor private only to be used by the Serialization.
    /// </remarks> 
    [ExcludeFromCodeCoverage]
    protected TdEvaluationOperation(PlainAtom node) : base(node) { }
    #endregion
}
