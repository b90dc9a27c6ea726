/*
 * Defines the immutable syntax-tree node for an optional NOT followed by a CLUSTER keyword, usable
 * as a create-index option. Only Cluster is required; Not is an Option that may be empty. GetSlot
 * exposes both members by position, and the serializer writes them in that order. Copy and the
 * Builder express Not as a nullable bool: null keeps the current state, true adds the NOT keyword
 * and false removes it. New nodes are always produced through Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2Cluster : Db2Compound, ISqlCreateIndexOption
	{
		/// <summary>
		/// Empty when the clause has no NOT; otherwise holds the NOT keyword.
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Not;

		public readonly Miberia.AnsiSql.AST.SqlKeyword Cluster;

        public const string NodeName = "Cluster";

		static NodeFactory factory;

		private const long uniqueKey = 639276723740040337L;

		//-----------------------------------------------------
		// Constructors
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword cluster)
		{
			// Only Cluster is checked, because an empty Not is valid.
			var message = cluster == null ? "Cluster" : null;
			if (message != null) {
				throw new ArgumentNullException(message, "Db2Cluster must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation returns true or throws, so not is passed on unchanged and is never
		/// replaced by default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Cluster(Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword cluster) : this(MemberValidation(cluster) ? not : default, cluster, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2Cluster(Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword cluster, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cluster) ? not : default, cluster) { }

		/// <summary>
		/// The unused __filler only picks this unchecked overload, which the serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected Db2Cluster(Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword cluster, int __filler) : base(0)
		{
			this.Not = not;
			this.Cluster = cluster;
		}

		[ExcludeFromCodeCoverage]
		protected Db2Cluster(ref LocationInfo locationInfo, Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword cluster) : base(ref locationInfo, false)
		{
			this.Not = not;
			this.Cluster = cluster;
		}

		[ExcludeFromCodeCoverage]
		protected Db2Cluster(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2Cluster(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2Cluster(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

		[ExcludeFromCodeCoverage]
		protected Db2Cluster(PlainAtom node) : base(node) {}

		//-----------------------------------------------------
		// Mandatory AST members
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.Cluster; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) {
				// An empty Not still takes slot 0, so Cluster stays at index 1.
				case 0: return Not.Fill(ref slot);
				case 1: return slot.Fill(Cluster);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		//-----------------------------------------------------
		// Public factory object
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		public static Factory<Db2Cluster, Builder> Factory
		{
			// The factory is built on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

        [ExcludeFromCodeCoverage]
        public Db2Cluster Copy(bool? not = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For not = null the current Not is kept; for not = true a NOT keyword is made from
			// Keyword.Not; for not = false the Option is emptied. For example, Copy(false) on a
			// NOT CLUSTER node yields plain CLUSTER.
			var result = Db2Emit.Instance.CreateCluster(
				not.HasValue ? not.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : Option.Empty : Not,
				Cluster
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		//-----------------------------------------------------
		// Transformation methods
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, including the possibly empty Not,
			// before the node is rebuilt.
			return Db2Emit.Instance.CreateCluster(
				ctx.Apply(Not),
				ctx.Apply(Cluster)
			);
		}

		//-----------------------------------------------------
		// Factory class for node constructions
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2Cluster, Builder>
		{
			protected override Db2Cluster CreateErrorNode(ref LocationInfo location)
			{
				return new Db2Cluster(ref location);
			}

			protected override Db2Cluster CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2Cluster(text);
			}

			//-------------------------------------------------
			// Builder factory
			//-------------------------------------------------

			public override Builder CreateBuilder(Db2Cluster node)
			{
				return new Builder(node);
			}
		}

		//-----------------------------------------------------
		// Serialization class
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2Cluster>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The Option writes its own form (empty or filled) before Cluster; CreateObject reads
			/// Option first to match.
			/// </summary>
			protected override void WriteChildren(Db2Cluster node,SerializerContext ctx)
			{
				// Write the children for the Cluster node
				node.Not.Serialize(ctx);
				ctx.Write(node.Cluster);
			}

			protected override Db2Cluster CreateObject(SerializerContext ctx)
			{
				// The __filler constructor skips the null check on the Cluster value that is read
				// back.
				return new Db2Cluster(
					Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
					(Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
					0
				);
			}
		}

		//-----------------------------------------------------
		// Builder class
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2Cluster>
		{
			//-------------------------------------------------
			// Constructors
			//-------------------------------------------------

            public Builder(Db2Cluster origin = null) : base(origin)
            {
                if (origin != null) {
					// An origin without NOT leaves not at null rather than false, so an untouched
					// builder keeps the origin's Not.
					if(origin.Not.HasValue) {
						not = true;
					}
                }
            }

			//-------------------------------------------------
			// AST Builder members
			//-------------------------------------------------

            public override int TypeId
            {
                get { return Db2Constants.Cluster; }
            }

			/// <summary>
			/// Three states: null keeps the origin's value, true requests NOT, false requests no
			/// NOT.
			/// </summary>
			bool? not;

			public bool? Not
			{
				get { return not; }
				set {
					not = value;
					SetModified();
				}
			}

            /// <summary>
            /// With an origin the builder copies it using the nullable flag; otherwise it emits a
            /// new node. Any ArgumentNullException is reported as a missing member.
            /// </summary>
            protected override Db2Cluster BuildImpl()
            {
                if(Origin != null) {
                    return Origin.Copy(
						not: not, 
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                try
                {
                    return Db2Emit.Instance.Cluster(
						not: not, 
						comments: Comments
                    );
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
		}
	}
}
