/*
 * Defines an immutable syntax-tree node with three children: a PgKeyword, a SqlKeyword, and a
 * choice between a SqlNameList and a SqlKeyword. Tree walkers read the children through numbered
 * slots. New nodes are made through PgEmit, either by Copy, by Replace or by the nested Builder.
 * The Serializer writes the children in order and reads them back in the same order. NodeFactory
 * supplies error nodes and builders.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgOwnedByName : PgCompound, ISqlCommonSequenceGeneratorOption
    {
		public readonly PgKeyword Owned;
		public readonly SqlKeyword By;
		public readonly Choice<SqlNameList, SqlKeyword> NameOrNone;
		public const string NodeName = "OwnedByName";
		
		/// <summary>
		/// Created on first use of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723732102638; 
		
		/// <summary>
		/// The validation call sits inside the chained constructor's arguments, so a null member
		/// throws before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgOwnedByName(PgKeyword owned, SqlKeyword by, Choice<SqlNameList, SqlKeyword> nameOrNone)
		  : this((MemberValidation(owned, by, nameOrNone) ? owned : null), by, nameOrNone, 0)
		{}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgKeyword owned, SqlKeyword by, Choice<SqlNameList, SqlKeyword> nameOrNone)
		{
			// Each exception names the member that is missing, not the parameter.
			if (owned == null) throw new System.ArgumentNullException("Owned", "PgOwnedByName must not contain null members.");
			if (by == null) throw new System.ArgumentNullException("By", "PgOwnedByName must not contain null members.");
			if (nameOrNone.Value == null) throw new System.ArgumentNullException("NameOrNone", "PgOwnedByName must not contain null members.");
			return true;
		}
			
		/// <summary>
		/// Skips validation. CreateObject uses this constructor, so deserialized children are
		/// stored as they were read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgOwnedByName(PgKeyword owned, SqlKeyword by, Choice<SqlNameList, SqlKeyword> nameOrNone, int __filler)
		  : base (0)
		{
			Owned = owned;
			By = by;
			NameOrNone = nameOrNone;
		}

		[ExcludeFromCodeCoverage]
		internal PgOwnedByName(PgKeyword owned, SqlKeyword by, Choice<SqlNameList, SqlKeyword> nameOrNone, ref LocationInfo locationInfo)
		  : this(ref locationInfo, (MemberValidation(owned, by, nameOrNone) ? owned : null), by, nameOrNone)
		{}

		[ExcludeFromCodeCoverage]
		protected PgOwnedByName(ref LocationInfo locationInfo, PgKeyword owned, SqlKeyword by, Choice<SqlNameList, SqlKeyword> nameOrNone)
		  : base (ref locationInfo, false)
		{
			Owned = owned;
			By = by;
			NameOrNone = nameOrNone;
		}
		
		/// <summary>
		/// Error-node constructors leave all three children unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgOwnedByName(ref LocationInfo locationInfo, bool isError)
		  : base (ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal PgOwnedByName(Sequence<PlainAtom> text)
		  : base (text)
		{}
		
		/// <summary>
		/// Passes isError as true, so this constructor always builds an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgOwnedByName(ref LocationInfo locationInfo)
		  : base (ref locationInfo, true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected PgOwnedByName(PlainAtom node)
		  : base (node)
		{}
		
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PgConstants.OwnedByName;
			}
		}

		/// <summary>
		/// Slot order must match SlotCount: 0 is Owned, 1 is By, 2 is NameOrNone. Any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Owned);
				case 1:
					return slot.Fill(By);
				case 2:
					// The choice fills the slot itself because the kind of child it holds varies.
					return NameOrNone.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<PgOwnedByName, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Only NameOrNone can be replaced. The two keywords are always carried over from this
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgOwnedByName Copy
		(
			Choice<SqlNameList, SqlKeyword> nameOrNone = default (Choice<SqlNameList, SqlKeyword>),
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A choice whose Kind is 0 keeps the current NameOrNone, so a call with no arguments
			// copies the node unchanged.
			var res = PgEmit.Instance.CreateOwnedByName(Owned, By, (nameOrNone.Kind == 0 ? NameOrNone : nameOrNone));
			// The copy is registered with the tracker source before it is returned.
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the context first, then the node is rebuilt through the
			// emitter with the results.
			return PgEmit.Instance.CreateOwnedByName
			(
				ctx.Apply<PgKeyword>(Owned),
				ctx.Apply<SqlKeyword>(By),
				ctx.Apply<SqlNameList, SqlKeyword>(NameOrNone)
			);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgOwnedByName, Builder>
		{
			protected override PgOwnedByName CreateErrorNode(ref LocationInfo location)
			{
				return new PgOwnedByName(ref location);
			}
			protected override PgOwnedByName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgOwnedByName(text);
			}
			public override Builder CreateBuilder(PgOwnedByName node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PgOwnedByName>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PgOwnedByName node, SerializerContext ctx)
			{
				// The write order here is the read order in CreateObject. Changing one without the
				// other breaks deserialization.
				ctx.Write<PgKeyword>(node.Owned);
				ctx.Write<SqlKeyword>(node.By);
				node.NameOrNone.Serialize(ctx);
			}
			protected override PgOwnedByName CreateObject(SerializerContext ctx)
			{
				return new PgOwnedByName
				  ((PgKeyword)ctx.Read(),
				   (SqlKeyword)ctx.Read(),
				   Choice<SqlNameList, SqlKeyword>.Read(ctx), 0);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PgOwnedByName>
		{
            Choice<SqlNameList, SqlKeyword> nameOrNone = default(Choice<SqlNameList, SqlKeyword>);
			ChoiceBuilder<SqlNameList, SqlKeyword> nameOrNoneBuilder = null;
			
			/// <summary>
			/// With an origin, the builder starts from that node's NameOrNone and later builds a
			/// copy of it.
			/// </summary>
			public Builder(PgOwnedByName origin = null)
			  : base (origin)
			{
				if (origin != null)
				{
					nameOrNone = origin.NameOrNone;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return PgConstants.OwnedByName;
				}
			}
			public ChoiceBuilder<SqlNameList, SqlKeyword> NameOrNoneBuilder
			{
				get
				{
					// Created on demand from the current choice. After that it takes precedence
					// over the field when building.
					return nameOrNoneBuilder ?? (nameOrNoneBuilder = CreateChoiceBuilder<SqlNameList, SqlKeyword>(nameOrNone));
				}
			}
			public Choice<SqlNameList, SqlKeyword> NameOrNone
			{
				get
				{
					return nameOrNone;
				}
				set
				{
					// A null value is rejected only when there is no origin.
					if (Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "NameOrNone value can't be null.");
					nameOrNone = value;
					SetModified();
					// Drops any earlier choice builder, so BuildImpl uses the value just set and
					// not a stale one.
					nameOrNoneBuilder = null;
				}
			}
			protected override PgOwnedByName BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					// A built choice is written back into the field, so later reads of NameOrNone
					// see it.
					var nameOrNone = nameOrNoneBuilder != null ? (this.nameOrNone = nameOrNoneBuilder.Build()) : this.nameOrNone;
					return origin.Copy(nameOrNone, CopyTrackerToken);
				}
				try
				{
					var emitter = PgEmit.Instance;
					var nameOrNone = nameOrNoneBuilder != null ? (this.nameOrNone = nameOrNoneBuilder.Build()) : this.nameOrNone;
					// Without an origin, the emitter supplies the keywords and the builder
					// supplies only the choice and the comments.
					return emitter.OwnedByName(nameOrNone, Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// A null member reported by the emitter is turned into this builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
    }
}
