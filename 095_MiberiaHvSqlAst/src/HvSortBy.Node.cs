// Added: the other half of the partial node class HvSortBy (its first half, HvSortBy.cs, declares only
// its members); the first commit uses it (HvEmit.CreateSortBy, HvConstants.SortBy, the delegate provider, the
// matchers and the parser) but does not hold this half; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	public partial class HvSortBy
	{

		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000031L;

		[ExcludeFromCodeCoverage]
		internal HvSortBy(HvKeyword sort, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns)
			: this(MemberValidation(sort, by) ? sort : null, by, columns, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvKeyword sort, SqlKeyword by)
		{
			string missing =
				sort == null ? "Sort" :
				by == null ? "By" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvSortBy must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvSortBy(HvKeyword sort, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, int __filler)
			: base(0)
		{
			_ = InitToken;
			Sort = sort;
			By = by;
			Columns = columns;
		}

		[ExcludeFromCodeCoverage]
		internal HvSortBy(HvKeyword sort, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(sort, by) ? sort : null, by, columns)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvSortBy(ref LocationInfo locationInfo, HvKeyword sort, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Sort = sort;
			By = by;
			Columns = columns;
		}

		[ExcludeFromCodeCoverage]
		protected HvSortBy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvSortBy(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvSortBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvSortBy(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.SortBy;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(Sort);
				case 1:
					return slot.Fill(By);
				case 2:
					return Columns.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<HvSortBy, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvSortBy Copy(Sequence<SqlOrderByValue, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = HvEmit.Instance.CreateSortBy(Sort, By, columns ?? Columns);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateSortBy(ctx.Apply(Sort), ctx.Apply(By), ctx.Apply(Columns));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvSortBy, Builder>
		{
			protected override HvSortBy CreateErrorNode(ref LocationInfo location)
			{
				return new HvSortBy(ref location);
			}

			protected override HvSortBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvSortBy(text);
			}

			public override Builder CreateBuilder(HvSortBy node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvSortBy>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvSortBy node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Sort);
				ctx.Write(node.By);
				node.Columns.Serialize(ctx);
			}

			protected override HvSortBy CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvSortBy((HvKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlOrderByValue, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvSortBy>
		{
			private Sequence<SqlOrderByValue, SqlComma> columns;

			public Builder(HvSortBy origin = null) : base(origin)
			{
				if (origin != null)
				{
					columns = origin.Columns;
				}
			}

			public override int TypeId => HvConstants.SortBy;

			public Sequence<SqlOrderByValue, SqlComma> Columns
			{
				get => columns;
				set
				{
					columns = value;
					SetModified();
				}
			}

			protected override HvSortBy BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(columns, CopyTrackerToken);
				}
				try
				{
					return HvEmit.Instance.SortBy(columns, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
