/*
 * Implements the SET assignment statement node, whose four children sit in slot order Set, Left,
 * Equal, Right. The internal constructors reject any null member before chaining to the protected
 * constructors that store them, while the error-node constructors leave the members unset. Copy,
 * Replace and the builder create nodes through TdEmit, and the builder exposes only Left and
 * Right. The nested serializer writes and reads the four children in one fixed order, and Services
 * ties the node to the T12Data language services.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using ComposableAttribute = System.ComponentModel.Composition.ExportAttribute;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast {
  [ExcludeFromCodeCoverage]
  public partial class TdAssignmentStat
  {
    private static readonly Nil InitToken;
    private const long uniqueKey = 639276723623936324L;

    /// <summary>
    /// The static constructor fetches the shared token once for the type, before any instance is
    /// constructed.
    /// </summary>
    static TdAssignmentStat()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    internal TdAssignmentStat(SqlKeyword @set, SqlName left, SqlOperator equal, SqlExpr right)
      : this(MemberValidation(@set, left, equal, right) ? @set : null, left, equal, right, 0)
    { }

    private static bool MemberValidation(SqlKeyword @set, SqlName left, SqlOperator equal, SqlExpr right)
    {
      var parameterName = @set == null ? "Set" :
                          left == null ? "Left" :
                          equal == null ? "Equal" :
                          right == null ? "Right" :

        null;
      if (parameterName != null)
      {
        throw new ArgumentNullException(parameterName, "TdAssignmentStat must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int parameter is unused and only separates this unchecked constructor from the
    /// validating overload. The serializer calls it, so deserialized nodes skip the null check.
    /// </summary>
    protected TdAssignmentStat(SqlKeyword @set, SqlName left, SqlOperator equal, SqlExpr right, int __filler)
      : base(0)
    {
      // This is a discarded read of the token set by the static constructor, and every instance
      // constructor repeats it.
      _ = InitToken;
      Set = @set;
      Left = left;
      Equal = equal;
      Right = right;
    }

    internal TdAssignmentStat(SqlKeyword @set, SqlName left, SqlOperator equal, SqlExpr right, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@set, left, equal, right) ? @set : null, left, equal, right)
    {}
    protected TdAssignmentStat(ref LocationInfo locationInfo, SqlKeyword @set, SqlName left, SqlOperator equal, SqlExpr right)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Set = @set;
      Left = left;
      Equal = equal;
      Right = right;
    }

    protected TdAssignmentStat(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    protected internal TdAssignmentStat(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error-node constructor: it passes isError true to the base and leaves all four members null.
    /// </summary>
    protected internal TdAssignmentStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    protected TdAssignmentStat(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    protected override int AstType => TdConstants.AssignmentStat;
    
    /// <summary>
    /// Maps indices 0 to 3 to the members in declaration order. Anything else throws, which matches
    /// SlotCount of 4.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill(Set);
        case 1: return slot.Fill(Left);
        case 2: return slot.Fill(Equal);
        case 3: return slot.Fill(Right);
      }
      throw new ArgumentException("Index out of bounds");
    }

    protected override int SlotCount => 4;
    private static NodeFactory factory;
    /// <summary>
    /// The factory is created on first access and reused afterwards.
    /// </summary>
    public static Factory<TdAssignmentStat, Builder> Factory => factory ?? (factory = new NodeFactory());

    private class NodeFactory : Factory<TdAssignmentStat, Builder> {
      protected override TdAssignmentStat CreateErrorNode(ref LocationInfo location)
      {
        return new TdAssignmentStat(ref location);
      }
      protected override TdAssignmentStat CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdAssignmentStat(text);
      }

      public override Builder CreateBuilder(TdAssignmentStat node)
      {
        return new Builder(node);
      }
    }
     /// <summary>
     /// Only Left and Right can be replaced, and a null argument keeps the current value through
     /// ??. Set and Equal are always reused, and TrackCopy records the copy against
     /// trackerTokenSource.
     /// </summary>
     public TdAssignmentStat Copy(
      SqlName left = null,
      SqlExpr right = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = TdEmit.Instance.CreateAssignmentStat(
      Set,
      left ?? Left,
      Equal,
      right ?? Right);

      TrackCopy(copy, trackerTokenSource);

      return copy;
    }

    /// <summary>
    /// Applies the replacer context to all four children in slot order and builds a new node from
    /// the results.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateAssignmentStat(
      ctx.Apply(Set),
      ctx.Apply(Left),
      ctx.Apply(Equal),
      ctx.Apply(Right));
    }

    public override LanguageServices Services
    {
      get { return TdLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    [ComposableAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdAssignmentStat>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// This write order must match the read order and the casts in CreateObject, which are Set,
      /// Left, Equal, Right.
      /// </summary>
      protected override void WriteChildren(TdAssignmentStat node, SerializerContext ctx) {
        ctx.Write(node.Set);
        ctx.Write(node.Left);
        ctx.Write(node.Equal);
        ctx.Write(node.Right);
      }

      protected override TdAssignmentStat CreateObject(SerializerContext ctx) {
        return new TdAssignmentStat(
        (SqlKeyword)ctx.Read(),
        (SqlName)ctx.Read(),
        (SqlOperator)ctx.Read(),
        (SqlExpr)ctx.Read(),
        0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdAssignmentStat>
    {
      /// <summary>
      /// These slots can be filled either with a node value through SetValue or with a nested
      /// builder through SetBuilder.
      /// </summary>
      BaseBuilder.Member<SqlName> left;
      BaseBuilder.Member<SqlExpr> right;

      /// <summary>
      /// Starts from the origin's Left and Right, so slots that are never touched reproduce the
      /// origin.
      /// </summary>
      public Builder(TdAssignmentStat origin = null) 
      : base(origin)
      {
        if (origin != null) {
          left.Value = origin.Left;
          right.Value = origin.Right;
        }
      }

      public override int TypeId => TdConstants.AssignmentStat;

      public SqlName Left
      {
        get { return left.Value; }
        set {
          // Unlike TdAssignNumber's builder, this setter rejects null even when the builder has an
          // origin.
          left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
        }
      }
      
      /// <summary>
      /// Gets a builder for the Left slot through factory, and passes the slot field by ref to
      /// GetBuilder.
      /// </summary>
      public TBuilder GetLeftBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref left);
      }
      
      public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        left.SetBuilder(builder, this);
      }

      /// <summary>
      /// The ref-returning lambda points the proxy at this builder's own left field rather than at
      /// a copy of it.
      /// </summary>
      public MemberProxy<SqlName> GetLeftSlot() {
        return CreateMemberProxy(this, _ => ref _.left);
      }

      public SqlExpr Right
      {
        get { return right.Value; }
        set {
          right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
        }
      }
      
      public TBuilder GetRightBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref right);
      }
      
      public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
      {
        right.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetRightSlot() {
        return CreateMemberProxy(this, _ => ref _.right);
      }

      /// <summary>
      /// GetValue resolves each slot. With an origin, the result is a Copy carrying the
      /// copy-tracker token. Otherwise TdEmit builds a new node with the collected Comments, and an
      /// ArgumentNullException is turned into the missing-member exception.
      /// </summary>
      protected override TdAssignmentStat BuildImpl()
      {
        if (Origin != null) {
          return Origin.Copy(
          left.GetValue(),
          right.GetValue(),
          CopyTrackerToken);
        }
        else {
          try {
            return TdEmit.Instance.AssignmentStat(
            left.GetValue(),
            right.GetValue(),
            Comments);
          }
          catch (ArgumentNullException e) {
            throw GetMissingMemberException(e);
          }
        }
      }
    }
  }
}
