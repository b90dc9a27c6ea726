/*
 * Models a column option made of one keyword as an immutable syntax-tree node, together with the
 * support types the tree framework expects. Nodes come from validating constructors, from
 * OrasEmit, or from the nested Builder, and the Serializer rebuilds them through the unchecked
 * filler constructor. Children are reached through GetSlot and SlotCount. Copy and Replace emit
 * new nodes instead of changing this one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Long = System.Int64;

namespace Miberia.Ora.Script.Ast {
  public class OrasFoldAfterClause : OrasColumnOption {

    /// <summary>
    /// Set once by a constructor; the error-node constructors assign nothing, so it stays null
    /// there.
    /// </summary>
    public readonly OrasKeyword Fold_After;

    public const string NodeName = "FoldAfterClause";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasFoldAfterClause(OrasKeyword fold_After) : this(MemberValidation(fold_After) ? fold_After : null, 0) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword fold_After) {
      var nullMember = 
        fold_After == null ? "Fold_After" : 
        null;
      if (nullMember != null) {
        throw new System.ArgumentNullException(nullMember, "OrasFoldAfterClause must not contain null members.");
      }
      return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldAfterClause(OrasKeyword fold_After, int __filler) : base(0) {
      this.Fold_After = fold_After;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasFoldAfterClause(OrasKeyword fold_After, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fold_After) ? fold_After : null) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldAfterClause(ref LocationInfo locationInfo, OrasKeyword fold_After) : base(ref locationInfo, false) {
      this.Fold_After = fold_After;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldAfterClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasFoldAfterClause(Sequence<PlainAtom> text) : base(text) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasFoldAfterClause(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasFoldAfterClause(PlainAtom node) : base(node) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.FoldAfterClause; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      
      // Index 0 is the only slot, matching SlotCount of 1; every other index, negatives included,
      // throws.
      if (index == 0) return slot.Fill(this.Fold_After); 
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    private static NodeFactory factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OrasFoldAfterClause, Builder> Factory { get {
      // Built on first access and cached in the static field for later calls.
      return OrasFoldAfterClause.factory ?? (OrasFoldAfterClause.factory = new NodeFactory());
    } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OrasFoldAfterClause Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = OrasEmit.Instance.CreateFoldAfterClause(this.Fold_After);
      // TrackCopy links the new node to this one, using the token source when one is given.
      base.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // The replacer is applied to the keyword, and a fresh node is emitted around the result.
      return OrasEmit.Instance.CreateFoldAfterClause(ctx.Apply<OrasKeyword>(this.Fold_After));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasFoldAfterClause, Builder> {

      protected override OrasFoldAfterClause CreateErrorNode(ref LocationInfo location) {
        return new OrasFoldAfterClause(ref location);
      }

      protected override OrasFoldAfterClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new OrasFoldAfterClause(text);
      }
      public override Builder CreateBuilder(OrasFoldAfterClause node) { 
        return new OrasFoldAfterClause.Builder(node);
      }
    }

    private const Long uniqueKey = 639276724017965794;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OrasFoldAfterClause> {
      
      public override Long Key { get {
        return OrasFoldAfterClause.uniqueKey;
      } }
      
      protected override void WriteChildren (OrasFoldAfterClause node, SerializerContext ctx) {
        // Children must be written in the same order CreateObject reads them back.
        ctx.Write<OrasKeyword>(node.Fold_After);
      }
      protected override OrasFoldAfterClause CreateObject (SerializerContext ctx) {
        // The filler constructor skips the null check, so whatever is read is stored unchecked.
        return new OrasFoldAfterClause((OrasKeyword)ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OrasFoldAfterClause> {
      public Builder (OrasFoldAfterClause origin = null) : base (origin) {}

      public override int TypeId { get { return OrasConstants.FoldAfterClause; } }

      protected override OrasFoldAfterClause BuildImpl() {
        // A builder seeded with a node returns a tracked copy of it and never calls the emitter.
        if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
        try {
          return OrasEmit.Instance.FoldAfterClause(this.Comments);
        } catch (ArgumentNullException e) {
          // A null-argument failure from the emitter is rethrown as the builder's missing-member
          // exception.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
