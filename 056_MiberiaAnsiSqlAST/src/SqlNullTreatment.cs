/*
 * Defines the base null-treatment node, which holds one Nulls keyword and serves as both an
 * ISqlPostArgument and an ISqlPostFunction. SqlIgnoreNulls and SqlRespectNulls derive from it, set
 * Nulls through its protected constructors and add their own first keyword. Copying goes through
 * the public Copy, which calls the virtual CopyNullTreatment so that a derived node copies as its
 * own type. Slot access, replacement and serialization here cover only Nulls; the derived classes
 * supply their own versions for their extra keyword.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	public class SqlNullTreatment : SqlCompound, ISqlPostArgument, ISqlPostFunction
	{
		public readonly SqlKeyword Nulls;

		public const string NodeName = "NullTreatment";
		static NodeFactory factory;
		const long uniqueKey = 639276723486319693L;

		/// <summary>
		/// Only Nulls is validated here; the derived classes validate it themselves and reach this
		/// type through the protected constructors, so the check does not run twice.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNullTreatment(SqlKeyword nulls)
			: this(MemberValidation(nulls) ? nulls : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword nulls)
		{
			var failedMember =
				nulls == default(SqlKeyword) ? "Nulls":
				null;
			if (failedMember != default)
				throw new System.ArgumentNullException(failedMember, $"{nameof(SqlNullTreatment)} must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlNullTreatment(
				SqlKeyword nulls,
				int __filler)
			: base(0)
		{

			this.Nulls = nulls;
		}

		[ExcludeFromCodeCoverage]
		internal SqlNullTreatment(SqlKeyword nulls, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(nulls) ? nulls : default)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlNullTreatment(ref LocationInfo locationInfo, SqlKeyword nulls)
			: base(ref locationInfo, false)
		{
			Nulls = nulls;
		}

		/// <summary>
		/// Error constructors, reached through the NodeFactory and through the located constructor
		/// that passes true, leave Nulls at its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNullTreatment(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlNullTreatment(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlNullTreatment(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlNullTreatment(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NullTreatment;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Nulls);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlNullTreatment, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Example: for a node built as SqlRespectNulls but held as SqlNullTreatment, Copy
		/// dispatches to the override and returns an SqlRespectNulls copy, so the Respect keyword
		/// is kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlNullTreatment Copy(ICopyTrackerTokenSource trackerTokenSource = default)
		{
			return CopyNullTreatment(trackerTokenSource);
		}

		/// <summary>
		/// The base hook builds a one-keyword node and records the copy through TrackCopy before
		/// returning it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected virtual SqlNullTreatment CopyNullTreatment(ICopyTrackerTokenSource trackerTokenSource)
		{
			var node = SqlEmit.Instance.CreateNullTreatment(Nulls);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateNullTreatment(ctx.Apply(Nulls));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlNullTreatment, Builder>
		{
			protected override SqlNullTreatment CreateErrorNode(ref LocationInfo location)
			{
				return new SqlNullTreatment(ref location);
			}

			protected override SqlNullTreatment CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlNullTreatment(text);
			}

			public override Builder CreateBuilder(SqlNullTreatment node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// MEF discovers each exported serializer as an ISerializerDelegate; Key returns this
		/// type's own constant, which differs from the constants of the derived nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlNullTreatment>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlNullTreatment node, SerializerContext ctx)
			{
				ctx.Write(node.Nulls);
			}

			protected override SqlNullTreatment CreateObject(SerializerContext ctx)
			{
				return new SqlNullTreatment((SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlNullTreatment>
		{
			public Builder(SqlNullTreatment origin = default) : base(origin) { }

			public override int TypeId => SqlConstants.NullTreatment;

			/// <summary>
			/// A builder created from an origin returns a tracked copy through the virtual Copy
			/// path; without one, an ArgumentNullException from SqlEmit is rethrown via
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlNullTreatment BuildImpl()
			{
				if (Origin != default)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.NullTreatment(Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
