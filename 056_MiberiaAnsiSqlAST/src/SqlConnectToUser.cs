/*
 * Represents a parsed CONNECT TO statement as an immutable syntax-tree node with two children: a
 * keyword and an expression. Nodes are built in four ways. Validated constructors reject null
 * children. Error constructors mark nodes that failed to parse. The Builder lets code edit a node
 * and produce a new one, and the nested Serializer writes and reads the two children in a fixed
 * order. Both Copy and Replace go through the shared SqlEmit.Instance emitter rather than the
 * constructors, so changes are always produced as new nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Children are exposed to generic tree code through GetSlot and SlotCount, and the order there
    /// is User first, then Expr.
    /// </summary>
    public class SqlConnectToUser : SqlCompound, ISqlCompound
    {
        /*
         <connect to statement> ::=
      CONNECT TO <user identifier> 
         */
        
        public readonly SqlKeyword User;
        public readonly SqlExpr Expr;
        public const string NodeName = "ConnectToUser";
        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer Key, which marks records of this node type in a serialized
        /// stream.
        /// </summary>
        private const long uniqueKey = 639276723486241934; /* SqlConnectToUser */


        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null child throws before any
        /// field is assigned. It returns true on success, which lets it sit inside the conditional
        /// argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlConnectToUser(SqlKeyword user, SqlExpr expr)
            : this((MemberValidation(user, expr) ? user : null), expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword user, SqlExpr expr)
        {
            // Only the first null member is reported. If both User and Expr are null, the
            // exception names "User".
            var memberName =
                user == null ? "User" :
                expr == null ? "Expr" : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlConnectToUser must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload from the validating one. It skips
        /// validation, which is why the Serializer can call it with whatever values it reads back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlConnectToUser(SqlKeyword user, SqlExpr expr, int __filler)
            : base(0)
        {
            
            User = user;
            Expr = expr;
        }
        
        
        /// <summary>
        /// This overload validates like the one above, but it also passes source location to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlConnectToUser(SqlKeyword user, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(user, expr) ? user : null), expr)
        {
        }

        
        [ExcludeFromCodeCoverage]
        protected SqlConnectToUser(ref LocationInfo locationInfo, SqlKeyword user, SqlExpr expr)
            : base(ref locationInfo, isError: false)
        {
            
            User = user;
            Expr = expr;
        }
        /// <summary>
        /// The remaining constructors create nodes without children. Two of them are error nodes
        /// made by NodeFactory, built from a location or from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlConnectToUser(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlConnectToUser(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlConnectToUser(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlConnectToUser(PlainAtom node)
            : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ConnectToUser; }
        }

        /// <summary>
        /// Index 0 is User and index 1 is Expr. Any other index throws, so SlotCount must stay at 2
        /// to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(User);
                case 1: return slot.Fill(Expr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlConnectToUser, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only Expr can be replaced. User is always carried over. A null expr argument keeps the
        /// current Expr, so Copy() gives an equal node that is registered through TrackCopy with
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlConnectToUser Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlConnectToUser result = SqlEmit.Instance.CreateConnectToUser((User), (expr ?? Expr));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is passed through the replacer context, and a new node is built from the
        /// results. The current node is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateConnectToUser(ctx.Apply(User), ctx.Apply(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlConnectToUser, Builder>
        {
            protected override SqlConnectToUser CreateErrorNode(ref LocationInfo location)
            {
                return new SqlConnectToUser(ref location);
            }

            protected override SqlConnectToUser CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlConnectToUser(text);
            }

            public override Builder CreateBuilder(SqlConnectToUser node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets a composition container find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlConnectToUser>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlConnectToUser node, SerializerContext ctx)
            {
                ctx.Write((SqlKeyword) node.User);
                ctx.Write((SqlExpr) node.Expr);
            }

            /// <summary>
            /// The reads must follow the same order as WriteChildren: User, then Expr. Casting the
            /// values as they are read means an out-of-order stream fails with a cast exception.
            /// </summary>
            protected override SqlConnectToUser CreateObject(SerializerContext ctx)
            {
                var arg_User = (SqlKeyword) ctx.Read();
                var arg_Expr = (SqlExpr) ctx.Read();
                return new SqlConnectToUser(arg_User, arg_Expr, 0);
            }
        }
        /// <summary>
        /// The builder tracks only Expr. User cannot be set here, so it comes from the origin node
        /// or from the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlConnectToUser>
        {
            
            private BaseBuilder.Member<SqlExpr> expr;
            
            public Builder(SqlConnectToUser origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            
            public override int TypeId
            {
                get { return SqlConstants.ConnectToUser; }
            }
            
            
            public SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected even when the builder has an origin. An existing Expr can
                    // be replaced but never cleared.
                    expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the Expr member, so a child expression can be edited in
            /// place through the ref to the expr field.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                
                expr.SetBuilder(builder, this);
            }
            

            /// <summary>
            /// The MemberAccessor is made once and stored in Accessors.ExprAccessor. Later calls
            /// reuse it.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, Accessors.ExprAccessor ?? (Accessors.ExprAccessor = new MemberAccessor<SqlExpr, Builder>(Accessors.Instance.GetExprMember)));
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's User and uses the
            /// builder's current Expr. Without an origin, a fresh node is emitted from Expr and the
            /// collected Comments.
            /// </summary>
            protected override SqlConnectToUser BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ConnectToUser(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing Expr comes out of the emitter as an ArgumentNullException. It is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }

            }

            [Serializable]
            internal sealed class Accessors
            {
                public static readonly Accessors Instance = new Accessors();

                public static MemberAccessor<SqlExpr, Builder> ExprAccessor;

                /// <summary>
                /// Returns a reference to the builder's own field, so writes made through the
                /// accessor reach the builder's state directly.
                /// </summary>
                internal ref Member<SqlExpr> GetExprMember(Builder builder)
                {
                    return ref builder.expr;
                }
            }
        }
    }
}
