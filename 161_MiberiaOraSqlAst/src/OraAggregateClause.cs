/*
 * Represents an aggregate clause as an immutable syntax node with three children: an Aggregate
 * keyword, a Using keyword and an ImplementationType name. It also supplies the slot access,
 * factory, copy, rewrite, serializer and builder that the tree framework uses. The internal
 * constructors check for null children before delegating to protected constructors that only store
 * them; the serializer and error paths use those protected constructors directly. Slot order,
 * serializer write order and serializer read order all run Aggregate, Using, ImplementationType
 * and must stay in step. Copy and Builder only let ImplementationType be swapped, and both create
 * the new node through OraEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAggregateClause : OraPlPropertyClause
	{
		public readonly OraKeyword Aggregate;

		public readonly SqlKeyword Using;

		public readonly SqlName ImplementationType;

		public const string NodeName = "AggregateClause";

		private static NodeFactory factory;

		/// <summary>
		/// Serializer.Key returns this value as the serialization key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779952585L;

		/// <summary>
		/// Validation runs inside the constructor initializer because no statement can run before a
		/// chained constructor; the call returns true whenever it returns at all, so aggregate
		/// passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAggregateClause(OraKeyword aggregate, SqlKeyword @using, SqlName implementationType)
			: this((ValidateRequiredMembers(aggregate, @using, implementationType) ? aggregate : null), @using, implementationType, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool ValidateRequiredMembers(OraKeyword aggregate, SqlKeyword @using, SqlName implementationType)
		{
			// Checks the members in declaration order and names only the first null one; with
			// aggregate set and both @using and implementationType null, the exception names
			// "Using".
			string text = ((aggregate != null) ? ((@using != null) ? ((implementationType != null) ? null : "ImplementationType") : "Using") : "Aggregate");
			if (text != null)
			{
				throw new ArgumentNullException(text, "OraAggregateClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only gives this unchecked overload a distinct signature from the
		/// checked one; the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAggregateClause(OraKeyword aggregate, SqlKeyword @using, SqlName implementationType, int __filler)
			: base(0)
		{
			Aggregate = aggregate;
			Using = @using;
			ImplementationType = implementationType;
		}

		[ExcludeFromCodeCoverage]
		internal OraAggregateClause(OraKeyword aggregate, SqlKeyword @using, SqlName implementationType, ref LocationInfo locationInfo)
			: this(ref locationInfo, ValidateRequiredMembers(aggregate, @using, implementationType) ? aggregate : null, @using, implementationType)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAggregateClause(ref LocationInfo locationInfo, OraKeyword aggregate, SqlKeyword @using, SqlName implementationType)
			: base(ref locationInfo, isError: false)
		{
			Aggregate = aggregate;
			Using = @using;
			ImplementationType = implementationType;
		}

		[ExcludeFromCodeCoverage]
		protected OraAggregateClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAggregateClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node from a location alone; NodeFactory uses this overload and the text
		/// overload for error nodes, whose three children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAggregateClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAggregateClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AggregateClause;

		/// <summary>
		/// Exposes the children by position for generic traversal; indices 0 to 2 match SlotCount
		/// and declaration order, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(Aggregate);
			case 1:
				return slot.Fill(Using);
			case 2:
				return slot.Fill(ImplementationType);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<OraAggregateClause, Builder> Factory
		{
			get
			{
				// The factory is created on first access and cached in the static field for later
				// calls.
				object obj = factory;
				if (obj == null)
				{
					NodeFactory obj2 = new NodeFactory();
					factory = obj2;
					obj = obj2;
				}
				return (Factory<OraAggregateClause, Builder>)obj;
			}
		}

		/// <summary>
		/// A null implementationType keeps the current one, so Copy() with no arguments yields a
		/// node with the same three children; the new node and the token source are then passed to
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAggregateClause Copy(SqlName implementationType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAggregateClause oraAggregateClause = OraEmit.Instance.CreateAggregateClause(Aggregate, Using, implementationType ?? ImplementationType);
			TrackCopy(oraAggregateClause, trackerTokenSource);
			return oraAggregateClause;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply separately, and the results feed the same OraEmit
			// call that Copy uses.
			return OraEmit.Instance.CreateAggregateClause(ctx.Apply(Aggregate), ctx.Apply(Using), ctx.Apply(ImplementationType));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAggregateClause, Builder>
		{
			protected override OraAggregateClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraAggregateClause(ref location);
			}

			protected override OraAggregateClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAggregateClause(text);
			}

			public override Builder CreateBuilder(OraAggregateClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate, so a MEF composition container can discover it
		/// without explicit registration.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAggregateClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraAggregateClause node, SerializerContext ctx)
			{
				// The write order fixes the order in which CreateObject must read, because the
				// reads are positional.
				ctx.Write(node.Aggregate);
				ctx.Write(node.Using);
				ctx.Write(node.ImplementationType);
			}

			protected override OraAggregateClause CreateObject(SerializerContext ctx)
			{
				// Arguments evaluate left to right, so the three Read calls consume the children
				// in written order; the filler overload stores them without the null check.
				return new OraAggregateClause((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAggregateClause>
		{
			/// <summary>
			/// Only ImplementationType is held and editable here; the builder keeps no Aggregate or
			/// Using.
			/// </summary>
			private Member<SqlName> implementationType;

			public Builder(OraAggregateClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Seeding from the origin lets a builder made from an existing node build
					// without anything being set.
					implementationType.Value = origin.ImplementationType;
				}
			}

			public override int TypeId => OraConstants.AggregateClause;

			public SqlName ImplementationType
			{
				get
				{
					return implementationType.Value;
				}
				set
				{
					// Null is rejected as soon as it is assigned, not at build time.
					implementationType.SetValue(value ?? throw new ArgumentNullException("value", "ImplementationType value can't be null."), this);
				}
			}

			public TBuilder GetImplementationTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref implementationType);
			}

			public void SetImplementationTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				implementationType.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetImplementationTypeSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes this
				// builder's own member rather than a copy.
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.implementationType);
			}

			protected override OraAggregateClause BuildImpl()
			{
				// With an origin, the build is a Copy that keeps the origin's Aggregate and Using
				// and takes the current ImplementationType.
				if (base.Origin != null)
				{
					return base.Origin.Copy(implementationType.GetValue(), base.CopyTrackerToken);
				}
				// Without an origin, OraEmit receives only the name and the collected comments;
				// any ArgumentNullException raised here is turned into the builder's
				// missing-member exception.
				try
				{
					return OraEmit.Instance.AggregateClause(implementationType.GetValue(), base.Comments);
				}
				catch (ArgumentNullException inner)
				{
					throw GetMissingMemberException(inner);
				}
			}
		}
	}
}
