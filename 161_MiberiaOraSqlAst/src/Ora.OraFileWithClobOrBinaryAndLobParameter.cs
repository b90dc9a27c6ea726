/*
 * Models an Oracle AST node with three children: an optional file keyword, a required choice
 * between a SqlKeyword and an OraBinaryXml node, and an optional LOB segment-name-or-parameters
 * clause. The internal constructors check that the choice holds a value, then chain to protected
 * constructors that store the fields, with or without a source location. GetSlot, the nested
 * Serializer and Replace all visit the children in one fixed order: file keyword, choice, LOB
 * clause. New nodes come from OraEmit, either through Copy, which swaps in only the arguments
 * given, or through the nested Builder, which copies its origin node when it has one and otherwise
 * calls the emitter directly.
 */
namespace Miberia.Ora.Sql.Ast {
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Generic = System.Collections.Generic;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class OraFileWithClobOrBinaryAndLobParameter : OraCompound {
        /// <summary>
        /// Throws ArgumentNullException naming ClobOrBinaryXml when the choice holds no value, and
        /// otherwise returns true. Returning a bool lets it run inside a constructor initializer's
        /// conditional expression, before any field is assigned. FileKeyw and LobClause are
        /// optional and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml)
        {
            var argumentNullExceptionMessage = clobOrBinaryXml.Value is null ? nameof(ClobOrBinaryXml) : null;
            if (argumentNullExceptionMessage is not null)
            {
                throw new ArgumentNullException(argumentNullExceptionMessage, $"{nameof(OraFileWithClobOrBinaryAndLobParameter)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Slot 0. Because it is an Option, a missing keyword is an empty Option and not a null
        /// field.
        /// </summary>
        public readonly Option<OraSecureBasicFileKeyword> FileKeyw;
        public readonly Choice<SqlKeyword, OraBinaryXml> ClobOrBinaryXml;
        public readonly Option<OraLobSegnameOrLobParameters> LobClause;
        #region Constructors

        /// <summary>
        /// Validates, then delegates to the location-less protected constructor. The trailing 0
        /// only tells that overload apart from this one, since both would otherwise have the same
        /// three parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFileWithClobOrBinaryAndLobParameter(Option<OraSecureBasicFileKeyword> fileKeyw, Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml, Option<OraLobSegnameOrLobParameters> lobClause) : this(MemberValidation(clobOrBinaryXml) ? fileKeyw : default, clobOrBinaryXml, lobClause, 0) { }

        /// <summary>
        /// Same validation as above, but keeps the caller's LocationInfo by chaining to the
        /// location-aware constructor with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFileWithClobOrBinaryAndLobParameter(Option<OraSecureBasicFileKeyword> fileKeyw, Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml, Option<OraLobSegnameOrLobParameters> lobClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clobOrBinaryXml) ? fileKeyw : default, clobOrBinaryXml, lobClause) { }

        /// <summary>
        /// Stores the members without validation and passes 0 to the base. The Serializer calls it
        /// directly, so deserialized nodes never go through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFileWithClobOrBinaryAndLobParameter(Option<OraSecureBasicFileKeyword> fileKeyw, Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml, Option<OraLobSegnameOrLobParameters> lobClause, int __filler)
            : base(0) {
            this.FileKeyw = fileKeyw;
            this.ClobOrBinaryXml = clobOrBinaryXml;
            this.LobClause = lobClause;
        }
        [ExcludeFromCodeCoverage]
        protected OraFileWithClobOrBinaryAndLobParameter(ref LocationInfo locationInfo, Option<OraSecureBasicFileKeyword> fileKeyw, Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml, Option<OraLobSegnameOrLobParameters> lobClause)
            : base(ref locationInfo, false) {
            this.FileKeyw = fileKeyw;
            this.ClobOrBinaryXml = clobOrBinaryXml;
            this.LobClause = lobClause;
        }
        /// <summary>
        /// Leaves all three fields at their default values; the caller decides whether the node is
        /// flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFileWithClobOrBinaryAndLobParameter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-node constructors used by NodeFactory: this one builds from raw text atoms, the
        /// one below from a location with isError set to true. Both leave the members at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFileWithClobOrBinaryAndLobParameter(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraFileWithClobOrBinaryAndLobParameter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraFileWithClobOrBinaryAndLobParameter(PlainAtom node) : base(node) { }

        #endregion

        public const string NodeName = "FileWithClobOrBinaryAndLobParameter";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.FileWithClobOrBinaryAndLobParameter; } }

        /// <summary>
        /// Maps indexes 0 to 2 onto the children in declaration order and lets each member fill the
        /// slot itself, so an empty Option or choice decides its own slot content. Any other index
        /// throws. This must stay in step with SlotCount and with the serializer's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return this.FileKeyw.Fill(ref slot);
                case 1: return this.ClobOrBinaryXml.Fill(ref slot);
                case 2: return this.LobClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private class NodeFactory : Factory<OraFileWithClobOrBinaryAndLobParameter, Builder> {
            [ExcludeFromCodeCoverage]
            protected override OraFileWithClobOrBinaryAndLobParameter CreateErrorNode(ref LocationInfo location) {
                return new OraFileWithClobOrBinaryAndLobParameter(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override OraFileWithClobOrBinaryAndLobParameter CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraFileWithClobOrBinaryAndLobParameter(text);
            }

            public override Builder CreateBuilder(OraFileWithClobOrBinaryAndLobParameter node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<OraFileWithClobOrBinaryAndLobParameter, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFileWithClobOrBinaryAndLobParameter> {
            private const long uniqueKey = 639276723778637414L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the three children in slot order. CreateObject must read them back in exactly
            /// this order, or the values land in the wrong members.
            /// </summary>
            protected override void WriteChildren(OraFileWithClobOrBinaryAndLobParameter node, SerializerContext ctx) {
                node.FileKeyw.Serialize(ctx);
                node.ClobOrBinaryXml.Serialize(ctx);
                node.LobClause.Serialize(ctx);
            }

            /// <summary>
            /// Reads in the order WriteChildren wrote and passes 0 to reach the non-validating
            /// protected constructor.
            /// </summary>
            protected override OraFileWithClobOrBinaryAndLobParameter CreateObject(SerializerContext ctx) {
                return new OraFileWithClobOrBinaryAndLobParameter(
                    Option<OraSecureBasicFileKeyword>.Read(ctx),
                    Choice<SqlKeyword, OraBinaryXml>.Read(ctx),
                    Option<OraLobSegnameOrLobParameters>.Read(ctx),
                0);
            }
        }

        /// <summary>
        /// An argument left at its default keeps the current member: a null Option? keeps FileKeyw
        /// or LobClause, and a choice whose Kind is None keeps ClobOrBinaryXml. An Option? that
        /// holds any Option, even an empty one, replaces the member. The new node is made by
        /// OraEmit and registered through TrackCopy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFileWithClobOrBinaryAndLobParameter Copy(
            Option<OraSecureBasicFileKeyword>? fileKeyw = null,
            Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml = default,
            Option<OraLobSegnameOrLobParameters>? lobClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null) {

            OraFileWithClobOrBinaryAndLobParameter node = OraEmit.Instance.CreateFileWithClobOrBinaryAndLobParameter(
                (fileKeyw.HasValue) ? fileKeyw.Value : this.FileKeyw,
                clobOrBinaryXml.Kind == ChoiceKind.None? ClobOrBinaryXml : clobOrBinaryXml,
                (lobClause.HasValue) ? lobClause.Value : this.LobClause
            );
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies ctx to each child in slot order and rebuilds the node through OraEmit from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateFileWithClobOrBinaryAndLobParameter(
                ctx.Apply(FileKeyw),
                ctx.Apply(ClobOrBinaryXml),
                ctx.Apply(LobClause));
        }

        /// <summary>
        /// Mutable counterpart of the node. When created from an origin it starts with that
        /// origin's members, and BuildImpl then returns a copy of the origin. Without an origin,
        /// BuildImpl asks the emitter for a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFileWithClobOrBinaryAndLobParameter> {
            public Builder(OraFileWithClobOrBinaryAndLobParameter origin = null)
            : base(origin) {
                // Present Options are unwrapped into plain fields. Absent ones leave fileKeyw null
                // and lobClause unset.
                if (origin is not null) {
                    if (origin.FileKeyw.HasValue) {
                        this.fileKeyw = origin.FileKeyw.Value;
                    }
                    this.clobOrBinaryXml = origin.ClobOrBinaryXml;
                    if (origin.LobClause.HasValue) {
                        this.lobClause.Value = origin.LobClause.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.FileWithClobOrBinaryAndLobParameter; } }
            private OraSecureBasicFileKeyword fileKeyw;

            public OraSecureBasicFileKeyword FileKeyw {
                get { return this.fileKeyw; }
                set { this.fileKeyw = value; SetModified(); }
            }
            private Choice<SqlKeyword, OraBinaryXml> clobOrBinaryXml;
            private ChoiceBuilder<SqlKeyword, OraBinaryXml> clobOrBinaryXmlBuilder;

            /// <summary>
            /// Wraps the current choice in a ChoiceBuilder the first time this is read. Once that
            /// builder exists, BuildImpl builds from it instead of from the stored choice.
            /// </summary>
            public ChoiceBuilder<SqlKeyword, OraBinaryXml> ClobOrBinaryXmlBuilder {
                get { return this.clobOrBinaryXmlBuilder ?? (this.clobOrBinaryXmlBuilder = CreateChoiceBuilder(clobOrBinaryXml)); }
            }

            public Choice<SqlKeyword, OraBinaryXml> ClobOrBinaryXml {
                get { return this.clobOrBinaryXml; }
                set {
                    // A builder without an origin rejects an empty choice straight away, because
                    // that member is required. With an origin the value is accepted. Assigning
                    // also drops any cached ChoiceBuilder, so it cannot override the new value at
                    // build time.
                    if (this.Origin is null && value.Value is null) {
                        throw new ArgumentNullException("value", "ClobOrBinaryXml value can't be null.");
                    }
                    this.clobOrBinaryXml = value; SetModified();
                    this.clobOrBinaryXmlBuilder = null;
                }
            }
            /// <summary>
            /// Holds either a plain value or a child builder for the LOB clause. BuildImpl uses the
            /// child builder's result when one is set and falls back to the value otherwise.
            /// </summary>
            private BaseBuilder.Member<OraLobSegnameOrLobParameters> lobClause;

            public OraLobSegnameOrLobParameters LobClause {
                get { return this.lobClause.Value; }
                set { this.lobClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the nested builder for the LOB clause through GetBuilder on the lobClause
            /// member, using the given factory.
            /// </summary>
            public TBuilder GetLobClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraLobSegnameOrLobParameters where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.lobClause);
            }

            public OraLobSegnameOrLobParameters.Builder GetLobClauseBuilder() {
                return this.GetLobClauseBuilder<OraLobSegnameOrLobParameters, OraLobSegnameOrLobParameters.Builder>(OraLobSegnameOrLobParameters.Factory);
            }

            public void SetLobClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraLobSegnameOrLobParameters {
                this.lobClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the lobClause member through a proxy. The accessor returns a ref to the
            /// field and is cached in a static shared by all builders of this type.
            /// </summary>
            public MemberProxy<OraLobSegnameOrLobParameters> GetLobClauseSlot() {
                return CreateMemberProxy(this, accessor_LobClause ?? (accessor_LobClause = new MemberAccessor<OraLobSegnameOrLobParameters, OraFileWithClobOrBinaryAndLobParameter.Builder>(builder => ref builder.lobClause)));
            }

            [SuppressMessage("Microsoft.Usage", "CA1802:UseLiteralsWhereAppropriate", MessageId="1")]
            [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
            private static BaseBuilder.MemberAccessor<OraLobSegnameOrLobParameters, OraFileWithClobOrBinaryAndLobParameter.Builder> accessor_LobClause;

            /// <summary>
            /// With an origin, every member is handed to Copy as a present Option?. fileKeyw is
            /// cast and the LOB clause is wrapped with Option.New, so the copy takes the builder's
            /// state and does not fall back to the origin's members.
            /// </summary>
            protected override OraFileWithClobOrBinaryAndLobParameter BuildImpl() {
                if (this.Origin is not null) {
                    OraFileWithClobOrBinaryAndLobParameter origin = this.Origin;
                    var fileKeyw = (Option<OraSecureBasicFileKeyword>?) this.fileKeyw;
                    // Building the cached ChoiceBuilder also writes the result back into
                    // clobOrBinaryXml, so later reads of the property see the built choice.
                    var clobOrBinaryXml = 
                        this.clobOrBinaryXmlBuilder is not null ? 
                            this.clobOrBinaryXml = this.clobOrBinaryXmlBuilder.Build() : 
                            this.clobOrBinaryXml;
                    var lobClause = (Option<OraLobSegnameOrLobParameters>?) Option.New<OraLobSegnameOrLobParameters>(
                        this.lobClause.Builder?.Build() ?? this.lobClause.Value
                        
                    );
                    return origin.Copy(fileKeyw, clobOrBinaryXml, lobClause, this.CopyTrackerToken);
                }
                // Without an origin the emitter builds a fresh node, and an ArgumentNullException
                // from it is rethrown as the builder's missing-member exception.
                try {
                    OraEmit factory = OraEmit.Instance;
                    var clobOrBinaryXml = 
                        this.clobOrBinaryXmlBuilder is not null ? 
                            this.clobOrBinaryXml = this.clobOrBinaryXmlBuilder.Build():
                            this.clobOrBinaryXml;
                    
                    return factory.FileWithClobOrBinaryAndLobParameter(
                        clobOrBinaryXml,
                        fileKeyw,
                        this.lobClause.Builder?.Build() ?? this.lobClause.Value
                    );
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
