/*
 * An immutable syntax-tree node for a table factor that applies a PIVOT or UNPIVOT keyword to a
 * table reference, with an optional null-inclusion clause and a sequence of table factor options.
 * Public constructors reject null members, then hand off to protected constructors that only
 * assign fields. Error constructors build nodes with no members. The four children are exposed in
 * one fixed order through GetSlot, the Serializer and Replace. Copy, Replace and the Builder all
 * create new nodes through RSEmit.Instance, so an existing node is never mutated.
 */
namespace Miberia.RS.Sql.Ast {
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;

    [CategoryAttribute("Query", true, false)]
    public class RSPivotUnPivotQuery : SqlTableFactor, IRSAst, IDynamicGrammarElement
    {
        /// <summary>
        /// The First and After attributes chain the members as TableOrQuery, PivotUnpivotkeyword,
        /// NullInclusion. This matches slots 0 to 2 and the serialization order.
        /// </summary>
        [First]
        public readonly SqlTableReference TableOrQuery;

        [After("TableOrQuery")]
        public readonly SqlPivotUnpivotKeyword PivotUnpivotkeyword;

        /// <summary>
        /// Wrapped in Option, so it may be absent; it is the only member that MemberValidation does
        /// not check.
        /// </summary>
        [After("PivotUnpivotkeyword")]
        public readonly Option<SqlIncludeExcludeNulls> NullInclusion;

        public const string NodeName = "PivotUnPivotQuery";
        /// <summary>
        /// Read through a discard in every constructor. The class has no static constructor, so
        /// this read is what guarantees that the static initializer, and with it the read of
        /// RSLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken = RSLanguageServices.InitToken;

#pragma warning disable 0414, 67
        private static RSPivotUnPivotQuery.NodeFactory factory;
#pragma warning restore 0414, 67

        /// <summary>
        /// Returned as this node type's Key by the Serializer below.
        /// </summary>
        private const long uniqueKey = 639276723832933186L;

        /// <summary>
        /// The grammar element is the keyword's own text in upper case, so a keyword written
        /// "pivot" yields "PIVOT".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext) => $"{this.PivotUnpivotkeyword.Text.ToUpper()}";

        [ExcludeFromCodeCoverage]
        internal RSPivotUnPivotQuery(SqlTableReference tableOrQuery, SqlPivotUnpivotKeyword pivotUnpivotkeyword, Option<SqlIncludeExcludeNulls> nullInclusion, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(tableOrQuery, pivotUnpivotkeyword, options) ? tableOrQuery : null, pivotUnpivotkeyword, nullInclusion, options, 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlTableReference tableOrQuery, SqlPivotUnpivotKeyword pivotUnpivotkeyword, Sequence<ISqlTableFactorOption> options)
        {
            // Reports only the first null member, checked in the order TableOrQuery,
            // PivotUnpivotkeyword, Options. If both the table and the keyword are null, the
            // exception names "TableOrQuery".
            var nullMemberName = tableOrQuery == null ? "TableOrQuery" :
                                 pivotUnpivotkeyword == null ? "PivotUnpivotkeyword" :
                                 options == null ? "Options" :
                                 null;

            if (nullMemberName != null) {
                throw new ArgumentNullException(nullMemberName, "RSPivotUnPivotQuery must not contain null members.");
            }

            return true;
        }


        /// <summary>
        /// No null checks are made here. The unused __filler parameter only gives this overload a
        /// different signature from the validating internal one; both the validating constructor
        /// and Serializer.CreateObject reach it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSPivotUnPivotQuery(SqlTableReference tableOrQuery, SqlPivotUnpivotKeyword pivotUnpivotkeyword, Option<SqlIncludeExcludeNulls> nullInclusion, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0)
        {
            unchecked { 
                             _ = InitToken;
                             TableOrQuery = tableOrQuery; 
                             PivotUnpivotkeyword = pivotUnpivotkeyword; 
                             NullInclusion = nullInclusion; 
                   
            }
        }

