/*
 * Defines an immutable syntax-tree node for a quotes behavior. It has a required keep-or-omit
 * keyword and a Quotes keyword, followed by optional On, Scalar and String keywords. Validating
 * constructors reject a null Keyword or Quotes, but the filler overload used by the serializer
 * does not. GetSlot, Replace and the serializer all visit the five children in the same order. The
 * builder holds the node as a KeepOmitKeyword value and three nullable flags, and Copy turns these
 * back into keyword nodes through SqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	public class SqlJsonQuotesBehavior : SqlCompound
	{
		public const string NodeName = "JsonQuotesBehavior";

		public readonly SqlKeepOmitKeyword Keyword;
		public readonly SqlKeyword Quotes;
		public readonly Option<SqlKeyword> On;
		public readonly Option<SqlKeyword> Scalar;
		public readonly Option<SqlKeyword> String;

		[ExcludeFromCodeCoverage]
		internal SqlJsonQuotesBehavior(SqlKeepOmitKeyword keyword, SqlKeyword quotes, Option<SqlKeyword> on, Option<SqlKeyword> scalar, Option<SqlKeyword> @string)
			: this(MemberValidation(keyword, quotes) ? keyword : null, quotes, on, scalar, @string, 0)
		{
		}
	
		/// <summary>
		/// Checks Keyword before Quotes and throws ArgumentNullException naming the first null one;
		/// the three Option members are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeepOmitKeyword keyword, SqlKeyword quotes)
		{
			var memberName = 
				keyword == null ? nameof(Keyword):
				quotes == null ? nameof(Quotes):
				(string)null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "SqlJsonQuotesBehavior must not contain null members.");
			}
			return true;
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonQuotesBehavior(SqlKeepOmitKeyword keyword, SqlKeyword quotes, Option<SqlKeyword> on, Option<SqlKeyword> scalar, Option<SqlKeyword> @string, int __filler)
			: base(0)
		{
			Keyword = keyword;
			Quotes = quotes;
			On = on;
			Scalar = scalar;
			String = @string;
		}

		[ExcludeFromCodeCoverage]
		internal SqlJsonQuotesBehavior(SqlKeepOmitKeyword keyword, SqlKeyword quotes, Option<SqlKeyword> on, Option<SqlKeyword> scalar, Option<SqlKeyword> @string, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(keyword, quotes) ? keyword : null, 
				quotes, on, scalar, @string
			)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonQuotesBehavior(ref LocationInfo locationInfo, SqlKeepOmitKeyword keyword, SqlKeyword quotes, Option<SqlKeyword> on, Option<SqlKeyword> scalar, Option<SqlKeyword> @string)
			: base(ref locationInfo, false)
		{
			Keyword = keyword;
			Quotes = quotes;
			On = on;
			Scalar = scalar;
			String = @string;
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonQuotesBehavior(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected internal SqlJsonQuotesBehavior(Sequence<PlainAtom> text) : base(text)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected internal SqlJsonQuotesBehavior(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlJsonQuotesBehavior(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.JsonQuotesBehavior; } }
		/// <summary>
		/// Slots 0 and 1 are filled directly, while slots 2 to 4 go through Option.Fill so an empty
		/// option fills its own slot. A negative index, or any index of 5 or more, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
    	protected override int GetSlot(int index, ref Slot slot)
    	{
    		switch (index)
    		{
    		case 0: return slot.Fill(Keyword);
    		case 1: return slot.Fill(Quotes);
    		case 2: return On.Fill(ref slot);
    		case 3: return Scalar.Fill(ref slot);
    		case 4: return String.Fill(ref slot);
    		}
    		throw new ArgumentException("Index out of bounds");
    	}

    	[ExcludeFromCodeCoverage]
    	protected override int SlotCount { get { return 5; } }

    	static NodeFactory factory;
						 
		[ExcludeFromCodeCoverage]
		public static Factory<SqlJsonQuotesBehavior, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Each argument left null keeps the current child. A flag set to true inserts the fixed
		/// ON, SCALAR or STRING keyword, and false makes that option empty. A keyword value becomes
		/// a new node through SqlEmit.Instance.KeepOmitKeyword. For example, Copy(on: false,
		/// scalar: true) gives a node without ON, with SCALAR, and with the same Keyword, Quotes
		/// and String.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlJsonQuotesBehavior Copy(KeepOmitKeyword? keyword = default, bool? on = default, bool? scalar = default, bool? @string = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateJsonQuotesBehavior(keyword.HasValue ? SqlEmit.Instance.KeepOmitKeyword(keyword.Value) : this.Keyword, Quotes, on.HasValue ? on.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.On : Option.Empty : On, scalar.HasValue ? scalar.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Scalar : Option.Empty : Scalar, @string.HasValue ? @string.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.String : Option.Empty : String);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Rebuilds the node with ctx.Apply on each child, the optional ones included, in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
    	protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    	{
    	    return SqlEmit.Instance.CreateJsonQuotesBehavior(ctx.Apply(Keyword), ctx.Apply(Quotes), ctx.Apply(On), ctx.Apply(Scalar), ctx.Apply(String));
    	}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlJsonQuotesBehavior, Builder>
		{
			protected override SqlJsonQuotesBehavior CreateErrorNode(ref LocationInfo location)

			{
				return new SqlJsonQuotesBehavior(ref location);
			}
			
			protected override SqlJsonQuotesBehavior CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlJsonQuotesBehavior(text);
			}

			public override Builder CreateBuilder(SqlJsonQuotesBehavior node)
			{
				return new Builder(node);
			}
		}
    	
		const long uniqueKey = 639276723485953474L;
    	[ExcludeFromCodeCoverage]
    	[Export(typeof(ISerializerDelegate))]
    	internal class Serializer : CompoundSerializer<SqlJsonQuotesBehavior>
    	{
    		public override long Key { get { return uniqueKey; } }
    			
    	    /// <summary>
    	    /// Writes the two required children, then the three options. CreateObject reads them in
    	    /// that same order through the unchecked filler constructor, so the two lists must stay
    	    /// aligned.
    	    /// </summary>
    	    protected override void WriteChildren(SqlJsonQuotesBehavior node, SerializerContext ctx)
    	    {
    	    	ctx.Write(node.Keyword);
    	    	ctx.Write(node.Quotes);
    	    	node.On.Serialize(ctx);
    	    	node.Scalar.Serialize(ctx);
    	    	node.String.Serialize(ctx);
    	    }
    	
    	    protected override SqlJsonQuotesBehavior CreateObject(SerializerContext ctx)
    	    {
    	        return new SqlJsonQuotesBehavior((SqlKeepOmitKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
    	    }
		}

		[ExcludeFromCodeCoverage]
    	public class Builder : CompoundBuilder<SqlJsonQuotesBehavior>
    	{
    		/// <summary>
    		/// Stored as an enum rather than a node, so building creates a fresh Keyword node.
    		/// Since the field is not nullable, a builder whose Keyword was never set holds the
    		/// enum's default value.
    		/// </summary>
    		private KeepOmitKeyword keyword;
    		/// <summary>
    		/// In Copy, null means keep whatever the origin has; with no origin the value is passed
    		/// to JsonQuotesBehavior unchanged.
    		/// </summary>
    		private bool? on;
    		private bool? scalar;
    		private bool? @string;
    	
    		/// <summary>
    		/// Keyword is taken from the Kind of the origin's keyword node. A flag becomes true
    		/// only when the origin has that option; an absent option leaves the flag null, which
    		/// Copy treats as keep, giving the same empty option.
    		/// </summary>
    		public Builder(SqlJsonQuotesBehavior origin = null) : base(origin)
    		{
				if (origin != null)
				{
					keyword = (KeepOmitKeyword)origin.Keyword.Kind;
					if (origin.On.HasValue)
					{
						on = origin.On.HasValue;
					}
					if (origin.Scalar.HasValue)
					{
						scalar = origin.Scalar.HasValue;
					}
					if (origin.String.HasValue)
					{
						@string = origin.String.HasValue;
					}
				}
    		}
    	
    		public override int TypeId
    		{
    			get { return SqlConstants.JsonQuotesBehavior; }
    		}
    	
			/// <summary>
			/// Each setter stores the value and then calls SetModified.
			/// </summary>
			public KeepOmitKeyword Keyword
			{
				get { return keyword; }
				set
				{
					_ = Origin;
					keyword = value;
					SetModified();
				}
			}
			public bool? On
			{
				get { return on; }
				set
				{
					on = value;
					SetModified();
				}
			}
			public bool? Scalar
			{
				get { return scalar; }
				set
				{
					scalar = value;
					SetModified();
				}
			}
			public bool? String
			{
				get { return @string; }
				set
				{
					@string = value;
					SetModified();
				}
			}
		
			/// <summary>
			/// With an origin, all four stored values go to Copy, and since keyword is never null
			/// the Keyword node is always recreated from the enum. Without one, JsonQuotesBehavior
			/// builds from the values and Comments, and an ArgumentNullException is rethrown as the
			/// exception GetMissingMemberException builds.
			/// </summary>
			protected override SqlJsonQuotesBehavior BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(keyword, on, scalar, @string, CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.JsonQuotesBehavior(keyword, on, scalar, @string, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
