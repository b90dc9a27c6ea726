/*
 * Models an ALTER TABLE property node that holds one required OraDefaultCollationClause, with the
 * factory, builder, copy, rewrite and serialization code shared by the sibling nodes. The internal
 * constructors reject a null Clause before chaining to protected ones that store it, while the
 * error-node constructors leave Clause unset. The Builder keeps Clause in a BaseBuilder.Member,
 * which accepts either a value or a nested builder, and BuildImpl always passes it to
 * OraEmit.Instance. Serializer writes Clause as the single child and rebuilds the node through the
 * unvalidated constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.CodeDom;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;

	public class OraDefaultCollationAlterTable : OraAlterTableProperties
	{
		public const string NodeName = @"DefaultCollationAlterTable";

		/// <summary>
		/// Required: MemberValidation and Builder.Clause both reject null, and GetSlot exposes it
		/// as slot 0.
		/// </summary>
		public readonly OraDefaultCollationClause Clause;

		private static NodeFactory factory;

		private const long uniqueKey = 639276723778227668L;

		[ExcludeFromCodeCoverage]
		internal OraDefaultCollationAlterTable(OraDefaultCollationClause clause) : this(MemberValidation(clause) ? clause : null, 0) {}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraDefaultCollationClause clause)
		{
			var name = clause == null ? @"Clause" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, @"OraDefaultCollationAlterTable must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraDefaultCollationAlterTable(OraDefaultCollationClause clause, int __filler) : base(0)
		{
			Clause = clause;
		}

		[ExcludeFromCodeCoverage]
		internal OraDefaultCollationAlterTable(OraDefaultCollationClause clause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clause) ? clause : null) {}

		[ExcludeFromCodeCoverage]
		protected OraDefaultCollationAlterTable(ref LocationInfo locationInfo, OraDefaultCollationClause clause) : base(ref locationInfo, false)
		{
			Clause = clause;
		}

		[ExcludeFromCodeCoverage]
		protected OraDefaultCollationAlterTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraDefaultCollationAlterTable(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Error node from a location alone: isError is true and Clause stays unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDefaultCollationAlterTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraDefaultCollationAlterTable(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.DefaultCollationAlterTable;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            // Slot 0 is the only valid index, matching SlotCount of 1; any other index throws.
            if (index == 0) return slot.Fill(Clause);
            throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OraDefaultCollationAlterTable, OraDefaultCollationAlterTable.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Creates a new OraDefaultCollationAlterTable whose Clause is copied with the given collation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDefaultCollationAlterTable Copy(OraCollation collattion = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Replaces a collation inside Clause rather than Clause itself, and hands the same
			// token source to both Clause.Copy and TrackCopy.
			var copy = OraEmit.Instance.CreateDefaultCollationAlterTable(Clause.Copy(collattion, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node around whatever the context maps Clause to.
			return OraEmit.Instance.CreateDefaultCollationAlterTable(ctx.Apply(Clause));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDefaultCollationAlterTable, OraDefaultCollationAlterTable.Builder>
		{
			protected override OraDefaultCollationAlterTable CreateErrorNode(ref LocationInfo location)
			{
				return new OraDefaultCollationAlterTable(ref location);
			}

			protected override OraDefaultCollationAlterTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDefaultCollationAlterTable(text);
			}

			public override OraDefaultCollationAlterTable.Builder CreateBuilder(OraDefaultCollationAlterTable node)
			{
				return new OraDefaultCollationAlterTable.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDefaultCollationAlterTable>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(OraDefaultCollationAlterTable node, SerializerContext ctx)
			{
				ctx.Write(node.Clause);
			}

			/// <summary>
			/// Casts the next object read to OraDefaultCollationClause; this read must match the
			/// single Write in WriteChildren.
			/// </summary>
			protected override OraDefaultCollationAlterTable CreateObject(SerializerContext ctx) => new OraDefaultCollationAlterTable((OraDefaultCollationClause) ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDefaultCollationAlterTable>
		{
			private BaseBuilder.Member<OraDefaultCollationClause> clause;

			public Builder(OraDefaultCollationAlterTable origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from the origin, so a builder made from a node starts with
					// that node's Clause.
					clause.Value = origin.Clause;
				}
			}

			public override int TypeId => OraConstants.DefaultCollationAlterTable;
			
			public OraDefaultCollationClause Clause
			{
				get => clause.Value;
				// A null value throws here at once instead of at build time; SetValue also
				// receives this builder.
				set => clause.SetValue(value ?? throw new ArgumentNullException(@"value", @"Clause value can't be null."), this);
			}

			public TBuilder GetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraDefaultCollationClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns the nested builder for Clause from the given factory, working on the
				// member field by reference.
				return GetBuilder(factory, ref clause);
			}

			public void SetClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDefaultCollationClause
			{
				clause.SetBuilder(builder, this);
			}

			public MemberProxy<OraDefaultCollationClause> GetClauseSlot()
			{
				// The proxy reaches the member through a ref-returning lambda, so it works on this
				// builder's field itself.
				return CreateMemberProxy(this, x => ref x.clause);
			}

			protected override OraDefaultCollationAlterTable BuildImpl()
			{
				try
				{
				    // There is no Origin branch here: even a builder seeded from a node builds a
				    // new node through OraEmit from the current member value.
				    return OraEmit.Instance.DefaultCollationAlterTable(clause.GetValue());
				}
				catch (ArgumentNullException e)
				{
				    // A missing Clause that surfaces as ArgumentNullException is rethrown as the
				    // builder's missing-member exception.
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}
