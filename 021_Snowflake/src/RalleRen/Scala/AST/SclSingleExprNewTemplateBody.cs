/*
 * Represents a Scala `new` expression whose object is given by a template body, as an immutable
 * syntax-tree node with two children: the inherited `New` keyword and `TemplateBody`. The internal
 * constructors reject null children, while the protected ones skip that check and are used by the
 * serializer and for error nodes. `GetSlot`, `SlotCount` and the serializer all list the children
 * in the same order, `New` then `TemplateBody`. The nested `Builder` gathers a template body,
 * either as a value or as a nested builder, and `BuildImpl` turns it into a node. It either copies
 * its origin node or creates a fresh node through `SclEmit`.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

#pragma warning disable 108

namespace Snowflake.SnowConvert.Scala.AST
{

    public partial class SclSingleExprNewTemplateBody : SclSingleExprNew
    {
        /// <summary>
        /// Assigned once by a member-setting constructor; the error-node constructors never set it,
        /// so it stays null there.
        /// </summary>
        public readonly SclTemplateBody TemplateBody;

        public const string NodeName = "SingleExprNewTemplateBody";

        /// <summary>
        /// Created the first time `Factory` is read, then reused.
        /// </summary>
        private static Factory177 factory;

        [ExcludeFromCodeCoverage]
        internal SclSingleExprNewTemplateBody(SclKeyword @new, SclTemplateBody templateBody)
            : this(MemberValidation(@new, templateBody) ? @new : null, templateBody, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @new, SclTemplateBody templateBody)
        {
            // `New` is checked first, so when both members are null the exception names "New".
            var variableName = @new == null ? "New" : (templateBody == null ? "TemplateBody" : null);
            if (variableName != null) throw new ArgumentNullException(variableName, "SclSingleExprNewTemplateBody must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused `__filler` parameter only gives this unvalidated overload a different
        /// signature from the validating internal one. The serializer's `CreateObject` calls it
        /// with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSingleExprNewTemplateBody(SclKeyword @new, SclTemplateBody templateBody, int __filler)
            : base(@new, 0)
        {
            this.TemplateBody = templateBody;
        }

        /// <summary>
        /// Same check-then-chain pattern as the other internal constructor, but the location is
        /// passed by reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprNewTemplateBody(SclKeyword @new, SclTemplateBody templateBody, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@new, templateBody) ? @new : null, templateBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclSingleExprNewTemplateBody(ref LocationInfo locationInfo, SclKeyword @new, SclTemplateBody templateBody)
            : base(ref locationInfo, @new)
        {
            this.TemplateBody = templateBody;
        }

        /// <summary>
        /// Passes the caller's error flag to the base; `TemplateBody` is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSingleExprNewTemplateBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; `TemplateBody` stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprNewTemplateBody(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprNewTemplateBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclSingleExprNewTemplateBody(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.SingleExprNewTemplateBody; } }

        /// <summary>
        /// Index 0 is `New` and index 1 is `TemplateBody`. Any other index throws, so callers must
        /// stay below `SlotCount` (2).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.New);
                case 1: return slot.Fill(this.TemplateBody);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Hides the base class's `Factory` so callers get a factory typed for this node and its
        /// `Builder`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SclSingleExprNewTemplateBody, Builder> Factory
        {
            get { return factory ?? (factory = new Factory177()); }
        }

        /// <summary>
        /// Passes no replacement child, so the copy keeps both of this node's children while still
        /// recording the copy link.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SclSingleExprNew CopySingleExprNew(ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null `templateBody` keeps the current one, and `New` is always carried over unchanged.
        /// `TrackCopy` ties the new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprNewTemplateBody Copy(SclTemplateBody templateBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SclEmit.Instance.CreateSingleExprNewTemplateBody(this.New, templateBody ?? this.TemplateBody);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Rebuilds the node with `ctx` applied to each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSingleExprNewTemplateBody(ctx.Apply(this.New), ctx.Apply(this.TemplateBody));
        }

        /// <summary>
        /// Supplies error nodes (from a location or from raw text) and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory177 : Factory<SclSingleExprNewTemplateBody, Builder>
        {
            protected override SclSingleExprNewTemplateBody CreateErrorNode(ref LocationInfo location)
            {
                return new SclSingleExprNewTemplateBody(ref location);
            }

            protected override SclSingleExprNewTemplateBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSingleExprNewTemplateBody(text);
            }

            public override SclSingleExprNewTemplateBody.Builder CreateBuilder(SclSingleExprNewTemplateBody node)
            {
                return new SclSingleExprNewTemplateBody.Builder(node);
            }
        }
    }

    #region Serializer

    public partial class SclSingleExprNewTemplateBody
    {
        /// <summary>
        /// Returned as the serializer's `Key`.
        /// </summary>
        private const long uniqueKey = 637673034142477634L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclSingleExprNewTemplateBody>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in `CreateObject`; reordering one without
            /// the other makes each child deserialize into the wrong position.
            /// </summary>
            protected override void WriteChildren(SclSingleExprNewTemplateBody node, SerializerContext ctx)
            {
                ctx.Write(node.New);
                ctx.Write(node.TemplateBody);
            }

            protected override SclSingleExprNewTemplateBody CreateObject(SerializerContext ctx)
            {
                // Reads `New` then `TemplateBody` and uses the unvalidated constructor, so a
                // stream holding nulls produces a node without throwing.
                return new SclSingleExprNewTemplateBody((SclKeyword)ctx.Read(), (SclTemplateBody)ctx.Read(), 0);
            }
        }
    }

    #endregion

    #region

    public partial class SclSingleExprNewTemplateBody
    {
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclSingleExprNewTemplateBody>
        {
            /// <summary>
            /// Holds either a finished template body or a nested builder for one.
            /// </summary>
            private BaseBuilder.Member<SclTemplateBody> templateBody;

            /// <summary>
            /// With an origin, the builder starts from that node's template body; without one,
            /// `TemplateBody` stays unset until assigned.
            /// </summary>
            public Builder(SclSingleExprNewTemplateBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.templateBody.Value = origin.TemplateBody;
                }
            }

            public override int TypeId { get { return SclConstants.SingleExprNewTemplateBody; } }

            public SclTemplateBody TemplateBody
            {
                get
                {
                    return this.templateBody.Value;
                }
                set
                {
                    // Null is rejected here, so an unset template body can only come from never
                    // assigning it.
                    this.templateBody.SetValue(value ?? throw new ArgumentNullException("value", "TemplateBody value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns the nested builder for the template body as created by `GetBuilder` with the
            /// given factory; `templateBody` is passed by ref.
            /// </summary>
            public TBuilder GetTemplateBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTemplateBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.templateBody);
            }

            /// <summary>
            /// Uses the default `SclTemplateBody` factory.
            /// </summary>
            public SclTemplateBody.Builder GetTemplateBodyBuilder()
            {
                return this.GetTemplateBodyBuilder(SclTemplateBody.Factory);
            }

            public void SetTemplateBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTemplateBody
            { 
                this.templateBody.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's own
            /// `templateBody` field rather than a copy.
            /// </summary>
            public MemberProxy<SclTemplateBody> GetTemplateBodySlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.templateBody);
            }
            /// <summary>
            /// A nested builder's output wins over a stored value. With an origin the result is a
            /// tracked copy of it.
            /// </summary>
            protected override SclSingleExprNewTemplateBody BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.templateBody.Builder?.Build() ?? this.templateBody.Value, trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the template body and the gathered comments are
                    // handed to `SclEmit`.
                    return SclEmit.Instance.SingleExprNewTemplateBody(this.templateBody.Builder?.Build() ?? this.templateBody.Value,  Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An `ArgumentNullException` from a missing member is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    #endregion
}
