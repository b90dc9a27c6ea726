/*
 * Defines an immutable syntax-tree node with two required children, a start position and a data
 * type, plus a lazily created factory, a serializer and a mutable builder. Public construction
 * goes through validating constructors that throw ArgumentNullException on a null member, while
 * the serializer and error-node paths use overloads that skip that check. GetSlot and SlotCount
 * expose the children by index for generic tree walking. Copy, Replace and Builder.BuildImpl all
 * produce new nodes through TdsEmit.Instance and never mutate an existing one. The serializer
 * writes the children in the same order its CreateObject reads them back.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{ public class TdsTPumpFieldStatement : TdsStat, ITPump
  { public readonly TdsStartPosition StartPosition;

      public readonly TdsDataType DataType;

      public const string NodeName = "TPumpFieldStatement";

      /// <summary>
      /// Cached instance behind the Factory property; stays null until that property is first read.
      /// </summary>
      private static NodeFactory factory;

      /// <summary>
      /// Returned as Serializer.Key below to identify this node type's serialized form.
      /// </summary>
      private const long uniqueKey = 639276723739469904L;

      /// <summary>
      /// A this(...) initializer cannot run statements first, so the null check is folded into the
      /// argument. MemberValidation either throws or returns true, and the ternary then always
      /// passes startPosition through unchanged.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdsTPumpFieldStatement(TdsStartPosition startPosition, TdsDataType dataType) : this(MemberValidation(startPosition, dataType) ? startPosition : null, dataType, 0) {}

      /// <summary>
      /// Checks StartPosition before DataType, so when both are null the exception names only
      /// StartPosition.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      static private bool MemberValidation(TdsStartPosition startPosition, TdsDataType dataType)
      { var error = startPosition == null ? "StartPosition" : dataType == null ? "DataType" : null;
        if(error != null) throw new ArgumentNullException(error, "TdsTPumpFieldStatement must not contain null members.");
        return true; }

      /// <summary>
      /// Unchecked overload whose unused int parameter only keeps its signature apart from the
      /// internal two-argument constructor. The serializer's CreateObject uses it, so deserialized
      /// nodes bypass MemberValidation.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFieldStatement(TdsStartPosition startPosition, TdsDataType dataType, int __filler) : base(0)
      { this.StartPosition = startPosition;
        this.DataType = dataType; }

      /// <summary>
      /// Uses the same validation trick as the two-argument constructor and also forwards the
      /// source location to the base with isError false.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdsTPumpFieldStatement(TdsStartPosition startPosition, TdsDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startPosition, dataType) ? startPosition : null, dataType) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFieldStatement(ref LocationInfo locationInfo, TdsStartPosition startPosition, TdsDataType dataType) : base(ref locationInfo, false)
      { this.StartPosition = startPosition;
        this.DataType = dataType; }

      /// <summary>
      /// Error-node constructors leave StartPosition and DataType unassigned (null). NodeFactory
      /// uses the location and text overloads for its CreateErrorNode methods.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFieldStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdsTPumpFieldStatement(Sequence<PlainAtom> text) : base(text) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdsTPumpFieldStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpFieldStatement(PlainAtom node) : base(node) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType => TdsConstants.TPumpFieldStatement;

      /// <summary>
      /// Index 0 maps to StartPosition and index 1 to DataType, matching SlotCount of 2; any other
      /// index throws.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot) { if(index == 0) return slot.Fill(StartPosition);
 if(index == 1) return slot.Fill(DataType);
 throw new ArgumentException("Index out of bounds"); }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount => 2;

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public new static Factory<TdsTPumpFieldStatement, TdsTPumpFieldStatement.Builder> Factory => factory ?? (factory = new NodeFactory());

      /// <summary>
      /// A null argument means keep the current member, so Copy can replace children but never
      /// clear one. For example, Copy(dataType: d) yields a node with this StartPosition and d. The
      /// result is then registered through TrackCopy with the optional token source.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TdsTPumpFieldStatement Copy(TdsStartPosition startPosition = null, TdsDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null) { var result = TdsEmit.Instance.CreateTPumpFieldStatement(startPosition ?? this.StartPosition, dataType ?? this.DataType); TrackCopy(result, trackerTokenSource); return result; }

      /// <summary>
      /// Rebuilds the node with each child passed through ctx.Apply, in slot order.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateTPumpFieldStatement(ctx.Apply(this.StartPosition), ctx.Apply(this.DataType)); }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TdsTPumpFieldStatement, TdsTPumpFieldStatement.Builder>
      { protected override TdsTPumpFieldStatement CreateErrorNode(ref LocationInfo location) { return new TdsTPumpFieldStatement(ref location); }

        protected override TdsTPumpFieldStatement CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTPumpFieldStatement(text); }

        public override TdsTPumpFieldStatement.Builder CreateBuilder(TdsTPumpFieldStatement node) { return new TdsTPumpFieldStatement.Builder(node); } }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsTPumpFieldStatement>
      { public override long Key => TdsTPumpFieldStatement.uniqueKey;

        /// <summary>
        /// CreateObject reads StartPosition first and then DataType, so any change to this write
        /// order must also be made there.
        /// </summary>
        protected override void WriteChildren(TdsTPumpFieldStatement node, SerializerContext ctx)
        { ctx.Write(node.StartPosition);
          ctx.Write(node.DataType); }

        protected override TdsTPumpFieldStatement CreateObject(SerializerContext ctx)
        { return new TdsTPumpFieldStatement((TdsStartPosition)ctx.Read(), (TdsDataType)ctx.Read(), 0); } }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      new public class Builder : CompoundBuilder<TdsTPumpFieldStatement>
      { private BaseBuilder.Member<TdsStartPosition> startPosition;

        private BaseBuilder.Member<TdsDataType> dataType;

        /// <summary>
        /// Starting from an existing node preloads both members, so BuildImpl can copy it with only
        /// the changed parts replaced.
        /// </summary>
        public Builder(TdsTPumpFieldStatement origin = null) : base(origin)
          { if(origin != null)
            { this.startPosition.Value = origin.StartPosition;
              this.dataType.Value = origin.DataType; } }

        public override int TypeId => TdsConstants.TPumpFieldStatement;

        public TdsStartPosition StartPosition
        { get { return this.startPosition.Value; }
          // Setters reject null, so a member can stay unset only if it is never assigned.
          set { this.startPosition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StartPosition value can't be null."), this); } }

        public TBuilder GetStartPositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsStartPosition where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.startPosition); }

        public void SetStartPositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsStartPosition { this.startPosition.SetBuilder(builder, this); }

        public MemberProxy<TdsStartPosition> GetStartPositionSlot() { return CreateMemberProxy(this, p => ref p.startPosition); }

        public TdsDataType DataType
        { get { return this.dataType.Value; }
          set { this.dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this); } }

        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.dataType); }

        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsDataType { this.dataType.SetBuilder(builder, this); }

        public MemberProxy<TdsDataType> GetDataTypeSlot() { return CreateMemberProxy(this, p => ref p.dataType); }

        /// <summary>
        /// With an origin, the build delegates to Copy so the result is tracked as a copy of that
        /// node. Otherwise a new node is emitted, and any ArgumentNullException from that call is
        /// rethrown as the exception GetMissingMemberException builds.
        /// </summary>
        protected override TdsTPumpFieldStatement BuildImpl()
        { if(this.Origin != null) return this.Origin.Copy(startPosition.GetValue(), dataType.GetValue(), base.CopyTrackerToken);
          try { return TdsEmit.Instance.TPumpFieldStatement(startPosition.GetValue(), dataType.GetValue()); }
          catch(ArgumentNullException e) { throw GetMissingMemberException(e); } } } }
}
