/*
 * An immutable syntax-tree node holding a required freeze keyword and an optional expression
 * value, exposed to generic tree code as two slots. The checked constructors throw when the
 * keyword is null; the value is an Option and is not validated. Copy and Replace rebuild the node
 * through PgEmit.Instance. A MEF-exported serializer stores the keyword followed by the Option's
 * own serialized form. The nested Builder edits only Value and, when building, prefers a nested
 * builder's output over a plain value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class PgCopyWithFreeze : PgCompound, IPgCopyWithOption
  {
    public readonly PgKeyword Freeze;
    /// <summary>
    /// Optional member; HasValue tells whether an expression is present.
    /// </summary>
    public readonly Option<SqlExpr> Value;

    public const string NodeName = "CopyWithFreeze";
    private static PgCopyWithFreeze.NodeFactory factory;
    private const long uniqueKey = 639276723731619452;


    [ExcludeFromCodeCoverage]
    internal PgCopyWithFreeze(PgKeyword freeze, Option<SqlExpr> value): this(MemberValidation(freeze) ? freeze : null, value, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgKeyword freeze)
    {
      string message = freeze is null ? "Freeze" : null;
      if (message != null)
      {
        throw new ArgumentNullException(message, "PgCopyWithFreeze must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFreeze(PgKeyword freeze, Option<SqlExpr> value, int __filler): base(0)
    {
      Freeze = freeze;
      Value = value;
    }

    [ExcludeFromCodeCoverage]
    internal PgCopyWithFreeze(PgKeyword freeze, Option<SqlExpr> value, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(freeze) ? freeze : null, value)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFreeze(ref LocationInfo locationInfo, PgKeyword freeze, Option<SqlExpr> value): base(ref locationInfo, false)
    {
      Freeze = freeze;
      Value = value;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFreeze(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgCopyWithFreeze(Sequence<PlainAtom> text): base(text)
    {
    }

    /// <summary>
    /// Error node from a location only; Freeze stays null and Value keeps its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgCopyWithFreeze(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFreeze(PlainAtom node): base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PgConstants.CopyWithFreeze; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Freeze);
        // The Option fills the slot itself, so index 1 exists even when Value is empty, in line
        // with the fixed SlotCount of 2.
        case 1: return Value.Fill(ref slot);
      }

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PgCopyWithFreeze, PgCopyWithFreeze.Builder> Factory
    {
      get
      {
        return (factory ?? (factory = new NodeFactory()));
      }
    }

    [ExcludeFromCodeCoverage]
    public new PgCopyWithFreeze Copy(Option<SqlExpr>? value = default(Option<SqlExpr>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      PgCopyWithFreeze result = PgEmit.Instance.CreateCopyWithFreeze(Freeze, (value ?? Value));
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both members, the optional Value included, pass through ctx.Apply before a new node is
      // emitted.
      return PgEmit.Instance.CreateCopyWithFreeze(ctx.Apply(this.Freeze), ctx.Apply(this.Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgCopyWithFreeze, PgCopyWithFreeze.Builder>
    {
      protected override PgCopyWithFreeze CreateErrorNode(ref LocationInfo location)
      {
        return new PgCopyWithFreeze(ref location);
      }

      protected override PgCopyWithFreeze CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgCopyWithFreeze(text);
      }

      public override PgCopyWithFreeze.Builder CreateBuilder(PgCopyWithFreeze node)
      {
        return new PgCopyWithFreeze.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PgCopyWithFreeze>
    {
      public override long Key
      {
        get { return PgCopyWithFreeze.uniqueKey; }
      }

      protected override void WriteChildren(PgCopyWithFreeze node, SerializerContext ctx)
      {
        ctx.Write(node.Freeze);
        // Value serializes itself after Freeze; CreateObject reads in that same order.
        node.Value.Serialize(ctx);
      }

      protected override PgCopyWithFreeze CreateObject(SerializerContext ctx)
      {
        return new PgCopyWithFreeze(
          (PgKeyword)ctx.Read(),
          Option<SqlExpr>.Read(ctx),
          __filler: 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PgCopyWithFreeze>
    {
      /// <summary>
      /// Holds the unwrapped expression, not the Option.
      /// </summary>
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> value;

      public Builder(PgCopyWithFreeze origin = null): base(origin)
      {
        if (origin is object)
        {
          // Only a present value is copied in, so an empty origin Value leaves the member unset.
          if (origin.Value.HasValue)
          {
            this.value.Value = origin.Value.Value;
          }
        }
      }

      #region IBuilder

      public override int TypeId
      {
        get { return PgConstants.CopyWithFreeze; }
      }

      #endregion IBuilder

      #region Properties

      public Miberia.AnsiSql.AST.SqlExpr Value
      {
        get { return value.Value; }
        // No null check here, unlike a required member's setter.
        set { this.value.SetValue(value, this); }
      }

      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref value);
      }

      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
      {
        value.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
      {
        // The static lambda returns a ref to the field, so the proxy works on this builder's own
        // member.
        return CreateMemberProxy(this, static builder => ref builder.value);
      }

      #endregion Properties

      #region Build

      protected override PgCopyWithFreeze BuildImpl()
      {
        if (Origin is object)
        {
          // A nested builder, when set, wins over the stored value; the result is wrapped with
          // Option.New and handed to Copy, which keeps the origin's Freeze.
          return Origin.Copy(Option.New(value.Builder?.Build() ?? value.Value), CopyTrackerToken);
        }
        else
        {
          try
          {
            // Without an origin, the unwrapped expression and the builder's comments go to PgEmit,
            // and an ArgumentNullException it raises becomes the missing-member exception.
            return PgEmit.Instance.CopyWithFreeze(value.Builder?.Build() ?? value.Value, Comments);
          }
          catch (ArgumentNullException ex)
          {
            throw GetMissingMemberException(ex);
          }
        }
      }

      #endregion Build
    }
  }
}
