/*
 * Defines the immutable syntax-tree node for an XMLFOREST call: the keyword and opening
 * parenthesis, then an optional namespaces declaration with its own optional comma, a
 * comma-separated list of element-value expressions, an optional on-null option and returning
 * clause, and the closing parenthesis. The internal constructors reject a null keyword,
 * parenthesis or value list before any field is set, while the protected ones assign without
 * checks. GetSlot, the Serializer and Replace all visit the eight members in the same source
 * order, and that order must stay identical across them. Builder keeps editable copies of the
 * optional members and the value list, and BuildImpl turns them into a node either through Copy on
 * an origin node or through TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the [XMLFOREST] function.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TdXmlForest
       : SqlExpr, IT12DataAst
    {
        #region Constants

        /// <summary>
        /// Also reported as the parameter name when MemberValidation finds the keyword missing.
        /// </summary>
        public const string NodeName = "XmlForest";

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723623662104L;

        #endregion
        #region Members

        public readonly TdKeyword XmlForest;
        public readonly SqlPunctuator Lpar;
        public readonly Option<SqlXmlNamespacesDeclaration> Namespaces;
        /// <summary>
        /// Kept separate from Namespaces, and exposed by Builder as a bool? rather than as a
        /// punctuator.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        public readonly Sequence<SqlExpr, SqlComma> ForestElementValue;
        public readonly Option<TdOptionOnNull> OptionOnNull;
        public readonly Option<SqlReturning> Returning;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Set by the static constructor from TdLanguageServices.InitToken and read by every
        /// instance constructor, so creating any node first forces TdLanguageServices to be
        /// initialized.
        /// </summary>
        private static readonly Nil InitToken;

        #endregion
        #region Constructors

        static TdXmlForest()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes xmlForest
        /// on. The trailing 0 selects the protected overload that takes __filler.
        /// </summary>
        internal TdXmlForest(TdKeyword xmlForest, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> namespaces, Option<SqlPunctuator> comma, Sequence<SqlExpr, SqlComma> forestElementValue, Option<TdOptionOnNull> optionOnNull, Option<SqlReturning> returning, SqlPunctuator rpar)
            : this(MemberValidation(xmlForest, lpar, forestElementValue, rpar) ? xmlForest: null, lpar, namespaces, comma, forestElementValue, optionOnNull, returning, rpar, 0)
        {
        }

        private static bool MemberValidation(TdKeyword xmlForest, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> forestElementValue, SqlPunctuator rpar)
        {
            // Checks the keyword, Lpar, ForestElementValue and Rpar in that order and reports only
            // the first null one. For example, if both lpar and rpar are null, the exception names
            // "Lpar". The optional members are never checked.
            var memberName = xmlForest is null ? NodeName : lpar is null ? nameof(Lpar) : forestElementValue is null ? nameof(ForestElementValue) : rpar is null ? nameof(Rpar) : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "TdXmlForest must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the members without validation. It is reached from the validating internal
        /// constructor and from Serializer.CreateObject.
        /// </summary>
        protected TdXmlForest(TdKeyword xmlForest, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> namespaces, Option<SqlPunctuator> comma, Sequence<SqlExpr, SqlComma> forestElementValue, Option<TdOptionOnNull> optionOnNull, Option<SqlReturning> returning, SqlPunctuator rpar, Int32 __filler) : base(0)
        {
            _ = InitToken;
            this.XmlForest = xmlForest;
            this.Lpar = lpar;
            this.Namespaces = namespaces;
            this.Comma = comma;
            this.ForestElementValue = forestElementValue;
            this.OptionOnNull = optionOnNull;
            this.Returning = returning;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Location-aware counterpart of the validating constructor, running the same
        /// MemberValidation before delegating.
        /// </summary>
        internal TdXmlForest(TdKeyword xmlForest, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> namespaces, Option<SqlPunctuator> comma, Sequence<SqlExpr, SqlComma> forestElementValue, Option<TdOptionOnNull> optionOnNull, Option<SqlReturning> returning, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xmlForest, lpar, forestElementValue, rpar) ? xmlForest: null, lpar, namespaces, comma, forestElementValue, optionOnNull, returning, rpar)
        {

        }

        protected TdXmlForest(ref LocationInfo locationInfo, TdKeyword xmlForest, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> namespaces, Option<SqlPunctuator> comma, Sequence<SqlExpr, SqlComma> forestElementValue, Option<TdOptionOnNull> optionOnNull, Option<SqlReturning> returning, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.XmlForest = xmlForest;
            this.Lpar = lpar;
            this.Namespaces = namespaces;
            this.Comma = comma;
            this.ForestElementValue = forestElementValue;
            this.OptionOnNull = optionOnNull;
            this.Returning = returning;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Leaves every member at its default value; only the location and error flag reach the
        /// base class.
        /// </summary>
        protected TdXmlForest(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for text, so all member fields keep their default
        /// values.
        /// </summary>
        protected internal TdXmlForest(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location, and always marks the node as an
        /// error.
        /// </summary>
        protected internal TdXmlForest(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected TdXmlForest(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Properties

        protected override int AstType => TdConstants.XmlForest;

        protected override Precedence Precedence => Precedence.Primary;

        #endregion
        #region Methods

        /// <summary>
        /// Maps slot indexes 0 to 7 onto the members in source order. Required members are filled
        /// through slot.Fill, while Option and Sequence members fill the slot themselves. Any index
        /// outside 0 to 7 throws.
        /// </summary>
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(XmlForest);
                case 1: return slot.Fill(Lpar);
                case 2: return Namespaces.Fill(ref slot);
                case 3: return Comma.Fill(ref slot);
                case 4: return ForestElementValue.Fill(ref slot);
                case 5: return OptionOnNull.Fill(ref slot);
                case 6: return Returning.Fill(ref slot);
                case 7: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        protected override int SlotCount => 8;

        #endregion
        #region Factory

        /// <summary>
        /// Supplies the base Factory with the two error-node constructors and with builders seeded
        /// from an existing node.
        /// </summary>
        private class NodeFactory : Factory<TdXmlForest, TdXmlForest.Builder>
        {
            protected override TdXmlForest CreateErrorNode(ref LocationInfo location)
            {
                return new TdXmlForest(ref location);
            }

            protected override TdXmlForest CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdXmlForest(text);
            }

            public override Builder CreateBuilder(TdXmlForest node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;

        public static Factory<TdXmlForest, TdXmlForest.Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion
        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serializer infrastructure can find
        /// it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdXmlForest>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly.
            /// </summary>
            protected override void WriteChildren(TdXmlForest node, SerializerContext ctx)
            {
                ctx.Write(node.XmlForest);
                ctx.Write(node.Lpar);
                node.Namespaces.Serialize(ctx);
                node.Comma.Serialize(ctx);
                node.ForestElementValue.Serialize(ctx);
                node.OptionOnNull.Serialize(ctx);
                node.Returning.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// The trailing 0 selects the protected constructor, so MemberValidation does not run
            /// on deserialized members.
            /// </summary>
            protected override TdXmlForest CreateObject(SerializerContext ctx)
            {
                return new TdXmlForest
                    (
                        (TdKeyword)ctx.Read(),
                        (SqlPunctuator)ctx.Read(),
                        Option<SqlXmlNamespacesDeclaration>.Read(ctx),
                        Option<SqlPunctuator>.Read(ctx),
                        Sequence<SqlExpr, SqlComma>.Read(ctx),
                        Option<TdOptionOnNull>.Read(ctx),
                        Option<SqlReturning>.Read(ctx),
                        (SqlPunctuator)ctx.Read(),
                        0
                    );
            }
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdXmlForest>
        {
            /// <summary>
            /// Each Member holds either a plain value or a nested builder, and BuildImpl prefers
            /// the builder's result when one is set.
            /// </summary>
            private Member<SqlXmlNamespacesDeclaration> namespaces;
            /// <summary>
            /// null leaves the comma as decided by the origin or by TdEmit. true asks for a comma
            /// and false for none.
            /// </summary>
            private bool? comma;
            private Sequence<SqlExpr, SqlComma> forestElementValue;
            private SequenceBuilder<SqlExpr, SqlComma> forestElementValueBuilder;
            private Member<TdOptionOnNull> optionOnNull;
            private Member<SqlReturning> returning;

            /// <summary>
            /// With no origin, every field starts empty. The keyword and parentheses are never
            /// copied, because Copy reuses the origin's own tokens.
            /// </summary>
            public Builder(TdXmlForest origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Namespaces.HasValue) this.namespaces.Value = origin.Namespaces.Value;
                    // Always stores true here, since this line runs only when the origin has a
                    // comma.
                    if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                    this.forestElementValue = origin.ForestElementValue;
                    if (origin.OptionOnNull.HasValue) this.optionOnNull.Value = origin.OptionOnNull.Value;
                    if (origin.Returning.HasValue) this.returning.Value = origin.Returning.Value;
                }
            }

            public override Int32 TypeId => TdConstants.XmlForest;

            public SqlXmlNamespacesDeclaration Namespaces
            {
                get { return namespaces.Value; }
                set { namespaces.SetValue(value, this); }
            }

            public TBuilder GetNamespacesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlXmlNamespacesDeclaration where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref namespaces);
            }

            public SqlXmlNamespacesDeclaration.Builder GetNamespacesBuilder()
            {
                return GetNamespacesBuilder(SqlXmlNamespacesDeclaration.Factory);
            }

            public void SetNamespacesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlXmlNamespacesDeclaration
            {
                namespaces.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reads and writes the namespaces field through a by-ref accessor, so edits
            /// through the proxy change this builder.
            /// </summary>
            public MemberProxy<SqlXmlNamespacesDeclaration> GetNamespacesSlot()
            {
                return CreateMemberProxy(this, _ => ref _.namespaces);
            }

            public bool? Comma
            {
                get { return comma; }
                set { comma = value; SetModified(); }
            }

            public SequenceBuilder<SqlExpr, SqlComma> ForestElementValueBuilder
            {
                // Created lazily from the current sequence. Once created, BuildImpl uses its Build
                // result instead of forestElementValue.
                get { return forestElementValueBuilder ?? (forestElementValueBuilder = CreateSequenceBuilder(forestElementValue)); }
            }

            public Sequence<SqlExpr, SqlComma> ForestElementValue
            {
                get { return forestElementValue; }
                // Clearing the sequence builder makes sure the value assigned here is the one that
                // gets built.
                set { forestElementValue = value; SetModified(); forestElementValueBuilder = null; }
            }

            public TdOptionOnNull OptionOnNull
            {
                get { return optionOnNull.Value; }
                set { optionOnNull.SetValue(value, this); }
            }

            public TBuilder GetOptionOnNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOptionOnNull where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref optionOnNull);
            }

            public void SetOptionOnNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOptionOnNull
            {
                optionOnNull.SetBuilder(builder, this);
            }

            public MemberProxy<TdOptionOnNull> GetOptionOnNullSlot()
            {
                return CreateMemberProxy(this, _ => ref _.optionOnNull);
            }

            public SqlReturning Returning
            {
                get { return returning.Value; }
                set { returning.SetValue(value, this); }
            }

            public TBuilder GetReturningBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReturning where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref returning);
            }

            public void SetReturningBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturning
            {
                returning.SetBuilder(builder, this);
            }

            public MemberProxy<SqlReturning> GetReturningSlot()
            {
                return CreateMemberProxy(this, _ => ref _.returning);
            }

            /// <summary>
            /// With an origin, the node goes through Origin.Copy, so unchanged tokens are reused
            /// and the copy is tracked with CopyTrackerToken. Without one, TdEmit.XmlForest creates
            /// the node together with the builder's Comments. In both paths a nested builder's
            /// result takes precedence over the stored value.
            /// </summary>
            protected override TdXmlForest BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy
                    (
                        Option.New(namespaces.Builder?.Build() ?? namespaces.Value),
                        comma,
                        forestElementValueBuilder?.Build() ?? forestElementValue,
                        Option.New(optionOnNull.Builder?.Build() ?? optionOnNull.Value),
                        Option.New(returning.Builder?.Build() ?? returning.Value),
                        CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.XmlForest
                        (
                            namespaces.Builder?.Build() ?? namespaces.Value,
                            comma,
                            forestElementValueBuilder?.Build() ?? forestElementValue,
                            optionOnNull.Builder?.Build() ?? optionOnNull.Value,
                            returning.Builder?.Build() ?? returning.Value,
                            Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        // Turns a missing required member reported by TdEmit into the builder's
                        // own missing-member exception.
                        throw base.GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion

        #region Fluent API

        /// <summary>
        /// A null argument keeps the current member. The keyword and both parentheses are always
        /// reused, and the result is recorded through TrackCopy.
        /// </summary>
        public TdXmlForest Copy
        (
            Option<SqlXmlNamespacesDeclaration>? namespaces = default,
            bool? comma = default,
            Sequence<SqlExpr, SqlComma> forestElementValue = default(Sequence<SqlExpr, SqlComma>),
            Option<TdOptionOnNull>? optionOnNull = default,
            Option<SqlReturning>? returning = default,
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)
        )
        {
            var r = TdEmit.Instance.CreateXmlForest
            (
                XmlForest,
                Lpar,
                namespaces != null ? namespaces.Value : Namespaces,
                comma != null ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty) : Comma,
                forestElementValue ?? ForestElementValue,
                optionOnNull != null ? optionOnNull.Value : OptionOnNull,
                returning != null ? returning.Value : Returning,
                Rpar
            );
            // Records r as a copy of this node against the given token source.
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each member in slot order and builds a new node from the
            // results.
            return TdEmit.Instance.CreateXmlForest(ctx.Apply(XmlForest), ctx.Apply(Lpar), ctx.Apply(Namespaces), ctx.Apply(Comma), ctx.Apply(ForestElementValue), ctx.Apply(OptionOnNull), ctx.Apply(Returning), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        #endregion
    }
}
