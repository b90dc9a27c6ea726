/*
 * Represents the DB2 ALTER TABLE clause that drops a query, with an optional MATERIALIZED keyword
 * and a required Query keyword. The optional child is held as an Option and is serialized, slotted
 * and replaced through the Option's own methods, while Query is handled as an ordinary child. The
 * nested Builder exposes Materialized as a nullable bool. When an origin is copied, null keeps the
 * origin's choice, true adds the keyword and false removes it. The static constructor touches
 * Db2LanguageServices before the first node of this type can be made.
 */
namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using System;
	using System.Collections.Immutable;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;

	public class Db2AlterTableDropQuery : SqlDropTableElement, IDb2Ast

	{
		public readonly Option<SqlKeyword> Materialized;
		public readonly SqlKeyword Query;


		public const string NodeName = "AlterTableDropQuery";
		static readonly Nil InitToken;
		/// <summary>
		/// Only the nested Serializer uses this, as its Key; each node type in this document
		/// carries its own value.
		/// </summary>
		private const long uniqueKey = 639276723740008716L;

		/// <summary>
		/// Forces Db2LanguageServices' static setup to run first; every constructor reads InitToken
		/// so it depends on this step.
		/// </summary>
		static Db2AlterTableDropQuery()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		#region Factory

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableDropQuery, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableDropQuery, Builder>
		{
			protected override Db2AlterTableDropQuery CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableDropQuery(ref location);
			}

			protected override Db2AlterTableDropQuery CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableDropQuery(text);
			}

			public override Builder CreateBuilder(Db2AlterTableDropQuery node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serializer

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2AlterTableDropQuery>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2AlterTableDropQuery node, SerializerContext ctx)
			{
				// The Option serializes itself first, then Query is written. CreateObject reads
				// them back through Option<SqlKeyword>.Read and then ctx.Read, in the same order.
				node.Materialized.Serialize(ctx);
				ctx.Write(node.Query);
			}

			protected override Db2AlterTableDropQuery CreateObject(SerializerContext ctx)
			{
				return new Db2AlterTableDropQuery(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2AlterTableDropQuery Copy(bool? materialized = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The nullable flag maps as follows: Copy(true) stores an Option holding the
			// Materialized keyword, Copy(false) stores Option.Empty, and Copy() keeps
			// this.Materialized. Query always comes from this node.
			var t = Db2Emit.Instance.CreateAlterTableDropQuery((materialized !=null) ? ((bool)materialized == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Materialized : Option.Empty) : this.Materialized, this.Query);
			TrackCopy(t, trackerTokenSource);
			return t;
		}

		#endregion

		#region Constructor

		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword query)
		{
			string pm = null;
			if (query == null) pm = "Query";

			if (pm != null)
				throw new ArgumentNullException(pm, "Db2AlterTableDropQuery must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropQuery(Option<SqlKeyword> materialized, SqlKeyword query) : this(materialized, query, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropQuery(Option<SqlKeyword> materialized, SqlKeyword query, ref LocationInfo locationInfo) : this(ref locationInfo, materialized, query) { }

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropQuery(Option<SqlKeyword> materialized, SqlKeyword query, int __filler) : base(0)
		{
			var _ = InitToken;
			this.Materialized = materialized;
			this.Query = query;
		}

		#endregion

		#region Additional Constructors

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropQuery(ref LocationInfo locationInfo, Option<SqlKeyword> materialized, SqlKeyword query) : base(ref locationInfo, false)
		{
			var _ = InitToken;
			this.Materialized = materialized;
			this.Query = query;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropQuery(Sequence<PlainAtom> text) : base(text)
		{
			var _ = InitToken;
		}

		/// <summary>
		/// Error node: the location is kept, true marks the node as an error, and both children
		/// keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var _ = InitToken;
		}
		#endregion

		#region Errors

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropQuery(PlainAtom node) : base(node)
		{
			var _ = InitToken;
		}
		#endregion

		#region Node Overrides

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.AlterTableDropQuery; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is filled by the Option itself, which decides what an empty Option puts
			// there. Slot 1 holds Query, and any other index throws.
			if (index == 0) return this.Materialized.Fill(ref slot);
			if (index == 1) return slot.Fill(this.Query);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both the Option and Query pass through the replacer before a new node is emitted.
			return Db2Emit.Instance.CreateAlterTableDropQuery(ctx.Apply(this.Materialized),ctx.Apply(this.Query));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
		#endregion
		#region Builder


		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableDropQuery>
		{
			/// <summary>
			/// Null means no change is requested, so Copy keeps the origin's value.
			/// </summary>
			private bool? materialized;
			public Builder(Db2AlterTableDropQuery origin = null) : base(origin)
			{
				if(origin != null)
				{
					// The field is set, always to true, only when the origin has the keyword. An
					// origin without it leaves the field null, and Copy then keeps its empty
					// Option.
					if(origin.Materialized.HasValue)
					{
						this.materialized = origin.Materialized.HasValue;
					}
				}
			}

			public override int TypeId { get { return Db2Constants.AlterTableDropQuery; } }

			
			public bool? Materialized
			{
				get
				{
					return materialized;
				}
				set
				{
					materialized = value;
					// Marks the builder as changed after the new value is stored.
					SetModified();
				}
			}
			/// <summary>
			/// With an origin, the origin is copied using the nullable flag. Without one, Db2Emit
			/// builds the node from the flag and the comments, and an ArgumentNullException from
			/// that call becomes a missing-member exception.
			/// </summary>
			protected override Db2AlterTableDropQuery BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(materialized, CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AlterTableDropQuery(materialized, Comments);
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
