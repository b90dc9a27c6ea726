/*
 * Represents an Oracle JSON_OBJECT call as an expression node with four slots: the keyword, the
 * opening parenthesis, optional content and the closing parenthesis. The keyword and both
 * parentheses are required by MemberValidation, while the content is an Option that may be empty.
 * The static constructor takes InitToken from OraLanguageServices, and every instance constructor
 * reads it. The Serializer writes the four members in slot order and rebuilds the node from them
 * through the unvalidated filler constructor. Copy and Replace create new nodes through
 * OraEmit.Instance, and the nested Builder tracks only the content, as either a value or a child
 * builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
    public class OraJsonObjectFunction : SqlExpr, IOraAst {
    #region BOILERPLATE

        /// <summary>
        /// Only the keyword and the two parentheses are checked; jsonObjectContent is an Option and
        /// may legitimately hold no value.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "jsonObjectContent"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "lpar"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "json_Object"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "rpar"),
         ExcludeFromCodeCoverage]
        internal OraJsonObjectFunction(
            OraKeyword json_Object,
            SqlPunctuator lpar,
            Option<OraJsonObjectContent> jsonObjectContent,
            SqlPunctuator rpar
            ) : this(MemberValidation(json_Object, lpar, rpar)? json_Object : null, lpar, jsonObjectContent, rpar, 0) {}

        /// <summary>
        /// The members are checked in order: keyword, then opening parenthesis, then closing
        /// parenthesis, and the first null one is reported. For example, if both parentheses are
        /// null, the exception names "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraKeyword json_Object,
            SqlPunctuator lpar,
            SqlPunctuator rpar
            ) {
            string paramName = 
                json_Object == null? "Json_Object" :
                lpar == null? "Lpar" :
                rpar == null? "Rpar" :
            null;
            #pragma warning disable 0252
            if (paramName != null) throw new ArgumentNullException(paramName,
                $"OraJsonObjectFunction must not contain null members.");
            #pragma warning restore 0252
            return true;
        }

        /// <summary>
        /// Stores all four members as given, with no null check; the serializer's CreateObject
        /// calls it with filler 0.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "__filler"),
         ExcludeFromCodeCoverage]
        protected OraJsonObjectFunction(
            OraKeyword json_Object,
            SqlPunctuator lpar,
            Option<OraJsonObjectContent> jsonObjectContent, 
            SqlPunctuator rpar,
            int __filler) : base(0) {
            // Reads the static InitToken and discards the value; every instance constructor does
            // the same.
            _ = InitToken;
            this.Json_Object = json_Object;
            this.Lpar = lpar;
            this.JsonObjectContent = jsonObjectContent;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates the required members, then passes them to the located constructor with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonObjectFunction(
            OraKeyword json_Object,
            SqlPunctuator lpar,
            Option<OraJsonObjectContent> jsonObjectContent, 
            SqlPunctuator rpar,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(json_Object, lpar, rpar)? json_Object : null, lpar, jsonObjectContent, rpar) {}

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectFunction(
            ref LocationInfo locationInfo,
            OraKeyword json_Object,
            SqlPunctuator lpar,
            Option<OraJsonObjectContent> jsonObjectContent, 
            SqlPunctuator rpar
            ) : base(ref locationInfo, false) {
            _ = InitToken;
            this.Json_Object = json_Object;
            this.Lpar = lpar;
            this.JsonObjectContent = jsonObjectContent;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectFunction(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// A node built from a location alone is flagged as an error node; NodeFactory uses it for
        /// that purpose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectFunction(PlainAtom node) : base(node) { _ = InitToken; }

        /// <summary>
        /// Copies OraLanguageServices.InitToken into this class's InitToken field.
        /// </summary>
        static OraJsonObjectFunction() {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.JsonObjectFunction; } }

        /// <summary>
        /// Reports Primary precedence for the whole call expression.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }

        /// <summary>
        /// The slots follow source order: keyword, opening parenthesis, content, closing
        /// parenthesis. The content slot is filled by its Option itself, index 4 and above throw,
        /// and the count matches SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
            case 0: return slot.Fill(Json_Object);
            case 1: return slot.Fill(Lpar);
            case 2: return this.JsonObjectContent.Fill(ref slot);
            case 3: return slot.Fill(Rpar);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #region Factory

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static factory field after
        /// that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonObjectFunction, Builder> Factory { 
            get { 
                return factory ?? (factory = new NodeFactory()); 
            } 
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonObjectFunction, Builder> {
            protected override OraJsonObjectFunction CreateErrorNode(ref LocationInfo location) {
                return new OraJsonObjectFunction(ref location);
            }

            protected override OraJsonObjectFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraJsonObjectFunction(text);
            }

            public override Builder CreateBuilder(OraJsonObjectFunction node) {
                return new Builder(node);
            }
        }

        #endregion
        #region FIELDS

        /// <summary>NodeName is the name of the OraJsonObjectFunction production</summary>
        public const string NodeName = "JsonObjectFunction";
        public readonly OraKeyword Json_Object;
        public readonly SqlPunctuator Lpar;
        public readonly Option<OraJsonObjectContent> JsonObjectContent;
        public readonly SqlPunctuator Rpar;

        private static readonly Nil InitToken;

        private static NodeFactory factory;
        #endregion FIELDS
        /// <summary>
        /// Key under which the Serializer registers this node type.
        /// </summary>
        const long uniqueKey = 639276723779743582L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonObjectFunction> {
            #region ISerializerDelegate<AstNode> Members

            public override long Key { get { return OraJsonObjectFunction.uniqueKey; } }

            /// <summary>
            /// The write order must match CreateObject's read order, or members would be read back
            /// into the wrong positions.
            /// </summary>
            protected override void WriteChildren(OraJsonObjectFunction node, SerializerContext ctx) {
                ctx.Write<OraKeyword>(node.Json_Object);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.JsonObjectContent.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the four reads happen in the order
            /// WriteChildren wrote them. The filler constructor skips MemberValidation.
            /// </summary>
            protected override OraJsonObjectFunction CreateObject(SerializerContext ctx) {
                return new OraJsonObjectFunction((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<OraJsonObjectContent>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }

            #endregion
        }

        /// <summary>
        /// Only the content can be replaced; the keyword and parentheses are always taken from this
        /// node. A null argument keeps the current content, while any Option, including one with no
        /// value, replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJsonObjectFunction Copy(
            [AllowNull]Option<OraJsonObjectContent>? jsonObjectContent = null,
            ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateJsonObjectFunction(
                this.Json_Object,
                this.Lpar,
                jsonObjectContent ?? this.JsonObjectContent,
                this.Rpar
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to each of the four members and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateJsonObjectFunction(
                ctx.Apply<OraKeyword>(this.Json_Object),
                ctx.Apply<SqlPunctuator>(this.Lpar),
                ctx.Apply<OraJsonObjectContent>(this.JsonObjectContent),
                ctx.Apply<SqlPunctuator>(this.Rpar)
            );
        }

        #region SERVICES

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        #endregion
        #region BUILDER

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonObjectFunction> {
            /// <summary>
            /// Holds either a content value or a child builder for it; BuildImpl prefers the
            /// builder's result.
            /// </summary>
            private Member<OraJsonObjectContent> jsonObjectContent;

            #region constructors

            /// <summary>
            /// Only content is copied from the origin, and only when the origin has some; the
            /// keyword and parentheses are not kept in the builder.
            /// </summary>
            public Builder(OraJsonObjectFunction origin = null) : base(origin) {
                if (origin != null) { 
                    if(origin.JsonObjectContent.HasValue) {
                        this.jsonObjectContent.Value = origin.JsonObjectContent.Value; 
                    }
                }
            }

            #endregion
            #region members

            // TypeId is the ID of the OraJsonObjectFunction node type.
            public override int TypeId { get { return OraConstants.JsonObjectFunction; } }

            public OraJsonObjectContent JsonObjectContent { 
                get { return jsonObjectContent.Value; } 
                set { this.jsonObjectContent.SetValue(value, this); }
            }

            /// <summary>
            /// Passes the member by reference, so the builder produced by the factory is stored in
            /// jsonObjectContent.
            /// </summary>
            public TBuilder GetJsonObjectContentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraJsonObjectContent where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<OraJsonObjectContent, TNode, TBuilder>(factory, ref this.jsonObjectContent);
            }

            public void SetJsonObjectContentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraJsonObjectContent {
                this.jsonObjectContent.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<OraJsonObjectContent> GetJsonObjectContentSlot() {
                // The ref-returning lambda lets the proxy read and write this builder's
                // jsonObjectContent field directly.
                return BaseBuilder.CreateMemberProxy<Builder, OraJsonObjectContent>(this, (Builder _this) => ref _this.jsonObjectContent);
            }

            /// <summary>
            /// A built child builder wins over the stored value. With an origin, the result is
            /// wrapped in Option.New and given to Copy, which keeps the origin's keyword and
            /// parentheses. Without an origin, only the content and the builder's Comments go to
            /// OraEmit, and an ArgumentNullException becomes a missing-member exception.
            /// </summary>
            protected override OraJsonObjectFunction BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        jsonObjectContent: Option.New(jsonObjectContent.Builder?.Build() ?? this.jsonObjectContent.Value),
                        trackerTokenSource: CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.JsonObjectFunction(
                        jsonObjectContent: jsonObjectContent.Builder?.Build() ?? this.jsonObjectContent.Value,
                        comments: this.Comments
                    );
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }

        #endregion
    #endregion
    }
}
