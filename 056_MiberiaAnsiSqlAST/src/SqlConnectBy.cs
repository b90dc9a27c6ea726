/*
 * Represents a CONNECT BY clause item as an immutable syntax node with three children: the CONNECT
 * and BY keywords and a condition expression. The internal constructors run MemberValidation
 * inside the constructor initializer, so a null child raises ArgumentNullException before any
 * field is set. The protected filler constructor assigns its arguments without that check. GetSlot
 * and SlotCount expose the children in the fixed order Connect, By, Condition, and the Serializer
 * writes and reads them in that same order. The nested Builder edits only the condition and either
 * copies an origin node or asks SqlEmit for a new one.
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
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	[Category("Query", true, false)]
	[GrammarElement("CONNECT BY", true, false)]
	public class SqlConnectBy : SqlHierarchicalQueryClauseItem
	{
		public const string 	NodeName = "ConnectBy";
	
	
		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory and reused afterwards.
		/// </summary>
		private static SqlConnectBy.NodeFactory		factory = null;
		/// <summary>
		/// Value returned as the nested Serializer's Key, identifying this node type in serialized
		/// data.
		/// </summary>
		private const long uniqueKey = 639276723485928946L;
	
		/// <summary>
		/// Creates a new <see cref="SqlConnectBy"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SqlConnectBy(SqlKeyword connect, SqlKeyword by, SqlExpr condition)
			: this(MemberValidation(connect, by, condition)? connect: null, by, condition
			       , 0)
		{

		}
		
		/// <summary>
		/// Checks the children in declaration order and throws ArgumentNullException naming the
		/// first null one; for example, with connect set and by null the parameter name is "By". It
		/// returns true only so it can sit in a constructor initializer as the test of a
		/// conditional expression, which then passes connect through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword connect, SqlKeyword by, SqlExpr condition
		                                     )
		{
			string invalidMember = (connect == null)? "Connect":
		                           (by == null)? "By":
		                           (condition == null)? "Condition":

				null;
		
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, "SqlConnectBy must not contain null members.");

			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlConnectBy"/> class.
		/// </summary>
		/// <param name="filler">A dummy param to differentiate with the auto-generated constructor. Do not pass any value.</param>
		[ExcludeFromCodeCoverage]
		protected	SqlConnectBy(SqlKeyword connect, SqlKeyword by, SqlExpr condition
			, int __filler)
			: base(0)
		{
			this.Connect = connect;
			this.By = by;
			this.Condition = condition;
		  
		}

		/// <summary>
		/// Same checks as the first internal constructor, but the node also records the given
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SqlConnectBy(SqlKeyword connect, SqlKeyword by, SqlExpr condition
			, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(connect, by, condition)? connect: null, by, condition
			       )
		{

		}
		
		
		[ExcludeFromCodeCoverage]
		protected	SqlConnectBy(ref LocationInfo locationInfo, SqlKeyword connect, SqlKeyword by, SqlExpr condition)
			: base(ref locationInfo, false)
		{
			this.Connect = connect;
			this.By = by;
			this.Condition = condition;
		  
		}
		
		/// <summary>
		/// Lets derived constructors pass the error flag straight to the base class while leaving
		/// every child null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected	SqlConnectBy(ref LocationInfo locationInfo, bool isError)
		
			: base(ref locationInfo, isError)
		{
		
			//Nothing to do with isError
		}
		
		/// <summary>
		/// Error node built from raw text, used by NodeFactory.CreateErrorNode; Connect, By and
		/// Condition stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal			SqlConnectBy(Sequence<PlainAtom> text)
			: base(text)
		{

		}

		/// <summary>
		/// Error node at a location with isError set to true; its children stay null, so code
		/// reading Connect, By or Condition must allow for that on error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal			SqlConnectBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected	SqlConnectBy(PlainAtom node)
			: base(node)
		{
			
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.ConnectBy; }
		}

		#region Children Related Members

		/// <summary>
		/// Maps a child index to a slot: 0 is Connect, 1 is By and 2 is Condition. Any other index,
		/// including a negative one, throws ArgumentException, so this switch must stay in step
		/// with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
                return slot.Fill(this.Connect);

			case 1:
                return slot.Fill(this.By);

			case 2:
                return slot.Fill(this.Condition);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}


		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}
	
		/// <summary>
		/// The <see cref="SqlKeyword"/> child identified by the language production rule: <c>connect</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlKeyword Connect; 

		/// <summary>
		/// The <see cref="SqlKeyword"/> child identified by the language production rule: <c>by</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlKeyword By; 

		/// <summary>
		/// The <see cref="SqlExpr"/> child identified by the language production rule: <c>condition</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlExpr Condition; 
		#endregion

		#region Factory and copy members

		/// <summary>
		/// Creates the NodeFactory on first access and returns the cached instance thereafter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public	static		Factory<SqlConnectBy, Builder>		Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}


		/// <summary>
		/// Builds a new node that reuses this node's Connect and By keywords. A null condition
		/// keeps the current Condition, so Copy() with no arguments yields a node with the same
		/// children. The new node is then passed to TrackCopy together with the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public	SqlConnectBy		Copy(SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlConnectBy NewNode = SqlEmit.Instance.CreateConnectBy(this.Connect, this.By, condition ?? this.Condition);
			
			this.TrackCopy(NewNode, trackerTokenSource);
			return NewNode;
		}

		/// <summary>
		/// Rebuilds the node from the context's result for every child, keywords included, in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		    return SqlEmit.Instance.CreateConnectBy(
                ctx.Apply(this.Connect), 
                ctx.Apply(this.By), 
                ctx.Apply(this.Condition)
			);
		}
		#endregion
		
		#region Nested Factory Class
		/// <summary>
		/// Supplies error nodes from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlConnectBy, Builder>
		{
			protected override SqlConnectBy CreateErrorNode(ref LocationInfo location)
			{
				return new SqlConnectBy(ref location);
			}
		
			protected override SqlConnectBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlConnectBy(text);
			}
		      
			public override Builder CreateBuilder(SqlConnectBy node)
			{
				return new Builder(node);			
			}
		      	   
		}
		#endregion
		
		#region Serialization: Write, Read, Serializer nested class
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization layer can discover
		/// it and match it by Key.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<SqlConnectBy>
		{
			public override long Key { get { return uniqueKey; } }
		
			protected override void WriteChildren(SqlConnectBy node, SerializerContext ctx)
			{
				ctx.Write(node.Connect);
				ctx.Write(node.By);
				ctx.Write(node.Condition);
			}
		      
			/// <summary>
			/// C# evaluates arguments left to right, so the three reads return Connect, By and
			/// Condition in the order WriteChildren wrote them; reordering either side breaks round
			/// trips. The filler constructor used here skips MemberValidation.
			/// </summary>
			protected override SqlConnectBy CreateObject(SerializerContext ctx)
			{
				return new SqlConnectBy(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read()
				, 0);
				
		      
			}
		}
		#endregion
		#region Nested Builder Class
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlConnectBy>
		{
			/// <summary>
			/// Only the condition is held here; Connect and By come from the origin when copying,
			/// or are produced by SqlEmit otherwise.
			/// </summary>
			private Member<SqlExpr> condition;

			#region Constructors
		
			public			Builder(SqlConnectBy origin = null)
				: base(origin)
			{
		      	
				// A builder opened on an existing node starts with that node's condition.
				if (origin != null)
				{
				    this.condition.Value = origin.Condition;
				}
			}
				
			#endregion
		
			public override int	TypeId
			{
				get { return SqlConstants.ConnectBy; }
			}
				
			#region Children 
		      
			public SqlExpr Condition
			{
				get { return this.condition.Value; }
				set
				{
                    // A null value throws ArgumentNullException before SetValue runs, so the
                    // member keeps its previous value.
                    this.condition.SetValue(value ?? throw new ArgumentNullException(
						"value",
                        "Condition value can't be null."), this);
					
				}
			}
			
			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.condition);
			}
		      
			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.condition.SetBuilder(builder, this);
			}
		      
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetConditionSlot()
			{
				// The ref lambda gives the proxy the condition field itself rather than a copy, so
				// writes through the proxy change this builder.
				return CreateMemberProxy<Builder, SqlExpr>(this, nd=> ref nd.condition);
			}
			#endregion
			[ExcludeFromCodeCoverage]
			protected override SqlConnectBy BuildImpl()
			{
				// With an origin, the result is the origin's copy carrying the builder's current
				// condition and its copy-tracker token.
				if (this.Origin != null)
				    return this.Origin.Copy(this.condition.GetValue(), this.CopyTrackerToken);

				try
				{
					// Without an origin, SqlEmit builds the node from the condition and the
					// builder's Comments.
					return SqlEmit.Instance.ConnectBy(
                        this.condition.GetValue(), 
                        Comments
					);
				}
				catch (ArgumentNullException ex)
				{
				    // An ArgumentNullException from SqlEmit is turned into the builder's
				    // missing-member exception.
				    throw GetMissingMemberException(ex);
				}
				
			}
		}
		#endregion
	}
}
