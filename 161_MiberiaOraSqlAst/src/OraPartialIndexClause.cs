using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Indexing clause holding the INDEXING keyword and a partial-or-full keyword. Both are
    /// required for a non-error node.
    /// </summary>
    public class OraPartialIndexClause : OraClause
    {
        #region Fields

        public readonly OraKeyword Indexing;
        public readonly OraPartialOrFullKeyword PartialOrFull;

        /// <summary>
        /// Lazily created on first access to Factory, without locking. A race between threads only
        /// builds a spare factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serialization identifier for this node type. It must stay unique and must not change, or
        /// stored trees will not read back.
        /// </summary>
        private const long uniqueKey = 639276723780250429L;

        #endregion

        #region Constants

        /// <summary>
        ///   Provides a means of accessing the class name that generates this instance through reflection.
        /// </summary>
        public const string NodeName = "PartialIndexClause";

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="indexing">NodeAssigMethod</param>
        /// <param name="partialOrFull">NodeAssigMethod</param>
        [ExcludeFromCodeCoverage]
        internal OraPartialIndexClause(OraKeyword indexing, OraPartialOrFullKeyword partialOrFull)
            : this(
                MemberValidation(indexing, partialOrFull) ? indexing : null,
                partialOrFull,
                0)
        { }

        /// <summary>
        /// Called in the chained constructor arguments so the check fails before the base
        /// constructor runs. Indexing is checked first, so when both are null the exception names
        /// Indexing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword indexing, OraPartialOrFullKeyword partialOrFull)
        {
            // Holds the name of the first null member, or null when both are present.
            string argumentName =
                indexing == null ? "Indexing":
                partialOrFull == null ? "PartialOrFull":
                null;
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "OraPartialIndexClause must not contain null members.");
            // Always true when reached, so the conditional in the caller always passes indexing
            // through unchanged.
            return true;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="indexing">CustomizedFieldNoNameMethod</param>
        /// <param name="partialOrFull">CustomizedFieldNoNameMethod</param>
        /// <param name="__filler">Identifier for differentiating constructor overloads.</param>
        [ExcludeFromCodeCoverage]
        protected OraPartialIndexClause(OraKeyword indexing, OraPartialOrFullKeyword partialOrFull, int __filler): base(0)
        {
            // Unvalidated assignment, used by the validating overload and by deserialization
            // alike.
            this.Indexing = indexing;
            this.PartialOrFull = partialOrFull;
        }
        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="indexing">NodeAssigMethod</param>
        /// <param name="partialOrFull">NodeAssigMethod</param>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        internal OraPartialIndexClause(OraKeyword indexing, OraPartialOrFullKeyword partialOrFull, ref LocationInfo locationInfo): this(
            ref locationInfo,
            MemberValidation(indexing, partialOrFull) ? indexing : null,
            partialOrFull)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="indexing">CustomizedFieldNoNameMethod</param>
        /// <param name="partialOrFull">CustomizedFieldNoNameMethod</param>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        protected OraPartialIndexClause(ref LocationInfo locationInfo, OraKeyword indexing, OraPartialOrFullKeyword partialOrFull) : base(ref locationInfo, false)
        {
            // Like the filler overload, but it keeps the source location and marks the node as not
            // in error.
            this.Indexing = indexing;
            this.PartialOrFull = partialOrFull;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="locationInfo">Original location information.</param>
        /// <param name="isError">Whether or not this node contains syntax errors.</param>
        [ExcludeFromCodeCoverage]
        protected OraPartialIndexClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="text">Text from error recovery.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraPartialIndexClause(Sequence<PlainAtom> text): base(text)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraPartialIndexClause(ref LocationInfo locationInfo): base(ref locationInfo, true)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartialIndexClause"/> class.
        /// </summary>
        /// <param name="node">Multiple purpose node from which this instance is created</param>
        [ExcludeFromCodeCoverage]
        protected OraPartialIndexClause(PlainAtom node): base(node)
        { }

        #endregion

        #region Node Properties

        /// <summary>
        ///   Gets the numerical representation of the class type that derives from
        ///   <see cref="OraPartialIndexClause"/>; this belongs to the set defined in the
        ///   <see cref="OraConstants"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PartialIndexClause;

        #endregion

        #region Slots

        /// <summary>
        ///   Gets one of the underlying children of this instance.
        /// </summary>
        /// <param name="index">
        ///   The index of the child; it varies from <c>0</c> to <see cref="Compound.SlotCount"> - 1</see>.
        /// </param>
        /// <param name="slot">Contains the child whose index is specified.</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Indexing and slot 1 is PartialOrFull. This order must stay in step with
            // SlotCount, the serializer and the constructors.
            switch (index) {
                case 0:
                    return slot.Fill(Indexing);
                case 1:
                    return slot.Fill(PartialOrFull);
                default:
                    // Any index other than 0 or 1 is a caller error.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///   Gets the number of underlying children this instance has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Node Factory

        /// <summary>
        ///   Gets an object that knows how to produce nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraPartialIndexClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copier

        /// <summary>
        ///   Returns a copy of this <see cref="OraPartialIndexClause"/> instance, replacing
        ///   child nodes and properties with the corresponding specified parameters when needed.
        /// </summary>
        /// <param name="partialOrFull">The child node to use instead of 
        ///   the current PartialOrFull child node.</param>
        /// <param name="trackerTokenSource">A source for creating copy tracker tokens.
        ///   Can be null.</param>
        /// <returns>A copy of this <see cref="OraPartialIndexClause"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        public OraPartialIndexClause Copy(
            OraPartialOrFullKeyword partialOrFull = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only PartialOrFull can be overridden; Indexing is always carried over from this
            // node. A null argument means "keep the current value", so it is impossible to clear
            // the child through Copy.
            var copy = OraEmit.Instance.CreatePartialIndexClause(
                Indexing,
                partialOrFull ?? PartialOrFull);
            // Records the copy against this node when a token source is given; a null source is
            // allowed.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        ///   Returns a transformed copy of this <see cref="OraPartialIndexClause"/> instance,
        ///   with each "non-terminal" child being processed by a transformation map, allowing child nodes
        ///   to be replaced, changed or deleted.
        /// </summary>
        /// <param name="ctx">The ReplacerContext to use.</param>
        /// <returns>A transformed copy of this <see cref="OraPartialIndexClause"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keywords go through the replacer, unlike Copy, which can replace only
            // PartialOrFull.
            return OraEmit.Instance.CreatePartialIndexClause(
                ctx.Apply(Indexing),
                ctx.Apply(PartialOrFull));
        }

        #endregion

        #region Builder Factory

        /// <summary>
        /// Supplies error nodes, created through the constructors that leave both members null, and
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPartialIndexClause, Builder>
        {
            /// <summary>
            ///   Instatiates a new error-node from AST parts and location
            /// </summary>
            /// <param name="location">Location information to recover from original source</param>
            protected override OraPartialIndexClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPartialIndexClause(ref location);
            }

            /// <summary>
            ///   Instatiates a new error-node from atoms (with no source location info)
            /// </summary>
            /// <param name="text">Text to recover from original source</param>
            protected override OraPartialIndexClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPartialIndexClause(text);
            }
            /// <summary>
            ///    Gets a new AST Builder from node
            /// </summary>
            /// <param name="node">Node copy-from</param>
            public override Builder CreateBuilder(OraPartialIndexClause node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Discovered through MEF export; the key below is how a stream selects this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPartialIndexClause>
        {
            #region CompoundSerializer Members

            /// <summary>
            ///   Gets the value that is the unique identifier
            ///   for the node type that derives <see cref="OraPartialIndexClause"/>.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            ///   Writes the children of an object of type <see cref="OraPartialIndexClause"/>
            ///   to the specified context.
            /// </summary>
            /// <param name="node">The node to be serialized.</param>
            /// <param name="ctx">The serialization context to be used.</param>
            protected override void WriteChildren(OraPartialIndexClause node, SerializerContext ctx)
            {
                // Read back positionally in CreateObject, so the two write calls must stay in this
                // order.
                ctx.Write(node.Indexing);
                ctx.Write(node.PartialOrFull);
            }

            /// <summary>
            ///   Reads the specified context to recreate an AST node
            ///   corresponding to a <see cref="OraPartialIndexClause"/> instance.
            /// </summary>
            /// <param name="ctx">The serialization context to be used.</param>
            /// <returns>An AST node corresponding to the specified deserialization context.</returns>
            protected override OraPartialIndexClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, matching the write order. This path
                // bypasses MemberValidation.
                return new OraPartialIndexClause((OraKeyword)ctx.Read(), (OraPartialOrFullKeyword)ctx.Read(), 0);
            }

            #endregion
        }

        #endregion

        #region Builder

        /// <summary>
        ///   Provides means to construct <see cref="OraPartialIndexClause"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPartialIndexClause>
        {
            /// <summary>
            /// Seeded from the origin when there is one, and null otherwise until it is set.
            /// </summary>
            private OraPartialOrFullKeyword partialOrFull;
            /// <summary>
            ///   Initializes a new <see cref="Builder"/> instance.
            /// </summary>
            /// <param name="origin">The node to use as base.</param>
            public Builder(OraPartialIndexClause origin = null) : base(origin)  
            {
                if (origin != null) {
                    partialOrFull = origin.PartialOrFull;
                }
            }

            /// <summary>
            ///   Gets the typeID for OraPartialIndexClause.
            /// </summary>
            public override int TypeId => OraConstants.PartialIndexClause;

            /// <summary>
            ///   Gets or sets the new PartialOrFull for the AST node to build.
            /// </summary>
            public OraPartialOrFullKeyword PartialOrFull
            {
                get { return partialOrFull;}
                set {
                      // Null is rejected only when there is no origin. With an origin, null means
                      // Copy keeps the origin's PartialOrFull.
                      if (Origin == null && value == null) {
                          throw new ArgumentNullException(nameof(value), "PartialOrFull value can't be null.");
                      }
                      partialOrFull = value;
                      // Marks the builder as changed even when the assigned value equals the
                      // current one.
                      SetModified();
                }
            }
            /// <summary>
            ///   Builds the node in this instance.
            /// </summary>
            /// <returns>A new instance (or a copy) of <see cref="OraPartialIndexClause"/>.</returns>
            protected override OraPartialIndexClause BuildImpl()
            {
                // Passes the stored keyword, which is null when nothing was set, so Copy keeps the
                // origin's value.
                if (Origin != null)
                    return Origin.Copy(
                        partialOrFull,
                        CopyTrackerToken);
                try {
                    // Indexing is never supplied here, so OraEmit must produce the keyword itself.
                    // If partialOrFull was never set it is null here.
                    return OraEmit.Instance.PartialIndexClause(
                        partialOrFull,
                        Comments);
                } catch (ArgumentNullException ex) {
                    // Converts the null failure into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
