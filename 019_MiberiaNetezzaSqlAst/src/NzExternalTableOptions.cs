/*
 * Defines a syntax-tree node for a create-table option of the form USING ( options ), whose
 * children are a keyword, two punctuators and a sequence of name/expression entries. The static
 * constructor reads NzLanguageServices.InitToken, so NzLanguageServices is initialized before any
 * instance exists. Each instance constructor then reads the cached token and discards it. The
 * validating constructors reject null members and chain to protected ones that only assign fields.
 * Copy, Replace and the Builder create nodes through NzEmit. The Builder keeps the option list
 * either as a plain sequence or as a lazily created sequence builder, and it prefers the sequence
 * builder once one exists.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Netezza.Sql.Ast {

    public class NzExternalTableOptions : SqlCompound, ISqlCreateTableOption {

        #region Constants
        public const string NodeName = "ExternalTableOptions";

        /// <summary>
        /// Serializer.Key returns this value, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723820750172L;

        #endregion Constants

        #region Members

        public readonly SqlKeyword Using;

        public readonly SqlPunctuator Lpar;

        public readonly Sequence<SqlNameExprValue> OptionsList;

        public readonly SqlPunctuator Rpar;

        #endregion Members

        /// <summary>
        /// Set once by the static constructor and only read afterwards, with the value discarded.
        /// </summary>
        private static readonly Nil InitToken;

        static NzExternalTableOptions() {
            InitToken = NzLanguageServices.InitToken;
        }

        /// Inicializa una nueva instancia de <see cref="NzExternalTableOptions"/>.
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal NzExternalTableOptions(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlNameExprValue> optionsList, SqlPunctuator rpar)
            : this(MemberValidation(@using, lpar, optionsList, rpar) ? @using : null, lpar, optionsList, rpar, 0) {
        }

        /// <summary>
        /// Only null is rejected, so an empty OptionsList passes. Members are checked in
        /// declaration order: for example, with Lpar and Rpar both null, the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlNameExprValue> optionsList, SqlPunctuator rpar) {
            string paramName =
                @using == null ? "Using" :
                lpar == null ? "Lpar" :
                optionsList == null ? "OptionsList" :
                rpar == null ? "Rpar" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "NzExternalTableOptions must not contain null members.");

            return true;
        }

        /// <summary>
        /// Skips validation; the int parameter only keeps this signature apart from the validating
        /// overload. Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzExternalTableOptions(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlNameExprValue> optionsList, SqlPunctuator rpar, int __filler)
            : base(0) {
            // The read value is discarded on purpose; the statement only touches the static field.
            _ = InitToken;
            this.Using = @using;
            this.Lpar = lpar;
            this.OptionsList = optionsList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal NzExternalTableOptions(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlNameExprValue> optionsList, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, lpar, optionsList, rpar) ? @using : null, lpar, optionsList, rpar) {
        }

        /// <summary>
        /// Location-aware target of the validating overload, with the ref parameter moved first to
        /// keep the signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected NzExternalTableOptions(ref LocationInfo locationInfo, SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlNameExprValue> optionsList, SqlPunctuator rpar)
            : base(ref locationInfo) {
            _ = InitToken;
            this.Using = @using;
            this.Lpar = lpar;
            this.OptionsList = optionsList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected NzExternalTableOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal NzExternalTableOptions(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Marks the node as an error through the base's isError flag; all four members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal NzExternalTableOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected NzExternalTableOptions(PlainAtom node) : base(node) {
            _ = InitToken;
        }
        #endregion Constructors

        #region Compound

        [ExcludeFromCodeCoverage]
        protected override int AstType => NzConstants.ExternalTableOptions;

        /// <summary>
        /// The option list fills the slot itself through OptionsList.Fill, so the whole sequence
        /// counts as one slot, index 2. That is why SlotCount is 4 even though the list may hold
        /// many entries.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Using);
                case 1: return slot.Fill(Lpar);
                case 2: return OptionsList.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion // Compound

        #region Creation

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<NzExternalTableOptions, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<NzExternalTableOptions, Builder> {
            protected override NzExternalTableOptions CreateErrorNode(ref LocationInfo location) => new NzExternalTableOptions(ref location);
            protected override NzExternalTableOptions CreateErrorNode(Sequence<PlainAtom> text) => new NzExternalTableOptions(text);
            public override Builder CreateBuilder(NzExternalTableOptions node) => new Builder(node);
        }

        #endregion Creation

        #region Copy

        /// <summary>
        /// Only the option list can be replaced; Using, Lpar and Rpar are always reused. A null
        /// argument keeps the current OptionsList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public NzExternalTableOptions Copy(Sequence<SqlNameExprValue> optionsList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            NzExternalTableOptions clone = NzEmit.Instance.CreateExternalTableOptions(
                Using,
                Lpar,
                optionsList ?? OptionsList,
                Rpar
            );
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Children pass through the replacer context in slot order, including the whole sequence
        /// as one unit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => NzEmit.Instance.CreateExternalTableOptions(
                ctx.Apply(Using),
                ctx.Apply(Lpar),
                ctx.Apply(OptionsList),
                ctx.Apply(Rpar)
        );

        #endregion Copy

        /// <summary>
        /// Ties this node to the Netezza language services rather than to the base class's value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => NzLanguageServices.Instance;

        #region Serialization
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<NzExternalTableOptions> {

            public override long Key => uniqueKey;

            /// <summary>
            /// The sequence writes itself between the two punctuators. CreateObject mirrors this
            /// order with Sequence.Read, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(NzExternalTableOptions node, SerializerContext ctx) {
                ctx.Write(node.Using);
                ctx.Write(node.Lpar);
                node.OptionsList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override NzExternalTableOptions CreateObject(SerializerContext ctx) =>
                new NzExternalTableOptions(
                ((SqlKeyword)ctx.Read()),
                ((SqlPunctuator)ctx.Read()),
                Sequence<SqlNameExprValue>.Read(ctx),
                ((SqlPunctuator)ctx.Read()),
                0
            );
        }
        #endregion Serialization

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<NzExternalTableOptions> {

            /// <summary>
            /// The builder takes the origin's sequence directly. No sequence builder exists until
            /// OptionsListBuilder is first read.
            /// </summary>
            public Builder(NzExternalTableOptions origin = null)
                : base(origin) {
                if (origin != null) {
                    this.optionsList = origin.OptionsList;
                }
            }

            public override int TypeId => NzConstants.ExternalTableOptions;

            /// <summary>
            /// Created from whatever optionsList holds at first access. Once it exists, BuildImpl
            /// uses its result even if no edits were made through it.
            /// </summary>
            public SequenceBuilder<SqlNameExprValue> OptionsListBuilder => optionsListBuilder ?? (optionsListBuilder = CreateSequenceBuilder(optionsList));

            private Sequence<SqlNameExprValue> optionsList;

            private SequenceBuilder<SqlNameExprValue> optionsListBuilder;

            /// <summary>
            /// Setting the list marks the builder as modified and discards any sequence builder.
            /// Edits made earlier through a previously fetched OptionsListBuilder are therefore
            /// lost at build time.
            /// </summary>
            public Sequence<SqlNameExprValue> OptionsList {
                get => this.optionsList;
                set {
                    this.optionsList = value;
                    SetModified();
                    this.optionsListBuilder = null;
                }
            }
            /// <summary>
            /// For example, when an origin is present and OptionsList was set to null with no
            /// sequence builder, Copy receives null and keeps the origin's OptionsList. Comments
            /// are only passed on the fresh path.
            /// </summary>
            protected override NzExternalTableOptions BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        optionsListBuilder?.Build() ?? OptionsList,
                        CopyTrackerToken);
                }
                else {
                    // A null reaching NzEmit surfaces as an ArgumentNullException, which is
                    // converted into the builder's missing-member error.
                    try {
                        return NzEmit.Instance.ExternalTableOptions(
                            optionsListBuilder?.Build() ?? OptionsList,
                            this.Comments);
                    }
                    catch (ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion Builder
    }
}
