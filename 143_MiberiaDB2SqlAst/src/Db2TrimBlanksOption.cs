/*
 * An immutable syntax-tree node for an importing option made of a trim-blanks keyword and a mode
 * keyword. Regular constructors check both members for null, while error constructors keep only a
 * location or raw text and leave both null. The nested Builder holds only the mode: it copies the
 * mode from an origin node, and on build it either copies the origin with that mode or asks
 * Db2Emit for a fresh node. The Serializer writes both children in slot order and reads them back
 * through the constructor that does no checking.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.DB2.Sql.Ast {
  public class Db2TrimBlanksOption : Db2ImportingOption {
    ///<summary> Unescaped node name: "TrimBlanksOption" </summary>
    public const string NodeName = "TrimBlanksOption";

    /// <summary>
    /// Readonly; non-null after the validating constructors, but null in error nodes.
    /// </summary>
    public readonly Db2Keyword TRIMBLANKS;
    public readonly Db2LeadingTrailingBothNoneKeyword Mode;

    private static NodeFactory factory;
    /// <summary>
    /// Returned by the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723740499870;

    /// <summary>
    /// MemberValidation throws or returns true, so the conditional always forwards tRIMBLANKS; the
    /// check must run inside the initializer because nothing can run before it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TrimBlanksOption(Db2Keyword tRIMBLANKS, Db2LeadingTrailingBothNoneKeyword mode) :
       this(
         MemberValidation(tRIMBLANKS, mode) ? tRIMBLANKS : null, mode,
         0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2Keyword tRIMBLANKS, Db2LeadingTrailingBothNoneKeyword mode) {
      // Checked in declaration order, so when both are null only "TRIMBLANKS" is named.
      var missingMemberName =
        tRIMBLANKS == null ? "TRIMBLANKS" :
        mode == null ? "Mode" :
        null;
      if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "Db2TrimBlanksOption must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int only selects this overload; no null check happens here, so the Serializer can
    /// rebuild nodes through it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2TrimBlanksOption(Db2Keyword tRIMBLANKS, Db2LeadingTrailingBothNoneKeyword mode,
       int __filler) : base(0) {
      TRIMBLANKS = tRIMBLANKS;
      Mode = mode;
    }

    /// <summary>
    /// Same null check, then records the source location as a node that is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TrimBlanksOption(Db2Keyword tRIMBLANKS, Db2LeadingTrailingBothNoneKeyword mode,
       ref LocationInfo locationInfo) :
       this(ref locationInfo,
         MemberValidation(tRIMBLANKS, mode) ? tRIMBLANKS : null, mode) {}

    [ExcludeFromCodeCoverage]
    protected Db2TrimBlanksOption(ref LocationInfo locationInfo, Db2Keyword tRIMBLANKS,
      Db2LeadingTrailingBothNoneKeyword mode) : base(ref locationInfo, false) {
      TRIMBLANKS = tRIMBLANKS;
      Mode = mode;
    }

    [ExcludeFromCodeCoverage]
    protected Db2TrimBlanksOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2TrimBlanksOption(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Error node for a location: both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2TrimBlanksOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2TrimBlanksOption(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.TrimBlanksOption;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 is the keyword and index 1 is the mode, in the same order the Serializer writes
      // them; any other index throws.
      switch (index) {
        case 0: return slot.Fill(TRIMBLANKS);
        case 1: return slot.Fill(Mode);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2TrimBlanksOption, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public Db2TrimBlanksOption Copy(Db2LeadingTrailingBothNoneKeyword mode = default(Db2LeadingTrailingBothNoneKeyword), ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = Db2Emit.Instance.CreateTrimBlanksOption(TRIMBLANKS, mode == null ? Mode : mode);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Rebuilds the node from ctx.Apply of each member.
      return Db2Emit.Instance.CreateTrimBlanksOption(ctx.Apply(TRIMBLANKS), ctx.Apply(Mode));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2TrimBlanksOption, Builder> {
      protected override Db2TrimBlanksOption CreateErrorNode(ref LocationInfo location) {
        return new Db2TrimBlanksOption(ref location);
      }
      protected override Db2TrimBlanksOption CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2TrimBlanksOption(text);
      }
      public override Builder CreateBuilder(Db2TrimBlanksOption node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2TrimBlanksOption> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(Db2TrimBlanksOption node, SerializerContext ctx) {
        ctx.Write(node.TRIMBLANKS);
        ctx.Write(node.Mode);
      }

      protected override Db2TrimBlanksOption CreateObject(SerializerContext ctx) {
        // Reads must follow WriteChildren's order: keyword, then mode.
        return new Db2TrimBlanksOption((Db2Keyword) ctx.Read(), (Db2LeadingTrailingBothNoneKeyword) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2TrimBlanksOption> {
      public Builder (Db2TrimBlanksOption origin = null) : base(origin) {
        if(origin != null) {
          // The keyword is not held here; BuildImpl restores it through Origin.Copy.
          mode = origin.Mode;
        }
      }
      public override int TypeId => Db2Constants.TrimBlanksOption;
      public Db2LeadingTrailingBothNoneKeyword Mode {
        get { return mode; }
        set {
          // Null is allowed only when an origin exists, because building through Copy then falls
          // back to the origin's Mode.
          if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Mode value can't be null.");
          mode = value;
          // Marks the builder as changed even when the same mode is assigned again.
          SetModified();
        }
      }
      private Db2LeadingTrailingBothNoneKeyword mode;

      protected override Db2TrimBlanksOption BuildImpl () {
        // With an origin, a null mode means the origin's Mode is kept. Without an origin, a mode
        // never set is still null, so Db2Emit's ArgumentNullException is rethrown as a
        // missing-member error.
        if(Origin != null) return Origin.Copy(mode, CopyTrackerToken);
        try {
          return Db2Emit.Instance.TrimBlanksOption(mode,Comments);
        }
        catch(ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
