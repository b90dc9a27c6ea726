/*
 * Defines the syntax-tree node for a grant of Administer, an optional Any, Sql, Tuning and Set,
 * with its factory, serializer and builder. The four plain keywords are required and checked for
 * null by the public constructors, while Any is an Option that may be empty. Any takes part in
 * slots, serialization and replacement through Option's own methods, between Administer and Sql.
 * The Builder exposes Any as a nullable flag, and Copy turns that flag into a present or empty
 * Option.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAdministerSqlTuningSetGrant : OraCompound, ISqlGrant
    {
        public readonly OraKeyword Administer;
        /// <summary>
        /// Optional child: either holds a keyword or is empty, so it is never included in the null
        /// check.
        /// </summary>
        public readonly Option<SqlKeyword> Any;
        public readonly SqlKeyword Sql;
        public readonly OraKeyword Tuning;
        public readonly SqlKeyword Set;

        public const string NodeName = "AdministerSqlTuningSetGrant";

        [ExcludeFromCodeCoverage]
        internal OraAdministerSqlTuningSetGrant(OraKeyword administer, Option<SqlKeyword> any, SqlKeyword sql, OraKeyword tuning, SqlKeyword @set) 
            : this(ValidateMembers(administer, sql, tuning, @set) ? administer : null, any, sql, tuning, @set, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool ValidateMembers(OraKeyword administer, SqlKeyword sql, OraKeyword tuning, SqlKeyword @set)
        {
            string faultyParm = administer == null ? "Administer" : sql == null ? "Sql" : tuning == null ? "Tuning" : @set == null ? "Set" : null;
            if (faultyParm != null)
                throw new System.ArgumentNullException(faultyParm, "OraAdministerSqlTuningSetGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the checked internal one; no null
        /// check happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlTuningSetGrant(OraKeyword administer, Option<SqlKeyword> any, SqlKeyword sql, OraKeyword tuning, SqlKeyword @set, int __filler) : base(0)
        {
            Administer = administer;
            Any = any;
            Sql = sql;
            Tuning = tuning;
            Set = @set;
        }

        /// <summary>
        /// Checked construction that also records source location, with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAdministerSqlTuningSetGrant(OraKeyword administer, Option<SqlKeyword> any, SqlKeyword sql, OraKeyword tuning, SqlKeyword @set, ref LocationInfo locationInfo) 
            : this(ref locationInfo, ValidateMembers(administer, sql, tuning, @set) ? administer : null, any, sql, tuning, @set) { }

        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlTuningSetGrant(ref LocationInfo locationInfo, OraKeyword administer, Option<SqlKeyword> any, SqlKeyword sql, OraKeyword tuning, SqlKeyword @set) : base(ref locationInfo, false)
        {
            Administer = administer;
            Any = any;
            Sql = sql;
            Tuning = tuning;
            Set = @set;
        }

        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlTuningSetGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraAdministerSqlTuningSetGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node from a location only, with isError true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAdministerSqlTuningSetGrant(ref LocationInfo locationInfo) : base(ref locationInfo,true) {}

        [ExcludeFromCodeCoverage]
        protected OraAdministerSqlTuningSetGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.AdministerSqlTuningSetGrant; }
        }

        /// <summary>
        /// Slot 1 is filled through the Option itself, so an empty Any still takes index 1 and Sql
        /// stays at index 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Administer);
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Sql);
                case 3: return slot.Fill(Tuning);
                case 4: return slot.Fill(Set);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// Reported as this node type's serializer Key.
        /// </summary>
        const long uniqueKey = 639276723779124911L;

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAdministerSqlTuningSetGrant, OraAdministerSqlTuningSetGrant.Builder> Factory
        {
            // Created on first access and reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The any flag chooses Any on the copy: null keeps the current Option, true puts in the
        /// shared Keyword.Any cast to SqlKeyword, false leaves it empty; for example Copy(false) on
        /// a node with Any gives one without it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAdministerSqlTuningSetGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var other = OraEmit.Instance.CreateAdministerSqlTuningSetGrant(Administer, any.HasValue ? (any.Value ? new Option<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Any) : Option.Empty) : Any, Sql, Tuning, Set);
            TrackCopy(other, trackerTokenSource);
            return other;
        }

        /// <summary>
        /// Every child, the Option included, goes through the replacer context before the node is
        /// rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAdministerSqlTuningSetGrant(ctx.Apply(Administer), ctx.Apply(Any), ctx.Apply(Sql), ctx.Apply(Tuning), ctx.Apply(Set));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAdministerSqlTuningSetGrant, OraAdministerSqlTuningSetGrant.Builder>
        {
            protected override OraAdministerSqlTuningSetGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAdministerSqlTuningSetGrant(ref location);
            }
            protected override OraAdministerSqlTuningSetGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAdministerSqlTuningSetGrant(text);
            }

            public override Builder CreateBuilder(OraAdministerSqlTuningSetGrant node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAdministerSqlTuningSetGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Any is written by the Option between Administer and Sql, and CreateObject reads it
            /// back with Option.Read at the same position.
            /// </summary>
            protected override void WriteChildren(OraAdministerSqlTuningSetGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Administer);
                node.Any.Serialize(ctx);
                ctx.Write(node.Sql);
                ctx.Write(node.Tuning);
                ctx.Write(node.Set);
            }

            protected override OraAdministerSqlTuningSetGrant CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so required members are not checked again after
                // loading.
                return new OraAdministerSqlTuningSetGrant((OraKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(),0);
            }
        }

        #endregion Serialization


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAdministerSqlTuningSetGrant>
        {
            /// <summary>
            /// Stays null unless set or seeded from an origin; null means keep the origin's Any
            /// when copying.
            /// </summary>
            bool? any = null;

            /// <summary>
            /// An origin that has Any sets the flag to true; an origin without it leaves the flag
            /// null, so an unchanged build keeps the empty Option.
            /// </summary>
            public Builder(OraAdministerSqlTuningSetGrant origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Any.HasValue)
                        any = origin.Any.HasValue;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.AdministerSqlTuningSetGrant; }
            }

            public bool? Any
            {
                get
                {
                    return any;
                }
                // Setting the flag also marks the builder as modified.
                set
                {
                    any = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flag goes to Copy to keep, add or drop Any; without one,
            /// OraEmit.Instance builds from the flag and comments, and a missing required member
            /// comes back as the builder's missing-member exception.
            /// </summary>
            protected override OraAdministerSqlTuningSetGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(any,this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AdministerSqlTuningSetGrant(any, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
