using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlCurrentOf
    {
        public readonly SqlKeyword Current;
        public readonly SqlKeyword Of;
        public readonly SqlExpr Expr;

        [ExcludeFromCodeCoverage]
        internal SqlCurrentOf(
            SqlKeyword current
            , SqlKeyword of
            , SqlExpr expr
        ) : this(MemberValidation(current, of, expr) ? current : default(SqlKeyword), of, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(
            SqlKeyword current
            , SqlKeyword of
            , SqlExpr expr
        )
        {
            string errorNode = current is null ? "Current" : of is null ? "Of" : expr is null ? SqlExpr.NodeName : null;
            if (errorNode != null)
            {
                throw new ArgumentNullException(errorNode, "SqlCurrentOf must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCurrentOf(
            SqlKeyword current
            , SqlKeyword of
            , SqlExpr expr
            , int __filler
        ) : base(0)
        {
            Current = current;
            Of = of;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal SqlCurrentOf(
            SqlKeyword current
            , SqlKeyword of
            , SqlExpr expr
            , ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(current, of, expr) ? current : default(SqlKeyword), of, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCurrentOf(
            ref LocationInfo locationInfo
            , SqlKeyword current
            , SqlKeyword of
            , SqlExpr expr
        ) : base(ref locationInfo, false)
        {
            Current = current;
            Of = of;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCurrentOf(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCurrentOf(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCurrentOf(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Constructor used to convert AST from 
        /// Zenletia.Common.AST.PlainText to Miberia.AnsiSql.AST
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCurrentOf(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            return;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CurrentOf;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Current);
                case 1: return slot.Fill(Of);
                case 2: return slot.Fill(Expr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }            
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// A node factory provides set of methods to allocate new instances of the given node,
        /// to create new error nodes, and to give access to the object builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlCurrentOf, SqlCurrentOf.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        static NodeFactory factory;
        
        /// <summary>
        /// Produces a copy of this node with the requested modifications.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCurrentOf Copy(
            SqlExpr expr = null
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SqlEmit.Instance.CreateCurrentOf(
                this.Current
                , this.Of
                , expr ?? this.Expr
            );
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }    

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCurrentOf(
                ctx.Apply(this.Current)
                , ctx.Apply(this.Of)
                , ctx.Apply(this.Expr)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCurrentOf, SqlCurrentOf.Builder>
        {
            protected override SqlCurrentOf CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCurrentOf(ref location);
            }

            protected override SqlCurrentOf CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SqlCurrentOf(text);
            }

            public override SqlCurrentOf.Builder CreateBuilder(SqlCurrentOf node)
            {
                return new SqlCurrentOf.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCurrentOf>
        {
            public override long Key => SqlCurrentOf.uniqueKey;
        
            protected override void WriteChildren(SqlCurrentOf node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.Of);
                ctx.Write(node.Expr);
            }

            protected override SqlCurrentOf CreateObject(SerializerContext ctx)
            {
                return new SqlCurrentOf(
                    (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlExpr)ctx.Read()
                    , 0
                );
            }
        }

        const long uniqueKey = 639276723486248751L;

        /// <summary>
        /// A <b>builder</b> allows constructing <b>immutable</b> objects using a fluent interface,
        /// including the creation of modified objects.
        /// <para>
        /// To get a builder, call <see cref="SqlCurrentOf.ToBuilder"/>
        /// or <see cref="SqlCurrentOf.CreateBuilder"/> to create a new one.
        /// When configured as desired, builders are converted into (immutable)
        /// nodes by calling <see cref="Builder.Build"/>.
        /// </para>
        /// <para>
        /// A builder is a context-aware navigator of nodes, reflecting in its members
        /// the context sensitive navigation options.
        /// Slots holding a token or simple value,
        /// such as <see cref="SqlCurrentOf.Current"/>,
        /// may be read and updated through the builder by using the property of the same name.
        /// Compound nodes may be substituted by assigning nodes to the same property.
        /// That is: assigning an immutable node to the member of the immutable
        /// builder allows updating the given compound node with the instance assigned.
        /// </para>
        /// <para>
        /// To facilitate the task of updating deep trees of compound nodes,
        /// all nodes that are considered components of a parent (those generated via the node generator)
        /// publish a method called GetMemberBuilder, where <c>Member</c> is the name of the member for the
        /// field (e.g., <c>GetEndifLabelPragmaBuilder</c> for <c>EndifLabelPragma</c>).
        /// This method returns a builder of the corresponding AST node member with a property
        /// <c>Parent</c> that reflects the parent builder.
        /// When the child node has been fully constructed via its builder, the change may be propagated to
        /// the parent node by accessing the property <c>Parent</c> and setting its value (the property will
        /// be initialized correctly).
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCurrentOf>
        {
            public Builder(SqlCurrentOf origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId => SqlConstants.CurrentOf;

            Member<SqlExpr> expr;
            /// <summary>
            /// Assigns or retrieves the value of the slot 'Expr'
            /// of type <see cref="SqlExpr"/>
            /// to/from the parent child of type <see cref="SqlCurrentOf"/>.
            /// </summary>
            public SqlExpr Expr
            {
                get => expr.Value;
                set => expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            /// <summary>
            /// Retrieves the builder associated to the member <see cref="Expr"/> of type <see cref="SqlExpr"/>
            /// belonging to the parent node of type <see cref="SqlCurrentOf"/>.
            /// </summary>
            /// <remarks>
            /// If the member doesn't have an associated builder, 
            /// one is created using the factory provided as argument and associated
            /// with the parent child.
            /// Use this method to update nodes of type <see cref="SqlExpr"/>.
            /// Changes to the nodes are reflected to the parent node when the child
            /// builder is built (once the child builder is built, retrieving its value
            /// will yield the resulting immutable node).
            /// </remarks>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, (ector) => ref ector.expr);
            }

            /// <summary>
            /// Creates a new instance of type <see cref="SqlCurrentOf"/>
            /// from the current state of the current builder.
            /// </summary>
            /// <remarks>
            /// This method invokes <see cref="SqlCurrentOf.Copy"/> if this builder is originated
            /// from a node, and invokes static method <see cref="SqlEmitContext.CurrentOf"/> otherwise.
            /// </remarks>
            protected override SqlCurrentOf BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        expr.GetValue()
                        ,CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CurrentOf(
                            expr.GetValue()
                            ,Comments
                        );
                    }
                    catch (System.ArgumentNullException argument)
                    {
                        throw GetMissingMemberException(argument);
                    }
                }
            }
        }
    }
}
