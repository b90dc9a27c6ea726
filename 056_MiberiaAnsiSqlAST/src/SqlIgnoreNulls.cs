/*
 * Defines a null-treatment syntax node made of two keywords: its own Ignore and the Nulls it
 * inherits from SqlNullTreatment. Internal constructors reject a missing keyword through
 * MemberValidation. Protected constructors taking a filler int or a location assign the keywords
 * unchecked. The tree sees the children in the order Ignore then Nulls, and the serializer writes
 * and reads them in that same order. Copy, Replace and the Builder create new nodes through
 * SqlEmit instead of changing this one.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	public class SqlIgnoreNulls : SqlNullTreatment
	{
		[Compound.First]
		public readonly SqlKeyword Ignore;

		public const string NodeName = "IgnoreNulls";
		static NodeFactory factory;
		const long uniqueKey = 639276723486321716L;

		/// <summary>
		/// MemberValidation runs inside the chaining argument, so a missing keyword throws before
		/// any base constructor executes; it returns true or throws, so the ternary passes ignore
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlIgnoreNulls(SqlKeyword ignore, SqlKeyword nulls)
			: this(MemberValidation(ignore, nulls) ? ignore : default, nulls, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword ignore, SqlKeyword nulls)
		{
			// Members are checked in slot order, so when both are null the exception names
			// "Ignore", not "Nulls".
			var failedMember =
				ignore == default(SqlKeyword) ? "Ignore":
				nulls == default(SqlKeyword) ? "Nulls":
				null;
			if (failedMember != default)
				throw new System.ArgumentNullException(failedMember, $"{nameof(SqlIgnoreNulls)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler int only keeps this unchecked overload apart from the validated internal one;
		/// Serializer.CreateObject calls it with 0, so deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlIgnoreNulls(
				SqlKeyword ignore,
				SqlKeyword nulls,
				int __filler)
			: base(nulls, 0)
		{

			this.Ignore = ignore;
		}

		[ExcludeFromCodeCoverage]
		internal SqlIgnoreNulls(SqlKeyword ignore, SqlKeyword nulls, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(ignore, nulls) ? ignore : default, nulls)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlIgnoreNulls(ref LocationInfo locationInfo, SqlKeyword ignore, SqlKeyword nulls)
			: base(ref locationInfo, nulls)
		{
			Ignore = ignore;
		}

		[ExcludeFromCodeCoverage]
		protected SqlIgnoreNulls(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlIgnoreNulls(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlIgnoreNulls(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlIgnoreNulls(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.IgnoreNulls;

		/// <summary>
		/// Indexes 0 and 1 must stay aligned with SlotCount, the serializer order and the
		/// Compound.First mark on Ignore; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Ignore);
			if (index == 1)
				return slot.Fill(Nulls);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlIgnoreNulls, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Overriding the virtual hook makes SqlNullTreatment.Copy, called on a reference to this
		/// node, return an SqlIgnoreNulls copy carrying both keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlNullTreatment CopyNullTreatment(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public SqlIgnoreNulls Copy(ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = SqlEmit.Instance.CreateIgnoreNulls(Ignore, Nulls);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateIgnoreNulls(ctx.Apply(Ignore), ctx.Apply(Nulls));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlIgnoreNulls, Builder>
		{
			protected override SqlIgnoreNulls CreateErrorNode(ref LocationInfo location)
			{
				return new SqlIgnoreNulls(ref location);
			}

			protected override SqlIgnoreNulls CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlIgnoreNulls(text);
			}

			public override Builder CreateBuilder(SqlIgnoreNulls node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlIgnoreNulls>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlIgnoreNulls node, SerializerContext ctx)
			{
				ctx.Write(node.Ignore);
				ctx.Write(node.Nulls);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the first Read yields Ignore and the second
			/// yields Nulls, matching WriteChildren.
			/// </summary>
			protected override SqlIgnoreNulls CreateObject(SerializerContext ctx)
			{
				return new SqlIgnoreNulls((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlIgnoreNulls>
		{
			public Builder(SqlIgnoreNulls origin = default) : base(origin) { }

			public override int TypeId => SqlConstants.IgnoreNulls;

			/// <summary>
			/// A builder with an origin returns a tracked copy of it; otherwise an
			/// ArgumentNullException from the emit call is rethrown as the exception
			/// GetMissingMemberException gives for it.
			/// </summary>
			protected override SqlIgnoreNulls BuildImpl()
			{
				if (Origin != default)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.IgnoreNulls(Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
