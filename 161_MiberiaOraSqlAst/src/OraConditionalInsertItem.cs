/*
 * Represents one WHEN condition THEN INTO ... branch of an Oracle conditional multi-table insert
 * as an immutable syntax-tree node with four members. The internal constructors validate the
 * members and then chain to protected constructors that only assign them, while the error-node
 * constructors build placeholders instead. Tree walkers read the members through GetSlot in the
 * order When, Condition, Then, MultiInsert, and the Serializer writes and reads them in that same
 * order. Edits go through the nested Builder or through Copy, and both produce a new node through
 * OraEmit rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	// Oracle INSERT ALL conditional clause:
	// WHEN condition THEN
	//     INTO table1 VALUES (values1)
	//     INTO table2 VALUES (values2)
	public class OraConditionalInsertItem : OraCompound
	{
		public readonly SqlKeyword When;
		public readonly SqlExpr Condition;
		public readonly SqlKeyword Then;

		/// <summary>
		/// The INTO ... VALUES bodies of this branch; GetSlot fills them through the sequence's own
		/// Fill rather than through slot.Fill.
		/// </summary>
		public readonly Sequence<SqlInsertIntoBody> MultiInsert;

		#region Construction

		public const string NodeName = "ConditionalInsertItem";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723780166400L;

		/// <summary>
		/// The validation call sits in the constructor initializer, so it runs before the base
		/// constructor. It either returns true, which passes when through unchanged, or it throws,
		/// so no null member reaches the assigning constructor from here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConditionalInsertItem(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> multiInsert)
			: this(MemberValidation(when, condition, then, multiInsert) ? when : null, condition, then, multiInsert, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming the first null member in declaration order. For
		/// example, when both Condition and Then are null, the parameter name is Condition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> multiInsert)
		{
			string paramName;
			if (when == null)
				paramName = "When";
			else if (condition == null)
				paramName = "Condition";
			else if (then == null)
				paramName = "Then";
			else if (multiInsert == null)
				paramName = "MultiInsert";
			else
				paramName = null;

			if (paramName != null)
				throw new ArgumentNullException(paramName, "OraConditionalInsertItem must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without validation. The filler argument only separates this overload from the
		/// internal one, and the Serializer uses this overload to rebuild nodes from stored
		/// children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertItem(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> multiInsert, int __filler)
			: base(0)
		{
			this.When = when;
			this.Condition = condition;
			this.Then = then;
			this.MultiInsert = multiInsert;
		}

		[ExcludeFromCodeCoverage]
		internal OraConditionalInsertItem(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> multiInsert, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(when, condition, then, multiInsert) ? when : null, condition, then, multiInsert)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertItem(ref LocationInfo locationInfo, SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> multiInsert)
			: base(ref locationInfo, false)
		{
			this.When = when;
			this.Condition = condition;
			this.Then = then;
			this.MultiInsert = multiInsert;
		}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal OraConditionalInsertItem(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Used by NodeFactory for error nodes at a location. It passes isError true and leaves all
		/// four members null, so code that reads members from such a node must expect null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConditionalInsertItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertItem(PlainAtom node)
			: base(node) { }

		#endregion

		#region Compound members

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ConditionalInsertItem;

		/// <summary>
		/// Indexes 0 to 3 follow the same member order as Serializer.WriteChildren, and SlotCount
		/// must stay 4 to match. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.When);
				case 1: return slot.Fill(this.Condition);
				case 2: return slot.Fill(this.Then);
				case 3: return this.MultiInsert.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<OraConditionalInsertItem, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current value, so Copy cannot clear a member, and When and
		/// Then are always carried over. The copy is created through OraEmit and then registered
		/// with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConditionalInsertItem Copy(SqlExpr condition = null, Sequence<SqlInsertIntoBody> multiInsert = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateConditionalInsertItem(
				this.When,
				condition ?? this.Condition,
				this.Then,
				multiInsert ?? this.MultiInsert
			);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to each of the four members and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> OraEmit.Instance.CreateConditionalInsertItem(
				ctx.Apply(When),
				ctx.Apply(Condition),
				ctx.Apply(Then),
				ctx.Apply(MultiInsert)
			);

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraConditionalInsertItem, Builder>
		{
			protected override OraConditionalInsertItem CreateErrorNode(ref LocationInfo location)
				=> new OraConditionalInsertItem(ref location);

			protected override OraConditionalInsertItem CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraConditionalInsertItem(text);

			public override Builder CreateBuilder(OraConditionalInsertItem node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConditionalInsertItem>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the children in the exact order CreateObject reads them back. Changing one
			/// order without the other would misalign the casts there.
			/// </summary>
			protected override void WriteChildren(OraConditionalInsertItem node, SerializerContext ctx)
			{
				ctx.Write(node.When);
				ctx.Write(node.Condition);
				ctx.Write(node.Then);
				node.MultiInsert.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so stored children are not validated again.
			/// </summary>
			protected override OraConditionalInsertItem CreateObject(SerializerContext ctx)
				=> new OraConditionalInsertItem(
					(SqlKeyword)ctx.Read(),
					(SqlExpr)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Sequence<SqlInsertIntoBody>.Read(ctx),
					0);
		}
		#endregion

		#region Builder class

		/// <summary>
		/// Mutable editor that exposes only Condition and MultiInsert. When building from an
		/// origin, When and Then come from that origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConditionalInsertItem>
		{
			private Member<SqlExpr> condition;
			private Sequence<SqlInsertIntoBody> multiInsert;
			private SequenceBuilder<SqlInsertIntoBody> multiInsertBuilder;

			#region Construction

			/// <summary>
			/// With an origin, the builder seeds its editable members from it, so an unchanged
			/// builder reproduces the origin's values.
			/// </summary>
			public Builder(OraConditionalInsertItem origin = null) : base(origin)
			{
				if (origin != null)
				{
					condition.Value = origin.Condition;
					multiInsert = origin.MultiInsert;
				}
			}

			public override int TypeId => OraConstants.ConditionalInsertItem;

			#endregion

			public SqlExpr Condition
			{
				get => condition.Value;
				set => condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this);
			}

			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			  where TNode : SqlExpr
			  where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref condition);

			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
			  where TNode : SqlExpr
				=> condition.SetBuilder(builder, this);

			public MemberProxy<SqlExpr> GetConditionSlot()
			  => CreateMemberProxy(this, (Builder b) => ref b.condition);

			/// <summary>
			/// Created on first access from the current multiInsert. Once it exists, BuildImpl uses
			/// its Build result instead of the multiInsert field.
			/// </summary>
			public SequenceBuilder<SqlInsertIntoBody> MultiInsertBuilder
				=> multiInsertBuilder ?? (multiInsertBuilder = CreateSequenceBuilder(multiInsert));

			public Sequence<SqlInsertIntoBody> MultiInsert
			{
				get => multiInsert;
				set
				{
					multiInsert = value;
					SetModified();
					// Dropping the cached sequence builder makes BuildImpl use the newly assigned
					// sequence. Without this step, edits made earlier through MultiInsertBuilder
					// would override the new value.
					multiInsertBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, BuildImpl builds through Copy, so When, Then and copy tracking come
			/// from the origin. Otherwise it creates a fresh node from the builder's values and
			/// Comments, and turns a null-member failure into the builder's missing-member
			/// exception.
			/// </summary>
			protected override OraConditionalInsertItem BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
						condition.GetValue(), ((IBuilder<Sequence<SqlInsertIntoBody>>)multiInsertBuilder)?.Build() ?? multiInsert,
						this.CopyTrackerToken
					);

				try
				{
					return OraEmit.Instance.ConditionalInsertItem(
						condition.GetValue(), ((IBuilder<Sequence<SqlInsertIntoBody>>)multiInsertBuilder)?.Build() ?? multiInsert,
						this.Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}
}
