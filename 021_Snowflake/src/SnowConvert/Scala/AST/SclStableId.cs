/*
 * Represents a Scala stable identifier as an AST node with a single child: a sequence of path
 * nodes separated by dots. GetName joins the path names with "." and GetNames returns them as an
 * array. Copy, Replace and Builder.BuildImpl without an origin all create new nodes through
 * SclEmit.Instance. The builder holds either a whole sequence or a sequence builder created on
 * demand, and the builder's output wins at build time. The nested Serializer writes Paths as the
 * node's only child and reads it back; error-node constructors leave Paths unset.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclStableId : SclCompound
    {
        /// <summary>
        /// The node's only child, exposed as slot 0; since it is readonly, changing it means
        /// producing a new node through Copy, Builder or Replace.
        /// </summary>
        public readonly Sequence<SclPath1, SclDot> Paths;

        public const string NodeName = "StableId";

        /// <summary>
        ///   Gets the names of all the nodes in <see cref="Paths"/> joined by dots.
        /// </summary>
        /// <returns>
        ///   A <see cref="System.String"/> containing the names of
        ///   the nodes inside <see cref="Paths"/> separated by ".". 
        /// </returns>
        public override string GetName()
        {
            // Example: paths named a, b and c give "a.b.c"; an empty sequence gives an empty
            // string.
            return String.Join(".", Paths.Select(p => p.GetName()));
        }

        /// <summary>
        ///   Gets the names of all the nodes in <see cref="Paths"/>.
        /// </summary>
        /// <returns>
        ///   An array containing the name of
        ///   each node inside <see cref="Paths"/> section. 
        /// </returns>
        public string[] GetNames()
        {
            // Same names as GetName but not joined, so callers can inspect each segment without
            // splitting the joined string.
            return Paths.Select(p => p.GetName()).ToArray();
        }

        #region Copy

        ///<summary>
        ///Creates a copy of this AST, optionally replacing its members, and tracks the copy (if there is tracking information). 
        ///</summary>
        [ExcludeFromCodeCoverage]
        public SclStableId Copy(Sequence<SclPath1, SclDot> paths = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyStableId(paths, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected virtual SclStableId CopyStableId(Sequence<SclPath1, SclDot> paths, ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null argument keeps the current Paths, so Copy() with no arguments creates a node
            // with the same child.
            var stableid = SclEmit.Instance.CreateStableId(paths ?? Paths);
            // Tracking runs only after the new node exists, linking it to this node through the
            // token source.
            TrackCopy(stableid, trackerTokenSource);
            return stableid;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SclPath1, SclDot> paths)
        {
            // The check throws instead of returning false, so the ternaries in the constructors
            // never take their default branch; the bool exists only so the check can run inside a
            // constructor initializer.
            if (paths == null) throw new ArgumentNullException("Paths", "SclStableId must not contain null members.");
            return true;
        }

        #region Constructors
        [ExcludeFromCodeCoverage]
        internal SclStableId(Sequence<SclPath1, SclDot> paths)
            : this((MemberValidation(paths) ? paths : default), __filler: 0)
        { }

        [ExcludeFromCodeCoverage]
        protected SclStableId(Sequence<SclPath1, SclDot> paths, int __filler)
            : base(__filler: 0)
        {
            this.Paths = paths;
        }

        [ExcludeFromCodeCoverage]
        internal SclStableId(Sequence<SclPath1, SclDot> paths, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(paths) ? paths : default))
        { }

        [ExcludeFromCodeCoverage]
        protected SclStableId(ref LocationInfo locationInfo, Sequence<SclPath1, SclDot> paths)
            : base(ref locationInfo, false)
        {
            this.Paths = paths;
        }

        [ExcludeFromCodeCoverage]
        protected SclStableId(ref LocationInfo locationInfo, bool isError)
                 : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SclStableId(Sequence<PlainAtom> text)
                 : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SclStableId(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }


        [ExcludeFromCodeCoverage]
        protected SclStableId(PlainAtom node)
                 : base(node) { }
        #endregion

        #region AST Implementation
        /// <summary>
        /// Gets a value that identifies the type of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.StableId; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Index 0 is the only valid slot, which matches SlotCount returning 1.
                case 0: return Paths.Fill(ref slot);
                // Any other index, negative ones included, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Factory
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory194 factory;

        /// <summary>
        ///   Gets the factory that creates instances of
        ///   the SclStableId node.
        /// </summary>
        /// <value>
        ///   A factory for the SclStableId node.
        /// </value> 
        [ExcludeFromCodeCoverage]
        public static Factory<SclStableId, SclStableId.Builder> Factory { get { return SclStableId.factory ?? (SclStableId.factory = new Factory194()); } }

        [ExcludeFromCodeCoverage]
        private class Factory194 : Factory<SclStableId, SclStableId.Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads use the error constructors, so the resulting nodes
            /// have no Paths.
            /// </summary>
            protected override SclStableId CreateErrorNode(ref LocationInfo location)
            {
                return new SclStableId(ref location);
            }

            protected override SclStableId CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclStableId(text);
            }

            public override SclStableId.Builder CreateBuilder(SclStableId node)
            {
                return new SclStableId.Builder(node);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Key returns this constant so the serialization framework can tell this serializer apart
        /// from the other exported ISerializerDelegate types.
        /// </summary>
        private const long uniqueKey = 637655652679162626;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclStableId>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SclStableId node, SerializerContext ctx)
            {
                node.Paths.Serialize(ctx);

            }

            protected override SclStableId CreateObject(SerializerContext ctx)
            {
                // This uses the protected constructor, so a sequence that was read in does not go
                // through MemberValidation.
                return new SclStableId(Sequence<SclPath1, SclDot>.Read(ctx), __filler: 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclStableId>
        {
            public Builder(SclStableId origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copying the origin's Paths means that a builder nobody changes rebuilds the
                    // same child.
                    this.paths = origin.Paths;
                }
            }

            public override int TypeId { get { return SclConstants.StableId; } }

            private Sequence<SclPath1, SclDot> paths;

            private SequenceBuilder<SclPath1, SclDot> pathsBuilder;
            /// <summary>
            ///  A AST Builder compatible with <see cref="Paths" /> node.
            /// </summary>
            public SequenceBuilder<SclPath1, SclDot> PathsBuilder { get { return pathsBuilder ?? (pathsBuilder = base.CreateSequenceBuilder(paths)); } }

            public Sequence<SclPath1, SclDot> Paths
            {
                get { return paths; }
                set
                {
                    paths = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned value take effect,
                    // because BuildImpl prefers pathsBuilder's output whenever one exists.
                    pathsBuilder = null;
                }
            }

            protected override SclStableId BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a tracked copy of it, using the builder's
                    // output when there is one and the stored paths otherwise.
                    return this.Origin.Copy(paths: pathsBuilder?.Build() ?? paths, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted directly, so a null paths value
                    // raises ArgumentNullException.
                    return SclEmit.Instance.StableId(paths: this.pathsBuilder?.Build() ?? this.paths);
                }
                catch (ArgumentNullException ex)
                {
                    // The null-member error is turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion

        #region Replace Methods
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply produces the replaced child sequence, and a new node is built from it;
            // unlike Copy, this step calls no TrackCopy.
            return SclEmit.Instance.CreateStableId(ctx.Apply(this.Paths));
        }
        #endregion
    }
}
