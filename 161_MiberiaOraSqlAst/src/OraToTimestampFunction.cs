/*
 * Represents one ToTimestamp function call as an immutable syntax node with six children in a
 * fixed order: keyword, left paren, the expression to convert, an optional default clause, an
 * optional format/NLS parameter and a right paren. Changes go through the nested Builder, which
 * either copies its origin node or asks OraEmit to create a fresh node. GetSlot, the Serializer,
 * Copy and Replace all visit the children in that same order. Serialization writes the children in
 * turn and reads them back through the unvalidated manual constructor.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public class OraToTimestampFunction : SqlExpr, IOraAst
    {
        /// <summary>
        /// Keyword, Lpar, ExprToConvert and Rpar are required and are checked for null by the
        /// validating constructors; the two Option fields below may be empty.
        /// </summary>
        public readonly OraToTimestampKeyword Keyword;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr ExprToConvert;
        public readonly Option<OraToFunctionDefault> DefaultTimestamp;
        public readonly Option<OraToFunctionFormatNLSParam> FormatNlsparam;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ToTimestampFunction";

        /// <summary>
        /// Each instance constructor reads this field. The static constructor fills it from
        /// OraLanguageServices.InitToken, so that class is initialized before any node of this type
        /// is built.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, so serialized data can be matched back to this node
        /// type; it must stay stable for stored data to remain readable.
        /// </summary>
        private const long uniqueKey = 639276723779836239;

        static OraToTimestampFunction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        #region Construction

        #region External factory

        [ExcludeFromCodeCoverage]
        public static new Factory<OraToTimestampFunction, Builder> Factory
        {
            // Created on first access and cached in the static field for every later call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraToTimestampFunction, Builder>
        {
            /// <summary>
            /// Error nodes carry only a location or raw text and leave every member field unset.
            /// </summary>
            protected override OraToTimestampFunction CreateErrorNode(ref LocationInfo location)
            {
                return new OraToTimestampFunction(ref location);
            }

            protected override OraToTimestampFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraToTimestampFunction(text);
            }

            public override Builder CreateBuilder(OraToTimestampFunction node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraToTimestampFunction>
        {
            private OraToTimestampKeyword keyword;

            private Member<SqlExpr> exprToConvert;
            private Member<OraToFunctionDefault> defaultTimestamp;
            private Member<OraToFunctionFormatNLSParam> formatNlsparam;

            /// <summary>
            /// Copying the origin fills the optional members only when they hold a value, so an
            /// empty Option in the origin leaves the builder slot with no value.
            /// </summary>
            public Builder(OraToTimestampFunction origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;

                    exprToConvert.Value = origin.ExprToConvert;
                    if (origin.DefaultTimestamp.HasValue) defaultTimestamp.Value = origin.DefaultTimestamp.Value;
                    if (origin.FormatNlsparam.HasValue) formatNlsparam.Value = origin.FormatNlsparam.Value;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.ToTimestampFunction; }
            }

            public OraToTimestampKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // A null keyword is rejected only when there is no Origin. With an Origin,
                    // BuildImpl passes null to Copy, which then keeps the origin's keyword.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            public SqlExpr ExprToConvert
            {
                get { return exprToConvert.Value; }
                // Unlike the optional members, the expression to convert may never be set to null,
                // with or without an Origin.
                set { exprToConvert.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ExprToConvert value can't be null."), this); }
            }


            /// <summary>
            /// Hands out a child builder for the expression slot through the base GetBuilder, using
            /// the given factory; BuildImpl later reads the slot with exprToConvert.GetValue().
            /// </summary>
            public TBuilder GetExprToConvertBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref exprToConvert);
            }

            public void SetExprToConvertBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                exprToConvert.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the private field through a ref-returning lambda, so edits made
            /// through it change this builder's own slot.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprToConvertSlot()
            {
                return CreateMemberProxy(this,
                    new MemberAccessor<SqlExpr, Builder>(builder => ref builder.exprToConvert));
            }

            public OraToFunctionDefault DefaultTimestamp
            {
                get { return defaultTimestamp.Value; }
                set { defaultTimestamp.SetValue(value, this); }
            }

            public TBuilder GetDefaultTimestampBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraToFunctionDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraToFunctionDefault, TNode, TBuilder>(factory, ref defaultTimestamp);
            }

            public void SetDefaultTimestampBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraToFunctionDefault
            {
                defaultTimestamp.SetBuilder(builder, this);
            }

            public MemberProxy<OraToFunctionDefault> GetDefaultTimestampSlot()
            {
                return CreateMemberProxy(this,
                    new MemberAccessor<OraToFunctionDefault, Builder>(builder => ref builder.defaultTimestamp));
            }

            public OraToFunctionFormatNLSParam FormatNlsparam
            {
                get { return formatNlsparam.Value; }
                set { formatNlsparam.SetValue(value, this); }
            }

            public TBuilder GetFormatNlsparamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraToFunctionFormatNLSParam
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraToFunctionFormatNLSParam, TNode, TBuilder>(factory, ref formatNlsparam);
            }

            public void SetFormatNlsparamBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraToFunctionFormatNLSParam
            {
                formatNlsparam.SetBuilder(builder, this);
            }

            public MemberProxy<OraToFunctionFormatNLSParam> GetFormatNlsparamSlot()
            {
                return CreateMemberProxy(this,
                    new MemberAccessor<OraToFunctionFormatNLSParam, Builder>(builder => ref builder.formatNlsparam));
            }


            protected override OraToTimestampFunction BuildImpl()
            {
                // For an optional member with no value in the builder, null is passed, and Copy
                // then keeps the origin's member. Otherwise the member's pending builder is built,
                // or its plain value is used, and the result is wrapped in Option.New. For
                // example, if only ExprToConvert was changed, both Option arguments are null and
                // the origin's clauses carry over unchanged.
                if (Origin != null)
                    return Origin.Copy(keyword, exprToConvert.GetValue(), defaultTimestamp.HasValue ? (Option.New(defaultTimestamp.Builder?.Build() ?? defaultTimestamp.Value)) : (Option<OraToFunctionDefault>?)null, formatNlsparam.HasValue ? (Option.New(formatNlsparam.Builder?.Build() ?? formatNlsparam.Value)) : (Option<OraToFunctionFormatNLSParam>?)null, CopyTrackerToken);

                // Without an Origin, the node is created from scratch, and any required member
                // still missing surfaces as an ArgumentNullException from OraEmit.
                try
                {
                    return OraEmit.Instance.ToTimestampFunction(keyword, exprToConvert.GetValue(), defaultTimestamp.Builder?.Build() ?? defaultTimestamp.Value, formatNlsparam.Builder?.Build() ?? formatNlsparam.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // The null-argument failure is rethrown as the builder's missing-member
                    // exception, built from the original exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Ranks this call at additive precedence for the base expression logic that uses this
        /// value.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Additive; } }

        #region Constructors

        //constructor for fixed nodes
        internal OraToTimestampFunction(
            OraToTimestampKeyword keyword , SqlPunctuator lpar , SqlExpr exprToConvert , Option<OraToFunctionDefault> defaultTimestamp , Option<OraToFunctionFormatNLSParam> formatNlsparam , SqlPunctuator rpar) :
            this( MemberValidation(keyword, lpar, exprToConvert, rpar) ? keyword:null,lpar , exprToConvert , defaultTimestamp , formatNlsparam , rpar , 0
            )
        { /* empty body */ }
        /// <summary>
        /// Validates that no members are null. In families with many members,
        /// this method is used to do a batch test in the body of the constructor 
        /// so that other members can be optimized as assigned directly from the constructor
        /// arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraToTimestampKeyword keyword, SqlPunctuator lpar, SqlExpr exprToConvert, SqlPunctuator rpar)
        {
            // The first null among the required members is reported in the order Keyword, Lpar,
            // ExprToConvert, Rpar; for example, if both lpar and rpar are null, "Lpar" is named.
            // The Option members are not checked. Because the method either throws or returns
            // true, the calling constructors' conditional always passes the keyword through.
            string nullMember =
            keyword == null ? "Keyword" :
            lpar == null ? "Lpar" :
            exprToConvert == null ? "ExprToConvert" :
            rpar == null ? "Rpar" :
            null;
            // The member name becomes the exception's parameter name, so callers can see which
            // child was missing.
            if (nullMember != null) throw new ArgumentNullException(nullMember, "OraToTimestampFunction must not contain null members.");
            return true;
        }
        
        //manual constructor
        [ExcludeFromCodeCoverage]
        protected OraToTimestampFunction(
            OraToTimestampKeyword keyword, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultTimestamp, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar, int __filler) : base(0)
        {
            // The comparison has no effect of its own; it only touches the static field before the
            // members are assigned.
            if (InitToken == null) { /* force static class to initalize */ }
            // This constructor assigns members without validation. The Serializer uses it, and the
            // trailing int parameter only tells it apart from the validating constructor with the
            // same member list.
            this.Keyword = keyword;
            Lpar =lpar;
            ExprToConvert =exprToConvert;
            DefaultTimestamp =defaultTimestamp;
            FormatNlsparam =formatNlsparam;
            Rpar =rpar;
        }
        //with location info and error
        [ExcludeFromCodeCoverage]
        internal OraToTimestampFunction(
            OraToTimestampKeyword keyword , SqlPunctuator lpar , SqlExpr exprToConvert , Option<OraToFunctionDefault> defaultTimestamp , Option<OraToFunctionFormatNLSParam> formatNlsparam , SqlPunctuator rpar , ref LocationInfo locationInfo) : 
            this( ref locationInfo , MemberValidation(keyword, lpar, exprToConvert, rpar) ? keyword:null, lpar , exprToConvert , defaultTimestamp , formatNlsparam , rpar
            )
        { /* empty body */ }
        [ExcludeFromCodeCoverage]
        protected OraToTimestampFunction(
            ref LocationInfo locationInfo, 
            OraToTimestampKeyword keyword, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultTimestamp, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar) : base(ref locationInfo , false)
        {
            // Same assignments as the manual constructor, but the base receives the location and a
            // false error flag, so the node is a normal node with a position.
            if (InitToken == null) { /* force static class to initalize */ }
            this.Keyword = keyword;
            Lpar =lpar;
            ExprToConvert =exprToConvert;
            DefaultTimestamp =defaultTimestamp;
            FormatNlsparam =formatNlsparam;
            Rpar =rpar;
        }
        [ExcludeFromCodeCoverage]
        protected OraToTimestampFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // The caller chooses whether the location-only node is marked as an error.
            if (InitToken == null) { /* force static class to initalize */ }
        }

        //with factory args
        [ExcludeFromCodeCoverage]
        protected internal OraToTimestampFunction(Sequence<PlainAtom> text) : base(text)
        {
            // Builds an error node from raw text; it is used by the factory's
            // CreateErrorNode(text).
            if (InitToken == null) { /* force static class to initalize */ }
        }

        [ExcludeFromCodeCoverage]
        protected internal OraToTimestampFunction(ref LocationInfo locationInfo) : base(ref locationInfo , true)
        {
            // Always passes true to the base, so a node built this way is an error node without
            // members; the factory uses it for CreateErrorNode(location).
            if (InitToken == null) { /* force static class to initalize */ }
        }
        //Constructor for deserialization
        [ExcludeFromCodeCoverage]
        protected OraToTimestampFunction(PlainAtom node) : base(node)
        {
            // Leaves member fields unset and passes the stored atom to the base constructor.
            if (InitToken == null) { /* force static class to initalize */ }
        }

        #endregion

        #endregion

        #region ASTNode method overrides


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ToTimestampFunction; }
        }



        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order, 0 to 5, matching SlotCount, the Serializer and
            // Replace. The Option members fill the slot themselves, so an empty clause is handled
            // by the Option type.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(ExprToConvert);
                case 3: return DefaultTimestamp.Fill(ref slot);
                case 4: return FormatNlsparam.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                // Any index outside 0..5 is rejected rather than ignored.
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot; adding a member means updating both, plus
            // the Serializer, Copy and Replace.
            get { return 6; }
        }



        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a
        /// composition container can find it without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraToTimestampFunction>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here defines the stream layout, and CreateObject must read in
            /// exactly this order: required children through ctx.Write, Options through their own
            /// Serialize.
            /// </summary>
            protected override void WriteChildren(OraToTimestampFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Lpar);
                ctx.Write(node.ExprToConvert);
                node.DefaultTimestamp.Serialize(ctx);
                node.FormatNlsparam.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override OraToTimestampFunction CreateObject(SerializerContext ctx)
            {
                // The six reads mirror WriteChildren one by one; the trailing 0 selects the manual
                // constructor, so deserialized children are not null-checked again.
                return new OraToTimestampFunction((OraToTimestampKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<OraToFunctionDefault>.Read(ctx), Option<OraToFunctionFormatNLSParam>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
      
        [ExcludeFromCodeCoverage]
        public OraToTimestampFunction Copy(
            OraToTimestampKeyword keyword = null, SqlExpr exprToConvert = null, Option<OraToFunctionDefault>? defaultTimestamp = default, Option<OraToFunctionFormatNLSParam>? formatNlsparam = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's value. Lpar and Rpar cannot be replaced and always
            // come from this node. For the Option? parameters, null means "keep", while a supplied
            // Option, even an empty one, replaces the member. For example, Copy(exprToConvert: e)
            // keeps the keyword and both clauses and swaps only the expression.
            var copy = OraEmit.Instance.CreateToTimestampFunction(
                /*Keyword*/(keyword == null)? this.Keyword: keyword ,
                /*Lpar*/Lpar,
                /*ExprToConvert*/exprToConvert ?? ExprToConvert,
                /*DefaultTimestamp*/defaultTimestamp ?? DefaultTimestamp,
                /*FormatNlsparam*/formatNlsparam ?? FormatNlsparam,
                /*Rpar*/Rpar
               );
            // Records the new node as a copy of this one, through the given token source, before
            // it is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child, the parentheses included, goes through the replacer
            // context, and the node is rebuilt from the results.
            return OraEmit.Instance.CreateToTimestampFunction(
                /*Keyword*/ctx.Apply(Keyword),
                /*Lpar*/ctx.Apply(Lpar),
                /*ExprToConvert*/ctx.Apply(ExprToConvert),
                /*DefaultTimestamp*/ctx.Apply(DefaultTimestamp),
                /*FormatNlsparam*/ctx.Apply(FormatNlsparam),
                /*Rpar*/ctx.Apply(Rpar)
               );
        }
       

        #endregion
        /// <summary>
        /// Links the node to the shared OraLanguageServices instance, the same class whose
        /// InitToken is read at static initialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    }
}
