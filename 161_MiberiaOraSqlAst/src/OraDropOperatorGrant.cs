/*
 * Holds three keyword children in the fixed order Drop, Any and Operator, and implements
 * ISqlGrant. The internal constructors throw on any null member before storing. The filler and
 * error constructors skip that check, and the error ones leave every child unset. GetSlot, the
 * Serializer, Copy and Replace all rely on the same child order, so a member change has to be made
 * in each of them. NodeFactory supplies error nodes and builders to the generic factory. Builder
 * either copies an origin node or asks OraEmit for a fresh one.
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
    public class OraDropOperatorGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Declared in slot order; all three stay null on nodes made by the error constructors.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Operator;

        public const string NodeName = "DropOperatorGrant";

        /// <summary>
        /// Built lazily on the first read of Factory, then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serves as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779542122L;

        /// <summary>
        /// The validation call returns true or throws, so drop always passes through; it sits in
        /// the initializer so nulls are caught before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropOperatorGrant(SqlKeyword drop, SqlKeyword any, OraKeyword @operator)
            : this(MemberValidation(drop, any, @operator) ? drop : default, any, @operator, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword @operator)
        {
            // Only the first null member in declaration order is named. For example, with drop and
            // any set and @operator null, the parameter name is Operator.
            var name =
                drop is null ? nameof(Drop) :
                any is null ? nameof(Any) :
                @operator is null ? nameof(Operator) :
                default(string);

            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(OraDropOperatorGrant)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns members without validation. CreateObject relies on this path, and __filler
        /// exists only to keep the signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropOperatorGrant(SqlKeyword drop, SqlKeyword any, OraKeyword @operator, int __filler) : base(0)
        {
            this.Drop = drop;
            this.Any = any;
            this.Operator = @operator;
        }

        /// <summary>
        /// Same null check as the first constructor, plus a recorded location with the error flag
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropOperatorGrant(SqlKeyword drop, SqlKeyword any, OraKeyword @operator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, any, @operator) ? drop : default, any, @operator) { }

        [ExcludeFromCodeCoverage]
        protected OraDropOperatorGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword @operator)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Any = any;
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropOperatorGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropOperatorGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location, with the error flag set to true and no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropOperatorGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraDropOperatorGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropOperatorGrant;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Operator);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropOperatorGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passes the current child references to OraEmit and links the result back to this node
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropOperatorGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDropOperatorGrant obj = OraEmit.Instance.CreateDropOperatorGrant(this.Drop, this.Any, this.Operator);
            this.TrackCopy(obj, trackerTokenSource);
            return obj;
        }

        /// <summary>
        /// Each child is run through the context in slot order before the node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateDropOperatorGrant(ctx.Apply(this.Drop), ctx.Apply(this.Any), ctx.Apply(this.Operator));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraDropOperatorGrant, Builder>
        {
            protected override OraDropOperatorGrant CreateErrorNode(ref LocationInfo location)
                => new OraDropOperatorGrant(ref location);

            protected override OraDropOperatorGrant CreateErrorNode(Sequence<PlainAtom> text)
                => new OraDropOperatorGrant(text);

            public override Builder CreateBuilder(OraDropOperatorGrant node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropOperatorGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraDropOperatorGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Operator);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the reads land in Drop, Any and Operator
            /// in the order written; a mismatched type makes its cast throw.
            /// </summary>
            protected override OraDropOperatorGrant CreateObject(SerializerContext ctx)
                => new OraDropOperatorGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropOperatorGrant>
        {
            public Builder(OraDropOperatorGrant origin = null) : base(origin) { }

            public override int TypeId => OraConstants.DropOperatorGrant;

            /// <summary>
            /// An origin is copied with the builder's tracker token. Without one, OraEmit gets the
            /// collected comments, and an ArgumentNullException from a missing member is rethrown
            /// as the builder's missing-member exception.
            /// </summary>
            protected override OraDropOperatorGrant BuildImpl()
            {
                if (this.Origin is not null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.DropOperatorGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
