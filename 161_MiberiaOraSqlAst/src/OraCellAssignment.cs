/*
 * Immutable syntax-tree node for a cell assignment: a measure column name followed by a bracketed
 * sequence of elements, exposed to tree walkers as four slots in source order. The internal
 * constructors check that no child is null before anything is stored. The protected overload
 * taking an unused int stores children unchecked, and deserialization uses it. The nested
 * Serializer writes and reads the children in one fixed order, and the Factory creates error nodes
 * and builders. The Builder collects changes to the measure column and element sequence, then
 * produces a new node by copying its origin or through OraEmit.
 */
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System;
	using System.Diagnostics.CodeAnalysis;
	public class OraCellAssignment : OraCompound
	{
		public readonly SqlName MeasureColumn;
		public readonly SqlPunctuator Lbracket;
		public readonly Sequence<IOraCellAssignmentElement> SequenceElements;
		public readonly SqlPunctuator Rbracket;
		/// <summary>
		/// Runs MemberValidation inside the constructor chain so that null children throw before
		/// any field is set. The conditional always passes measureColumn through, because
		/// validation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCellAssignment(SqlName measureColumn, SqlPunctuator lbracket, Sequence<IOraCellAssignmentElement> sequenceElements, SqlPunctuator rbracket)
			: this(MemberValidation(measureColumn, lbracket, sequenceElements, rbracket) ? measureColumn : default, lbracket, sequenceElements, rbracket, default)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName measureColumn, SqlPunctuator lbracket, Sequence<IOraCellAssignmentElement> sequenceElements, SqlPunctuator rbracket)
		{
			// Checks the children in declaration order and reports only the first null one; for
			// example, a null lbracket together with a null rbracket gives an exception naming
			// Lbracket.
			string member = default;
			if (measureColumn is null)
				member = "MeasureColumn";
			else if (lbracket is null)
				member = "Lbracket";
			else if (sequenceElements is null)
				member = "SequenceElements";
			else if (rbracket is null)
				member = "Rbracket";
			if (!(member is null))
				throw new ArgumentNullException(member, "OraCellAssignment must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the children unchecked. Serializer.CreateObject calls this with 0, so
		/// deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCellAssignment(SqlName measureColumn, SqlPunctuator lbracket, Sequence<IOraCellAssignmentElement> sequenceElements, SqlPunctuator rbracket, int __filler)
			: base(0)
		{
			this.MeasureColumn = measureColumn;
			this.Lbracket = lbracket;
			this.SequenceElements = sequenceElements;
			this.Rbracket = rbracket;
		}
		/// <summary>
		/// Same validation as the other internal constructor, but the source location is kept by
		/// chaining to the location-taking protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCellAssignment(SqlName measureColumn, SqlPunctuator lbracket, Sequence<IOraCellAssignmentElement> sequenceElements, SqlPunctuator rbracket, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(measureColumn, lbracket, sequenceElements, rbracket) ? measureColumn : default, lbracket, sequenceElements, rbracket)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraCellAssignment(ref LocationInfo locationInfo, SqlName measureColumn, SqlPunctuator lbracket, Sequence<IOraCellAssignmentElement> sequenceElements, SqlPunctuator rbracket)
			: base(ref locationInfo, false)
		{
			this.MeasureColumn = measureColumn;
			this.Lbracket = lbracket;
			this.SequenceElements = sequenceElements;
			this.Rbracket = rbracket;
		}
		[ExcludeFromCodeCoverage]
		protected OraCellAssignment(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraCellAssignment(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error node at a location: passes true as the error flag and leaves all four children
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCellAssignment(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraCellAssignment(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.CellAssignment;
			}
		}
		/// <summary>
		/// Maps slot indexes 0 to 3 to the children in source order, and the element sequence fills
		/// the slot itself. Any other index throws, so the cases must stay in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.MeasureColumn);
				case 1:
					return slot.Fill(this.Lbracket);
				case 2:
					return this.SequenceElements.Fill(ref slot);
				case 3:
					return slot.Fill(this.Rbracket);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		public const string NodeName = "CellAssignment";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723780652365L;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCellAssignment, Builder>
		{
			protected override OraCellAssignment CreateErrorNode(ref LocationInfo location)
			{
				return new OraCellAssignment(ref location);
			}
			protected override OraCellAssignment CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCellAssignment(text);
			}
			public override Builder CreateBuilder(OraCellAssignment node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Creates the shared NodeFactory on first access and returns that instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraCellAssignment, Builder> Factory
		{
			get
			{
				return factory ??= new NodeFactory();
			}
		}

		/// <summary>
		/// A null argument keeps this node's current child, so a child can't be cleared through
		/// Copy, and both brackets are always reused. The new node is recorded with TrackCopy
		/// against the optional tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCellAssignment Copy(
			SqlName measureColumn = default,
			Sequence<IOraCellAssignmentElement> sequenceElements = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var builder = OraEmit.Instance.CreateCellAssignment(
				measureColumn: measureColumn ?? this.MeasureColumn,
				lbracket: this.Lbracket,
				sequenceElements: sequenceElements ?? this.SequenceElements,
				rbracket: this.Rbracket);
			this.TrackCopy(builder, trackerTokenSource);
			return builder;
		}
		/// <summary>
		/// Builds a new node from every child passed through the replacer context, including the
		/// brackets, which Copy never replaces.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCellAssignment(
				measureColumn: ctx.Apply(this.MeasureColumn),
				lbracket: ctx.Apply(this.Lbracket),
				sequenceElements: ctx.Apply(this.SequenceElements),
				rbracket: ctx.Apply(this.Rbracket));
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; Key returns the uniqueKey constant to
		/// identify this serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCellAssignment>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			/// <summary>
			/// The write order must match the read order and casts in CreateObject, or children
			/// would be read back as the wrong types.
			/// </summary>
			protected override void WriteChildren(OraCellAssignment node, SerializerContext ctx)
			{
				ctx.Write(node.MeasureColumn);
				ctx.Write(node.Lbracket);
				node.SequenceElements.Serialize(ctx);
				ctx.Write(node.Rbracket);
			}
			protected override OraCellAssignment CreateObject(SerializerContext ctx)
			{
				return new OraCellAssignment((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<IOraCellAssignmentElement>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Mutable counterpart that tracks the measure column as a member. It holds the elements as
		/// a plain sequence or, once requested, as a sequence builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraCellAssignment>
		{
			private Member<SqlName> measureColumn;
			private Sequence<IOraCellAssignmentElement> sequenceElements;
			private SequenceBuilder<IOraCellAssignmentElement> sequenceElementsBuilder;
			/// <summary>
			/// When editing an existing node, fills the members from it. The brackets are not held
			/// here and come from the origin at build time.
			/// </summary>
			public Builder(OraCellAssignment origin = null)
				: base(origin)
			{
				if (!(origin is null))
				{
					this.measureColumn.Value = origin.MeasureColumn;
					this.sequenceElements = origin.SequenceElements;
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.CellAssignment;
				}
			}
			public SqlName MeasureColumn
			{
				get
				{
					return this.measureColumn.Value;
				}
				set
				{
					this.measureColumn.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(MeasureColumn)} value can't be null."), this);
				}
			}
			public TBuilder GetMeasureColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.measureColumn);
			}
			public void SetMeasureColumnBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.measureColumn.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetMeasureColumnSlot()
			{
				return CreateMemberProxy(this, x => ref x.measureColumn);
			}
			/// <summary>
			/// Created lazily from the current sequence. Once it exists, BuildImpl builds from it
			/// and ignores the sequenceElements field.
			/// </summary>
			public SequenceBuilder<IOraCellAssignmentElement> SequenceElementsBuilder
			{
				get {
					return this.sequenceElementsBuilder ?? (this.sequenceElementsBuilder = this.CreateSequenceBuilder(this.sequenceElements));
				}
			}
			public Sequence<IOraCellAssignmentElement> SequenceElements
			{
				get
				{
					return this.sequenceElements;
				}
				// Assigning a sequence discards any sequence builder so that the assigned value
				// wins in BuildImpl, and marks the builder as modified.
				set
				{
					this.sequenceElements = value;
					this.SetModified();
					this.sequenceElementsBuilder = null;
				}
			}
			/// <summary>
			/// With an origin, copies it so the brackets and copy tracking carry over. Otherwise
			/// emits a fresh node with the builder's comments, and a null member's
			/// ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraCellAssignment BuildImpl()
			{
				if (!(this.Origin is null))
				{
					return this.Origin.Copy(
						this.measureColumn.GetValue(),
						this.sequenceElementsBuilder?.Build() ?? this.sequenceElements,
						CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CellAssignment(
						measureColumn: this.measureColumn.GetValue(),
						sequenceElements: this.sequenceElementsBuilder?.Build() ?? this.sequenceElements,
						comments: this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
