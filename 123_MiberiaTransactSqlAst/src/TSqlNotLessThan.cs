using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using static Miberia.Transact.Sql.Ast.TSqlConstants;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.Transact.Sql.Ast;

using static OperatorExt;
using Factory = Factory<TSqlNotLessThan, TSqlNotLessThan.Builder>;

/// <summary><para>
/// Node class <c>TSqlNotLessThan</c> represents grammar element '<c>!&lt;</c>'.
/// </para><para>
/// Node class that represents the symbol and name '<c>!&lt;</c>' NotLessThan.
/// </para></summary>
[GrammarElement("!<", true, false)]
[Category("Operator", true, false)]
public class TSqlNotLessThan: TSqlEvaluationOperation {
	#region Constant: members and methods names of AST.
	/// <summary>
	/// <para>
	/// Reserved word "NotLessThan", that is the node symbol or name.
	/// </para><para>
	/// It is a grammar element or category item that belongs to the node NotLessThan.
	/// </para>
	/// </summary>
	public const string
		NodeName = "NotLessThan";

	private const long uniqueKey = 639276723842360353L;

	#endregion
	#region AST members.
	public TSqlOperator NotLessThan
               	{
               		get
               		{
               			return Operator;
               		}
               	}

	#endregion
    #region Constructors and methods for polymorphic copy
	protected override  Miberia.AnsiSql.AST.Precedence Precedence 
		{ 
			get 
			{ 
				return Miberia.AnsiSql.AST.Precedence.RelationalAndTypeTesting; 
			} 
		}	
	[ExcludeFromCodeCoverage]
    protected override TSqlEvaluationOperation CopyEvaluationOperation(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
    {
        return this.Copy( left, right, trackerTokenSource);
    }
	[ExcludeFromCodeCoverage]
    protected override TSqlBinaryOperation CopyBinaryOperation(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
    {
        return this.Copy( left, right, trackerTokenSource);
    }
	[ExcludeFromCodeCoverage]
	public   TSqlNotLessThan Copy(Miberia.AnsiSql.AST.SqlExpr left = null, Miberia.AnsiSql.AST.SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		return this.CopyNotLessThan( left, right, trackerTokenSource);
	}
	[ExcludeFromCodeCoverage]
	protected virtual TSqlNotLessThan CopyNotLessThan(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
	{
		// A null argument falls back to this node's own child, so Copy can replace either side but
		// never clear it; the operator token is always carried over unchanged.
		var copy = TSqlEmit.Instance.CreateNotLessThan(left?? this.Left, this.Operator, right?? this.Right);
		// Records the copy against the tracker token so a copy can be related back to this node;
		// the token may be null when the caller passed none.
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
    }

	#endregion
    #region Constructors and methods with arity: 5

    /// <summary>
    /// Constructor of the node. Creates an instance of the node NotLessThan.
    /// </summary>
    /// <param name="left">Specialization of node SqlExpr. This node must be a derived class of a grammar production marked with the category: 'TSqlHighPriorityEvalExpression', 'TSqlLogical'. Mandatory.</param>
    /// <param name="operator">Specialization of node TSqlOperator. This node must be a derived class of a grammar production marked with the category: 'Operator'. Mandatory.</param>
    /// <param name="right">Specialization of node SqlExpr. This node must be a derived class of a grammar production marked with the category: 'TSqlHighPriorityEvalExpression', 'TSqlLogical'. Mandatory.</param>
	[ExcludeFromCodeCoverage]
	internal TSqlNotLessThan(Miberia.AnsiSql.AST.SqlExpr left, TSqlOperator @operator, Miberia.AnsiSql.AST.SqlExpr right): 
		this(MemberValidation(left, @operator, right)? left: null,	@operator, right, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr left, TSqlOperator @operator, Miberia.AnsiSql.AST.SqlExpr right)
	{
    	// Checks run in member order Left, Operator, Right, so when several are null the exception
    	// names only the first, e.g. Left and Right both null reports Left.
    	var missingMember =
    		left is null? nameof(Left):
    		@operator is null? nameof(Operator):
    		right is null? nameof(Right):
    		null;
    	if (missingMember != null)
    	{
    		throw new ArgumentNullException(
    			missingMember,
    			"TSqlNotLessThan must not contain null members.");
    	}
    	// Always true once no exception is thrown; the result only lets the check run inside the
    	// constructor initializer, before the base constructor sees the members.
    	return true;
	}
	
	/// <summary>
	/// The unused int only separates this overload from the validating one; it skips validation,
	/// which the serializer relies on.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlNotLessThan(Miberia.AnsiSql.AST.SqlExpr left, TSqlOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, int __filler):
		base (left, @operator, right, 0)
    {
    }

    #endregion
    #region Constructors and methods with arity: 0, default constructors and missing member error construction

    /// <summary>
    /// Constructor of the node. Creates an instance of the node <c>NotLessThan</c>.
    /// </summary>
    /// <param name="left">Specialization of node SqlExpr. This node must be a derived class of a grammar production marked with the category: 'TSqlHighPriorityEvalExpression', 'TSqlLogical'. Mandatory.</param>
    /// <param name="operator">Specialization of node TSqlOperator. This node must be a derived class of a grammar production marked with the category: 'Operator'. Mandatory.</param>
    /// <param name="right">Specialization of node SqlExpr. This node must be a derived class of a grammar production marked with the category: 'TSqlHighPriorityEvalExpression', 'TSqlLogical'. Mandatory.</param>
	/// <param name="locationInfo">(Optional) The location information.</param>
	[ExcludeFromCodeCoverage]
	internal TSqlNotLessThan(Miberia.AnsiSql.AST.SqlExpr left, TSqlOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, ref LocationInfo locationInfo): 
		this(ref locationInfo, MemberValidation(left, @operator, right)? left: null,	@operator, right)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TSqlNotLessThan(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr left, TSqlOperator @operator, Miberia.AnsiSql.AST.SqlExpr right):
		base (ref locationInfo, left, @operator, right)
    {
    }

	[ExcludeFromCodeCoverage]
	protected TSqlNotLessThan(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }

	
    /// <summary>
    /// Creates a TSqlNotLessThan missing member error node from the text.
    /// </summary>
	/// <param name="text">the text, must be non-null.</param>	
	[ExcludeFromCodeCoverage]	
	protected internal TSqlNotLessThan(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
		base(text)
	{
	}

    /// <summary>
    /// Creates a TSqlNotLessThan missing member error node from the location information.
    /// </summary>
	/// <param name="locationInfo">The location information.</param>	
	[ExcludeFromCodeCoverage]	
	protected internal TSqlNotLessThan(ref LocationInfo locationInfo) : 
		base(ref locationInfo, true)
	{
	}
	
	[ExcludeFromCodeCoverage]	
	protected TSqlNotLessThan(PlainAtom node) : 
		base(node)
	{		
	}

    #endregion
    #region Int-based polymorphism
	[ExcludeFromCodeCoverage]
    protected override int AstType
    {
    	get { return TSqlConstants.NotLessThan; }
    }
	[ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
    	// Slot indexes follow the child order Left, Operator, Right, the same order the serializer
    	// writes; SlotCount must stay equal to the number of cases here.
    	switch(index)
    	{
        	case 0:
          		return slot.Fill((ICompound) Left);
        	case 1:
          		return slot.Fill(Operator);
        	case 2:
          		return slot.Fill((ICompound) Right);
        	default:
        		// Any index outside 0 to 2 throws, so callers must iterate only up to SlotCount.
        		throw new System.ArgumentException("Index out of bounds");
    	}
    }		

    #endregion
    #region Comparison and hash
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
    	// Must match the number of cases in GetSlot.
    	get { return 3; }
    }

    #endregion
    #region Class members
	[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory
	{
		[ExcludeFromCodeCoverage]
    	protected override TSqlNotLessThan CreateErrorNode(ref LocationInfo location)
    	{
    		return new TSqlNotLessThan(ref location);
    	}
		[ExcludeFromCodeCoverage]
    	protected override TSqlNotLessThan CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
		{
			return new TSqlNotLessThan(text);
		}
		[ExcludeFromCodeCoverage]
 		public override Builder CreateBuilder(TSqlNotLessThan node)
		{
			return new Builder(node);
		}
	}
	private static NodeFactory factory;

	[ExcludeFromCodeCoverage]
	public static new Factory Factory
	{ 
		get
		{
			// Created on first access and then reused.
			return factory ?? (factory = new NodeFactory());
		}
	}

    [ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>                
		TSqlEmit.Instance.CreateNotLessThan(
			ctx.Apply(this.Left), 
			ctx.Apply(this.Operator), 
			ctx.Apply(this.Right));
	#endregion
	#region Serialization

	[Export(typeof (ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal new class Serializer : CompoundSerializer<TSqlNotLessThan>
	{ 
		/// <summary>
		/// Identifies this node type in serialized data; it must differ from every other serializer
		/// key, including the one used for TSqlOperator.
		/// </summary>
		public override long Key => uniqueKey;

		protected override void WriteChildren(TSqlNotLessThan node, SerializerContext ctx)
		{
			// Children are written as Left, Operator, Right; CreateObject reads them back in that
			// exact order, so changing one order without the other breaks reading.
			ctx.Write(node.Left);
			ctx.Write(node.Operator);
			ctx.Write(node.Right);
		}

		protected override TSqlNotLessThan CreateObject(SerializerContext ctx)
		{
			// Uses the non-validating constructor, so a stream holding a null child yields a node
			// with a null member instead of throwing.
			return new TSqlNotLessThan(
				(Miberia.AnsiSql.AST.SqlExpr) ctx.Read(),
				(TSqlOperator) ctx.Read(),
				(Miberia.AnsiSql.AST.SqlExpr) ctx.Read(),
				0);
		}
	}

	[ExcludeFromCodeCoverage]
	public new class Builder: CompoundBuilder<TSqlNotLessThan>
	{
        public Builder(TSqlNotLessThan origin = null) : base(origin)
        {
            // Only Left and Right are taken from the origin; the operator is not a builder member
            // and comes from the origin at build time.
            if(origin!=null)
            {
				left.Value = origin.Left;
				right.Value = origin.Right;
			}
        }

        public override int TypeId
        {
            get { return TSqlConstants.NotLessThan; }
        }
        private Member<Miberia.AnsiSql.AST.SqlExpr> left;
        public Miberia.AnsiSql.AST.SqlExpr Left
        {
        	get
        	{
    			return left.Value;
        	}
        	set
        	{
				// Null is rejected here, so a null side can only be reached by never setting it.
				left.SetValue(value ?? throw new System.ArgumentNullException("value","Left value can't be null."), this);
        	}
        }
        
        /// <summary>
        /// Returns a nested builder for Left created by the given factory and keeps it in the
        /// member, so the child is built together with this builder.
        /// </summary>
        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
        			where TNode : Miberia.AnsiSql.AST.SqlExpr
        			where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
			return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref left);
        }

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode>  builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
			left.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the member by reference through the accessor, so writes through it
        /// change this builder's own field.
        /// </summary>
        public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLeftSlot()
        {
        	return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(
				this,
				new MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Builder>((Builder builder) => ref builder.left));
        }

        private Member<Miberia.AnsiSql.AST.SqlExpr> right;
        public Miberia.AnsiSql.AST.SqlExpr Right
        {
        	get
        	{
    			return right.Value;
        	}
        	set
        	{
				// Null is rejected here, as with Left.
				right.SetValue(value ?? throw new System.ArgumentNullException("value","Right value can't be null."), this);
        	}
        }
        
        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
        			where TNode : Miberia.AnsiSql.AST.SqlExpr
        			where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
			return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref right);
        }

        public void SetRightBuilder<TNode>(IAstBuilder<TNode>  builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
			right.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRightSlot()
        {
        	return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(
				this,
				new MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Builder>((Builder builder) => ref builder.right));
        }

		protected override TSqlNotLessThan BuildImpl()
		{
			// With an origin, building is a copy: the origin's operator is kept and the copy is
			// tied to the builder's tracker token.
			if(this.Origin!=null)
			{
				return this.Origin.Copy(
					this.left.GetValue(),
					this.right.GetValue(),
					this.CopyTrackerToken);
			}

			try
			{
				// Without an origin, the emitter supplies the operator and the builder's comments
				// are attached.
				return TSqlEmit.Instance.NotLessThan(
					this.left.GetValue(),
					this.right.GetValue(),
					this.Comments);
			}
			catch(System.ArgumentNullException ane)
			{
				// A null side from the emitter is rethrown as the builder's missing-member
				// exception, so callers see which member was never set.
				throw GetMissingMemberException(ane);
			}
		}
	}
	#endregion
}
