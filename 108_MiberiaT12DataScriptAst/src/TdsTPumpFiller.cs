/*
 * Defines an immutable syntax-tree node that wraps exactly one TdsCommonFiller child and carries a
 * TPUMP category attribute and a FILLER grammar-element attribute. It follows the shared node
 * pattern. Validating constructors reject a null Filler, unchecked overloads serve the serializer
 * and error-node creation, and new nodes are produced through TdsEmit.Instance. Copy never edits
 * the wrapped filler in place; it asks the filler for a modified copy and wraps that in a fresh
 * node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{ [CategoryAttribute("TPUMP", true, false)]
  [GrammarElementAttribute("FILLER", true, false)]
  public class TdsTPumpFiller : TdsStat, ITPump, ITdsScriptTopLevelStatement, ITdsRemovableScriptStat
  { public readonly TdsCommonFiller Filler;

      public const string NodeName = "TPumpFiller";

      /// <summary>
      /// Cached instance behind the Factory property, created on first read.
      /// </summary>
      private static NodeFactory factory;

      private const long uniqueKey = 639276723739471977L;

      /// <summary>
      /// MemberValidation throws on a null filler and otherwise returns true, so the ternary always
      /// passes the filler through.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdsTPumpFiller(TdsCommonFiller filler) : this(MemberValidation(filler) ? filler : null, 0) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      static private bool MemberValidation(TdsCommonFiller filler)
      { var error = filler == null ? "Filler" : null;
        if(error != null) throw new ArgumentNullException(error, "TdsTPumpFiller must not contain null members.");
        return true; }

      /// <summary>
      /// Unchecked overload used by the serializer; the int argument only separates its signature
      /// from the one-argument internal constructor.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFiller(TdsCommonFiller filler, int __filler) : base(0)
      { this.Filler = filler; }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdsTPumpFiller(TdsCommonFiller filler, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(filler) ? filler : null) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFiller(ref LocationInfo locationInfo, TdsCommonFiller filler) : base(ref locationInfo, false)
      { this.Filler = filler; }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFiller(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdsTPumpFiller(Sequence<PlainAtom> text) : base(text) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdsTPumpFiller(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFiller(PlainAtom node) : base(node) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType => TdsConstants.TPumpFiller;

      /// <summary>
      /// There is a single slot: index 0 is Filler, and any other index throws, matching SlotCount
      /// 1.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot) { if(index == 0) return slot.Fill(Filler);
 throw new ArgumentException("Index out of bounds"); }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount => 1;

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public new static Factory<TdsTPumpFiller, TdsTPumpFiller.Builder> Factory => factory ?? (factory = new NodeFactory());

      /// <summary>
      /// All parameters are forwarded to Filler.Copy, where each null keeps the filler's current
      /// value. For example, Copy(point: true) yields a new node whose filler differs only in that
      /// argument. The same token source goes both to the filler copy and to TrackCopy for the
      /// wrapper.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TdsTPumpFiller Copy(bool? point = null, TdsLiteral fieldName = null, TdsStartPosition startPosition = null, TdsDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null) { var result = TdsEmit.Instance.CreateTPumpFiller(this.Filler.Copy(point, fieldName, startPosition, dataType, trackerTokenSource)); TrackCopy(result, trackerTokenSource); return result; }

      /// <summary>
      /// Only the filler child passes through ctx.Apply, and the result is wrapped in a new node.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateTPumpFiller(ctx.Apply(this.Filler)); }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TdsTPumpFiller, TdsTPumpFiller.Builder>
      { protected override TdsTPumpFiller CreateErrorNode(ref LocationInfo location) { return new TdsTPumpFiller(ref location); }

        protected override TdsTPumpFiller CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTPumpFiller(text); }

        public override TdsTPumpFiller.Builder CreateBuilder(TdsTPumpFiller node) { return new TdsTPumpFiller.Builder(node); } }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsTPumpFiller>
      { public override long Key => TdsTPumpFiller.uniqueKey;

        /// <summary>
        /// Writes the single child. CreateObject reads it back through the unchecked constructor,
        /// so no null check runs on deserialization.
        /// </summary>
        protected override void WriteChildren(TdsTPumpFiller node, SerializerContext ctx)
        { ctx.Write(node.Filler); }

        protected override TdsTPumpFiller CreateObject(SerializerContext ctx)
        { return new TdsTPumpFiller((TdsCommonFiller)ctx.Read(), 0); } }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      new public class Builder : CompoundBuilder<TdsTPumpFiller>
      { private BaseBuilder.Member<TdsCommonFiller> filler;

        /// <summary>
        /// Preloads the filler from an existing node, so the builder starts with the origin's
        /// child.
        /// </summary>
        public Builder(TdsTPumpFiller origin = null) : base(origin)
          { if(origin != null)
            { this.filler.Value = origin.Filler; } }

        public override int TypeId => TdsConstants.TPumpFiller;

        public TdsCommonFiller Filler
        { get { return this.filler.Value; }
          // The setter rejects null.
          set { this.filler.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Filler value can't be null."), this); } }

        public TBuilder GetFillerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonFiller where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.filler); }

        public void SetFillerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonFiller { this.filler.SetBuilder(builder, this); }

        public MemberProxy<TdsCommonFiller> GetFillerSlot() { return CreateMemberProxy(this, p => ref p.filler); }

        /// <summary>
        /// This builder has no Origin branch, so it always emits a new node from the current filler
        /// and does not register the result as a copy of the origin. Any ArgumentNullException from
        /// the emit call is converted by GetMissingMemberException.
        /// </summary>
        protected override TdsTPumpFiller BuildImpl()
        { try { return TdsEmit.Instance.TPumpFiller(filler.GetValue()); }
          catch(ArgumentNullException e) { throw GetMissingMemberException(e); } } } }
}