        /// <summary>
        /// Same validate-then-delegate pattern as the first internal constructor, but it also
        /// carries source location information to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSPivotUnPivotQuery(SqlTableReference tableOrQuery, SqlPivotUnpivotKeyword pivotUnpivotkeyword, Option<SqlIncludeExcludeNulls> nullInclusion, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableOrQuery, pivotUnpivotkeyword, options) ? tableOrQuery : null, pivotUnpivotkeyword, nullInclusion, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSPivotUnPivotQuery(ref LocationInfo locationInfo, SqlTableReference tableOrQuery, SqlPivotUnpivotKeyword pivotUnpivotkeyword, Option<SqlIncludeExcludeNulls> nullInclusion, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            unchecked { 
                             _ = InitToken;
                             TableOrQuery = tableOrQuery; 
                             PivotUnpivotkeyword = pivotUnpivotkeyword; 
                             NullInclusion = nullInclusion; 
                   
            }
        }

        /// <summary>
        /// Error-node constructors leave TableOrQuery, PivotUnpivotkeyword and NullInclusion at
        /// their default values, so code that reads an error node must not assume they are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSPivotUnPivotQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSPivotUnPivotQuery(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it to create error nodes from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSPivotUnPivotQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSPivotUnPivotQuery(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.PivotUnPivotQuery; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.TableOrQuery);
                case 1: return slot.Fill(this.PivotUnpivotkeyword);
                case 2: return this.NullInclusion.Fill(ref slot);
                case 3: return this.Options.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<RSPivotUnPivotQuery, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for the three members makes Copy keep their current values, so only the
            // options change.
            return Copy(null, null, null, options, trackerTokenSource);
        }

        /// <summary>
        /// Any argument left null keeps this node's value for that member, so Copy cannot be used
        /// to set a member to null. The copy is built by the emitter and then linked to this node
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSPivotUnPivotQuery Copy(SqlTableReference tableOrQuery = null, SqlPivotUnpivotKeyword pivotUnpivotkeyword = null, Option<SqlIncludeExcludeNulls>? nullInclusion = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSPivotUnPivotQuery copy = RSEmit.Instance.CreatePivotUnPivotQuery(
                                          tableOrQuery ?? this.TableOrQuery,
                                          pivotUnpivotkeyword ?? this.PivotUnpivotkeyword,
                                          nullInclusion ?? this.NullInclusion,
                                          options ?? this.Options);

            // The trackerTokenSource may be null here, for example when Copy is called with only
            // its default arguments.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx) {
            // Each child is passed through the replacer context in slot order, and a new node is
            // emitted from the results. Unlike Copy, no copy tracking is recorded.
            return RSEmit.Instance.CreatePivotUnPivotQuery(
                                          ctx.Apply<SqlTableReference>(this.TableOrQuery),
                                          ctx.Apply<SqlPivotUnpivotKeyword>(this.PivotUnpivotkeyword),
                                          ctx.Apply<SqlIncludeExcludeNulls>(this.NullInclusion),
                                          ctx.Apply<ISqlTableFactorOption>(this.Options));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return RSLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSPivotUnPivotQuery, Builder>
        {
            /// <summary>
            /// Both error-node overloads route to the protected constructors that leave every
            /// member unset.
            /// </summary>
            protected override RSPivotUnPivotQuery CreateErrorNode(ref LocationInfo location) {
                return new RSPivotUnPivotQuery(ref location);
            }

            protected override RSPivotUnPivotQuery CreateErrorNode(Sequence<PlainAtom> text) {
                return new RSPivotUnPivotQuery(text);
            }

            public override Builder CreateBuilder(RSPivotUnPivotQuery node) {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<RSPivotUnPivotQuery>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject, because the reads there
            /// consume children positionally.
            /// </summary>
            protected override void WriteChildren(RSPivotUnPivotQuery node, SerializerContext ctx) {
                ctx.Write(node.TableOrQuery);
                ctx.Write(node.PivotUnpivotkeyword);
                node.NullInclusion.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            protected override RSPivotUnPivotQuery CreateObject(SerializerContext ctx) {
                // Uses the unvalidated constructor, so deserializing data with null members does
                // not throw ArgumentNullException here.
                return new RSPivotUnPivotQuery((SqlTableReference)ctx.Read(), (SqlPivotUnpivotKeyword)ctx.Read(), Option<SqlIncludeExcludeNulls>.Read(ctx), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<RSPivotUnPivotQuery>
        {
            /// <summary>
            /// The table and null inclusion are held as Member wrappers that can hold either a
            /// value or a nested builder. The keyword is a plain field, and the options keep both a
            /// sequence and a lazily created sequence builder.
            /// </summary>
            BaseBuilder.Member<SqlTableReference> tableOrQuery;
            SqlPivotUnpivotKeyword pivotUnpivotkeyword;
            BaseBuilder.Member<SqlIncludeExcludeNulls> nullInclusion;
            Sequence<ISqlTableFactorOption> options;
            SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
            /// <summary>
            /// Seeds the builder from origin. The null inclusion is copied only when the origin
            /// actually has one, so an absent clause stays unset.
            /// </summary>
            public Builder(RSPivotUnPivotQuery origin = null) : base(origin) {
                if (origin != null) {
                    tableOrQuery.Value = origin.TableOrQuery;
                    pivotUnpivotkeyword = origin.PivotUnpivotkeyword;
                    if (origin.NullInclusion.HasValue)
                    {
                        nullInclusion.Value = origin.NullInclusion.Value;
                    }
                    options = origin.Options;
                }
            }
            
            
            public override Int32 TypeId { get { return RSConstants.PivotUnPivotQuery; } }
            
            public SqlTableReference TableOrQuery {
                get { return tableOrQuery.Value; }
                // Rejects null whether or not an origin exists.
                set { tableOrQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrQuery value can't be null."), this); }
            }
            
            public TBuilder GetTableOrQueryBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlTableReference where TBuilder : BaseBuilder,IAstBuilder<TNode> {
                return GetBuilder<SqlTableReference,TNode,TBuilder>(factory, ref tableOrQuery);
            }

            public void SetTableOrQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableReference {
                tableOrQuery.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlTableReference> GetTableOrQuerySlot() {
                return CreateMemberProxy(this, (builder)=>ref builder.tableOrQuery);
            }

            
            public SqlPivotUnpivotKeyword PivotUnpivotkeyword {
                get { return pivotUnpivotkeyword; }
                set {
                    // Null is accepted only when editing an existing node. BuildImpl then passes
                    // that null to Origin.Copy, which keeps the origin's keyword, so a null here
                    // means "unchanged" rather than "removed".
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException(nameof(value), "PivotUnpivotkeyword value can't be null.");
                    }
                    pivotUnpivotkeyword = value;
                    SetModified();
                }
            }

            
            public SqlIncludeExcludeNulls NullInclusion {
                get { return nullInclusion.Value; }
                // Unlike TableOrQuery, no null check is made, matching the member being optional.
                set { nullInclusion.SetValue(value, this); }
            }
            
            public TBuilder GetNullInclusionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlIncludeExcludeNulls where TBuilder : BaseBuilder,IAstBuilder<TNode> {
                return GetBuilder<SqlIncludeExcludeNulls,TNode,TBuilder>(factory, ref nullInclusion);
            }

            public void SetNullInclusionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIncludeExcludeNulls {
                nullInclusion.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlIncludeExcludeNulls> GetNullInclusionSlot() {
                return CreateMemberProxy(this, (builder)=>ref builder.nullInclusion);
            }

            
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder {
                // Created on first access from the current options. From then on it takes
                // precedence over the options field in BuildImpl.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }

            public Sequence<ISqlTableFactorOption> Options {
                get { return options; }
                set {
                    options = value;
                    // Dropping the sequence builder means any edits made through OptionsBuilder
                    // before this assignment are discarded in favour of the assigned sequence.
                    SetModified(); optionsBuilder = null;
                }
            }

            protected override RSPivotUnPivotQuery BuildImpl() {
                // With an origin, the node is rebuilt by Copy. For null inclusion and options, a
                // pending nested builder wins over a stored value, and the result also carries
                // this builder's copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(tableOrQuery.GetValue(), pivotUnpivotkeyword, Option.New<SqlIncludeExcludeNulls>(nullInclusion.Builder?.Build() ?? nullInclusion.Value), optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }

                // Without an origin every required member must have been set. An
                // ArgumentNullException raised while building is rethrown in the form produced by
                // GetMissingMemberException.
                try {
                    return RSEmit.Instance.PivotUnPivotQuery(
                                          tableOrQuery.GetValue(),
                                          pivotUnpivotkeyword,
                                          nullInclusion.Builder?.Build() ?? nullInclusion.Value,
                                          optionsBuilder?.Build() ?? options);
                }
                catch (ArgumentNullException exception) {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
