/*
 * Models a PostgreSQL table-or-query factor as an immutable AST node. It extends the ANSI
 * SqlTableOrQueryFactor with two optional markers: an ONLY keyword before the name and a *
 * operator after it. The base class holds TableOrQuery and Options, while this class adds the two
 * Option members and exposes all four through slots in source order. Copying, replacing and
 * building all create new nodes through PgEmit.Instance, and the base class's options-only copy
 * hooks go through Copy so the markers survive them. The builder keeps the markers as nullable
 * booleans, which Copy maps back to Keyword.Only and Operator.Multiply, with null keeping the
 * existing marker.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast {
    /// <summary>
    /// AST node for a table-or-query factor.
    /// <para>
    /// Supports PostgreSQL extended and inheritance-aware table-or-query factors, including
    /// optional <c>ONLY</c>, table/query, and <c>*</c> forms.
    /// </para>
    /// </summary>
    public class PgTableOrQueryFactor: SqlTableOrQueryFactor, IPgAst {
        [Compound.FirstAttribute]
        public readonly Option<SqlKeyword> Only;

        [Compound.AfterAttribute(nameof(TableOrQuery))]
        public readonly Option<SqlOperator> Multiply;

        public const string NodeName = "TableOrQueryFactor";
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        /// <summary>
        /// Defined on the outer class and returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723731858570;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options) {
            string memberName = tableOrQuery == null ? "TableOrQuery" : options == null ? "Options" : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "PgTableOrQueryFactor must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgTableOrQueryFactor(Option<SqlKeyword> only, SqlName tableOrQuery, Option<SqlOperator> multiply, Sequence<ISqlTableFactorOption> options) : this(MemberValidation(tableOrQuery, options) ? only : default, tableOrQuery, multiply, options, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgTableOrQueryFactor(Option<SqlKeyword> only, SqlName tableOrQuery, Option<SqlOperator> multiply, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableOrQuery, options) ? only : default, tableOrQuery, multiply, options) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgTableOrQueryFactor(Option<SqlKeyword> only, SqlName tableOrQuery, Option<SqlOperator> multiply, Sequence<ISqlTableFactorOption> options, int __filler) : base(tableOrQuery, options, 0) {
            _ = InitToken;
            Only = only;
            Multiply = multiply;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgTableOrQueryFactor(ref LocationInfo locationInfo, Option<SqlKeyword> only, SqlName tableOrQuery, Option<SqlOperator> multiply, Sequence<ISqlTableFactorOption> options) : base(ref locationInfo, tableOrQuery, options) {
            _ = InitToken;
            Only = only;
            Multiply = multiply;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgTableOrQueryFactor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgTableOrQueryFactor(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgTableOrQueryFactor(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }
 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgTableOrQueryFactor(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgTableOrQueryFactor, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgTableOrQueryFactor, Builder> {
            protected override PgTableOrQueryFactor CreateErrorNode(ref LocationInfo location) { return new PgTableOrQueryFactor(ref location); }

            protected override PgTableOrQueryFactor CreateErrorNode(Sequence<PlainAtom> text) { return new PgTableOrQueryFactor(text); }

            public override Builder CreateBuilder(PgTableOrQueryFactor node) { return new Builder(node); }
        }
        #endregion

        #region AstNode Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.TableOrQueryFactor;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return Only.Fill(ref slot);
                case 1: return slot.Fill(TableOrQuery);
                case 2: return Multiply.Fill(ref slot);
                case 3: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgTableOrQueryFactor> {
            public override long Key => uniqueKey;

            /// <summary>
            /// No WriteChildren override appears here, so reading depends on the base serializer
            /// writing the four members in slot order.
            /// </summary>
            // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
            // order CreateObject reads them.
            protected override void WriteChildren(PgTableOrQueryFactor node, SerializerContext ctx)
            {
                // Option and Sequence members write themselves through Serialize, which pairs them
                // with the Option.Read and Sequence.Read calls in CreateObject. TableOrQuery goes
                // through ctx.Write like a plain node.
                node.Only.Serialize(ctx);
                ctx.Write(node.TableOrQuery);
                node.Multiply.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            protected override PgTableOrQueryFactor CreateObject(SerializerContext ctx) {
                // The filler constructor is used here, so deserialized members skip the null
                // validation applied by the internal constructors.
                return new PgTableOrQueryFactor(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), Option<SqlOperator>.Read(ctx), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }
        #endregion

        #region AST Copy/Replace / CreateNextNode

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlTableOrQueryFactorBase CopyTableOrQueryFactorBase(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) => Copy(null, null, null, options, trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) => Copy(null, null, null, options, trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgTableOrQueryFactor Copy(bool? only = null, SqlName tableOrQuery = default, bool? multiply = null, Sequence<ISqlTableFactorOption> options = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = PgEmit.Instance.CreateTableOrQueryFactor(
                only.HasValue ? only.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Only : Option.Empty : Only,
                tableOrQuery ?? this.TableOrQuery,
                multiply.HasValue ? multiply.Value ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Multiply : Option.Empty : Multiply,
                options ?? this.Options
                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return PgEmit.Instance.CreateTableOrQueryFactor(
                ctx.Apply(this.Only),
                ctx.Apply(this.TableOrQuery),
                ctx.Apply(this.Multiply),
                ctx.Apply(this.Options)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgTableOrQueryFactor> {
            /// <summary>
            /// This is set to true or false whenever the builder starts from an origin. It holds
            /// null otherwise, or after an explicit null assignment, which tells Copy to keep the
            /// origin's marker.
            /// </summary>
            private bool? only;
            private BaseBuilder.Member<SqlName> tableOrQuery;
            private bool? multiply;
            /// <summary>
            /// The plain options sequence is used only while no optionsBuilder exists; when both
            /// exist, BuildImpl prefers the builder's result.
            /// </summary>
            private Sequence<ISqlTableFactorOption> options;
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
            public Builder(PgTableOrQueryFactor origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Records whether the origin has each marker, so an untouched builder rebuilds
                    // the same ONLY and * through Copy.
                    this.only = origin.Only.HasValue;
                    this.tableOrQuery.Value = origin.TableOrQuery;
                    this.multiply = origin.Multiply.HasValue;
                    this.options = origin.Options;
                }
            }
            public override int TypeId => PgConstants.TableOrQueryFactor;

            public bool? Only {
                get => only;
                set {
                    // Any assignment marks the builder as modified, including null.
                    only = value;
                    SetModified();
                }
            }

            public SqlName TableOrQuery {
                get => tableOrQuery.Value;
                set => tableOrQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrQuery value can't be null."), this);
            }

            public TBuilder GetTableOrQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tableOrQuery);

            public void SetTableOrQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName => tableOrQuery.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetTableOrQuerySlot() => CreateMemberProxy(this, static builder => ref builder.tableOrQuery);

            public bool? Multiply {
                get => multiply;
                set {
                    multiply = value;
                    SetModified();
                }
            }

            /// <summary>
            /// The sequence builder is made on first use from the current options, so edits start
            /// from that sequence.
            /// </summary>
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ISqlTableFactorOption> Options {
                get => options;
                set {
                    options = value;
                    SetModified();
                    // Drops any existing sequence builder so that BuildImpl, which prefers
                    // optionsBuilder, uses the newly assigned sequence.
                    optionsBuilder = null;
                }
            }
            protected override PgTableOrQueryFactor BuildImpl() {
                if (Origin != null) {
                    // Passes only and multiply straight to Copy, whose tri-state handling keeps
                    // the origin's marker whenever a value is null.
                    return Origin.Copy(only, tableOrQuery.GetValue(), multiply, optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }

                try {
                    // Without an origin, the emitter receives TableOrQuery first and the markers
                    // as nullable booleans. An ArgumentNullException thrown here is rethrown
                    // through GetMissingMemberException.
                    return PgEmit.Instance.TableOrQueryFactor(tableOrQuery.GetValue(), only, multiply, optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
