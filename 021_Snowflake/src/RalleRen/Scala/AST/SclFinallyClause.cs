/*
 * Models a finally clause in the Scala syntax tree as an immutable node with two required
 * children, a keyword and an expression, exposed as slots 0 and 1. The internal constructors
 * reject a null child before the base constructor runs. The serializer rebuilds nodes through an
 * unvalidated protected constructor. The nested Builder either copies an origin node or asks
 * SclEmit for a new one. Copy and Replace both create their result through
 * SclEmit.Instance.CreateFinallyClause.
 */
#pragma warning disable
namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using AST;
    /// <summary>
    ///   Represents a FinallyClause node.
    /// </summary>
    public class SclFinallyClause : SclCompound
    {

        /// <summary>
        ///   Gets the node(s) for the Finally slot.
        /// </summary>
        public readonly SclKeyword Finally;

        /// <summary>
        ///   Gets the node(s) for the Expr slot.
        /// </summary>
        public readonly SclExpr Expr;

        /// <summary>
        /// Name string for this node kind; the numeric kind that AstType reports comes from
        /// SclConstants.
        /// </summary>
        public const string NodeName = "FinallyClause";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SclFinallyClause( SclKeyword @finally, SclExpr expr
        ) :
        this( MemberValidation(@finally, expr)
            ? @finally 
            : null
            , 
            expr
            , 0)
        {
        }

        /// <summary>
        /// Checks Finally before Expr, so when both are null the exception names only "Finally";
        /// for example (k, null) throws with parameter name "Expr". The bool result is never false
        /// and only lets the call sit in a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SclKeyword @finally, SclExpr expr)
        {
            var memberValidationError = null != @finally
                ? null == expr ? "Expr" : null
                : "Finally";

            if (null != memberValidationError) {
                throw new ArgumentNullException(memberValidationError, "SclFinallyClause must not contain null members.");
            }
        
            return true;
        }

        /// <summary>
        /// Stores both children with no null check; the int only tells this overload apart from the
        /// validating one, and the serializer reaches it by passing 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclFinallyClause( SclKeyword @finally, SclExpr expr
            , int __filler
            )
            : base(0)
        {
            Finally = @finally;
            Expr = expr;
        }

        /// <summary>
        /// Validates like the first constructor, then hands the source location to the overload
        /// that passes false as the base error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SclFinallyClause(SclKeyword @finally, SclExpr expr
            , ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(@finally, expr)
            ? @finally 
            : null
            , expr)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclFinallyClause(ref LocationInfo locationInfo, SclKeyword @finally, SclExpr expr)
            : base(ref locationInfo, false)
        {
            Finally = @finally;
            Expr = expr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclFinallyClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SclFinallyClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node that has only a location; the true flag marks it as an error, and both
        /// children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SclFinallyClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclFinallyClause(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType { get { return SclConstants.FinallyClause; } }

        /// <summary>
        /// Slot 0 is the Finally keyword and slot 1 is Expr, matching SlotCount; any other index,
        /// negative ones included, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Finally);
                case 1:
                    return slot.Fill(Expr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 2; } }

        static private Factory119 factory;
        #pragma warning disable 169
        /// <summary>
        /// Returned as the serializer Key for this node kind; warning 169 is muted around it.
        /// </summary>
        private const long uniqueKey = 637649010384183757L;
        #pragma warning restore 169

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<SclFinallyClause, Builder> Factory {
            get { return factory ?? (factory = new Factory119()); }
        }

        /// <summary>
        /// Keeps the Finally keyword and replaces Expr only when a non-null expression is given, so
        /// Copy() with no arguments rebuilds the same children. The new node is registered through
        /// TrackCopy with the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SclFinallyClause Copy(SclExpr expr =  null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SclEmit.Instance.CreateFinallyClause(
                Finally, 
                expr ?? Expr
            );

            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer over each child in slot order and builds the result through the same
        /// creation call as Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            return SclEmit.Instance.CreateFinallyClause(ctx.Apply(this.Finally), ctx.Apply(this.Expr));
        }

        /// <summary>
        ///   Factory class for creating SclFinallyClause nodes in a convenient and
        ///   consistent way, while enforcing all structural constrains.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class Factory119 : Factory<SclFinallyClause, Builder>
        {
            /// <summary>
            /// Supplies the location-only and text-only error nodes and the builder for this type
            /// to the shared Factory base.
            /// </summary>
            protected override SclFinallyClause CreateErrorNode(ref LocationInfo location)
            {
                return new SclFinallyClause(ref location);
            }

            protected override SclFinallyClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclFinallyClause(text);
            }

            public override Builder CreateBuilder(SclFinallyClause node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclFinallyClause>
        {
            public override long Key { get { return SclFinallyClause.uniqueKey; } }

            /// <summary>
            /// Writes Finally before Expr, and CreateObject reads them back in that order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(SclFinallyClause node, SerializerContext ctx)
            {
                ctx.Write<SclKeyword>(node.Finally);
                ctx.Write<SclExpr>(node.Expr);
            }

            /// <summary>
            /// Uses the overload that skips MemberValidation, so whatever the two reads return is
            /// stored as is.
            /// </summary>
            protected override SclFinallyClause CreateObject(SerializerContext ctx)
            {
                return new AST.SclFinallyClause(
                    (SclKeyword)ctx.Read(), (SclExpr)ctx.Read()
                    , 0
                );
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SclFinallyClause>
        {
            /// <summary>
            /// Only Expr has a builder member. The keyword is not passed to
            /// SclEmit.Instance.FinallyClause, and a copied origin keeps its own keyword.
            /// </summary>
            private BaseBuilder.Member<SclExpr> expr;
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            public Builder(SclFinallyClause origin = null) : base(origin)
            {
                if (null != origin)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get { return SclConstants.FinallyClause; } }

            /// <summary>
            /// Gets or sets the <code>SclFinallyClause.Expr</code> member null safe value.
            /// </summary> 
            public SclExpr Expr {
                get { return expr.Value; }
                // Rejects null at assignment, so the required expression cannot be cleared through
                // the builder.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Gets the <code>SclFinallyClause.Expr</code> member builder and sets it if needed.
            /// </summary> 
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
            }

            /// <summary>
            /// Sets the builder for the <code>SclFinallyClause.Expr</code> member.
            /// </summary> 
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclExpr
            {
                expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates and returns a member proxy of this builder pointing to the member <code>SclFinallyClause.Expr</code>. 
            /// </summary>
            public MemberProxy<SclExpr> GetExprSlot()
            {
                // The static lambda returns a reference to the expr field, so the proxy reads and
                // writes this builder's own storage without capturing anything.
                return CreateMemberProxy(this, static @this => { return ref @this.expr; });
            }

            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keyword and takes the
            /// current Expr. Otherwise SclEmit builds the node from Expr and the collected
            /// Comments. An ArgumentNullException from that call, such as for a missing Expr, is
            /// rethrown as the exception GetMissingMemberException makes from it.
            /// </summary>
            protected override SclFinallyClause BuildImpl()
            {
                if (null != Origin)
                {
                    return Origin.Copy(
                        expr: expr.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return SclEmit.Instance.FinallyClause(
                            expr.GetValue()
                            , Comments
                        );
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
