/*
 * Defines an expression node that holds a single SqlOnOffKeyword. The validating constructors
 * reject a null keyword, a filler constructor stores the keyword unchecked for the serializer, and
 * the error constructors leave it null. The keyword is exposed as slot 0. Copy and Replace rebuild
 * through SqlEmit. The builder stores only the OnOffKeyword enum value, cast from the keyword's
 * Kind, and turns it back into a keyword node through SqlEmit when it builds.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlOnOffExpr : SqlExpr
	{
		public readonly SqlOnOffKeyword KeywordValue;

		protected internal override Precedence Precedence => Precedence.Unary;

		/// <summary>
		/// The keyword check runs before the chained constructor, so a null keyword throws an
		/// ArgumentNullException that names KeywordValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlOnOffExpr (SqlOnOffKeyword keywordValue) : this(MemberValidation(keywordValue) ? keywordValue : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlOnOffKeyword keywordValue)
		{
			var nameOfNullException =  (keywordValue == null)   ? "KeywordValue" : null ;
		
			if( nameOfNullException != null )
			{
				throw new System.ArgumentNullException( nameOfNullException, "SqlOnOffExpr must not contain null members." );
			}


		return true;
		}
	
		/// <summary>
		/// This constructor is used by the serializer; the int only tells the overloads apart and
		/// skips validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlOnOffExpr (SqlOnOffKeyword keywordValue, int __filler) : base(0)
		{
			this.KeywordValue = keywordValue;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlOnOffExpr (SqlOnOffKeyword keywordValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keywordValue) ? keywordValue : null) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOnOffExpr (ref LocationInfo locationInfo, SqlOnOffKeyword keywordValue) : base(ref locationInfo, false)
		{
			this.KeywordValue = keywordValue;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlOnOffExpr (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOnOffExpr (Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error-node constructor: KeywordValue is left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlOnOffExpr (ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOnOffExpr (PlainAtom node) : base (node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.OnOffExpr;

		/// <summary>
		/// Slot 0 holds the keyword; SlotCount is 1 and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch( index )
			{
				case 0: return slot.Fill(this.KeywordValue);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<SqlOnOffExpr, Builder>  Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// This takes a nullable enum rather than a keyword node. Null keeps the current keyword,
		/// while any value becomes a new keyword node through SqlEmit.OnOffKeyword, even if it
		/// matches the current Kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new SqlOnOffExpr Copy(System.Nullable<OnOffKeyword> keywordValue = default, ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// Using the emit type allows validations and grammar normalization
			SqlOnOffExpr node = SqlEmit.Instance.CreateOnOffExpr(((keywordValue == null)  ? KeywordValue : SqlEmit.Instance.OnOffKeyword(keywordValue.Value)));
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Replace rebuilds from the keyword node after the context is applied, not from an
			// enum value.
			return SqlEmit.Instance.CreateOnOffExpr(ctx.Apply(KeywordValue));
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlOnOffExpr, Builder>
		{
			protected override SqlOnOffExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SqlOnOffExpr (ref location);
			}

			protected override SqlOnOffExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlOnOffExpr(text);
			}
			
			public override Builder CreateBuilder (SqlOnOffExpr node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// The serialized form is the single keyword child, and CreateObject reads it back from
		/// that same position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlOnOffExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren (SqlOnOffExpr node, SerializerContext ctx)
			{
				ctx.Write(node.KeywordValue);
			}
		
			protected override SqlOnOffExpr CreateObject (SerializerContext ctx)
			{
				return new SqlOnOffExpr ((SqlOnOffKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlOnOffExpr>
		{
	
			public Builder(SqlOnOffExpr origin = null) : base(origin)
			{
				if( origin != null )
				{
						
					// The stored value is the keyword's Kind cast to OnOffKeyword.
					keywordValue = (OnOffKeyword)origin.KeywordValue.Kind;
				}
			}

			public override int TypeId => SqlConstants.OnOffExpr;

			/// <summary>
			/// Because this is an enum, a builder created without an origin holds the default enum
			/// value rather than null, and the setter needs no null check.
			/// </summary>
			OnOffKeyword keywordValue;
			public OnOffKeyword KeywordValue
			{
				get
				{
					return keywordValue;
				}
				set
				{
					keywordValue = value;
					SetModified();
				}
			}

			/// <summary>
			/// The origin path always passes a nullable that has a value. So Copy always builds a
			/// fresh keyword node from the enum, even when the value was never changed.
			/// </summary>
			protected override SqlOnOffExpr BuildImpl()
			{
				if( Origin != null )
				{
					return Origin.Copy(new System.Nullable<OnOffKeyword>(keywordValue), CopyTrackerToken);
				}
				
				try
				{
					// Without an origin, the node is created through SqlEmit together with the
					// builder's comments. Any ArgumentNullException from SqlEmit is turned into
					// the missing-member exception.
					return SqlEmit.Instance.OnOffExpr(KeywordValue, Comments);
				}
				catch( System.ArgumentNullException ex )
				{
					throw GetMissingMemberException(ex);
				}
        	}
		}

		public const string NodeName = "OnOffExpr";
		const long uniqueKey = 639276723485768393L;
	}
}
