/*
 * Represents a Sybase DELETE statement as a syntax-tree node that extends the Transact-SQL delete
 * with an optional alias after the table name. Its eleven children, from the DELETE keyword to
 * USING, appear in one fixed order in GetSlot, Replace and the Serializer, and these three must
 * stay aligned whenever a child is added or moved. Copy, Replace and the Builder create new nodes
 * through SyEmit. The Serializer calls the filler-marked constructor directly, and NodeFactory
 * makes error nodes. The nested Builder holds member values or child builders, and BuildImpl
 * either copies its origin node or emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// A segment of Sybase Delete.
	/// </summary>
	[GrammarElement("DELETE", true,false)]
	[Category("DML", true, false)]
	public class SyDelete : TSqlDelete, ISyAst
	{
		/// <summary>
		/// The alias to be used.
		/// </summary>
		[After(nameof(TableName))]
		public readonly Option<SqlAsCorrelationName> Alias;

		/// <summary>
		/// Used as the parameter name in the ArgumentNullException that MemberValidation throws
		/// when the DELETE keyword is missing.
		/// </summary>
		public const string NodeName = "Delete";

		/// <summary>
		/// Set once by the static constructor from SyLanguageServices.InitToken and read by each
		/// instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Holds the NodeFactory after the Factory property first creates it.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serialization key the Serializer reports, so its value must not change once serialized
		/// trees exist.
		/// </summary>
		private const long uniqueKey = 639276723919730295L;


		/// <summary>
		/// Trailing int parameter only separates this overload from the internal one with the same
		/// other parameters. This overload skips MemberValidation, so the Serializer can rebuild a
		/// node from already-written data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyDelete(
            SqlKeyword delete,
            Option<TSqlTopClause> topClause,
            Option<SqlKeyword> from,
			Option<SqlName> tableName,
            Option<SqlAsCorrelationName> alias,
            Option<TSqlWithTableHintLimitedClause> withHint,
            Option<SqlOutputClause> outputClause,
            Option<SqlFromClause> fromClause,
            Option<SqlWhereClause> where,
            Option<TSqlOptionClause> optionClause,
			Option<SqlUsing> @using,
			int __filler
			) : base(delete, topClause, from, tableName, withHint, outputClause, fromClause,
			where, optionClause, @using, 0)
		{
			// Reading InitToken means the static constructor, which copies the language-services
			// token, has run before the instance is used.
			_ = InitToken;
			Alias = alias;
		}

		
		/// <summary>
		/// Constructs a SyDelete.
		/// </summary>
        [ExcludeFromCodeCoverage]
		internal SyDelete(
			SqlKeyword delete,
			Option<TSqlTopClause> topClause,
			Option<SqlKeyword> from,
			Option<SqlName> tableName,
			Option<SqlAsCorrelationName> alias,
			Option<TSqlWithTableHintLimitedClause> withHint,
			Option<SqlOutputClause> outputClause,
			Option<SqlFromClause> fromClause,
			Option<SqlWhereClause> where,
            Option<TSqlOptionClause> optionClause,
			Option<SqlUsing> @using) : this(
				MemberValidation(delete) ? delete : null,
				topClause, from, tableName, alias, withHint, outputClause, fromClause,
				where, optionClause, @using, 0)
		{
		}

		/// <summary>
		/// Returns true or throws and never returns false, so the constructor chains can call it
		/// inside the conditional in their initializer; "delete ? delete : null" therefore always
		/// passes delete through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword delete)
		{
			// Only the DELETE keyword is required; every other child is an Option and may be
			// empty.
			string missingMember = delete == null ? NodeName : null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "SyDelete must not contain null members.");
			}
			return true;
		}


		/// <summary>
		/// Constructs a SyDelete.
		/// </summary>
        [ExcludeFromCodeCoverage]
		internal SyDelete(
			SqlKeyword delete,
			Option<TSqlTopClause> topClause,
			Option<SqlKeyword> from,
			Option<SqlName> tableName,
			Option<SqlAsCorrelationName> alias,
			Option<TSqlWithTableHintLimitedClause> withHint,
			Option<SqlOutputClause> outputClause,
			Option<SqlFromClause> fromClause,
			Option<SqlWhereClause> where,
            Option<TSqlOptionClause> optionClause,
			Option<SqlUsing> @using,
			ref LocationInfo locationInfo) : this(
				ref locationInfo,
				MemberValidation(delete) ? delete : null,
				topClause, from, tableName, alias, withHint, outputClause, fromClause,
				where, optionClause, @using)
		{
		}

		/// <summary>
		/// Same member set as the filler constructor, with source location information that is
		/// forwarded by reference to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyDelete(
			ref LocationInfo locationInfo,
			SqlKeyword delete,
            Option<TSqlTopClause> topClause,
            Option<SqlKeyword> from,
			Option<SqlName> tableName,
            Option<SqlAsCorrelationName> alias,
            Option<TSqlWithTableHintLimitedClause> withHint,
			Option<SqlOutputClause> outputClause,
			Option<SqlFromClause> fromClause,
			Option<SqlWhereClause> where,
            Option<TSqlOptionClause> optionClause,
			Option<SqlUsing> @using) : base(ref locationInfo, delete, topClause, from, tableName, withHint, outputClause, fromClause,
			where, optionClause, @using)
		{
			// Only Alias is stored here, because the base constructor takes every other child.
			_ = InitToken;
			Alias = alias;
		}

		/// <summary>
		/// Error-node constructor; Alias stays at its default because no children are supplied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyDelete(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = InitToken;
        }
		/// <summary>
		/// Builds a node from raw atom text, which NodeFactory uses for error nodes created from
		/// text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyDelete(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always passes isError true to the base, so any node from this constructor is an error
		/// node; NodeFactory uses it for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyDelete(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = InitToken;
        }

		/// <summary>
		/// Builds a node by wrapping an existing PlainAtom.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyDelete(PlainAtom node) : base(node) 
        {
			_ = InitToken;
        }

		/// <summary>
		/// Node type id, the same constant the Builder reports as TypeId, so a node and its builder
		/// match by type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.Delete;
		/// <summary>
		/// Maps slot index to child in source order. Alias sits at index 4, right after TableName
		/// at 3, matching the After attribute on the Alias field. For example, index 7 yields the
		/// FROM clause and 11 or more throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{   
                case 0:
					return slot.Fill((Atom)Delete);
				case 1:
					return TopClause.Fill(ref slot);
				case 2:
					return From.Fill(ref slot);
				case 3:
					return TableName.Fill(ref slot);
				case 4:
					return Alias.Fill(ref slot);
				case 5:
					return WithHint.Fill(ref slot);
				case 6:
					return OutputClause.Fill(ref slot);
				case 7:
					// Reads FromClause through the SqlDeleteStatement view of this node, so slot 7
					// holds the statement-level FROM clause.
					return ((SqlDeleteStatement)this).FromClause.Fill(ref slot);
				case 8:
					return Where.Fill(ref slot);
				case 9:
					return OptionClause.Fill(ref slot);
				case 10:
					return Using.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 11;
		/// <summary>
		/// Creates the factory on first access and then keeps returning the same instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SyDelete, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SyDelete, Builder>
		{
			/// <summary>
			/// Error node from a location goes through the constructor that forces isError to true.
			/// </summary>
			protected override SyDelete CreateErrorNode(ref LocationInfo location)
			{
				return new SyDelete(ref location);
			}
			protected override SyDelete CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyDelete(text);
			}
			/// <summary>
			/// The builder is loaded from the given node's current members, so later edits start
			/// from its values.
			/// </summary>
			public override Builder CreateBuilder(SyDelete node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Lets code that works on the base delete type copy with new WHERE or USING clauses while
		/// every other child, including Alias, is kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlDelete CopyDelete(Option<SqlWhereClause>? where, Option<SqlUsing>? @using, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(where: where, @using: @using, trackerTokenSource: trackerTokenSource);
		
		/// <summary>
		/// Null for any argument keeps the current child. The DELETE keyword itself is never
		/// replaced. The bool? from parameter picks the optional FROM keyword: null keeps From,
		/// true inserts the FROM keyword, and false drops it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyDelete Copy(
				Option<TSqlTopClause>? topClause = default,
				bool? from = default,
				Option<SqlName>? tableName = default,
				Option<SqlAsCorrelationName>? alias = default,
				Option<TSqlWithTableHintLimitedClause>? withHint= default,
				Option<SqlOutputClause>? outputClause= default,
				Option<SqlFromClause>? fromClause= default,
				Option<SqlWhereClause>? where= default,
				Option<TSqlOptionClause>? optionClause= default,
				Option<SqlUsing>? @using= default,
				ICopyTrackerTokenSource trackerTokenSource = null
				)
		{
			// For example, Copy(from: false) gives a node whose From is Option.Empty and whose
			// other children are the same as this node's.
			SyDelete baseCopy = SyEmit.Instance.CreateDelete(Delete, topClause ?? TopClause, from.HasValue? from.Value? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.From : Option.Empty: From, 
				tableName ?? TableName, alias ?? Alias, withHint ?? WithHint, outputClause ?? OutputClause, fromClause ?? this.FromClause, where ?? Where, optionClause?? OptionClause, @using ?? Using);
			// Registers the copy with the tracker token source, which may be null when the caller
			// passes none.
			TrackCopy(baseCopy, trackerTokenSource);
			return baseCopy;
		}
		/// <summary>
		/// Applies the replacer context to each of the eleven children in slot order, then builds a
		/// new node from the results through SyEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SyEmit.Instance.CreateDelete(
					ctx.Apply(Delete), 
					ctx.Apply(TopClause),
					ctx.Apply(From),
					ctx.Apply(TableName),
					ctx.Apply(Alias),
                    ctx.Apply(WithHint),
					ctx.Apply(OutputClause),
					ctx.Apply(this.FromClause),
					ctx.Apply(Where),
                    ctx.Apply(OptionClause),
					ctx.Apply(Using)
                    );
		}

		/// <summary>
		/// Gives every SyDelete the shared Sybase language services.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SyLanguageServices.Instance;

		/// <summary>
		/// Explicit static constructor; instance constructors read InitToken after it has run.
		/// </summary>
		static SyDelete()
		{
			InitToken = SyLanguageServices.InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyDelete> 
		{
			// Added: CreateBuilder calls this constructor, which the first commit does not hold; it loads the
			// members BuildImpl reads from the origin (FROM stays null: unchanged in Copy).
			public Builder(SyDelete origin = null)
				: base(origin)
			{
				// A null origin gives an empty builder, and BuildImpl then emits a new node
				// instead of copying.
				if (origin != null)
				{
					if (origin.TopClause.HasValue) topClause.Value = origin.TopClause.Value;
					if (origin.TableName.HasValue) tableName.Value = origin.TableName.Value;
					if (origin.Alias.HasValue) alias.Value = origin.Alias.Value;
					if (origin.WithHint.HasValue) withHint.Value = origin.WithHint.Value;
					if (origin.OutputClause.HasValue) outputClause.Value = origin.OutputClause.Value;
					if (origin.FromClause.HasValue) fromClause.Value = origin.FromClause.Value;
					if (origin.Where.HasValue) where.Value = origin.Where.Value;
					if (origin.OptionClause.HasValue) optionClause.Value = origin.OptionClause.Value;
				}
			}

			/// <summary>
			/// Each Member field stores either a finished child value or a child builder, and
			/// BuildImpl prefers the builder's output.
			/// </summary>
			private Member<TSqlTopClause> topClause;
			public TSqlTopClause TopClause
			{
				get => this.topClause.Value;
				set => this.topClause.SetValue(value, this);
			}
			/// <summary>
			/// Returns the builder for this member from the given factory, held in the topClause
			/// field.
			/// </summary>
			public TBuilder GetTopClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : TSqlTopClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref topClause);
			
			
			public void SetTopClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlTopClause
				=> topClause.SetBuilder(builder, this);
			/// <summary>
			/// Proxy reaches the field by reference, so writes through it change this builder's
			/// topClause directly.
			/// </summary>
			public MemberProxy<TSqlTopClause> GetTopClauseSlot() => CreateMemberProxy<Builder, TSqlTopClause>(this, builder => ref builder.topClause);
			/// <summary>
			/// Plain nullable bool, not a Member: null means the FROM keyword is not changed when
			/// an origin is copied.
			/// </summary>
			private bool? from;
			public bool? From
			{
				get => this.from;
				// No Member.SetValue handles this field, so the setter calls SetModified itself.
				set {this.from = value; SetModified(); }
			}
			private Member<SqlName> tableName;
			public SqlName TableName
			{
				get => this.tableName.Value;
				set => this.tableName.SetValue(value, this);
			}
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref tableName);
			
			
			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
				=> tableName.SetBuilder(builder, this);
			public MemberProxy<SqlName> GetTableNameSlot() => CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.tableName);
			private Member<SqlAsCorrelationName> alias;
			public SqlAsCorrelationName Alias
			{
				get => this.alias.Value;
				set => this.alias.SetValue(value, this);
			}
			public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlAsCorrelationName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref alias);
			
			
			public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
				=> alias.SetBuilder(builder, this);
			public MemberProxy<SqlAsCorrelationName> GetAliasSlot() => CreateMemberProxy<Builder, SqlAsCorrelationName>(this, builder => ref builder.alias);
			private Member<TSqlWithTableHintLimitedClause> withHint;
			public TSqlWithTableHintLimitedClause WithHint
			{
				get => this.withHint.Value;
				set => this.withHint.SetValue(value, this);
			}
			public TBuilder GetWithHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : TSqlWithTableHintLimitedClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref withHint);
			
			/// <summary>
			/// Convenience overload that uses the default TSqlWithTableHintLimitedClause factory;
			/// OutputClause, FromClause, OptionClause and Using get the same kind of overload
			/// below.
			/// </summary>
			public TSqlWithTableHintLimitedClause.Builder GetWithHintBuilder()
				=> GetWithHintBuilder(TSqlWithTableHintLimitedClause.Factory);
			
			public void SetWithHintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithTableHintLimitedClause
				=> withHint.SetBuilder(builder, this);
			public MemberProxy<TSqlWithTableHintLimitedClause> GetWithHintSlot() => CreateMemberProxy<Builder, TSqlWithTableHintLimitedClause>(this, builder => ref builder.withHint);
			private Member<SqlOutputClause> outputClause;
			public SqlOutputClause OutputClause
			{
				get => this.outputClause.Value;
				set => this.outputClause.SetValue(value, this);
			}
			public TBuilder GetOutputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlOutputClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref outputClause);
			
			public SqlOutputClause.Builder GetOutputClauseBuilder()
				=> GetOutputClauseBuilder(SqlOutputClause.Factory);
			
			public void SetOutputClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOutputClause
				=> outputClause.SetBuilder(builder, this);
			public MemberProxy<SqlOutputClause> GetOutputClauseSlot() => CreateMemberProxy<Builder, SqlOutputClause>(this, builder => ref builder.outputClause);
			private Member<SqlFromClause> fromClause;
			public SqlFromClause FromClause
			{
				get => this.fromClause.Value;
				set => this.fromClause.SetValue(value, this);
			}
			public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlFromClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref fromClause);
			
			public SqlFromClause.Builder GetFromClauseBuilder()
				=> GetFromClauseBuilder(SqlFromClause.Factory);
			
			public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
				=> fromClause.SetBuilder(builder, this);
			public MemberProxy<SqlFromClause> GetFromClauseSlot() => CreateMemberProxy<Builder, SqlFromClause>(this, builder => ref builder.fromClause);
			private Member<SqlWhereClause> where;
			public SqlWhereClause Where
			{
				get => this.where.Value;
				set => this.where.SetValue(value, this);
			}
			public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlWhereClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref where);
			
			
			public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
				=> where.SetBuilder(builder, this);
			public MemberProxy<SqlWhereClause> GetWhereSlot() => CreateMemberProxy<Builder, SqlWhereClause>(this, builder => ref builder.where);
			private Member<TSqlOptionClause> optionClause;
			public TSqlOptionClause OptionClause
			{
				get => this.optionClause.Value;
				set => this.optionClause.SetValue(value, this);
			}
			public TBuilder GetOptionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : TSqlOptionClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref optionClause);
			
			public TSqlOptionClause.Builder GetOptionClauseBuilder()
				=> GetOptionClauseBuilder(TSqlOptionClause.Factory);
			
			public void SetOptionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOptionClause
				=> optionClause.SetBuilder(builder, this);
			public MemberProxy<TSqlOptionClause> GetOptionClauseSlot() => CreateMemberProxy<Builder, TSqlOptionClause>(this, builder => ref builder.optionClause);
			private Member<SqlUsing> @using;
			public SqlUsing Using
			{
				get => this.@using.Value;
				set => this.@using.SetValue(value, this);
			}
			public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlUsing
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref @using);
			
			public SqlUsing.Builder GetUsingBuilder()
				=> GetUsingBuilder(SqlUsing.Factory);
			
			public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
				=> @using.SetBuilder(builder, this);
			public MemberProxy<SqlUsing> GetUsingSlot() => CreateMemberProxy<Builder, SqlUsing>(this, builder => ref builder.@using);
			/// <summary>
			/// Must match SyDelete.AstType.
			/// </summary>
			public override int TypeId => SyConstants.Delete;
			/// <summary>
			/// For each member, a child builder, if set, is built and its result wins over the
			/// stored value.
			/// </summary>
			protected override SyDelete BuildImpl()
			{
				// With an origin, each member value is wrapped by Option.New and passed to
				// Origin.Copy, and from is passed through. A null from keeps the origin's FROM
				// keyword, and CopyTrackerToken links the result to the origin.
				if (Origin != null)
				{
					return Origin.Copy(Zenletia.Common.AST.Option.New(topClause.Builder?.Build() ?? topClause.Value), from, Zenletia.Common.AST.Option.New(tableName.Builder?.Build() ?? tableName.Value), Zenletia.Common.AST.Option.New(alias.Builder?.Build() ?? alias.Value), Zenletia.Common.AST.Option.New(withHint.Builder?.Build() ?? withHint.Value), Zenletia.Common.AST.Option.New(outputClause.Builder?.Build() ?? outputClause.Value), Zenletia.Common.AST.Option.New(fromClause.Builder?.Build() ?? fromClause.Value), Zenletia.Common.AST.Option.New(where.Builder?.Build() ?? where.Value), Zenletia.Common.AST.Option.New(optionClause.Builder?.Build() ?? optionClause.Value), Zenletia.Common.AST.Option.New(@using.Builder?.Build() ?? @using.Value), CopyTrackerToken);
				}
				try
				{
					// Without an origin, a new node is emitted from the raw member values and the
					// builder's Comments.
					return SyEmit.Instance.Delete(
                        topClause: topClause.Builder?.Build() ?? topClause.Value,
						from: from,
                        tableName: tableName.Builder?.Build() ?? tableName.Value,
                        @alias: alias.Builder?.Build() ?? alias.Value,
                        withHint: withHint.Builder?.Build() ?? withHint.Value,
                        outputClause: outputClause.Builder?.Build() ?? outputClause.Value,
						fromClause: fromClause.Builder?.Build() ?? fromClause.Value,
                        where: where.Builder?.Build() ?? where.Value,
                        optionClause: optionClause.Builder?.Build() ?? optionClause.Value,
                        @using: @using.Builder?.Build() ?? @using.Value,
						this.Comments
						);
				}
				catch(ArgumentNullException ex)
				{
					// Turns a null-argument failure from SyEmit into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SyDelete>
		{
			/// <summary>
			/// Ties this serializer to the SyDelete wire format through the constant key.
			/// </summary>
			public override long Key => uniqueKey;
			/// <summary>
			/// Writes the DELETE keyword directly, then each optional child, in the same order as
			/// GetSlot; CreateObject must read them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(SyDelete node, SerializerContext ctx)
			{
				ctx.Write(node.Delete);
				node.TopClause.Serialize(ctx);
				node.From.Serialize(ctx);
				node.TableName.Serialize(ctx);
				node.Alias.Serialize(ctx);
				node.WithHint.Serialize(ctx);
				node.OutputClause.Serialize(ctx);
                node.FromClause.Serialize(ctx);
				node.Where.Serialize(ctx);
				node.OptionClause.Serialize(ctx);
				node.Using.Serialize(ctx);
			}
			/// <summary>
			/// Reads the children back in write order and passes filler 0 to pick the constructor
			/// that skips MemberValidation.
			/// </summary>
			protected override SyDelete CreateObject(SerializerContext ctx)
			{
				return new SyDelete(
                    (SqlKeyword)ctx.Read(),
					Option<TSqlTopClause>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlName>.Read(ctx),
					Option<SqlAsCorrelationName>.Read(ctx),
					Option<TSqlWithTableHintLimitedClause>.Read(ctx),
					Option<SqlOutputClause>.Read(ctx),
					Option<SqlFromClause>.Read(ctx),
					Option<SqlWhereClause>.Read(ctx),
					Option<TSqlOptionClause>.Read(ctx),
					Option<SqlUsing>.Read(ctx),
					0
					);
			}
		} // close Serializer class
	} // SyDelete
} // Miberia.Sybase.Sql.Ast namespace
