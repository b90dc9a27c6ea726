namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;

    public class TdLocalOrderBy : TdCompound, ITdTableFunctionOption
    {
public readonly Option<SqlKeyword> Local;
							/// <summary>
/// Syntax: ORDER
/// </summary>
public readonly SqlKeyword Order;
							/// <summary>
/// Syntax: BY
/// </summary>
public readonly SqlKeyword By;
public readonly Sequence<SqlOrderDirection, SqlComma> Columns;
			protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get { return TdConstants.LocalOrderBy; }
		}

		private static NodeFactory factory;
		public const string NodeName = "LocalOrderBy";

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> columns)
		{
			var paramName =
				order == null ? "Order"
				 : by == null ? "By"
				 : (columns == null) ? "Columns"
				 : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "TdLocalOrderBy must not contain null members.");

			return true;

		}

		[ExcludeFromCodeCoverage]
		internal TdLocalOrderBy(Option<SqlKeyword> local, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> columns) : this(MemberValidation(order, by, columns) ? local : default, order, by, columns, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdLocalOrderBy(Option<SqlKeyword> local, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> columns, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(order, by, columns) ? local : default, order, by, columns) { }

		[ExcludeFromCodeCoverage]
		protected TdLocalOrderBy(Option<SqlKeyword> local, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> columns, int __filler)
			: base(0)
		{
			this.Local = local;
			this.Order = order;
			this.By = by;
			this.Columns = columns;

		}

		[ExcludeFromCodeCoverage]
		protected TdLocalOrderBy(ref LocationInfo locationInfo, Option<SqlKeyword> local, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> columns)
			: base(ref locationInfo, false)
		{
			this.Local = local;
			this.Order = order;
			this.By = by;
			this.Columns = columns;
		}

		[ExcludeFromCodeCoverage]
		protected TdLocalOrderBy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLocalOrderBy(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLocalOrderBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLocalOrderBy(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.Local.Fill(ref slot);
				case 1: return slot.Fill(this.Order);
				case 2: return slot.Fill(this.By);
				case 3: return this.Columns.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		static readonly Nil InitToken;

		static TdLocalOrderBy()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdLocalOrderBy, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLocalOrderBy, Builder>
        {
            protected override TdLocalOrderBy CreateErrorNode(ref LocationInfo location)
            {
				return new TdLocalOrderBy(ref location);
            }

            protected override TdLocalOrderBy CreateErrorNode(Sequence<PlainAtom> text)
            {
				return new TdLocalOrderBy(text);
            }

			public override Builder CreateBuilder(TdLocalOrderBy node)
			{
				return new Builder(node);
			}
        }

		[ExcludeFromCodeCoverage]
		public TdLocalOrderBy Copy(bool? local = null,
								   Sequence<SqlOrderDirection, SqlComma> columns = null,
									ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateLocalOrderBy(
				local != null ? (local.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Local : Option.Empty) : this.Local,
				this.Order,
				this.By,
				columns ?? this.Columns);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLocalOrderBy(
				ctx.Apply(this.Local),
				ctx.Apply(this.Order),
				ctx.Apply(this.By),
				ctx.Apply(this.Columns));
		}

		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdLocalOrderBy>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdLocalOrderBy node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				
				node.Local.Serialize(ctx);
				ctx.Write(node.Order);
				ctx.Write(node.By);
				node.Columns.Serialize(ctx);
			}

			protected override TdLocalOrderBy CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdLocalOrderBy(
				Option<SqlKeyword>.Read(ctx),
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				Sequence<SqlOrderDirection, SqlComma>.Read(ctx),
				0);
			}
		}
		private const long uniqueKey = 639276723623630911L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdLocalOrderBy>
		{
			public Builder(TdLocalOrderBy origin = null)
				: base(origin)

			{
				if (origin != null)
				{
					if (origin.Local.HasValue)
						this.local = origin.Local.HasValue;
					this.columns = origin.Columns;
				}
			}

			public override int TypeId
			{
				get { return TdConstants.LocalOrderBy; }
			}

			
		public bool? Local
		{
			get { return this.local; }
			set { this.local = value; SetModified(); }
		}
		private bool? local;
		
		public SequenceBuilder<SqlOrderDirection, SqlComma> ColumnsBuilder
		{
			get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder<SqlOrderDirection, SqlComma>(this.columns)); }
		}

		public Sequence<SqlOrderDirection, SqlComma> Columns
		{
			get { return this.columns; }
			set { this.columns = value; SetModified(); this.columnsBuilder = null; }
		}
		private Sequence<SqlOrderDirection, SqlComma> columns;
		private SequenceBuilder<SqlOrderDirection, SqlComma> columnsBuilder;

			protected override TdLocalOrderBy BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
						local: local,
						columns: columnsBuilder?.Build() ?? this.columns,
						trackerTokenSource: CopyTrackerToken);

				try
				{
					return TdEmit.Instance.LocalOrderBy(
						local: this.local,
						columns: columnsBuilder?.Build() ?? this.columns,
						comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
    }

}
