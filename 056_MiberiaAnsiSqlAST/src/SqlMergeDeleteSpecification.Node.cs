// Added: the first commit holds only the declared half of this node class (its fields, marked for a code
// generator with [Compound]/[Child]); the generated half (constructors, slots, factory, serializer,
// builder) is not in it. Written from its callers (SqlEmit, the parser), in the form of the other node
// classes.
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public partial class SqlMergeDeleteSpecification
	{

		/// <summary>
		/// Created on first read of Factory and then reused.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Key by the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723485641618L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the null branch of the conditional is
		/// never taken. The call sits in the chained-constructor argument so the check runs before
		/// the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMergeDeleteSpecification(SqlKeyword delete) : this(MemberValidation(delete) ? delete : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword delete)
		{
			// Names the first null member. With only Delete to check, the result is either
			// "Delete" or null.
			string missingMember =
				delete == null ? "Delete" :
				null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "SqlMergeDeleteSpecification must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only picks this overload apart from the validating one. Delete is
		/// stored unchecked, which the serializer relies on when it rebuilds a node from stored
		/// data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeDeleteSpecification(SqlKeyword delete, int __filler) : base(0)
		{
			Delete = delete;
		}

		/// <summary>
		/// Same check as the plain constructor, but the node also keeps the given source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMergeDeleteSpecification(SqlKeyword delete, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(delete) ? delete : null)
		{
		}

		/// <summary>
		/// Passes false to the base, so a node built here is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeDeleteSpecification(ref LocationInfo locationInfo, SqlKeyword delete) : base(ref locationInfo, false)
		{
			Delete = delete;
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeDeleteSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlMergeDeleteSpecification(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// An error node keeps its location but has no Delete child set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeDeleteSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlMergeDeleteSpecification(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.MergeDeleteSpecification;

		/// <summary>
		/// Index 0 is the only valid slot. Any other index throws, in line with SlotCount being 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Delete);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlMergeDeleteSpecification, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Builds through the emitter from the current Delete, then lets the token source link the
		/// copy to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlMergeDeleteSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlMergeDeleteSpecification copy = SqlEmit.Instance.CreateMergeDeleteSpecification(Delete);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context may return a different keyword for Delete. A new node is built from the
			// result, and this one is left unchanged.
			return SqlEmit.Instance.CreateMergeDeleteSpecification(ctx.Apply(Delete));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlMergeDeleteSpecification, Builder>
		{
			protected override SqlMergeDeleteSpecification CreateErrorNode(ref LocationInfo location)
			{
				return new SqlMergeDeleteSpecification(ref location);
			}

			protected override SqlMergeDeleteSpecification CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlMergeDeleteSpecification(text);
			}

			public override Builder CreateBuilder(SqlMergeDeleteSpecification node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlMergeDeleteSpecification>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlMergeDeleteSpecification node, SerializerContext ctx)
			{
				// Writes the one child. CreateObject must read it back in the same position.
				ctx.Write<SqlKeyword>(node.Delete);
			}

			protected override SqlMergeDeleteSpecification CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so a null read from the stream is not rejected
				// here.
				return new SqlMergeDeleteSpecification((SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlMergeDeleteSpecification>
		{


			public Builder(SqlMergeDeleteSpecification origin = null) : base(origin)
			{

			}

			public override int TypeId => SqlConstants.MergeDeleteSpecification;

			/// <summary>
			/// With an origin the node is copied rather than rebuilt. Otherwise a missing-member
			/// ArgumentNullException from the emitter is turned into the builder's own exception.
			/// </summary>
			protected override SqlMergeDeleteSpecification BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.MergeDeleteSpecification(Comments);
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
