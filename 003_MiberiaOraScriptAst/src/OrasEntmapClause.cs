using System;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;using System.Text.RegularExpressions;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Represents the <see cref="NodeName"/>.
    /// </summary>
    public class OrasEntmapClause : OrasColumnOption
    {
        /// <summary>
        /// The <c>Entmap</c> keyword.
        /// </summary>
        public readonly OrasKeyword Entmap;
        /// <summary>
        /// The ON/OFF keyword, held directly as a keyword and not as a nested clause node.
        /// </summary>
        public readonly OrasOnOffKeyword OnOff;

        /// <summary>
        /// Name used by the summary cref of this class; it is separate from the type id and
        /// serializer key.
        /// </summary>
        public const string NodeName = "EntmapClause";

        /// <summary>
        /// Created lazily by Factory; concurrent first calls may each create one, and the last
        /// assignment wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasEntmapClause" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasEntmapClause(OrasKeyword entmap, OrasOnOffKeyword onOff) : this(MemberValidation(entmap, onOff) ? entmap : default(OrasKeyword), onOff, 0)
        {
        }

        /// <summary>
        /// Checks Entmap first, so when both children are null the error names Entmap.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OrasKeyword entmap, OrasOnOffKeyword onOff)
        {
            // Entmap is checked first, so it is the name reported when both are null.
            var paramName = entmap == null ? nameof(Entmap) : onOff == null ? nameof(OnOff) : default;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(OrasEntmapClause)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasEntmapClause" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasEntmapClause(OrasKeyword entmap, OrasOnOffKeyword onOff, int __filler) : base(0)
        {
            // Unvalidated path used by deserialization; null keywords read from the stream are
            // stored.
            this.Entmap = entmap;
            this.OnOff = onOff;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasEntmapClause" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasEntmapClause(OrasKeyword entmap, OrasOnOffKeyword onOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(entmap, onOff) ? entmap : default(OrasKeyword), onOff)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasEntmapClause" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasEntmapClause(ref LocationInfo locationInfo, OrasKeyword entmap, OrasOnOffKeyword onOff) : base(ref locationInfo, false)
        {
            this.Entmap = entmap;
            this.OnOff = onOff;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasEntmapClause"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasEntmapClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasEntmapClause" /> class from <paramref name="text"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasEntmapClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasEntmapClause" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasEntmapClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasEntmapClause"  /> class representing <paramref name="node"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasEntmapClause(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must match Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.EntmapClause;

        /// <summary>
        /// Slot order, Entmap then OnOff, follows source order and matches the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Entmap);
            }

            if (index == 1)
            {
                return slot.Fill(this.OnOff);
            }

            // Indices other than 0 and 1 throw.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Provides access to the factory instance used to create new or modified instances of this node type and its builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OrasEntmapClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Entmap is always reused as is. A null onOff keeps the current keyword, so passing null
        /// cannot clear it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasEntmapClause Copy(OrasOnOffKeyword onOff = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only OnOff can be overridden here, so a copy always keeps the same Entmap keyword.
            OrasEntmapClause newNode = OrasEmit.Instance.CreateEntmapClause(this.Entmap, onOff == null ? this.OnOff : onOff);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Both keywords pass through the replacer, so Entmap can change here even though Copy
        /// keeps it fixed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateEntmapClause(ctx.Apply(Entmap), ctx.Apply(OnOff));
        }

        /// <summary>
        /// Provides a factory for <see cref="OrasEntmapClause"/> nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasEntmapClause, Builder>
        {
            protected override OrasEntmapClause CreateErrorNode(ref LocationInfo location)
            {
                return new OrasEntmapClause(ref location);
            }

            protected override OrasEntmapClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasEntmapClause(text);
            }

            public override Builder CreateBuilder(OrasEntmapClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Implements serialization and de-serialization of <see cref="OrasEntmapClause" /> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasEntmapClause>
        {
            /// <summary>
            /// This serializer's globally unique type key: a constant identifying
            /// the type uniquely. Must be stable across all instances, including
            /// different versions of the application.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Identifies this node type in serialized data. It must stay fixed and unique, or
            /// stored data cannot be read back.
            /// </summary>
            private const long uniqueKey = 639276724017964773L;

            protected override void WriteChildren(OrasEntmapClause node, SerializerContext ctx)
            {
                // Entmap is written first and then OnOff; CreateObject reads them in the same
                // order.
                ctx.Write(node.Entmap);
                ctx.Write(node.OnOff);
            }

            protected override OrasEntmapClause CreateObject(SerializerContext ctx)
            {
                // The two Read calls run left to right, matching the write order.
                return new OrasEntmapClause((OrasKeyword)ctx.Read(), (OrasOnOffKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents a new or modified <see cref="OrasEntmapClause" /> instance
        /// during a <see cref="OrasCompound.Replacer" /> operation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OrasEntmapClause>
        {
            /// <summary>
            /// A plain field, not a member slot, so this builder offers no nested builder for
            /// OnOff, and the Entmap keyword cannot be set through it.
            /// </summary>
            private OrasOnOffKeyword onOff;

            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="OrasEntmapClause.Builder"/> class.
            /// </summary>
            public Builder(OrasEntmapClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Without this, building from an origin would pass null and keep the origin's
                    // keyword by luck, not by intent.
                    this.onOff = origin.OnOff;
                }
            }

            public override int TypeId => Miberia.Ora.Script.Ast.OrasConstants.EntmapClause;

            /// <summary>
            /// Gets or sets the new value of the <see cref="OrasEntmapClause.OnOff" /> child node.
            /// </summary>
            public OrasOnOffKeyword OnOff
            {
                get
                {
                    return this.onOff;
                }
                set
                {
                    // Null is allowed only when there is an origin, where it means keep the
                    // origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", $"{nameof(OnOff)} value can't be null.");
                    }

                    this.onOff = value;
                    // Marks the builder as changed even when the same value is assigned again.
                    this.SetModified();
                }
            }

            protected override OrasEntmapClause BuildImpl()
            {
                // With an origin, building means copying it. A null onOff keeps the origin's
                // keyword, and the Entmap keyword always comes from the origin.
                if (Origin != null)
                {
                    // Passes the copy tracker token so the new node stays linked to its origin.
                    return Origin.Copy(this.onOff, CopyTrackerToken);
                }

                try
                {
                    // Without an origin no Entmap is supplied; EntmapClause receives only the
                    // ON/OFF keyword and the comments.
                    return OrasEmit.Instance.EntmapClause(this.onOff, Comments);
                }
                catch (ArgumentNullException nre)
                {
                    // A missing ON/OFF keyword surfaces as the builder's missing-member error.
                    throw GetMissingMemberException(nre);
                }
            }
        }
    }
}
