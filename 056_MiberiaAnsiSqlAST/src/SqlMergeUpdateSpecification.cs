/*
 * Models an UPDATE action inside a MERGE statement as a syntax node with three children: the
 * UPDATE keyword, the SET keyword and a comma-separated list of set-clause expressions. The
 * internal constructors check that none of the children is null, then pass them to protected
 * constructors that only assign fields. The serializer writes the three children and reads them
 * back in the same order through the `__filler` constructor, so no null check runs on that path.
 * `GetSlot` exposes the children for traversal, while `Copy`, `Replace` and the nested `Builder`
 * produce new nodes through `SqlEmit.Instance`.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System;

namespace Miberia.AnsiSql.AST
{
	public class SqlMergeUpdateSpecification : SqlMergeQuerySpecification, ISqlSetClauseScope, ISqlRowLocatorUseScope
	{
		/// <summary>
		/// Every instance reports UPDATE, whatever its children hold.
		/// </summary>
		public override MergeAction Type { get { return MergeAction.UPDATE; } }

		public readonly SqlKeyword Update;
		public readonly SqlKeyword Set;
		/// <summary>
		/// Set-clause expressions with `SqlComma` separators between them.
		/// </summary>
		public readonly Sequence<SqlExpr,SqlComma> SetClauseList;

		public const string NodeName = "MergeUpdateSpecification";

		/// <summary>
		/// The factory.
		/// </summary>
		private static SqlMergeUpdateSpecification.NodeFactory factory;

		/// <summary>
		/// Makes error nodes, either from a source location or from raw text, and makes builders
		/// seeded from an existing node.
		/// </summary>
		private class NodeFactory : Factory<SqlMergeUpdateSpecification, Builder>
		{
			protected override SqlMergeUpdateSpecification CreateErrorNode(ref LocationInfo location)
			{
				return new SqlMergeUpdateSpecification(ref location);
			}
			protected override SqlMergeUpdateSpecification CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlMergeUpdateSpecification(text);
			}
			public override Builder CreateBuilder(SqlMergeUpdateSpecification node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// The serialization unique key identifier.
		/// All the classes must have a different one.
		/// It cannot be changed between versions.
		/// </summary>
		private const long uniqueKey = 639276723486053135L;

		/// <summary>
		/// The serializer class.
		/// It is in charge of writing and reading the nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlMergeUpdateSpecification>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here (Update, Set, then the list) must match the read order in
			/// `CreateObject`. If one changes without the other, deserialization breaks.
			/// </summary>
			protected override void WriteChildren(SqlMergeUpdateSpecification node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Update);
				ctx.Write<SqlKeyword>(node.Set);
				node.SetClauseList.Serialize(ctx);
			}
			protected override SqlMergeUpdateSpecification CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the two keyword reads and the list read
				// happen in the order they were written.
				return new SqlMergeUpdateSpecification((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),Sequence<SqlExpr,SqlComma>.Read(ctx), __filler: 0);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUpdateSpecification"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMergeUpdateSpecification(SqlKeyword update, SqlKeyword @set, Sequence<SqlExpr,SqlComma> setClauseList)
			: this(
				MemberValidation(update, @set, setClauseList) ? update : null,
				@set,
				setClauseList,
				__filler:
					0)
		{ }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword update, SqlKeyword @set, Sequence<SqlExpr,SqlComma> setClauseList)
		{
			// The nested conditional names only the first null child, checked in the order Update,
			// Set, SetClauseList. For example, if both Update and Set are null, the exception
			// names "Update".
			string memberName = update is null ? "Update" : @set is null ? "Set" : setClauseList is null ? "SetClauseList" : null;
			if (memberName != null)
				throw new ArgumentNullException(
					memberName,
					"SqlMergeUpdateSpecification must not contain null members.");
			// Returning true lets the check sit inside a constructor-initializer expression. The
			// `? update : null` branch can never pass null, because a failed check throws first.
			return true;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUpdateSpecification"/> class.
		/// Use only for manually creating constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUpdateSpecification(SqlKeyword update, SqlKeyword @set, Sequence<SqlExpr,SqlComma> setClauseList, int __filler)
			: base(0)
		{
			Update = update;
			Set = @set;
			SetClauseList = setClauseList;
		}
		[ExcludeFromCodeCoverage]
		internal SqlMergeUpdateSpecification(SqlKeyword update, SqlKeyword @set, Sequence<SqlExpr,SqlComma> setClauseList, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(update, @set, setClauseList) ? update : null,
				@set,
				setClauseList)
		{ }
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUpdateSpecification"/> class.
		/// Use only for manually creating constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUpdateSpecification(ref LocationInfo locationInfo, SqlKeyword update, SqlKeyword @set, Sequence<SqlExpr,SqlComma> setClauseList)
			: base(ref locationInfo, isError: false)
		{
			Update = update;
			Set = @set;
			SetClauseList = setClauseList;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUpdateSpecification"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUpdateSpecification(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUpdateSpecification"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeUpdateSpecification(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUpdateSpecification"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeUpdateSpecification(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeUpdateSpecification"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeUpdateSpecification(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return (int)SqlConstants.MergeUpdateSpecification; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The indices 0 to 2 must match `SlotCount`. Index 2 lets the sequence fill the slot
			// itself instead of calling `slot.Fill`.
			switch(index) 
			{
			case 0:
				return slot.Fill(Update);
			case 1:
				return slot.Fill(Set);
			case 2:
				return SetClauseList.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in `GetSlot`.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlMergeUpdateSpecification, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Only the set-clause list can be replaced; the Update and Set keywords always come from
		/// this node. Leaving `setClauseList` null keeps the current list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlMergeUpdateSpecification Copy(
			Sequence<SqlExpr,SqlComma> setClauseList = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateMergeUpdateSpecification(
				Update,
				Set,
				setClauseList ?? SetClauseList);
			TrackCopy(result, trackerTokenSource);
			return result;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child in slot order and emits a new node from
			// the results.
			return SqlEmit.Instance.CreateMergeUpdateSpecification( ctx.Apply<SqlKeyword>(Update),ctx.Apply<SqlKeyword>(Set),ctx.Apply<SqlExpr,SqlComma>(SetClauseList));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlMergeUpdateSpecification>
		{
			public Builder(SqlMergeUpdateSpecification origin = null)
				: base(origin)
			{
				// Only the list is copied from the origin. Its keywords reach the result later,
				// through `Origin.Copy` in `BuildImpl`.
				if (origin is object)
				{
					this.setClauseList = origin.SetClauseList;
				}
			}

			public override int TypeId { get { return (int)SqlConstants.MergeUpdateSpecification; } }

			public SequenceBuilder<SqlExpr, SqlComma> SetClauseListBuilder
			{
				// The sequence builder is created on first access, seeded with whatever list is
				// current at that moment.
				get { return setClauseListBuilder ?? (setClauseListBuilder = this.CreateSequenceBuilder<SqlExpr, SqlComma>(setClauseList)); }
			}

			public Sequence<SqlExpr,SqlComma> SetClauseList
			{
				get { return this.setClauseList; }
				set
				{
					// Assigning a list marks the builder as modified and drops any cached sequence
					// builder. This way the build uses the new list, not earlier edits made
					// through the old builder.
					this.setClauseList = value;
					SetModified();
					setClauseListBuilder = null;
				}
			}

			private Sequence<SqlExpr,SqlComma> setClauseList;
			private SequenceBuilder<SqlExpr,SqlComma> setClauseListBuilder;


			protected override SqlMergeUpdateSpecification BuildImpl()
			{
				// With no origin, only the list and `Comments` are passed to `SqlEmit`. Any
				// `ArgumentNullException` is rethrown as this builder's missing-member exception.
				if (this.Origin is null)
					try
					{
						// If a sequence builder exists, its output takes precedence over the plain
						// field.
						return SqlEmit.Instance.MergeUpdateSpecification(
							this.setClauseListBuilder?.Build() ?? setClauseList,
							Comments);
					}
					catch (ArgumentNullException e)
					{ throw this.GetMissingMemberException(e); }
				else
				{
					// With an origin, the origin's keywords are kept and the copy-tracker token is
					// passed along to `Copy`.
					return this.Origin.Copy(
						this.setClauseListBuilder?.Build() ?? setClauseList, this.CopyTrackerToken);
				}
			}
		}
	}
}
