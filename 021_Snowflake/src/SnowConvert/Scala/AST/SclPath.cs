/*
 * Represents a dotted path as an immutable syntax-tree node that holds one sequence of SclPath1
 * elements separated by SclDot, and lets SubExpr take a prefix of that sequence. Nodes are checked
 * on construction and shown to tree walkers through a single slot. Copy and Replace rebuild them
 * through SclEmit.Instance, and the nested Serializer writes and reads them. The nested Builder
 * edits the sequence either directly or through a sequence builder, and on build it copies the
 * node it started from when there is one.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Snowflake.SnowConvert.Scala.AST.SclConstants;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPath : SclStableId
    {
        public const string NodeName = "Path";

        /// <summary>
        /// Gets the sub expression of this path that ends at the given path element,
        /// or null when the element is not part of this path.
        /// </summary>
        /// <returns>The sub expression.</returns>
        /// <param name="path1Id">Path1Id.</param>
        public SclPath SubExpr(SclPath1 path1Id)
        {
            // Elements are collected in order, so the result is the prefix up to and including the
            // match: for a.b.c and element b the list holds a then b, and the copy reads a.b. The
            // first element for which path1Id.Equals returns true ends the search. No match, or an
            // empty Paths, gives null, and a null path1Id throws NullReferenceException once there
            // is an element to compare.
            var contained = new List<SclPath1>();
            foreach (var subId in Paths)
            {
                contained.Add(subId);
                if (path1Id.Equals(subId))
                    return Copy(contained);
            }
            return null;
        }


        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null sequence throws
        /// ArgumentNullException naming Paths before the base constructor runs; otherwise it
        /// returns true and the value passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPath(Sequence<SclPath1, SclDot> paths) : this(MemberValidation(paths) ? paths : default, default)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SclPath1, SclDot> paths)
        {
            var message =
            ReferenceEquals(paths, null) ? "Paths" :
            null;
            if (message != null)
                throw new ArgumentNullException(message, "SclPath must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is unused and only makes this overload distinct; it skips validation
        /// and is the constructor the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPath(Sequence<SclPath1, SclDot> paths, int __filler) : base(paths, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal SclPath(Sequence<SclPath1, SclDot> paths, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(paths) ? paths : default))
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPath(ref LocationInfo locationInfo, Sequence<SclPath1, SclDot> paths) : base(ref locationInfo, paths)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPath(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Called by the factory's CreateErrorNode; passing isError true marks the node as an error
        /// node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPath(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPath(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Path;

        /// <summary>
        /// Slot 0, the sequence, is the only valid index, which matches SlotCount; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Paths.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 1; }

        private static Factory190 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPath, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get => factory ?? (factory = new Factory190());
        }

        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type.
        /// </summary>
        private const long uniqueKey = 637655696278511382L;

        /// <summary>
        /// Forwards to Copy so that base-class copy logic yields an SclPath rather than a plain
        /// stable id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SclStableId CopyStableId(Sequence<SclPath1, SclDot> paths, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(paths, trackerTokenSource);

        /// <summary>
        /// A null paths keeps the current Paths; TrackCopy links the new node to the optional
        /// tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPath Copy(Sequence<SclPath1, SclDot> paths = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var _result = SclEmit.Instance.CreatePath(paths ?? Paths);
            TrackCopy(_result, trackerTokenSource);
            return _result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreatePath(ctx.Apply(Paths));

        [ExcludeFromCodeCoverage]
        class Factory190 : Factory<SclPath, Builder>
        {
            protected override SclPath CreateErrorNode(ref LocationInfo location) => new SclPath(ref location);

            protected override SclPath CreateErrorNode(Sequence<PlainAtom> text) => new SclPath(text);

            public override Builder CreateBuilder(SclPath node) => new Builder(node);
        }

        /// <summary>
        /// Export registers this serializer as an ISerializerDelegate for composition; CreateObject
        /// must read the children in the order WriteChildren writes them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPath>
        {
            override public long Key => uniqueKey;

            override protected void WriteChildren(SclPath node, SerializerContext ctx)
            {
                node.Paths.Serialize<SclPath1, SclDot>(ctx);
            }

            override protected SclPath CreateObject(SerializerContext ctx) =>
                new SclPath(
                    (Sequence<SclPath1, SclDot>.Read(ctx)),
                    default);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPath>
        {
            [ExcludeFromCodeCoverage]
            public Builder(SclPath origin = default) : base(origin)
            {
                if (!ReferenceEquals(origin, null))
                    paths = origin.Paths;
            }

            override public int TypeId => SclConstants.Path;

            SequenceBuilder<SclPath1, SclDot> pathsBuilder;

            /// <summary>
            /// Created from the current paths on first access; once it exists, BuildImpl builds
            /// from it instead of the paths field.
            /// </summary>
            public SequenceBuilder<SclPath1, SclDot> PathsBuilder => pathsBuilder ?? (pathsBuilder = CreateSequenceBuilder(paths));

            Sequence<SclPath1, SclDot> paths;

            new public Sequence<SclPath1, SclDot> Paths
            {
                get => paths;
                // Assigning a sequence discards any sequence builder, so the next build uses the
                // assigned value rather than the stale builder contents.
                set
                {
                    paths = value;
                    SetModified();
                    pathsBuilder = null;
                }
            }

            /// <summary>
            /// A builder started from a node copies that node and keeps copy tracking; otherwise a
            /// new node is emitted, and an ArgumentNullException from emitting is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override SclPath BuildImpl()
            {
                if (!ReferenceEquals(Origin, null))
                    return Origin.Copy(pathsBuilder?.Build() ?? paths, CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.Path(pathsBuilder?.Build() ?? paths);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
