/*
 * Represents a DB2 ALTER TABLE action node whose only children are four keywords, ADD, RESTRICT,
 * ON and DROP. It carries the same framework pieces as other nodes: validating and error
 * constructors, positional slots, emitter-based copy and replace, a lazy factory, a serializer and
 * a builder. The validating constructors reject any null keyword before fields are set. Because
 * every child is a keyword, the builder keeps no members and a copy never changes a child.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2AlterTableAddRestrict : SqlAlterTableAction, IDb2Ast
	{
		public readonly SqlKeyword Add;
		public readonly SqlKeyword Restrict;
		public readonly SqlKeyword On;
		public readonly SqlKeyword Drop;
		public const string NodeName = "AlterTableAddRestrict";
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739971466L;

	/// <summary>
	/// MemberValidation throws or returns true, so add passes through unchanged and the check runs
	/// before any field is assigned.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableAddRestrict(SqlKeyword add, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop) : this(MemberValidation(add, restrict, on, drop) ? add : null, restrict, on, drop, 0)
		{
		}

	/// <summary>
	/// Checks add, restrict, on and drop in that order and throws for the first null: only on null
	/// gives "On", while restrict and drop both null reports "Restrict".
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword add, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
		{
			var argumentName = add == null ? nameof(Add) :
		restrict == null ? nameof(Restrict) :
		on == null ? nameof(On) :
		drop == null ? nameof(Drop) :
		null;

			if (argumentName != null)
			{
				throw new ArgumentNullException(argumentName, "Db2AlterTableAddRestrict must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int only separates this overload from the validating one; the serializer calls it,
		/// so deserialized nodes skip MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddRestrict(SqlKeyword add, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop, int __filler) : base(0)
		{
			_ = InitToken;
			this.Add = add;
			this.Restrict = restrict;
			this.On = on;
			this.Drop = drop;
		}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableAddRestrict(SqlKeyword add, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(add, restrict, on, drop) ? add : null, restrict, on, drop)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddRestrict(ref LocationInfo locationInfo, SqlKeyword add, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Add = add;
			this.Restrict = restrict;
			this.On = on;
			this.Drop = drop;
		}

		/// <summary>
		/// These constructors set no keywords, leaving all four null; NodeFactory builds error
		/// nodes from a location or from raw text with them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddRestrict(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAddRestrict(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAddRestrict(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddRestrict(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.AlterTableAddRestrict;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 to 3 follow phrase order Add, Restrict, On, Drop, matching SlotCount of 4
			// and the serializer's order; any other index, such as 4 or -1, throws.
			switch (index)
			{
				case 0:
				return slot.Fill(Add);
				case 1:
				return slot.Fill(Restrict);
				case 2:
				return slot.Fill(On);
				case 3:
				return slot.Fill(Drop);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new static Factory<Db2AlterTableAddRestrict, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Takes no child overrides, so the copy always has the same four keywords; only copy
		/// tracking is added.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2AlterTableAddRestrict Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateAlterTableAddRestrict(Add, Restrict, On, Drop);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer to each keyword in slot order and emits a new node from the
		/// results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAlterTableAddRestrict(ctx.Apply(this.Add), ctx.Apply(this.Restrict), ctx.Apply(this.On), ctx.Apply(this.Drop));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		/// <summary>
		/// Forces Db2LanguageServices' static initialization before any node of this type is built.
		/// </summary>
		static Db2AlterTableAddRestrict()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableAddRestrict, Builder>
		{
			protected override Db2AlterTableAddRestrict CreateErrorNode(ref LocationInfo location)
			{ return new Db2AlterTableAddRestrict(ref location); }

			protected override Db2AlterTableAddRestrict CreateErrorNode(Sequence<PlainAtom> text)
			{ return new Db2AlterTableAddRestrict(text); }

			public override Builder CreateBuilder(Db2AlterTableAddRestrict node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Exported as an ISerializerDelegate; keywords are written in slot order and read back in
		/// the same order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AlterTableAddRestrict>
		{
		public override long Key { get {return uniqueKey;} }

			protected override void WriteChildren(Db2AlterTableAddRestrict node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Add);
ctx.Write(node.Restrict);
ctx.Write(node.On);
ctx.Write(node.Drop);
			}

			/// <summary>
			/// Casts the four reads back in write order and uses the unchecked constructor, so no
			/// null check runs here.
			/// </summary>
			protected override Db2AlterTableAddRestrict CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new Db2AlterTableAddRestrict((SqlKeyword) ctx.Read(),
(SqlKeyword) ctx.Read(),
(SqlKeyword) ctx.Read(),
(SqlKeyword) ctx.Read(), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2AlterTableAddRestrict>
		{
			public Builder(Db2AlterTableAddRestrict origin = null) : base(origin)
			{
			}

			public override int TypeId => Db2Constants.AlterTableAddRestrict;

			/// <summary>
			/// An Origin is copied unchanged with CopyTrackerToken; otherwise only Comments reach
			/// the emitter, so no keyword comes from the builder, and an ArgumentNullException is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override Db2AlterTableAddRestrict BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AlterTableAddRestrict(
 Comments);
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
