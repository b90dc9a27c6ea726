/*
 * A syntax-tree node whose four readonly keyword children, Drop, Any, Sql and Profile, together
 * make up a grant. The internal constructors reject a null child and name the first one found,
 * while the serializer and error-node paths use constructors that skip that check. Generic tree
 * code reaches the children by index through GetSlot and SlotCount. The nested Serializer writes
 * and reads the children in one fixed order, Copy and Replace rebuild the node through OraEmit,
 * and the nested Builder either copies an origin node or asks OraEmit for a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDropSqlProfileGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Children are kept in the order Drop, Any, Sql, Profile, and GetSlot, the serializer and
        /// Copy all follow that same order.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Sql;
        public readonly SqlKeyword Profile;

        public const string NodeName = "DropSqlProfileGrant";

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so the null check happens
        /// before any field is assigned. It either throws or returns true, so drop itself is always
        /// passed on, and the trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropSqlProfileGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword sql, SqlKeyword profile) : this( MemberValidation( drop, any, sql, profile ) ? drop : null, any, sql, profile, 0)
        {
        }

        /// <summary>
        /// Checks the children in the order Drop, Any, Sql, Profile and reports only the first null
        /// one. For example, with drop set and any null, it throws ArgumentNullException with the
        /// parameter name Any.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword drop, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
        {
            var offendingMemberName = drop is null ? nameof( Drop ) : any is null ? nameof( Any ) : sql is null ? nameof( Sql ) : profile is null ? nameof( Profile ) : null;
            if (offendingMemberName != null)
                throw new System.ArgumentNullException(offendingMemberName, "OraDropSqlProfileGrant must not contain null members.");
            else
                return true;
        }

        /// <summary>
        /// Assigns the children without checks; the validating constructor above and the
        /// serializer's CreateObject both end here, and the int argument serves only to pick this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropSqlProfileGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword sql, SqlKeyword profile, int __filler) : base(0)
        {
            Drop = drop;
            Any = any;
            Sql = sql;
            Profile = profile;
        }

        /// <summary>
        /// Uses the same validate-then-chain step as the plain constructor, but hands the location
        /// info to the base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropSqlProfileGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword sql, SqlKeyword profile, ref LocationInfo locationInfo) : this( ref locationInfo, MemberValidation( drop, any, sql, profile ) ? drop : null, any, sql, profile)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropSqlProfileGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword sql, SqlKeyword profile) : base(ref locationInfo, false)
        {
            Drop = drop;
            Any = any;
            Sql = sql;
            Profile = profile;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropSqlProfileGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory builds error nodes with this constructor and with the location-only one
        /// below, which passes true as the error flag; neither assigns the children, so they stay
        /// null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropSqlProfileGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDropSqlProfileGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropSqlProfileGrant(PlainAtom node) : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropSqlProfileGrant;

        /// <summary>
        /// Maps a child index to its field: index 2 fills the slot with Sql, while 4 or a negative
        /// index throws. The cases must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Drop),
            1 => slot.Fill(Any),
            2 => slot.Fill(Sql),
            3 => slot.Fill(Profile),
			_ => throw new System.ArgumentException("Index out of bounds"),
		};

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        private static Factory<OraDropSqlProfileGrant, Builder>? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropSqlProfileGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and Builders seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropSqlProfileGrant, Builder>
        {
            protected override OraDropSqlProfileGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDropSqlProfileGrant( ref location );
            }

            protected override OraDropSqlProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDropSqlProfileGrant( text );
            }

            public override Builder CreateBuilder(OraDropSqlProfileGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can pick it
        /// up; Key links it to the constant uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropSqlProfileGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order, and CreateObject reads them back in that same
            /// order, so reordering only one side would feed the casts the wrong values.
            /// </summary>
            protected override void WriteChildren(OraDropSqlProfileGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Sql);
                ctx.Write(node.Profile);
			}

            /// <summary>
            /// Rebuilds the node through the filler constructor, so the four values read here are
            /// not null-checked.
            /// </summary>
            protected override OraDropSqlProfileGrant CreateObject(SerializerContext ctx)
            {
                return new OraDropSqlProfileGrant
                (
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0
				);
			}
		}

		private const long uniqueKey = 639276723779555307L;

        /// <summary>
        /// Makes a new node from the same child references through OraEmit, then hands it to
        /// TrackCopy together with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropSqlProfileGrant Copy(ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var copy = OraEmit.Instance.CreateDropSqlProfileGrant(Drop, Any, Sql, Profile);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
		}

        /// <summary>
        /// Passes each child through the replacer context and builds a new node from the results,
        /// leaving this node's readonly fields untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDropSqlProfileGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Sql), ctx.Apply(Profile));
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropSqlProfileGrant>
        {

            public Builder(OraDropSqlProfileGrant? origin = null) : base(origin)
            {
                return;
			}

            public override int TypeId => OraConstants.DropSqlProfileGrant;

            /// <summary>
            /// With an origin, returns a tracked copy of it. Otherwise OraEmit builds the node from
            /// the collected comments alone, since this builder holds no child members, and an
            /// ArgumentNullException from that call is rethrown as the base builder's
            /// missing-member exception.
            /// </summary>
            protected override OraDropSqlProfileGrant BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(base.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DropSqlProfileGrant(base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
