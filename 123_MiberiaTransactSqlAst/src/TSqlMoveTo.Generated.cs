/*
 * Models a T-SQL MOVE ... TO clause as a node with four readonly children: a MOVE keyword, a
 * source expression, a TO keyword and a target expression. The internal constructors run
 * MemberValidation before handing off to protected constructors that only assign fields, so a null
 * child fails with ArgumentNullException. The error and text constructors skip validation and
 * leave every child null. GetSlot, the nested Serializer and CreateObject all use the same Move,
 * Source, To, Target order. Changes go through Copy, Replace or the nested Builder, and the
 * Builder can only edit the two expressions.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlMoveTo : TSqlCompound
  {
    public readonly TSqlKeyword Move;
    public readonly SqlExpr Source;
    public readonly SqlKeyword To;
    public readonly SqlExpr Target;
    public const string NodeName = "MoveTo";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the nested Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723842369901L;

    /// <summary>
    /// Validation sits inside the this(...) argument list so it runs before any field is assigned.
    /// The conditional always yields move, because MemberValidation either returns true or throws.
    /// The trailing 0 picks the protected overload that takes no location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlMoveTo(
        TSqlKeyword move,
        SqlExpr source,
        SqlKeyword to,
        SqlExpr target)
        : this(
          MemberValidation(move, source, to, target) ? move : default,
          source,
          to,
          target,
          0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TSqlKeyword move,
        SqlExpr source,
        SqlKeyword to,
        SqlExpr target)
    {
      // Picks the first null member in Move, Source, To, Target order. For example, if both source
      // and target are null, the exception names only "Source".
      var arg =
         move == null ? "Move" :
         source == null ? "Source" :
         to == null ? "To" :
         target == null ? "Target" :
         default;

      if (arg != null)
      {
        throw new System.ArgumentNullException(arg, "TSqlMoveTo must not contain null members.");
      }

      return true;
    }
    /// <summary>
    /// Assigns the fields without checks. Serializer.CreateObject calls this constructor directly,
    /// so deserialized nodes are never passed through MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlMoveTo(
        TSqlKeyword move,
        SqlExpr source,
        SqlKeyword to,
        SqlExpr target,
        int __filler)
        : base(0)
    {

      Move = move;
      Source = source;
      To = to;
      Target = target;
    }

    /// <summary>
    /// Same validation as the overload above, but the location info is passed by ref to the
    /// protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlMoveTo(
           TSqlKeyword move,
           SqlExpr source,
           SqlKeyword to,
           SqlExpr target,
          ref LocationInfo locationInfo)
           : this(
              ref locationInfo,
        MemberValidation(move, source, to, target) ? move : default,
        source,
        to,
        target)
    { }

    [ExcludeFromCodeCoverage]
    protected TSqlMoveTo(
            ref LocationInfo locationInfo,
            TSqlKeyword move,
            SqlExpr source,
            SqlKeyword to,
            SqlExpr target)
            : base(ref locationInfo, false)
    {

      Move = move;
      Source = source;
      To = to;
      Target = target;
    }

    /// <summary>
    /// The error and text constructors set no fields and are reached through
    /// NodeFactory.CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlMoveTo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlMoveTo(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlMoveTo(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TSqlMoveTo(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TSqlConstants.MoveTo;
      }
    }

    /// <summary>
    /// Index 0 to 3 map to Move, Source, To, Target, matching SlotCount 4. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Move);
        case 1: return slot.Fill(Source);
        case 2: return slot.Fill(To);
        case 3: return slot.Fill(Target);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    /// <summary>
    /// The NodeFactory is created on first access and reused after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlMoveTo, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Only the two expressions can be swapped; both keywords are carried over from this node. A
    /// null argument means "keep the current child", so Copy cannot clear a member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlMoveTo Copy(
      SqlExpr source = default,
      SqlExpr target = default,
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var result = TSqlEmit.Instance.CreateMoveTo(
        Move,
        source ?? Source,
        To,
        target ?? Target);

      TrackCopy(result, trackerTokenSource);

      return result;
    }

    /// <summary>
    /// Unlike Copy, this applies the context to all four children, keywords included.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateMoveTo(
        ctx.Apply(Move),
        ctx.Apply(Source),
        ctx.Apply(To),
        ctx.Apply(Target));
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlMoveTo, Builder>
    {
      protected override TSqlMoveTo CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlMoveTo(ref location);
      }

      protected override TSqlMoveTo CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlMoveTo(text);
      }

      public override Builder CreateBuilder(TSqlMoveTo node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlMoveTo>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject below, otherwise children would
      /// be cast to the wrong types.
      /// </summary>
      protected override void WriteChildren(TSqlMoveTo node,
                                          SerializerContext ctx)
      {
        ctx.Write(node.Move);
        ctx.Write(node.Source);
        ctx.Write(node.To);
        ctx.Write(node.Target);
      }

      protected override TSqlMoveTo CreateObject(
               SerializerContext ctx)
      {
        return new TSqlMoveTo(
              ((TSqlKeyword)ctx.Read()),
              ((SqlExpr)ctx.Read()),
              ((SqlKeyword)ctx.Read()),
              ((SqlExpr)ctx.Read()),
              0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlMoveTo>
    {
      /// <summary>
      /// Only the expressions are seeded from origin. The keywords live outside the builder and
      /// come either from Origin via Copy or from TSqlEmit.MoveTo.
      /// </summary>
      public Builder(TSqlMoveTo origin = default)
          : base(origin)
      {
        if (origin != null)
        {
          source.Value = origin.Source;
          target.Value = origin.Target;
        }
      }
      public override int TypeId { get { return TSqlConstants.MoveTo; } }
      private Member<SqlExpr> source;
      public SqlExpr Source
      {
        get { return source.Value; }
        // Null is rejected here, so an unset member can only be one that was never assigned.
        set { source.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Source value can't be null."), this); }
      }

      public TBuilder GetSourceBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode: SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref source);
      }

      public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: SqlExpr
      {
        source.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetSourceSlot()
      {
        return CreateMemberProxy(this, b => ref b.source);
      }
      private Member<SqlExpr> target;
      public SqlExpr Target
      {
        get { return target.Value; }
        set { target.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Target value can't be null."), this); }
      }

      public TBuilder GetTargetBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode: SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref target);
      }

      public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: SqlExpr
      {
        target.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetTargetSlot()
      {
        return CreateMemberProxy(this, b => ref b.target);
      }

      /// <summary>
      /// With an Origin, the current member values go to Copy. Copy treats null as "keep", so a
      /// member that is still unset falls back to the origin's child. Without an Origin, a missing
      /// member makes TSqlEmit.MoveTo throw ArgumentNullException, which is converted by
      /// GetMissingMemberException.
      /// </summary>
      protected override TSqlMoveTo BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
                  source.GetValue(),
                  target.GetValue(),
                  CopyTrackerToken);
        }
        try
        {
          return TSqlEmit.Instance.MoveTo(
                  source.GetValue(),
                  target.GetValue(),
                  Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
