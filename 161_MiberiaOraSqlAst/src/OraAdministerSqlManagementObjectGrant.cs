/*
 * Defines the syntax-tree node for a grant made of four required keywords, Administer, Sql,
 * Management and Object, with its factory, serializer and builder. The public constructors reject
 * a null keyword before the fields are set, and the protected ones store the values directly.
 * GetSlot, the Serializer and the OraEmit create calls all use the same four-child order, so a
 * change to one has to be matched in the others. Copy and Replace rebuild the node through
 * OraEmit.Instance, and the Builder either copies its origin or asks OraEmit.Instance for a new
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAdministerSqlManagementObjectGrant : OraCompound, ISqlGrant
    {
        public readonly OraKeyword Administer;
        public readonly SqlKeyword Sql;
        public readonly OraKeyword Management;
        public readonly SqlKeyword Object;

        public const string NodeName = "AdministerSqlManagementObjectGrant";

        /// <summary>
        /// ValidateMembers runs inside the initializer and throws or returns true, so administer
        /// reaches the next constructor unchanged and a null member stops construction before any
        /// base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAdministerSqlManagementObjectGrant(OraKeyword administer, SqlKeyword sql, OraKeyword management, SqlKeyword @object) 
            : this(ValidateMembers(administer, sql, management, @object) ? administer : null, sql, management, @object, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool ValidateMembers(OraKeyword administer, SqlKeyword sql, OraKeyword management, SqlKeyword @object)
        {
            string faultyParm = administer == null ? "Administer" : sql == null ? "Sql" : management == null ? "Management" : @object == null ? "Object" : null;
            if (faultyParm != null)
                throw new System.ArgumentNullException(faultyParm, "OraAdministerSqlManagementObjectGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only gives this constructor a signature distinct from the internal
        /// one, and values stored here are not checked for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlManagementObjectGrant(OraKeyword administer, SqlKeyword sql, OraKeyword management, SqlKeyword @object, int __filler) : base(0)
        {
            Administer = administer;
            Sql = sql;
            Management = management;
            Object = @object;
        }

        /// <summary>
        /// Adds source location to the checked construction, passing isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAdministerSqlManagementObjectGrant(OraKeyword administer, SqlKeyword sql, OraKeyword management, SqlKeyword @object, ref LocationInfo locationInfo) 
            : this(ref locationInfo, ValidateMembers(administer, sql, management, @object) ? administer : null, sql, management, @object) { }

        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlManagementObjectGrant(ref LocationInfo locationInfo, OraKeyword administer, SqlKeyword sql, OraKeyword management, SqlKeyword @object) : base(ref locationInfo, false)
        {
            Administer = administer;
            Sql = sql;
            Management = management;
            Object = @object;
        }

        /// <summary>
        /// The constructors from here down build error nodes without children, from a location, raw
        /// text or an existing atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlManagementObjectGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraAdministerSqlManagementObjectGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraAdministerSqlManagementObjectGrant(ref LocationInfo locationInfo) : base(ref locationInfo,true) {}

        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlManagementObjectGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.AdministerSqlManagementObjectGrant; }
        }

        /// <summary>
        /// Indexes 0 to 3 match SlotCount, which is 4; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Administer);
                case 1: return slot.Fill(Sql);
                case 2: return slot.Fill(Management);
                case 3: return slot.Fill(Object);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Reported by the serializer's Key and distinct from the constants of the other node types
        /// shown.
        /// </summary>
        const long uniqueKey = 639276723779123117L;

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAdministerSqlManagementObjectGrant, OraAdministerSqlManagementObjectGrant.Builder> Factory
        {
            // Created on first access, then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Reuses the current child instances for the new node and records the copy through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAdministerSqlManagementObjectGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var other = OraEmit.Instance.CreateAdministerSqlManagementObjectGrant(Administer, Sql, Management, Object);
            TrackCopy(other, trackerTokenSource);
            return other;
        }

        /// <summary>
        /// Each child goes through ctx.Apply before the new node is built, so any of the four may
        /// be replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAdministerSqlManagementObjectGrant(ctx.Apply(Administer), ctx.Apply(Sql), ctx.Apply(Management), ctx.Apply(Object));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAdministerSqlManagementObjectGrant, OraAdministerSqlManagementObjectGrant.Builder>
        {
            protected override OraAdministerSqlManagementObjectGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAdministerSqlManagementObjectGrant(ref location);
            }
            protected override OraAdministerSqlManagementObjectGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAdministerSqlManagementObjectGrant(text);
            }

            /// <summary>
            /// Hands back a builder seeded with the given node, so building from it produces a
            /// copy.
            /// </summary>
            public override Builder CreateBuilder(OraAdministerSqlManagementObjectGrant node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAdministerSqlManagementObjectGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order of writes is the contract with CreateObject; reordering one without the
            /// other would give children the wrong types when they are cast back.
            /// </summary>
            protected override void WriteChildren(OraAdministerSqlManagementObjectGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Administer);
                ctx.Write(node.Sql);
                ctx.Write(node.Management);
                ctx.Write(node.Object);
            }

            /// <summary>
            /// Uses the unchecked constructor, so nodes read back are not checked for null members.
            /// </summary>
            protected override OraAdministerSqlManagementObjectGrant CreateObject(SerializerContext ctx)
            {
                return new OraAdministerSqlManagementObjectGrant((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(),0);
            }
        }

        #endregion Serialization


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAdministerSqlManagementObjectGrant>
        {
            public Builder(OraAdministerSqlManagementObjectGrant origin = null) : base(origin) { }

            public override int TypeId
            {
                get { return OraConstants.AdministerSqlManagementObjectGrant; }
            }

            /// <summary>
            /// Copies the origin when there is one; otherwise creates the node from the comments
            /// alone, turning an ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override OraAdministerSqlManagementObjectGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AdministerSqlManagementObjectGrant(this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
