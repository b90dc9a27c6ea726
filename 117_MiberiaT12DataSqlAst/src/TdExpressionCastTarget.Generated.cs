/*
 * Defines an immutable syntax tree node for a cast target that wraps a single required SqlExpr and
 * reports no data type of its own. Nodes come from three sources: constructors that reject a null
 * expression, Copy and Replace (which create nodes through TdEmit.Instance), and the nested
 * Builder. The Serializer writes and reads the one child and rebuilds the node through a
 * constructor that skips validation. The expression is exposed as the only slot, index 0. Every
 * constructor reads the static InitToken, so the static constructor runs before any instance
 * exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdExpressionCastTarget : SqlCastTarget , IT12DataAst
    {
        /// <summary>
        /// Required child, set by the validating constructors; it stays null on error nodes and on
        /// nodes built from text or a PlainAtom.
        /// </summary>
        public readonly SqlExpr Expression;

        public override SqlType? GetDataType()
        {
            // Returns default rather than deriving a type from Expression.
            return default;
        }

        public const string NodeName = "ExpressionCastTarget";


        /// <summary>
        /// Read in every instance constructor so the static constructor, which copies the token
        /// from TdLanguageServices, is guaranteed to have run.
        /// </summary>
        private static readonly Nil InitToken;

        private static NodeFactory factory = null;

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723623427212L;


        // Init call 

        [ExcludeFromCodeCoverage] internal TdExpressionCastTarget(SqlExpr expression) : this(MemberValidation(expression) ? expression : default, default) { }
        /// <summary>
        /// Throws ArgumentNullException named "Expression" on null and otherwise returns true,
        /// which lets the check sit in the constructor-chain ternary; the ternary therefore always
        /// yields expression itself.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(SqlExpr expression)
        {
            if (expression == null) throw new ArgumentNullException("Expression", "TdExpressionCastTarget must not contain null members.");
            
            return true;
        }
        /// <summary>
        /// The unused int parameter only makes this signature distinct from the internal
        /// one-argument constructor; it does no null check, and the Serializer relies on it for
        /// deserialized values.
        /// </summary>
        [ExcludeFromCodeCoverage] protected TdExpressionCastTarget(SqlExpr expression, int __filler) : base(0) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
            
            this.Expression = expression;
        }

        // init call
        [ExcludeFromCodeCoverage] internal TdExpressionCastTarget(SqlExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression) ? expression : default) { }

        /// <summary>
        /// Location-aware variant; the false passed to the base marks the node as not an error,
        /// matching the isError parameter of the overload below.
        /// </summary>
        [ExcludeFromCodeCoverage] protected TdExpressionCastTarget(ref LocationInfo locationInfo, SqlExpr expression) : base(ref locationInfo, false) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
            
            this.Expression = expression;
        }

        /// <summary>
        /// Sets no child, so Expression remains null.
        /// </summary>
        [ExcludeFromCodeCoverage] protected TdExpressionCastTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }


        [ExcludeFromCodeCoverage] protected internal TdExpressionCastTarget(Sequence<PlainAtom> text) : base(text) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }

        // Error node constructors

        [ExcludeFromCodeCoverage] protected internal TdExpressionCastTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage] protected TdExpressionCastTarget(PlainAtom node) : base(node) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }

        // AST interface

        [ExcludeFromCodeCoverage] protected override int AstType { get { return TdConstants.ExpressionCastTarget; } }
        /// <summary>
        /// Only index 0 is valid, and it returns the expression.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Expression);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must match the single case handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 1; } }

        // Factories

        [ExcludeFromCodeCoverage] public static Factory<TdExpressionCastTarget, Builder> Factory { get { if (factory is null) factory = new NodeFactory(); return factory; } }
        /// <summary>
        /// A null expression keeps the current one, so Copy() with no arguments creates a new node
        /// with the same child. TrackCopy then links the result to the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage] public TdExpressionCastTarget Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdExpressionCastTarget res = TdEmit.Instance.CreateExpressionCastTarget(expression ?? Expression);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
	        // The child is passed through the replacer context and a fresh node is created; the
	        // original is unchanged.
	        return TdEmit.Instance.CreateExpressionCastTarget(ctx.Apply<SqlExpr>(Expression));
        }

        // Inherited from IAst

        [ExcludeFromCodeCoverage] public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        static TdExpressionCastTarget()
        {
            InitToken = TdLanguageServices.InitToken;
        }

		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders for the generic
		/// Factory API.
		/// </summary>
		[ExcludeFromCodeCoverage] private class NodeFactory : Factory<TdExpressionCastTarget, Builder>
        {
            // // Error node factories
            [ExcludeFromCodeCoverage] protected override TdExpressionCastTarget CreateErrorNode(ref LocationInfo location) { return new TdExpressionCastTarget(ref location); }
            [ExcludeFromCodeCoverage] protected override TdExpressionCastTarget CreateErrorNode(Sequence<PlainAtom> text) { return new TdExpressionCastTarget(text); }

            // Builder factory
            [ExcludeFromCodeCoverage] public override Builder CreateBuilder(TdExpressionCastTarget node) { return new Builder(node); }
        }

        // Serializer

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdExpressionCastTarget>
        {
            [ExcludeFromCodeCoverage] public override long Key { get { return uniqueKey; } }

            [ExcludeFromCodeCoverage] protected override void WriteChildren(TdExpressionCastTarget node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Expression);
            }

            [ExcludeFromCodeCoverage] protected override TdExpressionCastTarget CreateObject(SerializerContext ctx)
            {
                // Reads the single child and calls the non-validating constructor, so a null read
                // is not rejected here.
                return new TdExpressionCastTarget((SqlExpr)ctx.Read(),
                                        default);
            }
        }

        // Builder

        [ExcludeFromCodeCoverage] public new class Builder : CompoundBuilder<TdExpressionCastTarget>
        {
            /// <summary>
            /// Holds either the expression value or a nested builder that produces it.
            /// </summary>
            private Member<SqlExpr> expression;

            public Builder(TdExpressionCastTarget origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expression.Value = origin.Expression;
                }
            }

            // We need to disambiguate only in builder.
            public override int TypeId { get { return (int)TdConstants.ExpressionCastTarget; } }

            /// <summary>
            /// The setter rejects null, so a builder can only lack an expression if it was never
            /// assigned.
            /// </summary>
            public SqlExpr Expression { get { return expression.Value; } set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this); } }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref expression); }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { expression.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a reference to the builder's field, so the proxy works on
            /// that Member in place without capturing state.
            /// </summary>
            public MemberProxy<SqlExpr> GetExpressionSlot() { return CreateMemberProxy(this, static (builder) => ref builder.expression); }
            
            protected override TdExpressionCastTarget BuildImpl() 
            { 
                if (Origin != null)
                {
                    // With an origin, a null from GetValue makes Copy keep the origin's
                    // expression.
                    return Origin.Copy(expression.GetValue(), 
                                CopyTrackerToken); 
                }
                // Without an origin, an ArgumentNullException raised while creating the node, for
                // example when no expression was set, is rethrown as the builder's missing-member
                // exception.
                try
                { 
                    return TdEmit.Instance.ExpressionCastTarget(expression.GetValue());
                 }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);      
                }
            }
        }
    }
}
