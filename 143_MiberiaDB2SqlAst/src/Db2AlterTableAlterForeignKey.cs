/*
 * Models the FOREIGN KEY keyword pair of a DB2 ALTER TABLE ALTER clause as an immutable syntax
 * node with two SqlKeyword children, Foreign in slot 0 and Key in slot 1. Internal constructors
 * null-check both children through MemberValidation and then delegate to protected constructors
 * that only assign the fields. The location, text and atom constructors leave both children null.
 * Copy and Replace rebuild the node through Db2Emit, the nested Builder copies its origin or emits
 * a fresh node, and the exported Serializer writes and reads the children in slot order.
 */
#pragma warning disable
namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;
	using SnowFlake.Common.Script.Ast;
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	public class Db2AlterTableAlterForeignKey : Db2AlterTableAlterKeyword
	{

		/*** MEMBERS FIELDS ***/

		public readonly SqlKeyword Foreign;

		public readonly SqlKeyword Key;


		public const string NodeName = "AlterTableAlterForeignKey";

		static NodeFactory factory;


		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAlterForeignKey(SqlKeyword foreign, SqlKeyword key)
			: this(MemberValidation(foreign, key) ? foreign : null, key, 0)
		{
		}

		/// <summary>
		/// Returns true or throws an ArgumentNullException naming the missing member, so the
		/// conditional in the constructor initializers always passes foreign on, and the check runs
		/// before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword foreign, SqlKeyword key)
		{
			if (foreign == null) throw new ArgumentNullException("Foreign", "Db2AlterTableAlterForeignKey must not contain null members.");
			if (key == null) throw new ArgumentNullException("Key", "Db2AlterTableAlterForeignKey must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter is unused and only gives this unchecked overload a signature distinct
		/// from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterForeignKey(SqlKeyword foreign, SqlKeyword key, int __filler)
			: base(0)
		{
			Foreign = foreign;
			Key = key;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAlterForeignKey(SqlKeyword foreign, SqlKeyword key, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(foreign, key) ? foreign : null, key)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterForeignKey(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key)
			: base(ref locationInfo, false)
		{
			Foreign = foreign;
			Key = key;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterForeignKey(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAlterForeignKey(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAlterForeignKey(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterForeignKey(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.AlterTableAlterForeignKey; } }

		/// <summary>
		/// Index 0 yields Foreign and 1 yields Key; any other index throws, so SlotCount must stay
		/// equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Foreign);
				case 1: return slot.Fill(Key);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableAlterForeignKey, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Puts the same child instances into a new node built by Db2Emit, then TrackCopy links the
		/// copy to this node using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AlterTableAlterForeignKey Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var thisCopy = Db2Emit.Instance.CreateAlterTableAlterForeignKey(Foreign, Key);
			this.TrackCopy(thisCopy, trackerTokenSource);
			return thisCopy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAlterTableAlterForeignKey(ctx.Apply(Foreign), ctx.Apply(Key));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2AlterTableAlterForeignKey, Builder>
		{
			protected override Db2AlterTableAlterForeignKey CreateErrorNode(ref LocationInfo location) { return new Db2AlterTableAlterForeignKey(ref location); }

			protected override Db2AlterTableAlterForeignKey CreateErrorNode(Sequence<PlainAtom> text) { return new Db2AlterTableAlterForeignKey(text); }

			public override Builder CreateBuilder(Db2AlterTableAlterForeignKey node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2AlterTableAlterForeignKey>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2AlterTableAlterForeignKey node, SerializerContext ctx)
			{
				ctx.Write(node.Foreign);
				ctx.Write(node.Key);
			}

			protected override Db2AlterTableAlterForeignKey CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the first Read is Foreign and the
				// second is Key, matching WriteChildren; this overload skips MemberValidation.
				return new Db2AlterTableAlterForeignKey((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}


		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2AlterTableAlterForeignKey>
		{
			public Builder(Db2AlterTableAlterForeignKey origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return Db2Constants.AlterTableAlterForeignKey; } }

			protected override Db2AlterTableAlterForeignKey BuildImpl()
			{
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					// With no origin only Comments are passed, since this builder keeps no keyword
					// values; an ArgumentNullException from the emit call is turned into the
					// builder's missing-member exception.
					return Db2Emit.Instance.AlterTableAlterForeignKey(
						comments: Comments
					);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

		/// <summary>
		/// Fixed identifier returned by Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639276723739983392;
	}
}
#pragma warning restore
