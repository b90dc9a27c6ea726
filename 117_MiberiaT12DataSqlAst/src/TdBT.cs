/*
 * Syntax-tree node for the BEGIN TRANSACTION statement, holding one keyword child, Bt. The
 * internal constructors check that the keyword is non-null before storing it. The protected
 * constructors either store it without a check or build error nodes that lack it. The node exposes
 * its child through a single slot and copies or rewrites itself through TdEmit.Instance. It
 * round-trips through a serializer exported for composition, and a builder either copies an origin
 * node or creates a fresh one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
  [GrammarElement("BEGIN TRANSACTION", true, false)]
  [Category("Statement - Transaction", true, false)]
  public class TdBT : SqlTransaction, IT12DataAst
  {
    /// <summary>
    /// The node's only child; it stays null on error nodes made by the location-only, text or
    /// PlainAtom constructors.
    /// </summary>
    public readonly TdKeyword Bt;

    public const string NodeName = "BT";

    private static readonly Nil InitToken;

    private static TdBT.NodeFactory factory;

    private const long uniqueKey = 639276723623942341L;

    [ExcludeFromCodeCoverage]
    internal TdBT(TdKeyword bt) : this(TdBT.MemberValidation(bt) ? bt : null, 0)
    {
    }

    /// <summary>
    /// Runs inside the argument of the constructor chain, so the null check happens before the base
    /// constructor runs; it either throws with "Bt" as ParamName or returns true, so the ternary
    /// always passes bt through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword bt)
    {
      string message = bt == null ? "Bt" : null;
      if (message != null)
        throw new ArgumentNullException(message, "TdBT must not contain null members.");
      return true;
    }

    /// <summary>
    /// Stores bt without any check; the unused int only gives this overload a signature distinct
    /// from the validating internal one, and the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdBT(TdKeyword bt, int __filler)
      : base(0)
    {
      _ = TdBT.InitToken;
      this.Bt = bt;
    }

    [ExcludeFromCodeCoverage]
    internal TdBT(TdKeyword bt, ref LocationInfo locationInfo) : this(ref locationInfo, TdBT.MemberValidation(bt) ? bt : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdBT(ref LocationInfo locationInfo, TdKeyword bt)
      : base(ref locationInfo, false)
    {
      _ = TdBT.InitToken;
      this.Bt = bt;
    }

    /// <summary>
    /// isError is forwarded as given, whereas the validating path passes false and the
    /// location-only constructor passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdBT(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = TdBT.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdBT(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = TdBT.InitToken;
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory: it passes isError true and leaves Bt null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdBT(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = TdBT.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdBT(PlainAtom node)
      : base(node)
    {
      _ = TdBT.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.BT;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
      if (index == 0)
        return slot.Fill((Atom) this.Bt);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// The factory is created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdBT, TdBT.Builder> Factory => TdBT.factory ?? (TdBT.factory = new TdBT.NodeFactory());

    /// <summary>
    /// Rebuilds the node through TdEmit.Instance.CreateBT with the same keyword, then records the
    /// link from this node to the copy through TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdBT Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdBT copy = TdEmit.Instance.CreateBT(this.Bt);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Applies the replacer context to the keyword child and builds a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateBT(ctx.Apply<TdKeyword>(this.Bt));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    /// <summary>
    /// Copies TdLanguageServices.InitToken, so the first use of TdBT also initializes
    /// TdLanguageServices; the discarded reads in each constructor touch this field.
    /// </summary>
    static TdBT()
    {
      TdBT.InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdBT, TdBT.Builder>
    {
      protected override TdBT CreateErrorNode(ref LocationInfo location) => new TdBT(ref location);

      protected override TdBT CreateErrorNode(Sequence<PlainAtom> text) => new TdBT(text);

      public override TdBT.Builder CreateBuilder(TdBT node) => new TdBT.Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdBT>
    {
      public override long Key => TdBT.uniqueKey;

      protected override void WriteChildren(TdBT node, SerializerContext ctx) => ctx.Write(node.Bt);

      /// <summary>
      /// Reads back the single child written by WriteChildren and uses the unchecked constructor,
      /// so no null check runs during deserialization.
      /// </summary>
      protected override TdBT CreateObject(SerializerContext ctx) => new TdBT((TdKeyword) ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdBT>
    {
      public Builder(TdBT origin = null)
        : base(origin)
      {
      }

      public override int TypeId => TdConstants.BT;

      /// <summary>
      /// With an origin, the result is a tracked copy of it; otherwise TdEmit.Instance.BT builds a
      /// node that carries the builder's comments, and a null-argument failure is rethrown as the
      /// builder's missing-member exception.
      /// </summary>
      protected override TdBT BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy(this.CopyTrackerToken);
        try
        {
          return TdEmit.Instance.BT(this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
