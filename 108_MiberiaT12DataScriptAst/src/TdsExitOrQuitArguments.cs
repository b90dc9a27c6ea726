/*
 * Holds the single argument of an exit or quit statement, which is either a status-code keyword or
 * a literal, wrapped in a two-way Choice. Validated constructors reject a Choice whose Value is
 * null, while the filler and error constructors store without checking. The node exposes its
 * choice as one slot, serializes it as one value, and rebuilds through TdsEmit.Instance in Copy
 * and Replace. Its Builder keeps a plain Choice plus an optional ChoiceBuilder created on demand,
 * and building prefers the ChoiceBuilder when one exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Script.Ast
{
    using static TdsConstants;


    /// <summary>
    /// This class represents the following grammar rule: <br/>
    /// exitOrQuitArguments : statusCodeKeyWord | literal ;
    /// </summary>
    public class TdsExitOrQuitArguments : TdsCompound
    {
        public readonly Choice<TdsStatusCodeKeyWord, TdsLiteral> Arguments;
        
        public const string NodeName = "ExitOrQuitArguments";


        /// <summary>
        /// Checks the Choice's Value rather than the Choice itself, and throws
        /// ArgumentNullException naming Arguments when it is null. It returns true so it can run
        /// inside constructor chaining before anything is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments)
        {
            var __compound = arguments.Value == null ? "Arguments" : null;
            if (__compound != null) { throw new System.ArgumentNullException(__compound, "TdsExitOrQuitArguments must not contain null members."); }
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsExitOrQuitArguments(Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments) : this(MemberValidation(arguments) ? arguments : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsExitOrQuitArguments(Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(arguments) ? arguments : default) { }

        /// <summary>
        /// Stores the choice unchecked. The int parameter only separates this overload from the
        /// validated one, and the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuitArguments(Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments, int __filler)
            : base(0)
        {
            this.Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuitArguments(ref LocationInfo locationInfo, Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments)
            : base(ref locationInfo, false)
        {
            this.Arguments = arguments;
        }

        /// <summary>
        /// Error-node constructor that leaves Arguments at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuitArguments(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExitOrQuitArguments(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExitOrQuitArguments(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExitOrQuitArguments(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.ExitOrQuitArguments; }
        }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1. Every other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Arguments.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExitOrQuitArguments, Builder>
        {
            protected override TdsExitOrQuitArguments CreateErrorNode(ref LocationInfo location)
            {
                return new TdsExitOrQuitArguments(ref location);
            }
            protected override TdsExitOrQuitArguments CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsExitOrQuitArguments(text);
            }
            public override Builder CreateBuilder(TdsExitOrQuitArguments node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsExitOrQuitArguments, Builder> Factory
        {
            get
            {
                // The factory is created on first access and the cached instance is reused
                // afterwards.
                if (factory == null) { factory = new NodeFactory(); }
                return factory;
            }
        }


        private const long uniqueKey = 639276723738546246L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsExitOrQuitArguments>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// The whole choice is written as one value, and CreateObject reads it back through the
            /// unchecked filler constructor.
            /// </summary>
            protected override void WriteChildren(TdsExitOrQuitArguments node, SerializerContext ctx)
            {
                node.Arguments.Serialize(ctx);
            }
            protected override TdsExitOrQuitArguments CreateObject(SerializerContext ctx)
            {
                return new TdsExitOrQuitArguments(
                    Choice<TdsStatusCodeKeyWord, TdsLiteral>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// When the passed Choice's Kind is ChoiceKind.None, the current Arguments is kept.
        /// Otherwise the passed choice replaces it. The result is registered through TrackCopy
        /// before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsExitOrQuitArguments Copy(
            Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __compound = TdsEmit.Instance.CreateExitOrQuitArguments(
                arguments.Kind == ChoiceKind.None ? this.Arguments : arguments);
            TrackCopy(__compound, trackerTokenSource);
            return __compound;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the choice and emits a new node, leaving this one as
            // it was.
            return TdsEmit.Instance.CreateExitOrQuitArguments(
                ctx.Apply(this.Arguments));
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsExitOrQuitArguments>
        {
            public Builder(TdsExitOrQuitArguments origin = null)
                : base(origin)
            {
                // Copies origin's choice so the builder starts from the node's current argument.
                if (origin != null)
                {
                    this.arguments = origin.Arguments;
                }
            }

            public override int TypeId { get { return TdsConstants.ExitOrQuitArguments; } }

            private Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments;
            private ChoiceBuilder<TdsStatusCodeKeyWord, TdsLiteral> argumentsBuilder;
            /// <summary>
            /// Created on first read from the current arguments value, then returned unchanged on
            /// later reads until Arguments is set again.
            /// </summary>
            public ChoiceBuilder<TdsStatusCodeKeyWord, TdsLiteral> ArgumentsBuilder
            {
                get
                {
                    if (argumentsBuilder == null)
                    {
                        argumentsBuilder = CreateChoiceBuilder(this.arguments);
                    }
                    return this.argumentsBuilder;
                }
            }
            public Choice<TdsStatusCodeKeyWord, TdsLiteral> Arguments
            {
                get { return this.arguments; }
                set
                {
                    // Without an Origin, a Choice holding no value is rejected at once. With an
                    // Origin it is accepted, and the null reaches Copy instead.
                    if (Origin == null && value.Value == null) { throw new System.ArgumentNullException("value", "Arguments value can't be null."); }
                    this.arguments = value;
                    base.SetModified();
                    // Discards any ChoiceBuilder, so the next ArgumentsBuilder read starts from
                    // the new value instead of carrying older edits.
                    argumentsBuilder = null;
                }
            }

            /// <summary>
            /// When a ChoiceBuilder exists, its result is built and also written back into
            /// arguments, so the Arguments getter afterwards returns what was built. With an Origin
            /// the choice goes to Copy. Without one it goes to the emitter, whose
            /// ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override TdsExitOrQuitArguments BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                       argumentsBuilder != null ? this.arguments = argumentsBuilder.Build() : this.arguments,
                       CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.ExitOrQuitArguments( 
                        argumentsBuilder != null ? this.arguments = argumentsBuilder.Build() : this.arguments);
                }
                catch (System.ArgumentNullException __argex) { throw GetMissingMemberException(__argex); }
            }
        }
    }
}
