/*
 * Defines an expression node that wraps a single SqlNLiteral token. Public construction checks
 * that the literal is not null, then stores it through a protected constructor. The serializer
 * calls that protected constructor directly, so it skips the check. The literal is exposed as slot
 * 0 for generic traversal. Copying, replacing and building all create nodes through SqlEmit. The
 * remaining constructors make error nodes from a location or from text.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
	public partial class SqlNLiteralExpr : SqlExpr, ISqlLiteral, ISqlCompound
	{
		public readonly SqlNLiteral LiteralValue;

		protected internal override Precedence Precedence => Precedence.Unary;

		/// <summary>
		/// MemberValidation runs while the arguments for the chained constructor are evaluated, so
		/// a null literal throws before any base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNLiteralExpr (SqlNLiteral literalValue) : this(MemberValidation(literalValue) ? literalValue : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlNLiteral literalValue)
		{
			// The exception's parameter name is the member name LiteralValue, not the constructor
			// argument name.
			var nameOfNullException =  (literalValue == null)   ? "LiteralValue" : null ;
		
			if( nameOfNullException != null )
			{
				throw new System.ArgumentNullException( nameOfNullException, "SqlNLiteralExpr must not contain null members." );
			}


		// It returns true only so it can sit inside the conditional of constructor initializers; a
		// failure is signalled by the throw.
		return true;
		}
	
		/// <summary>
		/// The int parameter only keeps this overload apart from the validating one. The serializer
		/// calls this overload directly, so deserialized literals are not null-checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNLiteralExpr (SqlNLiteral literalValue, int __filler) : base(0)
		{
			this.LiteralValue = literalValue;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlNLiteralExpr (SqlNLiteral literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue) ? literalValue : null) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlNLiteralExpr (ref LocationInfo locationInfo, SqlNLiteral literalValue) : base(ref locationInfo, false)
		{
			this.LiteralValue = literalValue;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlNLiteralExpr (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlNLiteralExpr (Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error-node constructor: LiteralValue is left null because no value is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlNLiteralExpr (ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlNLiteralExpr (PlainAtom node) : base (node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NLiteralExpr;

		/// <summary>
		/// Index 0 is the only valid slot, which matches SlotCount; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch( index )
			{
				case 0: return slot.Fill(this.LiteralValue);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		static NodeFactory factory;
		
		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<SqlNLiteralExpr, Builder>  Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// A null argument keeps the current literal, so a copy never clears LiteralValue. The new
		/// node comes from SqlEmit and is then recorded with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new SqlNLiteralExpr Copy(SqlNLiteral literalValue = default, ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// Using the emit type allows validations and grammar normalization
			SqlNLiteralExpr node = SqlEmit.Instance.CreateNLiteralExpr((literalValue == null)  ? LiteralValue : literalValue);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the single child, and a new node is rebuilt through
			// SqlEmit.
			return SqlEmit.Instance.CreateNLiteralExpr(ctx.Apply(LiteralValue));
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlNLiteralExpr, Builder>
		{
			protected override SqlNLiteralExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SqlNLiteralExpr (ref location);
			}

			protected override SqlNLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlNLiteralExpr(text);
			}
			
			public override Builder CreateBuilder (SqlNLiteralExpr node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// The serializer is exported as an ISerializerDelegate and identified by uniqueKey.
		/// WriteChildren and CreateObject must keep the same single-child order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlNLiteralExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren (SqlNLiteralExpr node, SerializerContext ctx)
			{
				ctx.Write(node.LiteralValue);
			}
		
			protected override SqlNLiteralExpr CreateObject (SerializerContext ctx)
			{
				return new SqlNLiteralExpr ((SqlNLiteral)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlNLiteralExpr>
		{
	
			/// <summary>
			/// When an origin is given, its literal is copied in, so building an untouched builder
			/// reproduces that value.
			/// </summary>
			public Builder(SqlNLiteralExpr origin = null) : base(origin)
			{
				if( origin != null )
				{
						
					literalValue = origin.LiteralValue;
					
				}
			}

			public override int TypeId => SqlConstants.NLiteralExpr;

			SqlNLiteral literalValue;
			public SqlNLiteral LiteralValue
			{
				get
				{
					return literalValue;
				}
				set
				{
					// Null is accepted only while editing an existing node. In that case BuildImpl
					// passes null to Copy, which keeps the origin's literal.
					if ( Origin == null && value == null)
					{
						throw new System.ArgumentNullException( "value", "LiteralValue value can't be null." );
					}

					literalValue = value;
					SetModified();
				}
			}

			protected override SqlNLiteralExpr BuildImpl()
			{
				// With an origin, building copies that node. Otherwise SqlEmit creates a new node,
				// and an ArgumentNullException caused by a missing literal is turned into the
				// builder's missing-member exception.
				if( Origin != null )
				{
					return Origin.Copy(literalValue, CopyTrackerToken);
				}
				
				try
				{
					return SqlEmit.Instance.NLiteralExpr(LiteralValue);
				}
				catch( System.ArgumentNullException ex )
				{
					throw GetMissingMemberException(ex);
				}
        	}
		}

		public const string NodeName = "NLiteralExpr";
		const long uniqueKey = 639276723485766331L;
	}
}
