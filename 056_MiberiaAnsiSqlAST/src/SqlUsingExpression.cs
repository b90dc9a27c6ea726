/*
 * Represents the USING keyword followed by an expression as an immutable node with two required
 * children. The internal constructors reject a null child. The nested Builder edits only the
 * expression, and it either copies an origin node or emits a new one through SqlEmit. GetSlot
 * exposes the keyword and then the expression, and the nested Serializer writes and reads them in
 * that same order.
 */
using System;

namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    
    
    
    public class SqlUsingExpression: SqlCompound, ISqlPostArgument, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Required child: Copy reuses it unchanged, and the Builder has no member for it.
        /// </summary>
        public readonly SqlKeyword Using;
        public readonly SqlExpr Expr;

        public const string NodeName = "UsingExpression";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723485803325L;


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.UsingExpression;
            }
        }

        /// <summary>
        /// Builder for this class
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlUsingExpression>
        {
            /// <summary>
            /// Holds the expression as a value or a child builder, and BuildImpl reads it through
            /// GetValue.
            /// </summary>
            private Member<SqlExpr> expr;

            public Builder(SqlUsingExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeding from the origin means an untouched builder rebuilds with the same
                    // expression.
                    this.expr.Value = origin.Expr;
                }
            }
            public override Int32 TypeId
            {
                get
                {
                    return SqlConstants.UsingExpression;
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
                    // Null is refused because Expr is a required child.
                    this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The lambda returns the field by reference, so the proxy works on this builder's
                // expr member itself.
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.expr);
            }

            protected override SqlUsingExpression BuildImpl()
            {
                // An origin means this builder edits an existing node. The result is a copy that
                // keeps the origin's keyword and is tracked through CopyTrackerToken.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.expr.GetValue(), 
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    // Without an origin, a new node is emitted from the expression and any
                    // comments. An ArgumentNullException from a missing member is rethrown through
                    // GetMissingMemberException.
                    try
                    {
                        return SqlEmit.Instance.UsingExpression(
                            this.expr.GetValue(), 
                            this.Comments
                        );
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw GetMissingMemberException(ane);
                    }
                }
            }
        }

        
        [ExcludeFromCodeCoverage]
        internal SqlUsingExpression(SqlKeyword @using, SqlExpr expr)
            : this(MemberValidation(@using, expr) ? @using : default, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlExpr expr)
        {
            // Example: if both are null the message names Using; if only expr is null it names
            // Expr.
            string missingMember = @using == null ? "Using" : expr == null ? "Expr" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlUsingExpression must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns without validation. __filler only separates this signature from the internal
        /// two-argument constructor, and CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUsingExpression(SqlKeyword @using, SqlExpr expr, int __filler)
            : base(0)
        {
            this.Using = @using;
            this.Expr = expr;
        }
        
        /// <summary>
        /// Validates like the constructor above, then records the source location with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUsingExpression(SqlKeyword @using, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, expr) ? @using : default, expr)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUsingExpression(ref LocationInfo locationInfo, SqlKeyword @using, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            this.Using = @using;
            this.Expr = expr;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUsingExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructors without children, used by NodeFactory.CreateErrorNode; the location-only
        /// variant below passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUsingExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlUsingExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlUsingExpression(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the expression, which matches the serializer's
            // order and SlotCount 2.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Using);
                case 1:
                    return slot.Fill(this.Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// CreateBuilder passes the node as origin, so its builder produces copies of it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlUsingExpression, Builder>
        {
            protected override SqlUsingExpression CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUsingExpression(ref location);
            }
            protected override SqlUsingExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUsingExpression(text);
            }
            public override Builder CreateBuilder(SqlUsingExpression node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlUsingExpression, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null expr keeps the current expression. The keyword is always reused, and the new node
        /// is registered with the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUsingExpression Copy(
            SqlExpr expr = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SqlEmit.Instance.CreateUsingExpression(
                this.Using,
                expr ?? this.Expr
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to both children, including the keyword, and builds a new node
            // from the results.
            return SqlEmit.Instance.CreateUsingExpression(
                ctx.Apply(this.Using),
                ctx.Apply(this.Expr)
            );
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlUsingExpression>
        {
            // This unique key should be the same across different versions of this compiler 
            public override Int64 Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Order matters: CreateObject reads the keyword first and then the expression.
            /// </summary>
            protected override void WriteChildren(SqlUsingExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Expr);
            }
            protected override SqlUsingExpression CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the children are set exactly as read.
                return new SqlUsingExpression(
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0
                );
            }
        }
    }
}
