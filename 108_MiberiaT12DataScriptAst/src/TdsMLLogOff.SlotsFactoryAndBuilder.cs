/*
 * Defines the MLLogOff statement node, which wraps exactly one TdsCommonLogOff child and exposes
 * it as its single slot. Internal constructors check that child through MemberValidation.
 * Protected ones assign it without checks and serve serialization and error nodes. Copy forwards
 * point and retcode overrides to the child's own Copy and wraps the result. The Builder holds the
 * child as a value or as a nested builder and emits a new node when built.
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
    public partial class TdsMLLogOff
    {
        /// <summary>
        /// Only child; error-node constructors leave it null.
        /// </summary>
        public readonly TdsCommonLogOff LogOff;
        public const string NodeName = "MLLogOff";
        private const long uniqueKey = 639276723739026997L;

        /// <summary>
        /// MemberValidation throws on null and otherwise returns true, so the conditional always
        /// passes logOff on to the filler constructor.
        /// </summary>
        internal TdsMLLogOff(TdsCommonLogOff logOff) : this(MemberValidation(logOff) ? logOff : null, 0)
        {
        }

        private static bool MemberValidation(TdsCommonLogOff logOff)
        {
            string __ex = null;
            if (logOff == null) { __ex = "LogOff"; }
            if (__ex != null) { throw new ArgumentNullException(__ex, "TdsMLLogOff must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the validating one; the
        /// serializer calls it directly.
        /// </summary>
        protected TdsMLLogOff(TdsCommonLogOff logOff,
                              int __filler) : base(0)
        {
            this.LogOff = logOff;
        }

        internal TdsMLLogOff(TdsCommonLogOff logOff, ref LocationInfo locationInfo) : this(ref @locationInfo, MemberValidation(logOff) ? logOff : null)
        {
        }

        /// <summary>
        /// Passes false to the base, marking a node that has a location but is not an error.
        /// </summary>
        protected TdsMLLogOff(ref LocationInfo locationInfo,
                              TdsCommonLogOff logOff) : base(ref @locationInfo, false)
        {
            this.LogOff = logOff;
        }

        protected TdsMLLogOff(ref LocationInfo locationInfo,
                              bool isError) : base(ref @locationInfo, isError)
        {
        }

        protected internal TdsMLLogOff(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true, so a node built from a location alone is an error node with no child.
        /// </summary>
        protected internal TdsMLLogOff(ref LocationInfo locationInfo) : base(ref @locationInfo, true)
        {
        }

        protected TdsMLLogOff(PlainAtom node) : base(node)
        {
        }

        protected override int AstType { get { return TdsConstants.MLLogOff; } }

        /// <summary>
        /// The single slot at index 0 holds the child compound; any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((ICompound)LogOff);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 1; } }

        private class NodeFactory : Factory<TdsMLLogOff, Builder>
        {
            protected override TdsMLLogOff CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLLogOff(ref location);
            }
            protected override TdsMLLogOff CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLLogOff(text);
            }

            public override TdsMLLogOff.Builder CreateBuilder(TdsMLLogOff node)
            {
                return new TdsMLLogOff.Builder(node);
            }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        public static Factory<TdsMLLogOff, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// point and retcode describe the wrapped TdsCommonLogOff, not this node. They go unchanged
        /// to the child's Copy, and this node is then re-emitted around the new child and tracked.
        /// </summary>
        public TdsMLLogOff Copy(bool? point = null, Option<TdsLiteralExpr>? retcode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = TdsEmit.Instance.CreateMLLogOff(this.LogOff.Copy(point: @point, retcode: @retcode, trackerTokenSource: trackerTokenSource));
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Only the child goes through the context; a new wrapper is emitted around whatever it
        /// returns.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLLogOff(ctx.Apply(this.LogOff));
        }

        public class Builder : CompoundBuilder<TdsMLLogOff>
        {
            /// <summary>
            /// A builder made from a node starts with that node's child as its value, so building
            /// without changes emits an equivalent wrapper.
            /// </summary>
            public Builder(TdsMLLogOff origin = null) : base(origin)
            {
                if (origin != null)
                {
                    logOff.Value = origin.LogOff;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.MLLogOff; }
            }

            /// <summary>
            /// Holds the child either as a finished value or through a nested builder.
            /// </summary>
            private BaseBuilder.Member<TdsCommonLogOff> logOff;
            public TdsCommonLogOff LogOff
            {
                get { return logOff.Value; }
                // Null is refused here, so a null child can reach BuildImpl only if the member was
                // never set.
                set { this.logOff.SetValue(value ?? throw new ArgumentNullException("value", "LogOff value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the child, made by the given factory through the
            /// member's slot; BuildImpl later prefers that builder's result.
            /// </summary>
            public TBuilder GetLogOffBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonLogOff where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdsCommonLogOff, TNode, TBuilder>(factory, ref logOff);
            }
            /// <summary>
            /// Attaches an outside builder as the child's source, with this builder as its owner.
            /// </summary>
            public void SetLogOffBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonLogOff
            {
                this.logOff.SetBuilder(builder: builder, owner: this);
            }
            /// <summary>
            /// Returns a proxy that reaches the logOff member by reference, so callers can edit the
            /// slot without the public property.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdsCommonLogOff> GetLogOffSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, accessor: new BaseBuilder.MemberAccessor<TdsCommonLogOff, Builder>(b => ref b.logOff));
            }

            /// <summary>
            /// A nested builder, when present, takes precedence over the stored value. An
            /// ArgumentNullException thrown during emission is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdsMLLogOff BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.MLLogOff(logOff: this.logOff.Builder?.Build() ?? this.logOff.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
