/*
 * Models an INSERT whose rows come from a query as an immutable tree node, with an optional
 * column-name list, a required source query and an optional logging-errors clause. Only the query
 * is checked for null; the two optional children are held in Option values. Through
 * ISqlInsertQuerySource the node hands its column names and query to code that handles insert
 * sources generically. Children are reached by slot index and serialized in slot order by the
 * nested Serializer. They change only through new nodes made by Copy, Replace or the nested
 * Builder, whose member slots can hold either a value or a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
	public class  TdInsertColumnsSelect : TdInsertIntoValues , ISqlInsertQuerySource
	{
		public readonly Option<TdColumnNamesSequence> ColumnNamesSequence;
		public readonly ISqlQuery Select;
		public readonly Option<TdLoggingErrors> LoggingErrors;
		public new const string NodeName = "InsertColumnsSelect";

		#region Static and instance constructors

		/// <summary>
		/// Reading TdLanguageServices.InitToken in the static constructor makes TdLanguageServices
		/// initialize before any member of this type is first used.
		/// </summary>
		private static readonly Nil InitToken;
		static TdInsertColumnsSelect()
		{
			InitToken = TdLanguageServices.InitToken;
		}
		private static NodeFactory factory;

		#endregion

		/// <summary>
		/// Returns null, not an empty sequence, when the statement has no column list.
		/// </summary>
		Sequence<SqlExpr, SqlComma> ISqlInsertQuerySource.GetInsertColumns() { if (ColumnNamesSequence.HasValue) return ColumnNamesSequence.Value.ColumnNames; else return null; }
		ISqlQuery ISqlInsertQuerySource.GetSourceQuery() { return Select; }
		/// <summary>
		/// Only the query is checked; the Option children are never rejected here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlQuery select)
		{
			var memberName = select == null ? nameof(Select) : null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "TdInsertColumnsSelect must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// MemberValidation throws on a null query, so the default branch is never taken and
		/// columnNamesSequence passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdInsertColumnsSelect(Option<TdColumnNamesSequence> columnNamesSequence, ISqlQuery select, Option<TdLoggingErrors> loggingErrors) : this(MemberValidation(select) ? columnNamesSequence : default, select, loggingErrors, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdInsertColumnsSelect(Option<TdColumnNamesSequence> columnNamesSequence, ISqlQuery select, Option<TdLoggingErrors> loggingErrors, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(select) ? columnNamesSequence : default, select, loggingErrors) { }

		/// <summary>
		/// Stores the children without checking them; the deserializer calls this constructor
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdInsertColumnsSelect(Option<TdColumnNamesSequence> columnNamesSequence, ISqlQuery select, Option<TdLoggingErrors> loggingErrors, int __filler) : base(0)
		{
			this.ColumnNamesSequence = columnNamesSequence;
            this.Select = select;
            this.LoggingErrors = loggingErrors;
		}

		[ExcludeFromCodeCoverage]
		protected TdInsertColumnsSelect(ref LocationInfo locationInfo, Option<TdColumnNamesSequence> columnNamesSequence, ISqlQuery select, Option<TdLoggingErrors> loggingErrors) : base(ref locationInfo, false)
		{
			this.ColumnNamesSequence = columnNamesSequence;
            this.Select = select;
            this.LoggingErrors = loggingErrors;
		}

		/// <summary>
		/// This constructor and the next three leave every child unset; NodeFactory uses the text
		/// and location ones to make error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdInsertColumnsSelect(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage]
		protected internal TdInsertColumnsSelect(Sequence<PlainAtom> text) : base(text)
		{

		}

		[ExcludeFromCodeCoverage]
		protected internal TdInsertColumnsSelect(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected TdInsertColumnsSelect(PlainAtom node) : base(node)
		{

		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.InsertColumnsSelect; } }

		/// <summary>
		/// The two Option children fill the slot themselves, handling the absent case, and index 1
		/// fills it with the query; any index outside 0 to 2 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0 : return this.ColumnNamesSequence.Fill(ref slot);
				case 1 : return slot.Fill(this.Select);
				case 2 : return this.LoggingErrors.Fill(ref slot);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Created on first read and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<TdInsertColumnsSelect, Builder> Factory
		{
			get { return TdInsertColumnsSelect.factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each parameter is nullable, so null keeps the current member, while an Option with no
		/// value clears an optional member. For example, Copy(select: q) replaces only the query
		/// and keeps both optional clauses. TrackCopy then links the copy to this node through the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdInsertColumnsSelect Copy(Option<TdColumnNamesSequence>? columnNamesSequence = null, ISqlQuery select = null, Option<TdLoggingErrors>? loggingErrors = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreateInsertColumnsSelect(columnNamesSequence ?? ColumnNamesSequence, select ?? Select, loggingErrors ?? LoggingErrors);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Runs every child, the optional ones included, through the replacer context and builds a
		/// fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateInsertColumnsSelect(ctx.Apply(this.ColumnNamesSequence), ctx.Apply(this.Select), ctx.Apply(this.LoggingErrors));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdInsertColumnsSelect, Builder>
		{
			protected override TdInsertColumnsSelect CreateErrorNode(ref LocationInfo location)
			{
				return new TdInsertColumnsSelect(ref location);
			}

			protected override TdInsertColumnsSelect CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdInsertColumnsSelect(text);
			}

			public override Builder CreateBuilder(TdInsertColumnsSelect node)
			{
				return new Builder(node);
			}
		}



		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdInsertColumnsSelect>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject; changing one without the
			/// other would make reads assign values to the wrong children.
			/// </summary>
			protected override void WriteChildren(TdInsertColumnsSelect node, SerializerContext ctx)
			{
				node.ColumnNamesSequence.Serialize(ctx);
				ctx.Write(node.Select);
				node.LoggingErrors.Serialize(ctx);
			}

			protected override TdInsertColumnsSelect CreateObject(SerializerContext ctx)
			{
				return new TdInsertColumnsSelect(Option<TdColumnNamesSequence>.Read(ctx), (ISqlQuery)ctx.Read(), Option<TdLoggingErrors>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723623900835L;

		/// <summary>
		/// Each child sits in a Member slot that can hold either a finished node or a nested
		/// builder. When started from an origin, the optional children are copied only if present,
		/// while the query is copied in every case.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdInsertColumnsSelect>
		{
			private Member<TdColumnNamesSequence> columnNamesSequence;
			private Member<ISqlQuery> select;
			private Member<TdLoggingErrors> loggingErrors;
			public Builder(TdInsertColumnsSelect origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.ColumnNamesSequence.HasValue) columnNamesSequence.Value = origin.ColumnNamesSequence.Value;
					select.Value = origin.Select;
					if (origin.LoggingErrors.HasValue) loggingErrors.Value = origin.LoggingErrors.Value;
				}
			}

			public override int TypeId { get { return TdConstants.InsertColumnsSelect; } }
			public TdColumnNamesSequence ColumnNamesSequence { get { return this.columnNamesSequence.Value; } set { this.columnNamesSequence.SetValue(value, this); } }
			/// <summary>
			/// Gets or creates a nested builder for the column list through its member slot, so
			/// later edits to that builder feed into BuildImpl.
			/// </summary>
			public TBuilder GetColumnNamesSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdColumnNamesSequence where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<TdColumnNamesSequence, TNode, TBuilder>(factory, ref this.columnNamesSequence); }
			public TdColumnNamesSequence.Builder GetColumnNamesSequenceBuilder() { return this.GetColumnNamesSequenceBuilder(TdColumnNamesSequence.Factory); }
			public void SetColumnNamesSequenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdColumnNamesSequence { this.columnNamesSequence.SetBuilder(builder, this); }
			/// <summary>
			/// The proxy reaches the member slot by reference, so changes made through it land in
			/// this builder's own field.
			/// </summary>
			public MemberProxy<TdColumnNamesSequence> GetColumnNamesSequenceSlot() { return CreateMemberProxy(this, _=>ref _.columnNamesSequence); }
			/// <summary>
			/// Unlike the optional members, the query rejects null when assigned instead of failing
			/// later in BuildImpl.
			/// </summary>
			public ISqlQuery Select { get { return this.select.Value; } set { this.select.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Select value can't be null."), this); } }
			public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlQuery where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<ISqlQuery, TNode, TBuilder>(factory, ref this.select); }
			public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlQuery { this.select.SetBuilder(builder, this); }
			public MemberProxy<ISqlQuery> GetSelectSlot() { return CreateMemberProxy(this, _=>ref _.select); }
			public TdLoggingErrors LoggingErrors { get { return this.loggingErrors.Value; } set { this.loggingErrors.SetValue(value, this); } }
			public TBuilder GetLoggingErrorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdLoggingErrors where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<TdLoggingErrors, TNode, TBuilder>(factory, ref this.loggingErrors); }
			public void SetLoggingErrorsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLoggingErrors { this.loggingErrors.SetBuilder(builder, this); }
			public MemberProxy<TdLoggingErrors> GetLoggingErrorsSlot() { return CreateMemberProxy(this, _=>ref _.loggingErrors); }

			/// <summary>
			/// For each optional member, a pending nested builder takes precedence over the stored
			/// value. With an origin, both optional results are wrapped by Option.New and passed to
			/// Copy, so they replace the origin's values, and the query comes from
			/// select.GetValue(). Without an origin, TdEmit receives the query first. An
			/// ArgumentNullException from a missing member is rethrown as the exception built by
			/// GetMissingMemberException.
			/// </summary>
			protected override TdInsertColumnsSelect BuildImpl()
			{
				if (Origin != null)
				{
					return this.Origin.Copy(Option.New(this.columnNamesSequence.Builder?.Build() ?? this.columnNamesSequence.Value), this.select.GetValue(), Option.New(this.loggingErrors.Builder?.Build() ?? this.loggingErrors.Value), this.CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.InsertColumnsSelect(this.select.GetValue(), this.columnNamesSequence.Builder?.Build() ?? this.columnNamesSequence.Value, this.loggingErrors.Builder?.Build() ?? this.loggingErrors.Value);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
