/*
 * Defines an immutable syntax-tree node for a filler statement: an optional point operator plus
 * four required children (a keyword, a field-name literal, a start position and a data type). The
 * internal constructors run MemberValidation first, so a null child throws before any field is
 * assigned; they then hand off to protected constructors that only store values. GetSlot exposes
 * the children by position, in the same order the Serializer writes and reads them. Copy, Replace
 * and the nested Builder never change an existing node; they ask TdsEmit for a new one, and
 * Builder either edits an origin node or assembles one from scratch.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// This node type represents a common filler statement.
	/// </summary>
	public partial class TdsCommonFiller : TdsStatWithPoint {

		/// <inheritdoc cref="Filler" />
		public readonly TdsKeyword Filler;

		/// <inheritdoc cref="FieldName" />
		public readonly TdsLiteral FieldName;

		/// <inheritdoc cref="StartPosition" />
		public readonly TdsStartPosition StartPosition;

		/// <inheritdoc cref="DataType" />
		public readonly TdsDataType DataType;

		/// <summary>
		/// The name of the node type.
		/// Value is: <c>CommonFiller</c>
		/// </summary>
		public const string NodeName = "CommonFiller";

		/// <summary>
		/// Gets the factory for <see cref="TdsCommonFiller"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<TdsCommonFiller, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Returns true only so that it can be called inside a constructor initializer; a null
		/// child throws instead of returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TdsKeyword filler, TdsLiteral fieldName, TdsStartPosition startPosition, TdsDataType dataType
		) {
			// Children are checked in declaration order and only the first null is reported; for
			// example, with both filler and dataType null, the exception names Filler.
			string name
				= filler is null ? nameof(Filler)
				: fieldName is null ? nameof(FieldName)
				: startPosition is null ? nameof(StartPosition)
				: dataType is null ? nameof(DataType)
				: null;

			if (name is not null)
				throw new ArgumentNullException(name, "TdsCommonFiller must not contain null members.");

			return true;
		}

		/// <summary>
		/// Created lazily the first time the Factory property is read, then reused.
		/// </summary>
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as Serializer.Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723738830808L;

		/// <summary>
		/// The validation result only decides the point argument; since it never returns false,
		/// point passes through unchanged. The trailing 0 selects the protected overload that
		/// stores members without checking them again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsCommonFiller(Option<TdsOperator> point, TdsKeyword filler, TdsLiteral fieldName, TdsStartPosition startPosition, TdsDataType dataType) : this(MemberValidation(filler, fieldName, startPosition, dataType) ? point : default, filler, fieldName, startPosition, dataType, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsCommonFiller(Option<TdsOperator> point, TdsKeyword filler, TdsLiteral fieldName, TdsStartPosition startPosition, TdsDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(filler, fieldName, startPosition, dataType) ? point : default, filler, fieldName, startPosition, dataType) { }

		/// <summary>
		/// The __filler parameter only tells this overload apart from the internal one with the
		/// same leading parameters; its value is never read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonFiller(Option<TdsOperator> point, TdsKeyword filler, TdsLiteral fieldName, TdsStartPosition startPosition, TdsDataType dataType, int __filler)
			: base(point, 0)
		{
			Filler = filler;
			FieldName = fieldName;
			StartPosition = startPosition;
			DataType = dataType;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonFiller(
			ref LocationInfo locationInfo,
			Option<TdsOperator> point,
			TdsKeyword filler, 
			TdsLiteral fieldName, 
			TdsStartPosition startPosition, 
			TdsDataType dataType
		) : base(ref locationInfo, point) {
			Filler = filler;
			FieldName = fieldName;
			StartPosition = startPosition;
			DataType = dataType;
		}

		/// <summary>
		/// Passes the error flag to the base and leaves all four child fields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonFiller(
			ref LocationInfo locationInfo, bool isError
		) : base(ref locationInfo, isError)  { }

		/// <summary>
		/// Builds an error node from raw text; the child fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TdsCommonFiller(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Always marks the node as an error, because isError is passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TdsCommonFiller(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsCommonFiller(PlainAtom node): base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.CommonFiller;

		/// <summary>
		/// Slot 0 is the optional point and slots 1 to 4 are the children, which matches SlotCount
		/// of 5. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => Point.Fill(ref slot),
				1 => slot.Fill(Filler),
				2 => slot.Fill(FieldName),
				3 => slot.Fill(StartPosition),
				4 => slot.Fill(DataType),
				_ => throw new ArgumentException("Index out of bounds")
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Forwards only point and the tracker source, so Copy keeps every child of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(point: point, trackerTokenSource: trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public TdsCommonFiller Copy(
			bool? point = default,
			TdsLiteral fieldName = default,
			TdsStartPosition startPosition = default,
			TdsDataType dataType = default,
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			// point works in three states: null keeps the current Point, true sets the Point
			// operator, and false clears it. Filler is always taken from this node. A null
			// fieldName, startPosition or dataType falls back to the current value, so Copy can
			// replace a child but never clear one.
			var node = TdsEmit.Instance.CreateCommonFiller(
				point: point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty : Point,
				filler: Filler,
				fieldName: fieldName ?? FieldName,
				startPosition: startPosition ?? StartPosition,
				dataType: dataType ?? DataType
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, Replace passes every slot through ctx.Apply, Filler included.
			return TdsEmit.Instance.CreateCommonFiller(
				point: ctx.Apply(Point),
				filler: ctx.Apply(Filler),
				fieldName: ctx.Apply(FieldName),
				startPosition: ctx.Apply(StartPosition),
				dataType: ctx.Apply(DataType)
			);
		}

		/// <summary>
		/// Factory type for nodes of type <see cref="TdsCommonFiller"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsCommonFiller, Builder>
		{
			/// <summary>
			/// Location-based error nodes go through the constructor that sets isError to true.
			/// </summary>
			protected override TdsCommonFiller CreateErrorNode(ref LocationInfo location) {
				return new TdsCommonFiller(ref location);
			}

			protected override TdsCommonFiller CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdsCommonFiller(text);
			}

			public override Builder CreateBuilder(TdsCommonFiller node) => new Builder(node);
		}

		///<summary>
		///A node serializer for nodes of type <see cref="TdsCommonFiller"/>.
		///</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsCommonFiller> {
			/// <inheritdoc/>
			public override long Key => uniqueKey;

			/// <inheritdoc/>
			protected override void WriteChildren(
				TdsCommonFiller node,
				SerializerContext ctx
			) {
				// This write order (point, filler, fieldName, startPosition, dataType) must match
				// the read order in CreateObject, or the children are cast to the wrong types.
				node.Point.Serialize(ctx);
				ctx.Write(node.Filler);
				ctx.Write(node.FieldName);
				ctx.Write(node.StartPosition);
				ctx.Write(node.DataType);
			}

			/// <inheritdoc/>
			protected override TdsCommonFiller CreateObject(SerializerContext ctx)
			{
				// The constructor with __filler skips MemberValidation, so a deserialized node is
				// not checked for null children.
				return new TdsCommonFiller(
					point: Option<TdsOperator>.Read(ctx),
					filler: (TdsKeyword)ctx.Read(),
					fieldName: (TdsLiteral)ctx.Read(),
					startPosition: (TdsStartPosition)ctx.Read(),
					dataType: (TdsDataType)ctx.Read(),
					__filler: 0
				);
			}
		}

		/// <summary>
		/// Node builder for <see cref="TdsCommonFiller"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsCommonFiller>
		{
			/// <summary>
			/// point uses the same three states as Copy. startPosition and dataType are Member
			/// wrappers that can hold either a finished node or a nested builder, while fieldName
			/// holds a plain value.
			/// </summary>
			private bool? point;
			private TdsLiteral fieldName;
			private Member<TdsStartPosition> startPosition;
			private Member<TdsDataType> dataType;

			public Builder(TdsCommonFiller origin = null) : base(origin)
			{
				if (origin != null) {
					// point becomes true only when the origin has a point; otherwise it stays
					// null, which Copy reads as keeping the origin's empty point.
					if (origin.Point.HasValue) { this.point = origin.Point.HasValue; }
					this.fieldName = origin.FieldName;
					this.startPosition.Value = origin.StartPosition;
					this.dataType.Value = origin.DataType;
				}
			}

			/// <summary>
			/// Type identifier of <see cref="TdsCommonFiller"/> nodes.
			/// </summary>
			public override int TypeId => TdsConstants.CommonFiller;

			/// <inheritdoc cref="TdsCommonFiller.Point" />
			public bool? Point { 
				get => point;
				set { point=value; SetModified();} 
			}

			/// <inheritdoc cref="TdsCommonFiller.FieldName" />
			public TdsLiteral FieldName { 
				get => fieldName;
				// Null is rejected only when there is no Origin; with an Origin, a null fieldName
				// makes Copy keep the origin's value.
				set { if (Origin == null && value is null) throw new ArgumentNullException(nameof(value), "FieldName value can't be null.");
				fieldName=value; SetModified();} 
			}

			/// <inheritdoc cref="TdsCommonFiller.StartPosition" />
			public TdsStartPosition StartPosition {
				get => startPosition.Value;
				// Null is always rejected, even with an Origin; the wrapper receives this builder
				// along with the value.
				set { startPosition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StartPosition value can't be null."), this); }
			}

			/// <inheritdoc cref="TdsCommonFiller.StartPosition" />
			/// <typeparam name="TBuilder">Type of the builder for the member.</typeparam>
			public TBuilder GetStartPositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TdsStartPosition
			where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				// Returns a builder for the startPosition member through the given factory,
				// passing the member by ref to the base GetBuilder.
				return GetBuilder(factory, ref startPosition);
			}

			/// <inheritdoc cref="TdsCommonFiller.StartPosition" />
			public void SetStartPositionBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TdsStartPosition {
				startPosition.SetBuilder(builder);
			}

			/// <summary>
			/// The ref lambda gives the proxy direct access to this builder's startPosition member.
			/// </summary>
			public MemberProxy<TdsStartPosition> GetStartPositionSlot() {
				return CreateMemberProxy(this, b => ref b.startPosition);
			}

			/// <inheritdoc cref="TdsCommonFiller.DataType" />
			public TdsDataType DataType {
				get => dataType.Value;
				// Null is always rejected; the value and this builder go to the member's SetValue.
				set { dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this); }
			}

			/// <inheritdoc cref="TdsCommonFiller.DataType" />
			/// <typeparam name="TBuilder">Type of the builder for the member.</typeparam>
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TdsDataType
			where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref dataType);
			}

			/// <inheritdoc cref="TdsCommonFiller.DataType" />
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TdsDataType {
				dataType.SetBuilder(builder);
			}

			/// <summary>
			/// The ref lambda gives the proxy direct access to this builder's dataType member.
			/// </summary>
			public MemberProxy<TdsDataType> GetDataTypeSlot() {
				return CreateMemberProxy(this, b => ref b.dataType);
			}

			/// <summary>
			/// Creates a new instance of <see cref="TdsCommonFiller"/>.
			/// </summary>
			/// <exception cref="InvalidOperationException">
			/// Thrown when builder has no origin and some required member has not been set.
			/// </exception>
			protected override TdsCommonFiller BuildImpl() {
				// With an Origin, any member left null is filled in by Copy from the origin, and
				// the filler keyword always comes from the origin.
				if (Origin != null)
				{
					return Origin.Copy(
						point: point,
						fieldName: fieldName,
						startPosition: startPosition.GetValue(),
						dataType: dataType.GetValue(),
						trackerTokenSource: CopyTrackerToken
					);
				}
				// Without an Origin, no filler is supplied and Comments are passed along. An
				// ArgumentNullException from a member that was never set is turned into the
				// exception returned by GetMissingMemberException.
				try {
					return TdsEmit.Instance.CommonFiller(
						fieldName,
						startPosition.GetValue(),
						dataType.GetValue(),
						point,
						Comments
					);
				}
				catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
