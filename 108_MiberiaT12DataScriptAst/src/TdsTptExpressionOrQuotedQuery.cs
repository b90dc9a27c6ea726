/*
 * Defines the syntax-tree node whose single child is a Choice between a TPT string expression and
 * a TPT quoted query. The validating constructors reject a choice whose Value is null, while the
 * filler and location overloads store it unchecked. The Serializer writes the choice through
 * Choice.Serialize and rebuilds it with Choice.Read. The Builder keeps either a plain Choice or a
 * lazily created ChoiceBuilder, and BuildImpl prefers the ChoiceBuilder's result whenever one
 * exists.
 */
using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;
using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptExpressionOrQuotedQuery : TdsCompound, ITptAst
        , IAst
        , Zenletia.Common.Visitor.IVisitable<IAst>
        , ILocatable
    {
        public readonly Choice<TdsTptStringExpression, TdsTptQuotedQuery> Value;

        public const string NodeName = "TptExpressionOrQuotedQuery";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<TdsTptStringExpression, TdsTptQuotedQuery> value
            ) 
        {
            // A choice whose selected Value is null fails here and is reported as "Value",
            // whichever alternative it holds.
            var paramName = value.Value == null ? "Value" : null;
            if (paramName != null) 
            {
                throw new ArgumentNullException(paramName, "TdsTptExpressionOrQuotedQuery must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validates and then stores. Because MemberValidation either returns true or throws, the
        /// conditional always passes value through and the default branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptExpressionOrQuotedQuery(Choice<TdsTptStringExpression, TdsTptQuotedQuery> value) : this(MemberValidation(value) ? value : default, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptExpressionOrQuotedQuery(Choice<TdsTptStringExpression, TdsTptQuotedQuery> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default) { }

        /// <summary>
        /// The int only distinguishes this unchecked overload, which Serializer.CreateObject relies
        /// on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExpressionOrQuotedQuery(Choice<TdsTptStringExpression, TdsTptQuotedQuery> value
            , int __filler)
            : base(0)
        {
            this.Value = value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExpressionOrQuotedQuery(
            ref LocationInfo locationInfo, Choice<TdsTptStringExpression, TdsTptQuotedQuery> value)
            : base(ref locationInfo, false)
        {
            this.Value = value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExpressionOrQuotedQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptExpressionOrQuotedQuery(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node known only by location: the error flag is true and Value stays default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptExpressionOrQuotedQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExpressionOrQuotedQuery(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptExpressionOrQuotedQuery; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The Choice fills the single slot itself, so traversal sees whichever alternative
                // is selected.
                case 0: return Value.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Hides the base Factory; the NodeFactory is created on first access and cached in the
        /// static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdsTptExpressionOrQuotedQuery, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptExpressionOrQuotedQuery, Builder>
        {
            protected override TdsTptExpressionOrQuotedQuery CreateErrorNode(ref LocationInfo location) { return new TdsTptExpressionOrQuotedQuery(ref location); }
            protected override TdsTptExpressionOrQuotedQuery CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptExpressionOrQuotedQuery(text); }
            public override Builder CreateBuilder(TdsTptExpressionOrQuotedQuery node) { return new Builder(node); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsTptExpressionOrQuotedQuery Copy(Choice<TdsTptStringExpression, TdsTptQuotedQuery> value = default
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Kind of 0, as in the default argument, means no replacement and keeps this node's
            // Value, while any other Kind replaces it. So Copy() duplicates the node and
            // Copy(someChoice) swaps the child.
            var result = TdsEmit.Instance.CreateTptExpressionOrQuotedQuery(value.Kind == 0 ? this.Value : value
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to the Choice as a whole, and the result is emitted as a new
            // node.
            return TdsEmit.Instance.CreateTptExpressionOrQuotedQuery(ctx.Apply(this.Value)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptExpressionOrQuotedQuery>
        {
            private Choice<TdsTptStringExpression, TdsTptQuotedQuery> value;
            /// <summary>
            /// Created only on the first ValueBuilder access, seeded from the current value; while
            /// it is null, BuildImpl uses value directly.
            /// </summary>
            private ChoiceBuilder<TdsTptStringExpression, TdsTptQuotedQuery> valueBuilder;
            public Builder(TdsTptExpressionOrQuotedQuery origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TptExpressionOrQuotedQuery; }
            }

            public ChoiceBuilder<TdsTptStringExpression, TdsTptQuotedQuery> ValueBuilder
            {
                get { return this.valueBuilder ?? (this.valueBuilder = CreateChoiceBuilder<TdsTptStringExpression, TdsTptQuotedQuery>(this.value)); }
            }

            public Choice<TdsTptStringExpression, TdsTptQuotedQuery> Value
            {
                get { return this.value; }
                set
                {
                    // Null is rejected only when there is no origin to build a Copy from.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Value value can't be null.");
                    }

                    this.value = value;
                    SetModified();
                    // Drops any existing ChoiceBuilder so that a stale builder cannot override
                    // this directly assigned value at build time.
                    this.valueBuilder = null;
                }
            }
            protected override TdsTptExpressionOrQuotedQuery BuildImpl()
            {
                // If a ChoiceBuilder exists, its result is built and stored back into value, so
                // later reads and builds see it; otherwise value is used as is. Copy then keeps
                // the origin's child if that value has Kind 0.
                if (Origin != null)
                    return Origin.Copy(this.valueBuilder == null ? this.value : (this.value = this.valueBuilder.Build())
                        , CopyTrackerToken);
                
                try
                {
                    // Without an origin, the emitter gets the same resolved choice, and an
                    // ArgumentNullException is rethrown through GetMissingMemberException.
                    return TdsEmit.Instance.TptExpressionOrQuotedQuery(this.valueBuilder == null ? this.value : (this.value = this.valueBuilder.Build())
                    );
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }

        private const long uniqueKey = 639276723739189752;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptExpressionOrQuotedQuery>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
			
            protected override void WriteChildren(TdsTptExpressionOrQuotedQuery node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The whole Choice is serialized as one unit through Choice.Serialize, and
                // CreateObject reads it back with the matching Choice.Read.
                node.Value.Serialize(ctx);
            }

            protected override TdsTptExpressionOrQuotedQuery CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var value = Choice<TdsTptStringExpression, TdsTptQuotedQuery>.Read(ctx);
                // Uses the unchecked filler constructor, so no null validation runs on
                // deserialized values.
                return new TdsTptExpressionOrQuotedQuery(value, 0);
            }
        }
    }
}
