// Added: the first commit uses this node class (HvEmit.CreateForClause, HvConstants.ForClause, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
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
	/// <summary>
	/// FOR [ALL] COLUMNS [names] of ANALYZE TABLE ... COMPUTE STATISTICS.
	/// </summary>
	public class HvForClause : HvCompound
	{
		/// <summary>
		/// Required FOR keyword; both validating constructors throw ArgumentNullException when it
		/// is null.
		/// </summary>
		public readonly SqlKeyword For;
		/// <summary>
		/// Empty when ALL is absent. The Builder keeps only whether it is present, not its text or
		/// position.
		/// </summary>
		public readonly Option<SqlKeyword> All;
		public readonly SqlKeyword Columns;
		/// <summary>
		/// Optional column list; when it is empty the clause reads FOR [ALL] COLUMNS with no names
		/// after it.
		/// </summary>
		public readonly Option<SqlNameList> ColumnNames;

		public const string NodeName = "ForClause";

		/// <summary>
		/// Built on the first read of Factory and then reused by every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value to identify the serializer delegate of this node type.
		/// </summary>
		private const long uniqueKey = 639276723799000020L;

		[ExcludeFromCodeCoverage]
		internal HvForClause(SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword columns, Option<SqlNameList> columnNames)
			: this(MemberValidation(@for, columns) ? @for : null, all, columns, columnNames, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @for, SqlKeyword columns)
		{
			// For example, with both For and Columns null the exception names "For"; "Columns" is
			// reported only once For has been supplied.
			string missing =
				@for == null ? "For" :
				columns == null ? "Columns" :
				null;
			if (missing != null)
			{
				// The member name becomes the ParamName of the exception.
				throw new ArgumentNullException(missing, "HvForClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart. It does no validation, and the
		/// serializer calls it with members that were already written.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvForClause(SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword columns, Option<SqlNameList> columnNames, int __filler)
			: base(0)
		{
			For = @for;
			All = all;
			Columns = columns;
			ColumnNames = columnNames;
		}

		[ExcludeFromCodeCoverage]
		internal HvForClause(SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword columns, Option<SqlNameList> columnNames, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@for, columns) ? @for : null, all, columns, columnNames)
		{
		}

		/// <summary>
		/// Passes isError false, so a node built this way is a regular node, not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvForClause(ref LocationInfo locationInfo, SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword columns, Option<SqlNameList> columnNames)
			: base(ref locationInfo, false)
		{
			For = @for;
			All = all;
			Columns = columns;
			ColumnNames = columnNames;
		}

		[ExcludeFromCodeCoverage]
		protected HvForClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw atoms; NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)
		/// uses this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvForClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvForClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvForClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.ForClause;

		/// <summary>
		/// An index below 0 or above 3 throws ArgumentException. The optional members fill the slot
		/// through their own Option.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 4.
			switch (index)
			{
				case 0:
					return slot.Fill(For);
				case 1:
					return All.Fill(ref slot);
				case 2:
					return slot.Fill(Columns);
				case 3:
					return ColumnNames.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<HvForClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvForClause Copy(bool? all = null, Option<SqlNameList>? columnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// all has three states: null keeps All, true builds a fresh ALL keyword through
			// SqlEmit, and false leaves it empty. columnNames replaces ColumnNames whenever it has
			// a value, even an empty Option. For example, Copy(all: false) keeps the same FOR and
			// COLUMNS tokens and drops ALL.
			var copy = HvEmit.Instance.CreateForClause(For, all.HasValue ? all.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All) : Option<SqlKeyword>.Empty : All, Columns, columnNames.HasValue ? columnNames.Value : ColumnNames);
			// Passes the copy and the token source, which may be null, to TrackCopy before the
			// copy is returned.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, the fixed keywords included, goes through ctx.Apply. The result is a
			// new node built by HvEmit, and this node is left unchanged.
			return HvEmit.Instance.CreateForClause(ctx.Apply(For), ctx.Apply(All), ctx.Apply(Columns), ctx.Apply(ColumnNames));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvForClause, Builder>
		{
			protected override HvForClause CreateErrorNode(ref LocationInfo location)
			{
				return new HvForClause(ref location);
			}

			protected override HvForClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvForClause(text);
			}

			public override Builder CreateBuilder(HvForClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvForClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvForClause node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.For);
				// The Option serializes itself and Option<SqlKeyword>.Read reads it back, so an
				// empty ALL stays empty after a round trip.
				node.All.Serialize(ctx);
				ctx.Write(node.Columns);
				node.ColumnNames.Serialize(ctx);
			}

			protected override HvForClause CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvForClause((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlNameList>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvForClause>
		{
			/// <summary>
			/// Null means not set. A builder made from an origin always starts with true or false
			/// here.
			/// </summary>
			private bool? all;
			private Member<SqlNameList> columnNames;

			public Builder(HvForClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					all = origin.All.HasValue;
					if (origin.ColumnNames.HasValue)
					{
						columnNames.Value = origin.ColumnNames.Value;
					}
				}
			}

			public override int TypeId => HvConstants.ForClause;

			public bool? All
			{
				get => all;
				set
				{
					all = value;
					SetModified();
				}
			}

			public SqlNameList ColumnNames
			{
				get => columnNames.Value;
				set => columnNames.SetValue(value, this);
			}

			public TBuilder GetColumnNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnNames);
			}

			public void SetColumnNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				columnNames.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNameList> GetColumnNamesSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.columnNames);
			}

			protected override HvForClause BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the build goes through Copy, so the origin's FOR and COLUMNS
					// tokens are reused, and a null all keeps the origin's ALL.
					return Origin.Copy(all, Option.New(columnNames.GetValue()), CopyTrackerToken);
				}
				try
				{
					// Without an origin, only all, the column list and Comments are passed; the
					// FOR and COLUMNS tokens are not supplied here.
					return HvEmit.Instance.ForClause(all, columnNames.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from this call is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
