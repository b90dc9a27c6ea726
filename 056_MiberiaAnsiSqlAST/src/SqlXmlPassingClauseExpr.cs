/*
 * Wraps a single SQL expression as one item of the PASSING clause's argument list in the SQL tree.
 * The expression is the node's only child. It fills slot 0, is null-checked on construction, is
 * serialized alone, and is rebuilt through SqlEmit by Copy and Replace. The nested Builder keeps
 * the expression in a BaseBuilder.Member, which has both SetValue and SetBuilder, so it can hold a
 * finished SqlExpr or a builder for one. The Builder exposes it as a plain value, as a typed
 * sub-builder and as a slot proxy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlXmlPassingClauseExpr : SqlCompound
    {
        /// <summary>
        /// Required; MemberValidation rejects null, and so does the builder's setter.
        /// </summary>
        public readonly SqlExpr Expression;
        public const string NodeName = "XmlPassingClauseExpr";
        private static SqlXmlPassingClauseExpr.NodeFactory factory;
        private const long uniqueKey = 639276723485873969L;
        [ExcludeFromCodeCoverage]
        internal SqlXmlPassingClauseExpr( SqlExpr expression) : this((MemberValidation(expression)?expression:null),0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlExpr expression) {
            {
                // With a single member, the exception names "Expression" exactly when it is null.
                var message_ = expression == null? "Expression" : null;
                if (message_ != null) throw new System.ArgumentNullException(message_, "SqlXmlPassingClauseExpr must not contain null members.");
            } 
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClauseExpr( SqlExpr expression, int __filler) : base(0){
            this.Expression = expression;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlXmlPassingClauseExpr( SqlExpr expression, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(expression)?expression:null)) {}
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClauseExpr( ref Zenletia.Common.AST.LocationInfo locationInfo,  SqlExpr expression) : base(ref locationInfo, false){
            this.Expression = expression;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClauseExpr( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        
        [ExcludeFromCodeCoverage]
        protected internal SqlXmlPassingClauseExpr( Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text){}
        
        [ExcludeFromCodeCoverage]
        protected internal SqlXmlPassingClauseExpr( ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){}
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClauseExpr(Zenletia.Common.AST.PlainAtom node) : base(node){}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return  SqlConstants.XmlPassingClauseExpr;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            // There is only slot 0; any other index, including 1, throws ArgumentException.
            switch(index){
                case 0:
                    return slot.Fill(this.Expression);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlXmlPassingClauseExpr, SqlXmlPassingClauseExpr.Builder> Factory {
            get {
                // The factory is created on first access and cached in the static field.
                return factory != null? factory : (factory = new SqlXmlPassingClauseExpr.NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlXmlPassingClauseExpr Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy_ = SqlEmit.Instance.CreateXmlPassingClauseExpr(expression ?? this.Expression);
            TrackCopy(copy_, trackerTokenSource);
            return copy_;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
            // The expression goes through ctx.Apply, and SqlEmit builds a new node from the
            // result.
            return SqlEmit.Instance.CreateXmlPassingClauseExpr(ctx.Apply<SqlExpr>(this.Expression));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlXmlPassingClauseExpr, SqlXmlPassingClauseExpr.Builder> {
            protected override SqlXmlPassingClauseExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlXmlPassingClauseExpr(ref location);
            }
            
            protected override SqlXmlPassingClauseExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlXmlPassingClauseExpr(text);
            }
            
            public override SqlXmlPassingClauseExpr.Builder CreateBuilder(SqlXmlPassingClauseExpr node) {
                return new SqlXmlPassingClauseExpr.Builder(node);
            }
        }
        
        [Export(typeof (ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlXmlPassingClauseExpr> {
            public override long Key {
                get {
                    return  SqlXmlPassingClauseExpr.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlXmlPassingClauseExpr node, SerializerContext ctx) {
                // Writes the only child; CreateObject reads one object and casts it to SqlExpr, so
                // the two methods must stay matched.
                ctx.Write(node.Expression);
            }
            
            protected override SqlXmlPassingClauseExpr CreateObject(SerializerContext ctx) {
                return new SqlXmlPassingClauseExpr((SqlExpr)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlXmlPassingClauseExpr> {
            /// <summary>
            /// The field is used without being initialized and its Value is assigned in place, so
            /// Member is a value type that holds the builder's expression state directly.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> expression;
            public Builder(SqlXmlPassingClauseExpr origin = null) : base(origin){
                if(origin != null){
                    // The origin's expression is assigned to Value directly, so the setter's null
                    // check and SetValue are bypassed here.
                    this.expression.Value = origin.Expression;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.XmlPassingClauseExpr;
                }
            }
            
            public SqlExpr Expression {
                get {
                    return this.expression.Value;
                }
                set {
                    // Null throws with the parameter name "value" before the member changes;
                    // SetValue also receives this builder.
                    this.expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."),this);
                }
            }
            
            public TBuilder GetExpressionBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // The member is passed by ref, so GetBuilder works on this builder's own field
                // rather than a copy, using the given factory to produce a TBuilder.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expression);
            }
            
            public void SetExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
                // Stores the given builder in the member instead of a finished value; the
                // constraint limits TNode to SqlExpr types.
                this.expression.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlExpr>)builder,this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetExpressionSlot() {
                // The static lambda captures nothing; it gets the builder as its argument and
                // returns a ref to its field. This lets the proxy read and write the member in
                // place.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlExpr, Builder>(static builder => ref builder.expression));
            }
            
            protected override SqlXmlPassingClauseExpr BuildImpl() {
                if(this.Origin != null) {
                    // Both paths read the member through GetValue, whereas the Expression getter
                    // returns Value. With an origin the result is a copy of it; otherwise SqlEmit
                    // creates a new node.
                    return  Origin.Copy(this.expression.GetValue(),CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.XmlPassingClauseExpr(this.expression.GetValue());
                }
                catch (System.ArgumentNullException exception_) {
                    // An ArgumentNullException from SqlEmit becomes the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(exception_);
                }
            }
        }
    }
}
