/*
 * Immutable syntax node for an ADD clause made of a required Add keyword, an optional COLUMN
 * keyword and a required column definition. The internal constructors check for null members
 * before chaining to the protected constructors that assign the fields. The serializer uses the
 * protected, non-checking constructor. The three children are exposed through slots 0 to 2, and
 * the Serializer writes and reads them in that same order. Copy, Replace and the Builder all
 * produce new nodes through SqlEmit.Instance rather than by mutating this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlAddSystemTimePeriodColumnList : SqlCompound
    {
		public readonly SqlKeyword Add;

		public readonly Option<SqlKeyword> Column;

		public readonly SqlColumnDefinition ColumnDefinition;

        public const string NodeName = "AddSystemTimePeriodColumnList";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723485111430;

		[ExcludeFromCodeCoverage]
		internal SqlAddSystemTimePeriodColumnList(SqlKeyword @add, Option<SqlKeyword> column, SqlColumnDefinition columnDefinition) : this(MemberValidation(@add, columnDefinition) ? @add : default, column, columnDefinition, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @add, SqlColumnDefinition columnDefinition)
		{
			// Add is checked before ColumnDefinition, so only the first null member is named.
			// Column is an Option and is never checked.
			var memberName = @add == null ? "Add" :  columnDefinition == null ? "ColumnDefinition" :  default;
			if (memberName != default)
			{
				throw new System.ArgumentNullException(memberName, $"{nameof(SqlAddSystemTimePeriodColumnList)} must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemTimePeriodColumnList(SqlKeyword @add, Option<SqlKeyword> column, SqlColumnDefinition columnDefinition, int __filler) : base(0)
		{
			this.Add = @add;
			this.Column = column;
			this.ColumnDefinition = columnDefinition;
		}

		[ExcludeFromCodeCoverage]
		internal SqlAddSystemTimePeriodColumnList(SqlKeyword @add, Option<SqlKeyword> column, SqlColumnDefinition columnDefinition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@add, columnDefinition) ? @add : default, column, columnDefinition)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemTimePeriodColumnList(ref LocationInfo locationInfo, SqlKeyword @add, Option<SqlKeyword> column, SqlColumnDefinition columnDefinition) : base(ref locationInfo, isError: false)
		{
			this.Add = @add;
			this.Column = column;
			this.ColumnDefinition = columnDefinition;
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemTimePeriodColumnList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlAddSystemTimePeriodColumnList(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlAddSystemTimePeriodColumnList(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemTimePeriodColumnList(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.AddSystemTimePeriodColumnList;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Add);
				case 1: return Column.Fill(ref slot);
				case 2: return slot.Fill(ColumnDefinition);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlAddSystemTimePeriodColumnList, Builder>
		{
			protected override SqlAddSystemTimePeriodColumnList CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAddSystemTimePeriodColumnList(ref location);
			}

			protected override SqlAddSystemTimePeriodColumnList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAddSystemTimePeriodColumnList(text);
			}

			public override Builder CreateBuilder(SqlAddSystemTimePeriodColumnList node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlAddSystemTimePeriodColumnList, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public SqlAddSystemTimePeriodColumnList Copy(bool? column = default, SqlColumnDefinition columnDefinition = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var __temp__ = SqlEmit.Instance.CreateAddSystemTimePeriodColumnList(this.Add, column.HasValue ? column.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Column : Option.Empty : this.Column, columnDefinition ?? this.ColumnDefinition);
			TrackCopy(__temp__, trackerTokenSource);
			return __temp__;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the optional keyword, goes through ctx.Apply, so a
			// replacement can reach any of the three.
			return SqlEmit.Instance.CreateAddSystemTimePeriodColumnList(ctx.Apply(this.Add), ctx.Apply(this.Column), ctx.Apply(this.ColumnDefinition));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<SqlAddSystemTimePeriodColumnList>
		{
			/// <summary>
			/// The constant uniqueKey ties serialized data to this node type.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlAddSystemTimePeriodColumnList node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Add);
				node.Column.Serialize(ctx);
				ctx.Write(node.ColumnDefinition);
			}

			protected override SqlAddSystemTimePeriodColumnList CreateObject(SerializerContext ctx)
			{
				// Uses the __filler constructor, so deserialized members skip the null check.
				return new SqlAddSystemTimePeriodColumnList(
					(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					(SqlColumnDefinition)ctx.Read(),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlAddSystemTimePeriodColumnList>
		{
            public Builder(SqlAddSystemTimePeriodColumnList origin = default): base(origin)
            {
                if (origin != null)
                {
					// column stays null when the origin has no COLUMN keyword. Because Copy reads
					// null as "keep", the origin's empty Column is kept.
					if (origin.Column.HasValue) this.column = origin.Column.HasValue;
					// Assigned through Value, not through the ColumnDefinition setter, so that
					// setter's null check and modification call are not run here.
					this.columnDefinition.Value = origin.ColumnDefinition;
                }
            }

			public override int TypeId => SqlConstants.AddSystemTimePeriodColumnList;

			#region AddSystemTimePeriodColumnListMembers
			private bool? column;
			
			public bool? Column
			{
				get { return this.column; }
				set
				{
					// Marks the builder modified. Null is allowed and means "keep the origin's
					// keyword" in BuildImpl.
					this.column = value;
					this.SetModified();
				}
			}

			private BaseBuilder.Member<SqlColumnDefinition> columnDefinition;
			
			public SqlColumnDefinition ColumnDefinition
			{
				get { return this.columnDefinition.Value; }
				set { this.columnDefinition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnDefinition value can't be null."), this); }
			}

			public TBuilder GetColumnDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a child builder tied to this builder's columnDefinition member, so edits
				// made through it feed into BuildImpl.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlColumnDefinition, TNode, TBuilder>(factory, ref this.columnDefinition);
			}

			public SqlColumnDefinition.Builder GetColumnDefinitionBuilder()
			{
				return this.GetColumnDefinitionBuilder<SqlColumnDefinition, SqlColumnDefinition.Builder>(SqlColumnDefinition.Factory);
			}

			public void SetColumnDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnDefinition
			{
				this.columnDefinition.SetBuilder(builder, this);
			}

			public MemberProxy<SqlColumnDefinition> GetColumnDefinitionSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes this
				// builder's slot directly.
				return CreateMemberProxy<Builder, SqlColumnDefinition>(this, (ref Builder builder) => ref builder.columnDefinition);
			}
			#endregion // AddSystemTimePeriodColumnListMembers

			protected override SqlAddSystemTimePeriodColumnList BuildImpl()
			{
				// With an origin, Copy keeps the origin's Add keyword and passes the copy-tracking
				// token along.
				if (this.Origin != default)
				{
					return this.Origin.Copy(
						this.column,
						this.columnDefinition.GetValue(),
						this.CopyTrackerToken
					);
				}
				try
				{
					// Without an origin, the node is created from the definition and the flag;
					// note the argument order differs from Copy. If the definition was never set,
					// the ArgumentNullException is turned into a missing-member error.
					return SqlEmit.Instance.AddSystemTimePeriodColumnList(
						this.columnDefinition.GetValue(),
						this.column,
						comments: this.Comments
					);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
