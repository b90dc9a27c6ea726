/*
 * Defines an immutable syntax-tree node whose three keyword children are kept in a fixed order.
 * That order is shared by GetSlot, SlotCount, the serializer's WriteChildren and CreateObject, and
 * Replace, so all of them must change together. Internal constructors check the children for null
 * before storing them, while protected ones store whatever they get for deserialization and error
 * nodes. Copy and Replace rebuild the node through Db2Emit, and the nested Builder either copies
 * its origin or asks Db2Emit for a fresh node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2RequireMatchingIndexes : Db2Compound
	{
		public readonly Db2Keyword REQUIRE;
		public readonly Db2Keyword MATCHING;
		public readonly Db2Keyword INDEXES;

		public const string NodeName = "RequireMatchingIndexes";
		private static NodeFactory factory;

		/// <summary>
		/// MemberValidation runs inside the chaining argument so it fires before the base
		/// constructor, and it throws rather than return false, so the ternary always passes
		/// rEQUIRE through. The trailing 0 only picks the overload without location info.
		/// </summary>
		internal Db2RequireMatchingIndexes(Db2Keyword rEQUIRE, Db2Keyword mATCHING, Db2Keyword iNDEXES) : this((MemberValidation(rEQUIRE, mATCHING, iNDEXES) ? rEQUIRE : null), mATCHING, iNDEXES, 0)
		{
		}
		/// <summary>
		/// Names the first null member in declaration order: if MATCHING and INDEXES are both null,
		/// the exception names MATCHING. It returns a bool only so it can sit inside a
		/// constructor-chaining expression.
		/// </summary>
		private static bool MemberValidation(Db2Keyword rEQUIRE, Db2Keyword mATCHING, Db2Keyword iNDEXES)
		{
			string message = (rEQUIRE == null) ? "REQUIRE" : ((mATCHING == null) ? "MATCHING" : ((iNDEXES == null) ? "INDEXES" : null));
			if (message != null)
				throw new System.ArgumentNullException(message, "Db2RequireMatchingIndexes must not contain null members.");
			return true;
		}
		/// <summary>
		/// Performs no null check, so the serializer's CreateObject stores children exactly as they
		/// were read.
		/// </summary>
		protected Db2RequireMatchingIndexes(Db2Keyword rEQUIRE, Db2Keyword mATCHING, Db2Keyword iNDEXES, int __filler) : base(0)
		{
			REQUIRE = rEQUIRE;
			MATCHING = mATCHING;
			INDEXES = iNDEXES;
		}

		internal Db2RequireMatchingIndexes(Db2Keyword rEQUIRE, Db2Keyword mATCHING, Db2Keyword iNDEXES, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(rEQUIRE, mATCHING, iNDEXES) ? rEQUIRE : null), mATCHING, iNDEXES)
		{
		}
		/// <summary>
		/// Records the source location and passes false as the error flag, so this is the normal,
		/// non-error form.
		/// </summary>
		protected Db2RequireMatchingIndexes(ref LocationInfo locationInfo, Db2Keyword rEQUIRE, Db2Keyword mATCHING, Db2Keyword iNDEXES) : base(ref locationInfo, false)
		{
			REQUIRE = rEQUIRE;
			MATCHING = mATCHING;
			INDEXES = iNDEXES;
		}

		protected Db2RequireMatchingIndexes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; the keyword fields stay null, which is why code reading
		/// them must allow for error nodes.
		/// </summary>
		protected internal Db2RequireMatchingIndexes(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node with only a location: the base gets true as the error flag and no children
		/// are set.
		/// </summary>
		protected internal Db2RequireMatchingIndexes(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected Db2RequireMatchingIndexes(PlainAtom node) : base(node)
		{
		}


		protected override int AstType
		{
			get
			{
				return Db2Constants.RequireMatchingIndexes;
			}
		}

		/// <summary>
		/// Index 0 to 2 maps to children in declaration order; any other index, including a
		/// negative one, throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(REQUIRE);
				case 1:
					return slot.Fill(MATCHING);
				case 2:
					return slot.Fill(INDEXES);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		public static Factory<Db2RequireMatchingIndexes, Db2RequireMatchingIndexes.Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field for later calls.
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// Builds the new node from the current children through Db2Emit, then registers it with
		/// the tracker source, which defaults to null.
		/// </summary>
		public Db2RequireMatchingIndexes Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateRequireMatchingIndexes(
				rEQUIRE: REQUIRE, 
				mATCHING: MATCHING, 
				iNDEXES: INDEXES);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child goes through ctx.Apply before the node is rebuilt, so a replacement anywhere
		/// below produces a new parent.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateRequireMatchingIndexes(
				ctx.Apply(REQUIRE), 
				ctx.Apply(MATCHING), 
				ctx.Apply(INDEXES));
		}

		private class NodeFactory : Factory<Db2RequireMatchingIndexes, Db2RequireMatchingIndexes.Builder>
		{
			protected override Db2RequireMatchingIndexes CreateErrorNode(ref LocationInfo location)
			{
				return new Db2RequireMatchingIndexes(ref location);
			}
			protected override Db2RequireMatchingIndexes CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2RequireMatchingIndexes(text);
			}
			public override Builder CreateBuilder(Db2RequireMatchingIndexes node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2RequireMatchingIndexes>
		{
			private const System.Int64 uniqueKey = 639276723740465162;
			public override System.Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(Db2RequireMatchingIndexes node, SerializerContext ctx)
			{
				ctx.Write(node.REQUIRE);
				ctx.Write(node.MATCHING);
				ctx.Write(node.INDEXES);
			}
			protected override Db2RequireMatchingIndexes CreateObject(SerializerContext ctx)
			{
				// Reads children in the order WriteChildren wrote them and uses the unvalidated
				// constructor selected by the trailing 0.
				return new Db2RequireMatchingIndexes(
					(Db2Keyword)ctx.Read(), 
					(Db2Keyword)ctx.Read(), 
					(Db2Keyword)ctx.Read(), 
					0);
			}
		}

		public class Builder : CompoundBuilder<Db2RequireMatchingIndexes>
		{
			public Builder(Db2RequireMatchingIndexes origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.RequireMatchingIndexes;
				}
			}

			/// <summary>
			/// An origin node is simply copied, as this builder has no editable members. Otherwise
			/// Db2Emit is given only the comments, and an ArgumentNullException it throws becomes
			/// the builder's missing-member exception.
			/// </summary>
			protected override Db2RequireMatchingIndexes BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.RequireMatchingIndexes(
						comments: Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
