/*
 * Defines an ALTER TABLE column-clauses node that holds one ordered Sequence of
 * OraColumnClausesActionSequenceItem children, along with the code to build, copy, rewrite and
 * serialize it. Callers create it through Factory and the nested Builder. Builder.BuildImpl either
 * copies its Origin or calls OraEmit.Instance, and the internal constructors validate Items before
 * chaining to the protected ones that store it. GetSlot and SlotCount expose Items as the only
 * child slot, Replace rebuilds the node from a ReplacerContext, and Serializer writes and reads
 * Items through the unvalidated protected constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using Miberia.Assessment.AssessmentMode;

	public class OraColumnClausesActionSequence : OraColumnClauses
	{
		public const string NodeName = @"ColumnClausesActionSequence";

		/// <summary>
		/// Set only by the constructors that receive items; the error-node constructors built from
		/// text, a bare location or a PlainAtom leave it unset.
		/// </summary>
		public readonly Sequence<OraColumnClausesActionSequenceItem> Items;

		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key as the serialization key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778225982L;

		[ExcludeFromCodeCoverage]
		internal OraColumnClausesActionSequence(Sequence<OraColumnClausesActionSequenceItem> items) : this(MemberValidation(items) ? items : null, 0) {}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Sequence<OraColumnClausesActionSequenceItem> items)
		{
			var name = items == null ? @"Items" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, @"OraColumnClausesActionSequence must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequence(Sequence<OraColumnClausesActionSequenceItem> items, int __filler) : base(0)
		{
			Items = items;
		}

		[ExcludeFromCodeCoverage]
		internal OraColumnClausesActionSequence(Sequence<OraColumnClausesActionSequenceItem> items, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(items) ? items : null) {}

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequence(ref LocationInfo locationInfo, Sequence<OraColumnClausesActionSequenceItem> items) : base(ref locationInfo, false)
		{
			Items = items;
		}

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraColumnClausesActionSequence(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal OraColumnClausesActionSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequence(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ColumnClausesActionSequence;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            // Index 0 is the only slot, matching SlotCount of 1; the sequence fills the slot
            // itself rather than going through slot.Fill.
            if (index == 0) return Items.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OraColumnClausesActionSequence, OraColumnClausesActionSequence.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Creates a new OraColumnClausesActionSequence in which the Items property is replaced with the new value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraColumnClausesActionSequence Copy(Sequence<OraColumnClausesActionSequenceItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null items argument keeps the current Items, so a copy can't clear the sequence;
			// for example, Copy() alone yields a node with the same Items.
			var copy = OraEmit.Instance.CreateColumnClausesActionSequence(items ?? Items);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to the whole Items sequence and emits a new node from the
			// result.
			return OraEmit.Instance.CreateColumnClausesActionSequence(ctx.Apply(Items));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraColumnClausesActionSequence, OraColumnClausesActionSequence.Builder>
		{
			protected override OraColumnClausesActionSequence CreateErrorNode(ref LocationInfo location)
			{
				return new OraColumnClausesActionSequence(ref location);
			}

			protected override OraColumnClausesActionSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraColumnClausesActionSequence(text);
			}

			public override OraColumnClausesActionSequence.Builder CreateBuilder(OraColumnClausesActionSequence node)
			{
				return new OraColumnClausesActionSequence.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraColumnClausesActionSequence>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(OraColumnClausesActionSequence node, SerializerContext ctx)
			{
				node.Items.Serialize(ctx);
			}

			/// <summary>
			/// Reads the sequence back through the unvalidated constructor, so it must consume
			/// exactly what WriteChildren wrote.
			/// </summary>
			protected override OraColumnClausesActionSequence CreateObject(SerializerContext ctx) => new OraColumnClausesActionSequence(Sequence<OraColumnClausesActionSequenceItem>.Read(ctx), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraColumnClausesActionSequence>
		{
			/// <summary>
			/// Plain value of the sequence; once itemsBuilder exists, BuildImpl uses that builder's
			/// result instead.
			/// </summary>
			private Sequence<OraColumnClausesActionSequenceItem> items;
			private SequenceBuilder<OraColumnClausesActionSequenceItem> itemsBuilder;

			public Builder(OraColumnClausesActionSequence origin = null) : base(origin)
			{
				if (origin != null)
				{
					items = origin.Items;
				}
			}

			public override int TypeId => OraConstants.ColumnClausesActionSequence;

			/// <summary>
			/// Created lazily from the current items, so edits made through it start from that
			/// value.
			/// </summary>
			public SequenceBuilder<OraColumnClausesActionSequenceItem> ItemsBuilder => itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items));

			public Sequence<OraColumnClausesActionSequenceItem> Items 
			{
				get { return items; }
				set
				{
					items = value;
					SetModified();
					// Drops any earlier ItemsBuilder so that a stale builder can't override the
					// value just set.
					itemsBuilder = null;
				}
			}

			protected override OraColumnClausesActionSequence BuildImpl()
			{
				if (Origin != null)
				    return Origin.Copy(itemsBuilder?.Build() ?? items, CopyTrackerToken);
				try
				{
				    return OraEmit.Instance.ColumnClausesActionSequence(itemsBuilder?.Build() ?? items);
				}
				catch (ArgumentNullException e)
				{
				    // A null member reported as ArgumentNullException is rethrown as the builder's
				    // missing-member exception.
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}
