/*
 * Represents one WHEN search-condition THEN value-or-NULL arm of a CASE expression as an immutable
 * syntax node with four children: the WHEN keyword, the condition, the THEN keyword, and a choice
 * holding either a value expression or a keyword. The validating constructors reject null
 * children, while the serializer and error-node paths build instances without that check. Tree
 * walkers read children through GetSlot as slots 0 to 3, and the serializer writes and reads them
 * in that same order. Edits go through Builder, which exposes only the condition and the result
 * choice; its BuildImpl either copies the origin node or asks TdsEmit for a fresh one.
 */
using System;

namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Case search expression: WHEN boolean_expression THEN ( value_expression | NULL )
    /// </summary>
    public class TdsTptCaseWhenThen : TdsCompound, ITptAst
    {
        public const string NodeName = @"TptCaseWhenThen";


        /// <summary>
        /// MemberValidation runs inside the argument list of the chained call, so a null child
        /// throws before any field is assigned. Because it either returns true or throws, when is
        /// always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptCaseWhenThen(TdsKeyword when, TdsExpr searchcondition, TdsKeyword then, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
            : this(MemberValidation(when, searchcondition, then, nullOrValueExpr) ? when : default, searchcondition, then, nullOrValueExpr, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword when, TdsExpr searchcondition, TdsKeyword then, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
        {
            // Checks the children in declaration order and reports only the first null one. For
            // example, with when present and then null it names "Then" even if the result choice
            // is also empty. For the choice it tests the held Value rather than the struct itself.
            var paramName = when == null ? @"When" : searchcondition == null ? @"Searchcondition" : then == null ? @"Then" : nullOrValueExpr.Value == null ? @"NullOrValueExpr" : default;
            if (paramName != null)
                throw new ArgumentNullException(paramName, @"TdsTptCaseWhenThen must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without any null check. The int parameter only tells this signature
        /// apart from the validating internal one, and the serializer's CreateObject passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenThen(TdsKeyword when, TdsExpr searchcondition, TdsKeyword then, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr, int __filler)
            : base(0)
        {
            this.When = when;
            this.Searchcondition = searchcondition;
            this.Then = then;
            this.NullOrValueExpr = nullOrValueExpr;
        }

        /// <summary>
        /// Applies the same validation as the first constructor, but the node also records the
        /// source position passed in locationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptCaseWhenThen(TdsKeyword when, TdsExpr searchcondition, TdsKeyword then, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(when, searchcondition, then, nullOrValueExpr) ? when : default, searchcondition, then, nullOrValueExpr) { }

        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenThen(ref LocationInfo locationInfo, TdsKeyword when, TdsExpr searchcondition, TdsKeyword then, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
            : base(ref locationInfo, false)
        {
            this.When = when;
            this.Searchcondition = searchcondition;
            this.Then = then;
            this.NullOrValueExpr = nullOrValueExpr;
        }

        /// <summary>
        /// Lets subclasses choose whether a located node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenThen(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseWhenThen(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node that carries only a location, with all four children left null.
        /// NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseWhenThen(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenThen(PlainAtom node) : base(node) { }

        #region Properties

        public readonly TdsKeyword When;
        public readonly TdsExpr Searchcondition;
        public readonly TdsKeyword Then;
        public readonly Choice<TdsTptValueExpression, TdsKeyword> NullOrValueExpr;

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TptCaseWhenThen; } }
        #endregion


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.When);
                case 1: return slot.Fill(this.Searchcondition);
                case 2: return slot.Fill(this.Then);
                // The choice fills the slot itself because it may carry either a value expression
                // or a keyword.
                case 3: return this.NullOrValueExpr.Fill(ref slot);
                // Valid indexes are 0 to 3, matching the SlotCount of 4.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Created on the first read of Factory and reused for every later call.
        /// </summary>
        static Factory<TdsTptCaseWhenThen, Builder> factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptCaseWhenThen, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptCaseWhenThen, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override TdsTptCaseWhenThen CreateErrorNode(ref LocationInfo location) { return new TdsTptCaseWhenThen(ref location); }
            [ExcludeFromCodeCoverage]
            protected override TdsTptCaseWhenThen CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptCaseWhenThen(text); }
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TdsTptCaseWhenThen node) { return new Builder(node); }
        }


        ///<summary>
        ///  Returns a copy of this node with proposed changes
        ///  If a proposed change has no value (null), then the current node's value will be used instead
        ///</summary>
        [ExcludeFromCodeCoverage]
        public TdsTptCaseWhenThen Copy(TdsExpr searchcondition = default, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // When and Then are always taken from this node. A null condition keeps the current
            // one, and a choice whose Kind is None keeps the current result, so Copy() with no
            // arguments rebuilds the node with the same children.
            var node = TdsEmit.Instance.CreateTptCaseWhenThen(this.When, searchcondition ?? this.Searchcondition, this.Then, (nullOrValueExpr.Kind == ChoiceKind.None) ? this.NullOrValueExpr : nullOrValueExpr);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer context to each of the four children in slot order and rebuilds the
        /// node from whatever it returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateTptCaseWhenThen(ctx.Apply(this.When), ctx.Apply(this.Searchcondition), ctx.Apply(this.Then), ctx.Apply(this.NullOrValueExpr)); }

        const long uniqueKey = 639276723739143548;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsTptCaseWhenThen>
        {
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdsTptCaseWhenThen node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject. The choice uses its
                // own Serialize and static Read pair rather than ctx.Write.
                ctx.Write(node.When);
                ctx.Write(node.Searchcondition);
                ctx.Write(node.Then);
                node.NullOrValueExpr.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptCaseWhenThen CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so no null check runs on the values
                // read back.
                return new TdsTptCaseWhenThen((TdsKeyword)ctx.Read(), (TdsExpr)ctx.Read(), (TdsKeyword)ctx.Read(), (Choice<TdsTptValueExpression, TdsKeyword>.Read(ctx)), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptCaseWhenThen>
        {
            public Builder(TdsTptCaseWhenThen origin = default) : base(origin)
            {
                // Only the condition and the result choice are copied into the builder. The
                // keywords stay on the origin, and Copy in BuildImpl reuses them.
                if (origin != null)
                {
                    this.searchcondition.Value = origin.Searchcondition;
                    this.nullOrValueExpr = origin.NullOrValueExpr;
                }
            }

            public override int TypeId { get { return TdsConstants.TptCaseWhenThen; } }

            #region Properties

            Member<TdsExpr> searchcondition;

            public TdsExpr Searchcondition
            {
                get { return this.searchcondition.Value; }
                set { this.searchcondition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Searchcondition value can't be null."), this); }
            }

            public TBuilder GetSearchconditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.searchcondition);
            }

            public void SetSearchconditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr { this.searchcondition.SetBuilder(builder, this); }

            static MemberAccessor<TdsExpr, Builder> searchconditionAccessor;

            public MemberProxy<TdsExpr> GetSearchconditionSlot()
            {
                // The accessor is cached in a static field shared by all builders. Its lambda
                // returns a reference to the given builder's field, so the proxy reads and writes
                // that builder's member in place.
                return CreateMemberProxy(this, searchconditionAccessor ?? (searchconditionAccessor = new MemberAccessor<TdsExpr, Builder>((Builder builder) => ref builder.searchcondition)));
            }
            Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr;
            ChoiceBuilder<TdsTptValueExpression, TdsKeyword> nullOrValueExprBuilder;
            /// <summary>
            /// Created on first access from the current choice and cached until the choice is
            /// reassigned.
            /// </summary>
            public ChoiceBuilder<TdsTptValueExpression, TdsKeyword> NullOrValueExprBuilder { get { return nullOrValueExprBuilder ?? (nullOrValueExprBuilder = CreateChoiceBuilder(nullOrValueExpr)); } }
            public Choice<TdsTptValueExpression, TdsKeyword> NullOrValueExpr
            {
                get { return nullOrValueExpr; }
                set
                {
                    // Null is rejected only for a builder without an origin. With an origin the
                    // value is stored as given, and Copy falls back to the origin's result when
                    // the choice's Kind is None.
                    if (this.Origin == default && value.Value == null)
                        throw new ArgumentNullException(nameof(value), "NullOrValueExpr value can't be null.");
                    nullOrValueExpr = value;
                    this.SetModified();
                    // Dropping the cached sub-builder makes BuildImpl use the value just assigned
                    // instead of building from the old one.
                    nullOrValueExprBuilder = null;
                }
            }
            #endregion

            protected override TdsTptCaseWhenThen BuildImpl()
            {
                // With an origin, a null condition from GetValue falls back to the origin's
                // condition through Copy. If the choice sub-builder was used, its result is built
                // first and stored back into nullOrValueExpr.
                if (this.Origin != null)
                    return this.Origin.Copy(this.searchcondition.GetValue(), nullOrValueExprBuilder != null ? (nullOrValueExpr = this.nullOrValueExprBuilder.Build()) : nullOrValueExpr, CopyTrackerToken);
                else
                    try
                    {
                        // Without an origin, TdsEmit supplies the node from the condition, the
                        // result choice and the builder's comments. A missing child surfaces as
                        // ArgumentNullException and is rethrown as the builder's missing-member
                        // exception.
                        return TdsEmit.Instance.TptCaseWhenThen(this.searchcondition.GetValue(), nullOrValueExprBuilder != null ? (nullOrValueExpr = this.nullOrValueExprBuilder.Build()) :
                         nullOrValueExpr, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
            }
        }
    }
}
