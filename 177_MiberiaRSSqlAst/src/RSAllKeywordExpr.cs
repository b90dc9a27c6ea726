namespace Miberia.RS.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Linq;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	
	using Miberia.AnsiSql.AST;

	/// <summary>
	/// Expression for the bare ALL keyword. Its only child is that keyword.
	/// </summary>
	public class RSAllKeywordExpr : SqlExpr
	{
		public const string NodeName = "AllKeywordExpr";
		
		private static readonly Nil InitToken;
		
		public readonly SqlKeyword All;
		
		protected override Precedence Precedence { get { return Precedence.Primary; } }
		
		static RSAllKeywordExpr()
		{
			InitToken = RSLanguageServices.InitToken;
		}
		
		#region Constructors
		/// <summary>
		/// Emits a proper node instance
		/// </summary>
		internal RSAllKeywordExpr(SqlKeyword all) :
			this(MemberValidation(all) ? all : null, 0)
		{
		}
		
		/// <summary>
		/// Ensures that no member is null.
		/// </summary>
		private static bool MemberValidation(SqlKeyword all)
		{
			// All is the only member, so it is the only name that can be reported.
			var missing = all == null ? "All" : null;
			if (missing != null)
				throw new ArgumentNullException(missing, "RSAllKeywordExpr must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Produces a node instance without performing any member validation.
		/// </summary>
		protected RSAllKeywordExpr(SqlKeyword all, int __filler) 
			: base(0)
		{ _ = InitToken;
			
			// This constructor skips validation, and the serializer relies on that. All may
			// therefore be null here.
			this.All = all;
		}
		#endregion
		
		#region Constructors with location information
		/// <summary>
		/// Synthesized constructor with location
		/// </summary>
		internal RSAllKeywordExpr(SqlKeyword all, 
			ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all) ? all : null)
		{
		}
		/// <summary>
		/// Constructor for valid terms with location
		/// </summary>
		protected RSAllKeywordExpr(ref LocationInfo locationInfo, SqlKeyword all) : base(ref locationInfo, false)
		{ _ = InitToken;
			
			this.All = all;
		}
		
		/// <summary>
		/// Error constructor used by sub-classes
		/// </summary>
		protected RSAllKeywordExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{ _ = InitToken;
		}
		
		#region LazyErrors
		/// <summary>
		/// Constructs a fake node created lazily with the given text.
		/// </summary>
		protected internal RSAllKeywordExpr(Sequence<PlainAtom> text) : base(text)
		{ _ = InitToken;
		}
		
		/// <summary>
		/// Constructs a fake node using the given location to derive its text.
		/// </summary>
		protected internal RSAllKeywordExpr(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true)
		{ _ = InitToken;
		}
		
		/// <summary>
		/// Constructs a fake node to wrap a single terminal.
		/// </summary>
		protected RSAllKeywordExpr(PlainAtom node) : base(node)
		{ _ = InitToken;
		}
		#endregion
		#endregion
		
		#region Boilerplate
		/// <summary>
		/// Type id corresponding to RSAllKeywordExpr
		/// </summary>
		protected override int AstType { get { return RSConstants.AllKeywordExpr; } }
		
		/// <summary>
		/// Language services for this node
		/// </summary>
		public override LanguageServices Services { get { return RSLanguageServices.Instance; } }
		#endregion
		
		#region Slots
		/// <summary>
		/// Obtains the children on the given index
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			// There is a single slot, so SlotCount must stay 1.
			switch(index)
			{
				case 0:
					return slot.Fill(this.All);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Obtains the children count
		/// </summary>
		protected override int SlotCount { get { return 1; } }
		#endregion
		
		#region Factory
		private static NodeFactory factory;
		
		/// <summary>
		/// Gets the node factory for RSAllKeywordExpr
		/// </summary>
		public static Factory<RSAllKeywordExpr, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		private class NodeFactory : Factory<RSAllKeywordExpr, Builder>
		{
			#region Methods
			protected override RSAllKeywordExpr CreateErrorNode(ref LocationInfo location)
			{
				return new RSAllKeywordExpr(ref location);
			}
			
			protected override RSAllKeywordExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSAllKeywordExpr(text);
			}

			public override Builder CreateBuilder(RSAllKeywordExpr node)
			{
				return new Builder(node);
			}
			#endregion
		}
		#endregion
		
		#region Copier
		/// <summary>
		/// Creates a copy of this node with the given properties.
		/// Note that children are reused when omitted.
		/// </summary>
		public RSAllKeywordExpr Copy(
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// There are no properties to change, so the copy always carries the same All keyword.
			// Only the copy tracking differs from the original.
			var copy = RSEmit.Instance.CreateAllKeywordExpr(this.All);
			TrackCopy(this, copy, trackerTokenSource);
			return copy;
		}
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context may substitute the keyword. The result goes through the emitter
			// rather than reusing this instance.
			return RSEmit.Instance.CreateAllKeywordExpr(ctx.Apply(this.All));
		}
		#endregion
		
		#region Serializer
		/// <summary>
		/// Serializer for RSAllKeywordExpr
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSAllKeywordExpr>
		{
			#region Key
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			#endregion
			
			protected override void WriteChildren(RSAllKeywordExpr node, SerializerContext ctx)
			{
				// One child is written, and CreateObject reads exactly one back.
				ctx.Write(node.All);
			}
			
			protected override RSAllKeywordExpr CreateObject(SerializerContext ctx)
			{
				// Uses the constructor that skips validation, so a null keyword read from the
				// stream does not throw.
				return new RSAllKeywordExpr(
					(SqlKeyword)ctx.Read(),
					0);
			}
		}
		
		/// <summary>
		/// Identifies this serializer among the exported delegates. Data written under a different
		/// key will not match it.
		/// </summary>
		private const long uniqueKey = 639276723832957052;
		#endregion
		
		#region Builder
		/// <summary>
		/// Builder node for mutation friendly AllKeywordExpr
		/// </summary>
		public class Builder : CompoundBuilder<RSAllKeywordExpr>
		{
			/// <summary>
			/// The builder holds no members, because the only child is fixed.
			/// </summary>
			public Builder(RSAllKeywordExpr origin = null) : base(origin)
			{
			}
			
			public override int TypeId
			{
				get
				{
					return RSConstants.AllKeywordExpr;
				}
			}
			
			protected override RSAllKeywordExpr BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, building always yields a copy with the origin's keyword.
					return this.Origin.Copy(trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					// Without an origin, the emitter supplies the ALL keyword itself, and only
					// comments come from the builder.
					return RSEmit.Instance.AllKeywordExpr(
						comments: this.Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
		#endregion

	}
}
