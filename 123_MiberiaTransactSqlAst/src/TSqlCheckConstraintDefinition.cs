/*
 * Represents a T-SQL CHECK constraint as a syntax-tree node. It extends the ANSI SQL check
 * constraint with two optional parts: a NOT FOR REPLICATION option after the CHECK keyword, and an
 * enable/no-validate clause after the closing parenthesis. The internal constructors reject
 * missing tokens and then hand off to protected constructors, which only assign. The six children
 * are exposed in source order through the slot API, written and read in that same order by the
 * nested Serializer, and rebuilt by Copy and Replace through TSqlEmit. The nested Builder gathers
 * values or child builders for the optional members and produces a node either by copying its
 * origin or by emitting a new one.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Node = Zenletia.Common.AST.IAst;

    /// <summary>
    /// Children in source order are the CHECK keyword, the replication option, the left
    /// parenthesis, the search condition, the right parenthesis and the enable/no-validate clause.
    /// The four members other than the two fields declared here are passed to the base class
    /// constructor.
    /// </summary>
    public class TSqlCheckConstraintDefinition : SqlCheckConstraintDefinition,
                                                 ITSqlAst
    {
        /// <summary>
        /// The After attribute places this member right after Check, which matches slot index 1 and
        /// the serializer's second write.
        /// </summary>
        [After(nameof(Check))]
        public readonly Option<TSqlNotForReplicationOption> NotforReplication;

        /// <summary>
        /// Placed after Rpar, this is the last child: slot index 5 and the final value written by
        /// the serializer.
        /// </summary>
        [After(nameof(Rpar))]
        public readonly Option<TSqlCheckEnableNoValidate> EnableNoValidate;

        public const string NodeName = "CheckConstraintDefinition";
        /// <summary>
        /// Holds the language services' init token, so reading it ties construction of this node
        /// type to the static initialization of TSqlLanguageServices.
        /// </summary>
        private static readonly Nil InitToken;

        static TSqlCheckConstraintDefinition()
        {
            // Reading TSqlLanguageServices.InitToken here makes that type run its static
            // initialization before any node of this type is built.
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null token throws before any
        /// base constructor runs. The conditional always yields check, because MemberValidation
        /// either returns true or throws. The trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCheckConstraintDefinition(SqlKeyword check,
                                        Option<TSqlNotForReplicationOption> notforReplication,
                                        SqlPunctuator lpar,
                                        Option<SqlSearchCondition> searchCondition,
                                        SqlPunctuator rpar,
                                        Option<TSqlCheckEnableNoValidate> enableNoValidate)
            : this(MemberValidation(check, lpar, rpar) ? check : null,
                   notforReplication,
                   lpar,
                   searchCondition,
                   rpar,
                   enableNoValidate,
                   0)
        { }

        /// <summary>
        /// Checks the required tokens in the order Check, Lpar, Rpar and reports the first null
        /// one. For example, if check and rpar are both null, the exception's parameter name is
        /// "Check". The Option-wrapped members are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword check,
                                             SqlPunctuator lpar,
                                             SqlPunctuator rpar)
        {
            string name = check == null ? "Check"
                        : lpar == null ? "Lpar"
                        : rpar == null ? "Rpar"
                        : default;
            // name stays null only when all three required tokens are present.
            if (name != null)
            {
                throw new System.ArgumentNullException(name, $"{nameof(TSqlCheckConstraintDefinition)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter does nothing except make this signature different from the internal
        /// six-argument constructor. This overload does no null checks, which is why the serializer
        /// calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckConstraintDefinition(SqlKeyword check,
                                                Option<TSqlNotForReplicationOption> notforReplication,
                                                SqlPunctuator lpar,
                                                Option<SqlSearchCondition> searchCondition,
                                                SqlPunctuator rpar,
                                                Option<TSqlCheckEnableNoValidate> enableNoValidate,
                                                int __filler)
        : base(check,
               lpar,
               searchCondition,
               rpar,
               0)
        {
            _ = InitToken;
            NotforReplication = notforReplication;
            EnableNoValidate = enableNoValidate;
        }

        /// <summary>
        /// This is the location-carrying counterpart of the validating constructor. After
        /// validation it forwards to the protected overload that takes locationInfo as its first
        /// parameter, and that different parameter order is what tells the two overloads apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCheckConstraintDefinition(SqlKeyword check,
                                        Option<TSqlNotForReplicationOption> notforReplication,
                                        SqlPunctuator lpar,
                                        Option<SqlSearchCondition> searchCondition,
                                        SqlPunctuator rpar,
                                        Option<TSqlCheckEnableNoValidate> enableNoValidate,
                                        ref LocationInfo locationInfo)
            : this(ref locationInfo,
                   MemberValidation(check, lpar, rpar) ? check : null,
                   notforReplication,
                   lpar,
                   searchCondition,
                   rpar,
                   enableNoValidate)
        { }

        /// <summary>
        /// Assigns without validation, the same way as the filler overload, but passes location
        /// information to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckConstraintDefinition(ref LocationInfo locationInfo,
                                                SqlKeyword check,
                                                Option<TSqlNotForReplicationOption> notforReplication,
                                                SqlPunctuator lpar,
                                                Option<SqlSearchCondition> searchCondition,
                                                SqlPunctuator rpar,
                                                Option<TSqlCheckEnableNoValidate> enableNoValidate)
        : base(ref locationInfo,
               check,
               lpar,
               searchCondition,
               rpar)
        {
            _ = InitToken;
            NotforReplication = notforReplication;
            EnableNoValidate = enableNoValidate;
        }

        /// <summary>
        /// The base decides how to treat isError; the replication and enable/no-validate fields are
        /// left at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckConstraintDefinition(ref LocationInfo locationInfo,
                                                bool isError)
        : base(ref locationInfo,
               isError)
        {
            _ = InitToken;
        }

        /// <summary>
        ///   Error case constructor
        ///   Called from:
        ///   <see cref="TSqlCheckConstraintDefinition.NodeFactory.CreateErrorNode(Sequence{PlainAtom})"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCheckConstraintDefinition(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        ///   Error case constructor
        ///   Called from:
        ///   <see cref="TSqlCheckConstraintDefinition.NodeFactory.CreateErrorNode(ref LocationInfo)"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCheckConstraintDefinition(ref LocationInfo locationInfo)
        : base(ref locationInfo,
               true)
        {
            // This error form always passes true as isError to the base and, like the other error
            // constructors, leaves both T-SQL option fields at their defaults.
            _ = InitToken;
        }

        /// <summary>
        /// Builds the node from a single PlainAtom through the base; both T-SQL option fields stay
        /// at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckConstraintDefinition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #region Zenletia Visitor Pattern

        /// <summary>
        /// Builder.TypeId returns the same TSqlConstants value, so a builder and the nodes it
        /// produces report the same type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CheckConstraintDefinition;

        #endregion
        #region Miberia.TSql 4.0 API

        /// <summary>
        /// Maps index 0 through 5 to the children in source order. Required tokens are filled
        /// directly; optional members fill through their Option, which handles the empty case
        /// itself. This ordering must match SlotCount, WriteChildren and the parameter order used
        /// by Copy and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index,
                                       ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Check);
                case 1: return NotforReplication.Fill(ref slot);
                case 2: return slot.Fill(Lpar);
                case 3: return SearchCondition.Fill(ref slot);
                case 4: return slot.Fill(Rpar);
                case 5: return EnableNoValidate.Fill(ref slot);
                // Any index outside 0 to 5, including a negative one, ends up here.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. Adding a member means changing both, and also
        /// the serializer, Copy and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        #endregion
        #region TSql 4.0 Factory

        /// <summary>
        /// Gives the generic Factory its type-specific pieces: the two error-node shapes and a
        /// builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<TSqlCheckConstraintDefinition, TSqlCheckConstraintDefinition.Builder>
        {
            protected override TSqlCheckConstraintDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCheckConstraintDefinition(ref location);
            }

            protected override TSqlCheckConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCheckConstraintDefinition(text);
            }

            /// <summary>
            /// A builder created from a node starts with that node as its origin, so BuildImpl
            /// produces a copy instead of a fresh emit.
            /// </summary>
            public override Builder CreateBuilder(TSqlCheckConstraintDefinition node)
            {
                return new TSqlCheckConstraintDefinition.Builder(node);
            }
        }

        /// <summary>
        /// Created the first time Factory is read and reused after that.
        /// </summary>
        private static NodeFactory factory;

        // Metodo factory para acceder al NodeFactory
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlCheckConstraintDefinition, TSqlCheckConstraintDefinition.Builder> Factory
        {
            get
            {
                // The null-coalescing assignment creates the NodeFactory only when none is cached
                // yet.
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion
        #region TSql 4.0 Serializer

        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a
        /// composition container can discover it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCheckConstraintDefinition>
        {
            /// <summary>
            /// The key identifies this node type in serialized data and comes from the uniqueKey
            /// constant.
            /// </summary>
            public override long Key => TSqlCheckConstraintDefinition.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject exactly. Tokens go through
            /// ctx.Write, while each Option serializes itself, including its empty state.
            /// </summary>
            protected override void WriteChildren(TSqlCheckConstraintDefinition node,
                                                  SerializerContext ctx)
            {
                ctx.Write(node.Check);
                node.NotforReplication.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.SearchCondition.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.EnableNoValidate.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in write order and calls the protected filler constructor, so no null
            /// validation happens during deserialization. Data in a different order makes the casts
            /// fail with InvalidCastException.
            /// </summary>
            protected override TSqlCheckConstraintDefinition CreateObject(SerializerContext ctx)
            {
                return new TSqlCheckConstraintDefinition((SqlKeyword)ctx.Read(),
                                                          Option<TSqlNotForReplicationOption>.Read(ctx),
                                                          (SqlPunctuator)ctx.Read(),
                                                          Option<SqlSearchCondition>.Read(ctx),
                                                          (SqlPunctuator)ctx.Read(),
                                                          Option<TSqlCheckEnableNoValidate>.Read(ctx),
                                                          0);
            }
        }
        #endregion

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842449877;

        #region TSql 4.0 Builder

        /// <summary>
        /// The builder holds only the three optional members and no tokens. BuildImpl either keeps
        /// the origin's CHECK and parenthesis tokens through Copy, or passes just these members to
        /// TSqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlCheckConstraintDefinition>
        {
            #region Private Fields

            /// <summary>
            /// Each Member holds either a direct value or a child builder; BuildImpl prefers the
            /// child builder's result when one is set.
            /// </summary>
            private Member<TSqlNotForReplicationOption> notforReplication;
            private Member<SqlSearchCondition> searchCondition;
            private Member<TSqlCheckEnableNoValidate> enableNoValidate;

            #endregion

            /// <summary>
            /// With a null origin the builder starts empty. Otherwise only the optional members the
            /// origin actually has are copied in, and absent ones stay unset.
            /// </summary>
            public Builder(TSqlCheckConstraintDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NotforReplication.HasValue)
                    {
                        this.notforReplication.Value = origin.NotforReplication.Value;
                    }
                    if (origin.SearchCondition.HasValue)
                    {
                        this.searchCondition.Value = origin.SearchCondition.Value;
                    }
                    if (origin.EnableNoValidate.HasValue)
                    {
                        this.enableNoValidate.Value = origin.EnableNoValidate.Value;
                    }
                }
            }

            #region IBuilder Members

            public override int TypeId => TSqlConstants.CheckConstraintDefinition;

            #endregion
            #region TSql Builder Members

            #region Member notforReplication

            /// <summary>
            /// The setter passes this builder as the owner through SetValue.
            /// </summary>
            public TSqlNotForReplicationOption NotforReplication
            {
                get
                {
                    return this.notforReplication.Value;
                }
                set
                {
                    this.notforReplication.SetValue(value, this);
                }
            }

            /// <summary>
            /// Passes the field by reference so GetBuilder can store a child builder in it, which
            /// BuildImpl will later build.
            /// </summary>
            public TBuilder GetNotforReplicationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlNotForReplicationOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.notforReplication);
            }

            public void SetNotforReplicationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlNotForReplicationOption
            {
                // Attaching a builder here makes BuildImpl use its Build result instead of the
                // stored value.
                this.notforReplication.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning accessor lets the proxy reach the builder's own field rather than
            /// a copy of the struct-typed member.
            /// </summary>
            public MemberProxy<TSqlNotForReplicationOption> GetNotforReplicationSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<TSqlNotForReplicationOption, TSqlCheckConstraintDefinition.Builder>(builder => ref builder.notforReplication));
            }

            #endregion

            #region Member searchCondition

            /// <summary>
            /// Behaves like the NotforReplication property; the value set here becomes the
            /// condition between the parentheses.
            /// </summary>
            public SqlSearchCondition SearchCondition
            {
                get
                {
                    return this.searchCondition.Value;
                }
                set
                {
                    this.searchCondition.SetValue(value, this);
                }
            }

            public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSearchCondition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.searchCondition);
            }

            public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSearchCondition
            {
                this.searchCondition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSearchCondition> GetSearchConditionSlot()
            {
                // Same ref-accessor pattern as the replication slot, applied to the search
                // condition field.
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlSearchCondition, TSqlCheckConstraintDefinition.Builder>(builder => ref builder.searchCondition));
            }

            #endregion

            #region Member enableNoValidate

            /// <summary>
            /// Behaves like the other member properties; it sets the clause that follows the
            /// closing parenthesis.
            /// </summary>
            public TSqlCheckEnableNoValidate EnableNoValidate
            {
                get
                {
                    return this.enableNoValidate.Value;
                }
                set
                {
                    this.enableNoValidate.SetValue(value, this);
                }
            }

            public TBuilder GetEnableNoValidateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlCheckEnableNoValidate
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.enableNoValidate);
            }

            public void SetEnableNoValidateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlCheckEnableNoValidate
            {
                this.enableNoValidate.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlCheckEnableNoValidate> GetEnableNoValidateSlot()
            {
                // Same ref-accessor pattern, applied to the enable/no-validate field.
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<TSqlCheckEnableNoValidate, TSqlCheckConstraintDefinition.Builder>(builder => ref builder.enableNoValidate));
            }

            #endregion

            /// <summary>
            /// Has two paths: an edited copy of the origin, or a newly emitted node.
            /// </summary>
            protected override TSqlCheckConstraintDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    // For each member, a child builder's Build result wins over the stored value,
                    // and Option.New wraps whichever one is used. For example, if the origin had a
                    // condition and a search-condition builder was attached, the built condition
                    // replaces it while Check, Lpar and Rpar come from the origin.
                    // CopyTrackerToken links the result to the origin.
                    return Origin.Copy(Option.New(this.notforReplication.Builder?.Build() ?? this.notforReplication.Value),
                                       Option.New(this.searchCondition.Builder?.Build() ?? this.searchCondition.Value),
                                       Option.New(this.enableNoValidate.Builder?.Build() ?? this.enableNoValidate.Value),
                                       CopyTrackerToken
                                      );
                }
                // Without an origin, the emitter builds the node from the three members plus any
                // Comments. An ArgumentNullException it raises is turned into the exception from
                // GetMissingMemberException.
                try
                {
                    return TSqlEmit.Instance.CheckConstraintDefinition(this.notforReplication.Builder?.Build() ?? this.notforReplication.Value,
                                                                       this.searchCondition.Builder?.Build() ?? this.searchCondition.Value,
                                                                       this.enableNoValidate.Builder?.Build() ?? this.enableNoValidate.Value,
                                                                       Comments
                                                                      );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            #endregion
        }

        #endregion

        #region Copy And Replace

        /// <summary>
        /// Each Nullable wrapper separates an argument that was not passed, which keeps the current
        /// member, from an Option that was passed, which replaces the member even when that Option
        /// holds no value. The CHECK and parenthesis tokens are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCheckConstraintDefinition Copy(System.Nullable<Option<TSqlNotForReplicationOption>> notforReplication = null,
                                                  System.Nullable<Option<SqlSearchCondition>> searchCondition = null,
                                                  System.Nullable<Option<TSqlCheckEnableNoValidate>> enableNoValidate = null,
                                                  ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateCheckConstraintDefinition(this.Check,
                                                       notforReplication.HasValue ? notforReplication.Value : this.NotforReplication,
                                                       this.Lpar,
                                                       searchCondition.HasValue ? searchCondition.Value : this.SearchCondition,
                                                       this.Rpar,
                                                       enableNoValidate.HasValue ? enableNoValidate.Value : this.EnableNoValidate
                                                      );
            // Records the link between this node and its copy through the optional token source
            // before the copy is returned.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, the three tokens included, goes through ctx.Apply, so a replacer can
        /// substitute any of the six before the emitter builds the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCheckConstraintDefinition(ctx.Apply(this.Check),
                                                                     ctx.Apply(this.NotforReplication),
                                                                     ctx.Apply(this.Lpar),
                                                                     ctx.Apply(this.SearchCondition),
                                                                     ctx.Apply(this.Rpar),
                                                                     ctx.Apply(this.EnableNoValidate)
                                                                    );
        }

        /// <summary>
        /// Every node of this type reports the shared T-SQL language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion
    }
}
