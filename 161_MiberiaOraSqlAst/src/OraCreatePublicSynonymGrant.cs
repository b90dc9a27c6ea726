/*
 * Holds the Create, Public and Synonym keywords of a grant item as one node of the Ora SQL tree,
 * with all three typed as SqlKeyword. The internal constructors are checked and throw
 * ArgumentNullException for the first null member. Unchecked and error constructors serve
 * deserialization and NodeFactory. Tree walkers read the members through GetSlot and SlotCount,
 * the nested Serializer writes and reads them in slot order, and Copy, Replace and the Builder
 * create new nodes through OraEmit.Instance.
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
	public class OraCreatePublicSynonymGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Create;
		public readonly SqlKeyword Public;
		public readonly SqlKeyword Synonym;

        #region Constructors
        /// <summary>
        /// Because the check sits in the constructor initializer, it runs before the base class
        /// constructor. Its true result only lets create through to the storing overload, which the
        /// trailing 0 selects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreatePublicSynonymGrant(SqlKeyword create, SqlKeyword @public, SqlKeyword synonym)
            : this(MemberValidation(create, @public, synonym) ? create : null, @public, synonym, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword @public, SqlKeyword synonym)
        {
            // Checks run in field order. For example, with create and synonym set but @public
            // null, the exception carries "Public".
            var paramName =
                  create == null ? "Create"
                : @public == null ? "Public"
                : synonym == null ? "Synonym"
                : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraCreatePublicSynonymGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated storing constructor; the extra int exists only to give it a distinct
        /// signature, and the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePublicSynonymGrant(SqlKeyword create, SqlKeyword @public, SqlKeyword synonym, int __filler)
            : base(0)
        {
            Create = create;
            Public = @public;
            Synonym = synonym;
        }

        [ExcludeFromCodeCoverage]
        internal OraCreatePublicSynonymGrant(SqlKeyword create, SqlKeyword @public, SqlKeyword synonym, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, @public, synonym) ? create : null, @public, synonym)
        { }

        /// <summary>
        /// Same assignments as the unvalidated constructor, but the base receives the location by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePublicSynonymGrant(ref LocationInfo locationInfo,
            SqlKeyword create, SqlKeyword @public, SqlKeyword synonym)
            : base(ref locationInfo)
        {
            Create = create;
            Public = @public;
            Synonym = synonym;
        }

        /// <summary>
        /// The error and raw-text constructors leave Create, Public and Synonym at null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePublicSynonymGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreatePublicSynonymGrant(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passes true as isError, so nodes from this constructor are error nodes. NodeFactory uses
        /// it for location-based error creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreatePublicSynonymGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCreatePublicSynonymGrant(PlainAtom node)
            : base(node)
        { }
        #endregion

        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.CreatePublicSynonymGrant; }
		}

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Create, 1 is Public and 2 is Synonym. SlotCount returns 3, so valid
            // indices are 0 to 2, and any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Public);
                case 2: return slot.Fill(Synonym);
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
        public static Factory<OraCreatePublicSynonymGrant, Builder> Factory
        {
            get
            {
                // The first read creates the NodeFactory; later reads return the stored one.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreatePublicSynonymGrant, Builder>
        {
            protected override OraCreatePublicSynonymGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreatePublicSynonymGrant(ref location);
            }

            protected override OraCreatePublicSynonymGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreatePublicSynonymGrant(text);
            }

            public override Builder CreateBuilder(OraCreatePublicSynonymGrant node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreatePublicSynonymGrant>
        {
            /// <summary>
            /// Key returns the uniqueKey constant declared after this class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraCreatePublicSynonymGrant node,
            	SerializerContext ctx)
            {
				// CreateObject reads the three values back in exactly this sequence, so the order
				// here must not change on its own.
				ctx.Write(node.Create);
				ctx.Write(node.Public);
				ctx.Write(node.Synonym);
            }

            protected override OraCreatePublicSynonymGrant CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the reads line up with Create, Public
                // and Synonym. Each value must be a SqlKeyword, or its cast throws.
                return new OraCreatePublicSynonymGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723779270615L;
        #endregion

        #region NodeName
        public const string NodeName = "CreatePublicSynonymGrant";
        #endregion

        #region Copy Infrastructure
        [ExcludeFromCodeCoverage]
        public OraCreatePublicSynonymGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node comes from the emitter with the current members, and TrackCopy records
            // it against this node and the optional token source.
            var result = OraEmit.Instance.CreateCreatePublicSynonymGrant(Create, Public, Synonym);
            this.TrackCopy(result, trackerTokenSource);
			return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Replace runs each member through ctx.Apply and hands the results to the emitter.
            return OraEmit.Instance.CreateCreatePublicSynonymGrant(ctx.Apply(Create), ctx.Apply(Public), ctx.Apply(Synonym));
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreatePublicSynonymGrant>
		{
            public Builder(OraCreatePublicSynonymGrant origin = null)
                : base(origin) { }

			/// <summary>
			/// Returns the same type constant as AstType.
			/// </summary>
			public override int TypeId { get { return OraConstants.CreatePublicSynonymGrant; } }

            protected override OraCreatePublicSynonymGrant BuildImpl()
            {
                // With an Origin, the builder yields a copy tracked with its CopyTrackerToken
                // instead of calling the emitter directly.
                if (Origin != null)
                {
					return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only Comments go to the emitter. An ArgumentNullException
                    // from that call becomes the exception returned by GetMissingMemberException.
                    return OraEmit.Instance.CreatePublicSynonymGrant(Comments);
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
