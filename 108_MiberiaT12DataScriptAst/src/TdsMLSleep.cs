/*
 * Wraps a single common sleep node as a multi-load begin option in the script syntax tree. The
 * public constructors null-check that child through `MemberValidation`. The `__filler`
 * constructor, used by deserialization, does not. The node exposes its child in slot 0, and copies
 * it by copying the inner sleep node with an optional new minutes value. A nested `Builder` keeps
 * the child in a member that can hold either a finished node or a child builder, and always builds
 * through the shared `TdsEmit` emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLSleep : TdsMLBeginOption
    {
        /// <summary>
        /// The only child; slot 0 and the serializer both refer to it.
        /// </summary>
        public readonly TdsCommonSleep Sleep;
        public const string NodeName = "MLSleep";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723739055895L;

        /// <summary>
        /// `MemberValidation` runs inside the constructor initializer, so a null sleep throws
        /// before any base construction. Otherwise the argument passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLSleep(TdsCommonSleep sleep)
            : this(MemberValidation(sleep) ? sleep : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws `ArgumentNullException` with member name "Sleep".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsCommonSleep sleep)
        {
            string memberName = sleep is null ? "Sleep" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdsMLSleep must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this non-validating overload, which
        /// `Serializer.CreateObject` relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLSleep(TdsCommonSleep sleep, int __filler)
            : base(0)
        {
            Sleep = sleep;
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLSleep(TdsCommonSleep sleep, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sleep) ? sleep : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLSleep(ref LocationInfo locationInfo, TdsCommonSleep sleep)
            : base(ref locationInfo, false)
        {
            Sleep = sleep;
        }

        /// <summary>
        /// Error-node constructors leave `Sleep` unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLSleep(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLSleep(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLSleep(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLSleep(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLSleep; }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching `SlotCount` of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Sleep);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created once on first access and reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLSleep, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Instead of replacing `Sleep`, this copies the inner sleep node, passing `minutes` and
        /// the tracker source down to it. A null `minutes` is handed to `TdsCommonSleep.Copy` as
        /// is. The outer copy is then tracked separately.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLSleep Copy(TdsLiteralExpr minutes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLSleep copy = TdsEmit.Instance.CreateMLSleep(Sleep.Copy(minutes, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replacer context is applied to the child and a new node is built from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLSleep(ctx.Apply<TdsCommonSleep>(Sleep));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLSleep, Builder>
        {
            protected override TdsMLSleep CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLSleep(ref location);
            }

            protected override TdsMLSleep CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLSleep(text);
            }

            public override Builder CreateBuilder(TdsMLSleep node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLSleep>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the single child; `CreateObject` reads it back with one `ctx.Read` call.
            /// </summary>
            protected override void WriteChildren(TdsMLSleep node, SerializerContext ctx)
            {
                ctx.Write<TdsCommonSleep>(node.Sleep);
            }

            protected override TdsMLSleep CreateObject(SerializerContext ctx)
            {
                return new TdsMLSleep((TdsCommonSleep)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLSleep>
        {
            /// <summary>
            /// Holds either a plain value or a child builder for the sleep node. `GetValue`
            /// resolves whichever is present at build time.
            /// </summary>
            private BaseBuilder.Member<TdsCommonSleep> sleep;

            /// <summary>
            /// Seeds the member from the origin. A later `BuildImpl` still builds through the
            /// emitter rather than `Copy`.
            /// </summary>
            public Builder(TdsMLSleep origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    sleep.Value = origin.Sleep;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.MLSleep; }
            }

            public TdsCommonSleep Sleep
            {
                get { return sleep.Value; }
                // Null is rejected even when the builder has an origin.
                set { sleep.SetValue(value ?? throw new ArgumentNullException("value", "Sleep value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the sleep member, created through the given factory and stored
            /// in the member. Later edits made through it are picked up by `BuildImpl`.
            /// </summary>
            public TBuilder GetSleepBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsCommonSleep
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsCommonSleep, TNode, TBuilder>(factory, ref sleep);
            }

            /// <summary>
            /// Stores a child builder in place of a value; the cast is valid because `TNode`
            /// derives from `TdsCommonSleep`.
            /// </summary>
            public void SetSleepBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsCommonSleep
            {
                sleep.SetBuilder((IAstBuilder<TdsCommonSleep>)builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's own `sleep`
            /// field rather than a copy of it.
            /// </summary>
            public MemberProxy<TdsCommonSleep> GetSleepSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, TdsCommonSleep>(this, builder => ref builder.sleep);
            }

            /// <summary>
            /// There is no origin branch, so the result comes from the emitter even when editing an
            /// existing node. A missing sleep surfaces as the builder's missing-member exception.
            /// </summary>
            protected override TdsMLSleep BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.MLSleep(sleep.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
