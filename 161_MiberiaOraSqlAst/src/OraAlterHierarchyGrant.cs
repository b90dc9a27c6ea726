/*
 * Represents a grant node in the Ora SQL syntax tree whose three children, Alter, Any and
 * Hierarchy, are all SqlKeyword values. The internal constructors check for null members first and
 * then chain to protected constructors that only assign fields. Deserialization and error nodes go
 * through protected constructors without that check. GetSlot, the serializer's write and read, and
 * Replace all keep the child order Alter, Any, Hierarchy, so a change to one must be mirrored in
 * the others. Copying and building route through OraEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using PlainAtom = Zenletia.Common.AST.PlainAtom;
namespace Miberia.Ora.Sql.Ast
{
    public class OraAlterHierarchyGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Set only in constructors; nodes made by the error constructors keep all three as null.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Hierarchy;
        public const string NodeName = "AlterHierarchyGrant";

        /// <summary>
        /// MemberValidation never returns false: it throws or yields true. The ternary therefore
        /// always forwards alter, and its only job is to run the check before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterHierarchyGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword hierarchy) :
                    this(MemberValidation(alter, any, hierarchy) ? alter : null, any, hierarchy, 0)
        {
        }

        /// <summary>
        /// Tests alter, any and hierarchy in that order and throws for the first null. For example,
        /// if only hierarchy is null, ParamName is "Hierarchy". The true result exists so it can be
        /// used in a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword hierarchy)
        {
            var nullMember = alter == null ? nameof(Alter) : any == null ? nameof(Any) : hierarchy == null ? nameof(Hierarchy) : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, $"{nameof(OraAlterHierarchyGrant)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int argument is ignored; it gives this unchecked, location-less constructor a
        /// distinct signature from the validated internal one. CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterHierarchyGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword hierarchy, int __filler) :
            base(0)
        {
            this.Alter = alter;
            this.Any = any;
            this.Hierarchy = hierarchy;
        }

        /// <summary>
        /// Same null check as the other internal constructor, plus a source location, with the node
        /// marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterHierarchyGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword hierarchy, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(alter, any, hierarchy) ? alter : null, any, hierarchy)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterHierarchyGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword hierarchy) :
            base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Any = any;
            this.Hierarchy = hierarchy;
        }

        /// <summary>
        /// Error nodes built here and by the next three constructors carry no children, so every
        /// keyword field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterHierarchyGrant(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterHierarchyGrant(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterHierarchyGrant(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterHierarchyGrant(PlainAtom node) :
            base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterHierarchyGrant;

        /// <summary>
        /// Slots 0, 1 and 2 return Alter, Any and Hierarchy; any index outside 0 to 2 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(Hierarchy);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to match the highest GetSlot index plus one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Lazily creates the NodeFactory once and then returns the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterHierarchyGrant, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory = null;
        /// <summary>
        /// Produces error nodes from a location or from text, and builders that start from a given
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]

        private class NodeFactory : Factory<OraAlterHierarchyGrant, Builder>
        {
            protected override OraAlterHierarchyGrant CreateErrorNode(ref LocationInfo location) => new OraAlterHierarchyGrant(ref location);
            protected override OraAlterHierarchyGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterHierarchyGrant(text);
            public override Builder CreateBuilder(OraAlterHierarchyGrant node) => new Builder(node);
        }

        /// <summary>
        /// Exported for MEF as an ISerializerDelegate; Key identifies this node type in serialized
        /// form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterHierarchyGrant>
        {

            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in the same order that CreateObject reads them back.
            /// </summary>
            protected override void WriteChildren(OraAlterHierarchyGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<SqlKeyword>(node.Hierarchy);
            }

            protected override OraAlterHierarchyGrant CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads match the written order. The
                // filler constructor skips null validation for the restored node.
                return new OraAlterHierarchyGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }

        }

        private const Int64 uniqueKey = 639276723779147008L;

        /// <summary>
        /// Makes a new node from the current children via OraEmit, then records the copy
        /// relationship through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterHierarchyGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraAlterHierarchyGrant node = OraEmit.Instance.CreateAlterHierarchyGrant(Alter, Any, Hierarchy);
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply has processed it, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAlterHierarchyGrant(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(Any), ctx.Apply<SqlKeyword>(Hierarchy));
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterHierarchyGrant>
        {
            public Builder(OraAlterHierarchyGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId => OraConstants.AlterHierarchyGrant;

            /// <summary>
            /// Returns a tracked copy when the builder was seeded with an Origin. Otherwise it
            /// creates the node from Comments through OraEmit, converting an ArgumentNullException
            /// with GetMissingMemberException.
            /// </summary>
            protected override OraAlterHierarchyGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.AlterHierarchyGrant(Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }

        }

    }
}
