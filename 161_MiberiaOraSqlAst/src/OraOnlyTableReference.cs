/*
 * Models a table factor made of a keyword, an opening punctuator, an inner table factor and a
 * closing punctuator, plus the inherited table-factor options, as an immutable tree node.
 * Public-facing constructors check every member for null before storing it; the protected ones
 * store members as given or build error nodes. GetSlot, WriteChildren and CreateObject all use the
 * same member order: Only, Lpar, TableExpression, Rpar, Options. Copy, Replace and the Builder
 * make new nodes through OraEmit. When the Builder has an origin node, it keeps that node's Only
 * and parenthesis tokens and changes only TableExpression and Options.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraOnlyTableReference : SqlTableFactor
    {
        /// <summary>
        /// The First/After attributes give the member order Only, Lpar, TableExpression, Rpar,
        /// which GetSlot indices 0 to 3 and the serializer follow as well.
        /// </summary>
        [First] public readonly SqlKeyword Only;
        [After("Only")] public readonly SqlPunctuator Lpar;
        [After("Lpar")] public readonly SqlTableFactor TableExpression;
        [After("TableExpression")] public readonly SqlPunctuator Rpar;

        public const string NodeName = "OnlyTableReference";

        /// <summary>
        /// Each instance constructor reads this field, so the static constructor, and through it
        /// OraLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        static readonly Nil InitToken;

        static OraOnlyTableReference()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check comes before
        /// the base constructor. It either throws or returns true, so the ternary always passes
        /// only through. The trailing 0 only picks the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnlyTableReference(SqlKeyword only, SqlPunctuator lpar, SqlTableFactor tableExpression, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(only, lpar, tableExpression, rpar, options) ? only : null, lpar, tableExpression, rpar, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword only, SqlPunctuator lpar, SqlTableFactor tableExpression, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
        {
            // The first null member in declaration order is the one reported. For example, if both
            // lpar and rpar are null, the exception names Lpar.
            var parameter = only is null
                ? nameof(Only)
                : lpar is null
                ? nameof(Lpar)
                : tableExpression is null
                ? nameof(TableExpression)
                : rpar is null
                ? nameof(Rpar)
                : options is null
                ? nameof(Options)
                : null;

            if (!(parameter is null))
            {
                throw new ArgumentNullException(parameter, $"{nameof(OraOnlyTableReference)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Skips validation. Serializer.CreateObject uses it, so deserialized members are stored
        /// without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnlyTableReference(SqlKeyword only, SqlPunctuator lpar, SqlTableFactor tableExpression, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, int __filler) : base(options, 0)
        {
            _ = InitToken;
            Only = only;
            Lpar = lpar;
            TableExpression = tableExpression;
            Rpar = rpar;
        }


        /// <summary>
        /// Same validation path as the constructor above, but the node also records a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnlyTableReference(SqlKeyword only, SqlPunctuator lpar, SqlTableFactor tableExpression, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(only, lpar, tableExpression, rpar, options) ? only : null, lpar, tableExpression, rpar, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnlyTableReference(ref LocationInfo locationInfo, SqlKeyword only, SqlPunctuator lpar, SqlTableFactor tableExpression, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : base(ref locationInfo, options)
        {
            _ = InitToken;
            Only = only;
            Lpar = lpar;
            TableExpression = tableExpression;
            Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructor: none of the four members is assigned, so Only, Lpar,
        /// TableExpression and Rpar stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnlyTableReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraOnlyTableReference(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as isError. NodeFactory.CreateErrorNode(ref location) uses this
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnlyTableReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraOnlyTableReference(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OnlyTableReference;

        /// <summary>
        /// Index 4 passes the slot on to the Options sequence's own Fill. Any index outside 0 to 4
        /// throws, and SlotCount must stay at 5 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Member: Only
                case 0: return slot.Fill(Only);

                // Member: Lpar
                case 1: return slot.Fill(Lpar);

                // Member: TableExpression
                case 2: return slot.Fill(TableExpression);

                // Member: Rpar
                case 3: return slot.Fill(Rpar);

                // Member: Options
                case 4: return Options.Fill(ref slot);


                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        static Factory<OraOnlyTableReference, Builder> factory;

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraOnlyTableReference, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraOnlyTableReference, Builder>
        {
            protected override OraOnlyTableReference CreateErrorNode(ref LocationInfo location) => new OraOnlyTableReference(ref location);
            protected override OraOnlyTableReference CreateErrorNode(Sequence<PlainAtom> text) => new OraOnlyTableReference(text);

            public override Builder CreateBuilder(OraOnlyTableReference node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOnlyTableReference>
        {
            /// <summary>
            /// Key returns this constant for the serializer.
            /// </summary>
            const long uniqueKey = 639276723780804177L;

            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject: four single members
            /// first, then the Options sequence.
            /// </summary>
            protected override void WriteChildren(OraOnlyTableReference node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Only);
                ctx.Write(node.Lpar);
                ctx.Write(node.TableExpression);
                ctx.Write(node.Rpar);
                node.Options.Serialize(ctx);

            }

            /// <summary>
            /// Uses the non-validating constructor, so a stream that holds null members produces a
            /// node with null members.
            /// </summary>
            protected override OraOnlyTableReference CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new OraOnlyTableReference((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlTableFactor)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }

        /// <summary>
        /// Passing null for tableExpression makes Copy keep the current inner table factor, so only
        /// the options change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) => Copy(null, options, trackerTokenSource);


        /// <summary>
        /// A null argument means keep the current value. Only, Lpar and Rpar are always reused from
        /// this node. TrackCopy links the new node to this one through the optional tracker token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnlyTableReference Copy(SqlTableFactor tableExpression = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateOnlyTableReference(Only, Lpar, tableExpression ?? TableExpression, Rpar, options ?? Options);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this sends every member through the context, including the keyword and both
        /// punctuators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateOnlyTableReference(
            ctx.Apply<SqlKeyword>(Only),
            ctx.Apply<SqlPunctuator>(Lpar),
            ctx.Apply<SqlTableFactor>(TableExpression),
            ctx.Apply<SqlPunctuator>(Rpar),
            ctx.Apply<ISqlTableFactorOption>(Options)
        );

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOnlyTableReference>
        {
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlTableFactor> tableExpression;
            Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption> options;
            SequenceBuilder<Miberia.AnsiSql.AST.ISqlTableFactorOption> optionsBuilder;

            /// <summary>
            /// Starting from an origin seeds TableExpression and Options, so a build with no
            /// changes copies the origin's values.
            /// </summary>
            public Builder(OraOnlyTableReference origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    tableExpression.Value = origin.TableExpression;
                    options = origin.Options;
                }
            }

            public override int TypeId => OraConstants.OnlyTableReference;

            /// <summary>
            /// Assigning null throws at once rather than at build time.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlTableFactor TableExpression { get => tableExpression.Value; set => tableExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TableExpression)} value can't be null."), this); }
            public TBuilder GetTableExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlTableFactor where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tableExpression);
            public void SetTableExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlTableFactor => tableExpression.SetBuilder(builder, this);
            public MemberProxy<Miberia.AnsiSql.AST.SqlTableFactor> GetTableExpressionSlot() => CreateMemberProxy(this, acc => ref acc.tableExpression);
            /// <summary>
            /// The sequence builder is created lazily from the current options. Assigning Options
            /// later discards it, so BuildImpl then uses the assigned sequence.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
            public Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption> Options { get => options; set { options = value; SetModified(); optionsBuilder = null; } }

            protected override OraOnlyTableReference BuildImpl()
            {
                // If OptionsBuilder was touched, its built sequence takes precedence over the
                // stored options field in both branches.
                if (Origin is not null)
                {
                    // With an origin, the result is a tracked copy that keeps the origin's tokens,
                    // using this builder's CopyTrackerToken.
                    return Origin.Copy(tableExpression.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, OraEmit.OnlyTableReference receives only the inner
                        // table factor, the options and any attached Comments.
                        return OraEmit.Instance.OnlyTableReference(tableExpression.GetValue(), optionsBuilder?.Build() ?? options, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from creating the node is replaced by the
                        // exception that GetMissingMemberException builds from it.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
