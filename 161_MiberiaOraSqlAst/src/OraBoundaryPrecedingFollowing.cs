// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// An analytic-view boundary end of the form value PRECEDING (UNBOUNDED or an expression).
	/// </summary>
	public class OraBoundaryPrecedingFollowing : OraPrecedingBoundaryEnd
	{
		/// <summary>
		/// Either a keyword or an expression, held in a Choice. Choice is used with default and as
		/// a nullable parameter, so it is a value type that cannot be null, and MemberValidation
		/// does not check it.
		/// </summary>
		public readonly Choice<SqlKeyword, SqlExpr> PrecedingValue;
		/// <summary>
		/// The keyword after the value. It is the only member that MemberValidation requires to be
		/// non-null.
		/// </summary>
		public readonly SqlKeyword Preceding;

		public new const string NodeName = "BoundaryPrecedingFollowing";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639376655459772854L;

		/// <summary>
		/// Throws ArgumentNullException naming Preceding when it is null, before any field is set.
		/// Otherwise the ternary passes precedingValue through to the __filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraBoundaryPrecedingFollowing(Choice<SqlKeyword, SqlExpr> precedingValue, SqlKeyword preceding) : this(MemberValidation(precedingValue, preceding) ? precedingValue : default(Choice<SqlKeyword, SqlExpr>), preceding, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<SqlKeyword, SqlExpr> precedingValue, SqlKeyword preceding)
		{
			// Only preceding is tested, because precedingValue is a value type.
			string missingMember =
				preceding == null ? "Preceding" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraBoundaryPrecedingFollowing must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Non-validating overload, selected by the unused __filler argument. The serializer calls
		/// it directly, so deserialized nodes skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraBoundaryPrecedingFollowing(Choice<SqlKeyword, SqlExpr> precedingValue, SqlKeyword preceding, int __filler) : base(0)
		{
			PrecedingValue = precedingValue;
			Preceding = preceding;
		}

		/// <summary>
		/// Validating variant that also keeps the source location passed by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraBoundaryPrecedingFollowing(Choice<SqlKeyword, SqlExpr> precedingValue, SqlKeyword preceding, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(precedingValue, preceding) ? precedingValue : default(Choice<SqlKeyword, SqlExpr>), preceding)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraBoundaryPrecedingFollowing(ref LocationInfo locationInfo, Choice<SqlKeyword, SqlExpr> precedingValue, SqlKeyword preceding) : base(ref locationInfo, false)
		{
			PrecedingValue = precedingValue;
			Preceding = preceding;
		}

		/// <summary>
		/// This constructor and the next three set neither member, leaving PrecedingValue at its
		/// default and Preceding null. NodeFactory builds error nodes from the text-only and
		/// location-only ones.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraBoundaryPrecedingFollowing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryPrecedingFollowing(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryPrecedingFollowing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraBoundaryPrecedingFollowing(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.BoundaryPrecedingFollowing;

		/// <summary>
		/// Slot 0 is the value, which the Choice fills itself, and slot 1 is the keyword. This
		/// matches source order and the SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return PrecedingValue.Fill(ref slot);
				case 1: return slot.Fill(Preceding);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<OraBoundaryPrecedingFollowing, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only PrecedingValue can be replaced; null keeps it, and Preceding is always reused from
		/// this node. The new node is made through OraEmit and tied to this node by TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraBoundaryPrecedingFollowing Copy(Choice<SqlKeyword, SqlExpr>? precedingValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraBoundaryPrecedingFollowing copy = OraEmit.Instance.CreateBoundaryPrecedingFollowing(precedingValue ?? PrecedingValue, Preceding);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from ctx.Apply on both children, in slot order.
			return OraEmit.Instance.CreateBoundaryPrecedingFollowing(ctx.Apply(PrecedingValue), ctx.Apply(Preceding));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraBoundaryPrecedingFollowing, Builder>
		{
			protected override OraBoundaryPrecedingFollowing CreateErrorNode(ref LocationInfo location)
			{
				return new OraBoundaryPrecedingFollowing(ref location);
			}

			protected override OraBoundaryPrecedingFollowing CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraBoundaryPrecedingFollowing(text);
			}

			public override Builder CreateBuilder(OraBoundaryPrecedingFollowing node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraBoundaryPrecedingFollowing>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraBoundaryPrecedingFollowing node, SerializerContext ctx)
			{
				// Writes the Choice first, then the keyword. CreateObject reads them in the same
				// order, since C# evaluates its arguments left to right.
				node.PrecedingValue.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Preceding);
			}

			protected override OraBoundaryPrecedingFollowing CreateObject(SerializerContext ctx)
			{
				return new OraBoundaryPrecedingFollowing(Choice<SqlKeyword, SqlExpr>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraBoundaryPrecedingFollowing>
		{
			private Choice<SqlKeyword, SqlExpr> precedingValue;
			private SqlKeyword preceding;

			/// <summary>
			/// Copies both members from the origin when one is given; otherwise PrecedingValue
			/// starts at its default and Preceding starts null.
			/// </summary>
			public Builder(OraBoundaryPrecedingFollowing origin = null) : base(origin)
			{
				if (origin != null)
				{
					precedingValue = origin.PrecedingValue;
					preceding = origin.Preceding;
				}
			}

			public override int TypeId => OraConstants.BoundaryPrecedingFollowing;

			/// <summary>
			/// Both setters call CheckReadOnly first, then store the value and mark the builder
			/// changed with SetModified.
			/// </summary>
			public Choice<SqlKeyword, SqlExpr> PrecedingValue
			{
				get => precedingValue;
				set
				{
					CheckReadOnly();
					precedingValue = value;
					SetModified();
				}
			}

			public SqlKeyword Preceding
			{
				get => preceding;
				set
				{
					CheckReadOnly();
					preceding = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the result comes from Origin.Copy under this builder's
			/// CopyTrackerToken. Without one, the node is made through OraEmit, and an
			/// ArgumentNullException raised during creation is replaced by the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override OraBoundaryPrecedingFollowing BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(precedingValue, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CreateBoundaryPrecedingFollowing(precedingValue, preceding);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
