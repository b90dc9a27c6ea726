/*
 * Defines the syntax-tree node for a grant made of the three keywords Administer, Key and
 * Management, along with its factory, serializer and builder. Public constructors check that no
 * keyword is null before storing it, and the protected ones assign fields without any check. The
 * children are exposed in a fixed order through GetSlot, written and read by the Serializer, and
 * rebuilt through OraEmit.Instance by Copy and Replace. The Builder either copies an existing node
 * or asks OraEmit.Instance for a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAdministerKeyManagementGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Children in slot order 0, 1 and 2; the same order is used by GetSlot, the serializer and
        /// the OraEmit create calls.
        /// </summary>
        public readonly OraKeyword Administer;
        public readonly SqlKeyword Key;
        public readonly OraKeyword Management;

        public const string NodeName = "AdministerKeyManagementGrant";

        /// <summary>
        /// The null check runs inside the constructor initializer, before the base constructor,
        /// because ValidateMembers either throws or returns true, so administer is always passed on
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAdministerKeyManagementGrant(OraKeyword administer, SqlKeyword key, OraKeyword management) 
            : this(ValidateMembers(administer, key, management) ? administer : null, key, management, 0) { }

        /// <summary>
        /// Checks the members in declaration order and names only the first null one: with
        /// administer set and both key and management null, the exception names "Key".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool ValidateMembers(OraKeyword administer, SqlKeyword key, OraKeyword management)
        {
            string faultyParm = administer == null ? "Administer" : key == null ? "Key" : management == null ? "Management" : null;
            if (faultyParm != null)
                throw new System.ArgumentNullException(faultyParm, "OraAdministerKeyManagementGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this signature from the internal one with the
        /// same keyword types, so this path stores the members without the null check; the
        /// serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAdministerKeyManagementGrant(OraKeyword administer, SqlKeyword key, OraKeyword management, int __filler) : base(0)
        {
            Administer = administer;
            Key = key;
            Management = management;
        }

        /// <summary>
        /// Same null check as the first constructor, but it also records source location through
        /// the base constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAdministerKeyManagementGrant(OraKeyword administer, SqlKeyword key, OraKeyword management, ref LocationInfo locationInfo) 
            : this(ref locationInfo, ValidateMembers(administer, key, management) ? administer : null, key, management) { }

        [ExcludeFromCodeCoverage]
        protected OraAdministerKeyManagementGrant(ref LocationInfo locationInfo, OraKeyword administer, SqlKeyword key, OraKeyword management) : base(ref locationInfo, false)
        {
            Administer = administer;
            Key = key;
            Management = management;
        }

        [ExcludeFromCodeCoverage]
        protected OraAdministerKeyManagementGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraAdministerKeyManagementGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node that carries only a location and no children, with isError true;
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAdministerKeyManagementGrant(ref LocationInfo locationInfo) : base(ref locationInfo,true) {}

        [ExcludeFromCodeCoverage]
        protected OraAdministerKeyManagementGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.AdministerKeyManagementGrant; }
        }

        /// <summary>
        /// Maps slot indexes to children; the valid range 0 to 2 has to agree with SlotCount, and
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Administer);
                case 1: return slot.Fill(Key);
                case 2: return slot.Fill(Management);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Key this node type's serializer reports in Serializer.Key; each of the node types here
        /// has its own distinct constant.
        /// </summary>
        const long uniqueKey = 639276723779121373L;

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAdministerKeyManagementGrant, OraAdministerKeyManagementGrant.Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a new node from the same child instances through OraEmit.Instance, then records
        /// the copy relationship through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAdministerKeyManagementGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var other = OraEmit.Instance.CreateAdministerKeyManagementGrant(Administer, Key, Management);
            TrackCopy(other, trackerTokenSource);
            return other;
        }

        /// <summary>
        /// Passes each child through the replacer context and builds a new node from the results,
        /// keeping the slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAdministerKeyManagementGrant(ctx.Apply(Administer), ctx.Apply(Key), ctx.Apply(Management));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAdministerKeyManagementGrant, OraAdministerKeyManagementGrant.Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return childless error nodes, one from a location and
            /// one from raw text.
            /// </summary>
            protected override OraAdministerKeyManagementGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAdministerKeyManagementGrant(ref location);
            }
            protected override OraAdministerKeyManagementGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAdministerKeyManagementGrant(text);
            }

            public override Builder CreateBuilder(OraAdministerKeyManagementGrant node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAdministerKeyManagementGrant>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraAdministerKeyManagementGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Administer);
                ctx.Write(node.Key);
                ctx.Write(node.Management);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and uses the unchecked
            /// constructor, so the null check is not repeated on load.
            /// </summary>
            protected override OraAdministerKeyManagementGrant CreateObject(SerializerContext ctx)
            {
                return new OraAdministerKeyManagementGrant((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(),0);
            }
        }

        #endregion Serialization


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAdministerKeyManagementGrant>
        {
            public Builder(OraAdministerKeyManagementGrant origin = null) : base(origin) { }

            public override int TypeId
            {
                get { return OraConstants.AdministerKeyManagementGrant; }
            }

            /// <summary>
            /// With an origin node the build is a copy carrying the tracker token; otherwise
            /// OraEmit.Instance creates the node with the builder's comments, and a null-argument
            /// failure there is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override OraAdministerKeyManagementGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AdministerKeyManagementGrant(this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
