/*
 * Represents a comma-separated list of SQL expressions used as a partition argument, and connects
 * it to the tree framework for validating, walking, copying, rewriting, serializing and building
 * nodes. The validating constructors reject a null item sequence before chaining to the
 * constructors that only assign. Tree walkers see the whole sequence as one slot, and the nested
 * serializer writes and reads it as one sequence. The Builder holds either the raw sequence or a
 * lazily created sequence builder, and prefers the builder's output when it makes the node.
 */
using static Zenletia.Common.AST.Compound;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
	public class Db2PartitionList : Db2PartitionArgument
	{
		public readonly Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Items;

		public const string NodeName = "PartitionList";

		/// <summary>
		/// Shared by every instance and filled on the first read of Factory.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// Returned as the nested Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723740445908L;

		/// <summary>
		/// Validation runs inside the initializer so it happens before chaining. MemberValidation
		/// either returns true or throws, so the conditional always passes items through and its
		/// null branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PartitionList(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> items)
			: this(MemberValidation(items) ? items : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> items)
		{
			// Yields the name of the null member, or null when items is set; that name becomes the
			// exception's ParamName.
			string memberName = (items == null) ? "Items" : null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "Db2PartitionList must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without any null check. The validating constructor and the serializer's
		/// CreateObject both come through here, and the int argument is ignored.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PartitionList(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> items, int __filler)
			: base(0)
		{
			Items = items;
		}

		/// <summary>
		/// Runs the same check as above, but keeps the source location by chaining to the
		/// location-aware constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PartitionList(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> items, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(items) ? items : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2PartitionList(ref LocationInfo locationInfo, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> items)
			: base(ref locationInfo, false)
		{
			Items = items;
		}

		/// <summary>
		/// The bool is passed to the base as the error flag, and Items is left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PartitionList(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory to make an error node from raw text; Items stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2PartitionList(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes true as the base error flag; NodeFactory uses this for error nodes at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2PartitionList(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2PartitionList(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.PartitionList;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the whole item sequence, which fills the slot itself; SlotCount must stay
			// 1 to match.
			if (index == 0)
			{
				return Items.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<Db2PartitionList, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2PartitionList Copy(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Items, so Copy cannot clear the list. The new node
			// is made through Db2Emit and then recorded by TrackCopy against the optional token
			// source.
			Db2PartitionList db2PartitionList = Db2Emit.Instance.CreatePartitionList(items ?? Items);
			TrackCopy(db2PartitionList, trackerTokenSource);
			return db2PartitionList;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs the replacer over the sequence and rebuilds the node from the result.
			return Db2Emit.Instance.CreatePartitionList(ctx.Apply<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(Items));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2PartitionList, Builder>
		{
			protected override Db2PartitionList CreateErrorNode(ref LocationInfo location)
			{
				return new Db2PartitionList(ref location);
			}

			protected override Db2PartitionList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2PartitionList(text);
			}

			public override Builder CreateBuilder(Db2PartitionList node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2PartitionList>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(Db2PartitionList node, SerializerContext ctx)
			{
				SequenceExt.Serialize<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(node.Items, ctx);
			}

			protected override Db2PartitionList CreateObject(SerializerContext ctx)
			{
				// Reads back the single sequence written by WriteChildren and uses the constructor
				// that does not validate.
				return new Db2PartitionList(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2PartitionList>
		{
			private Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> items;

			private SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> itemsBuilder;

			public Builder(Db2PartitionList origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Starts from the origin's items; no sequence builder exists until
					// ItemsBuilder is read.
					items = origin.Items;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.PartitionList;
				}
			}

			public SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> ItemsBuilder
			{
				get
				{
					// Created on first use from the current items; from then on BuildImpl uses its
					// output instead of the items field.
					return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items));
				}
			}

			public Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Items
			{
				get
				{
					return items;
				}
				set
				{
					items = value;
					SetModified();
					// Drops any existing sequence builder, so that BuildImpl and later
					// ItemsBuilder reads use the new value and not a builder over the old one.
					itemsBuilder = null;
				}
			}

			protected override Db2PartitionList BuildImpl()
			{
				if (base.Origin != null)
				{
					// If both the sequence builder and items are null, Copy falls back to the
					// origin's own Items.
					return base.Origin.Copy(itemsBuilder?.Build() ?? items, base.CopyTrackerToken);
				}
				try
				{
					// With no origin, Db2Emit makes the node, and any ArgumentNullException it
					// throws is turned into the builder's missing-member exception.
					return Db2Emit.Instance.PartitionList(itemsBuilder?.Build() ?? items);
				}
				catch (ArgumentNullException inner)
				{
					throw GetMissingMemberException(inner);
				}
			}
		}
	}
}
