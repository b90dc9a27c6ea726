/*
 * Defines a PostgreSQL unary-expression AST node made of an operator and a single operand,
 * together with its lazily created factory, serializer and builder. The validating internal
 * constructors reject null members before the base class stores them. The protected constructors
 * serve deserialization and error recovery without that check. Copies, replacements and builds are
 * all emitted through PgEmit.Instance. The serializer's write and read order fixes Operator as the
 * first child and Expr as the second.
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
    public partial class PgSquareRootOperator : PgUnaryExpr
    {
        public new const string NodeName = "SquareRootOperator" ;

        /// <summary>
        /// Left null until Factory is first read, then reused for every later call.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Serves as Serializer.Key, which ties serialized data to this node type.
        /// </summary>
        const long uniqueKey = 639276723732003067L;


        public PgOperator SquareRoot  
        {
            // Exposes the inherited Operator as a PgOperator; the cast throws InvalidCastException
            // if Operator is of another type.
            get { return (PgOperator)Operator; }
        }


        /// <summary>
        /// The validation call sits in the constructor initializer, so a null argument throws
        /// before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgSquareRootOperator(PgOperator @operator, SqlExpr expr) :
          this(
            MemberValidation(@operator, expr) ?
            @operator : null
            , expr, 0)
        {
        }


        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PgOperator @operator, SqlExpr expr)
        {
            string missingArgument;
            // Operator is tested before Expr, so with both null the reported argument is
            // "Operator".
            if (@operator == null)
                missingArgument = "Operator";
            else if (expr == null)
                missingArgument = "Expr";
            else
                return true;
            throw new ArgumentNullException(missingArgument, "PgSquareRootOperator must not contain null members.");
        }


        /// <summary>
        /// The int parameter exists only to separate this unchecked overload from the internal
        /// validating one; callers here pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgSquareRootOperator(PgOperator @operator, SqlExpr expr, int __filler) : base(@operator, expr, 0) { }


        /// <summary>
        /// Same null validation as the two-argument form, with the location forwarded by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgSquareRootOperator(PgOperator @operator, SqlExpr expr, ref LocationInfo locationInfo) :
          this(
            ref locationInfo,
            MemberValidation(@operator, expr) ?
            @operator : null
            , expr)
        {
        }


        [ExcludeFromCodeCoverage]
        protected PgSquareRootOperator(ref LocationInfo locationInfo, PgOperator @operator, SqlExpr expr) : base(ref locationInfo, @operator, expr) { }


        [ExcludeFromCodeCoverage]
        protected PgSquareRootOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


        /// <summary>
        /// Error node built from raw text, created by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgSquareRootOperator(Sequence<PlainAtom> text) : base(text) { }


        /// <summary>
        /// Error node at a location, marked by passing isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgSquareRootOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        

        [ExcludeFromCodeCoverage]
        protected PgSquareRootOperator(PlainAtom node) : base(node) { }
        

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.SquareRootOperator; }
        }


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 yields Operator and index 1 yields Expr; anything else throws
            // ArgumentException.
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
            // Has to match the two indexes GetSlot accepts.
            get { return 2; }
        }

        
        [ExcludeFromCodeCoverage]
        public static new Factory<PgSquareRootOperator, Builder> Factory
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
            // Gives base-class copy logic a typed copy with a new operand.
            return Copy(expr, trackerTokenSource);
        }


        [ExcludeFromCodeCoverage]
        public new PgSquareRootOperator Copy( SqlExpr expr = null , ICopyTrackerTokenSource trackerTokenSource = null )
        {               
            // Keeps the current operator; a null expr falls back to this node's own Expr, so
            // Copy() duplicates both members.
            var node = PgEmit.Instance.CreateSquareRootOperator(Operator, expr ?? this.Expr);
            // The new node is reported to the copy tracker before being returned.
            TrackCopy(node, trackerTokenSource);
                
            return node;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is transformed by ctx.Apply, Operator first, and a fresh node is emitted
            // from the results.
            return PgEmit.Instance.CreateSquareRootOperator(
                ctx.Apply(Operator),
                ctx.Apply(Expr));
        }


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgSquareRootOperator, Builder> 
        {
            protected override PgSquareRootOperator CreateErrorNode( ref LocationInfo location )
            {
                return new PgSquareRootOperator( ref location );
            }


            protected override PgSquareRootOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgSquareRootOperator(text);
            }


            public override Builder CreateBuilder( PgSquareRootOperator node ) 
            {
                // Seeds the builder from the node, so its Expr starts as that node's operand.
                return new Builder( node );
            }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgSquareRootOperator> 
        {
            public override long Key
            {
                get { return uniqueKey; }
            }


            protected override void WriteChildren(PgSquareRootOperator node, SerializerContext ctx) 
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write<PgOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Expr);
            }


            protected override PgSquareRootOperator CreateObject(SerializerContext ctx) 
            {
                // Reads Operator then Expr and uses the filler constructor, so no null validation
                // runs during deserialization.
                return new PgSquareRootOperator(
                    (PgOperator)ctx.Read(), // Operator
                    (SqlExpr)ctx.Read(), // Expr
                    0);
            }
        }


        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgSquareRootOperator> 
        {
            /// <summary>
            /// Only the operand is held here; the operator comes from Origin or from PgEmit.
            /// </summary>
            Member<SqlExpr> expr;

            public Builder(PgSquareRootOperator origin = null) : base(origin)
            {
                // Initialize and register members, copying from origin if possible
                if (origin != null)
                {
                    // Sets Value directly, so the Expr setter's null check does not run while
                    // copying from the origin.
                    this.expr.Value = origin.Expr; // Expr
                }
            }


            public override int TypeId
            {
                get { return PgConstants.SquareRootOperator; }
            }

            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                set 
                { 
                    // Null throws ArgumentNullException; other values are passed to SetValue along
                    // with this builder.
                    this.expr.SetValue(
                        value ?? throw new ArgumentNullException("value", "Expr value can't be null."),
                        this); 
                }
            }


            public new TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The ref argument lets GetBuilder update this builder's expr field itself.
                return GetBuilder(factory, ref expr);
            }


            public new void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }


            public new MemberProxy<SqlExpr> GetExprSlot()
            {
                // The lambda returns the expr field by reference, so the proxy works on it in
                // place.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
            }

            protected override PgSquareRootOperator BuildImpl()
            {
                // With an origin, the result copies it with the builder's operand, keeping its
                // operator and tracking through CopyTrackerToken.
                if( Origin != null )
                    return Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                
                try
                {
                    // Without an origin, PgEmit builds the node from the operand and the collected
                    // Comments.
                    return PgEmit.Instance.SquareRootOperator(
                        this.expr.GetValue(),
                        Comments);
                    }
                catch (ArgumentNullException e)
                {
                    // Turns an ArgumentNullException from a missing member into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }


    }
}
