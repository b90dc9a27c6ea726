/*
 * Represents a cast expression node that holds an operand expression and a cast argument, and
 * provides the ways to create, copy, rebuild and serialize it. Both members are readonly, so Copy,
 * Replace and the Builder produce new nodes through TdEmit.Instance instead of changing this one.
 * The validating constructors reject null members before any field is assigned, while the filler
 * constructor stores members unchecked and is the one deserialization calls. The Builder starts
 * from an optional origin node and, when built, either copies that origin with changed members or
 * creates a fresh node. GetSlot, SlotCount, the serializer and the constructors all share the
 * child order Expr then CastArgument.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Collections.Immutable;
    using global::System.Linq;
    using global::System.Text;

    using global::System.ComponentModel.Composition;

    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;

    using global::Zenletia.Common.Serialization;
    using Zenletia.Common;
    
    
    public partial class TdCast : SqlCast, IT12DataAst
    {
        /// <summary>
        /// The new modifier hides a member named NodeName inherited from SqlCast, giving this node
        /// its own name.
        /// </summary>
        public new const string NodeName = "Cast";
        
        /// <summary>
        /// Operand being cast; it is slot 0 and is written first by the serializer.
        /// </summary>
        public readonly SqlExpr Expr;
        
        /// <summary>
        /// Slot 1 child; it is serialized second, so CreateObject must read Expr before
        /// CastArgument.
        /// </summary>
        public readonly TdCastArgument CastArgument;
        
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken; each instance
        /// constructor reads it into a discard, which stores nothing on the node.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by Serializer.Key, so every TdCast reports this value to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723623419277L;
        
        protected override Precedence Precedence
        {
            get
            {
                return Precedence.Primary;
            }
        }
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// any field is assigned. It only ever returns true, so expr passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdCast(SqlExpr expr, TdCastArgument castArgument) : 
                this(MemberValidation(expr, castArgument) ? expr : null, castArgument, 0)
        {
        }
        
        /// <summary>
        /// Expr is checked before CastArgument, so when both are null the exception names Expr.
        /// Returning a bool lets the check sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlExpr expr, TdCastArgument castArgument)
        {
            string memberName = (expr == null) ? "Expr" : (castArgument == null) ? "CastArgument" : null;
            if ((memberName != null))
            {
                string exceptionMessage = "TdCast must not contain null members.";
                throw new ArgumentNullException(memberName, exceptionMessage);
            }
            return true;
        }
        
        /// <summary>
        /// Stores members without null checks; the int parameter only tells this overload apart
        /// from the validating one, and the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdCast(SqlExpr expr, TdCastArgument castArgument, int __filler) : 
                base(0)
        {
            _ = InitToken;
            this.Expr = expr;
            this.CastArgument = castArgument;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but it also passes the source location to the
        /// base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdCast(SqlExpr expr, TdCastArgument castArgument, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(expr, castArgument) ? expr : null, castArgument)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdCast(ref LocationInfo locationInfo, SqlExpr expr, TdCastArgument castArgument) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Expr = expr;
            this.CastArgument = castArgument;
        }
        
        /// <summary>
        /// Leaves Expr and CastArgument null and passes isError through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdCast(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Text-based constructor that NodeFactory uses for error nodes; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdCast(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error-node constructor used by NodeFactory; it passes true as the error flag and leaves
        /// both members null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdCast(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdCast(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.Cast;
            }
        }
        
        /// <summary>
        /// Maps a child index to a member: 0 is Expr and 1 is CastArgument, and any other index
        /// throws. It must agree with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Expr);
            }
            if ((index == 1))
            {
                return slot.Fill(this.CastArgument);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// Creates the factory on first access and caches it, so later reads return that stored
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<TdCast, Builder> Factory
        {
            get
            {
                return (factory != null) ? factory : (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current member, so Copy cannot clear one. For example,
        /// Copy(castArgument: a) yields a new node with this.Expr and a. TrackCopy then links the
        /// copy to this node using trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCast Copy(SqlExpr expr = null, TdCastArgument castArgument = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.T12Data.Sql.Ast.TdCast copy = TdEmit.Instance.CreateCast(expr ?? this.Expr, castArgument ?? this.CastArgument);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Applies ctx to both children and builds a new node from the results; this node is left
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCast(ctx.Apply(this.Expr), ctx.Apply(this.CastArgument));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// The explicit static constructor copies the shared token once, before the first instance
        /// is created or any static member is used.
        /// </summary>
        static TdCast()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Its error nodes come from the text and location constructors, which leave both members
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private sealed class NodeFactory : Factory<TdCast, Builder>
        {
            protected override TdCast CreateErrorNode(ref LocationInfo location)
            {
                return new TdCast(ref location);
            }

            protected override TdCast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCast(text);
            }
            
            public override Builder CreateBuilder(TdCast node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute lets MEF discover this class as an ISerializerDelegate, and Key
        /// ties stored data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCast>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// This write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdCast node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                ctx.Write(node.CastArgument);
            }
            
            protected override TdCast CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two Read calls consume Expr then
                // CastArgument, and the filler constructor stores them without validation.
                return new TdCast(((SqlExpr)(ctx.Read())), ((TdCastArgument)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Each member is held in a Member slot that can hold a value or a nested builder; an
        /// origin node seeds both values.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdCast>
        {
            private Member<SqlExpr> expr;
            
            private Member<TdCastArgument> castArgument;
            
            public Builder(TdCast origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.expr.Value = origin.Expr;
                    this.castArgument.Value = origin.CastArgument;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.Cast;
                }
            }
            
            public SqlExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }
            
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on this builder's expr
            /// slot itself rather than on a copy.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.expr);
            }
            
            public TdCastArgument CastArgument
            {
                get
                {
                    return this.castArgument.Value;
                }
                set
                {
                    this.castArgument.SetValue(value ?? throw new System.ArgumentNullException("value", "CastArgument value can't be null."), this);
                }
            }
            
            public TBuilder GetCastArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCastArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdCastArgument, TNode, TBuilder>(factory, ref this.castArgument);
            }
            
            public void SetCastArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCastArgument
            {
                this.castArgument.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdCastArgument> GetCastArgumentSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.castArgument);
            }
            
            /// <summary>
            /// With an origin, the change goes through Copy, where a member whose GetValue is null
            /// keeps the origin's value. Without one, TdEmit.Instance.Cast creates the node, and an
            /// ArgumentNullException for a missing member becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdCast BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.castArgument.GetValue(), this.CopyTrackerToken);
                }
                global::Miberia.T12Data.Sql.Ast.TdCast created;
                try
                {
                    created = TdEmit.Instance.Cast(this.expr.GetValue(), this.castArgument.GetValue());
                }
                catch (System.ArgumentNullException exception)
                {
                    throw this.GetMissingMemberException(exception);
                }
                return created;
            }
        }
    }
}
