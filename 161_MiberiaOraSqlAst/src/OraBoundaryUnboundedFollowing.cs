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
	/// An analytic-view boundary end: UNBOUNDED FOLLOWING.
	/// </summary>
	public class OraBoundaryUnboundedFollowing : OraPrecedingBoundaryEnd
	{
		public readonly SqlUnboundedFollowing UnboundedFollowing;

		public new const string NodeName = "BoundaryUnboundedFollowing";
		private static NodeFactory factory;
		private const long uniqueKey = 639322569332157930L;

		/// <summary>
		/// Validation runs inside the this(...) arguments, so a null member throws
		/// ArgumentNullException before any base constructor runs; the trailing 0 selects the
		/// filler constructor, which stores the member unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraBoundaryUnboundedFollowing(SqlUnboundedFollowing unboundedFollowing) : this(MemberValidation(unboundedFollowing) ? unboundedFollowing : default(SqlUnboundedFollowing), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlUnboundedFollowing unboundedFollowing)
		{
			// With a single member, a null argument always maps to the name "UnboundedFollowing",
			// and otherwise the name stays null and nothing is thrown.
			string missingMember =
				unboundedFollowing == null ? "UnboundedFollowing" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraBoundaryUnboundedFollowing must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no null check, so it stores whatever it receives; the serializer's CreateObject
		/// reaches it directly with the value it read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraBoundaryUnboundedFollowing(SqlUnboundedFollowing unboundedFollowing, int __filler) : base(0)
		{
			UnboundedFollowing = unboundedFollowing;
		}

		[ExcludeFromCodeCoverage]
		internal OraBoundaryUnboundedFollowing(SqlUnboundedFollowing unboundedFollowing, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(unboundedFollowing) ? unboundedFollowing : default(SqlUnboundedFollowing))
		{
		}

		/// <summary>
		/// Passes false to the base, marking a node with real content, unlike the error-node
		/// constructors that pass true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraBoundaryUnboundedFollowing(ref LocationInfo locationInfo, SqlUnboundedFollowing unboundedFollowing) : base(ref locationInfo, false)
		{
			UnboundedFollowing = unboundedFollowing;
		}

		/// <summary>
		/// Error-node constructors like this one never assign UnboundedFollowing, so it stays null
		/// on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraBoundaryUnboundedFollowing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryUnboundedFollowing(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryUnboundedFollowing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraBoundaryUnboundedFollowing(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.BoundaryUnboundedFollowing;

		/// <summary>
		/// Index 0 is the only valid slot; this switch and SlotCount must change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(UnboundedFollowing);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// The lazy creation isn't locked, so concurrent first calls may each build a factory;
		/// either one works the same.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraBoundaryUnboundedFollowing, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current member, so Copy can't set UnboundedFollowing to null;
		/// the copy is recorded against this node through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraBoundaryUnboundedFollowing Copy(SqlUnboundedFollowing unboundedFollowing = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraBoundaryUnboundedFollowing copy = OraEmit.Instance.CreateBoundaryUnboundedFollowing(unboundedFollowing ?? UnboundedFollowing);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The single child goes through the replacer context, and the result is rebuilt through
		/// OraEmit rather than modified in place.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateBoundaryUnboundedFollowing(ctx.Apply(UnboundedFollowing));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraBoundaryUnboundedFollowing, Builder>
		{
			protected override OraBoundaryUnboundedFollowing CreateErrorNode(ref LocationInfo location)
			{
				return new OraBoundaryUnboundedFollowing(ref location);
			}

			protected override OraBoundaryUnboundedFollowing CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraBoundaryUnboundedFollowing(text);
			}

			public override Builder CreateBuilder(OraBoundaryUnboundedFollowing node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraBoundaryUnboundedFollowing>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the single child that CreateObject reads back; adding a member means changing
			/// both in the same order.
			/// </summary>
			protected override void WriteChildren(OraBoundaryUnboundedFollowing node, SerializerContext ctx)
			{
				ctx.Write<SqlUnboundedFollowing>(node.UnboundedFollowing);
			}

			protected override OraBoundaryUnboundedFollowing CreateObject(SerializerContext ctx)
			{
				return new OraBoundaryUnboundedFollowing((SqlUnboundedFollowing)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraBoundaryUnboundedFollowing>
		{
			private SqlUnboundedFollowing unboundedFollowing;

			/// <summary>
			/// A null origin starts an empty builder whose member stays null until it is set.
			/// </summary>
			public Builder(OraBoundaryUnboundedFollowing origin = null) : base(origin)
			{
				if (origin != null)
				{
					unboundedFollowing = origin.UnboundedFollowing;
				}
			}

			public override int TypeId => OraConstants.BoundaryUnboundedFollowing;

			public SqlUnboundedFollowing UnboundedFollowing
			{
				get => unboundedFollowing;
				set
				{
					// The read-only check comes before the assignment, so a read-only builder
					// throws without changing its field.
					CheckReadOnly();
					unboundedFollowing = value;
					SetModified();
				}
			}

			protected override OraBoundaryUnboundedFollowing BuildImpl()
			{
				// With an origin the build goes through Copy, where a null field keeps the
				// origin's member instead of clearing it.
				if (Origin != null)
				{
					return Origin.Copy(unboundedFollowing, CopyTrackerToken);
				}
				// Without an origin, an ArgumentNullException from node creation is replaced by
				// the exception GetMissingMemberException returns.
				try
				{
					return OraEmit.Instance.CreateBoundaryUnboundedFollowing(unboundedFollowing);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
