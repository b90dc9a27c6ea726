/*
 * Defines an immutable syntax-tree node whose single child is a SqlIdent naming a file by URI. Its
 * layout follows the file-literal node: constructors split into validated ones that reject a null
 * child and unchecked ones for deserialization and error nodes. Copy and Replace build
 * replacements through SfEmit.Instance. A nested Builder edits or creates nodes, and an exported
 * Serializer stores the one child under the key in uniqueKey.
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
    /// <summary>Represents a file given by its URI.</summary>
    public class SfFileUri : SfCompound, ISfFile
    {
        /// <summary>Represents the file URI.</summary>
        public readonly SqlIdent Uri;

        /// <summary>Represents the canonical name of this node.</summary>
        public const string NodeName = "FileUri";

        #region Node Definition.

        /// <summary>
        /// Validation runs in the initializer, before the base constructor; it throws or yields
        /// true, so uri passes through unchanged. The 0 picks the unchecked (SqlIdent, int)
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfFileUri(SqlIdent uri) : this(MemberValidation(uri) ? uri : default, 0)
        {
        }

        /// <summary>
        /// Reports the null member with the string "Uri" as the parameter name of the
        /// ArgumentNullException; any non-null identifier passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlIdent uri)
        {
            string nullMember = null == uri ? "Uri" : null;
            if (null != nullMember)
            {
                throw new ArgumentNullException(nullMember, "SfFileUri must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns Uri without checking it; the int argument only distinguishes this overload from
        /// the internal single-argument one. Deserialization reaches it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfFileUri(SqlIdent uri, int __filler) : base(0)
        {
            this.Uri = uri;
        }

        /// <summary>
        /// Validated overload carrying a location; swapping the argument order on the target keeps
        /// the two (SqlIdent, LocationInfo) overloads apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfFileUri(SqlIdent uri, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(uri) ? uri : default)
        {
        }

        /// <summary>
        /// False marks a normal, non-error node that has a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfFileUri(ref LocationInfo locationInfo, SqlIdent uri) : base(ref locationInfo, false)
        {
            this.Uri = uri;
        }

        [ExcludeFromCodeCoverage]
        protected SfFileUri(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text; Uri remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfFileUri(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location only; true is passed as the error flag and Uri remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfFileUri(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfFileUri(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.FileUri;
            }
        }

        /// <summary>
        /// Slot 0 is the only valid index and returns Uri; every other index throws
        /// ArgumentException. This must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Uri);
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
        /// Filled on the first access to Factory and cached afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfFileUri, Builder> Factory
        {
            get
            {
                return SfFileUri.factory ?? (SfFileUri.factory = new NodeFactory());
            }
        }

        /// <summary>Creates a copy of this node and if provided, tracks the copy against the instance's tracker token provider.</summary>
        [ExcludeFromCodeCoverage]
        /// <param name="uri">A 'Uri' node to initialize the new instance. If null, defaults to the original value of 'Uri'.</param>
        /// <param name="trackerTokenSource">The token provider to associate to the new instance or null to not track the connection (default behavior).</param>
        public SfFileUri Copy(SqlIdent uri = default, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null uri keeps this node's Uri through ??. For example, Copy() clones the node,
            // while Copy(x) makes a node whose child is x. The copy is then passed to TrackCopy
            // with the given token source.
            SfFileUri copy = SfEmit.Instance.CreateFileUri(uri ?? this.Uri);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context's result for the child becomes the child of a new node; the readonly Uri
            // of this node is untouched.
            return SfEmit.Instance.CreateFileUri(ctx.Apply(this.Uri));
        }

        /// <summary>
        /// Provides the error-node and builder hooks the generic factory calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfFileUri, Builder>
        {
            protected override SfFileUri CreateErrorNode(ref LocationInfo location)
            {
                return new SfFileUri(ref location);
            }

            protected override SfFileUri CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfFileUri(text);
            }

            public override Builder CreateBuilder(SfFileUri node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for discovery. Exactly one child is written and one
        /// read back; reading a non-SqlIdent value fails at the cast.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfFileUri>
        {
            public override long Key
            {
                get
                {
                    return SfFileUri.uniqueKey;
                }
            }

            protected override void WriteChildren(SfFileUri node, SerializerContext ctx)
            {
                ctx.Write(node.Uri);
            }

            protected override SfFileUri CreateObject(SerializerContext ctx)
            {
                return new SfFileUri((SqlIdent)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Key that tags this node type in serialized form, distinct from the other two node types
        /// here.
        /// </summary>
        private const long uniqueKey = 639276724023029733;

        #endregion Node Definition.

        #region Builder:

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfFileUri>
        {
            /// <summary>
            /// Pending URI; null until set, unless it was seeded from an origin.
            /// </summary>
            private SqlIdent uri;

            /// <summary>Creates a new instance of a builder.</summary>
            /// <param name="origin">The node to modify. If null, a new node is created.</param>
            public Builder(SfFileUri origin = default(SfFileUri)) : base(origin)
            {
                if (null != origin)
                {
                    this.uri = origin.Uri;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.FileUri;
                }
            }

            /// <summary>Gets or sets the value of 'Uri'.</summary>
            /// <param name="value">A 'Uri' node to initialize the new instance.</param>
            public SqlIdent Uri
            {
                get
                {
                    return this.uri;
                }

                // The null check applies only to a builder without an origin. With an origin, a
                // null value is accepted and BuildImpl's Copy call keeps the origin's Uri.
                set
                {
                    if (null == this.Origin && null == value)
                    {
                        throw new ArgumentNullException("value", "Uri value can't be null.");
                    }

                    this.uri = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// An origin yields a tracked Copy. Otherwise SfEmit.Instance.FileUri builds the node
            /// from the stored field, which is null if the setter was never used. An
            /// ArgumentNullException from that call becomes the builder's missing-member exception.
            /// </summary>
            protected override SfFileUri BuildImpl()
            {
                if (null != this.Origin)
                {
                    return this.Origin.Copy(
                        this.uri,
                        this.CopyTrackerToken);
                }

                try
                {
                    return SfEmit.Instance.FileUri(this.uri);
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
