/*
 * Represents a statement node made of a single keyword and nothing else. It provides slot access,
 * a factory for error nodes and builders made on first use, a serializer, copying and child
 * replacement. Internal constructors reject a null keyword, while the error constructors leave it
 * null. The Builder has no members of its own: it either copies its origin or asks TdsEmit for a
 * new node that carries only the collected comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLQuit : TdsStat, IMLoadAst
    {
        public readonly TdsKeyword Quit;
        public const string NodeName = "MLQuit";

        [ExcludeFromCodeCoverage]
        internal TdsMLQuit(TdsKeyword quit)
        : this(MemberValidation(quit) ? quit : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming Quit when the keyword is null and otherwise returns
        /// true. This lets the constructor initializers below call it before the base constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword quit)
        {
            var memberWithNull
            = quit == null ? "Quit"
            : null;
            if (memberWithNull != null)
            {
                throw new ArgumentNullException(memberWithNull, "TdsMLQuit must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating overload, used by the deserializer; the int only tells it apart from the
        /// validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLQuit(TdsKeyword quit, int __filler)
        : base(0)
        {
            this.Quit = quit;
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLQuit(TdsKeyword quit, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(quit) ? quit : null)
        {
        }

        /// <summary>
        /// Passing false tells the base that this located node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLQuit(ref LocationInfo locationInfo, TdsKeyword quit)
        : base(ref locationInfo, false)
        {
            this.Quit = quit;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLQuit(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLQuit(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Passing true marks the node as an error node, and no keyword is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLQuit(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLQuit(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLQuit; } }

        /// <summary>
        /// Only index 0 exists, in line with the SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Quit);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLQuit, Builder>
        {
            protected override TdsMLQuit CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLQuit(ref location);
            }

            protected override TdsMLQuit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLQuit(text);
            }

            public override Builder CreateBuilder(TdsMLQuit node)
            {
                return new TdsMLQuit.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLQuit, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private const long uniqueKey = 639276723739043901L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLQuit>
        {
            public override long Key
            {
                get { return TdsMLQuit.uniqueKey; }
            }

            protected override void WriteChildren(TdsMLQuit node, SerializerContext ctx)
            {
                ctx.Write(node.Quit);
            }

            /// <summary>
            /// Reads back the single keyword written by WriteChildren and builds through the
            /// non-validating constructor.
            /// </summary>
            protected override TdsMLQuit CreateObject(SerializerContext ctx)
            {
                return new TdsMLQuit((TdsKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdsMLQuit Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same keyword and goes to TrackCopy with the caller's token
            // source, which defaults to null.
            var copy = TdsEmit.Instance.CreateMLQuit(Quit);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through the replacer context, so any replacement for it is picked
            // up.
            return TdsEmit.Instance.CreateMLQuit(ctx.Apply(Quit));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLQuit>
        {
            public Builder(TdsMLQuit origin = null)
            : base(origin)
            {
            }

            public override int TypeId { get { return TdsConstants.MLQuit; } }


            /// <summary>
            /// With an origin, the result is a tracked copy of it. Without one, TdsEmit creates the
            /// node from the comments alone, and an ArgumentNullException from that call is turned
            /// into the builder's missing-member exception.
            /// </summary>
            protected override TdsMLQuit BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLQuit(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
