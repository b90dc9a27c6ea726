namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// A PostgreSQL EXCLUDE constraint definition.
    /// </summary>
    /// <remarks>
    /// The ExcludeConstraintDefinition has the following syntax:
    /// <code>
    /// EXCLUDE [ USING index_method ] ( exclude_element WITH operator [, ... ] ) index_parameters [ WHERE ( predicate ) ],
    ///</code>
    /// </remarks>
    public class PgExcludeConstraintDefinition : SqlTableConstraint
    {
        /// <summary>
        /// The Exclude keyword, both parentheses and the body are required and validated as
        /// non-null on the internal constructors. The three Option members may be empty.
        /// </summary>
        public readonly SqlKeyword Exclude;
        public readonly Option<PgUsingIndexMethod> UsingIndexMethod;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<PgExcludeBody, SqlComma> ExcludeBody;
        public readonly SqlPunctuator Rpar;
        public readonly Option<PgIndexParameters> IndexParameters;
        public readonly Option<SqlWhereClause> WherePredicate;

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        /// <exception cref="ArgumentNullException">ExcludeConstraintDefinition must not contain null members.</exception> 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgExcludeConstraintDefinition(SqlKeyword exclude, Option<PgUsingIndexMethod> usingIndexMethod, SqlPunctuator lpar, Sequence<PgExcludeBody, SqlComma> excludeBody, SqlPunctuator rpar, Option<PgIndexParameters> indexParameters, Option<SqlWhereClause> wherePredicate) : this(MemberValidation(exclude, lpar, excludeBody, rpar) ? exclude : null, usingIndexMethod, lpar, excludeBody, rpar, indexParameters, wherePredicate, 0) { }
        /// <summary>
        /// Returns true or throws, never false. It is called inside the constructor initializer's
        /// conditional so the check runs before the base constructor. The ": null" branch of that
        /// conditional is therefore never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword exclude, SqlPunctuator lpar, Sequence<PgExcludeBody, SqlComma> excludeBody, SqlPunctuator rpar)
        {
            // Only the four required members are checked, in field order, and only the first null
            // one is reported by name. With both Lpar and Rpar null, for example, the exception
            // names "Lpar". The optional members are not checked here.
            string memberName = exclude is null ? "Exclude" : lpar is null ? "Lpar" : excludeBody is null ? "ExcludeBody" : rpar is null ? "Rpar" : null;

            // A null name means all four required members were present.
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "PgExcludeConstraintDefinition must not contain null members.");
            return true;
        }

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeConstraintDefinition(SqlKeyword exclude, Option<PgUsingIndexMethod> usingIndexMethod, SqlPunctuator lpar, Sequence<PgExcludeBody, SqlComma> excludeBody, SqlPunctuator rpar, Option<PgIndexParameters> indexParameters, Option<SqlWhereClause> wherePredicate, int __filler) : base(0) { _ = InitToken; this.Exclude = exclude; this.UsingIndexMethod = usingIndexMethod; this.Lpar = lpar; this.ExcludeBody = excludeBody; this.Rpar = rpar; this.IndexParameters = indexParameters; this.WherePredicate = wherePredicate; }

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        /// <exception cref="ArgumentNullException">ExcludeConstraintDefinition must not contain null members.</exception> 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgExcludeConstraintDefinition(SqlKeyword exclude, Option<PgUsingIndexMethod> usingIndexMethod, SqlPunctuator lpar, Sequence<PgExcludeBody, SqlComma> excludeBody, SqlPunctuator rpar, Option<PgIndexParameters> indexParameters, Option<SqlWhereClause> wherePredicate, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exclude, lpar, excludeBody, rpar) ? exclude : null, usingIndexMethod, lpar, excludeBody, rpar, indexParameters, wherePredicate) { }

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword exclude, Option<PgUsingIndexMethod> usingIndexMethod, SqlPunctuator lpar, Sequence<PgExcludeBody, SqlComma> excludeBody, SqlPunctuator rpar, Option<PgIndexParameters> indexParameters, Option<SqlWhereClause> wherePredicate) : base(ref locationInfo, false) { _ = InitToken; this.Exclude = exclude; this.UsingIndexMethod = usingIndexMethod; this.Lpar = lpar; this.ExcludeBody = excludeBody; this.Rpar = rpar; this.IndexParameters = indexParameters; this.WherePredicate = wherePredicate; }

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgExcludeConstraintDefinition(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgExcludeConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true) { _ = InitToken; }

        /// <summary>
        /// ExcludeConstraintDefinition constructor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeConstraintDefinition(PlainAtom node) : base(node) { _ = InitToken; }

        /// <summary>
        /// ExcludeConstraintDefinition node name
        /// </summary>
        public const string NodeName = "ExcludeConstraintDefinition";

        /// <summary>
        /// AST Type
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get; } = PgConstants.ExcludeConstraintDefinition;

        /// <summary>
        /// Get AST node slot
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The cases follow field declaration order, and SlotCount must stay equal to the
            // number of cases, which is 7. Optional and sequence slots fill themselves, so an
            // absent option still occupies its index.
            switch (index)
            {
                case 0: return slot.Fill(Exclude);
                case 1: return UsingIndexMethod.Fill(ref slot);
                case 2: return slot.Fill(Lpar);
                case 3: return ExcludeBody.Fill(ref slot);
                case 4: return slot.Fill(Rpar);
                case 5: return IndexParameters.Fill(ref slot);
                case 6: return WherePredicate.Fill(ref slot);
                // Any index outside 0 to 6 throws, so callers must stay below SlotCount.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Number of slots
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get; } = 7;

        /// <summary>
        /// Get AST node factory
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
           public static Factory<PgExcludeConstraintDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Produces error nodes for unparsable input and builders for existing nodes. Normal nodes
        /// are created through PgEmit instead.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgExcludeConstraintDefinition, Builder>
        {
            /// <summary>
            /// This constructor marks the node as an error at the given location, and no child
            /// fields are assigned.
            /// </summary>
            protected override PgExcludeConstraintDefinition CreateErrorNode(ref LocationInfo location) { return new PgExcludeConstraintDefinition(ref location); }
            /// <summary>
            /// The raw text is kept as plain atoms, and no child fields are assigned.
            /// </summary>
            protected override PgExcludeConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text) { return new PgExcludeConstraintDefinition(text); }
            public override Builder CreateBuilder(PgExcludeConstraintDefinition node) { return new Builder(node); }
        }

        /// <summary>
        /// Copy the PgExcludeConstraintDefinition node
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public PgExcludeConstraintDefinition Copy(Option<PgUsingIndexMethod>? usingIndexMethod = null, Sequence<PgExcludeBody, SqlComma> excludeBody = null, Option<PgIndexParameters>? indexParameters = null, Option<SqlWhereClause>? wherePredicate = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Exclude, Lpar and Rpar are always taken from this node, so a copy keeps the original
            // tokens. A null argument means "keep the current value". To drop an optional part,
            // pass an empty Option rather than null. ExcludeBody cannot be cleared through this
            // method, because null falls back to the existing sequence.
            var copy = PgEmit.Instance.CreateExcludeConstraintDefinition(Exclude, usingIndexMethod.HasValue ? usingIndexMethod.Value : UsingIndexMethod, Lpar, excludeBody ?? ExcludeBody, Rpar, indexParameters.HasValue ? indexParameters.Value : IndexParameters, wherePredicate.HasValue ? wherePredicate.Value : WherePredicate);
            // Links the copy to this node through the tracker source, so later passes can relate
            // the two.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Do a replacement with the context handling children copy
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, including the required
            // tokens. A replacement that yields null for one of them is rejected by the emitter
            // rather than here.
            return PgEmit.Instance.CreateExcludeConstraintDefinition(ctx.Apply(Exclude), ctx.Apply(UsingIndexMethod), ctx.Apply(Lpar), ctx.Apply(ExcludeBody), ctx.Apply(Rpar), ctx.Apply(IndexParameters), ctx.Apply(WherePredicate));
        }

        /// <summary>
        /// Gets the language services related to this token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public override LanguageServices Services => PgLanguageServices.Instance;
        /// <summary>
        /// ExcludeConstraintDefinition builder
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgExcludeConstraintDefinition>
        {
            /// <summary>
            /// Builder constructor
            /// </summary>
            public Builder(PgExcludeConstraintDefinition origin = null) : base(origin)
            {
                // Only the optional parts and the body are copied from the origin. The keyword and
                // parentheses are not builder members and are recovered from Origin in BuildImpl
                // through Copy.
                if(origin is not null)
                    {
                    if (origin.UsingIndexMethod.HasValue)
                        this.usingIndexMethod.Value = origin.UsingIndexMethod.Value;
                    
                    this.excludeBody = origin.ExcludeBody;
                    
                    if (origin.IndexParameters.HasValue)
                        this.indexParameters.Value = origin.IndexParameters.Value;
                    
                    if (origin.WherePredicate.HasValue)
                        this.wherePredicate.Value = origin.WherePredicate.Value;
                    
                }
            }

            /// <summary>
            /// Gets the AST type of the Builder
            /// </summary>
            public override int TypeId { get; } = PgConstants.ExcludeConstraintDefinition;

            // UsingIndexMethod

            /// <summary>
            /// Gets or sets the UsingIndexMethod child.
            /// </summary>
            public PgUsingIndexMethod UsingIndexMethod { get => usingIndexMethod.Value; set => usingIndexMethod.SetValue(value, this); }
            /// <summary>
            /// This holds either a plain value or a child builder for the slot. BuildImpl prefers
            /// the builder's output when one is set.
            /// </summary>
            private BaseBuilder.Member<PgUsingIndexMethod> usingIndexMethod;

            /// <summary>
            /// Gets the child builder for the UsingIndexMethod slot.
            /// </summary>
            /// <returns>An instance of TBuilder if one exist, otherwise creates a new one.</returns>
            /// <remarks>
            /// This method will create a child builder for the specified builder factory if doesn't existed,
            /// when the children where set, and mark it as children of the builder.
            /// If the specified builder already exists, then it will return such existing builder.
            /// </remarks>
            public TBuilder GetUsingIndexMethodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgUsingIndexMethod
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
               => GetBuilder<PgUsingIndexMethod, TNode, TBuilder>(factory, ref usingIndexMethod);

            /// <summary>
            /// Sets the specified builder as the builder for the UsingIndexMethod child.
            /// </summary>
            public void SetUsingIndexMethodBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgUsingIndexMethod
               => usingIndexMethod.SetBuilder(builder, this);

            /// <summary>
            /// Gets <see cref="MemberProxy"/> instance for the UsingIndexMethod slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PgUsingIndexMethod> GetUsingIndexMethodSlot() => CreateMemberProxy<PgExcludeConstraintDefinition.Builder, PgUsingIndexMethod>(this, new MemberAccessor<PgUsingIndexMethod, PgExcludeConstraintDefinition.Builder>(static builder => ref builder.usingIndexMethod));
            // ExcludeBody

            /// <summary>
            /// Gets the child builder for the ExcludeBody sequence.
            /// </summary>
            /// <returns>An instance of SequenceBuilder<PgExcludeBody, SqlComma> containing all the items.</returns>
            /// <remarks>
            /// This method will create a child builder for the sequence if doesn't existed, when the children where set,
            /// and mark it as children of the builder. If the specified builder already exists, then it will be returned.
            /// </remarks>
            public SequenceBuilder<PgExcludeBody, SqlComma> ExcludeBodyBuilder{ get => excludeBodyBuilder ?? (excludeBodyBuilder = CreateSequenceBuilder(excludeBody)); }
            /// <summary>
            /// This is created lazily from excludeBody on first access to ExcludeBodyBuilder. It is
            /// discarded whenever ExcludeBody is assigned, so an older builder cannot override the
            /// newly assigned sequence in BuildImpl.
            /// </summary>
            private SequenceBuilder<PgExcludeBody, SqlComma> excludeBodyBuilder;

            /// <summary>
            /// Gets or sets the ExcludeBody sequence.
            /// </summary>
            public Sequence<PgExcludeBody, SqlComma> ExcludeBody { get => excludeBody; set { excludeBody = value; SetModified(); excludeBodyBuilder = null; } }
            /// <summary>
            /// This is null until it is set or copied from an origin. If it is still null at build
            /// time and no sequence builder exists, the build fails as a missing member.
            /// </summary>
            private Sequence<PgExcludeBody, SqlComma> excludeBody;

    
            // IndexParameters

            /// <summary>
            /// Gets or sets the IndexParameters child.
            /// </summary>
            public PgIndexParameters IndexParameters { get => indexParameters.Value; set => indexParameters.SetValue(value, this); }
            /// <summary>
            /// As with usingIndexMethod, a builder set here takes priority over the plain value at
            /// build time.
            /// </summary>
            private BaseBuilder.Member<PgIndexParameters> indexParameters;

            /// <summary>
            /// Gets the child builder for the IndexParameters slot.
            /// </summary>
            /// <returns>An instance of TBuilder if one exist, otherwise creates a new one.</returns>
            /// <remarks>
            /// This method will create a child builder for the specified builder factory if doesn't existed,
            /// when the children where set, and mark it as children of the builder.
            /// If the specified builder already exists, then it will return such existing builder.
            /// </remarks>
            public TBuilder GetIndexParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgIndexParameters
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
               => GetBuilder<PgIndexParameters, TNode, TBuilder>(factory, ref indexParameters);

            /// <summary>
            /// Sets the specified builder as the builder for the IndexParameters child.
            /// </summary>
            public void SetIndexParametersBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgIndexParameters
               => indexParameters.SetBuilder(builder, this);

            /// <summary>
            /// Gets <see cref="MemberProxy"/> instance for the IndexParameters slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PgIndexParameters> GetIndexParametersSlot() => CreateMemberProxy<PgExcludeConstraintDefinition.Builder, PgIndexParameters>(this, new MemberAccessor<PgIndexParameters, PgExcludeConstraintDefinition.Builder>(static builder => ref builder.indexParameters));
            // WherePredicate

            /// <summary>
            /// Gets or sets the WherePredicate child.
            /// </summary>
            public SqlWhereClause WherePredicate { get => wherePredicate.Value; set => wherePredicate.SetValue(value, this); }
            /// <summary>
            /// As with usingIndexMethod, a builder set here takes priority over the plain value at
            /// build time.
            /// </summary>
            private BaseBuilder.Member<SqlWhereClause> wherePredicate;

            /// <summary>
            /// Gets the child builder for the WherePredicate slot.
            /// </summary>
            /// <returns>An instance of TBuilder if one exist, otherwise creates a new one.</returns>
            /// <remarks>
            /// This method will create a child builder for the specified builder factory if doesn't existed,
            /// when the children where set, and mark it as children of the builder.
            /// If the specified builder already exists, then it will return such existing builder.
            /// </remarks>
            public TBuilder GetWherePredicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWhereClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
               => GetBuilder<SqlWhereClause, TNode, TBuilder>(factory, ref wherePredicate);

            /// <summary>
            /// Sets the specified builder as the builder for the WherePredicate child.
            /// </summary>
            public void SetWherePredicateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWhereClause
               => wherePredicate.SetBuilder(builder, this);

            /// <summary>
            /// Gets <see cref="MemberProxy"/> instance for the WherePredicate slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlWhereClause> GetWherePredicateSlot() => CreateMemberProxy<PgExcludeConstraintDefinition.Builder, SqlWhereClause>(this, new MemberAccessor<SqlWhereClause, PgExcludeConstraintDefinition.Builder>(static builder => ref builder.wherePredicate));
            /// <summary>
            /// Creates a new ExcludeConstraintDefinition based on the values set on the builder.
            /// </summary>
            /// <exception cref="MissingValueException">One of the members values was not set.</exception>
            protected override PgExcludeConstraintDefinition BuildImpl()
            {
                // With an origin, a child builder's result takes priority over the plain value for
                // each member. The body's sequence builder takes priority over the stored
                // sequence. The original tokens survive because Copy reuses them, and the copy
                // tracker token is passed along.
                if(Origin is not null)
                    return Origin.Copy(Option.New<PgUsingIndexMethod>(((IBuilder<PgUsingIndexMethod>)usingIndexMethod.Builder)?.Build() ?? usingIndexMethod.Value), (excludeBodyBuilder)?.Build() ?? excludeBody, Option.New<PgIndexParameters>(((IBuilder<PgIndexParameters>)indexParameters.Builder)?.Build() ?? indexParameters.Value), Option.New<SqlWhereClause>(((IBuilder<SqlWhereClause>)wherePredicate.Builder)?.Build() ?? wherePredicate.Value), CopyTrackerToken);

                // Without an origin, the emitter supplies the keyword and parentheses, and the
                // builder's comments are attached. An ArgumentNullException from the emitter, for
                // example when ExcludeBody was never set, is turned into the builder's
                // missing-member exception.
                try { return PgEmit.Instance.ExcludeConstraintDefinition(((IBuilder<PgUsingIndexMethod>)usingIndexMethod.Builder)?.Build() ?? usingIndexMethod.Value, excludeBodyBuilder?.Build() ?? excludeBody, ((IBuilder<PgIndexParameters>)indexParameters.Builder)?.Build() ?? indexParameters.Value, ((IBuilder<SqlWhereClause>)wherePredicate.Builder)?.Build() ?? wherePredicate.Value, Comments); }
                catch(ArgumentNullException ex){ throw GetMissingMemberException(ex); }
                    }
        }
        // Serialization

        /// <summary>
        /// Serializer
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgExcludeConstraintDefinition>
        {
            /// <summary>
            /// Key
            /// </summary>
            public override long Key { get; } = uniqueKey;

            /// <summary>
            /// Writes the children of an object instance using the given SerializerContext.
            /// </summary>
            protected override void WriteChildren(PgExcludeConstraintDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order matches the slot order in GetSlot, and CreateObject reads it
                // back positionally. Reordering, adding or removing a child here without the same
                // change there misaligns every later read.
                ctx.Write(node.Exclude);
                node.UsingIndexMethod.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.ExcludeBody.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.IndexParameters.Serialize(ctx);
                node.WherePredicate.Serialize(ctx);
            }

            /// <summary>
            /// Creates an instance of the object using de given SerializerContext.
            /// </summary>
            protected override PgExcludeConstraintDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are read in exactly the order WriteChildren writes them, so the two
                // methods must change together. The trailing default selects the protected
                // constructor with the int filler, which assigns the fields without running
                // MemberValidation.
                return new PgExcludeConstraintDefinition((SqlKeyword)ctx.Read(), Option<PgUsingIndexMethod>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<PgExcludeBody, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<PgIndexParameters>.Read(ctx), Option<SqlWhereClause>.Read(ctx), default);
            }
        }

        /// <summary>
        /// Language Service Instance
        /// </summary>
        static readonly Nil InitToken = PgLanguageServices.InitToken;
        /// <summary>
        /// AST Factory
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Unique key
        /// </summary>
        const long uniqueKey = 639276723731794825L;
    }
}
