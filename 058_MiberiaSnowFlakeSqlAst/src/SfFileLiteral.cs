/*
 * Defines an immutable syntax-tree node whose only child is a SqlLiteral holding a file path.
 * Internal constructors reject a null child, while the protected constructors used for
 * deserialization and error recovery store whatever they receive. Copy and Replace never change
 * the node; they produce new ones through SfEmit.Instance. The nested Builder either edits an
 * existing node, finishing through Copy, or assembles a fresh one through SfEmit. The exported
 * Serializer round-trips the single child under the type key held in uniqueKey.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>Represents a file literal.</summary>
    public class SfFileLiteral : SfCompound, ISfFile
    {
        /// <summary>Represents the literal file path.</summary>
        public readonly SqlLiteral LiteralFilePath;

        /// <summary>Represents the canonical name of this node.</summary>
        public const string NodeName = "FileLiteral";

        #region Node Definition.

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null path throws before
        /// any base constructor runs. Because validation either throws or returns true, the ternary
        /// always forwards literalFilePath. The literal 0 only selects the (SqlLiteral, int)
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfFileLiteral(SqlLiteral literalFilePath) : this(MemberValidation(literalFilePath) ? literalFilePath : default, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with LiteralFilePath as the parameter name when the child
        /// is null. Otherwise it returns true so the check can sit inside an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral literalFilePath)
        {
            string nullMember = null == literalFilePath ? nameof(LiteralFilePath) : null;
            if (null != nullMember)
            {
                throw new ArgumentNullException(nullMember, "SfFileLiteral must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the child with no null check. The int argument is ignored; it only keeps this
        /// signature apart from the one-argument internal constructor. The Serializer calls this
        /// constructor directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfFileLiteral(SqlLiteral literalFilePath, int __filler) : base(0)
        {
            this.LiteralFilePath = literalFilePath;
        }

        /// <summary>
        /// This is the validated overload that also records a source location. The argument order
        /// is swapped on the target so the (SqlLiteral, ref LocationInfo) and (ref LocationInfo,
        /// SqlLiteral) overloads stay distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfFileLiteral(SqlLiteral literalFilePath, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalFilePath) ? literalFilePath : default)
        {
        }

        /// <summary>
        /// Passes false as the error flag, marking a well-formed node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfFileLiteral(ref LocationInfo locationInfo, SqlLiteral literalFilePath) : base(ref locationInfo, false)
        {
            this.LiteralFilePath = literalFilePath;
        }

        [ExcludeFromCodeCoverage]
        protected SfFileLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; LiteralFilePath is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfFileLiteral(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location alone; it passes true as the error flag and leaves
        /// LiteralFilePath null, so readers of error nodes must expect a null child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfFileLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfFileLiteral(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.FileLiteral;
            }
        }

        /// <summary>
        /// The child is exposed as slot 0 only; any other index, negative ones included, throws.
        /// SlotCount must stay equal to the number of indexes accepted here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.LiteralFilePath);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfFileLiteral, Builder> Factory
        {
            get
            {
                return SfFileLiteral.factory ?? (SfFileLiteral.factory = new NodeFactory());
            }
        }

        /// <summary>Creates a copy of this node and if provided, tracks the copy against the instance's tracker token provider.</summary>
        [ExcludeFromCodeCoverage]
        /// <param name="literalFilePath">A 'LiteralFilePath' node to initialize the new instance. If null, defaults to the original value of 'LiteralFilePath'.</param>
        /// <param name="trackerTokenSource">The token provider to associate to the new instance or null to not track the connection (default behavior).</param>
        public SfFileLiteral Copy(SqlLiteral literalFilePath = default, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // The ?? falls back to the current path when the argument is null. Copy() therefore
            // duplicates the node, Copy(p) swaps in p, and no call can set the child to null. The
            // new node is linked to this one through TrackCopy.
            SfFileLiteral copy = SfEmit.Instance.CreateFileLiteral(literalFilePath ?? this.LiteralFilePath);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over the single child and wraps the result in a new node;
            // this instance stays as it was, since its field is readonly.
            return SfEmit.Instance.CreateFileLiteral(ctx.Apply(this.LiteralFilePath));
        }

        /// <summary>
        /// Supplies the generic factory with error nodes, built from a location or from raw text,
        /// and with builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfFileLiteral, Builder>
        {
            protected override SfFileLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SfFileLiteral(ref location);
            }

            protected override SfFileLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfFileLiteral(text);
            }

            public override Builder CreateBuilder(SfFileLiteral node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported so composition can find it as an ISerializerDelegate. WriteChildren writes one
        /// child and CreateObject reads one back, so the two must stay in the same order and count.
        /// The cast to SqlLiteral throws InvalidCastException if the stream holds another type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfFileLiteral>
        {
            public override long Key
            {
                get
                {
                    return SfFileLiteral.uniqueKey;
                }
            }

            protected override void WriteChildren(SfFileLiteral node, SerializerContext ctx)
            {
                ctx.Write(node.LiteralFilePath);
            }

            protected override SfFileLiteral CreateObject(SerializerContext ctx)
            {
                return new SfFileLiteral((SqlLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Type key written with serialized data; the three node types in this document each use a
        /// different value.
        /// </summary>
        private const long uniqueKey = 639276724023028462;

        #endregion Node Definition.

        #region Builder:

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfFileLiteral>
        {
            /// <summary>
            /// Pending path: null for a new builder, otherwise copied from the origin.
            /// </summary>
            private SqlLiteral literalFilePath;

            /// <summary>Creates a new instance of a builder.</summary>
            /// <param name="origin">The node to modify. If null, a new node is created.</param>
            public Builder(SfFileLiteral origin = default(SfFileLiteral)) : base(origin)
            {
                if (null != origin)
                {
                    this.literalFilePath = origin.LiteralFilePath;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.FileLiteral;
                }
            }

            /// <summary>Gets or sets the value of 'LiteralFilePath'.</summary>
            /// <param name="value">A 'LiteralFilePath' node to initialize the new instance.</param>
            public SqlLiteral LiteralFilePath
            {
                get
                {
                    return this.literalFilePath;
                }

                // Null is refused only when there is no origin. When editing an origin, null means
                // keep the original: BuildImpl passes it to Copy, whose ?? restores the origin's
                // path. SetModified flags the change.
                set
                {
                    if (null == this.Origin && null == value)
                    {
                        throw new ArgumentNullException("value", "LiteralFilePath value can't be null.");
                    }

                    this.literalFilePath = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result comes from Copy, carrying CopyTrackerToken. Without one,
            /// it comes from SfEmit.Instance.FileLiteral, and the field is still null there if the
            /// setter was never called. An ArgumentNullException from that call is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SfFileLiteral BuildImpl()
            {
                if (null != this.Origin)
                {
                    return this.Origin.Copy(
                        this.literalFilePath,
                        this.CopyTrackerToken);
                }

                try
                {
                    return SfEmit.Instance.FileLiteral(this.literalFilePath);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }

        #endregion Builder.
    }
}
