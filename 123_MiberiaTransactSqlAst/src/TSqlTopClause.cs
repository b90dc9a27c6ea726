/*
 * Defines the syntax-tree node for a T-SQL TOP clause: a TOP keyword, a required expression, an
 * optional PERCENT keyword and an optional WITH TIES part. Nodes are immutable, and changed
 * versions come from Copy, from Replace (which passes every member through a replacer context) or
 * from the nested Builder. The public constructors check the two required members first and then
 * hand off to protected constructors that only assign fields. The slot accessors and the
 * serializer both treat the members in the same order: Top, Expression, Percent, WithTies.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
  [CategoryAttribute("Query", true, false)]
  [GrammarElement("TOP", true, false)]
  public class TSqlTopClause
    : TSqlCompound
    , ISqlSelectBodyStartOption
  {
    public readonly TSqlKeyword Top;
    public readonly SqlExpr Expression;
    public readonly Option<SqlKeyword> Percent;
    public readonly Option<SqlWithTies> WithTies;

    public const string NodeName = "TopClause";

    /// <summary>
    /// Created on first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    private const long uniqueKey = 639276723842606295L;

    [ExcludeFromCodeCoverage]
    internal TSqlTopClause(TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies)
      : this(MemberValidation(top, expression) ? top : null, expression, percent, withTies, 0)
    {
    }

    /// <summary>
    /// Returns true or throws, so that it can run inside a constructor initializer before the call
    /// is handed on. Top is checked before Expression, so when both are null the exception names
    /// "Top". Percent and WithTies are Options and are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword top, SqlExpr expression)
    {
      string missing = top == null ? "Top" : expression == null ? "Expression" : null;
      if (missing != null)
      {
        throw new ArgumentNullException(missing, "TSqlTopClause must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int exists only so this overload has a different signature from the internal
    /// constructor with the same four members. It does no null checking; the serializer calls it
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlTopClause(TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies, int __filler)
      : base(0)
    {
      Top = top;
      Expression = expression;
      Percent = percent;
      WithTies = withTies;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlTopClause(TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(top, expression) ? top : null, expression, percent, withTies)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTopClause(ref LocationInfo locationInfo, TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies)
      : base(ref locationInfo, false)
    {
      Top = top;
      Expression = expression;
      Percent = percent;
      WithTies = withTies;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTopClause(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlTopClause(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlTopClause(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTopClause(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TSqlConstants.TopClause; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indices follow member order and must stay in step with SlotCount (4); any other index
      // throws.
      switch (index)
      {
        case 0:
          return slot.Fill((Atom)Top);
        case 1:
          return slot.Fill((ICompound)Expression);
        case 2:
          // Optional members fill the slot through their Option, so an absent PERCENT or WITH TIES
          // is still reported for its index.
          return Percent.Fill(ref slot);
        case 3:
          return WithTies.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 4; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlTopClause, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null argument keeps the current member. Percent is a flag: true puts in the PERCENT
    /// keyword and false removes it, so a node with PERCENT copied with percent: false has no
    /// Percent. An empty Option passed as withTies drops WITH TIES, while null keeps it. Top always
    /// comes from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTopClause Copy(SqlExpr expression = null, bool? percent = null, Option<SqlWithTies>? withTies = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TSqlTopClause copy = TSqlEmit.Instance.CreateTopClause(
        Top,
        expression ?? Expression,
        percent.HasValue
          ? (percent.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Percent : (Option<SqlKeyword>)Option.Empty)
          : Percent,
        withTies.HasValue ? withTies.Value : WithTies);
      // Links the new node to this one, using the optional token source.
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateTopClause(
        ctx.Apply<TSqlKeyword>(Top),
        ctx.Apply<SqlExpr>(Expression),
        ctx.Apply<SqlKeyword>(Percent),
        ctx.Apply<SqlWithTies>(WithTies));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlTopClause, Builder>
    {
      protected override TSqlTopClause CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlTopClause(ref location);
      }

      protected override TSqlTopClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlTopClause(text);
      }

      public override Builder CreateBuilder(TSqlTopClause node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlTopClause>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order here must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(TSqlTopClause node, SerializerContext ctx)
      {
        ctx.Write<TSqlKeyword>(node.Top);
        ctx.Write<SqlExpr>(node.Expression);
        node.Percent.Serialize(ctx);
        node.WithTies.Serialize(ctx);
      }

      protected override TSqlTopClause CreateObject(SerializerContext ctx)
      {
        // Goes through the filler constructor, so deserialized members are not null-checked.
        return new TSqlTopClause(
          (TSqlKeyword)ctx.Read(),
          (SqlExpr)ctx.Read(),
          Option<SqlKeyword>.Read(ctx),
          Option<SqlWithTies>.Read(ctx),
          0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlTopClause>
    {
      /// <summary>
      /// The builder does not store Top. It comes from Origin through Copy, or it is left to
      /// TSqlEmit.TopClause when there is no Origin.
      /// </summary>
      private BaseBuilder.Member<SqlExpr> expression;
      private bool? percent;
      private BaseBuilder.Member<SqlWithTies> withTies;

      public Builder(TSqlTopClause origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Seeds the members from the origin so that an unchanged builder reproduces it.
          expression.Value = origin.Expression;
          if (origin.Percent.HasValue)
          {
            // Set only when the origin has PERCENT, so it becomes true. Otherwise it stays null,
            // which Copy reads as "keep the current value".
            percent = origin.Percent.HasValue;
          }
          if (origin.WithTies.HasValue)
          {
            withTies.Value = origin.WithTies.Value;
          }
        }
      }

      public override int TypeId
      {
        get { return TSqlConstants.TopClause; }
      }

      public SqlExpr Expression
      {
        get { return expression.Value; }
        // Null is rejected here, because Expression is a required member of the node.
        set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this); }
      }

      public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
      }

      public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
      {
        expression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
      }

      public MemberProxy<SqlExpr> GetExpressionSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);
      }

      public bool? Percent
      {
        get { return percent; }
        set
        {
          percent = value;
          SetModified();
        }
      }

      public SqlWithTies WithTies
      {
        get { return withTies.Value; }
        set { withTies.SetValue(value, this); }
      }

      public TBuilder GetWithTiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlWithTies
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlWithTies, TNode, TBuilder>(factory, ref withTies);
      }

      public void SetWithTiesBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlWithTies
      {
        withTies.SetBuilder((IAstBuilder<SqlWithTies>)builder, this);
      }

      public MemberProxy<SqlWithTies> GetWithTiesSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, SqlWithTies>(this, builder => ref builder.withTies);
      }

      /// <summary>
      /// With an Origin, a null expression keeps the original one. WithTies is always wrapped in an
      /// Option, so Copy always replaces it with the builder's current state (a child builder's
      /// result comes first, then the stored value). That state was seeded from the origin, so it
      /// carries over unless it was changed.
      /// </summary>
      protected override TSqlTopClause BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
            expression.GetValue(),
            percent,
            Option.New<SqlWithTies>(((IBuilder<SqlWithTies>)withTies.Builder)?.Build() ?? withTies.Value),
            CopyTrackerToken);
        }
        // Without an Origin, TSqlEmit reports a missing required member as ArgumentNullException,
        // which is turned into the builder's missing-member error.
        try
        {
          return TSqlEmit.Instance.TopClause(
            expression.GetValue(),
            percent,
            ((IBuilder<SqlWithTies>)withTies.Builder)?.Build() ?? withTies.Value,
            Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
