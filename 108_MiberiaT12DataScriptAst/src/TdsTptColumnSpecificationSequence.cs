/*
 * An immutable syntax-tree node holding a comma-separated sequence of column specifications. It
 * follows the same pattern as the single-column node: validating internal constructors,
 * non-validating storing and error constructors, and new nodes from TdsEmit for Copy, Replace and
 * building. Its one slot and its serialized form both hold just the sequence. Its builder keeps
 * either the whole sequence or a lazily created sequence builder, and when both exist the
 * builder's output wins at build time.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptColumnSpecificationSequence : TdsCompound, ITptAst
	{
		public const string NodeName = "TptColumnSpecificationSequence";

		private static NodeFactory factory = null;

		/// <summary>
		/// The column specifications, with TdsComma separators between them.
		/// </summary>
		public readonly Sequence<TdsTptColumnSpecification, TdsComma> ColumnSequence;

		private const long uniqueKey = 639276723739149378L;

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		internal TdsTptColumnSpecificationSequence(Sequence<TdsTptColumnSpecification, TdsComma> columnSequence)
			: this(MemberValidation(columnSequence)
				  ? columnSequence
				  : null,
			0)
		{
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		static bool MemberValidation(Sequence<TdsTptColumnSpecification, TdsComma> columnSequence)
		{
			var missingMember = columnSequence==null?"ColumnSequence":null;
			if (missingMember!=null)
				throw new ArgumentNullException(missingMember, "TdsTptColumnSpecificationSequence must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected TdsTptColumnSpecificationSequence(Sequence<TdsTptColumnSpecification, TdsComma> columnSequence, int __filler)
			: base(__filler)
		{
			this.ColumnSequence = columnSequence;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		internal TdsTptColumnSpecificationSequence(Sequence<TdsTptColumnSpecification, TdsComma> columnSequence, ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(columnSequence)
					? columnSequence
					: null)
		{
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected TdsTptColumnSpecificationSequence(ref LocationInfo locationInfo, Sequence<TdsTptColumnSpecification, TdsComma> columnSequence)
			: base(ref locationInfo, false)
		{
			this.ColumnSequence = columnSequence;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected TdsTptColumnSpecificationSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected internal TdsTptColumnSpecificationSequence(Sequence<PlainAtom> text) : base(text)
		{

		}


		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected internal TdsTptColumnSpecificationSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}


		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected TdsTptColumnSpecificationSequence(PlainAtom node) : base(node)
		{

		}


		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override int AstType
		{
			get { return TdsConstants.TptColumnSpecificationSequence; }
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return this.ColumnSequence.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		public static Factory<TdsTptColumnSpecificationSequence, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		public TdsTptColumnSpecificationSequence Copy(Sequence<TdsTptColumnSpecification, TdsComma> columnSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTptColumnSpecificationSequence(columnSequence ?? this.ColumnSequence);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer is applied across the sequence as a whole, and a new node is always
			// emitted.
			return TdsEmit.Instance.CreateTptColumnSpecificationSequence(ctx.Apply<TdsTptColumnSpecification, TdsComma>(this.ColumnSequence));
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		private class NodeFactory : Factory<TdsTptColumnSpecificationSequence, Builder>
		{
			protected override TdsTptColumnSpecificationSequence CreateErrorNode(ref LocationInfo location) => new TdsTptColumnSpecificationSequence(ref location);
			protected override TdsTptColumnSpecificationSequence CreateErrorNode(Sequence<PlainAtom> text) => new TdsTptColumnSpecificationSequence(text);
			public override Builder CreateBuilder(TdsTptColumnSpecificationSequence node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptColumnSpecificationSequence>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The sequence serializes itself, and CreateObject reads it back in the same form.
			/// </summary>
			protected override void WriteChildren(TdsTptColumnSpecificationSequence node, SerializerContext ctx)
			{
				node.ColumnSequence.Serialize(ctx);
			}

			protected override TdsTptColumnSpecificationSequence CreateObject(SerializerContext ctx) => new TdsTptColumnSpecificationSequence(Sequence<TdsTptColumnSpecification, TdsComma>.Read(ctx), 0);
		}

		[ExcludeFromCodeCoverage] // Built-in tests for code-generation only.
		public class Builder : CompoundBuilder<TdsTptColumnSpecificationSequence>
		{
			public Builder(TdsTptColumnSpecificationSequence origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.columnSequence = origin.ColumnSequence;
				}
			}

			public override int TypeId { get { return TdsConstants.TptColumnSpecificationSequence; } }

			private Sequence<TdsTptColumnSpecification, TdsComma> columnSequence;
			private SequenceBuilder<TdsTptColumnSpecification, TdsComma> columnSequenceBuilder;

			public SequenceBuilder<TdsTptColumnSpecification, TdsComma> ColumnSequenceBuilder
			{
				// Seeded from the current columnSequence on first access. After that, edits made
				// through it replace columnSequence in BuildImpl.
				get { return this.columnSequenceBuilder ?? (this.columnSequenceBuilder = CreateSequenceBuilder(this.columnSequence)); }
			}

			public Sequence<TdsTptColumnSpecification, TdsComma> ColumnSequence
			{
				get { return this.columnSequence; }
				set
				{
					this.columnSequence = value;
					SetModified();
					// Drops any existing sequence builder so that its old contents cannot override
					// the value just assigned.
					this.columnSequenceBuilder = null;
				}
			}

			protected override TdsTptColumnSpecificationSequence BuildImpl()
			{
				if (this.Origin!=null)
				{
					// The builder's output comes first. If neither the builder nor the field is
					// set, Copy falls back to the origin's own sequence.
					return this.Origin.Copy(this.columnSequenceBuilder?.Build() ?? this.columnSequence, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TptColumnSpecificationSequence(this.columnSequenceBuilder?.Build() ?? this.columnSequence);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from the factory becomes the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
