/*
 * Holds three keyword children in the fixed order Drop, Any and Outline, and implements ISqlGrant.
 * The internal constructors reject null members first. The filler constructor used by
 * deserialization, and the error constructors used by NodeFactory, skip that check, and the error
 * ones assign no children at all. GetSlot, the Serializer, Copy and Replace all share one child
 * order, so any member change must be made in each. Builder returns a tracked copy of an origin
 * node, or a new node from OraEmit.
 */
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
    public class OraDropOutlineGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Kept in slot order; on error nodes all three remain null.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Outline;

        public const string NodeName = "DropOutlineGrant";

        /// <summary>
        /// Filled on the first read of Factory and shared afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Given out as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779544737L;

        /// <summary>
        /// Validation returns true or throws, so the conditional always yields drop; calling it in
        /// the initializer checks for nulls before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropOutlineGrant(SqlKeyword drop, SqlKeyword any, OraKeyword outline)
            : this(MemberValidation(drop, any, outline) ? drop : default, any, outline, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword outline)
        {
            // The first null in the order Drop, Any, Outline is named. For example, with drop set
            // and any null, the parameter name is Any, even if outline is also null.
            var name =
                drop is null ? nameof(Drop) :
                any is null ? nameof(Any) :
                outline is null ? nameof(Outline) :
                default(string);

            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(OraDropOutlineGrant)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// No null check here; CreateObject uses this path, and the unused __filler only
        /// distinguishes the overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropOutlineGrant(SqlKeyword drop, SqlKeyword any, OraKeyword outline, int __filler) : base(0)
        {
            this.Drop = drop;
            this.Any = any;
            this.Outline = outline;
        }

        /// <summary>
        /// Validates like the first constructor and also stores a location, with the error flag
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropOutlineGrant(SqlKeyword drop, SqlKeyword any, OraKeyword outline, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, any, outline) ? drop : default, any, outline) { }

        [ExcludeFromCodeCoverage]
        protected OraDropOutlineGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword outline)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Any = any;
            this.Outline = outline;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropOutlineGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by NodeFactory for an error node built from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropOutlineGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Sets the error flag to true for a location-only node with no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropOutlineGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraDropOutlineGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropOutlineGrant;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Outline);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropOutlineGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Creates the node anew through OraEmit from the current children and records the copy
        /// link through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropOutlineGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDropOutlineGrant obj = OraEmit.Instance.CreateDropOutlineGrant(this.Drop, this.Any, this.Outline);
            this.TrackCopy(obj, trackerTokenSource);
            return obj;
        }

        /// <summary>
        /// Applies the context to each child in slot order, then rebuilds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateDropOutlineGrant(ctx.Apply(this.Drop), ctx.Apply(this.Any), ctx.Apply(this.Outline));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraDropOutlineGrant, Builder>
        {
            protected override OraDropOutlineGrant CreateErrorNode(ref LocationInfo location)
                => new OraDropOutlineGrant(ref location);

            protected override OraDropOutlineGrant CreateErrorNode(Sequence<PlainAtom> text)
                => new OraDropOutlineGrant(text);

            public override Builder CreateBuilder(OraDropOutlineGrant node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropOutlineGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This write order and the read order in CreateObject must stay identical.
            /// </summary>
            protected override void WriteChildren(OraDropOutlineGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Outline);
            }

            /// <summary>
            /// With left-to-right argument evaluation, the reads fill Drop, Any and Outline as
            /// written; an unexpected type fails its cast.
            /// </summary>
            protected override OraDropOutlineGrant CreateObject(SerializerContext ctx)
                => new OraDropOutlineGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropOutlineGrant>
        {
            public Builder(OraDropOutlineGrant origin = null) : base(origin) { }

            public override int TypeId => OraConstants.DropOutlineGrant;

            /// <summary>
            /// The origin is copied when present. Otherwise OraEmit builds from the comments alone,
            /// and an ArgumentNullException naming a missing member becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraDropOutlineGrant BuildImpl()
            {
                if (this.Origin is not null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.DropOutlineGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
