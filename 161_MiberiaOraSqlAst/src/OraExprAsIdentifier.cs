/*
 * Defines an immutable syntax node that pairs a required SQL expression with an optional AS
 * clause, together with the code around it. Internal constructors validate the expression and then
 * chain to protected constructors that only assign fields. Other constructors build error
 * placeholders from a location or from raw text. GetSlot and SlotCount expose the two children,
 * Copy and Replace rebuild the node, and the nested Serializer writes and reads the children in
 * one fixed order. The nested Builder holds mutable member state, which can be seeded from an
 * existing node, and BuildImpl turns that state into a node either by copying the origin or by
 * creating a fresh node through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    
    /// <summary>
    /// Children are Expression in slot 0 and Aas in slot 1. Expression is non-null on nodes that
    /// come through the validating constructors, while Aas may be an empty Option.
    /// </summary>
    public class OraExprAsIdentifier : OraCompound
    {
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> Aas;
        public readonly Miberia.AnsiSql.AST.SqlExpr Expression;
        
        public const string NodeName = "ExprAsIdentifier";
    
        /// <summary>
        /// Returns true or throws, never false, so the ternaries in the chaining constructors
        /// always pass the expression on and their null branch is never taken. Because it runs
        /// inside the constructor initializer, the check happens before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( Miberia.AnsiSql.AST.SqlExpr expression)
        {
            string parameter = null;
            if (expression == null) parameter = "Expression";
            if ( parameter != null ) throw new System.ArgumentNullException(parameter, "OraExprAsIdentifier must not contain null members.");
            return true;
        }


        /// <summary>
        /// Validating entry point without location info. The trailing 0 selects the non-validating
        /// overload below, which Serializer.CreateObject also calls directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExprAsIdentifier( Miberia.AnsiSql.AST.SqlExpr expression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> aas)
            : this( MemberValidation(expression) ? expression : null, aas, 0)
        {
        }

        /// <summary>
        /// Assigns both fields without checking them. The int parameter only tells this overload
        /// apart from the validating one with the same first two parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExprAsIdentifier( Miberia.AnsiSql.AST.SqlExpr expression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> aas, int __filler)
            : base(0)
        {
            this.Expression = expression;
            this.Aas = aas;
        }

        /// <summary>
        /// Same validation as above, but the node records the given source location. The arguments
        /// are reordered so that the protected overload taking ref LocationInfo first is chosen.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExprAsIdentifier( Miberia.AnsiSql.AST.SqlExpr expression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> aas, ref LocationInfo locationInfo)
            :this ( ref locationInfo, MemberValidation(expression) ? expression : null, aas)
        {
        }
        
        /// <summary>
        /// Passes false as the error flag, the same flag that the isError constructor below
        /// forwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExprAsIdentifier( ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr expression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> aas)
            : base(ref locationInfo, false)
        {
            this.Expression = expression;
            this.Aas = aas;
        }
        
        /// <summary>
        /// This constructor and the ones after it leave Expression and Aas at their defaults. The
        /// location-only overload passes true as the error flag, and NodeFactory uses it and the
        /// text overload to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExprAsIdentifier( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {            
        }

        [ExcludeFromCodeCoverage]
        protected internal OraExprAsIdentifier(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {            
        }        
            
        [ExcludeFromCodeCoverage]
        protected internal OraExprAsIdentifier( ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {            
        }


        [ExcludeFromCodeCoverage]
        protected OraExprAsIdentifier( Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ExprAsIdentifier;
            }
        }

        /// <summary>
        /// Index 0 yields Expression, cast to ICompound, and index 1 lets the Aas Option fill the
        /// slot itself, which also covers an empty Option. Any other index throws, in line with
        /// SlotCount returning 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill((Zenletia.Common.AST.ICompound)this.Expression);
                case 1: return this.Aas.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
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

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraExprAsIdentifier, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on the first read of Factory and reused on later
                // reads.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current value. Because aas is a nullable Option, passing an
        /// explicitly empty Option clears the AS clause, while omitting the argument keeps
        /// this.Aas. The node is created through OraEmit, and TrackCopy then receives it with the
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExprAsIdentifier Copy(Miberia.AnsiSql.AST.SqlExpr expression = null, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause>> aas = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateExprAsIdentifier(expression ?? this.Expression, aas ?? this.Aas);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the results of ctx.Apply on each child, Expression first and
            // then Aas.
            return OraEmit.Instance.CreateExprAsIdentifier(ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Expression), ctx.Apply<Miberia.AnsiSql.AST.SqlAsClause>(this.Aas));
        }

        /// <summary>
        /// Key of this node type's serializer. WriteChildren and CreateObject must agree on the
        /// child order: Expression, then Aas.
        /// </summary>
        private const long uniqueKey = 639276723779841151L;

        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate, so a
        /// composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraExprAsIdentifier>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraExprAsIdentifier node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Expression);
                node.Aas.Serialize(ctx);
            }

            protected override OraExprAsIdentifier CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and uses the
                // non-validating constructor.
                return new OraExprAsIdentifier((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders for this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraExprAsIdentifier, Builder>
        {
            protected override OraExprAsIdentifier CreateErrorNode(ref LocationInfo location)
            {
                return new OraExprAsIdentifier(ref location);
            }

            protected override OraExprAsIdentifier CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraExprAsIdentifier(text);
            }

            public override Builder CreateBuilder(OraExprAsIdentifier node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Mutable counterpart of the node. Each member holds either a plain value or a nested
        /// builder, and at build time a nested Aas builder, when present, takes precedence over the
        /// stored Aas value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraExprAsIdentifier>
        {
            public Builder( OraExprAsIdentifier origin = null) : base(origin)
            {
                // Copies the origin's Expression, and its AS clause only when one is present, so a
                // builder made from a node without AS keeps an unset aas member.
                if (origin != null)
                {
                    this.expression.Value = origin.Expression;
                    if (origin.Aas.HasValue) { this.aas.Value = origin.Aas.Value; }
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.ExprAsIdentifier;
                }
            }

        	Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> expression;
        	public Miberia.AnsiSql.AST.SqlExpr Expression
        	{
        		get
        		{
        			return this.expression.Value;
        		}
                set
                {
                    // Unlike Aas, Expression rejects null at assignment, because the node requires
                    // it.
                    this.expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this);
                }
        	}
            
            /// <summary>
            /// Creates or fetches a nested builder for Expression through the base GetBuilder,
            /// which works on the expression member by ref so the result is tied to this builder's
            /// field.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlExpr where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder< Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlExpr
            {
                this.expression.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy address this builder's expression field
            /// directly, so changes made through the proxy land in the builder.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (Builder builder) => ref builder.expression);
            }
		
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAsClause> aas;
        	public Miberia.AnsiSql.AST.SqlAsClause Aas
        	{
        		get
        		{
        			return this.aas.Value;
        		}
                set
                {
                    // Null is accepted here and means there is no AS clause.
                    this.aas.SetValue(value, this);
                }
        	}
            
            public TBuilder GetAasBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlAsClause where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder< Miberia.AnsiSql.AST.SqlAsClause, TNode, TBuilder>(factory, ref this.aas);
            }

            public void SetAasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlAsClause
            {
                this.aas.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAsClause> GetAasSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlAsClause>(this, (Builder builder) => ref builder.aas);
            }            
		
            /// <summary>
            /// With an origin, the AS clause is always passed to Copy as a non-null Option, so the
            /// builder's aas state replaces the origin's even when it was never touched. Without an
            /// origin, OraEmit.Instance.ExprAsIdentifier builds the node, and any
            /// ArgumentNullException it throws is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraExprAsIdentifier BuildImpl()
            {
                if (Origin != null )
                {
                    return this.Origin.Copy(this.expression.GetValue(), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlAsClause>(this.aas.Builder?.Build() ?? this.aas.Value), this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.ExprAsIdentifier(this.expression.GetValue(), this.aas.Builder?.Build() ?? this.aas.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
