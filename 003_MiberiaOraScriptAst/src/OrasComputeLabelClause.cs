/*
 * Represents a compute label clause as a syntax node made of a keyword and a literal text
 * expression, and both are required. The validating constructors reject a null in either member.
 * The serializer and error-node constructors skip that check. After creation only the text can
 * change: Copy and the Builder expose the text alone, and Copy carries the keyword over from the
 * source node. Without an origin, the Builder passes just the text and its collected comments to
 * OrasEmit.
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
  public class OrasComputeLabelClause : OrasCompound
  {
    public readonly OrasKeyword/*!*/ Label;
    public readonly OrasLiteralExpr/*!*/ Text;
    public new const string/*!*/NodeName = "ComputeLabelClause";
    private static NodeFactory factory;
    private const long uniqueKey = 639276724017981728L;
    [ExcludeFromCodeCoverage]
    internal OrasComputeLabelClause(OrasKeyword/*!*/ label, OrasLiteralExpr/*!*/ text) : this(
      MemberValidation(label,text) ? label : null, text, 0
    ) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OrasKeyword/*!*/ label,OrasLiteralExpr/*!*/ text) {
      // Members are checked in declaration order, so if both are null the exception names "Label".
      // If only the text is null, it names "Text".
      var msg = label == null ? "Label"
      : text == null ? "Text"
      : null;
      if (msg != null)
        throw new ArgumentNullException(msg, "OrasComputeLabelClause must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected OrasComputeLabelClause(OrasKeyword/*!*/ label, OrasLiteralExpr/*!*/ text, int __filler) : base(0) {
      this.Label = label;
      this.Text = text;
    }
    [ExcludeFromCodeCoverage]
    internal OrasComputeLabelClause(OrasKeyword/*!*/ label, OrasLiteralExpr/*!*/ text, ref LocationInfo locationInfo) : this(
      ref locationInfo, MemberValidation(label,text) ? label : null, text
    ) { }
    [ExcludeFromCodeCoverage]
    protected OrasComputeLabelClause(ref LocationInfo locationInfo, OrasKeyword/*!*/ label, OrasLiteralExpr/*!*/ text) : base(
      ref locationInfo, false
    ) {
      this.Label = label;
      this.Text = text;
    }
    [ExcludeFromCodeCoverage]
    protected OrasComputeLabelClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal OrasComputeLabelClause(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Error node with no children assigned: Label and Text both stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasComputeLabelClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected OrasComputeLabelClause(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.ComputeLabelClause; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(Label);
      case 1: return slot.Fill(Text);
      default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static Factory<OrasComputeLabelClause, Builder> Factory {
      get { return OrasComputeLabelClause.factory ?? (OrasComputeLabelClause.factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage]
    public OrasComputeLabelClause/*!*/ Copy(OrasLiteralExpr/*?*/ text = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = OrasEmit.Instance.CreateComputeLabelClause(
        this.Label,
        text ?? this.Text
      );
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound/*!*/Replace(Zenletia.Common.Tools.ReplacerContext/*!*/ ctx) {
      // Unlike Copy, Replace also lets the replacer substitute the keyword.
      return OrasEmit.Instance.CreateComputeLabelClause(ctx.Apply(this.Label), ctx.Apply(this.Text));
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OrasComputeLabelClause, Builder> {
      protected override OrasComputeLabelClause/*!*/ CreateErrorNode(ref LocationInfo location) { return new OrasComputeLabelClause(ref location); }
      protected override OrasComputeLabelClause/*!*/ CreateErrorNode(Sequence<PlainAtom/*!*/> text) { return new OrasComputeLabelClause(text); }
      public override Builder/*!*/ CreateBuilder(OrasComputeLabelClause node) { return new Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasComputeLabelClause> {
      public override long Key { get { return OrasComputeLabelClause.uniqueKey; } }
      /// <summary>
      /// Writes Label first and Text second; CreateObject casts the values it reads in that same
      /// order.
      /// </summary>
      protected override void WriteChildren(OrasComputeLabelClause/*!*/ node, Zenletia.Common.Serialization.SerializerContext/*!*/ ctx) {
        ctx.Write(node.Label);
        ctx.Write(node.Text);
      }
      protected override OrasComputeLabelClause/*!*/ CreateObject(Zenletia.Common.Serialization.SerializerContext/*!*/ ctx) {
        // Uses the filler constructor, so restored members are not checked for null.
        return new OrasComputeLabelClause((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OrasComputeLabelClause> {
      Member<OrasLiteralExpr> text;
      /// <summary>
      /// Copies only the text from origin; this builder keeps no keyword member.
      /// </summary>
      public Builder(OrasComputeLabelClause/*?*/ origin = null) : base(origin) {
        if (origin != null) {
          this.text.Value = origin.Text;
        }
      }
      public override int TypeId { get { return OrasConstants.ComputeLabelClause; } }
      public OrasLiteralExpr/*!*/ Text {
        get { return this.text.Value; }
        // Refuses null even when the builder has an origin, so an assigned text is never null.
        set { this.text.SetValue(value ?? throw new ArgumentNullException("value", "Text value can't be null."), this); }
      }
      public TBuilder/*?*/ GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder>/*?*/ factory) where TNode : OrasLiteralExpr/*!*/ where TBuilder : BaseBuilder, IAstBuilder<TNode>/*!*/ {
        return ((IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref text);
      }
      public void SetTextBuilder<TNode>(IAstBuilder<TNode>/*!*/builder) where TNode : OrasLiteralExpr/*!*/ {
        text.SetBuilder(builder, this);
      }
      public MemberProxy<OrasLiteralExpr>/*!*/ GetTextSlot() {
        return CreateMemberProxy<Builder, OrasLiteralExpr>(this, (builder_ => ref builder_.text));
      }
      protected override OrasComputeLabelClause/*!*/ BuildImpl() {
        // GetValue may return null if no text was assigned. Copy then keeps the origin's text, so
        // an untouched builder reproduces its origin's text.
        if ((object)this.Origin != null) {
          return this.Origin.Copy(
            text.GetValue(),
            this.CopyTrackerToken
          );
        }
        // Only the text and comments are passed here. Any ArgumentNullException from OrasEmit
        // becomes the builder's missing-member exception.
        try {
          return OrasEmit.Instance.ComputeLabelClause(
            this.text.GetValue(),
            this.Comments
          );
        }
        catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
    }
  }
}
