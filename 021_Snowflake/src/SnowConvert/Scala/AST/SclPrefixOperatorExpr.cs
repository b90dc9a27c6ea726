/*
 * Abstract base for Scala prefix expressions that carry an explicit operator token alongside the
 * operand held by SclPrefixExpr. Its two regular constructors store the operator after passing the
 * operand to the base. The error and text constructors never assign Operator, leaving it null.
 * Copy delegates to the abstract CopyPrefixOperatorExpr so that each concrete node returns its own
 * type.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
  public abstract class SclPrefixOperatorExpr : SclPrefixExpr
  {
    /// <summary>
    /// Readonly, so it is fixed at construction; the error-node constructors never set it.
    /// </summary>
    [Compound.First]
    public readonly SclOperator Operator;
    public const string NodeName = "PrefixOperatorExpr";
    
    [ExcludeFromCodeCoverage]
    protected abstract SclPrefixOperatorExpr CopyPrefixOperatorExpr(SclSimpleExprBase expr, ICopyTrackerTokenSource trackerTokenSource);
    
    /// <summary>
    /// A null expr is passed through unchanged; the concrete overrides treat it as keeping the
    /// current operand.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclPrefixOperatorExpr Copy(SclSimpleExprBase expr = default(SclSimpleExprBase), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
    {
      return CopyPrefixOperatorExpr(expr, trackerTokenSource);
    }
    
    /// <summary>
    /// Performs no null checks on either argument; callers validate before reaching here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPrefixOperatorExpr(SclOperator @operator, SclSimpleExprBase expr, int __filler) : 
            base(expr, default(int))
    {
      this.Operator = @operator;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPrefixOperatorExpr(ref LocationInfo locationInfo, SclOperator @operator, SclSimpleExprBase expr) : 
            base(ref locationInfo, expr)
    {
      this.Operator = @operator;
    }
    
    #region Factory Constructors
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPrefixOperatorExpr(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPrefixOperatorExpr(Sequence<PlainAtom> text) : 
            base(text)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPrefixOperatorExpr(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPrefixOperatorExpr(PlainAtom node) : 
            base(node)
    {
    }
    #endregion
  }
}
