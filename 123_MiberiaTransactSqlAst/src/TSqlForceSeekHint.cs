/*
 * An immutable syntax-tree node for a table hint, holding a required keyword and an optional
 * parenthesized expression in readonly fields. Public constructors first run MemberValidation,
 * which throws ArgumentNullException for a null keyword, and then chain to protected constructors
 * that store the fields; the error-node constructors pass straight to the base. Tree walkers read
 * the children by slot index, Copy and Replace rebuild the node through TSqlEmit, and the nested
 * Serializer writes and reads the children in one fixed order. The nested Builder keeps an
 * editable expression and builds either by copying its origin node or by calling the emit factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    ///  Child Members: Forceseek&lt;<see cref = "TSqlKeyword" />&gt;, Expr?&lt;<see cref = "Miberia.AnsiSql.AST.SqlParenthesizedExpr" />&gt;
    ///  Factory Methods: <see cref = "TSqlEmit.ForceSeekHint"/>, <see cref="TSqlForceSeekHint.Builder"/>
    ///  Visitor Methods: VisitTSqlForceSeekHint
    /// </summary>
    public class TSqlForceSeekHint : TSqlTableHint
    {
        /// <summary>
        /// Non-null in nodes made through the validating constructors; the serializer's filler
        /// constructor stores whatever it reads, without the check.
        /// </summary>
        public readonly TSqlKeyword Forceseek;
        /// <summary>
        /// May be an empty Option when the hint has no parenthesized expression; GetSlot hands
        /// filling to the Option itself rather than to the slot.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> Expr;
        
        /// <summary>
        /// Initializes a new <see cref="TSqlForceSeekHint" /> instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlForceSeekHint(TSqlKeyword forceseek, Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> expr)
            : this(MemberValidation(forceseek) ? forceseek : null, expr, 0) { }
        
        /// <summary>
        /// Returns true only so it can sit inside a constructor initializer; the ": null" branch of
        /// the calling ternaries is never taken, because a null keyword throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword forceseek) {
            string nullArgument = null;
            if (forceseek == null) nullArgument = "Forceseek" ;
            // The exception's parameter name is "Forceseek", so a caller catching it can tell
            // which member was missing.
            if (nullArgument != null) throw new System.ArgumentNullException(nullArgument, "TSqlForceSeekHint must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this storing overload from the internal
        /// validating one with the same first two parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlForceSeekHint(TSqlKeyword forceseek, Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> expr, int __filler) : base(0) {
            this.Forceseek = forceseek;
            this.Expr = expr;
        }
        
        /// <summary>
        /// Same validation as the plain constructor, but the node also records source location and
        /// passes false to the base, in contrast with the error constructors below that pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlForceSeekHint(TSqlKeyword forceseek, Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(forceseek) ? forceseek : null, expr) { }
        
        [ExcludeFromCodeCoverage]
        protected TSqlForceSeekHint(ref LocationInfo locationInfo, TSqlKeyword forceseek, Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> expr)
            : base(ref locationInfo, false) {
            this.Forceseek = forceseek;
            this.Expr = expr;
        }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected TSqlForceSeekHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected internal TSqlForceSeekHint(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected internal TSqlForceSeekHint(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected TSqlForceSeekHint(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ForceSeekHint; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is the keyword and 1 the optional expression; any other index throws, so
            // this switch and SlotCount (2) must change together.
            switch (index) {
            case 0 : return slot.Fill(Forceseek);
            case 1 : return this.Expr.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        public const string NodeName = "ForceSeekHint";
        
        /// <summary>
        /// Created on the first read of Factory and cached afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlForceSeekHint, Builder>
        {
            /// <summary>
            /// Error nodes built here carry only a location or raw text, with both child fields
            /// left null.
            /// </summary>
            protected override TSqlForceSeekHint CreateErrorNode(ref LocationInfo location) {
                return new TSqlForceSeekHint(ref location);
            }
            
            protected override TSqlForceSeekHint CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlForceSeekHint(text);
            }
            
            public override Builder CreateBuilder(TSqlForceSeekHint node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlForceSeekHint, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// The nullable Option parameter lets a caller tell "not passed" (null keeps this.Expr)
        /// apart from a passed empty Option, which removes the expression; the keyword is always
        /// reused as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForceSeekHint Copy(Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr>? expr = default(Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr>?), ICopyTrackerTokenSource trackerTokenSource = null) {
            var ret = TSqlEmit.Instance.CreateForceSeekHint(this.Forceseek, expr ?? this.Expr);
            // Links the new node to this one through the token source, so that copies can be
            // traced back to their source node.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child goes through the replacer context, and a new node is built from the
            // results, which keeps this node unchanged.
            return TSqlEmit.Instance.CreateForceSeekHint(ctx.Apply<TSqlKeyword>(this.Forceseek), ctx.Apply<Miberia.AnsiSql.AST.SqlParenthesizedExpr>(this.Expr));
        }
        
        /// <summary>
        /// Identifies this node type's serializer and must differ from every other node type's key;
        /// TSqlViewDefinitionPermission uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723842323682L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlForceSeekHint>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(TSqlForceSeekHint node, SerializerContext ctx) {
                ctx.Write<TSqlKeyword>(node.Forceseek);
                // Write order is keyword then expression, and CreateObject reads in the same
                // order; changing one without the other corrupts deserialization.
                node.Expr.Serialize(ctx);
            }
            
            protected override TSqlForceSeekHint CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so a deserialized node skips the null check.
                return new TSqlForceSeekHint((TSqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// A builder used to modify <see cref="TSqlForceSeekHint"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlForceSeekHint>
        {
            /// <summary>
            /// Holds either a finished expression or a nested builder for one; at build time the
            /// builder takes precedence.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlParenthesizedExpr> expr;
            
            /// <summary>
            /// Creates a new builder from the specified node (or if not specified, creates a new <see cref="TSqlForceSeekHint.Builder" /> node).
            /// </summary>
            /// <param name="origin">The node used to initialize the values of the builder.</param>
            /// <returns>A new <see cref="TSqlForceSeekHint.Builder" />.</returns>
            public Builder(TSqlForceSeekHint origin = null) : base(origin) {
                if (origin != null) {
                    // Only the expression is copied into the builder; the keyword stays with the
                    // origin node and is reused by Copy in BuildImpl.
                    if (origin.Expr.HasValue) this.expr.Value = origin.Expr.Value;
                }
            }
            
            public override int TypeId { get { return TSqlConstants.ForceSeekHint; } }
            
            /// <summary>
            /// Gets or sets the Expr node. (An optional <see cref = "Miberia.AnsiSql.AST.SqlParenthesizedExpr" />).
            /// </summary>
            public Miberia.AnsiSql.AST.SqlParenthesizedExpr Expr { 
                get { 
                    return this.expr.Value; 
                } 
                set { 
                    this.expr.SetValue(value, this); 
                } 
            }

            /// <summary>
            ///  Gets the <see cref="TSqlForceSeekHint.Expr" /> builder. 
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Returns a nested builder for the expression, made by the given factory and
                // stored in the expr member through the ref.
                return this.GetBuilder(factory, ref this.expr);
            }

            /// <summary>
            /// Gets the <see cref="TSqlForceSeekHint.Expr" /> builder.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetExprBuilder() {
                return this.GetExprBuilder<Miberia.AnsiSql.AST.SqlParenthesizedExpr, Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder>(Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
            }
            
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr {
                // Replaces the expression member with a caller-supplied builder, which is built
                // later in BuildImpl.
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetExprSlot() {
                // The ref-returning lambda lets the proxy read and write this builder's expr
                // member in place.
                return CreateMemberProxy<TSqlForceSeekHint.Builder, Miberia.AnsiSql.AST.SqlParenthesizedExpr>(this, (TSqlForceSeekHint.Builder builder) => ref builder.expr);
            }
            
            protected override TSqlForceSeekHint BuildImpl() {
                // With an origin, the result is a copy of it with the new expression; a nested
                // builder is built first, else the stored value is used.
                if (Origin != null) return Origin.Copy(Option.New(this.expr.Builder?.Build() ?? this.expr.Value), CopyTrackerToken);
                try {
                    // Without an origin, the emit factory receives the expression and the
                    // collected Comments, and a missing member surfaces as ArgumentNullException.
                    return TSqlEmit.Instance.ForceSeekHint(this.expr.Builder?.Build() ?? this.expr.Value, Comments);
                } catch (System.ArgumentNullException exception) {
                    // Turns that exception into the builder's missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
