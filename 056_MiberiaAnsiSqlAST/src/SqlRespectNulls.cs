/*
 * Defines a null-treatment node made of a Respect keyword followed by the Nulls keyword inherited
 * from SqlNullTreatment. Internal constructors check both keywords, while protected ones with a
 * filler int or a location assign them unchecked and forward Nulls to the base. Respect is slot 0
 * and Nulls is slot 1, and the serializer uses the same order. Copying through either Copy or the
 * base-typed SqlNullTreatment.Copy ends in SqlEmit.CreateRespectNulls followed by TrackCopy.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	public class SqlRespectNulls : SqlNullTreatment
	{
		[Compound.First]
		public readonly SqlKeyword Respect;

		public const string NodeName = "RespectNulls";
		static NodeFactory factory;
		const long uniqueKey = 639276723486320710L;

		/// <summary>
		/// MemberValidation returns true or throws, so the ternary exists only to run the check in
		/// the chaining argument, before the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRespectNulls(SqlKeyword respect, SqlKeyword nulls)
			: this(MemberValidation(respect, nulls) ? respect : default, nulls, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword respect, SqlKeyword nulls)
		{
			// If both keywords are null, Respect is checked first and becomes the ParamName of the
			// exception.
			var failedMember =
				respect == default(SqlKeyword) ? "Respect":
				nulls == default(SqlKeyword) ? "Nulls":
				null;
			if (failedMember != default)
				throw new System.ArgumentNullException(failedMember, $"{nameof(SqlRespectNulls)} must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlRespectNulls(
				SqlKeyword respect,
				SqlKeyword nulls,
				int __filler)
			: base(nulls, 0)
		{

			this.Respect = respect;
		}

		[ExcludeFromCodeCoverage]
		internal SqlRespectNulls(SqlKeyword respect, SqlKeyword nulls, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(respect, nulls) ? respect : default, nulls)
		{
		}

		/// <summary>
		/// Respect is assigned after the base constructor has stored Nulls with the error flag
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRespectNulls(ref LocationInfo locationInfo, SqlKeyword respect, SqlKeyword nulls)
			: base(ref locationInfo, nulls)
		{
			Respect = respect;
		}

		[ExcludeFromCodeCoverage]
		protected SqlRespectNulls(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlRespectNulls(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error nodes made by this constructor or from text leave Respect at its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlRespectNulls(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRespectNulls(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.RespectNulls;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Respect);
			if (index == 1)
				return slot.Fill(Nulls);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The NodeFactory is created on first access to Factory and cached in the static field; it
		/// makes error nodes and builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlRespectNulls, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Returning the Respect-bearing copy lets base-typed copies keep this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlNullTreatment CopyNullTreatment(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public SqlRespectNulls Copy(ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = SqlEmit.Instance.CreateRespectNulls(Respect, Nulls);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Both keywords pass through the replacer context, Respect first, before a new node is
		/// emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateRespectNulls(ctx.Apply(Respect), ctx.Apply(Nulls));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlRespectNulls, Builder>
		{
			protected override SqlRespectNulls CreateErrorNode(ref LocationInfo location)
			{
				return new SqlRespectNulls(ref location);
			}

			protected override SqlRespectNulls CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlRespectNulls(text);
			}

			public override Builder CreateBuilder(SqlRespectNulls node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject must keep
		/// the same Respect-then-Nulls order, because reading relies on left-to-right argument
		/// evaluation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlRespectNulls>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlRespectNulls node, SerializerContext ctx)
			{
				ctx.Write(node.Respect);
				ctx.Write(node.Nulls);
			}

			protected override SqlRespectNulls CreateObject(SerializerContext ctx)
			{
				return new SqlRespectNulls((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlRespectNulls>
		{
			public Builder(SqlRespectNulls origin = default) : base(origin) { }

			public override int TypeId => SqlConstants.RespectNulls;

			/// <summary>
			/// Without an origin, an ArgumentNullException from the emit call is rethrown as the
			/// exception GetMissingMemberException returns.
			/// </summary>
			protected override SqlRespectNulls BuildImpl()
			{
				if (Origin != default)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.RespectNulls(Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
