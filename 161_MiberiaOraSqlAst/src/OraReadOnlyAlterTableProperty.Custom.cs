/*
 * Wraps one OraReadOnlyClause as a syntax-tree node under OraAlterTableProperties, and generic
 * tree walkers see that clause as slot 0. The internal constructors reject a null clause. The
 * error constructors build a node with no clause, starting from a location, raw text or an atom.
 * Copy and Replace rebuild the node through OraEmit.Instance. The nested Serializer stores the
 * clause under a fixed key, and the nested Builder collects a clause value or sub-builder and then
 * emits a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraReadOnlyAlterTableProperty : OraAlterTableProperties
	{
		/// <summary>
		/// This is the node's only child. The validating constructors guarantee it is non-null, but
		/// the error-node constructors leave it null.
		/// </summary>
		public readonly OraReadOnlyClause Clause;
		public const string NodeName = "ReadOnlyAlterTableProperty";
		private static NodeFactory factory;
		/// <summary>
		/// The Serializer returns this as its Key, which identifies this node type.
		/// </summary>
		private const long uniqueKey = 639276723778285158L;

		/// <summary>
		/// The clause is checked inside the constructor initializer, so a null argument throws
		/// before any base constructor runs. MemberValidation only returns true or throws, so the
		/// null branch of the ternary is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraReadOnlyAlterTableProperty(OraReadOnlyClause clause) : this(MemberValidation(clause) ? clause : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraReadOnlyClause clause)
		{
			string missingMember = clause is null ? "Clause" : null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraReadOnlyAlterTableProperty must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this unvalidated overload from the validating one with
		/// the same clause parameter. The serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReadOnlyAlterTableProperty(OraReadOnlyClause clause, int __filler) : base(0)
		{
			Clause = clause;
		}

		[ExcludeFromCodeCoverage]
		internal OraReadOnlyAlterTableProperty(OraReadOnlyClause clause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clause) ? clause : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraReadOnlyAlterTableProperty(ref LocationInfo locationInfo, OraReadOnlyClause clause) : base(ref locationInfo, false)
		{
			Clause = clause;
		}

		/// <summary>
		/// Passing true for isError marks the result as an error node that holds no clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReadOnlyAlterTableProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraReadOnlyAlterTableProperty(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraReadOnlyAlterTableProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraReadOnlyAlterTableProperty(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ReadOnlyAlterTableProperty; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only child, which matches a SlotCount of 1, and any other index throws
			// ArgumentException.
			if (index == 0)
			{
				return slot.Fill((ICompound)Clause);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraReadOnlyAlterTableProperty, Builder> Factory
		{
			// The factory is created on first access and then cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// onlyOrWriteKeyword is forwarded to Clause.Copy, so the replacement happens inside the
		/// nested clause and not on this node. The result is then registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraReadOnlyAlterTableProperty Copy(OraOnlyOrWriteKeyword onlyOrWriteKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraReadOnlyAlterTableProperty copy = OraEmit.Instance.CreateReadOnlyAlterTableProperty(Clause.Copy(onlyOrWriteKeyword, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateReadOnlyAlterTableProperty(ctx.Apply<OraReadOnlyClause>(Clause));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraReadOnlyAlterTableProperty, Builder>
		{
			protected override OraReadOnlyAlterTableProperty CreateErrorNode(ref LocationInfo location)
			{
				return new OraReadOnlyAlterTableProperty(ref location);
			}

			protected override OraReadOnlyAlterTableProperty CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraReadOnlyAlterTableProperty(text);
			}

			public override Builder CreateBuilder(OraReadOnlyAlterTableProperty node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraReadOnlyAlterTableProperty>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraReadOnlyAlterTableProperty node, SerializerContext ctx)
			{
				// The clause is written as the single child, and CreateObject reads it back from
				// the same position.
				ctx.Write<OraReadOnlyClause>(node.Clause);
			}

			protected override OraReadOnlyAlterTableProperty CreateObject(SerializerContext ctx)
			{
				// This uses the overload that skips MemberValidation.
				return new OraReadOnlyAlterTableProperty((OraReadOnlyClause)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraReadOnlyAlterTableProperty>
		{
			private BaseBuilder.Member<OraReadOnlyClause> clause;

			/// <summary>
			/// The clause is seeded from an existing node, so only the members that change need to
			/// be set.
			/// </summary>
			public Builder(OraReadOnlyAlterTableProperty origin = null) : base(origin)
			{
				if (origin is not null)
				{
					clause.Value = origin.Clause;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.ReadOnlyAlterTableProperty; }
			}

			public OraReadOnlyClause Clause
			{
				get { return clause.Value; }
				// Null is rejected at assignment, so this setter can never clear the clause.
				set { clause.SetValue(value ?? throw new ArgumentNullException("value", "Clause value can't be null."), this); }
			}

			/// <summary>
			/// Returns a typed sub-builder for the clause, made by the given factory and stored in
			/// the clause member.
			/// </summary>
			public TBuilder GetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraReadOnlyClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraReadOnlyClause, TNode, TBuilder>(factory, ref clause);
			}

			public void SetClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReadOnlyClause
			{
				clause.SetBuilder((IAstBuilder<OraReadOnlyClause>)builder, this);
			}

			/// <summary>
			/// The proxy reaches the clause field by reference through the accessor lambda.
			/// </summary>
			public MemberProxy<OraReadOnlyClause> GetClauseSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, OraReadOnlyClause>(this, new BaseBuilder.MemberAccessor<OraReadOnlyClause, Builder>(builder => ref builder.clause));
			}

			protected override OraReadOnlyAlterTableProperty BuildImpl()
			{
				try
				{
					return OraEmit.Instance.ReadOnlyAlterTableProperty(clause.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException raised while creating the node is turned into the
					// builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
