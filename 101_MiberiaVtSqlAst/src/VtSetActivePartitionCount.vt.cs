/*
 * Defines an immutable syntax-tree node for an ALTER TABLE SET action that pairs a keyword with an
 * expression value. The checking constructors require both children, tree walkers see them as
 * slots 0 and 1, and the Serializer writes them in that order. The Builder tracks only the
 * expression, either directly or as a nested builder. When built, it copies its origin with the
 * current value, or it has VtEmit create the whole node, keyword included.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Vt.Sql.Ast
{
  public class VtSetActivePartitionCount : VtAlterTableSetAction
  {
    public readonly VtKeyword ActivePartitionCount;
    public readonly Miberia.AnsiSql.AST.SqlExpr Value;

    public const String NodeName = "SetActivePartitionCount";

    [ExcludeFromCodeCoverage]
    internal VtSetActivePartitionCount(VtKeyword activePartitionCount,Miberia.AnsiSql.AST.SqlExpr value)
      : this(MemberValidation(activePartitionCount,value) ? activePartitionCount : null, value, 0)
    { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(VtKeyword activePartitionCount, Miberia.AnsiSql.AST.SqlExpr value)
    {
      // ActivePartitionCount is checked first, so when both are null the exception names it rather
      // than Value.
      string missing = activePartitionCount == null ? "ActivePartitionCount" : value == null ? "Value" : null;
      if (missing != null)
        throw new ArgumentNullException(missing, "VtSetActivePartitionCount must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only sets this overload apart from the validating one. It stores both members
    /// without checks, and the Serializer's CreateObject relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSetActivePartitionCount(VtKeyword activePartitionCount, Miberia.AnsiSql.AST.SqlExpr value, int __filler)
      : base(0)
    {
      this.ActivePartitionCount = activePartitionCount;
      this.Value = value;
    }

    [ExcludeFromCodeCoverage]
    internal VtSetActivePartitionCount(VtKeyword activePartitionCount, Miberia.AnsiSql.AST.SqlExpr value, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(activePartitionCount,value) ? activePartitionCount : null, value)
    { }

    [ExcludeFromCodeCoverage]
    protected VtSetActivePartitionCount(ref LocationInfo locationInfo, VtKeyword activePartitionCount, Miberia.AnsiSql.AST.SqlExpr value)
      : base(ref locationInfo, false)
    {
      this.ActivePartitionCount = activePartitionCount;
      this.Value = value;
    }

    /// <summary>
    /// The error forms leave both members null. The text overload keeps the raw atoms, and the
    /// location overload with no flag passes true as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSetActivePartitionCount(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal VtSetActivePartitionCount(Zenletia.Common.AST.Sequence<PlainAtom> text)
      : base(text)
    { }

    [ExcludeFromCodeCoverage]
    protected internal VtSetActivePartitionCount(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    { }

    [ExcludeFromCodeCoverage]
    protected VtSetActivePartitionCount(PlainAtom node)
      : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => VtConstants.SetActivePartitionCount;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot)
    {
      // Slot 0 is the keyword and slot 1 the expression, which matches SlotCount of 2; any other
      // index throws.
      switch (index)
      {
        case 0:
          return (slot.Fill(this.ActivePartitionCount));
        case 1:
          return (slot.Fill(this.Value));
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// The factory is created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Generated code.")]
    public static new Factory<VtSetActivePartitionCount, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<VtSetActivePartitionCount, Builder>
    {
      protected override VtSetActivePartitionCount CreateErrorNode( ref LocationInfo location)
      {
        return new VtSetActivePartitionCount( ref location);
      }
      protected override VtSetActivePartitionCount CreateErrorNode( Zenletia.Common.AST.Sequence<PlainAtom> text)
      {
        return new VtSetActivePartitionCount( text);
      }

      public override Builder CreateBuilder( VtSetActivePartitionCount node)
      {
        return new Builder( node);
      }
    }

    const long uniqueKey = 639276723730540921L;
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtSetActivePartitionCount>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order must match the reads in CreateObject, which cast the first item to
      /// VtKeyword and the second to SqlExpr.
      /// </summary>
      protected override void WriteChildren( VtSetActivePartitionCount node, SerializerContext ctx)
      {
        ctx.Write(node.ActivePartitionCount);
        ctx.Write(node.Value);
      }

      protected override VtSetActivePartitionCount CreateObject( SerializerContext ctx)
      {
        return new VtSetActivePartitionCount( (VtKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new VtSetActivePartitionCount Copy(Miberia.AnsiSql.AST.SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null value keeps the current expression, and the keyword is always reused. So Copy()
      // gives a node with the same children, and Copy(e) swaps only the expression.
      VtSetActivePartitionCount copy = VtEmit.Instance.CreateSetActivePartitionCount(this.ActivePartitionCount, value ?? this.Value);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
      return VtEmit.Instance.CreateSetActivePartitionCount(ctx.Apply<VtKeyword>(this.ActivePartitionCount), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Value));
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<VtSetActivePartitionCount>
    {
      /// <summary>
      /// This member holds the expression set through Value, or a nested builder set through
      /// SetValueBuilder or GetValueBuilder.
      /// </summary>
      Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> value;

      public Builder( VtSetActivePartitionCount origin = null)
        : base(origin)
      {
        if (this.Origin != null)
        {
          // The member is seeded from the origin, so an untouched builder keeps the original
          // expression.
          this.value.Value = origin.Value;
        }
      }

      public override int TypeId => VtConstants.SetActivePartitionCount;
      public Miberia.AnsiSql.AST.SqlExpr Value
      {
        get
        {
          return this.value.Value;
        }
        set
        {
          // Null is rejected at once with an ArgumentNullException naming value; to clear or
          // replace the expression, set another node or a builder.
          this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
        }
      }

      /// <summary>
      /// The value member is passed by reference to GetBuilder, so the builder obtained from the
      /// factory is tied to this member.
      /// </summary>
      public TBuilder GetValueBuilder<TNode, TBuilder>( Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
              where TNode : Miberia.AnsiSql.AST.SqlExpr
              where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
         return this.GetBuilder(factory, ref value);
      }

      public void SetValueBuilder<TNode>( Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
      {
         this.value.SetBuilder(builder, this);
      }
      public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
      {
        // The lambda returns the value member by reference, so the proxy reads and writes this
        // builder's own field.
        return CreateMemberProxy( this, m => ref m.value);
      }
      protected override VtSetActivePartitionCount BuildImpl()
      {
        // With an origin, Copy receives the resolved value; if that is null, Copy falls back to
        // the origin's expression. Without an origin, only the value and Comments are passed and
        // VtEmit supplies the keyword itself. An ArgumentNullException from that call is rethrown
        // through GetMissingMemberException.
        if (this.Origin != null)
          return this.Origin.Copy(value: this.value.GetValue(), trackerTokenSource: this.CopyTrackerToken);
        try
        {
          return VtEmit.Instance.SetActivePartitionCount(value.GetValue(), Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }

    }

  }

}
