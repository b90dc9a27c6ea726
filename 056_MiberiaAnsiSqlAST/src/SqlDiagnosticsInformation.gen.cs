/*
 * Defines the syntax-tree node for one information item inside a GET DIAGNOSTICS list: a simple
 * value specification, an assign-equal token and a name. It also provides the node's slot access,
 * a cached node factory for error nodes and builders, a serializer and a builder. Public creation
 * runs through `SqlEmit`, and the internal constructors reject null members before any field is
 * set. `GetSlot`, `WriteChildren`/`CreateObject`, `Copy` and `Replace` all visit the three
 * children in the same Left, Equals, Right order.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Holds its three children in a fixed order that slot access, serialization and replacement all
  /// rely on; reordering one of them without the others would mismatch slots or corrupt
  /// round-tripped data.
  /// </summary>
  public class SqlInformationItem: SqlDiagnosticsInformation
  {
    public readonly SqlSimpleValueSpecification Left;
    public SqlAssignEqual Equals;
    public readonly SqlName Right;

    ///<summary>Name of this node type. Equals to <c>"InformationItem"</c>.</summary>
    public const string NodeName = "InformationItem";

    [ExcludeFromCodeCoverage]
    internal SqlInformationItem (SqlSimpleValueSpecification left, SqlAssignEqual equals, SqlName right): this (MemberValidation (left, equals, right) ? left: null, equals, right, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation (SqlSimpleValueSpecification left, SqlAssignEqual equals, SqlName right)
    {
      // Reports only the first null member in slot order; for example, a non-null left with null
      // equals and null right gives "Equals" as the exception's parameter name.
      string message =
      left == null ? "Left" :
      equals == null ? "Equals" :
      right == null ? "Right" :
      null;
      if (message != null) throw new ArgumentNullException (message, "SqlInformationItem must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected SqlInformationItem (SqlSimpleValueSpecification left, SqlAssignEqual equals, SqlName right, int __filler): base (0)
    {
      Left = left;
      Equals = equals;
      Right = right;
    }
    [ExcludeFromCodeCoverage]
    internal SqlInformationItem (SqlSimpleValueSpecification left, SqlAssignEqual equals, SqlName right, ref LocationInfo locationInfo): this (ref locationInfo, MemberValidation (left, equals, right) ? left: null, equals, right)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlInformationItem (ref LocationInfo locationInfo, SqlSimpleValueSpecification left, SqlAssignEqual equals, SqlName right): base (ref locationInfo, false)
    {
      Left = left;
      Equals = equals;
      Right = right;
    }
    [ExcludeFromCodeCoverage]
    protected SqlInformationItem (ref LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlInformationItem (Sequence<PlainAtom> text): base (text)
    {
    }
    /// <summary>
    /// Error node at a location, with the base error flag set to true;
    /// `NodeFactory.CreateErrorNode` uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlInformationItem (ref LocationInfo locationInfo): base (ref locationInfo, true)
    {

    }
    [ExcludeFromCodeCoverage]
    protected SqlInformationItem (PlainAtom node): base (node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SqlConstants.InformationItem;
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill (Left);
        case 1: return slot.Fill (Equals);
        case 2: return slot.Fill (Right);
        default: throw new ArgumentException ("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }
    /// <summary>
    /// Cached on first read of `Factory` and reused afterwards.
    /// </summary>
    static NodeFactory factory;
	
    /// <summary>
    /// Get a <see cref="Factory{TNode, TBuilder}"/> instance for <see cref="SqlInformationItem"/> node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlInformationItem, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory ());
      }
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<SqlInformationItem, Builder>
    {
      protected override SqlInformationItem CreateErrorNode (ref LocationInfo location)
      {
        return new SqlInformationItem (ref location);
      }
      protected override SqlInformationItem CreateErrorNode (Sequence<PlainAtom> text)
      {
        return new SqlInformationItem (text);
      }
      public override Builder CreateBuilder (SqlInformationItem node)
      {
        return new Builder (node);
      }
    }
    /// <summary>
    /// Returned as this serializer's `Key`; the shown code uses it nowhere else.
    /// </summary>
    const long uniqueKey = 639276723485649816;
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<SqlInformationItem>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      /// <summary>
      /// Write order must match the read order in `CreateObject`.
      /// </summary>
      protected override void WriteChildren (SqlInformationItem node, SerializerContext ctx)
      {
        ctx.Write (node.Left);
        ctx.Write (node.Equals);
        ctx.Write (node.Right);
      }
      protected override SqlInformationItem CreateObject (SerializerContext ctx)
      {
        // Reads the children back in the order they were written and uses the unvalidated
        // constructor, so the casts fail if the stream holds other node types at these positions.
        return new SqlInformationItem ((SqlSimpleValueSpecification) ctx.Read (), (SqlAssignEqual) ctx.Read (), (SqlName) ctx.Read (), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SqlInformationItem>
    {
      /// <summary>
      /// Seeds each member from the origin node so that an unchanged builder rebuilds the same
      /// children.
      /// </summary>
      public Builder (SqlInformationItem origin = null) : base (origin)
      {
        if (origin != null)
        {
          left.Value = origin.Left;
          equals.Value = origin.Equals;
          right.Value = origin.Right;
        }
      }
      public override int TypeId
      {
        get
        {
          return SqlConstants.InformationItem;
        }
      }
      BaseBuilder.Member<SqlSimpleValueSpecification> left;
      public SqlSimpleValueSpecification Left
      {
        get
        {
         return left.Value;
        }
        set
        {
         // Setting null throws instead of clearing the member, so a builder member can only be
         // replaced, never removed.
         left.SetValue (value ?? throw new ArgumentNullException ("value", "Left value can't be null."), this);
        }
      }
      public TBuilder GetLeftBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlSimpleValueSpecification where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
       // Returns a nested builder for the Left member through the base builder's ref-based lookup,
       // so edits made through it feed back into this builder's `left`.
       return ((BaseBuilder.IBaseBuilder) this).GetBuilder (factory, ref left);
      }

      public void SetLeftBuilder<TNode> (IAstBuilder<TNode> builder) where TNode: SqlSimpleValueSpecification
      {
       left.SetBuilder (builder, this);
      }
      public MemberProxy<SqlSimpleValueSpecification> GetLeftSlot ()
      {
        // The ref-returning lambda lets the proxy read and write the `left` field in place instead
        // of working on a copy of the member struct.
        return CreateMemberProxy<Builder, SqlSimpleValueSpecification> (this, builder => ref builder.left);
      }
      BaseBuilder.Member<SqlAssignEqual> equals;
      public SqlAssignEqual Equals
      {
        get
        {
         return equals.Value;
        }
        set
        {
         equals.SetValue (value ?? throw new ArgumentNullException ("value", "Equals value can't be null."), this);
        }
      }
      public TBuilder GetEqualsBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlAssignEqual where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
       return ((BaseBuilder.IBaseBuilder) this).GetBuilder (factory, ref equals);
      }

      public void SetEqualsBuilder<TNode> (IAstBuilder<TNode> builder) where TNode: SqlAssignEqual
      {
       equals.SetBuilder (builder, this);
      }
      public MemberProxy<SqlAssignEqual> GetEqualsSlot ()
      {
        return CreateMemberProxy<Builder, SqlAssignEqual> (this, builder => ref builder.equals);
      }
      BaseBuilder.Member<SqlName> right;
      public SqlName Right
      {
        get
        {
         return right.Value;
        }
        set
        {
         right.SetValue (value ?? throw new ArgumentNullException ("value", "Right value can't be null."), this);
        }
      }
      public TBuilder GetRightBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
       return ((BaseBuilder.IBaseBuilder) this).GetBuilder (factory, ref right);
      }

      public void SetRightBuilder<TNode> (IAstBuilder<TNode> builder) where TNode: SqlName
      {
       right.SetBuilder (builder, this);
      }
      public MemberProxy<SqlName> GetRightSlot ()
      {
        return CreateMemberProxy<Builder, SqlName> (this, builder => ref builder.right);
      }
      protected override SqlInformationItem BuildImpl ()
      {
        // With an origin, only the builder's member values are passed to `Copy`, which keeps the
        // origin's child wherever a value comes back null.
        if (Origin != null) return Origin.Copy(left: left.GetValue(), equals: equals.GetValue(), right: right.GetValue(), trackerTokenSource: CopyTrackerToken);
        try
        {
          // Without an origin, all three members must be set; the null check in creation surfaces
          // as ArgumentNullException, which is turned into the builder's missing-member exception.
          return SqlEmit.Instance.InformationItem (left.GetValue(), equals.GetValue(), right.GetValue());
        }
        catch (ArgumentNullException missing)
        {
          throw GetMissingMemberException (missing);
        }
      }
    }

    ///<summary>
    ///Makes a copy of this <see cref="SqlInformationItem"/> node, replacing the specified members if provided.
    ///</summary>
    [ExcludeFromCodeCoverage]
    public SqlInformationItem Copy (SqlSimpleValueSpecification left = null, SqlAssignEqual equals = null, SqlName right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Each argument falls back to the current child via `??`, so passing null keeps that member;
      // a member cannot be cleared through `Copy`.
      var result = SqlEmit.Instance.CreateInformationItem (left ?? Left, equals ?? Equals, right ?? Right);
      TrackCopy (result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
      // Applies the replacer to each child in slot order and builds a fresh node from the results.
      return SqlEmit.Instance.CreateInformationItem (ctx.Apply(Left), ctx.Apply(Equals), ctx.Apply(Right));
    }
  }
}
