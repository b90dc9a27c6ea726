/*
 * Models a heading column option as an immutable node holding a keyword and a literal text
 * expression. The two children are exposed as slots 0 and 1 in that order, and the Serializer
 * writes and reads them in the same order. Copy can swap in a new text while keeping the keyword.
 * The Builder keeps only the text as an editable member, prefilled from an origin node, and builds
 * either by copying that origin or by calling OrasEmit with the text and comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Long = System.Int64;

namespace Miberia.Ora.Script.Ast {
  public class OrasHeadingClause : OrasColumnOption {

    /// <summary>
    /// Null only on error nodes; member constructors either validate it or, on the filler path,
    /// trust the caller.
    /// </summary>
    public readonly OrasKeyword Heading;
    public readonly OrasLiteralExpr Text;

    public const string NodeName = "HeadingClause";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasHeadingClause(OrasKeyword heading, OrasLiteralExpr text) : this(MemberValidation(heading, text) ? heading : null, text, 0) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword heading, OrasLiteralExpr text) {
      var nullMember = 
        heading == null ? "Heading" : 
        text == null ? "Text" : 
        null;
      if (nullMember != null) {
        throw new System.ArgumentNullException(nullMember, "OrasHeadingClause must not contain null members.");
      }
      return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasHeadingClause(OrasKeyword heading, OrasLiteralExpr text, int __filler) : base(0) {
      this.Heading = heading;
      this.Text = text;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OrasHeadingClause(OrasKeyword heading, OrasLiteralExpr text, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(heading, text) ? heading : null, text) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasHeadingClause(ref LocationInfo locationInfo, OrasKeyword heading, OrasLiteralExpr text) : base(ref locationInfo, false) {
      this.Heading = heading;
      this.Text = text;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasHeadingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasHeadingClause(Sequence<PlainAtom> text) : base(text) {}

    /// <summary>
    /// Location-only error node: both Heading and Text stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OrasHeadingClause(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OrasHeadingClause(PlainAtom node) : base(node) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.HeadingClause; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      
      if (index == 0) return slot.Fill(this.Heading); 
      // Slots follow declaration order (keyword, then text), matching SlotCount of 2; other
      // indexes throw.
      if (index == 1) return slot.Fill(this.Text); 
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    private static NodeFactory factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OrasHeadingClause, Builder> Factory { get {
      // Created on first access and cached for later calls.
      return OrasHeadingClause.factory ?? (OrasHeadingClause.factory = new NodeFactory());
    } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OrasHeadingClause Copy(OrasLiteralExpr text = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null text argument keeps the current Text, so Copy() with no arguments yields an equal
      // node with the same children.
      var result = OrasEmit.Instance.CreateHeadingClause(this.Heading, text ?? this.Text);
      base.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // The replacer is applied to each child separately, in slot order, before a new node is
      // emitted.
      return OrasEmit.Instance.CreateHeadingClause(ctx.Apply<OrasKeyword>(this.Heading), ctx.Apply<OrasLiteralExpr>(this.Text));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasHeadingClause, Builder> {

      protected override OrasHeadingClause CreateErrorNode(ref LocationInfo location) {
        return new OrasHeadingClause(ref location);
      }

      protected override OrasHeadingClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new OrasHeadingClause(text);
      }
      public override Builder CreateBuilder(OrasHeadingClause node) { 
        return new OrasHeadingClause.Builder(node);
      }
    }

    private const Long uniqueKey = 639276724017967891;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OrasHeadingClause> {
      
      public override Long Key { get {
        return OrasHeadingClause.uniqueKey;
      } }
      
      protected override void WriteChildren (OrasHeadingClause node, SerializerContext ctx) {
        ctx.Write<OrasKeyword>(node.Heading);
        // Text is written after Heading, and CreateObject must read them in that same order.
        ctx.Write<OrasLiteralExpr>(node.Text);
      }
      protected override OrasHeadingClause CreateObject (SerializerContext ctx) {
        // The two reads run left to right, so the first value becomes Heading and the second Text;
        // no null check on this path.
        return new OrasHeadingClause((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OrasHeadingClause> {
      /// <summary>
      /// Holds the text as a builder member, which can carry either a value or a nested builder.
      /// </summary>
      private BaseBuilder.Member<OrasLiteralExpr> text;
      public Builder (OrasHeadingClause origin = null) : base (origin) {
        if (origin != null) {
          // Prefilling from the origin lets BuildImpl pass the current text even when it was never
          // edited.
          this.text.Value = origin.Text;
        }
      }

      public override int TypeId { get { return OrasConstants.HeadingClause; } }
      public OrasLiteralExpr Text {
        get { return this.text.Value; }
        set { 
          // Null is always rejected here, even when an origin exists.
          this.text.SetValue(value ?? throw new System.ArgumentNullException("value", "Text value can't be null."), this);
        }
      }

      public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:OrasLiteralExpr where TBuilder:BaseBuilder, IAstBuilder<TNode> {
        // Gives a nested builder for the text, created through the given factory and stored in the
        // member.
        return GetBuilder(factory, ref this.text);
      }

      public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OrasLiteralExpr{
        this.text.SetBuilder(builder, this);
      }

      public MemberProxy<OrasLiteralExpr> GetTextSlot() {
        // The proxy reaches the member by reference through the lambda, so its changes land in
        // this builder's field.
        return CreateMemberProxy(this, (ref Builder builder) => ref builder.text);
      }

      protected override OrasHeadingClause BuildImpl() {
        // With an origin, the current text is passed to Copy; a null value there falls back to the
        // origin's Text.
        if (Origin != null) { return Origin.Copy(text.GetValue(), CopyTrackerToken); }
        try {
          // Without an origin, a missing text makes the emitter throw ArgumentNullException,
          // caught below.
          return OrasEmit.Instance.HeadingClause(text.GetValue(), this.Comments);
        } catch (ArgumentNullException e) {
          // Reports the missing member through the builder's own exception type.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
