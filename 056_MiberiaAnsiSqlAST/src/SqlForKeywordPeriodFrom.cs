/*
 * Represents a parsed FOR … time clause that names a period with FROM and TO. It holds six
 * children in a fixed order: the inherited FOR keyword and system/business time keyword, then the
 * FROM keyword, the first point-in-time expression, the TO keyword and the second expression. The
 * public-facing internal constructors check for nulls before chaining to protected ones that only
 * assign fields. GetSlot, the serializer and Replace all walk the children in that same order.
 * Copy and the nested Builder rebuild nodes through SqlEmit, where the Builder tracks the editable
 * members: the time keyword kind and the two expressions.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;



namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// The SqlForKeywordPeriodFrom class.
  /// </summary>
  public class SqlForKeywordPeriodFrom : SqlForKeywordTime
  {

    /// <summary>
    /// Field From.
    /// </summary>
    public readonly SqlKeyword From;
    /// <summary>
    /// Field PointInTime1.
    /// </summary>
    public readonly SqlExpr PointInTime1;
    /// <summary>
    /// Field To.
    /// </summary>
    public readonly SqlKeyword To;
    /// <summary>
    /// Field PointInTime2.
    /// </summary>
    public readonly SqlExpr PointInTime2;

    /// <summary>
    /// Name of this node type.
    /// </summary>
    public new const string NodeName = "ForKeywordPeriodFrom";

    /// <summary>
    /// Serialization key returned by the nested Serializer's Key property, which pairs serialized
    /// data with this node type.
    /// </summary>
    private const long uniqueKey = 639276723485821502L;


    /// <summary>
    /// Creates a new SqlForKeywordPeriodFrom.
    /// If a member in the original node is null, then its value must be supplied in the function.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlForKeywordPeriodFrom(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr pointInTime1, SqlKeyword to, SqlExpr pointInTime2):this(MemberValidation(@for, systemTime, from, pointInTime1, to, pointInTime2)?@for:null, systemTime, from, pointInTime1, to, pointInTime2, 0)
    {
    }

    /// <summary>
    /// Check member nullability.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr pointInTime1, SqlKeyword to, SqlExpr pointInTime2)
    {
      // The chained conditional reports only the first null member, in declaration order. For
      // example, if both from and to are null, the exception's parameter name is "From".
      if (((@for == null) ? "For" : (systemTime == null) ? "SystemTime" : (from == null) ? "From" : (pointInTime1 == null) ? "PointInTime1" : (to == null) ? "To" : (pointInTime2 == null) ? "PointInTime2" : null) is var fld && fld != null)
      {
        throw new ArgumentNullException(fld, "SqlForKeywordPeriodFrom must not contain null members.");
      }
      // Returning true lets the call sit inside a constructor-chaining expression, so validation
      // runs before any base constructor. The @for argument then passes through unchanged.
      return true;
    }

    /// <summary>
    /// The unused int parameter only tells this overload apart from the validating internal
    /// constructor with the same member list. Calls that reach it, such as Serializer.CreateObject,
    /// skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlForKeywordPeriodFrom(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr pointInTime1, SqlKeyword to, SqlExpr pointInTime2, int __filler) : base(@for, systemTime, 0)
    {
      From = from;
      PointInTime1 = pointInTime1;
      To = to;
      PointInTime2 = pointInTime2;
    }

    /// <summary>
    /// Same null check as the plain internal constructor, but it also records source location
    /// through the protected location overload.
    /// </summary>
    [ExcludeFromCodeCoverage] internal SqlForKeywordPeriodFrom(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr pointInTime1, SqlKeyword to, SqlExpr pointInTime2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, systemTime, from, pointInTime1, to, pointInTime2)?@for:null, systemTime, from, pointInTime1, to, pointInTime2)
    {
    }

    /// <summary>
    /// Passes the location to the base with isError false, marking this as a well-formed node
    /// rather than an error node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlForKeywordPeriodFrom(ref LocationInfo locationInfo, SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr pointInTime1, SqlKeyword to, SqlExpr pointInTime2) : base(ref locationInfo, @for, systemTime)
    {
      From = from;
      PointInTime1 = pointInTime1;
      To = to;
      PointInTime2 = pointInTime2;
    }

    /// <summary>
    /// Builds a node with location only and no members set; isError chooses whether the base treats
    /// it as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlForKeywordPeriodFrom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage] protected internal SqlForKeywordPeriodFrom(Sequence<PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// Used by NodeFactory.CreateErrorNode: the base receives isError true, and all six member
    /// fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal SqlForKeywordPeriodFrom(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage] protected SqlForKeywordPeriodFrom(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// AstType identifier. May be used during type comparison.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ForKeywordPeriodFrom;

    /// <summary>
    /// Gets a list of the child nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order must match SlotCount, the serializer's WriteChildren order and the argument
      // order in Replace.
      switch (index)
      {
        case 0: return slot.Fill(For);
        case 1: return slot.Fill(SystemTime);
        case 2: return slot.Fill(From);
        case 3: return slot.Fill(PointInTime1);
        case 4: return slot.Fill(To);
        case 5: return slot.Fill(PointInTime2);
        // Any index outside 0 to 5 is rejected.
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Gets the child node count.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    private static NodeFactory factory;
    /// <summary>
    /// Gets the node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlForKeywordPeriodFrom, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Base-class Copy lands here. Passing null for both expressions makes Copy keep the current
    /// PointInTime1 and PointInTime2, so only the time keyword can be overridden this way.
    /// </summary>
    [ExcludeFromCodeCoverage] protected override SqlForKeywordTime CopyForKeywordTime(System.Nullable<SystemBusinessTimeKeyword> systemTime, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(systemTime, null, null, trackerTokenSource);
    }

    /// <summary>
    /// Makes a copy of this node overriding children as well as the supplied properties.
    /// This will create an entire new tree of nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlForKeywordPeriodFrom Copy(System.Nullable<SystemBusinessTimeKeyword> systemTime = default(System.Nullable<SystemBusinessTimeKeyword>), SqlExpr pointInTime1 = null, SqlExpr pointInTime2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // For, From and To are always reused. A null systemTime keeps the existing SystemTime node,
      // while a value builds a fresh keyword node with default comments. Null expressions fall
      // back to the current ones: for example, Copy(pointInTime2: e) keeps PointInTime1 and swaps
      // in e.
      var node = SqlEmit.Instance.CreateForKeywordPeriodFrom(For, !systemTime.HasValue ? SystemTime : SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime.Value, comments: default(Comments)), From, pointInTime1 ?? PointInTime1, To, pointInTime2 ?? PointInTime2);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Rebuilds the node with each child passed through the replacer context, in the same slot
    /// order as GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateForKeywordPeriodFrom(ctx.Apply<SqlKeyword>(For), ctx.Apply<SqlSystemBusinessTimeKeyword>(SystemTime), ctx.Apply<SqlKeyword>(From), ctx.Apply<SqlExpr>(PointInTime1), ctx.Apply<SqlKeyword>(To), ctx.Apply<SqlExpr>(PointInTime2));
    }

    /// <summary>
    /// Error nodes are built through the protected-internal constructors, which set the error flag
    /// and leave every member null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlForKeywordPeriodFrom, Builder>
    {
      protected override SqlForKeywordPeriodFrom CreateErrorNode(ref LocationInfo location)
      {
        return new SqlForKeywordPeriodFrom(ref location);
      }
      protected override SqlForKeywordPeriodFrom CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlForKeywordPeriodFrom(text);
      }

      public override Builder CreateBuilder(SqlForKeywordPeriodFrom node)
      {
        return new Builder(node);
      }
    }


    /// <summary>
    /// Exported as an ISerializerDelegate so it can be discovered through
    /// System.ComponentModel.Composition.
    /// </summary>
    [ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlForKeywordPeriodFrom>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// Write order defines the stream layout that CreateObject reads back.
      /// </summary>
      protected override void WriteChildren(SqlForKeywordPeriodFrom node, SerializerContext ctx)
      {
        ctx.Write(node.For);
        ctx.Write(node.SystemTime);
        ctx.Write(node.From);
        ctx.Write(node.PointInTime1);
        ctx.Write(node.To);
        ctx.Write(node.PointInTime2);
      }

      protected override SqlForKeywordPeriodFrom CreateObject(SerializerContext ctx)
      {
        // Reads the six children in the order they were written. A mismatch would surface as an
        // InvalidCastException from the casts. The 0 selects the non-validating constructor.
        return new SqlForKeywordPeriodFrom((SqlKeyword)ctx.Read(), (SqlSystemBusinessTimeKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Mutable builder base for building instances of SqlForKeywordPeriodFrom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlForKeywordPeriodFrom>
    {

      /// <summary>
      /// Per-type caches for the accessors that hand out a ref to each expression member. They are
      /// created on first use by the slot methods.
      /// </summary>
      private static MemberAccessor<SqlExpr, Builder> _pointInTime1SlotAccessor;
      private static MemberAccessor<SqlExpr, Builder> _pointInTime2SlotAccessor;

      public Builder(SqlForKeywordPeriodFrom origin = null) : base(origin)
      {
        if (origin != null)
        {
          // Only the keyword's Kind is kept, converted to SystemBusinessTimeKeyword. BuildImpl
          // later turns it back into a keyword node.
          systemTime = (SystemBusinessTimeKeyword)origin.SystemTime.Kind;
          _pointInTime1.Value = origin.PointInTime1;
          _pointInTime2.Value = origin.PointInTime2;
        }
      }


      public override int TypeId => SqlConstants.ForKeywordPeriodFrom;
      private SystemBusinessTimeKeyword systemTime;
      public SystemBusinessTimeKeyword SystemTime
      {
        get => systemTime; 
        // Setting the value, even to the same one, marks the builder modified.
        set
        {
          systemTime = value;
          SetModified();
        }
      }

      private Member<SqlExpr>_pointInTime1;
      public SqlExpr PointInTime1
      {
        get => _pointInTime1.Value;
        // Null is rejected here, so an expression can only be replaced, never cleared, through
        // this property.
        set => _pointInTime1.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PointInTime1 value can't be null."), this);
      }
      public TBuilder GetPointInTime1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode:SqlExpr
        where TBuilder:BaseBuilder, IAstBuilder<TNode>
      {
        // Returns a nested builder bound to the PointInTime1 member through the supplied factory.
        return this.GetBuilder(factory, ref this._pointInTime1);
      }
      public void SetPointInTime1Builder<TNode>(IAstBuilder<TNode> builder)
        where TNode:SqlExpr
      {
        // The cast to IAstBuilder<SqlExpr> lets any builder of an SqlExpr subtype occupy this
        // member.
        _pointInTime1.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
      }
      public MemberProxy<SqlExpr> GetPointInTime1Slot()
      {
        // The lambda returns a ref to the builder's own field, so the proxy reads and writes the
        // member in place.
        return CreateMemberProxy<Builder, SqlExpr>(this, _pointInTime1SlotAccessor ?? (_pointInTime1SlotAccessor = new MemberAccessor<SqlExpr, Builder>(x => ref x._pointInTime1)));
      }

      private Member<SqlExpr>_pointInTime2;
      public SqlExpr PointInTime2
      {
        get => _pointInTime2.Value;
        // Same non-null rule as PointInTime1.
        set => _pointInTime2.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PointInTime2 value can't be null."), this);
      }
      public TBuilder GetPointInTime2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode:SqlExpr
        where TBuilder:BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this._pointInTime2);
      }
      public void SetPointInTime2Builder<TNode>(IAstBuilder<TNode> builder)
        where TNode:SqlExpr
      {
        _pointInTime2.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
      }
      public MemberProxy<SqlExpr> GetPointInTime2Slot()
      {
        // Shares the caching pattern of GetPointInTime1Slot, but with its own static accessor.
        return CreateMemberProxy<Builder, SqlExpr>(this, _pointInTime2SlotAccessor ?? (_pointInTime2SlotAccessor = new MemberAccessor<SqlExpr, Builder>(x => ref x._pointInTime2)));
      }

      protected override SqlForKeywordPeriodFrom BuildImpl()
      {
        // With an origin, the node is built as a copy that keeps For, From and To. The time
        // keyword is always passed as a value, so Copy creates a new keyword node even when the
        // kind is unchanged.
        if (Origin != null)
        {
          return Origin.Copy(
              systemTime : (SystemBusinessTimeKeyword?)systemTime,
              pointInTime1 : _pointInTime1.GetValue(),
              pointInTime2 : _pointInTime2.GetValue(),
              trackerTokenSource : CopyTrackerToken
          );
        }
        else
        {
          // Without an origin, all members come from the builder. A null member makes the factory
          // throw ArgumentNullException.
          try
          {
            return SqlEmit.Instance.ForKeywordPeriodFrom(
              systemTime : systemTime,
              pointInTime1 : _pointInTime1.GetValue(),
              pointInTime2 : _pointInTime2.GetValue(),
              comments : Comments
            );
          }
          catch (ArgumentNullException e)
          {
            // Converts the factory's null-argument error into the builder's missing-member
            // exception.
            throw GetMissingMemberException(e);
          }
        }
      }

    }
  }
}
