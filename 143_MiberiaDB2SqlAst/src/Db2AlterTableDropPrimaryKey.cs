/*
 * Represents the DB2 ALTER TABLE clause that drops a primary key, made of two keyword children,
 * Primary and Key. Nodes come from Db2Emit, are rebuilt by Replace and Copy, and are restored by
 * the nested Serializer, whose write order and read order must agree. The nested Builder has no
 * editable members. It copies its origin when it has one and otherwise asks Db2Emit for a node
 * that carries only the collected comments. The static constructor touches Db2LanguageServices
 * before the first node of this type can be made.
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

	public class Db2AlterTableDropPrimaryKey : SqlDropTableElement, IDb2Ast

	{
		public readonly SqlKeyword Primary;
		public readonly SqlKeyword Key;


		public const string NodeName = "AlterTableDropPrimaryKey";
		static readonly Nil InitToken;
		/// <summary>
		/// Only the nested Serializer uses this, as its Key; each node type in this document
		/// carries its own value.
		/// </summary>
		private const long uniqueKey = 639276723740007484L;

		/// <summary>
		/// Forces Db2LanguageServices' static setup to run first; every constructor reads InitToken
		/// so it depends on this step.
		/// </summary>
		static Db2AlterTableDropPrimaryKey()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		#region Factory

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableDropPrimaryKey, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableDropPrimaryKey, Builder>
		{
			protected override Db2AlterTableDropPrimaryKey CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableDropPrimaryKey(ref location);
			}

			protected override Db2AlterTableDropPrimaryKey CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableDropPrimaryKey(text);
			}

			public override Builder CreateBuilder(Db2AlterTableDropPrimaryKey node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serializer

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2AlterTableDropPrimaryKey>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Primary is written before Key, and CreateObject casts the two reads to SqlKeyword in
			/// that same order.
			/// </summary>
			protected override void WriteChildren(Db2AlterTableDropPrimaryKey node, SerializerContext ctx)
			{
				ctx.Write(node.Primary);
				ctx.Write(node.Key);
			}

			protected override Db2AlterTableDropPrimaryKey CreateObject(SerializerContext ctx)
			{
				// The trailing int selects the constructor that stores both keywords without null
				// checks.
				return new Db2AlterTableDropPrimaryKey((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Copy takes no member overrides, so the copy holds the same two keywords; only the
		/// tracker token source can differ.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AlterTableDropPrimaryKey Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var t = Db2Emit.Instance.CreateAlterTableDropPrimaryKey(this.Primary, this.Key);
			TrackCopy(t, trackerTokenSource);
			return t;
		}

		#endregion

		#region Constructor

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropPrimaryKey(SqlKeyword primary, SqlKeyword key) : this(MemberValidation(primary, key) ? primary : null, key, 0){}

		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword primary, SqlKeyword key)
		{
			string pm = null;
			// Primary is checked first, so with both keywords null the exception names Primary.
			if (primary == null) pm = "Primary";
			else if (key == null) pm = "Key";

			if (pm != null)
				throw new ArgumentNullException(pm, "Db2AlterTableDropPrimaryKey must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPrimaryKey(SqlKeyword primary, SqlKeyword key, int __filler) : base(0)
		{
			var _ = InitToken;
			this.Primary = primary;
			this.Key = key;
		}

		#endregion

		#region Additional Constructors

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropPrimaryKey(SqlKeyword primary, SqlKeyword key, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(primary, key) ? primary : null, key) { }

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPrimaryKey(ref LocationInfo locationInfo, SqlKeyword primary, SqlKeyword key) : base(ref locationInfo, false)
		{
			var _ = InitToken;
			this.Primary = primary;
			this.Key = key;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPrimaryKey(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropPrimaryKey(Sequence<PlainAtom> text) : base(text)
		{
			var _ = InitToken;
		}

		/// <summary>
		/// Error node: the location is kept, true marks the node as an error, and both keywords
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropPrimaryKey(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var _ = InitToken;
		}
		#endregion

		#region Errors

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPrimaryKey(PlainAtom node) : base(node)
		{
			var _ = InitToken;
		}
		#endregion

		#region Node Overrides

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.AlterTableDropPrimaryKey; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.Primary);
			if (index == 1) return slot.Fill(this.Key);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both keywords pass through the replacer, and a new node is emitted rather than this
			// one being altered.
			return Db2Emit.Instance.CreateAlterTableDropPrimaryKey(ctx.Apply(this.Primary),ctx.Apply(this.Key));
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
		public class Builder : CompoundBuilder<Db2AlterTableDropPrimaryKey>
		{
			/// <summary>
			/// There is nothing to edit, so the builder stores only the origin.
			/// </summary>
			public Builder(Db2AlterTableDropPrimaryKey origin = null) : base(origin) {}

			public override int TypeId { get { return Db2Constants.AlterTableDropPrimaryKey; } }

			

			/// <summary>
			/// With an origin, this is a plain copy tracked by CopyTrackerToken. Otherwise Db2Emit
			/// builds the node from the comments alone, and an ArgumentNullException from that call
			/// becomes a missing-member exception.
			/// </summary>
			protected override Db2AlterTableDropPrimaryKey BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AlterTableDropPrimaryKey(Comments);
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
