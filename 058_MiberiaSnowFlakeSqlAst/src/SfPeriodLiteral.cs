using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Syntax node for a period literal: a keyword, an optional element type between optional
	/// parentheses, and a required literal. Period and Literal must be non-null when built through
	/// the validating constructors.
	/// </summary>
	public class SfPeriodLiteral: SqlExpr
	{
		public readonly SqlKeyword Period;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Option<SqlDataType> ElementType;
		public readonly Option<SqlPunctuator> Rpar;
		public readonly SqlLiteral Literal;
		public const string NodeName = "PeriodLiteral";

		protected override Precedence Precedence
		{
			get
			{
				return Precedence.Atomic;
			}
		}
		[ExcludeFromCodeCoverage]
		internal SfPeriodLiteral(SqlKeyword period, Option<SqlPunctuator> lpar, Option<SqlDataType> elementType, Option<SqlPunctuator> rpar, SqlLiteral literal) : 
			this(
				MemberValidation(period, literal) ? period : null, 
				lpar, 
				elementType,
				rpar,
				literal, 
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword period, SqlLiteral literal)
		{
			// Period is checked before Literal, so when both are null the exception names Period.
			string parameterName = period == null ? nameof(Period) : literal == null ? nameof (Literal) : null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "SfPeriodLiteral must not contain null members.");
			}

			return true;
		}

        [ExcludeFromCodeCoverage]
        protected SfPeriodLiteral(SqlKeyword period, Option<SqlPunctuator> lpar, Option<SqlDataType> elementType, Option<SqlPunctuator> rpar, SqlLiteral literal, int __filler) : base(0)
		{
			// Reading the static field forces the static constructor to run, so
			// SfLanguageServices.InitToken is initialized before any instance is used.
			_ = InitToken;
			Period = period;
			Lpar = lpar;
			ElementType = elementType;
			Rpar = rpar;
			Literal = literal;
		}

		[ExcludeFromCodeCoverage]
		internal SfPeriodLiteral(SqlKeyword period, Option<SqlPunctuator> lpar, Option<SqlDataType> elementType, Option<SqlPunctuator> rpar, SqlLiteral literal, ref LocationInfo locationInfo) : 
			this(
				ref locationInfo, 
				MemberValidation(period, literal) ? period : null, 
				lpar, 
				elementType,
				rpar,
				literal)
		{
		}
        
		[ExcludeFromCodeCoverage]
		protected SfPeriodLiteral(ref LocationInfo locationInfo, SqlKeyword period, Option<SqlPunctuator> lpar, Option<SqlDataType> elementType, Option<SqlPunctuator> rpar, SqlLiteral literal): base(ref locationInfo, false)
		{
			_ = InitToken;
			Period = period;
			Lpar = lpar;
			ElementType = elementType;
			Rpar = rpar;
			Literal = literal;
		}
        
		[ExcludeFromCodeCoverage]
		protected SfPeriodLiteral(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfPeriodLiteral(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor: passes true as the error flag to the base and leaves every child
		/// field null or empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfPeriodLiteral(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
			_ = InitToken;
		}
        
		[ExcludeFromCodeCoverage]
		protected SfPeriodLiteral(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
      
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SfConstants.PeriodLiteral;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order 0..4 must match SlotCount, WriteChildren and CreateObject; reordering one
			// without the others breaks traversal or deserialization.
			switch (index)
			{
				case 0: return slot.Fill(Period);
                case 1: return Lpar.Fill(ref slot);
                case 2: return ElementType.Fill(ref slot);
                case 3: return Rpar.Fill(ref slot);
                case 4: return slot.Fill(Literal);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
        
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfPeriodLiteral, Builder> Factory
		{
			get
			{
				// Lazy creation without locking; concurrent first calls may each create a factory,
				// and the last assignment wins.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public SfPeriodLiteral Copy(bool? lpar = null, Option<SqlDataType>? elementType = null, bool? rpar = null, SqlLiteral literal = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreatePeriodLiteral(this.Period, lpar.HasValue ? lpar.Value ? (SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty : this.Lpar, elementType.HasValue ? elementType.Value : this.ElementType, rpar.HasValue ? rpar.Value ? (SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty : this.Rpar, literal == null ? this.Literal : literal);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
        
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SfEmit.Instance.CreatePeriodLiteral(
				ctx.Apply(this.Period),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.ElementType),
                ctx.Apply(this.Rpar),
				ctx.Apply(this.Literal)
			);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get => SfLanguageServices.Instance; }

		private static readonly Nil InitToken;
        static SfPeriodLiteral()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfPeriodLiteral, Builder>
		{
			protected override SfPeriodLiteral CreateErrorNode(ref LocationInfo location)
			{
				return new SfPeriodLiteral(ref location);
			}

			protected override SfPeriodLiteral CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfPeriodLiteral(text);
			}

			public override Builder CreateBuilder(SfPeriodLiteral node)
			{
				return new Builder(node);
			}
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<SfPeriodLiteral>
		{
			/// <summary>
			/// Identifies this serializer in the stream; changing it makes previously written data
			/// unreadable by this delegate.
			/// </summary>
			private const long uniqueKey = 639276724022907576L;
			public override long Key => uniqueKey;
			protected override void WriteChildren(SfPeriodLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Period);
				node.Lpar.Serialize(ctx);
				node.ElementType.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				ctx.Write(node.Literal);
			}

			protected override SfPeriodLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Arguments are evaluated left to right, which gives the same read sequence as
				// WriteChildren.
				return new SfPeriodLiteral((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx),Option<SqlDataType>.Read(ctx),Option<SqlPunctuator>.Read(ctx), (SqlLiteral)ctx.Read(), 0);
			}
		}

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfPeriodLiteral>
		{
			public Builder(SfPeriodLiteral origin = null) : base(origin)
			{
				if (origin != null) {
					// Only presence is recorded; the builder keeps no parenthesis token, so
					// rebuilding from the origin goes through Copy and yields the standard
					// punctuators.
					if (origin.Lpar.HasValue) { this.lpar = origin.Lpar.HasValue; }
					if (origin.ElementType.HasValue) { this.elementType.Value = origin.ElementType.Value; }
					if (origin.Rpar.HasValue) { this.rpar = origin.Rpar.HasValue; }
					// Period has no builder member; it is taken from Origin on build, so a builder
					// without an origin has no way to supply it.
					this.literal = origin.Literal;
				}
			}

			/// <summary>Get the actual Id that identifies the node that it's constructing.</summary>
			public override int TypeId => SfConstants.PeriodLiteral;
			private bool? lpar;
			/// <summary>Get or set the value for the '(' node (optional).</summary>
			/// <remarks>null value indicates that the node wasn't set.</remarks>
			public bool? Lpar
			{
				get { return this.lpar; }
				set { this.lpar = value; SetModified();}
			}
			private BaseBuilder.Member<SqlDataType> elementType;
			/// <summary>Get or set the Node for the 'elementType' node (optional).</summary>
			public SqlDataType ElementType
			{
				get { return this.elementType.Value; }
				set { this.elementType.SetValue(value, this); }
			}
			/// <summary>Get a builder for the 'ElementType' node, or create a new one if it doesn't exists.
			/// If a builder already existed, a new one will be created from the node created by the previous builder.
			/// Use this method to ask for a builder where to explictly set desired values.</summary>
			public TBuilder GetElementTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref elementType);
			}
			/// <summary>Set a builder for the 'ElementType' node, forgeting the node that it was previously generated.
			/// Use this method to explicitly enforce a specific builder state for a subsequent Build() call.</summary>
			public void SetElementTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				elementType.SetBuilder(builder, this);
			}

			/// <summary>Get a MemberProxy of type SqlDataType which represents the 'ElementType' node.
			/// At the point of the first access to a property of this proxy, a 'SqlDataType' 
			/// builder will be created from the existing node (if possible) and it will be used to construct
			/// 'SfPeriodLiteral' nodes while 'this' builder is alive.</summary>
			/// <remarks>Calling this method directly is equivalent of creating a lambda expression that calls
			/// GetElementTypeBuilder&lt;SqlDataType, SqlDataType.Builder&gt;(SqlDataType.Factory) and changing any value
			/// on that builder.</remarks>
			public MemberProxy<SqlDataType> GetElementTypeSlot()
			{
				return CreateMemberProxy<Builder, SqlDataType>(
				    this, b => ref b.elementType);
			}

			private bool? rpar;
			/// <summary>Get or set the value for the ')' node (optional).</summary>
			/// <remarks>null value indicates that the node wasn't set.</remarks>
			public bool? Rpar
			{
				get { return this.rpar; }
				set { this.rpar = value; SetModified();}
			}
			private SqlLiteral literal;
			/// <summary>Get or set the Node for the 'literal' node.</summary>
			/// <exception cref="System.ArgumentNullException">when the value is required (no explicit value was set and the original node had no value).</exception>
			public SqlLiteral Literal
			{
				get { return this.literal; }
				// A null literal is refused only when there is no origin; with an origin, null
				// means keep the origin's literal, because Copy treats null as unchanged.
				set { if (Origin == null && value == null) { throw new ArgumentNullException(nameof(value), $"{nameof(Literal)} value can't be null."); } this.literal = value; SetModified();}
			}

			protected override SfPeriodLiteral BuildImpl()
			{
				// The element type is always wrapped with Option.New, so a value is always passed
				// to Copy and replaces the origin's; an unset builder member passes its current
				// Value.
				if (Origin != null) { return Origin.Copy(this.lpar, Zenletia.Common.AST.Option.New(elementType.Builder?.Build() ?? elementType.Value), this.rpar, this.literal, CopyTrackerToken); }
				else
				{
				    try
				    {
				        // Note the argument order here: literal comes first, unlike the
				        // constructor order.
				        return SfEmit.Instance.PeriodLiteral(
				            this.literal, 
				            this.lpar,
				            elementType.Builder?.Build() ?? elementType.Value,
				            this.rpar,
				            Comments
				        );
				    } 
				    catch (ArgumentNullException x)
				    {
				        // Turns a null-argument failure from a builder without an origin into the
				        // builder's missing-member exception.
				        throw GetMissingMemberException(x); 
				    }
				}
			}

			#endregion
		}
	}
}
