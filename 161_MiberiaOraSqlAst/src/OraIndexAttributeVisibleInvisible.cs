/*
 * Represents an index attribute node whose only child is the visible-or-invisible keyword, and
 * provides its construction, slot access, copying, replacement, serialization and builder paths.
 * The internal constructors check the child through MemberValidation and then chain to protected
 * constructors that only assign it. The location-only and text constructors produce error nodes
 * with no child set. Copy, Replace and the builder's no-origin path all create new nodes through
 * OraEmit.Instance. Copy and the builder's origin path register the result with TrackCopy. The
 * serializer writes the keyword as its single child and reads it back through the unchecking
 * constructor.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
    public class OraIndexAttributeVisibleInvisible : OraIndexAttribute
    {
        public const string NodeName = "IndexAttributeVisibleInvisible";

        /// <summary>
        /// Exposed only through Serializer.Key, which identifies this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723778355025L;

        public readonly OraVisibleOrInvisibleKeyword VisibleOrInvisible;

        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeVisibleInvisible(OraVisibleOrInvisibleKeyword visibleOrInvisible)
            : this(MemberValidation(visibleOrInvisible) ? visibleOrInvisible : null, default) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraVisibleOrInvisibleKeyword visibleOrInvisible)
        {
            // A null keyword maps to the member name reported in the exception; a non-null keyword
            // gives null and the check passes.
            string argName = visibleOrInvisible == null ? "VisibleOrInvisible" : null;

            if (argName != null)
                throw new ArgumentNullException(argName, "OraIndexAttributeVisibleInvisible must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeVisibleInvisible(OraVisibleOrInvisibleKeyword visibleOrInvisible, int __filler)
            : base(0)
        {
            this.VisibleOrInvisible = visibleOrInvisible;
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeVisibleInvisible(OraVisibleOrInvisibleKeyword visibleOrInvisible, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(visibleOrInvisible) ? visibleOrInvisible : null)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeVisibleInvisible(ref LocationInfo locationInfo, OraVisibleOrInvisibleKeyword visibleOrInvisible)
            : base(ref locationInfo, false)
        {
            this.VisibleOrInvisible = visibleOrInvisible;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeVisibleInvisible(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeVisibleInvisible(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeVisibleInvisible(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeVisibleInvisible(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.IndexAttributeVisibleInvisible;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // VisibleOrInvisible
                case 0: return slot.Fill(this.VisibleOrInvisible);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Creates the node factory.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraIndexAttributeVisibleInvisible, OraIndexAttributeVisibleInvisible.Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public OraIndexAttributeVisibleInvisible Copy(
            OraVisibleOrInvisibleKeyword visibleOrInvisible = default,
            ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            var newCopy = OraEmit.Instance.CreateIndexAttributeVisibleInvisible(visibleOrInvisible == null ? VisibleOrInvisible : visibleOrInvisible);
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateIndexAttributeVisibleInvisible(
                ctx.Apply(VisibleOrInvisible)
            );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraIndexAttributeVisibleInvisible, OraIndexAttributeVisibleInvisible.Builder>
        {
            protected override OraIndexAttributeVisibleInvisible CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndexAttributeVisibleInvisible(ref location);
            }
            protected override OraIndexAttributeVisibleInvisible CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndexAttributeVisibleInvisible(text);
            }

            public override OraIndexAttributeVisibleInvisible.Builder CreateBuilder(OraIndexAttributeVisibleInvisible node)
            {
                return new OraIndexAttributeVisibleInvisible.Builder(node);
            }
        }

        /// <summary>
        /// Serializes and deserializes the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIndexAttributeVisibleInvisible>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;

            /// <summary>
            /// Serializes the node's children.
            /// </summary>
            protected override void WriteChildren(
                OraIndexAttributeVisibleInvisible node, SerializerContext ctx)
            {
                // VisibleOrInvisible
                ctx.Write(node.VisibleOrInvisible);
            }

            /// <summary>
            /// Creates a new node for deserialization.
            /// </summary>
            protected override OraIndexAttributeVisibleInvisible CreateObject(
                SerializerContext ctx)
            {
                // Reads the single child in the order WriteChildren wrote it. It goes through the
                // filler constructor, which skips the null check.
                return new OraIndexAttributeVisibleInvisible(
                    // VisibleOrInvisible
                    (OraVisibleOrInvisibleKeyword)ctx.Read(),
                    default);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndexAttributeVisibleInvisible>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's keyword; without one, the
            /// keyword stays null until it is set.
            /// </summary>
            public Builder(OraIndexAttributeVisibleInvisible origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    this.visibleOrInvisible = origin.VisibleOrInvisible;
                }
            }
        
            public override int TypeId => OraConstants.IndexAttributeVisibleInvisible;

            OraVisibleOrInvisibleKeyword visibleOrInvisible;

            
            public OraVisibleOrInvisibleKeyword VisibleOrInvisible
            {
                get => visibleOrInvisible; 
                set
                {
                    // Null is rejected only for a builder with no origin. With an origin, null is
                    // accepted, and BuildImpl passes it to Copy, which keeps the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "VisibleOrInvisible value can't be null.");
                    visibleOrInvisible = value; SetModified();
                }
            }

            protected override OraIndexAttributeVisibleInvisible BuildImpl()
            {
                // A builder with an origin copies that origin, using the edited keyword and the
                // builder's copy tracker token.
                if (Origin != null)
                    return Origin.Copy(visibleOrInvisible, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.IndexAttributeVisibleInvisible(
                        // VisibleOrInvisible
                        visibleOrInvisible
                        );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // exception GetMissingMemberException returns. This happens, for example, when
                    // a builder without an origin never had its keyword set.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

} // end namespace
