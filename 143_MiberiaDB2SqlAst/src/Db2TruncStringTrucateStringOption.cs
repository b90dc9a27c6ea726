/*
 * An immutable syntax-tree node for an importing option made of a trunc-string keyword node and an
 * on/off mode node. Regular constructors check both members for null, while error constructors
 * keep only a location or raw text and leave both null. The nested Builder holds the keyword node,
 * but keeps the mode only as an OnOffModeKeyword value taken from the node's Kind. Copy turns that
 * value back into a mode node through Db2Emit. The Serializer writes both children in slot order
 * and reads them back through the constructor that does no checking.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.DB2.Sql.Ast {
  public class Db2TruncStringTrucateStringOption : Db2ImportingOption {
    ///<summary> Unescaped node name: "TruncStringTrucateStringOption" </summary>
    public const string NodeName = "TruncStringTrucateStringOption";

    /// <summary>
    /// Readonly; non-null after the validating constructors, but null in error nodes.
    /// </summary>
    public readonly Db2TruncStringKeyword Keyword;
    public readonly Db2OnOffModeKeyword Mode;

    private static NodeFactory factory;
    /// <summary>
    /// Returned by the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723740501977;

    /// <summary>
    /// MemberValidation throws or returns true, so the conditional always forwards keyword
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TruncStringTrucateStringOption(Db2TruncStringKeyword keyword, Db2OnOffModeKeyword mode) :
       this(
         MemberValidation(keyword, mode) ? keyword : null, mode,
         0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2TruncStringKeyword keyword, Db2OnOffModeKeyword mode) {
      // Checked in declaration order, so when both are null only "Keyword" is named.
      var missingMemberName =
        keyword == null ? "Keyword" :
        mode == null ? "Mode" :
        null;
      if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "Db2TruncStringTrucateStringOption must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int only selects this overload; it stores the members without a null check, which the
    /// Serializer relies on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2TruncStringTrucateStringOption(Db2TruncStringKeyword keyword, Db2OnOffModeKeyword mode,
       int __filler) : base(0) {
      this.Keyword = keyword;
      Mode = mode;
    }

    /// <summary>
    /// Same null check, then records the source location as a node that is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TruncStringTrucateStringOption(Db2TruncStringKeyword keyword, Db2OnOffModeKeyword mode,
       ref LocationInfo locationInfo) :
       this(ref locationInfo,
         MemberValidation(keyword, mode) ? keyword : null, mode) {}

    [ExcludeFromCodeCoverage]
    protected Db2TruncStringTrucateStringOption(ref LocationInfo locationInfo, Db2TruncStringKeyword keyword,
      Db2OnOffModeKeyword mode) : base(ref locationInfo, false) {
      this.Keyword = keyword;
      Mode = mode;
    }

    [ExcludeFromCodeCoverage]
    protected Db2TruncStringTrucateStringOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2TruncStringTrucateStringOption(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2TruncStringTrucateStringOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2TruncStringTrucateStringOption(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.TruncStringTrucateStringOption;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 is Keyword and index 1 is Mode, matching SlotCount and the serializer order; any
      // other index throws.
      switch (index) {
        case 0: return slot.Fill(this.Keyword);
        case 1: return slot.Fill(Mode);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2TruncStringTrucateStringOption, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public Db2TruncStringTrucateStringOption Copy(Db2TruncStringKeyword keyword = default(Db2TruncStringKeyword), System.Nullable<OnOffModeKeyword> mode = default(System.Nullable<OnOffModeKeyword>), ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = Db2Emit.Instance.CreateTruncStringTrucateStringOption(keyword == null ? this.Keyword : keyword, mode == null ? Mode : Db2Emit.Instance.OnOffModeKeyword(mode.Value, default(Comments)));
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Rebuilds the node from ctx.Apply of each member.
      return Db2Emit.Instance.CreateTruncStringTrucateStringOption(ctx.Apply(this.Keyword), ctx.Apply(Mode));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2TruncStringTrucateStringOption, Builder> {
      protected override Db2TruncStringTrucateStringOption CreateErrorNode(ref LocationInfo location) {
        return new Db2TruncStringTrucateStringOption(ref location);
      }
      protected override Db2TruncStringTrucateStringOption CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2TruncStringTrucateStringOption(text);
      }
      public override Builder CreateBuilder(Db2TruncStringTrucateStringOption node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2TruncStringTrucateStringOption> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(Db2TruncStringTrucateStringOption node, SerializerContext ctx) {
        ctx.Write(node.Keyword);
        ctx.Write(node.Mode);
      }

      protected override Db2TruncStringTrucateStringOption CreateObject(SerializerContext ctx) {
        // Reads must follow WriteChildren's order: keyword, then mode.
        return new Db2TruncStringTrucateStringOption((Db2TruncStringKeyword) ctx.Read(), (Db2OnOffModeKeyword) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2TruncStringTrucateStringOption> {
      public Builder (Db2TruncStringTrucateStringOption origin = null) : base(origin) {
        if(origin != null) {
          this.keyword = origin.Keyword;
          // Only the mode's Kind is kept, converted to OnOffModeKeyword; the mode node itself is
          // not retained.
          mode = (OnOffModeKeyword)(origin.Mode.Kind);
        }
      }
      public override int TypeId => Db2Constants.TruncStringTrucateStringOption;
      public Db2TruncStringKeyword Keyword {
        get { return keyword; }
        set {
          // Null is allowed only with an origin, since Copy then keeps the origin's Keyword.
          if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
          keyword = value;
          SetModified();
        }
      }
      private Db2TruncStringKeyword keyword;
      /// <summary>
      /// OnOffModeKeyword is a value type (it is used with Nullable), so there is no null to
      /// reject, and a builder without an origin holds the type's default until Mode is set.
      /// </summary>
      public OnOffModeKeyword Mode {
        get { return mode; }
        set {
          var _ = Origin;
          mode = value;
          SetModified();
        }
      }
      private OnOffModeKeyword mode;

      protected override Db2TruncStringTrucateStringOption BuildImpl () {
        // The non-nullable mode converts to a non-null Nullable, so with an origin Copy always
        // builds a new mode node from the builder's value, even if Mode was never changed.
        if(Origin != null) return Origin.Copy(this.keyword, mode,CopyTrackerToken);
        try {
          // Without an origin, a keyword never set is null, and Db2Emit's ArgumentNullException is
          // rethrown as a missing-member error.
          return Db2Emit.Instance.TruncStringTrucateStringOption(keyword, mode,Comments);
        }
        catch(ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
