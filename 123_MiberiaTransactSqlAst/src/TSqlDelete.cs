/*
 * Represents a T-SQL DELETE statement as an immutable syntax-tree node. It extends the ANSI DELETE
 * node with TOP, an optional FROM keyword, a target table name, table hints, and OUTPUT and OPTION
 * clauses, while the base keeps the DELETE keyword, FROM clause, WHERE and USING. The ten members
 * follow one fixed order that GetSlot, the serializer's write and read, Copy and Replace all
 * share, so adding or moving a member means changing each of them together. Nodes change only by
 * copying: Copy swaps chosen members through the TSqlEmit emitter, and the nested Builder either
 * copies its origin node or asks the emitter for a new one. A static constructor links the type to
 * TSqlLanguageServices initialization.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("DELETE", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DML", true, false)]
    public partial class TSqlDelete : SqlDeleteStatement , ISqlFromClauseWriteTarget
    {

        #region Semantic actions

#pragma warning disable 169
	// This class contains static init code required to initialize the service provider.
	private static readonly Zenletia.Common.Nil InitToken;
#pragma warning restore 169

        /// <summary>
        /// Returns the name of the table the statement deletes from
        /// </summary>        
        public override ISqlName GetTableName()
        {
            // Exposes the T-SQL TableName member to code that only sees the SqlDeleteStatement
            // base, by reading the option's Value directly.
            return this.TableName.Value;
        }

        #endregion

        /// <summary>
        /// Node kind name as a string constant, kept separate from the numeric AstType id that the
        /// node and its Builder report.
        /// </summary>
        public const string NodeName = "Delete";

        /// <summary>
        /// Each AfterAttribute names the member this one follows, giving the written order DELETE,
        /// TOP, FROM keyword, table name, hints, OUTPUT; the Delete keyword itself is held by the
        /// base class.
        /// </summary>
        [AfterAttribute("Delete")]
        public readonly Option<TSqlTopClause> TopClause;
        /// <summary>
        /// Holds the FROM keyword token itself, which is distinct from the FromClause member
        /// inherited from the base; the Builder and Copy reduce it to a present-or-absent flag.
        /// </summary>
        [AfterAttribute("TopClause")]
        public readonly Option<SqlKeyword> From;
        [AfterAttribute("From")]
        public readonly Option<SqlName> TableName;
        [AfterAttribute("TableName")]
        public readonly Option<TSqlWithTableHintLimitedClause> WithHint;
        [AfterAttribute("WithHint")]        
        public readonly Option<SqlOutputClause> OutputClause;        
        /// <summary>
        /// OptionClause is ordered after Where, a base-class member, so the base's FromClause and
        /// Where sit between OutputClause and OptionClause, matching slots 5 through 8 in GetSlot.
        /// </summary>
        [AfterAttribute("Where")]
        public readonly Option<TSqlOptionClause> OptionClause;

        #region Factory

        /// <summary>
        /// Cached by the Factory property on first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gives the parser error nodes, built either from a location or from raw text, and wraps
        /// an existing node in an editing Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDelete, Builder>
        {
            protected override TSqlDelete CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDelete(ref location);
            }

            protected override TSqlDelete CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDelete(text);
            }

            public override Builder CreateBuilder(TSqlDelete node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDelete, Builder> Factory
        {
            // Creates the factory on the first read and reuses that instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Validating path for a well-formed node. The ternary in the chained call runs
        /// MemberValidation before delegation, because a constructor cannot run statements ahead of
        /// its this(...) call. Validation either throws or returns true, so delete passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDelete(SqlKeyword delete, Option<TSqlTopClause> topClause, Option<SqlKeyword> from,
				 Option<SqlName> tableName, Option<TSqlWithTableHintLimitedClause> withHint, Option<SqlOutputClause> outputClause, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<TSqlOptionClause> optionClause,
                 Option<SqlUsing> @using)
            : this(MemberValidation(delete) ? delete : null, topClause, from, tableName, withHint,
                  outputClause, fromClause, where, optionClause, @using, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword delete)
        {
            // Only the DELETE keyword is checked. A null keyword throws ArgumentNullException
            // naming Delete; every other member is an Option and is not checked here.
            string parameterName = delete == null ? "Delete" : null;
            if (parameterName != null) {
                throw new ArgumentNullException(parameterName, "TSqlDelete must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructor without validation, used by the serializer and subclasses. The trailing
        /// __filler argument only gives it a signature that differs from the internal constructor
        /// with the same leading parameters, and its value is ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDelete(SqlKeyword delete, Option<TSqlTopClause> topClause, Option<SqlKeyword> from,
				 Option<SqlName> tableName, Option<TSqlWithTableHintLimitedClause> withHint, Option<SqlOutputClause> outputClause, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<TSqlOptionClause> optionClause,
                 Option<SqlUsing> @using, int __filler)
            : base(delete, fromClause, where, @using, 0)
        {
		    // Referencing the static field makes sure the static constructor, which reads
		    // TSqlLanguageServices.InitToken, has run.
		    var _ = InitToken;
            // Only the T-SQL-specific members are stored here; the DELETE keyword, FROM clause,
            // WHERE and USING go to the base constructor.
            this.TopClause = topClause;
            this.From = from;
            this.TableName = tableName;
            this.WithHint = withHint;
            this.OutputClause = outputClause;            
            this.OptionClause = optionClause;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it also records source location
        /// information for nodes built from parsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDelete(SqlKeyword delete, Option<TSqlTopClause> topClause, Option<SqlKeyword> from,
				 Option<SqlName> tableName, Option<TSqlWithTableHintLimitedClause> withHint, Option<SqlOutputClause> outputClause, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<TSqlOptionClause> optionClause, Option<SqlUsing> @using, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(delete) ? delete : null, topClause, from, tableName, withHint,
                  outputClause, fromClause, where, optionClause, @using)
        {
        }

        /// <summary>
        /// Location-carrying counterpart of the constructor without validation; the location is
        /// passed by ref to the base together with the shared members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDelete(ref LocationInfo locationInfo, SqlKeyword delete, Option<TSqlTopClause> topClause, Option<SqlKeyword> from,
				 Option<SqlName> tableName, Option<TSqlWithTableHintLimitedClause> withHint, Option<SqlOutputClause> outputClause, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<TSqlOptionClause> optionClause,
                 Option<SqlUsing> @using)
            : base(ref locationInfo, delete, fromClause, where, @using)
        {
            var _ = InitToken;
            this.TopClause = topClause;
            this.From = from;
            this.TableName = tableName;
            this.WithHint = withHint;
            this.OutputClause = outputClause;            
            this.OptionClause = optionClause;
        }

        /// <summary>
        /// Builds a node at a location with an explicit error flag; no members are assigned, so
        /// every T-SQL Option field keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDelete(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		    var _ = InitToken;
        }

        /// <summary>
        /// Constructor used by the parser to create errors nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDelete(Sequence<PlainAtom> text) : base(text) {
		    var _ = InitToken;
        }

        /// <summary>
        /// Constructor used by the parser to create syntax errors
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDelete(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		    var _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom; like the error constructors, it leaves every T-SQL member at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDelete(PlainAtom node) : base(node)
        {
		    var _ = InitToken;
        }

        /// <summary>
        /// Numeric node-kind id; the Builder's TypeId returns the same constant, so nodes and their
        /// builders agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.Delete; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps slot indexes 0 to 9 to members in source order. Delete is cast to Atom and
            // filled directly, while each Option member fills through its own Fill, which can
            // leave the slot empty. For example, index 6 yields the inherited FromClause, not the
            // FROM keyword at index 2.
            switch (index) {
                case 0:
                    return slot.Fill((Atom)Delete);
                case 1:
                    return this.TopClause.Fill(ref slot);
                case 2:
                    return this.From.Fill(ref slot);
                case 3:
                    return this.TableName.Fill(ref slot);
                case 4:
                    return this.WithHint.Fill(ref slot);
                case 5:
                    return this.OutputClause.Fill(ref slot);
                case 6:
                    return this.FromClause.Fill(ref slot);
                case 7:
                    return this.Where.Fill(ref slot);
                case 8:
                    return this.OptionClause.Fill(ref slot);
                case 9:
                    return this.Using.Fill(ref slot);
                default:
                    // Any index outside 0 to 9, negatives included, is rejected; SlotCount below
                    // must stay at 10 to match these cases.
                    throw new ArgumentException("Index out of bounds");
            }   
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 10; }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a serializer registry can discover it
        /// and identify its payloads by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDelete>
        {
            public override long Key
            {
                // Ties serialized data to this type through the uniqueKey constant declared at the
                // end of the class.
                get { return TSqlDelete.uniqueKey; }
            }

            // Added: the first commit's serializer lacks WriteChildren; it writes the members in the
            // order CreateObject reads them back.
            protected override void WriteChildren(TSqlDelete node, SerializerContext ctx)
            {
                // Delete is written as a plain atom, while every other member goes through Option
                // serialization. That is why CreateObject reads the first item with ctx.Read and
                // the rest with Option.Read.
                ctx.Write(node.Delete);
                node.TopClause.Serialize(ctx);
                node.From.Serialize(ctx);
                node.TableName.Serialize(ctx);
                node.WithHint.Serialize(ctx);
                node.OutputClause.Serialize(ctx);
                // FromClause, Where and Using are base-class members, written in the same
                // positions GetSlot gives them.
                node.FromClause.Serialize(ctx);
                node.Where.Serialize(ctx);
                node.OptionClause.Serialize(ctx);
                node.Using.Serialize(ctx);
            }

            protected override TSqlDelete CreateObject(SerializerContext ctx)
            {
                // Reads in exactly WriteChildren's order and calls the constructor that takes
                // filler 0, so a deserialized node bypasses the null check on Delete. The cast
                // throws if the first item read is not a SqlKeyword.
                return new TSqlDelete((SqlKeyword)ctx.Read(), Option<TSqlTopClause>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlName>.Read(ctx),
				 Option<TSqlWithTableHintLimitedClause>.Read(ctx), Option<SqlOutputClause>.Read(ctx), Option<SqlFromClause>.Read(ctx), Option<SqlWhereClause>.Read(ctx),
				 Option<TSqlOptionClause>.Read(ctx), Option<SqlUsing>.Read(ctx), 0);
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<TSqlDelete>
        {
            /// <summary>
            /// Same id as the node's AstType.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return TSqlConstants.Delete; } }

            // Added: the first commit's builder lacks its constructor; it takes the members of the
            // node it edits (BuildImpl copies that node), the FROM keyword as a flag.
            public Builder(TSqlDelete origin = null) : base(origin)
            {
                // A null origin starts an empty builder for a new node. Otherwise only members
                // present on the origin are loaded, and absent ones stay unset in their Member
                // fields.
                if (origin != null)
                {
                    if (origin.TopClause.HasValue) this.topClause.Value = origin.TopClause.Value;
                    // The FROM keyword is reduced to true when present. When absent, the flag
                    // stays null rather than false, which Copy treats as keeping the origin's
                    // value.
                    if (origin.From.HasValue) this.@from = true;
                    if (origin.TableName.HasValue) this.tableName.Value = origin.TableName.Value;
                    if (origin.WithHint.HasValue) this.withHint.Value = origin.WithHint.Value;
                    if (origin.OutputClause.HasValue) this.outputClause.Value = origin.OutputClause.Value;
                    if (origin.FromClause.HasValue) this.fromClause.Value = origin.FromClause.Value;
                    if (origin.Where.HasValue) this.@where.Value = origin.Where.Value;
                    if (origin.OptionClause.HasValue) this.optionClause.Value = origin.OptionClause.Value;
                    if (origin.Using.HasValue) this.@using.Value = origin.Using.Value;
                }
            }
            /// <summary>
            /// Each Member field holds either a finished value or a child builder; BuildImpl
            /// prefers the child builder's Build result over the stored value.
            /// </summary>
            BaseBuilder.Member<TSqlTopClause> topClause;
            [ExcludeFromCodeCoverage]
            public TSqlTopClause TopClause
            {
                get { return this.topClause.Value; }
                set
                {
                    this.topClause.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetTopClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlTopClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the TOP clause, created through the given factory
                // and bound to this member by ref, so BuildImpl picks up its result later.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlTopClause, TNode, TBuilder>(factory, ref this.topClause);
            }
            [ExcludeFromCodeCoverage]
            public void SetTopClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlTopClause
            {
                this.topClause.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlTopClause> GetTopClauseSlot()
            {
                // Exposes the member through a proxy built from a ref-returning lambda, letting
                // callers read or replace it without a dedicated property.
                return CreateMemberProxy<Builder, TSqlTopClause>(this, member => ref member.topClause);
            }

            /// <summary>
            /// Unlike the other members, FROM is a tri-state flag: null keeps whatever keyword the
            /// origin has, true asks for the keyword, and false removes it.
            /// </summary>
            bool? @from;
            [ExcludeFromCodeCoverage]
            public bool? From
            {
                get { return this.from; }
                set
                {
                    this.from = value;
                    // This plain field has no Member wrapper, so the setter marks the builder
                    // modified itself.
                    this.SetModified();
                }
            }

            BaseBuilder.Member<SqlName> tableName;
            [ExcludeFromCodeCoverage]
            public SqlName TableName
            {
                get { return this.tableName.Value; }
                set
                {
                    this.tableName.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.tableName);
            }
            [ExcludeFromCodeCoverage]
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.tableName.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, member => ref member.tableName);
            }

            BaseBuilder.Member<TSqlWithTableHintLimitedClause> withHint;
            [ExcludeFromCodeCoverage]
            public TSqlWithTableHintLimitedClause WithHint
            {
                get { return this.withHint.Value; }
                set
                {
                    this.withHint.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetWithHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithTableHintLimitedClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWithTableHintLimitedClause, TNode, TBuilder>(factory, ref this.withHint);
            }
            [ExcludeFromCodeCoverage]
            public TSqlWithTableHintLimitedClause.Builder GetWithHintBuilder()
            {
                // Convenience overload that uses the clause's own factory and so returns its
                // concrete Builder type; the OUTPUT, FROM clause, OPTION and USING members have
                // the same shortcut, but TOP and the table name do not.
                return this.GetWithHintBuilder(TSqlWithTableHintLimitedClause.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetWithHintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithTableHintLimitedClause
            {
                this.withHint.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlWithTableHintLimitedClause> GetWithHintSlot()
            {
                return CreateMemberProxy<Builder, TSqlWithTableHintLimitedClause>(this, member => ref member.withHint);
            }

            BaseBuilder.Member<SqlOutputClause> outputClause;
            [ExcludeFromCodeCoverage]
            public SqlOutputClause OutputClause
            {
                get { return this.outputClause.Value; }
                set
                {
                    this.outputClause.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetOutputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOutputClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOutputClause, TNode, TBuilder>(factory, ref this.outputClause);
            }
            [ExcludeFromCodeCoverage]
            public SqlOutputClause.Builder GetOutputClauseBuilder()
            {
                return this.GetOutputClauseBuilder(SqlOutputClause.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetOutputClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOutputClause
            {
                this.outputClause.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlOutputClause> GetOutputClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlOutputClause>(this, member => ref member.outputClause);
            }

            BaseBuilder.Member<SqlFromClause> fromClause;
            [ExcludeFromCodeCoverage]
            public SqlFromClause FromClause
            {
                get { return this.fromClause.Value; }
                set
                {
                    this.fromClause.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlFromClause, TNode, TBuilder>(factory, ref this.fromClause);
            }
            [ExcludeFromCodeCoverage]
            public SqlFromClause.Builder GetFromClauseBuilder()
            {
                return this.GetFromClauseBuilder(SqlFromClause.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
            {
                this.fromClause.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlFromClause> GetFromClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlFromClause>(this, member => ref member.fromClause);
            }

            BaseBuilder.Member<SqlWhereClause> @where;
            [ExcludeFromCodeCoverage]
            public SqlWhereClause Where
            {
                get { return this.@where.Value; }
                set
                {
                    this.@where.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlWhereClause, TNode, TBuilder>(factory, ref this.@where);
            }
            [ExcludeFromCodeCoverage]
            public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
            {
                this.@where.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlWhereClause> GetWhereSlot()
            {
                return CreateMemberProxy<Builder, SqlWhereClause>(this, member => ref member.@where);
            }

            BaseBuilder.Member<TSqlOptionClause> optionClause;
            [ExcludeFromCodeCoverage]
            public TSqlOptionClause OptionClause
            {
                get { return this.optionClause.Value; }
                set
                {
                    this.optionClause.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetOptionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlOptionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlOptionClause, TNode, TBuilder>(factory, ref this.optionClause);
            }
            [ExcludeFromCodeCoverage]
            public TSqlOptionClause.Builder GetOptionClauseBuilder()
            {
                return this.GetOptionClauseBuilder(TSqlOptionClause.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetOptionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOptionClause
            {
                this.optionClause.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlOptionClause> GetOptionClauseSlot()
            {
                return CreateMemberProxy<Builder, TSqlOptionClause>(this, member => ref member.optionClause);
            }

            BaseBuilder.Member<SqlUsing> @using;
            [ExcludeFromCodeCoverage]
            public SqlUsing Using
            {
                get { return this.@using.Value; }
                set
                {
                    this.@using.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref this.@using);
            }
            [ExcludeFromCodeCoverage]
            public SqlUsing.Builder GetUsingBuilder()
            {
                return this.GetUsingBuilder(SqlUsing.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                this.@using.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlUsing> GetUsingSlot()
            {
                return CreateMemberProxy<Builder, SqlUsing>(this, member => ref member.@using);
            }


            [ExcludeFromCodeCoverage]
            protected override TSqlDelete BuildImpl()
            {
                // With an origin, the node is produced by Copy, passing every member wrapped by
                // Option.New along with the FROM flag and the tracker token. Without an origin, a
                // fresh node comes from the emitter below.
                if (this.Origin != null)
                    return this.Origin.Copy(Option.New(this.topClause.Builder?.Build() ?? this.topClause.Value), this.from, Option.New(this.tableName.Builder?.Build() ?? this.tableName.Value), Option.New(this.withHint.Builder?.Build() ?? this.withHint.Value), Option.New(this.outputClause.Builder?.Build() ?? this.outputClause.Value), Option.New(this.fromClause.Builder?.Build() ?? this.fromClause.Value), Option.New(this.@where.Builder?.Build() ?? this.@where.Value), Option.New(this.optionClause.Builder?.Build() ?? this.optionClause.Value), Option.New(this.@using.Builder?.Build() ?? this.@using.Value), this.CopyTrackerToken);
                try {
                    // The DELETE keyword is not among these arguments, and the builder's Comments
                    // are passed along. An ArgumentNullException from the emitter is converted
                    // into the builder's missing-member exception.
                    return TSqlEmit.Instance.Delete(this.topClause.Builder?.Build() ?? this.topClause.Value, this.from, this.tableName.Builder?.Build() ?? this.tableName.Value, this.withHint.Builder?.Build() ?? this.withHint.Value, this.outputClause.Builder?.Build() ?? this.outputClause.Value, this.fromClause.Builder?.Build() ?? this.fromClause.Value, this.@where.Builder?.Build() ?? this.@where.Value, this.optionClause.Builder?.Build() ?? this.optionClause.Value, this.@using.Builder?.Build() ?? this.@using.Value, this.Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Base-class copy entry point. It forwards only WHERE and USING and leaves every T-SQL
        /// argument null, so Copy keeps those members as they are; the derived node is returned
        /// under the base SqlDelete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlDelete CopyDelete(Option<SqlWhereClause>? where, Option<SqlUsing>? @using, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(where: where, @using: @using, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlDelete Copy(Option<TSqlTopClause>? topClause = null, bool? from = null, Option<SqlName>? tableName = null, Option<TSqlWithTableHintLimitedClause>? withHint = null, Option<SqlOutputClause>? outputClause = null, Option<SqlFromClause>? fromClause = null, Option<SqlWhereClause>? where = null, Option<TSqlOptionClause>? optionClause = null, Option<SqlUsing>? @using = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument keeps the current member. The from flag maps true to the FROM
            // keyword, false to an empty option and null to the current From; for example,
            // Copy(from: false) yields the same statement without the FROM keyword. The DELETE
            // keyword is reused from this node.
            var result = TSqlEmit.Instance.CreateDelete(this.Delete, topClause ?? this.TopClause, from.HasValue ? (from.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.From : Option.Empty) : this.From, tableName ?? this.TableName, withHint ?? this.WithHint, outputClause ?? this.OutputClause, fromClause ?? this.FromClause, where ?? this.Where, optionClause ?? this.OptionClause, @using ?? this.Using);
            // Records the new node against the supplied tracker token source before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rewrites every member, including the DELETE keyword, through the replacer context in
            // slot order, then builds a new node from the results; unlike Copy, no tracking call
            // is made.
            return TSqlEmit.Instance.CreateDelete(ctx.Apply(this.Delete), ctx.Apply(this.TopClause), ctx.Apply(this.From), ctx.Apply(this.TableName), ctx.Apply(this.WithHint), ctx.Apply(this.OutputClause), ctx.Apply(this.FromClause), ctx.Apply(this.Where), ctx.Apply(this.OptionClause), ctx.Apply(this.Using));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        /// <summary>
        /// Serialization key returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723842480362;
        static TSqlDelete()
        {
            // Runs once before the type is first used, reading TSqlLanguageServices.InitToken so
            // that type's static initialization happens first; each instance constructor then
            // references InitToken again.
            InitToken = TSqlLanguageServices.InitToken;
        }
    }
}
