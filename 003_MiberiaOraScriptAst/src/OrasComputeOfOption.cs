/*
 * Represents a compute "of" option as a syntax node: a required keyword followed by a sequence of
 * literal expressions. The validating constructors reject a null keyword or a null sequence, and
 * the filler overload used by the serializer does not check either. Only the sequence can change
 * after creation; Copy carries the keyword over. The Builder holds either a whole sequence or a
 * sequence builder created on demand, and building prefers the sequence builder's output when one
 * exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast
{
  public class OrasComputeOfOption : OrasCompound
  {
    public readonly OrasKeyword/*!*/ Of;
    /// <summary>
    /// Only a null reference is rejected; an empty sequence passes validation.
    /// </summary>
    public readonly Sequence<OrasLiteralExpr>/*!*/ Expr;
    public new const string/*!*/NodeName = "ComputeOfOption";
    private static NodeFactory factory;
    private const long uniqueKey = 639276724017983109L;
    [ExcludeFromCodeCoverage]
    internal OrasComputeOfOption(OrasKeyword/*!*/ of, Sequence<OrasLiteralExpr>/*!*/ expr) : this(
      MemberValidation(of,expr) ? of : null, expr, 0
    ) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OrasKeyword/*!*/ of,Sequence<OrasLiteralExpr>/*!*/ expr) {
      // Checks the keyword first, so when both members are null the exception names "Of".
      var msg = of == null ? "Of"
      : expr == null ? "Expr"
      : null;
      if (msg != null)
        throw new ArgumentNullException(msg, "OrasComputeOfOption must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected OrasComputeOfOption(OrasKeyword/*!*/ of, Sequence<OrasLiteralExpr>/*!*/ expr, int __filler) : base(0) {
      this.Of = of;
      this.Expr = expr;
    }
    [ExcludeFromCodeCoverage]
    internal OrasComputeOfOption(OrasKeyword/*!*/ of, Sequence<OrasLiteralExpr>/*!*/ expr, ref LocationInfo locationInfo) : this(
      ref locationInfo, MemberValidation(of,expr) ? of : null, expr
    ) { }
    [ExcludeFromCodeCoverage]
    protected OrasComputeOfOption(ref LocationInfo locationInfo, OrasKeyword/*!*/ of, Sequence<OrasLiteralExpr>/*!*/ expr) : base(
      ref locationInfo, false
    ) {
      this.Of = of;
      this.Expr = expr;
    }
    [ExcludeFromCodeCoverage]
    protected OrasComputeOfOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal OrasComputeOfOption(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Error node with no children assigned, so Of and Expr stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasComputeOfOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected OrasComputeOfOption(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.ComputeOfOption; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(Of);
      case 1: return Expr.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static Factory<OrasComputeOfOption, Builder> Factory {
      get { return OrasComputeOfOption.factory ?? (OrasComputeOfOption.factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage]
    public OrasComputeOfOption/*!*/ Copy(Sequence<OrasLiteralExpr>/*?*/ expr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = OrasEmit.Instance.CreateComputeOfOption(
        this.Of,
        expr ?? this.Expr
      );
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound/*!*/Replace(Zenletia.Common.Tools.ReplacerContext/*!*/ ctx) {
      // Runs the replacer on the keyword and on the sequence and builds a new node from the
      // results.
      return OrasEmit.Instance.CreateComputeOfOption(ctx.Apply(this.Of), ctx.Apply(this.Expr));
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OrasComputeOfOption, Builder> {
      protected override OrasComputeOfOption/*!*/ CreateErrorNode(ref LocationInfo location) { return new OrasComputeOfOption(ref location); }
      protected override OrasComputeOfOption/*!*/ CreateErrorNode(Sequence<PlainAtom/*!*/> text) { return new OrasComputeOfOption(text); }
      public override Builder/*!*/ CreateBuilder(OrasComputeOfOption node) { return new Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasComputeOfOption> {
      public override long Key { get { return OrasComputeOfOption.uniqueKey; } }
      protected override void WriteChildren(OrasComputeOfOption/*!*/ node, Zenletia.Common.Serialization.SerializerContext/*!*/ ctx) {
        // The keyword is written as a single child and the sequence serializes itself;
        // CreateObject reads them back in the same order.
        ctx.Write(node.Of);
        node.Expr.Serialize(ctx);
      }
      protected override OrasComputeOfOption/*!*/ CreateObject(Zenletia.Common.Serialization.SerializerContext/*!*/ ctx) {
        return new OrasComputeOfOption((OrasKeyword)ctx.Read(), Sequence<OrasLiteralExpr>.Read(ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OrasComputeOfOption> {
      Sequence<OrasLiteralExpr>/*!*/ expr;
      /// <summary>
      /// Stays null until ExprBuilder is first read, and is reset whenever Expr is assigned.
      /// </summary>
      SequenceBuilder<OrasLiteralExpr> exprBuilder;
      public Builder(OrasComputeOfOption/*?*/ origin = null) : base(origin) {
        if (origin != null) {
          this.expr = origin.Expr;
        }
      }
      public override int TypeId { get { return OrasConstants.ComputeOfOption; } }
      public SequenceBuilder<OrasLiteralExpr>/*!*/ ExprBuilder {
        // The builder is seeded from expr as it stands on first access, and later edits go into
        // that builder rather than into expr.
        get { return exprBuilder ?? (exprBuilder = CreateSequenceBuilder<OrasLiteralExpr>(this.expr)); }
      }
      public Sequence<OrasLiteralExpr>/*!*/ Expr {
        get { return this.expr; }
        // Dropping the sequence builder discards any edits made through it. For example, adding an
        // item through ExprBuilder and then setting Expr to s yields s at build, and the next
        // ExprBuilder read starts from s.
        set {
          this.expr = value;
          SetModified();
          exprBuilder = null;
        }
      }
      protected override OrasComputeOfOption/*!*/ BuildImpl() {
        if ((object)this.Origin != null) {
          // If a sequence builder exists, its output wins. If neither it nor expr was set, null
          // reaches Copy, which keeps the origin's sequence.
          return this.Origin.Copy(
            exprBuilder?.Build() ?? expr,
            this.CopyTrackerToken
          );
        }
        try {
          // With no origin, an unset expr arrives as null. Any ArgumentNullException from OrasEmit
          // is rethrown as the builder's missing-member exception.
          return OrasEmit.Instance.ComputeOfOption(
            exprBuilder?.Build() ?? expr,
            this.Comments
          );
        }
        catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
    }
  }
}
