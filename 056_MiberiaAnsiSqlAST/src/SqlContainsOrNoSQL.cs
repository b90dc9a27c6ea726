/*
 * Represents the SQL data access indication "NO SQL" or "CONTAINS SQL" as an immutable syntax-tree
 * node. This type adds the NO/CONTAINS keyword child, and the SQL keyword child is held by the
 * SqlSQLDataAccessIndication base. Nodes are made through validating constructors, through error
 * constructors used by NodeFactory, or by the nested Serializer. Copy, Replace and the Builder all
 * produce new nodes through SqlEmit.Instance. A builder with an origin always keeps the origin's
 * SQL keyword and can only swap the NO/CONTAINS keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Only NoOrContains is stored here. Sql is passed to the base constructor and read back from
    /// the base.
    /// </summary>
    public class SqlContainsOrNoSQL : SqlSQLDataAccessIndication
    {

        /*
        <SQL data access indication> ::=
          [ NO | CONTAINS ] SQL

         */

        [Compound.First]
        public readonly SqlNoOrContainsKeyword NoOrContains;

        /// <summary>
        /// The constants and lazily made factory follow the same pattern as the other node types,
        /// and uniqueKey marks this type's serialized records.
        /// </summary>
        public const string NodeName = "ContainsOrNoSQL";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486243302; /* SqlContainsOrNoSQL */


        [ExcludeFromCodeCoverage]
        internal SqlContainsOrNoSQL(SqlNoOrContainsKeyword noOrContains, SqlKeyword sql)
            : this((MemberValidation(noOrContains, sql) ? noOrContains : null), sql, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNoOrContainsKeyword noOrContains, SqlKeyword sql)
        {
            // When both arguments are null, only "NoOrContains" is reported.
            var memberName =
                noOrContains == null ? "NoOrContains" :
                sql == null ? "Sql" : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlContainsOrNoSQL must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This overload skips validation and is used by the Serializer. The base is given sql
        /// together with the same 0 marker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlContainsOrNoSQL(SqlNoOrContainsKeyword noOrContains, SqlKeyword sql, int __filler)
            : base(sql, 0)
        {
            
            NoOrContains = noOrContains;
        }
        
        
        [ExcludeFromCodeCoverage]
        internal SqlContainsOrNoSQL(SqlNoOrContainsKeyword noOrContains, SqlKeyword sql, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(noOrContains, sql) ? noOrContains : null), sql)
        {
        }

        
        /// <summary>
        /// Reached only after MemberValidation, so both children are non-null here. The location
        /// goes to the base together with sql.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlContainsOrNoSQL(ref LocationInfo locationInfo, SqlNoOrContainsKeyword noOrContains, SqlKeyword sql)
            : base(ref locationInfo, sql)
        {
            
            NoOrContains = noOrContains;
        }
        [ExcludeFromCodeCoverage]
        protected SqlContainsOrNoSQL(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlContainsOrNoSQL(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlContainsOrNoSQL(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlContainsOrNoSQL(PlainAtom node)
            : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ContainsOrNoSQL; }
        }

        /// <summary>
        /// Slot 0 is the keyword from this class and slot 1 is the base's Sql. This matches the
        /// serialization order and SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(NoOrContains);
                case 1: return slot.Fill(Sql);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlContainsOrNoSQL, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Fills in the base class's copy hook by copying with no replacement, so both children are
        /// kept and only the tracker token is forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlSQLDataAccessIndication CopySQLDataAccessIndication(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null noOrContains keeps the current keyword. Sql is always copied unchanged. For
        /// example, Copy(x) yields x plus the same Sql, and Copy() yields a node equal to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlContainsOrNoSQL Copy(SqlNoOrContainsKeyword noOrContains = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlContainsOrNoSQL result = SqlEmit.Instance.CreateContainsOrNoSQL((noOrContains == null ? NoOrContains : noOrContains), (Sql));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the inherited Sql, is passed through the replacer, and a new
            // node is built from the results.
            return SqlEmit.Instance.CreateContainsOrNoSQL(ctx.Apply(NoOrContains), ctx.Apply(Sql));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlContainsOrNoSQL, Builder>
        {
            protected override SqlContainsOrNoSQL CreateErrorNode(ref LocationInfo location)
            {
                return new SqlContainsOrNoSQL(ref location);
            }

            protected override SqlContainsOrNoSQL CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlContainsOrNoSQL(text);
            }

            public override Builder CreateBuilder(SqlContainsOrNoSQL node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlContainsOrNoSQL>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Children are written in slot order: the NO/CONTAINS keyword, then Sql. CreateObject
            /// reads them back in that same order.
            /// </summary>
            protected override void WriteChildren(SqlContainsOrNoSQL node, SerializerContext ctx)
            {
                ctx.Write((SqlNoOrContainsKeyword) node.NoOrContains);
                ctx.Write((SqlKeyword) node.Sql);
            }

            protected override SqlContainsOrNoSQL CreateObject(SerializerContext ctx)
            {
                var arg_NoOrContains = (SqlNoOrContainsKeyword) ctx.Read();
                var arg_Sql = (SqlKeyword) ctx.Read();
                return new SqlContainsOrNoSQL(arg_NoOrContains, arg_Sql, 0);
            }
        }
        /// <summary>
        /// Unlike builders that wrap members, this builder holds the keyword as a plain field and
        /// calls SetModified itself on each change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlContainsOrNoSQL>
        {
            /// <summary>
            /// This field starts as the origin's keyword, or as null when the builder has no
            /// origin.
            /// </summary>
            private SqlNoOrContainsKeyword noOrContains;
            
            public Builder(SqlContainsOrNoSQL origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    noOrContains = origin.NoOrContains;
                }
            }

            
            public override int TypeId
            {
                get { return SqlConstants.ContainsOrNoSQL; }
            }

            
            
            public SqlNoOrContainsKeyword NoOrContains
            {
                get { return noOrContains; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, setting null
                    // is allowed, and BuildImpl then passes null to Copy, which keeps the origin's
                    // keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "NoOrContains value can't be null.");
                    }

                    noOrContains = value;
                    // Marks the builder as changed after every assignment, including when null is
                    // set on a builder that has an origin.
                    SetModified();
                }
            }
            

            /// <summary>
            /// With an origin, the copy keeps the origin's Sql and may swap the keyword. Without
            /// one, the emitter builds the node from the keyword and Comments.
            /// </summary>
            protected override SqlContainsOrNoSQL BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(noOrContains, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ContainsOrNoSQL(noOrContains, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A keyword that was never set reaches the emitter as null. The resulting
                    // ArgumentNullException is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
