/*
 * Represents a grouping element that wraps exactly one expression, as an immutable syntax node
 * with the single child Expr. The internal constructors validate through MemberValidation in the
 * constructor initializer, so a null Expr throws ArgumentNullException before the base constructor
 * runs. The filler constructor, which deserialization uses, assigns without a check. GetSlot,
 * Copy, Replace and the Serializer all handle that one child at slot 0. The nested Builder edits
 * Expr and produces a node either by copying an origin or through SqlEmit.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlGroupingExpr : SqlGroupingElement
	{
		public const string 	NodeName = "GroupingExpr";
	
	
		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory.
		/// </summary>
		private static SqlGroupingExpr.NodeFactory		factory = null;
		/// <summary>
		/// Value returned as the Serializer's Key to identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723485926260L;
	
		/// <summary>
		/// Creates a new <see cref="SqlGroupingExpr"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SqlGroupingExpr(SqlExpr expr)
			: this(MemberValidation(expr)? expr: null
			       , 0)
		{

		}
		
		/// <summary>
		/// Throws ArgumentNullException with the parameter name "Expr" when expr is null; otherwise
		/// returns true so the constructor initializer forwards expr unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr
		                                     )
		{
			string invalidMember = (expr == null)? "Expr":

				null;
		
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, "SqlGroupingExpr must not contain null members.");

			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlGroupingExpr"/> class.
		/// </summary>
		/// <param name="filler">A dummy param to differentiate with the auto-generated constructor. Do not pass any value.</param>
		[ExcludeFromCodeCoverage]
		protected	SqlGroupingExpr(SqlExpr expr
			, int __filler)
			: base(0)
		{
			this.Expr = expr;
		  
		}

		/// <summary>
		/// Validating overload that also records a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SqlGroupingExpr(SqlExpr expr
			, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expr)? expr: null
			       )
		{

		}
		
		
		[ExcludeFromCodeCoverage]
		protected	SqlGroupingExpr(ref LocationInfo locationInfo, SqlExpr expr)
			: base(ref locationInfo, false)
		{
			this.Expr = expr;
		  
		}
		
		[ExcludeFromCodeCoverage]
		protected	SqlGroupingExpr(ref LocationInfo locationInfo, bool isError)
		
			: base(ref locationInfo, isError)
		{
		
			//Nothing to do with isError
		}
		
		/// <summary>
		/// Error node built from raw text; Expr stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal			SqlGroupingExpr(Sequence<PlainAtom> text)
			: base(text)
		{

		}

		/// <summary>
		/// Error node at a location, flagged as an error; Expr stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal			SqlGroupingExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected	SqlGroupingExpr(PlainAtom node)
			: base(node)
		{
			
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.GroupingExpr; }
		}

		#region Children Related Members

		/// <summary>
		/// Index 0 is the only valid slot, matching a SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
                return slot.Fill(this.Expr);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}


		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
	
		/// <summary>
		/// The <see cref="SqlExpr"/> child identified by the language production rule: <c>expr</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlExpr Expr; 
		#endregion

		#region Factory and copy members

		/// <summary>
		/// Creates the NodeFactory lazily and returns the cached instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public	static		Factory<SqlGroupingExpr, Builder>		Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}


		/// <summary>
		/// A null expr keeps the current Expr, so Copy() with no arguments produces a new node with
		/// the same child. The new node is then passed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public	SqlGroupingExpr		Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlGroupingExpr NewNode = SqlEmit.Instance.CreateGroupingExpr(expr ?? this.Expr);
			
			this.TrackCopy(NewNode, trackerTokenSource);
			return NewNode;
		}

		/// <summary>
		/// Produces a new node from the context's replacement for Expr.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		    return SqlEmit.Instance.CreateGroupingExpr(
                ctx.Apply(this.Expr)
			);
		}
		#endregion
		
		#region Nested Factory Class
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlGroupingExpr, Builder>
		{
			protected override SqlGroupingExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SqlGroupingExpr(ref location);
			}
		
			protected override SqlGroupingExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlGroupingExpr(text);
			}
		      
			public override Builder CreateBuilder(SqlGroupingExpr node)
			{
				return new Builder(node);			
			}
		      	   
		}
		#endregion
		
		#region Serialization: Write, Read, Serializer nested class
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<SqlGroupingExpr>
		{
			public override long Key { get { return uniqueKey; } }
		
			protected override void WriteChildren(SqlGroupingExpr node, SerializerContext ctx)
			{
				// Writes the single child that CreateObject reads back.
				ctx.Write(node.Expr);
			}
		      
			protected override SqlGroupingExpr CreateObject(SerializerContext ctx)
			{
				// Reads the child back through the filler constructor, so MemberValidation is not
				// applied here.
				return new SqlGroupingExpr(
                    (SqlExpr)ctx.Read()
				, 0);
				
		      
			}
		}
		#endregion
		#region Nested Builder Class
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlGroupingExpr>
		{
			private Member<SqlExpr> expr;

			#region Constructors
		
			public			Builder(SqlGroupingExpr origin = null)
				: base(origin)
			{
		      	
				if (origin != null)
				{
				    // A builder opened on an existing node starts with that node's Expr.
				    this.expr.Value = origin.Expr;
				}
			}
				
			#endregion
		
			public override int	TypeId
			{
				get { return SqlConstants.GroupingExpr; }
			}
				
			#region Children 
		      
			public SqlExpr Expr
			{
				get { return this.expr.Value; }
				set
				{
                    // A null value throws ArgumentNullException and leaves the member unchanged.
                    this.expr.SetValue(value ?? throw new ArgumentNullException(
						"value",
                        "Expr value can't be null."), this);
					
				}
			}
			
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Obtains a typed builder for the expr member through the base builder interface,
				// passing the field by reference.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
			}
		      
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				// Installs an existing builder as the source of Expr, with this builder as owner.
				this.expr.SetBuilder(builder, this);
			}
		      
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The ref lambda exposes the expr field itself to the proxy, so writes through the
				// proxy land in this builder.
				return CreateMemberProxy<Builder, SqlExpr>(this, nd=> ref nd.expr);
			}
			#endregion
			[ExcludeFromCodeCoverage]
			protected override SqlGroupingExpr BuildImpl()
			{
				// With an origin, returns the origin's copy holding the current Expr and the
				// copy-tracker token.
				if (this.Origin != null)
				    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);

				try
				{
				    // Without an origin, SqlEmit creates the node from the expression alone.
				    return SqlEmit.Instance.GroupingExpr(
                        this.expr.GetValue()
					);
				}
				catch (ArgumentNullException ex)
				{
				    // An ArgumentNullException from SqlEmit becomes the builder's missing-member
				    // exception.
				    throw GetMissingMemberException(ex);
				}
				
			}
		}
		#endregion
	}
}
