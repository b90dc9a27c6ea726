/*
 * Models the fold-before column option as an immutable node holding one keyword, plus its factory,
 * serializer and builder. Construction either validates the keyword or, on the serializer path,
 * trusts it. Tree walkers reach the keyword through one slot. Copy, Replace and Builder.BuildImpl
 * all route node creation through OrasEmit, and copies are tied back to their source through
 * TrackCopy.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Long = System.Int64;

namespace Miberia.Ora.Script.Ast {
  public class OrasFoldBeforeClause : OrasColumnOption {

    /// <summary>
    /// Only assigned by a member-bearing constructor; stays null on error nodes.
    /// </summary>
    public readonly OrasKeyword Fold_Before;

    public const string NodeName = "FoldBeforeClause";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasFoldBeforeClause(OrasKeyword fold_Before) : this(MemberValidation(fold_Before) ? fold_Before : null, 0) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword fold_Before) {
      var nullMember = 
        fold_Before == null ? "Fold_Before" : 
        null;
      if (nullMember != null) {
        throw new System.ArgumentNullException(nullMember, "OrasFoldBeforeClause must not contain null members.");
      }
      return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldBeforeClause(OrasKeyword fold_Before, int __filler) : base(0) {
      this.Fold_Before = fold_Before;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasFoldBeforeClause(OrasKeyword fold_Before, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fold_Before) ? fold_Before : null) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldBeforeClause(ref LocationInfo locationInfo, OrasKeyword fold_Before) : base(ref locationInfo, false) {
      this.Fold_Before = fold_Before;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldBeforeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    /// <summary>
    /// Error node keeping the raw text atoms instead of a parsed keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasFoldBeforeClause(Sequence<PlainAtom> text) : base(text) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasFoldBeforeClause(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldBeforeClause(PlainAtom node) : base(node) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.FoldBeforeClause; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      
      // Only index 0 exists, in step with SlotCount of 1; any other index raises
      // ArgumentException.
      if (index == 0) return slot.Fill(this.Fold_Before); 
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    private static NodeFactory factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OrasFoldBeforeClause, Builder> Factory { get {
      // The NodeFactory is created lazily on first access, then reused.
      return OrasFoldBeforeClause.factory ?? (OrasFoldBeforeClause.factory = new NodeFactory());
    } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OrasFoldBeforeClause Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      // The copy shares the same keyword object as this node.
      var result = OrasEmit.Instance.CreateFoldBeforeClause(this.Fold_Before);
      base.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Replace builds a new node from the replacer's result for the keyword and leaves this node
      // untouched.
      return OrasEmit.Instance.CreateFoldBeforeClause(ctx.Apply<OrasKeyword>(this.Fold_Before));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasFoldBeforeClause, Builder> {

      /// <summary>
      /// The two CreateErrorNode overloads give error recovery a node from just a location or just
      /// raw text.
      /// </summary>
      protected override OrasFoldBeforeClause CreateErrorNode(ref LocationInfo location) {
        return new OrasFoldBeforeClause(ref location);
      }

      protected override OrasFoldBeforeClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new OrasFoldBeforeClause(text);
      }
      public override Builder CreateBuilder(OrasFoldBeforeClause node) { 
        return new OrasFoldBeforeClause.Builder(node);
      }
    }

    private const Long uniqueKey = 639276724017966789;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OrasFoldBeforeClause> {
      
      public override Long Key { get {
        return OrasFoldBeforeClause.uniqueKey;
      } }
      
      protected override void WriteChildren (OrasFoldBeforeClause node, SerializerContext ctx) {
        // Write order must mirror CreateObject's read order; here there is a single child.
        ctx.Write<OrasKeyword>(node.Fold_Before);
      }
      protected override OrasFoldBeforeClause CreateObject (SerializerContext ctx) {
        // Uses the filler constructor, so a deserialized null keyword is stored without a check.
        return new OrasFoldBeforeClause((OrasKeyword)ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OrasFoldBeforeClause> {
      public Builder (OrasFoldBeforeClause origin = null) : base (origin) {}

      public override int TypeId { get { return OrasConstants.FoldBeforeClause; } }

      protected override OrasFoldBeforeClause BuildImpl() {
        // When an origin node exists the builder just copies it, passing its copy tracker token.
        if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
        try {
          // Only the comments go to OrasEmit; the builder holds no keyword of its own.
          return OrasEmit.Instance.FoldBeforeClause(this.Comments);
        } catch (ArgumentNullException e) {
          // Converts the emitter's null-argument failure into the builder's missing-member
          // exception.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
