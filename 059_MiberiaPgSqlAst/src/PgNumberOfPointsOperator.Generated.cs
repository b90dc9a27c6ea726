/*
 * Defines a PostgreSQL unary-expression AST node that pairs an operator with one operand
 * expression, along with its factory, serializer and builder. The internal constructors check both
 * members for null before delegating to the base class. Deserialization and error recovery use
 * protected constructors that skip that check. Copy, Replace and the builder create new nodes
 * through PgEmit.Instance rather than calling constructors here. The builder holds only the
 * operand, so a node built from an origin keeps that origin's operator.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgNumberOfPointsOperator : PgUnaryExpr
    {
        public new const string NodeName = "NumberOfPointsOperator" ;

        /// <summary>
        /// Created on first access through the Factory getter; every later access returns the same
        /// instance.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key, which identifies this node type to the serialization layer.
        /// </summary>
        const long uniqueKey = 639276723732001235L;


        public PgOperator ExclusiveOr  
        {
            // Returns the inherited Operator typed as PgOperator; the cast throws
            // InvalidCastException if Operator holds some other type.
            get { return (PgOperator)Operator; }
        }


        [ExcludeFromCodeCoverage]
        internal PgNumberOfPointsOperator(PgOperator @operator, SqlExpr expr) :
          this(
            MemberValidation(@operator, expr) ?
            @operator : null
            , expr, 0)
        {
        }


        /// <summary>
        /// Never returns false: it either returns true or throws, which lets it sit inside a
        /// ternary in constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PgOperator @operator, SqlExpr expr)
        {
            string missingArgument;
            // Operator is checked first, so when both members are null the exception names
            // "Operator".
            if (@operator == null)
                missingArgument = "Operator";
            else if (expr == null)
                missingArgument = "Expr";
            else
                return true;
            throw new ArgumentNullException(missingArgument, "PgNumberOfPointsOperator must not contain null members.");
        }


        /// <summary>
        /// The int parameter is unused; it only gives this unchecked constructor a signature
        /// distinct from the internal two-argument one, and the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNumberOfPointsOperator(PgOperator @operator, SqlExpr expr, int __filler) : base(@operator, expr, 0) { }


        /// <summary>
        /// Applies the same null check as the two-argument constructor, then passes the location by
        /// reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNumberOfPointsOperator(PgOperator @operator, SqlExpr expr, ref LocationInfo locationInfo) :
          this(
            ref locationInfo,
            MemberValidation(@operator, expr) ?
            @operator : null
            , expr)
        {
        }


        [ExcludeFromCodeCoverage]
        protected PgNumberOfPointsOperator(ref LocationInfo locationInfo, PgOperator @operator, SqlExpr expr) : base(ref locationInfo, @operator, expr) { }


        [ExcludeFromCodeCoverage]
        protected PgNumberOfPointsOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNumberOfPointsOperator(Sequence<PlainAtom> text) : base(text) { }


        /// <summary>
        /// Builds an error node at a location by passing isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNumberOfPointsOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        

        [ExcludeFromCodeCoverage]
        protected PgNumberOfPointsOperator(PlainAtom node) : base(node) { }
        

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.NumberOfPointsOperator; }
        }


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Operator and slot 1 is Expr, matching SlotCount; any other index, negative
            // ones included, throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Operator);
                case 1: return slot.Fill(Expr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must agree with the indexes GetSlot handles.
            get { return 2; }
        }

        
        [ExcludeFromCodeCoverage]
        public static new Factory<PgNumberOfPointsOperator, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                
                return factory;
            }
        }


        [ExcludeFromCodeCoverage]
        protected override PgUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets base-class copy logic get a typed copy of this node with a replaced operand.
            return Copy(expr, trackerTokenSource);
        }


        [ExcludeFromCodeCoverage]
        public new PgNumberOfPointsOperator Copy( SqlExpr expr = null , ICopyTrackerTokenSource trackerTokenSource = null )
        {               
            // The operator is reused as is and only the operand can change; Copy() with no
            // arguments gives a node with the same Operator and Expr.
            var node = PgEmit.Instance.CreateNumberOfPointsOperator(Operator, expr ?? this.Expr);
            // Registers the new node with the copy tracker source before it is returned.
            TrackCopy(node, trackerTokenSource);
                
            return node;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply in slot order, and a new node is emitted from the
            // results.
            return PgEmit.Instance.CreateNumberOfPointsOperator(
                ctx.Apply(Operator),
                ctx.Apply(Expr));
        }


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgNumberOfPointsOperator, Builder> 
        {
            protected override PgNumberOfPointsOperator CreateErrorNode( ref LocationInfo location )
            {
                return new PgNumberOfPointsOperator( ref location );
            }


            protected override PgNumberOfPointsOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgNumberOfPointsOperator(text);
            }


            public override Builder CreateBuilder( PgNumberOfPointsOperator node ) 
            {
                // The builder starts from the existing node, so its Expr begins as that node's
                // operand.
                return new Builder( node );
            }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgNumberOfPointsOperator> 
        {
            public override long Key
            {
                get { return uniqueKey; }
            }


            protected override void WriteChildren(PgNumberOfPointsOperator node, SerializerContext ctx) 
            {
                // Operator is written before Expr; CreateObject must read them back in this same
                // order.
                ctx.Write<PgOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Expr);
            }


            protected override PgNumberOfPointsOperator CreateObject(SerializerContext ctx) 
            {
                // Reads the children in write order and calls the filler constructor, so
                // deserialized members get no null check.
                return new PgNumberOfPointsOperator(
                    (PgOperator)ctx.Read(), // Operator
                    (SqlExpr)ctx.Read(), // Expr
                    0);
            }
        }


        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgNumberOfPointsOperator> 
        {
            /// <summary>
            /// The operand is the only builder member; the operator comes from Origin or from
            /// PgEmit.
            /// </summary>
            Member<SqlExpr> expr;

            public Builder(PgNumberOfPointsOperator origin = null) : base(origin)
            {
                // Initialize and register members, copying from origin if possible
                if (origin != null)
                {
                    // Assigns Value directly instead of going through the Expr setter, so the
                    // setter's null check is not applied here.
                    this.expr.Value = origin.Expr; // Expr
                }
            }


            public override int TypeId
            {
                get { return PgConstants.NumberOfPointsOperator; }
            }

            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                set 
                { 
                    // Null throws ArgumentNullException; any other value is stored through
                    // SetValue along with this builder.
                    this.expr.SetValue(
                        value ?? throw new ArgumentNullException("value", "Expr value can't be null."),
                        this); 
                }
            }


            public new TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the expr field by reference, so any change GetBuilder makes lands in this
                // builder's own field.
                return GetBuilder(factory, ref expr);
            }


            public new void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }


            public new MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write the expr field in place.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
            }

            protected override PgNumberOfPointsOperator BuildImpl()
            {
                // With an origin, building copies it with the current operand, keeping the
                // origin's operator and tracking the copy through CopyTrackerToken.
                if( Origin != null )
                    return Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                
                try
                {
                    // Without an origin, PgEmit makes the node from the operand and any collected
                    // Comments.
                    return PgEmit.Instance.NumberOfPointsOperator(
                        this.expr.GetValue(),
                        Comments);
                    }
                catch (ArgumentNullException e)
                {
                    // A null member surfaces as ArgumentNullException and is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }


    }
}
