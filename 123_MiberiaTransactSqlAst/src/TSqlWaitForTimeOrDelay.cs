/*
 * Models a WAITFOR item as an immutable node holding a TIME/DELAY keyword node and the expression
 * that follows it. Nodes come from the validating internal constructors, from TSqlEmit through
 * Copy and Replace, or from the Builder, whose BuildImpl either copies an Origin node or asks
 * TSqlEmit for a new one. The two children have a fixed order, TimeOrDelay then Expression, and
 * GetSlot and the Serializer both use it, so the three must change together. The nested
 * NodeFactory makes error nodes that carry only a location or raw text.
 */
namespace Miberia.Transact.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Represents a grammar rule that accepts WAITFOR with a TIME expression or a DELAY expression.
    /// eg: TIME '08:00', DELAY '00:00:05'
    /// </summary>
    public class TSqlWaitForTimeOrDelay : TSqlWaitForItem {

        #region Members

        /// <summary>
        /// The node name used for serialization.
        /// </summary>
        public const string NodeName = "WaitForTimeOrDelay";

        /// <summary>
        /// Represents the TIME or DELAY keyword.
        /// </summary>
        public readonly TSqlTimeOrDelay TimeOrDelay;

        /// <summary>
        /// The expression following the TIME or DELAY keyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr Expression;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor added manually to add null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWaitForTimeOrDelay(TSqlTimeOrDelay timeOrDelay, Miberia.AnsiSql.AST.SqlExpr expression) : this(MemberValidation(timeOrDelay, expression) ? timeOrDelay : default, expression, 0) {}

        /// <summary>
        /// Perform automatic null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlTimeOrDelay timeOrDelay, Miberia.AnsiSql.AST.SqlExpr expression) {
            // TimeOrDelay is checked first, so when both are null the exception names TimeOrDelay.
            // The method only ever returns true, which lets it run inside a constructor
            // initializer before any field is assigned.
            string emsg = null == timeOrDelay ? "TimeOrDelay" : (null == expression ? "Expression" : default);
            if (null != emsg) throw new ArgumentNullException(emsg, "TSqlWaitForTimeOrDelay must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one.
        /// The Serializer uses it to rebuild nodes without repeating the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWaitForTimeOrDelay(TSqlTimeOrDelay timeOrDelay, Miberia.AnsiSql.AST.SqlExpr expression, int __filler) : base(0) {this.TimeOrDelay = timeOrDelay; this.Expression = expression;}

        /// <summary>
        /// Validates both members, then forwards to the location constructor below, which passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWaitForTimeOrDelay(TSqlTimeOrDelay timeOrDelay, Miberia.AnsiSql.AST.SqlExpr expression, ref LocationInfo locationInfo) :this(ref locationInfo, MemberValidation(timeOrDelay, expression) ? timeOrDelay : default, expression) {}

        [ExcludeFromCodeCoverage]
        protected TSqlWaitForTimeOrDelay(ref LocationInfo locationInfo, TSqlTimeOrDelay timeOrDelay, Miberia.AnsiSql.AST.SqlExpr expression) : base(ref locationInfo, false) {this.TimeOrDelay = timeOrDelay; this.Expression = expression;}

        /// <summary>
        /// Leaves TimeOrDelay and Expression null; the caller decides through isError whether the
        /// node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWaitForTimeOrDelay(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWaitForTimeOrDelay(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// NodeFactory uses this for error nodes that only know their location; isError is fixed to
        /// true and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWaitForTimeOrDelay(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlWaitForTimeOrDelay(PlainAtom node) : base(node) {}

        #endregion

        #region Language Elements

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.WaitForTimeOrDelay; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is TimeOrDelay and index 1 is Expression, matching a SlotCount of 2. Any
            // other index, including a negative one, throws.
            switch (index) {
                case 0: return slot.Fill(TimeOrDelay);
                case 1: return slot.Fill(Expression);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 2; }
        }
        #endregion

        #region Factory

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlWaitForTimeOrDelay, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public TSqlWaitForTimeOrDelay Copy(TSqlTimeOrDelay timeOrDelay = default, Miberia.AnsiSql.AST.SqlExpr expression = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps this node's current value, so a member cannot be cleared
            // through Copy. For example, Copy(expression: e) keeps TimeOrDelay and replaces
            // Expression with e, and Copy() with no arguments gives a node with the same children.
            TSqlWaitForTimeOrDelay result = TSqlEmit.Instance.CreateWaitForTimeOrDelay(null == timeOrDelay ? this.TimeOrDelay : timeOrDelay, expression ?? this.Expression);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replacer

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Both children are passed through the context. Because the fields are readonly, any
            // replacement produces a new node instead of changing this one.
            return TSqlEmit.Instance.CreateWaitForTimeOrDelay(ctx.Apply(this.TimeOrDelay), ctx.Apply(this.Expression));
        }

        #endregion

        #region Factory impl

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlWaitForTimeOrDelay, Builder>
        {
            protected override TSqlWaitForTimeOrDelay CreateErrorNode(ref LocationInfo location) {
                return new TSqlWaitForTimeOrDelay(ref location);
            }

            protected override TSqlWaitForTimeOrDelay CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlWaitForTimeOrDelay(text);
            }

            public override Builder CreateBuilder(TSqlWaitForTimeOrDelay node) {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlWaitForTimeOrDelay> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in the same
            /// order, so reordering either method breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(TSqlWaitForTimeOrDelay node, SerializerContext ctx) {
                ctx.Write(node.TimeOrDelay);
                ctx.Write(node.Expression);
            }

            protected override TSqlWaitForTimeOrDelay CreateObject(SerializerContext ctx) {
                // This calls the unchecked constructor, so the null checks in MemberValidation are
                // skipped for deserialized children.
                return new TSqlWaitForTimeOrDelay((TSqlTimeOrDelay)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842418245L;

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlWaitForTimeOrDelay>
        {
            TSqlTimeOrDelay timeOrDelay;
            /// <summary>
            /// Unlike timeOrDelay, the expression is held in a Member that can carry either a
            /// finished value or a nested builder. BuildImpl reads it back with GetValue.
            /// </summary>
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> expression;

            public Builder(TSqlWaitForTimeOrDelay origin = default)
            : base(origin)
            {
                // With an origin, both members start from its values, so setting one property and
                // then building changes only that member.
                if (null != origin)
                {
                    timeOrDelay = origin.TimeOrDelay;
                    expression.Value = origin.Expression;
                }
            }

            ///<inheritdoc/>
            public override int TypeId
            {
                get { return TSqlConstants.WaitForTimeOrDelay; }
            }

            public TSqlTimeOrDelay TimeOrDelay
            {
                get { return this.timeOrDelay; }
                set
                {
                    // Null is accepted only when the builder has an Origin, because BuildImpl then
                    // passes the value to Copy, where null means keeping the origin's TimeOrDelay.
                    if (null == Origin && null == value)
                        throw new ArgumentNullException("value", "TimeOrDelay value can't be null.");
                    this.timeOrDelay = value;
                    SetModified();
                }
            }
            public Miberia.AnsiSql.AST.SqlExpr Expression
            {
                get { return this.expression.Value; }
                set {
                    // Unlike TimeOrDelay, null is rejected here even when an Origin is present.
                    this.expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
                }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The expression member is passed by reference, so GetBuilder works on the live
                // member and not on a copy.
                return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.expression.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExpressionSlot()
            {
                // The lambda returns a reference to this builder's expression field, so the proxy
                // reads and writes the live member rather than a snapshot.
                return CreateMemberProxy(this, (builder) => ref builder.expression);
            }

            protected override TSqlWaitForTimeOrDelay BuildImpl()
            {
                if (null != Origin)
                {
                    // Inside Copy, null members fall back to the origin's values, and
                    // CopyTrackerToken ties the result to the origin.
                    return this.Origin.Copy(timeOrDelay, this.expression.GetValue(), CopyTrackerToken);
                }
                else try
                {
                    // Without an origin, the catch below turns any ArgumentNullException from this
                    // call into the exception that GetMissingMemberException builds.
                    return TSqlEmit.Instance.WaitForTimeOrDelay(timeOrDelay, this.expression.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
