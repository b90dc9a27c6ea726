/*
 * Defines the MLLogOn statement node, which wraps exactly one TdsCommonLogOn child and exposes it
 * as its single slot. Internal constructors check that child through MemberValidation. Protected
 * ones assign it without checks for serialization and error nodes. Copy hands all its field
 * overrides to the child's own Copy and wraps the result. The Builder keeps the child as a value
 * or a nested builder and emits a fresh wrapper when built.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public partial class TdsMLLogOn
    {
        /// <summary>
        /// Only child; error-node constructors leave it null.
        /// </summary>
        public readonly TdsCommonLogOn LogOn;
        public const string NodeName = "MLLogOn";
        private const long uniqueKey = 639276723739028310L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes logOn
        /// on to the filler constructor.
        /// </summary>
        internal TdsMLLogOn(TdsCommonLogOn logOn) : this(MemberValidation(logOn) ? logOn : null, 0)
        {
        }

        private static bool MemberValidation(TdsCommonLogOn logOn)
        {
            string __ex = null;
            if (logOn == null) { __ex = "LogOn"; }
            if (__ex != null) { throw new ArgumentNullException(__ex, "TdsMLLogOn must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the validating one; the
        /// serializer calls it directly.
        /// </summary>
        protected TdsMLLogOn(TdsCommonLogOn logOn,
                             int __filler) : base(0)
        {
            this.LogOn = logOn;
        }

        internal TdsMLLogOn(TdsCommonLogOn logOn, ref LocationInfo locationInfo) : this(ref @locationInfo, MemberValidation(logOn) ? logOn : null)
        {
        }

        /// <summary>
        /// Passes false to the base, marking a node that has a location but is not an error.
        /// </summary>
        protected TdsMLLogOn(ref LocationInfo locationInfo,
                             TdsCommonLogOn logOn) : base(ref @locationInfo, false)
        {
            this.LogOn = logOn;
        }

        protected TdsMLLogOn(ref LocationInfo locationInfo,
                             bool isError) : base(ref @locationInfo, isError)
        {
        }

        protected internal TdsMLLogOn(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true, so a node built from a location alone is an error node with no child.
        /// </summary>
        protected internal TdsMLLogOn(ref LocationInfo locationInfo) : base(ref @locationInfo, true)
        {
        }

        protected TdsMLLogOn(PlainAtom node) : base(node)
        {
        }

        protected override int AstType { get { return TdsConstants.MLLogOn; } }

        /// <summary>
        /// The single slot at index 0 holds the child compound; any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((ICompound)LogOn);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 1; } }

        private class NodeFactory : Factory<TdsMLLogOn, Builder>
        {
            protected override TdsMLLogOn CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLLogOn(ref location);
            }
            protected override TdsMLLogOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLLogOn(text);
            }

            public override TdsMLLogOn.Builder CreateBuilder(TdsMLLogOn node)
            {
                return new TdsMLLogOn.Builder(node);
            }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        public static Factory<TdsMLLogOn, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Every override (point, tdpid, userId, comma1, password, acctId) goes unchanged to the
        /// wrapped TdsCommonLogOn's Copy. This node only re-wraps the resulting child and reports
        /// it to the tracker.
        /// </summary>
        public TdsMLLogOn Copy(bool? point = null, Option<TdsTdpid>? tdpid = null, Option<TdsLiteralExpr>? userId = null, bool? comma1 = null, Option<TdsLiteralExpr>? password = null, Option<TdsAcctid>? acctId = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = TdsEmit.Instance.CreateMLLogOn(this.LogOn.Copy(point: @point, tdpid: @tdpid, userId: @userId, comma1: @comma1, password: @password, acctId: @acctId, trackerTokenSource: trackerTokenSource));
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Only the child goes through the context; a new wrapper is emitted around whatever it
        /// returns.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLLogOn(ctx.Apply(this.LogOn));
        }

        public class Builder : CompoundBuilder<TdsMLLogOn>
        {
            /// <summary>
            /// A builder made from a node starts with that node's child as its value, so building
            /// without changes emits an equivalent wrapper.
            /// </summary>
            public Builder(TdsMLLogOn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    logOn.Value = origin.LogOn;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.MLLogOn; }
            }

            /// <summary>
            /// Holds the child either as a finished value or through a nested builder.
            /// </summary>
            private BaseBuilder.Member<TdsCommonLogOn> logOn;
            public TdsCommonLogOn LogOn
            {
                get { return logOn.Value; }
                // Null is refused here, so a null child can reach BuildImpl only if the member was
                // never set.
                set { this.logOn.SetValue(value ?? throw new ArgumentNullException("value", "LogOn value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the child, made by the given factory through the
            /// member's slot; BuildImpl later prefers that builder's result.
            /// </summary>
            public TBuilder GetLogOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonLogOn where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdsCommonLogOn, TNode, TBuilder>(factory, ref logOn);
            }
            /// <summary>
            /// Attaches an outside builder as the child's source, with this builder as its owner.
            /// </summary>
            public void SetLogOnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonLogOn
            {
                this.logOn.SetBuilder(builder: builder, owner: this);
            }
            /// <summary>
            /// Returns a proxy that reaches the logOn member by reference, so callers can edit the
            /// slot without the public property.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdsCommonLogOn> GetLogOnSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, accessor: new BaseBuilder.MemberAccessor<TdsCommonLogOn, Builder>(b => ref b.logOn));
            }

            /// <summary>
            /// A nested builder, when present, takes precedence over the stored value. An
            /// ArgumentNullException thrown during emission is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdsMLLogOn BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.MLLogOn(logOn: this.logOn.Builder?.Build() ?? this.logOn.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
