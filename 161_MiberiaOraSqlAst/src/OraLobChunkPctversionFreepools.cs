/*
 * Builds an immutable syntax node for a LOB chunk, pctversion or freepools parameter from two
 * children: the keyword and a SqlLiteral value. The internal constructors check both children
 * before handing off to protected constructors that only assign the fields. The serializer uses
 * the unchecked constructor. GetSlot, WriteChildren and CreateObject share one order: keyword
 * first, then Integer. The builder can change both children and rebuilds either by copying its
 * Origin or through OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace Miberia.Ora.Sql.Ast
{
    public class OraLobChunkPctversionFreepools : OraLobParametersItem
    {
		/// <summary>
		/// Which of the three keywords this node holds is not decided here; every variant shares
		/// this one node type.
		/// </summary>
		public readonly OraChunkPctversionFreepoolsKeyword ChunkPctVersionFreepoolsKeyword;
		/// <summary>
		/// The literal written after the keyword. Only non-default is enforced here, not that it is
		/// numeric.
		/// </summary>
		public readonly SqlLiteral Integer;

        public new const string NodeName = "LobChunkPctversionFreepools";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778591136L;

        /// <summary>
        /// MemberValidation throws on a missing child or returns true, so both arguments pass
        /// unchanged into the assigning overload selected by the trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobChunkPctversionFreepools (OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword, SqlLiteral integer)
			: this (MemberValidation(chunkPctVersionFreepoolsKeyword, integer) ? chunkPctVersionFreepoolsKeyword : default(OraChunkPctversionFreepoolsKeyword), integer, 0)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword, SqlLiteral integer)
        {
            // The keyword is checked before Integer, so if both are default the exception names
            // "ChunkPctVersionFreepoolsKeyword".
            string missingMember =( (chunkPctVersionFreepoolsKeyword == default(OraChunkPctversionFreepoolsKeyword)) ? "ChunkPctVersionFreepoolsKeyword" : (integer == default(SqlLiteral)) ? "Integer" : default(string));
            if (missingMember != null) {
                throw new ArgumentNullException(missingMember, "OraLobChunkPctversionFreepools must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the fields with no checks; __filler only separates the signature.
        /// Serializer.CreateObject calls this constructor, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobChunkPctversionFreepools(OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword, SqlLiteral integer, int __filler)
        : base(0)
        {

			ChunkPctVersionFreepoolsKeyword = chunkPctVersionFreepoolsKeyword;
			Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        internal OraLobChunkPctversionFreepools (OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword, SqlLiteral integer, ref LocationInfo locationInfo)
			: this (ref locationInfo, MemberValidation(chunkPctVersionFreepoolsKeyword, integer) ? chunkPctVersionFreepoolsKeyword : default(OraChunkPctversionFreepoolsKeyword), integer)
        {}

        /// <summary>
        /// Records the source location, marks the node as not an error and stores both children
        /// without checks. Validation is done by the internal overload that chains here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobChunkPctversionFreepools(ref LocationInfo locationInfo, OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword, SqlLiteral integer)
        : base(ref locationInfo, false)
        {

			ChunkPctVersionFreepoolsKeyword = chunkPctVersionFreepoolsKeyword;
			Integer = integer;
        }

        /// <summary>
        /// Error-path constructors such as this one and the two below assign neither field, so both
        /// children stay default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobChunkPctversionFreepools(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraLobChunkPctversionFreepools(Sequence<PlainAtom> text)
        : base(text)
        {
        }

		[ExcludeFromCodeCoverage]
		protected internal OraLobChunkPctversionFreepools(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected OraLobChunkPctversionFreepools(PlainAtom node)
        : base(node)
		{
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.LobChunkPctversionFreepools; }
        }

        /// <summary>
        /// Index 0 is the keyword and index 1 is Integer, matching SlotCount 2. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(ChunkPctVersionFreepoolsKeyword);
                case 1: return slot.Fill(Integer);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        /// <summary>
        /// The NodeFactory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraLobChunkPctversionFreepools, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each argument left at its default keeps the current child. For example, Copy(integer: x)
        /// keeps the keyword and replaces only the literal. The result is registered with
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobChunkPctversionFreepools Copy( OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword = default(OraChunkPctversionFreepoolsKeyword),  SqlLiteral integer = default(SqlLiteral), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var result =OraEmit.Instance.CreateLobChunkPctversionFreepools(chunkPctVersionFreepoolsKeyword == default(OraChunkPctversionFreepoolsKeyword) ? ChunkPctVersionFreepoolsKeyword : chunkPctVersionFreepoolsKeyword, integer == default(SqlLiteral) ? Integer : integer);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply is run on both children in slot order to build the replacement node.
            return OraEmit.Instance.CreateLobChunkPctversionFreepools(ctx.Apply<OraChunkPctversionFreepoolsKeyword>(ChunkPctVersionFreepoolsKeyword), ctx.Apply<SqlLiteral>(Integer));
        }

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraLobChunkPctversionFreepools, Builder>
		{
			protected override OraLobChunkPctversionFreepools CreateErrorNode(ref LocationInfo location)
			{
				return new OraLobChunkPctversionFreepools(ref location);
			}

			protected override OraLobChunkPctversionFreepools CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLobChunkPctversionFreepools(text);
			}
			public override Builder CreateBuilder(OraLobChunkPctversionFreepools node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraLobChunkPctversionFreepools>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: keyword first, then
			/// literal.
			/// </summary>
			protected override void WriteChildren(OraLobChunkPctversionFreepools node, SerializerContext ctx)
			{
				ctx.Write(node.ChunkPctVersionFreepoolsKeyword);
				ctx.Write(node.Integer);
			}

			protected override OraLobChunkPctversionFreepools CreateObject(SerializerContext ctx)
			{
				return new OraLobChunkPctversionFreepools((OraChunkPctversionFreepoolsKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraLobChunkPctversionFreepools>
        {
			OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword;
			SqlLiteral integer;

            /// <summary>
            /// When editing an existing node, both fields start from its children, so leaving one
            /// unset keeps it.
            /// </summary>
            public Builder (OraLobChunkPctversionFreepools origin = null)
			: base (origin)
			{
				if (origin != null)
				{
					chunkPctVersionFreepoolsKeyword = origin.ChunkPctVersionFreepoolsKeyword;
					integer = origin.Integer;
				}
			}

            public override int TypeId { get { return OraConstants.LobChunkPctversionFreepools; } }

			public OraChunkPctversionFreepoolsKeyword ChunkPctVersionFreepoolsKeyword
			{
				get { return chunkPctVersionFreepoolsKeyword; }
				set
				{
					// A default keyword is rejected only when building from scratch. With an
					// Origin it is accepted, and Copy then falls back to the origin's keyword.
					if(Origin == null && value == default(OraChunkPctversionFreepoolsKeyword))
					{
						throw new ArgumentNullException("value", "ChunkPctVersionFreepoolsKeyword value can't be null.");
					}
					chunkPctVersionFreepoolsKeyword = value;
					SetModified();
				}
			}

			public SqlLiteral Integer
			{
				get { return integer; }
				set
				{
					// Same rule as the keyword: a default literal throws only when there is no
					// Origin.
					if(Origin == null && value == default(SqlLiteral))
					{
						throw new ArgumentNullException("value", "Integer value can't be null.");
					}
					integer = value;
					SetModified();
				}
			}
			/// <summary>
			/// With an Origin, both fields go to Copy along with the copy tracker token. Otherwise
			/// OraEmit receives them directly, and an ArgumentNullException for a never-set child
			/// is turned into a missing-member exception.
			/// </summary>
			protected override OraLobChunkPctversionFreepools BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(chunkPctVersionFreepoolsKeyword, integer, CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance.LobChunkPctversionFreepools(chunkPctVersionFreepoolsKeyword, integer);
				}
				catch(ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}

			}
		}
	}
}
