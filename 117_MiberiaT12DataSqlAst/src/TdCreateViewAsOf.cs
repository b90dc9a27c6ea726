/*
 * Defines an immutable syntax-tree node with two keywords, Aas and Of, and a function expression,
 * along with its error-node factory, serializer and mutable builder. Parsers create it through the
 * internal constructors, which reject null children. GetSlot and SlotCount expose the three
 * children by position. Copy, Replace and Builder.BuildImpl never change an existing node; they
 * all get a new one from TdEmit.Instance. The serializer writes the children and reads them back
 * in one fixed order, then rebuilds the node through the unvalidated filler constructor.
 */
using System;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  public class TdCreateViewAsOf : SqlCompound, IT12DataAst
  {
    #region Members

    /// <summary>
    /// The validated constructors guarantee these three children are non-null. The filler
    /// constructor does not check them, and the error-node constructors leave them null.
    /// </summary>
    public readonly SqlKeyword Aas;
    public readonly SqlKeyword Of;
    public readonly SqlFunctionExpr Expression;

    #endregion

    public const String NodeName = "CreateViewAsOf";

    static readonly Nil InitToken;

    static NodeFactory factory;

    /// <summary>
    /// Reading TdLanguageServices.InitToken here runs that type's static initialization before any
    /// node of this type is created; each instance constructor then touches InitToken.
    /// </summary>
    static TdCreateViewAsOf()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    #region Constructors and Factory

    /// <summary>
    /// MemberValidation runs inside the constructor initializer and either throws or returns true,
    /// so the conditional always passes aas through unchanged, and the null check happens before
    /// any base constructor runs.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCreateViewAsOf(SqlKeyword aas, SqlKeyword of, SqlFunctionExpr expression)
      : this(MemberValidation(aas, of, expression) ? aas : null, of, expression, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword aas, SqlKeyword of, SqlFunctionExpr expression)
    {
      // Checks Aas, then Of, then Expression, and names only the first null one; with Of and
      // Expression both null, the exception names Of.
      String paramName = aas == null ? "Aas" : of == null ? "Of" : expression == null ? "Expression" : null;
      if (paramName != null)
        throw new ArgumentNullException(paramName, "TdCreateViewAsOf must not contain null members.");

      return true;
    }

    /// <summary>
    /// The unused __filler argument only gives this unvalidated overload its own signature. The
    /// serializer calls it, and it passes 0 to the base constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateViewAsOf(SqlKeyword aas, SqlKeyword of, SqlFunctionExpr expression, int __filler)
      : base(0)
    {
      _ = InitToken;
      Aas = aas;
      Of = of;
      Expression = expression;
    }

    /// <summary>
    /// Validates the same way, then chains to the located constructor, which passes isError false
    /// to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCreateViewAsOf(
      SqlKeyword aas,
      SqlKeyword of,
      SqlFunctionExpr expression,
      ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(aas, of, expression) ? aas : null, of, expression) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateViewAsOf(
      ref LocationInfo locationInfo,
      SqlKeyword aas,
      SqlKeyword of,
      SqlFunctionExpr expression)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Aas = aas;
      Of = of;
      Expression = expression;
    }
    
    /// <summary>
    /// The error-node constructors set no children, so Aas, Of and Expression stay null; the
    /// overload taking only a location always passes isError true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateViewAsOf(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCreateViewAsOf(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCreateViewAsOf(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateViewAsOf(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Int32 AstType { get { return TdConstants.CreateViewAsOf; } }

    /// <summary>
    /// Index 0 is Aas, 1 is Of and 2 is Expression; any other index throws, so SlotCount must stay
    /// at 3 while this mapping is unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      switch (index)
      {
      case 0:
        return slot.Fill(Aas);
      case 1:
        return slot.Fill(Of);
      case 2:
        return slot.Fill(Expression);
      default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Int32 SlotCount { get { return 3; } }

    #endregion

    #region Node Building Methods
    
    /// <summary>
    /// Creates the factory on first read and returns the same instance afterwards.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdCreateViewAsOf, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdCreateViewAsOf, Builder>
    {
      protected override TdCreateViewAsOf CreateErrorNode(ref LocationInfo location)
      {
        return new TdCreateViewAsOf(ref location);
      }

      protected override TdCreateViewAsOf CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdCreateViewAsOf(text);
      }

      public override TdCreateViewAsOf.Builder CreateBuilder(TdCreateViewAsOf node)
      {
        return new TdCreateViewAsOf.Builder(node);
      }
    }

    /// <summary>
    /// Aas and Of are always reused; a null expression keeps the current Expression, so a copy can
    /// change only the expression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdCreateViewAsOf Copy(
      SqlFunctionExpr expression = null, 
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdCreateViewAsOf result = 
        TdEmit.Instance.CreateCreateViewAsOf(Aas, Of, expression ?? Expression);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Passes every child through the context and builds a fresh node from the results, even when
    /// no child changes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateCreateViewAsOf(
        ctx.Apply(Aas),
        ctx.Apply(Of),
        ctx.Apply(Expression));
    }
    
    #endregion

    #region Serializer
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate and identified by uniqueKey through Key.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCreateViewAsOf>
    {
      public override Int64 Key { get { return uniqueKey; } }

      protected override void WriteChildren(TdCreateViewAsOf node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Aas);
        ctx.Write(node.Of);
        ctx.Write(node.Expression);
      }

      /// <summary>
      /// The reads follow the order of WriteChildren (Aas, Of, Expression); if either order changes
      /// alone, the casts fail or children are swapped.
      /// </summary>
      protected override TdCreateViewAsOf CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new TdCreateViewAsOf(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlFunctionExpr)ctx.Read(),
          0);
      }
    }
    
    #endregion

    private const Int64 uniqueKey = 639276723623998869L;

    #region Node Builder Class
    
    /// <summary>
    /// Tracks only Expression; Aas and Of reach a built node only on the Origin path, where Copy
    /// reuses them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCreateViewAsOf>
    {
      Member<SqlFunctionExpr> expression;

      /// <summary>
      /// Without an origin the expression member starts empty, and BuildImpl then reports it as
      /// missing.
      /// </summary>
      public Builder(TdCreateViewAsOf origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.expression.Value = origin.Expression;
        }
      }

      public override Int32 TypeId
      {
        get { return TdConstants.CreateViewAsOf; }
      }

      #region Expression
		
      public SqlFunctionExpr Expression
      {
        get { return this.expression.Value; }
        // Null is rejected here, so clearing the expression is not possible through this setter.
        set
        {
          this.expression.SetValue(
            value ?? throw new ArgumentNullException("value", "Expression value can't be null."),
            this);
        }
      }

      /// <summary>
      /// Hands back a child builder bound to the expression member, so the expression can be edited
      /// in place before this builder builds.
      /// </summary>
      public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlFunctionExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlFunctionExpr, TNode, TBuilder>(factory, ref this.expression);
      }

      public SqlFunctionExpr.Builder GetExpressionBuilder()
      {
        return GetExpressionBuilder<SqlFunctionExpr, SqlFunctionExpr.Builder>(SqlFunctionExpr.Factory);
      }
      
      public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlFunctionExpr
      {
        this.expression.SetBuilder(builder, this);
      }
      
      /// <summary>
      /// The proxy reaches the expression member by reference through the lambda, not through a
      /// copy of it.
      /// </summary>
      public MemberProxy<SqlFunctionExpr> GetExpressionSlot()
      {
        return CreateMemberProxy<Builder, SqlFunctionExpr>(
          this,
          builder => ref builder.expression);
      }

      #endregion

#region Building

      /// <summary>
      /// With an origin, only the expression and the copy-tracker token are replaced. Without one,
      /// TdEmit builds the node from the expression and the builder's Comments. An
      /// ArgumentNullException from that call becomes a missing-member exception.
      /// </summary>
      protected override TdCreateViewAsOf BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
            this.expression.GetValue(),
            this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return 
              TdEmit.Instance.CreateViewAsOf(
                this.expression.GetValue(),
                Comments);
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }

#endregion
    }
    
    #endregion

    #region Semantic Methods

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

    #endregion
  }
}
