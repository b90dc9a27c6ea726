/*
 * Models a CSUM call as a syntax-tree node with six children: the keyword, the left parenthesis,
 * the summed expression, a comma, a comma-separated sequence of sort directions, and the right
 * parenthesis. The public constructors check that every child is non-null and then pass them to
 * protected constructors that store them. The error-node constructors leave all six children null.
 * GetSlot, Replace and the Serializer all visit the children in the same fixed order, and
 * CreateObject reads them back in that order. Builder lets callers edit only the value and the
 * sort sequence; BuildImpl either copies an origin node or emits a new one through TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Keys = Miberia.AnsiSql.AST.SqlKeyword;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdCSumFunction : SqlExpr, IT12DataAst
    {
        /// <summary>
        /// These six fields hold the children in source order, and that order matches GetSlot
        /// indices 0 through 5.
        /// </summary>
        public readonly TdKeyword Csum;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Value;
        public readonly SqlPunctuator Comma;
        public readonly Sequence<SqlOrderDirection, SqlComma> SortExpression;
        public readonly SqlPunctuator Rpar;
        
        /// <summary>
        /// This field is created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this constant, so it identifies this node type in serialized
        /// data.
        /// </summary>
        private const long uniqueKey = 639276723623615361L;
        
        protected override Precedence Precedence {
            get {
                return Precedence.Primary;
            }
        }
        /// <summary>
        /// Validation runs inside the constructor initializer, before the chained constructor. It
        /// either throws or returns true, so the ternary always passes csum through unchanged. The
        /// trailing 0 selects the overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCSumFunction (TdKeyword csum, SqlPunctuator lpar, SqlExpr value, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
        : this (MemberValidation (csum, lpar, value, comma, sortExpression, rpar) ? csum : null, lpar, value, comma, sortExpression, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (TdKeyword csum, SqlPunctuator lpar, SqlExpr value, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null is reported; for
            // example, if both lpar and rpar are null, the ArgumentNullException names "Lpar".
            string missingMemberName = (null == csum) ? "Csum" : (null == lpar) ? "Lpar" : (null == value) ? "Value" : (null == comma) ? "Comma" : (null == sortExpression) ? "SortExpression" : (null == rpar) ? "Rpar" : null;
            if (missingMemberName != null)
                throw new ArgumentNullException (missingMemberName, "TdCSumFunction must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdCSumFunction (TdKeyword csum, SqlPunctuator lpar, SqlExpr value, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar, int __filler)
        : base (0)
        {
            // Reading the static InitToken makes sure TdLanguageServices.InitToken has been
            // evaluated before the node is used; the value itself is discarded.
            _ = InitToken;
            Csum = csum;
            Lpar = lpar;
            Value = value;
            Comma = comma;
            SortExpression = sortExpression;
            Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal TdCSumFunction (TdKeyword csum, SqlPunctuator lpar, SqlExpr value, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this (ref locationInfo, MemberValidation (csum, lpar, value, comma, sortExpression, rpar) ? csum : null, lpar, value, comma, sortExpression, rpar) { }
        /// <summary>
        /// This is the location-aware counterpart of the filler constructor; passing false to the
        /// base marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCSumFunction (ref LocationInfo locationInfo, TdKeyword csum, SqlPunctuator lpar, SqlExpr value, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
        : base (ref locationInfo, false)
        {
            _ = InitToken;
            Csum = csum;
            Lpar = lpar;
            Value = value;
            Comma = comma;
            SortExpression = sortExpression;
            Rpar = rpar;
        }
        /// <summary>
        /// This error constructor, like the text, PlainAtom and single-location ones below, sets
        /// none of the six children, so they stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCSumFunction (ref LocationInfo locationInfo, bool isError)
        : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdCSumFunction (Sequence<PlainAtom> text): base (text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// This constructor passes isError as true; NodeFactory uses it to create error nodes at a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCSumFunction (ref LocationInfo locationInfo): base (ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected TdCSumFunction (PlainAtom node): base (node)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdConstants.CSumFunction;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            // Index 4 hands the slot to the sequence so the sequence fills it itself, while every
            // other index fills one child. Any index outside 0 to 5 throws.
            switch (index) {
                case 0:
                    return slot.Fill (Csum);
                case 1:
                    return slot.Fill (Lpar);
                case 2:
                    return slot.Fill (Value);
                case 3:
                    return slot.Fill (Comma);
                case 4:
                    return SortExpression.Fill (ref slot);
                case 5:
                    return slot.Fill (Rpar);
                default:
                    throw new ArgumentException ("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        
        public const string NodeName = "CSumFunction";
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        [ExcludeFromCodeCoverage]
        public static Factory<TdCSumFunction, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory ());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current Value or SortExpression. The keyword, both parentheses
        /// and the comma are always reused from this node. For example, Copy(value: x) gives a node
        /// with x and the same sort list. TrackCopy then records the link between the copy and
        /// trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCSumFunction Copy (SqlExpr value = null, Sequence<SqlOrderDirection, SqlComma> sortExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateCSumFunction (Csum, Lpar, (value ?? Value), Comma, (sortExpression ?? SortExpression), Rpar);
            TrackCopy (result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Every child goes through the context, including the punctuation tokens, in the same
            // order as the slots.
            return TdEmit.Instance.CreateCSumFunction (ctx.Apply (Csum), ctx.Apply (Lpar), ctx.Apply (Value), ctx.Apply (Comma), ctx.Apply (SortExpression), ctx.Apply (Rpar));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return TdLanguageServices.Instance;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCSumFunction, Builder>
        {
            protected override TdCSumFunction CreateErrorNode (ref LocationInfo location)
            {
                return new TdCSumFunction (ref location);
            }
            
            protected override TdCSumFunction CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new TdCSumFunction (text);
            }
            
            public override Builder CreateBuilder (TdCSumFunction node)
            {
                return new Builder (node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TdCSumFunction>
        {
            /// <summary>
            /// Registering through the MEF Export attribute makes this serializer discoverable; Key
            /// links the type to its stream entries.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren (TdCSumFunction node, SerializerContext ctx)
            {
                ctx.Write (node.Csum);
                ctx.Write (node.Lpar);
                ctx.Write (node.Value);
                ctx.Write (node.Comma);
                // The write order here must match the read order in CreateObject: four single
                // reads, then the sequence, then the closing parenthesis.
                node.SortExpression.Serialize (ctx);
                ctx.Write (node.Rpar);
            }
            
            protected override TdCSumFunction CreateObject (SerializerContext ctx)
            {
                // This uses the filler constructor, so a deserialized node skips the null checks
                // in MemberValidation.
                return new TdCSumFunction ((TdKeyword) ctx.Read (), (SqlPunctuator) ctx.Read (), (SqlExpr) ctx.Read (), (SqlPunctuator) ctx.Read (), Sequence<SqlOrderDirection, SqlComma>.Read (ctx), (SqlPunctuator) ctx.Read (), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCSumFunction>
        {
            /// <summary>
            /// The Member wrapper lets the value be supplied either as a finished node or as a
            /// nested builder.
            /// </summary>
            private Member<SqlExpr> value;
            private Sequence<SqlOrderDirection, SqlComma> sortExpression;
            /// <summary>
            /// When this builder exists, its Build result takes precedence over the sortExpression
            /// field in BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlOrderDirection, SqlComma> sortExpressionBuilder;
            public Builder (TdCSumFunction origin = null)
            : base (origin)
            {
                if ((object)origin != null) {
                    this.value.Value = origin.Value;
                    this.sortExpression = origin.SortExpression;
                }
            }
            
            public override int TypeId {
                get {
                    return TdConstants.CSumFunction;
                }
            }
            public SqlExpr Value {
                get {
                    return value.Value;
                }
                set {
                    // A null value is rejected here, and SetValue receives this builder along with
                    // the new value.
                    this.value.SetValue (value ?? throw new ArgumentNullException ("value", "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder> (factory, ref value);
            }
            public void SetValueBuilder<TNode> (IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            {
                value.SetBuilder (builder, this);
            }
            public MemberProxy<SqlExpr> GetValueSlot ()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr> (this, builder => ref builder.value);
            }
            public SequenceBuilder<SqlOrderDirection, SqlComma> SortExpressionBuilder {
                get {
                    // This builder is created on first access, seeded with whatever sortExpression
                    // holds at that moment.
                    return sortExpressionBuilder ?? (sortExpressionBuilder = base.CreateSequenceBuilder (sortExpression));
                }
            }
            public Sequence<SqlOrderDirection, SqlComma> SortExpression {
                get {
                    return sortExpression;
                }
                set {
                    sortExpression = value;
                    base.SetModified ();
                    // The pending sequence builder is dropped so that the assigned sequence is the
                    // one that is built.
                    sortExpressionBuilder = null;
                }
            }
            protected override TdCSumFunction BuildImpl ()
            {
                // With an origin, Copy keeps that node's keyword and punctuation, and only Value
                // and the sort sequence come from the builder.
                if (Origin != null)
                    return Origin.Copy (this.value.GetValue(), this.sortExpressionBuilder?.Build() ?? sortExpression, this.CopyTrackerToken);
                
                try {
                    return TdEmit.Instance.CSumFunction (this.value.GetValue(), this.sortExpressionBuilder?.Build() ?? sortExpression, Comments);
                }
                catch (ArgumentNullException e) {
                    // Without an origin, a missing member such as an unset Value shows up as an
                    // ArgumentNullException from TdEmit. It is turned into the builder's
                    // missing-member exception here.
                    throw GetMissingMemberException (e);
                }
            }
        }
    }
}
