/*
 * Represents a two-child syntax node: a notify keyword followed by either an exit clause or a
 * message clause, held in a Choice. The internal constructors validate both members. The
 * serializer uses the filler-marked constructor, which skips validation. The error constructors
 * build nodes that carry only a location or raw text. Tree walkers reach the children through
 * GetSlot, while Copy and Replace rebuild the node through TdsEmit. The nested Builder collects
 * members, optionally starting from an existing node, and then BuildImpl produces a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTPumpNotifyMode: TdsCompound, ITPump
    {
        public readonly TdsTPumpNotifyKeyword NotifyKeyword;
        public readonly Choice<TdsTPumpExit, TdsTPumpMsg> ExitOrMsg;
        public const string NodeName = "TPumpNotifyMode";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723739324674L;

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null member throws
        /// before the node is initialized. It either returns true or throws, so notifyKeyword is
        /// always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpNotifyMode(TdsTPumpNotifyKeyword notifyKeyword, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg): this(MemberValidation(notifyKeyword, exitOrMsg) ? notifyKeyword : null, exitOrMsg, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsTPumpNotifyKeyword notifyKeyword, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg)
        {
            // Reports the first null member in declaration order, and the choice counts as null
            // when its Value is null. For example, a null keyword together with an empty choice
            // names only NotifyKeyword.
            var firstNull = notifyKeyword is null ? nameof(NotifyKeyword) : exitOrMsg.Value is null ? nameof(ExitOrMsg) : null;
            if (firstNull is object)
                throw new ArgumentNullException(firstNull, "TdsTPumpNotifyMode must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the validating
        /// one with the same member types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpNotifyMode(TdsTPumpNotifyKeyword notifyKeyword, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg, int __filler): base(0)
        {
            NotifyKeyword = notifyKeyword;
            ExitOrMsg = exitOrMsg;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpNotifyMode(TdsTPumpNotifyKeyword notifyKeyword, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(notifyKeyword, exitOrMsg) ? notifyKeyword : null, exitOrMsg)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpNotifyMode(ref LocationInfo locationInfo, TdsTPumpNotifyKeyword notifyKeyword, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg): base(ref locationInfo, false)
        {
            NotifyKeyword = notifyKeyword;
            ExitOrMsg = exitOrMsg;
        }

        /// <summary>
        /// Error-node constructors assign no members, so the keyword stays null and the choice
        /// stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpNotifyMode(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpNotifyMode(Sequence<PlainAtom> text): base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpNotifyMode(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpNotifyMode(PlainAtom node): base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpNotifyMode;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                // Slot order is keyword then choice, matching Serializer.WriteChildren, and any
                // index other than 0 or 1 throws.
                case 0: return slot.Fill(NotifyKeyword);
                case 1: return ExitOrMsg.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdsTPumpNotifyMode, Builder>
        {
            protected override TdsTPumpNotifyMode CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpNotifyMode(ref location);
            }

            protected override TdsTPumpNotifyMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpNotifyMode(text);
            }

            public override Builder CreateBuilder(TdsTPumpNotifyMode node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpNotifyMode, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdsTPumpNotifyMode Copy(TdsTPumpNotifyKeyword notifyKeyword = null, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword or a Choice whose Kind is 0 means the argument was not given, so that
            // member is kept. For example, Copy() with no arguments rebuilds from this node's own
            // members, and the copy is then registered through TrackCopy.
            var result = TdsEmit.Instance.CreateTPumpNotifyMode(notifyKeyword ?? this.NotifyKeyword, exitOrMsg.Kind == 0 ? this.ExitOrMsg : exitOrMsg);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is created from
            // the results.
            return TdsEmit.Instance.CreateTPumpNotifyMode(ctx.Apply(NotifyKeyword), ctx.Apply(ExitOrMsg));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdsTPumpNotifyMode>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTPumpNotifyMode node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: keyword first, then
                // the choice.
                ctx.Write(node.NotifyKeyword);
                node.ExitOrMsg.Serialize(ctx);
            }

            protected override TdsTPumpNotifyMode CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not null-checked.
                return new TdsTPumpNotifyMode((TdsTPumpNotifyKeyword)ctx.Read(), Choice<TdsTPumpExit, TdsTPumpMsg>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdsTPumpNotifyMode>
        {
            /// <summary>
            /// Starting from an origin copies its members, so any property left unset keeps the
            /// origin's value.
            /// </summary>
            public Builder(TdsTPumpNotifyMode origin = null) : base(origin)
            {
                if (origin is object)
                {
                    notifyKeyword = origin.NotifyKeyword;
                    exitOrMsg = origin.ExitOrMsg;
                }
            }

            private TdsTPumpNotifyKeyword notifyKeyword;
            public override int TypeId => TdsConstants.TPumpNotifyMode;
            public TdsTPumpNotifyKeyword NotifyKeyword 
            {
                get => notifyKeyword;
                set 
                {
                    // Null is rejected only for a builder without an origin. With an origin, a
                    // null keyword is later passed to Copy, which substitutes the origin's keyword
                    // through ??.
                    if (Origin is null)
                    {
                        notifyKeyword = value ?? throw new ArgumentNullException(nameof(value), "NotifyKeyword value can't be null.");
                    }
                    else
                    {
                        notifyKeyword = value;
                    }
                    SetModified();
                }
            }

            private Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg;
            private ChoiceBuilder<TdsTPumpExit, TdsTPumpMsg> exitOrMsgBuilder;

            /// <summary>
            /// Created on first access from the current exitOrMsg. Once it exists, BuildImpl builds
            /// from it rather than from the plain field.
            /// </summary>
            public ChoiceBuilder<TdsTPumpExit, TdsTPumpMsg> ExitOrMsgBuilder => exitOrMsgBuilder ?? (exitOrMsgBuilder = CreateChoiceBuilder(exitOrMsg));
            public Choice<TdsTPumpExit, TdsTPumpMsg> ExitOrMsg
            {
                get => exitOrMsg;
                set
                {
                    if (Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "ExitOrMsg value can't be null.");
                    }
                    exitOrMsg = value;
                    SetModified();
                    // Dropping the choice builder makes the value just assigned take precedence
                    // over any earlier edits made through ExitOrMsgBuilder.
                    exitOrMsgBuilder = null;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTPumpNotifyMode BuildImpl()
            {
                if (Origin is object)
                {
                    // When a choice builder exists, its result is built and stored back into
                    // exitOrMsg before Copy is called.
                    return Origin.Copy(notifyKeyword, exitOrMsgBuilder is null ? exitOrMsg : exitOrMsg = exitOrMsgBuilder.Build(), CopyTrackerToken);
                }

                // Without an origin, any ArgumentNullException raised while creating the node is
                // rethrown through GetMissingMemberException.
                try
                {
                    return TdsEmit.Instance.TPumpNotifyMode(notifyKeyword, exitOrMsgBuilder is null ? exitOrMsg : exitOrMsg = exitOrMsgBuilder.Build());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
