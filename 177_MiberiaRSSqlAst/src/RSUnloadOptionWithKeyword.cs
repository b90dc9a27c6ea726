/*
 * Represents an unload option that consists of a single option keyword, as an immutable
 * syntax-tree node that also serves as the base for options carrying more members. Nodes are
 * created by an internal constructor that rejects a null keyword, by a Builder that copies an
 * origin or emits a new node, or by the nested Serializer that writes and reads the keyword. Copy
 * forwards to the virtual CopyUnloadOptionWithKeyword, so a derived node copied through this type
 * keeps its own type and members.
 */
namespace Miberia.RS.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Text;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    
    #pragma warning disable 1591


	/// <summary>
    /// UnloadOptionWithKeyword 
    ///  { Keyword: UnloadOptionKeyword  } 
    /// </summary><remarks>
    /// As defined in <see href="https://docs.aws.amazon.com/redshift/latest/dg/r_UNLOAD.html#unload-syntax">UNLOAD</see>
    /// </remarks>
    public class RSUnloadOptionWithKeyword 
        : RSCompound 
        , IRSUnloadOption 
    {
        /// <summary>
        /// The keyword is required and is the only slot here; derived nodes add their members after
        /// it.
        /// </summary>
        public readonly RSUnloadOptionKeyword Keyword;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSUnloadOptionWithKeyword Copy(RSUnloadOptionKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Delegates to the virtual method, so an overriding subclass decides what kind of node
			// the copy is.
			return this.CopyUnloadOptionWithKeyword(keyword, trackerTokenSource);
		}

		/// <summary>
		/// A null keyword keeps the current one; the new node comes from RSEmit, and the copy is
		/// recorded with the tracker token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected virtual RSUnloadOptionWithKeyword CopyUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
		{
			var result =  RSEmit.Instance.CreateUnloadOptionWithKeyword(keyword ?? this.Keyword);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// MemberValidation throws on a null keyword or returns true, so the conditional always
		/// passes the original keyword on to the filler constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword)
			: this(MemberValidation(keyword) ? keyword : null, 0)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(RSUnloadOptionKeyword keyword)
		{
			string paramName =
				keyword == null 	? "Keyword" :
				null;
			if (paramName != null) throw new ArgumentNullException(paramName, "RSUnloadOptionWithKeyword must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter separates this unvalidated overload; the serializer and the derived
		/// filler constructor call it with 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword, int __filler)
			: base(0)
		{
			this.Keyword = keyword;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{ }

		/// <summary>
		/// Stores the keyword without validation, and the base receives false, so the node is not
		/// an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionWithKeyword(ref LocationInfo locationInfo, RSUnloadOptionKeyword keyword)
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword;
		}

		/// <summary>
		/// Passes isError through, so derived constructors can reach the base with either flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionWithKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSUnloadOptionWithKeyword(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node at the location with no keyword set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSUnloadOptionWithKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSUnloadOptionWithKeyword(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.UnloadOptionWithKeyword;

		/// <summary>
		/// Only index 0 exists and any other index throws, which matches SlotCount 1.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.Keyword);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSUnloadOptionWithKeyword, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Create a new RSUnloadOptionWithKeyword node with certain replacement parts.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The keyword passes through the replacer context, and a new node is emitted from the
			// result.
			return RSEmit.Instance.CreateUnloadOptionWithKeyword(ctx.Apply<RSUnloadOptionKeyword>(this.Keyword));
		}
		//---------------------------------------------------------------------------

		public const string NodeName = "UnloadOptionWithKeyword";

		//---------------------------------------------------------------------------


		private static NodeFactory factory = null;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSUnloadOptionWithKeyword, Builder>
		{
			protected override RSUnloadOptionWithKeyword CreateErrorNode(ref LocationInfo location) { return new RSUnloadOptionWithKeyword(ref location); }
			protected override RSUnloadOptionWithKeyword CreateErrorNode(Sequence<PlainAtom> text) { return new RSUnloadOptionWithKeyword(text); }
			public override RSUnloadOptionWithKeyword.Builder CreateBuilder(RSUnloadOptionWithKeyword node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export (typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSUnloadOptionWithKeyword>
		{
			/// <summary>
			/// This key identifies the node type in serialized data and must stay unchanged for
			/// stored data to be read back.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(RSUnloadOptionWithKeyword node, SerializerContext ctx)
			{
				ctx.Write<RSUnloadOptionKeyword>(node.Keyword);
			}

			/// <summary>
			/// Reads the keyword through the filler constructor, so a null read value is not
			/// rejected here.
			/// </summary>
			protected override RSUnloadOptionWithKeyword CreateObject(SerializerContext ctx)
			{
				return 	new RSUnloadOptionWithKeyword((RSUnloadOptionKeyword)ctx.Read(), 
				0);
			}
		}

		private const long uniqueKey = 639276723833036798L;


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSUnloadOptionWithKeyword>
		{
			private RSUnloadOptionKeyword keyword;

			public Builder(RSUnloadOptionWithKeyword origin = null) : base(origin)
			{
				if (origin != null) 
				{
					this.keyword = origin.Keyword;
				}
			}

			public override int TypeId => RSConstants.UnloadOptionWithKeyword;

			public RSUnloadOptionKeyword Keyword
			{
				get { return this.keyword; }
				set 
				{ 
					// Null is refused only when there is no origin; with an origin, null means
					// keep the origin's keyword.
					if (this.Origin == null && value == null)  throw new ArgumentNullException("value", "Keyword value can't be null.");
					this.keyword = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is copied through the virtual copy path and tracked.
			/// Without one, a new node is emitted, and an ArgumentNullException for the missing
			/// keyword is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override RSUnloadOptionWithKeyword BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.keyword, trackerTokenSource: this.CopyTrackerToken);
				try
				{
					return RSEmit.Instance.UnloadOptionWithKeyword(this.keyword);
				}
				catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
			}
		}
	}

}
