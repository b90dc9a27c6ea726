/*
 * Represents a DB2 AUTORESIZE clause as an immutable syntax node with two children: the AUTORESIZE
 * keyword token and a yes/no keyword. The internal constructors validate both children, then chain
 * to protected constructors that only store them. Error constructors build placeholder nodes from
 * a location or from raw text. Children are exposed by index through GetSlot and are written and
 * read in the same order by the serializer. Copy, Replace and the Builder rebuild the node through
 * Db2Emit, and only the yes/no keyword can be changed through Copy or the Builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// AUTORESIZE
	/// </summary>
	public class Db2Autoresize : Db2Compound
	{
		/// <summary>
		/// Slot 0 and the first child in serialized order; Copy and the Builder carry it over
		/// unchanged.
		/// </summary>
		public readonly Db2Keyword AUTORESIZE;
		public readonly Db2YesNoKeyword Keyword;

		#region Node construction

		/// <summary>
		/// Validates before chaining: MemberValidation either throws or returns true, so the
		/// conditional always forwards aUTORESIZE, and the trailing 0 selects the protected storing
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Autoresize(Db2Keyword aUTORESIZE, Db2YesNoKeyword keyword)
			: this(MemberValidation(aUTORESIZE, keyword) ? aUTORESIZE : null, keyword, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword aUTORESIZE, Db2YesNoKeyword keyword)
		{
			// The checks run in declaration order, so when both arguments are null the exception
			// names AUTORESIZE, not Keyword.
			string paramName =
				aUTORESIZE == null ? "AUTORESIZE" :
				keyword == null ? "Keyword" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "Db2Autoresize must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler parameter only tells this overload apart from the validating
		/// internal one; it stores members without any checks and is the constructor the serializer
		/// calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Autoresize(Db2Keyword aUTORESIZE, Db2YesNoKeyword keyword, int __filler)
			: base(0)
		{
			this.AUTORESIZE = aUTORESIZE;
			this.Keyword = keyword;
		}

		/// <summary>
		/// Applies the same validation as the location-free constructor, then records the source
		/// location with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Autoresize(Db2Keyword aUTORESIZE, Db2YesNoKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aUTORESIZE, keyword) ? aUTORESIZE : null, keyword)
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2Autoresize(ref LocationInfo locationInfo, Db2Keyword aUTORESIZE, Db2YesNoKeyword keyword)
			: base(ref locationInfo, false)
		{
			this.AUTORESIZE = aUTORESIZE;
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		protected Db2Autoresize(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Error node built from raw text; both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Autoresize(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error placeholder at a location: isError is passed as true and no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Autoresize(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2Autoresize(PlainAtom node)
			: base(node)
		{ }

		#endregion Node construction

		#region IAst interface implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.Autoresize; } }

		/// <summary>
		/// Index 0 is AUTORESIZE and index 1 is Keyword; any other index throws, so this must stay
		/// in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.AUTORESIZE);
				case 1: return slot.Fill(this.Keyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		#endregion IAst interface implementation

		#region Factory

		public const string NodeName = "Autoresize";
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723740757762L;
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2Autoresize, Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion Factory

		#region Serialization

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2Autoresize, Builder>
		{

			protected override Db2Autoresize CreateErrorNode(ref LocationInfo location)
			{ return new Db2Autoresize(ref location); }
			protected override Db2Autoresize CreateErrorNode(Sequence<PlainAtom> text)
			{ return new Db2Autoresize(text); }
			public override Builder CreateBuilder(Db2Autoresize node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2Autoresize>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(Db2Autoresize node, SerializerContext ctx)
			{
				ctx.Write(node.AUTORESIZE);
				ctx.Write(node.Keyword);
			}
			/// <summary>
			/// Reads both children back in write order and uses the non-validating constructor.
			/// </summary>
			protected override Db2Autoresize CreateObject(SerializerContext ctx)
			{ return new Db2Autoresize((Db2Keyword)ctx.Read(), (Db2YesNoKeyword)ctx.Read(), 0); }
		}

		#endregion

		#region Copy and replace methods

		/// <summary>
		/// Only Keyword can be swapped; a null argument keeps the current value, so Copy() with no
		/// arguments rebuilds the node with the same children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2Autoresize Copy
		(
			Db2YesNoKeyword keyword = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var result = Db2Emit.Instance.CreateAutoresize
				(
					AUTORESIZE,
					keyword ?? this.Keyword
				);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, runs both children, AUTORESIZE included, through the replacer context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAutoresize
				(
					ctx.Apply<Db2Keyword>(this.AUTORESIZE),
					ctx.Apply<Db2YesNoKeyword>(this.Keyword)
				);
		}

		#endregion Copy and replace methods

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2Autoresize>
		{
			private Db2YesNoKeyword keyword;

			/// <summary>
			/// With an origin, the builder starts from its Keyword, so an untouched builder
			/// rebuilds the same yes/no value.
			/// </summary>
			public Builder(Db2Autoresize origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.keyword = origin.Keyword;
				}
			}
			public override int TypeId { get { return Db2Constants.Autoresize; } }
			public Db2YesNoKeyword Keyword
			{
				get { return this.keyword; }
				set
				{
					// Null is rejected only for a builder without an origin; with an origin, a
					// null keyword makes Copy fall back to the origin's Keyword.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}
					this.keyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// A builder made from an existing node goes through Copy so the copy is tracked;
			/// otherwise a new node is emitted from the keyword and Comments alone.
			/// </summary>
			protected override Db2Autoresize BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(keyword, CopyTrackerToken);
				}
				// An ArgumentNullException raised while emitting is rethrown as the exception
				// built by GetMissingMemberException.
				try
				{
					return Db2Emit.Instance.Autoresize(keyword, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion Builder
	}
}
