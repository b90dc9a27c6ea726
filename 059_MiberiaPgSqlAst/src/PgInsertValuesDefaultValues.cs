/*
 * Extends SqlInsertValuesDefaultValues with an optional leading column list, while the Default and
 * Values keywords stay in the base class. Slots, Replace and serialization all take the column
 * list first, then Default, then Values. A static constructor ties the type to PgLanguageServices,
 * and Services reports the Pg language services. The nested Builder holds the column list either
 * as a value or as a child builder. It builds by copying its origin or by emitting a new node
 * through PgEmit, and the child builder's result takes precedence over the stored value.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Represents PgInsertValuesDefaultValues ast node.
	/// </summary>
	public class PgInsertValuesDefaultValues : SqlInsertValuesDefaultValues
	{

		#region Public Constants

		public const string NodeName = "InsertValuesDefaultValues";

		#endregion Public Constants

		#region Public Members

		[FirstAttribute]
		public readonly Option<SqlInsertColumnList> ColumnList;

		#endregion Public Members

		#region Initialization

		/// <summary>
		/// The static constructor reads PgLanguageServices.InitToken, so PgLanguageServices is
		/// initialized before any node of this type exists; each instance constructor then
		/// references this field through a discard.
		/// </summary>
		private static readonly Nil InitToken;

		static PgInsertValuesDefaultValues()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		/// <summary>
		/// Only Default and Values are checked, because ColumnList is optional. The conditional
		/// always yields columnList, since MemberValidation throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgInsertValuesDefaultValues(Option<SqlInsertColumnList> columnList, SqlKeyword @default, SqlKeyword values) : this(MemberValidation(@default, values) ? columnList : default, @default, values, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @default, SqlKeyword values)
		{
			// Default is tested before Values, so a call with both null reports Default.
			string paramName = @default == null ? "Default" :
				values == null ? "Values" : 
				null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, 
					"" + nameof(PgInsertValuesDefaultValues) + " must not contain null members.");

			return true;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgInsertValuesDefaultValues(Option<SqlInsertColumnList> columnList, SqlKeyword @default, SqlKeyword values, int __filler) : base(@default, values, 0)
		{
			// Default and Values go to the base constructor; only ColumnList is assigned here, and
			// no validation runs.
			_ = InitToken;
			ColumnList = columnList;
		}

		/// <summary>
		/// Validates both keywords, keeps the source location and builds a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgInsertValuesDefaultValues(Option<SqlInsertColumnList> columnList, SqlKeyword @default, SqlKeyword values, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@default, values) ? columnList : default, @default, values)
		{
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgInsertValuesDefaultValues(ref LocationInfo locationInfo, Option<SqlInsertColumnList> columnList, SqlKeyword @default, SqlKeyword values) : base(ref locationInfo, @default, values)
		{
			_ = InitToken;
			ColumnList = columnList;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgInsertValuesDefaultValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// Error-node constructors leave ColumnList at the Option struct's default value and
			// only touch InitToken.
			_ = InitToken;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgInsertValuesDefaultValues(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgInsertValuesDefaultValues(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
			_ = InitToken;
		}

		/// <summary>
		/// Do not use directly, use PgEmit instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgInsertValuesDefaultValues(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion Initialization

		#region Polymorphism

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.InsertValuesDefaultValues; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Slot 0 is filled by the Option itself, which handles an absent list; Default and
				// Values follow in slots 1 and 2, matching SlotCount 3.
				case 0: return ColumnList.Fill(ref slot);
				case 1: return slot.Fill(Default);
				case 2: return slot.Fill(Values);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Overrides the base node's services so this node reports PgLanguageServices.Instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

		#endregion Polymorphism

		#region Factory Access

		static Factory<PgInsertValuesDefaultValues, PgInsertValuesDefaultValues.Builder> factory {get;set;}

		[ExcludeFromCodeCoverage]
		public static Factory<PgInsertValuesDefaultValues, PgInsertValuesDefaultValues.Builder> Factory 
		{ 
			// The NodeFactory is created on first read and cached in the static property.
			get { return factory ?? (factory = new NodeFactory()); } 
		}

		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<PgInsertValuesDefaultValues, PgInsertValuesDefaultValues.Builder>
		{
			protected override PgInsertValuesDefaultValues CreateErrorNode(ref LocationInfo location)
			{
				return new PgInsertValuesDefaultValues(ref location);
			}

			protected override PgInsertValuesDefaultValues CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgInsertValuesDefaultValues(text);
			}

			public override Builder CreateBuilder(PgInsertValuesDefaultValues node)
			{
				return new Builder(node);
			}
		}

		#endregion Factory Access

		#region Emit

		[ExcludeFromCodeCoverage]
		public PgInsertValuesDefaultValues Copy(
			Option<SqlInsertColumnList>? columnList = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The nullable parameter separates keep from replace: Copy() keeps this.ColumnList,
			// while Copy(columnList: x) uses x as given. Default and Values are always carried
			// over from this node.
			var copy = PgEmit.Instance.CreateInsertValuesDefaultValues(
				columnList.HasValue ? columnList.Value : this.ColumnList,
				this.Default,
				this.Values);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the optional list as well as both keywords before a new
			// node is emitted.
			return
				PgEmit.Instance.CreateInsertValuesDefaultValues(
					ctx.Apply(this.ColumnList),
					ctx.Apply(this.Default),
					ctx.Apply(this.Values));
		}

		#endregion Emit

		#region Serializer

		/// <summary>
		/// Key that matches serialized data to this node type; it must stay stable for stored data
		/// to load.
		/// </summary>
		private const long uniqueKey = 639276723731860924L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgInsertValuesDefaultValues>
		{
			public override long Key { get { return PgInsertValuesDefaultValues.uniqueKey; } }

			protected override void WriteChildren(PgInsertValuesDefaultValues node, SerializerContext ctx)
			{
				// The Option writes itself first; CreateObject reads it with
				// Option<SqlInsertColumnList>.Read in the same position before the two keywords,
				// so both sides must keep this order.
				node.ColumnList.Serialize(ctx);
				ctx.Write(node.Default);
				ctx.Write(node.Values);
			}

			protected override PgInsertValuesDefaultValues CreateObject(SerializerContext ctx)
			{
				// The filler constructor is used, so deserialized keywords are not null-checked.
				return new PgInsertValuesDefaultValues(
					Option<SqlInsertColumnList>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(), 0);
			}
		}

		#endregion Serializer

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgInsertValuesDefaultValues>
		{
			#region Members 

			/// <summary>
			/// Holds either a plain column list or a child builder; BuildImpl prefers the child
			/// builder's result.
			/// </summary>
			private BaseBuilder.Member<SqlInsertColumnList> columnList;

			#endregion Members 

			#region Constructor

			public Builder(PgInsertValuesDefaultValues origin = null) : base(origin)
			{
				// Only a present column list is copied into the member; an absent one leaves the
				// member unset.
				if (origin != null)
				{
					if (origin.ColumnList.HasValue)
						this.columnList.Value = origin.ColumnList.Value;
				}
			}

			#endregion Constructor

			#region Polymorphism

			public override int TypeId { get { return PgConstants.InsertValuesDefaultValues; } }

			#endregion Polymorphism

			#region Properties

			public SqlInsertColumnList ColumnList
			{
				get
				{
					return columnList.Value;
				}
				set
				{
					// SetValue gets this builder as its owner.
					columnList.SetValue(value, this);
				}
			}

			#endregion Properties

			#region Auxiliary Methods

			/// <summary>
			/// Gets or creates the child builder for the column list through the given factory,
			/// stored in the same columnList member.
			/// </summary>
			public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlInsertColumnList where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlInsertColumnList, TNode, TBuilder>(factory, ref this.columnList);
			}

			public SqlInsertColumnList.Builder GetColumnListBuilder()
			{
				// Uses the default SqlInsertColumnList factory.
				return GetColumnListBuilder(SqlInsertColumnList.Factory);
			}

			public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlInsertColumnList
			{
				// Stores a builder rather than a value; at build time its Build result overrides
				// any value set through ColumnList.
				this.columnList.SetBuilder(builder, this);
			}

			public MemberProxy<SqlInsertColumnList> GetColumnListSlot()
			{
				// The lambda returns a ref to this builder's columnList field, so the proxy reads
				// and writes the real member, not a copy.
				return CreateMemberProxy<PgInsertValuesDefaultValues.Builder, SqlInsertColumnList>(this, 
					builder => ref builder.columnList);
			}

			#endregion Auxiliary Methods

			#region Transform

			protected override PgInsertValuesDefaultValues BuildImpl()
			{
				// The child builder's Build result wins over the stored value because of the ??
				// operator; the origin's keywords are reused by Copy.
				if (Origin != null)
					return Origin.Copy(
						columnList: columnList.Builder?.Build() ?? columnList.Value,
						trackerTokenSource: CopyTrackerToken);

				try
				{
					// Without an origin, the column list and comments go to PgEmit; an
					// ArgumentNullException from a missing member is rethrown as the builder's
					// missing-member exception.
					return PgEmit.Instance.InsertValuesDefaultValues(
						columnList: columnList.Builder?.Build() ?? columnList.Value, 
						comments: Comments);
				}
				catch (ArgumentNullException exp)
				{
					throw GetMissingMemberException(exp);
				}
			}

			#endregion Transform
		}

		#endregion Builder
	}
}
