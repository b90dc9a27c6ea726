/*
 * Models a justify column option as an immutable node with a keyword and a position keyword.
 * Construction checks both for null unless it goes through the filler overload used by the
 * Serializer. The position is the only part that Copy and the Builder can change. The keyword
 * comes either from this node or, for a builder without an origin, from the emitter. Replace
 * rebuilds the node from the replacer's result for each child.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Long = System.Int64;

namespace Miberia.Ora.Script.Ast {
  public class OrasJustifyClause : OrasColumnOption {

    /// <summary>
    /// Null only on error nodes, which assign no members.
    /// </summary>
    public readonly OrasKeyword Justify;
    public readonly OrasPositionKeyword Position;

    public const string NodeName = "JustifyClause";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasJustifyClause(OrasKeyword justify, OrasPositionKeyword position) : this(MemberValidation(justify, position) ? justify : null, position, 0) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword justify, OrasPositionKeyword position) {
      var nullMember = 
        justify == null ? "Justify" : 
        position == null ? "Position" : 
        null;
      if (nullMember != null) {
        throw new System.ArgumentNullException(nullMember, "OrasJustifyClause must not contain null members.");
      }
      return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasJustifyClause(OrasKeyword justify, OrasPositionKeyword position, int __filler) : base(0) {
      this.Justify = justify;
      this.Position = position;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasJustifyClause(OrasKeyword justify, OrasPositionKeyword position, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(justify, position) ? justify : null, position) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasJustifyClause(ref LocationInfo locationInfo, OrasKeyword justify, OrasPositionKeyword position) : base(ref locationInfo, false) {
      this.Justify = justify;
      this.Position = position;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasJustifyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasJustifyClause(Sequence<PlainAtom> text) : base(text) {}

    /// <summary>
    /// Error node holding only a location; both members stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasJustifyClause(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasJustifyClause(PlainAtom node) : base(node) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.JustifyClause; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      
      if (index == 0) return slot.Fill(this.Justify); 
      // Slot 1 is the position, after the keyword at slot 0; any index past SlotCount of 2 throws.
      if (index == 1) return slot.Fill(this.Position); 
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    private static NodeFactory factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OrasJustifyClause, Builder> Factory { get {
      // The factory is created once on first use and then reused.
      return OrasJustifyClause.factory ?? (OrasJustifyClause.factory = new NodeFactory());
    } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OrasJustifyClause Copy(OrasPositionKeyword position = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null position keeps this node's Position, so a builder that never set it reproduces the
      // original.
      var result = OrasEmit.Instance.CreateJustifyClause(this.Justify, position != null ? position : this.Position);
      // Links the copy to this node, through the supplied token source when there is one.
      base.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each child goes through the replacer before the new node is emitted.
      return OrasEmit.Instance.CreateJustifyClause(ctx.Apply<OrasKeyword>(this.Justify), ctx.Apply<OrasPositionKeyword>(this.Position));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasJustifyClause, Builder> {

      protected override OrasJustifyClause CreateErrorNode(ref LocationInfo location) {
        return new OrasJustifyClause(ref location);
      }

      protected override OrasJustifyClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new OrasJustifyClause(text);
      }
      public override Builder CreateBuilder(OrasJustifyClause node) { 
        return new OrasJustifyClause.Builder(node);
      }
    }

    private const Long uniqueKey = 639276724017969108;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OrasJustifyClause> {
      
      public override Long Key { get {
        return OrasJustifyClause.uniqueKey;
      } }
      
      protected override void WriteChildren (OrasJustifyClause node, SerializerContext ctx) {
        ctx.Write<OrasKeyword>(node.Justify);
        // Position follows Justify; CreateObject reads them back in that same order.
        ctx.Write<OrasPositionKeyword>(node.Position);
      }
      protected override OrasJustifyClause CreateObject (SerializerContext ctx) {
        // Reads fill Justify then Position, and the filler constructor stores them without null
        // checks.
        return new OrasJustifyClause((OrasKeyword)ctx.Read(), (OrasPositionKeyword)ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OrasJustifyClause> {
      /// <summary>
      /// Plain field, unlike HeadingClause's member wrapper, so no nested builder can be attached
      /// for the position.
      /// </summary>
      private OrasPositionKeyword position;
      public Builder (OrasJustifyClause origin = null) : base (origin) {
        if (origin != null) {
          // Starts from the origin's position so an untouched builder copies it unchanged.
          this.position = origin.Position;
        }
      }

      public override int TypeId { get { return OrasConstants.JustifyClause; } }
      public OrasPositionKeyword Position {
        get { return this.position; }
        set { 
          // Null is allowed only when an origin exists, because Copy then falls back to the
          // origin's position; without one it would reach the emitter as null.
          if (Origin == null && value == null) {
            throw new System.ArgumentNullException("value", "Position value can't be null.");
          }
          this.position = value;
          // Marks the builder as changed after every successful set, including setting null on an
          // origin-based builder.
          this.SetModified();
        }
      }

      protected override OrasJustifyClause BuildImpl() {
        // With an origin the result is a tracked copy that uses the builder's position.
        if (Origin != null) { return Origin.Copy(position, CopyTrackerToken); }
        try {
          // Without an origin, only the position and comments are passed; the emitter supplies the
          // rest.
          return OrasEmit.Instance.JustifyClause(position, this.Comments);
        } catch (ArgumentNullException e) {
          // A null-argument error from the emitter is turned into the builder's missing-member
          // exception.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
