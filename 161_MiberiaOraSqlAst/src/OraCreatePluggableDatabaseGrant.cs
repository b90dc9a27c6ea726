/*
 * Models a grant item spelled with the keywords Create, Pluggable and Database, held as three
 * readonly fields of an Ora syntax-tree node. Internal constructors reject a null member with
 * ArgumentNullException, while the error, text and deserialization constructors store whatever
 * they receive, or nothing at all. Generic tree code reaches the members through GetSlot by
 * position, and the serializer streams them in that same order. Copy, Replace and the Builder
 * obtain new nodes from OraEmit.Instance rather than calling a constructor directly.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// ISqlGrant lets the node be used where a grant item is expected. Pluggable is an OraKeyword
	/// while Create and Database are SqlKeyword, and the serializer casts each value to its
	/// member's type.
	/// </summary>
	public class OraCreatePluggableDatabaseGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Create;
		public readonly OraKeyword Pluggable;
		public readonly SqlKeyword Database;

        #region Constructors
        /// <summary>
        /// MemberValidation is evaluated in the this(...) initializer, so a bad argument fails
        /// before any base construction. On success it yields true, and create flows on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreatePluggableDatabaseGrant(SqlKeyword create, OraKeyword pluggable, SqlKeyword database)
            : this(MemberValidation(create, pluggable, database) ? create : null, pluggable, database, 0)
        { }

        /// <summary>
        /// For example, a null create throws with parameter name "Create" no matter what the other
        /// two hold. The method returns true only when all three members are non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, OraKeyword pluggable, SqlKeyword database)
        {
            var paramName =
                  create == null ? "Create"
                : pluggable == null ? "Pluggable"
                : database == null ? "Database"
                : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraCreatePluggableDatabaseGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler parameter is never read; it only separates this unchecked overload from the
        /// internal three-argument one. This overload passes 0 to the base instead of a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePluggableDatabaseGrant(SqlKeyword create, OraKeyword pluggable, SqlKeyword database, int __filler)
            : base(0)
        {
            Create = create;
            Pluggable = pluggable;
            Database = database;
        }

        /// <summary>
        /// Location-aware version of the checked constructor: it validates first, then stores the
        /// members along with the referenced LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreatePluggableDatabaseGrant(SqlKeyword create, OraKeyword pluggable, SqlKeyword database, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, pluggable, database) ? create : null, pluggable, database)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCreatePluggableDatabaseGrant(ref LocationInfo locationInfo,
            SqlKeyword create, OraKeyword pluggable, SqlKeyword database)
            : base(ref locationInfo)
        {
            Create = create;
            Pluggable = pluggable;
            Database = database;
        }

        /// <summary>
        /// None of the remaining constructors assign the members, so on those nodes Create,
        /// Pluggable and Database stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePluggableDatabaseGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreatePluggableDatabaseGrant(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreatePluggableDatabaseGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCreatePluggableDatabaseGrant(PlainAtom node)
            : base(node)
        { }
        #endregion

        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.CreatePluggableDatabaseGrant; }
		}

        /// <summary>
        /// Slot 0 is Create, 1 is Pluggable and 2 is Database, matching SlotCount of 3. Asking for
        /// index 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Pluggable);
                case 2: return slot.Fill(Database);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #region Factory
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreatePluggableDatabaseGrant, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first read and kept in the static field below.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreatePluggableDatabaseGrant, Builder>
        {
            /// <summary>
            /// Error nodes built from a location go through the constructor that passes isError
            /// true to the base.
            /// </summary>
            protected override OraCreatePluggableDatabaseGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreatePluggableDatabaseGrant(ref location);
            }

            protected override OraCreatePluggableDatabaseGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreatePluggableDatabaseGrant(text);
            }

            public override Builder CreateBuilder(OraCreatePluggableDatabaseGrant node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreatePluggableDatabaseGrant>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraCreatePluggableDatabaseGrant node,
            	SerializerContext ctx)
            {
				// The reader rebuilds the node by position, so this order and the Read order in
				// CreateObject must change together.
				ctx.Write(node.Create);
				ctx.Write(node.Pluggable);
				ctx.Write(node.Database);
            }

            protected override OraCreatePluggableDatabaseGrant CreateObject(SerializerContext ctx)
            {
                // Arguments are read left to right, matching the write order. The trailing 0
                // routes to the unchecked constructor, so null members from the stream are not
                // rejected here.
                return new OraCreatePluggableDatabaseGrant((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723779267868L;
        #endregion

        #region NodeName
        public const string NodeName = "CreatePluggableDatabaseGrant";
        #endregion

        #region Copy Infrastructure
        [ExcludeFromCodeCoverage]
        public OraCreatePluggableDatabaseGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The emitter receives the current members, and TrackCopy then associates the new node
            // with this one, using the token source when one is given.
            var result = OraEmit.Instance.CreateCreatePluggableDatabaseGrant(Create, Pluggable, Database);
            this.TrackCopy(result, trackerTokenSource);
			return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Replacement applies ctx to every member, left to right in slot order, before
            // building the node.
            return OraEmit.Instance.CreateCreatePluggableDatabaseGrant(ctx.Apply(Create), ctx.Apply(Pluggable), ctx.Apply(Database));
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreatePluggableDatabaseGrant>
		{
            public Builder(OraCreatePluggableDatabaseGrant origin = null)
                : base(origin) { }

			public override int TypeId { get { return OraConstants.CreatePluggableDatabaseGrant; } }

            protected override OraCreatePluggableDatabaseGrant BuildImpl()
            {
                // A builder made from an existing node just returns a tracked copy of it.
                if (Origin != null)
                {
					return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Otherwise the emitter builds from Comments alone. An ArgumentNullException
                    // raised there is rethrown as the builder's missing-member exception.
                    return OraEmit.Instance.CreatePluggableDatabaseGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
		}
        #endregion
    }
}
