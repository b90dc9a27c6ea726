/*
 * Holds one argument of an XML PASSING clause as an immutable syntax-tree node: a required SQL
 * expression and an optional BY REF marker. The constructors enforce a non-null expression and
 * store the option. GetSlot exposes the two children by position, and Copy, Replace and the
 * Serializer produce new nodes through Db2Emit or the storing constructor. The nested Builder
 * keeps each member as either a value or a child builder. MemberAccessors hands out references to
 * those members, so proxies and child builders edit the builder's own fields.
 */
namespace Miberia.DB2.Sql.Ast 
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Factory = Zenletia.Common.AST.Factory<Db2XmlPassingClauseExpr, Db2XmlPassingClauseExpr.Builder>;
	using Miberia.AnsiSql.AST;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Collections.Immutable;
	
	/// <remarks>
	/// XmlPassingClauseExpr = expression:SqlExpr byRef:Db2ByRef?
	/// </remarks>
	public class Db2XmlPassingClauseExpr : Miberia.AnsiSql.AST.SqlXmlPassingClauseExpr , IDb2Ast
	{
      /// <summary>
      /// Empty when the argument has no BY REF part.
      /// </summary>
      public readonly Option<Db2ByRef> ByRef;
      public const string NodeName = "XmlPassingClauseExpr";
      private static readonly Zenletia.Common.Nil InitToken;

		/// <summary>
		/// Throws ArgumentNullException naming Expression when it is null, before the base
		/// constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2XmlPassingClauseExpr(Miberia.AnsiSql.AST.SqlExpr expression,Option<Db2ByRef> byRef)
		: this((MemberValidation(expression) ? (expression):(null)),  byRef, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr expression)
		{
			string argName =  (expression == null) ? "Expression" : null;
			if (argName != null)
				throw new ArgumentNullException(argName, "Db2XmlPassingClauseExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload; it skips validation and is the one the
		/// deserializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2XmlPassingClauseExpr(Miberia.AnsiSql.AST.SqlExpr expression,Option<Db2ByRef> byRef, int __filler)
		: base(expression, 0)
		{
			_ = InitToken;
			ByRef = byRef;
		}

		[ExcludeFromCodeCoverage]
		internal Db2XmlPassingClauseExpr(Miberia.AnsiSql.AST.SqlExpr expression,Option<Db2ByRef> byRef, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(expression) ? (expression):(null)),  byRef)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2XmlPassingClauseExpr(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr expression,Option<Db2ByRef> byRef)
		: base(ref locationInfo,  expression)
		{
			_ = InitToken;
			ByRef = byRef;
		}

		/// <summary>
		/// The error and text constructors do not assign ByRef.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2XmlPassingClauseExpr(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2XmlPassingClauseExpr(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2XmlPassingClauseExpr(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2XmlPassingClauseExpr(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		///<inheritdoc />
		protected override int AstType
		{
			get
			{
				return Db2Constants.XmlPassingClauseExpr;
			}
		}

		/// <summary>
		/// Index 0 is Expression and 1 is ByRef; this order must match SlotCount, Replace and the
		/// serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Expression);
				case 1:
					return ByRef.Fill(ref slot);
				default:
					// Any other index throws, so callers must stay within 0 to SlotCount - 1.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		///<inheritdoc />
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory 
		{
			///<inheritdoc />
			protected override Db2XmlPassingClauseExpr CreateErrorNode(ref LocationInfo location) 
			{
				return new Db2XmlPassingClauseExpr(ref location);
			}

			///<inheritdoc />
			protected override Db2XmlPassingClauseExpr CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new Db2XmlPassingClauseExpr(text);
			}
			
			///<inheritdoc />
			public override Db2XmlPassingClauseExpr.Builder CreateBuilder(Db2XmlPassingClauseExpr node) {
				return new Db2XmlPassingClauseExpr.Builder(node);
			}
		}

		private static Db2XmlPassingClauseExpr.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory Factory
		{
			// Created on first request and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

      [ExcludeFromCodeCoverage]
      public Db2XmlPassingClauseExpr Copy(
         Miberia.AnsiSql.AST.SqlExpr expression = null,
         Option<Db2ByRef>? byRef = null,
         ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // A null argument keeps the current member, so Copy(byRef: null) keeps ByRef. To drop it,
         // the caller passes an empty Option value instead.
         var __node = Db2Emit.Instance.CreateXmlPassingClauseExpr(
            expression ?? Expression, byRef ?? ByRef);
         TrackCopy(__node, trackerTokenSource);
         return __node;
      }

      [ExcludeFromCodeCoverage]
      ///<inheritdoc />
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Each child passes through the replacer context before a new node is emitted.
         return Db2Emit.Instance.CreateXmlPassingClauseExpr(
             ctx.Apply(Expression),
             ctx.Apply(ByRef)); 
      }

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2XmlPassingClauseExpr>
		{
			///<inheritdoc />
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get { return uniqueKey; }
			}

			///<inheritdoc />
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2XmlPassingClauseExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written as Expression and then ByRef, the same order CreateObject reads them
				// back.
				ctx.Write(node.Expression);
				node.ByRef.Serialize(ctx);
			}

			///<inheritdoc />
			[ExcludeFromCodeCoverage]
			protected override Db2XmlPassingClauseExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the storing constructor, so the validation done by the internal
				// constructors is skipped for values read from the stream.
				return new Db2XmlPassingClauseExpr((Miberia.AnsiSql.AST.SqlExpr) ctx.Read(),Option<Db2ByRef>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		/// Value returned as Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740517987L;

			public override Zenletia.Common.AST.LanguageServices Services {
				[ExcludeFromCodeCoverage]
				get { return Db2LanguageServices.Instance; }
			}

		/// <summary>
		/// Sets InitToken before any constructor reads it.
		/// </summary>
		static Db2XmlPassingClauseExpr()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

      #region "Builder"
      [ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2XmlPassingClauseExpr>
	   {
		  /// <summary>
		  /// Member wrappers hold either a plain value or an attached child builder; BuildImpl
		  /// resolves them when the node is built.
		  /// </summary>
		  private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> expression;
		  private Zenletia.Common.AST.BaseBuilder.Member<Db2ByRef> byRef;
		  public Builder(Db2XmlPassingClauseExpr origin = null)
		  : base(origin)
		  {
			 if (origin != null)
			 {
				// Expression is always present on a node, while ByRef is copied only when the
				// option has a value.
				expression.Value = origin.Expression;
				if (origin.ByRef.HasValue) {
					byRef.Value = origin.ByRef.Value;
				}
			 }
		  }

			///<inheritdoc />
			public override int TypeId
			{
				[ExcludeFromCodeCoverage]
				get { return Db2Constants.XmlPassingClauseExpr; }
			}
			
			public Miberia.AnsiSql.AST.SqlExpr Expression
			{
				[ExcludeFromCodeCoverage]
				get { return expression.Value; }
				[ExcludeFromCodeCoverage]
				set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."),this); }
			}
			[ExcludeFromCodeCoverage]
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Passes the field by reference so GetBuilder can update this builder's own
				// expression member.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expression);
			}
			[ExcludeFromCodeCoverage]
			public void SetExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				expression.SetBuilder(builder, this);
			}
			[ExcludeFromCodeCoverage]
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExpressionSlot()
			{
				// The accessor is created once, cached in a static field of MemberAccessors and
				// then shared by every builder.
				return CreateMemberProxy(this, MemberAccessors.expressionAccessor ?? (MemberAccessors.expressionAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Db2XmlPassingClauseExpr.Builder>(MemberAccessors.Instance.GetExpression)));
			}

			public Db2ByRef ByRef
			{
				[ExcludeFromCodeCoverage]
				get { return byRef.Value; }
				[ExcludeFromCodeCoverage]
				set { byRef.SetValue(value,this); }
			}
			[ExcludeFromCodeCoverage]
			public TBuilder GetByRefBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2ByRef where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref byRef);
			}
			[ExcludeFromCodeCoverage]
			public void SetByRefBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Db2ByRef
			{
				byRef.SetBuilder(builder, this);
			}
			[ExcludeFromCodeCoverage]
			public Zenletia.Common.AST.MemberProxy<Db2ByRef> GetByRefSlot()
			{
				// Same caching as the expression slot, built around GetByRef.
				return CreateMemberProxy(this, MemberAccessors.byRefAccessor ?? (MemberAccessors.byRefAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Db2ByRef, Db2XmlPassingClauseExpr.Builder>(MemberAccessors.Instance.GetByRef)));
			}

			[ExcludeFromCodeCoverage]
			protected override Db2XmlPassingClauseExpr BuildImpl()
			{
				if (Origin != null) {
					// With an origin, a child ByRef builder is built first and takes precedence
					// over a stored value. The result is wrapped with Option.New for Copy.
					return Origin.Copy(expression.GetValue(),Zenletia.Common.AST.Option.New(byRef.Builder?.Build() ?? byRef.Value), CopyTrackerToken);
				}
				try {
					// Without an origin, the node is emitted from the builder's members. An
					// ArgumentNullException from that call is rethrown below as the builder's
					// missing-member exception.
					return Db2Emit.Instance.XmlPassingClauseExpr(expression.GetValue(),byRef.Builder?.Build() ?? byRef.Value);
				}
				catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
			/// <summary>
			/// Holds the ref-returning getters that member proxies use. The static accessor fields
			/// start unset and are filled by the slot methods on first use.
			/// </summary>
			[Serializable]
			internal sealed class MemberAccessors
			{
				static public Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Db2XmlPassingClauseExpr.Builder> expressionAccessor;
				static public Zenletia.Common.AST.BaseBuilder.MemberAccessor<Db2ByRef, Db2XmlPassingClauseExpr.Builder> byRefAccessor;
				static public readonly Db2XmlPassingClauseExpr.Builder.MemberAccessors Instance = new MemberAccessors();
				
				internal ref Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> GetExpression(Db2XmlPassingClauseExpr.Builder builder)
				{
					// Returns a reference to the field itself, so writes through it change the
					// builder rather than a copy.
					return ref builder.expression;
				}
				
				internal ref Zenletia.Common.AST.BaseBuilder.Member<Db2ByRef> GetByRef(Db2XmlPassingClauseExpr.Builder builder)
				{
					return ref builder.byRef;
				}
			}
      }
      #endregion
   }
}
