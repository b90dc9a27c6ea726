/*
 * Abstract base for T-SQL unary expressions, holding an operator and a single operand at unary
 * precedence. The static constructor reads TSqlLanguageServices.InitToken, and every instance
 * constructor reads the cached token. Copy delegates to the abstract CopyUnaryExpr, so each
 * concrete subclass decides how its own copy is built. Services always points to
 * TSqlLanguageServices.Instance.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// An TSQL unary arithmetic expression
  /// </summary>
  public abstract class TSqlUnaryExpr : SqlExpr
  {
    /// <summary>
    /// Set only in the static constructor. Reading TSqlLanguageServices.InitToken there forces that
    /// type to initialize before any unary node is created.
    /// </summary>
    static readonly Nil InitToken;

    /// <summary>The operator</summary>
    public readonly TSqlOperator Operator;

    /// <summary>The operand</summary>
    public readonly SqlExpr Expr;

    public const string NodeName = "UnaryExpr";

    protected override AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Unary;

    static TSqlUnaryExpr()
    {
      InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected abstract TSqlUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// Assigns the operator and operand without any null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUnaryExpr(TSqlOperator @operator, SqlExpr expr, int __filler) : base(0)
    {
      _ = InitToken;
      this.Operator = @operator;
      this.Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlUnaryExpr(ref LocationInfo locationInfo, TSqlOperator @operator, SqlExpr expr) : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Operator = @operator;
      this.Expr = expr;
    }

    /// <summary>
    /// With isError true this creates an error node whose Operator and Expr stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUnaryExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlUnaryExpr(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlUnaryExpr(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlUnaryExpr(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Shallow copies the current node with optional parameters to selectively replace its data.
    /// </summary>
    /// <param name='expr'>Replaces the node's <see cref='TSqlUnaryExpr.Expr'/> property.</param>
    /// <param name='trackerTokenSource'>A <see cref="ICopyTrackerTokenSource"/>.</param>
    /// <returns>A shallow copy of the node, with requested replacements if desired.</returns>
    [ExcludeFromCodeCoverage]
    public TSqlUnaryExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The returned node is built by the concrete subclass, so its runtime type matches this
      // node's.
      return CopyUnaryExpr(expr, trackerTokenSource);
    }

    /// <summary>
    /// Every unary expression reports the T-SQL language services, whatever its subclass.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;
  }
}
