/*
 * Represents a SqlKeyword followed by an OraKeyword as an immutable syntax node with two fixed
 * children. The validating internal constructors reject either keyword being null, then chain to
 * protected constructors that store both. The error constructors build placeholder nodes from a
 * location or a text sequence. Both children are exposed in order through two slots, rebuilt by
 * Copy and Replace through OraEmit, and serialized in the same order. The nested Builder holds no
 * child values of its own, so it either copies its origin or emits from its Comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Object")]
    [SuppressMessage("Microsoft.Reliability", "CA2002")]
    [SuppressMessage("Microsoft.Reliability", "CA2001")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public class OraNoInmemory : OraCompound
    {
        /// <summary>
        /// No comes from the Miberia.AnsiSql.AST namespace, while Inmemory is an OraKeyword; the
        /// serializer casts to exactly these types.
        /// </summary>
        public readonly SqlKeyword No;
        public readonly OraKeyword Inmemory;

        public const string NodeName = "NoInmemory";

        #region Validations

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword no, OraKeyword inmemory)
        {
            String errName = null;
            if (no == null) errName = "No";
            else if (inmemory == null) errName = "Inmemory";
            if (errName != null) throw new ArgumentNullException(errName, "OraNoInmemory must not contain null members.");
            return true;
        }

        #endregion

        #region Protected Constructors

        [ExcludeFromCodeCoverage]
        internal OraNoInmemory(SqlKeyword no, OraKeyword inmemory)
            : this(MemberValidation(no, inmemory) ? no : default(SqlKeyword), inmemory, 0)
        { }

        [ExcludeFromCodeCoverage]
        protected OraNoInmemory(SqlKeyword no, OraKeyword inmemory, int __filler)
            : base(0)
        {
            this.No = no;
            this.Inmemory = inmemory;
        }

        [ExcludeFromCodeCoverage]
        internal OraNoInmemory(SqlKeyword no,OraKeyword inmemory, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(no, inmemory) ? no : default(SqlKeyword), inmemory)
        {}

        [ExcludeFromCodeCoverage]
        protected OraNoInmemory(ref LocationInfo locationInfo, SqlKeyword no, OraKeyword inmemory)
            : base(ref locationInfo, false)
        {
            this.No = no;
            this.Inmemory = inmemory;
        }

        [ExcludeFromCodeCoverage]
        protected OraNoInmemory(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraNoInmemory(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraNoInmemory(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraNoInmemory(PlainAtom node) : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.NoInmemory; } }

        #endregion

        #region Slot
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot order is No then Inmemory. It matches the SlotCount of 2 and the order the
                // serializer uses.
                case 0: return slot.Fill(No);
                case 1: return slot.Fill(Inmemory);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion

        #region Node factory

        [ExcludeFromCodeCoverage]
        public static Factory<OraNoInmemory, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory = null;

        class NodeFactory : Factory<OraNoInmemory, Builder>
        {
            protected override OraNoInmemory CreateErrorNode(ref LocationInfo location)
            {
                return new OraNoInmemory(ref location);
            }
            protected override OraNoInmemory CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNoInmemory(text);
            }
            public override Builder CreateBuilder(OraNoInmemory node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Compound

        [ExcludeFromCodeCoverage]
        public OraNoInmemory Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Takes no replacement arguments, so the copy is always built from this node's own two
            // keywords.
            OraNoInmemory newNode = OraEmit.Instance.CreateNoInmemory(this.No, this.Inmemory);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword goes through the replacer context on its own before a new node is
            // emitted.
            return OraEmit.Instance.CreateNoInmemory(ctx.Apply<SqlKeyword>(No), ctx.Apply<OraKeyword>(Inmemory));
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraNoInmemory>
        {
            private const long uniqueKey = 639276723778760962;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraNoInmemory node, SerializerContext ctx)
            {
                // No is written first, then Inmemory; CreateObject reads them back in that order.
                ctx.Write((SqlKeyword)node.No);
                ctx.Write((OraKeyword)node.Inmemory);
            }

            protected override OraNoInmemory CreateObject(SerializerContext ctx)
            {
                // Builds the node from the two values read back, through the unvalidated overload.
                return new OraNoInmemory((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region BuilderClass

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraNoInmemory>
        {
            /// <summary>
            /// Only the origin is recorded; this builder has no setters for No or Inmemory.
            /// </summary>
            public Builder(OraNoInmemory origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.NoInmemory; } }
            protected override OraNoInmemory BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a copy of it, tracked through the builder's
                    // token.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from the builder's Comments alone.
                    return OraEmit.Instance.NoInmemory(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission becomes the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
