/*
 * Represents a call to a SnowFlake system function as a two-slot compound node: the function name
 * keyword and its argument list, both required. The internal constructors check both children for
 * null before assigning them, while the error constructors build placeholder nodes with neither
 * child set. Serialization, GetSlot, Copy and Replace all treat the function as child 0 and the
 * argument list as child 1. The nested Builder edits an existing node or assembles a new one,
 * building any attached argument-list builder first.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.SnowFlake.Sql.Ast;
public class SfSystemFunctionCall : SqlStat, ISqlTopLevelStatement, ISfAst
{

	/// <summary>
	/// Child slot 0; null only on nodes made by the error constructors.
	/// </summary>
	public readonly SfSystemFunctionNameKeyword Function;
	/// <summary>
	/// Child slot 1; the same null rule as Function applies.
	/// </summary>
	public readonly SqlArgumentList ArgumentList;

	/// <summary>
	/// The Child's node name.
	/// </summary>
	public new const string NodeName = "SystemFunctionCall";

	/// <summary>
	/// The static constructor copies this from SfLanguageServices.InitToken; instance constructors
	/// only read it and discard the value.
	/// </summary>
	private static readonly Nil InitToken;

	/// <summary>
	/// Returned as the nested Serializer's Key.
	/// </summary>
	private const long uniqueKey = 639276724023075750L;

	/// <summary>
	/// MemberValidation either throws or returns true, so the null! branch is never taken, and the
	/// trailing zero picks the protected overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfSystemFunctionCall(SfSystemFunctionNameKeyword function, SqlArgumentList argumentList)
		: this(MemberValidation(function, argumentList) ? function : null!, argumentList, 0)
	{
		// The null coalescing operation in the deeper constructor
		// prevents the warning (Nullable compiler phase does not check all possible
		// execution paths) in parent constructors.

		// Hide this constructor to prevent clients to use the
		// "this(..., 0)" workaround for defining constructors.

	} // constructor

	/// <summary>
	/// Validate non-optional members are not null.
	/// </summary>
	/// <param name="function">
	/// Not documented.
	/// </param>
	/// <param name="argumentList">
	/// Not documented.
	/// </param>
	/// <returns>
	/// Not documented.
	/// </returns>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SfSystemFunctionNameKeyword function, SqlArgumentList argumentList)
	{
		// The function is checked first, so when both children are null the exception names
		// Function.
		var err = function is null ? nameof(Function) : argumentList is null ? nameof(ArgumentList) : null;
		if (err is not null) throw new ArgumentNullException(err, $"{nameof(SfSystemFunctionCall)} must not contain null members.");
		return true;
	} // MemberValidation


	#region Constructors/Destructors

	/// <summary>
	/// This is the constructor
	/// </summary>
	/// <param name="function">
	/// Not documented.
	/// </param>
	/// <param name="argumentList">
	/// Not documented.
	/// </param>
	/// <param name="__filler">
	/// ABC workaround.
	/// </param>
	[ExcludeFromCodeCoverage]
	protected SfSystemFunctionCall(SfSystemFunctionNameKeyword function, SqlArgumentList argumentList, int __filler)
	: base(0)
	{ _ = InitToken;
		this.Function = function;
		this.ArgumentList = argumentList;
	} // constructor


























































    #endregion Constructors/Destructors

	#region Internal Constructors
	/// <summary>
	/// Runs the same checks as the plain internal constructor, then keeps the source location and
	/// marks the node as not an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfSystemFunctionCall(SfSystemFunctionNameKeyword function, SqlArgumentList argumentList, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(function, argumentList) ? function : null!, argumentList)
	{
		// The null coalescing operation in the deeper constructor
		// prevents the warning (Nullable compiler phase does not check all possible
		// execution paths) in parent constructors.

		// Hide this constructor to prevent clients to use the
		// "this(..., 0)" workaround for defining constructors.

	} // constructor
	[ExcludeFromCodeCoverage]
	protected SfSystemFunctionCall(ref LocationInfo locationInfo, SfSystemFunctionNameKeyword function, SqlArgumentList argumentList)
	: base(ref locationInfo, false)
	{ _ = InitToken;
		this.Function = function;
		this.ArgumentList = argumentList;
	} // constructor

    #endregion Internal Constructors

    #region Error Constructors

    /// <summary>
    /// None of the error constructors assign a child, so Function and ArgumentList read null on
    /// these nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
	protected SfSystemFunctionCall(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{ _ = InitToken;
	} // constructor
    [ExcludeFromCodeCoverage]
	protected internal SfSystemFunctionCall(Sequence<PlainAtom> text)
    : base(text)
	{ _ = InitToken;
	} // constructor
    [ExcludeFromCodeCoverage]
	protected internal SfSystemFunctionCall(ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{ _ = InitToken;
	} // constructor
	[ExcludeFromCodeCoverage]
	protected SfSystemFunctionCall(PlainAtom node)
	: base(node)
	{ _ = InitToken;
	} // constructor

    #endregion Error Constructors



    #region Protected Class Attributes and Methods

    [ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SfSystemFunctionCall>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(SfSystemFunctionCall node, SerializerContext ctx)
		{
			// Function is written before ArgumentList, and CreateObject reads them back in this
			// order.
			ctx.Write(node.Function);
			ctx.Write(node.ArgumentList);
		} // WriteChildren

		protected override SfSystemFunctionCall CreateObject(SerializerContext ctx)
		{
			// Goes through the filler constructor, which skips MemberValidation.
			return new SfSystemFunctionCall((SfSystemFunctionNameKeyword)ctx.Read()!,(SqlArgumentList)ctx.Read()!, 0); 		
		} // CreateObject

	} // Serializer

	#endregion Protected Class Attributes and Methods



	#region Internal Overriden Methods

    #region Node Interface

    [ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.SystemFunctionCall;	

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is the function keyword and 1 the argument list, matching SlotCount of 2; other
		// indexes throw.
		switch (index)
		{
			case 0:
				return slot.Fill(this.Function);
			case 1:
				return slot.Fill(this.ArgumentList);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	} // GetSlot

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

 	#region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SfSystemFunctionCall, SfSystemFunctionCall.Builder>
    {
        protected override SfSystemFunctionCall CreateErrorNode(ref LocationInfo location)
        {
            // Builds an error node at the given location through the constructor that passes
            // isError true.
            return new SfSystemFunctionCall(ref location);
        } // CreateErrorNode
        protected override SfSystemFunctionCall CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfSystemFunctionCall(text);
        } // CreateErrorNode
        public override SfSystemFunctionCall.Builder CreateBuilder(SfSystemFunctionCall node)
        {
            return new SfSystemFunctionCall.Builder(node);
        } // CreateBuilder
    } // class NodeFactory
 	[ExcludeFromCodeCoverage]	
	public static Factory<SfSystemFunctionCall, Builder> Factory => factory ??= new NodeFactory();
	private static NodeFactory? factory = null;
    #endregion Factory

	/// <summary>
	/// Null arguments keep the current children, so Copy(argumentList: list) keeps Function and
	/// swaps only the arguments. The new node comes from SfEmit and is passed to TrackCopy with the
	/// token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfSystemFunctionCall Copy
	(
		SfSystemFunctionNameKeyword? function = null,
		SqlArgumentList? argumentList = null,
		ICopyTrackerTokenSource? trackerTokenSource = null
	)
	{
		var node = SfEmit.Instance.CreateSystemFunctionCall(
			function ?? Function,
			argumentList ?? ArgumentList
		);

        TrackCopy(node, trackerTokenSource);
		return node;
	} // Copy
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
        // Applies the replacer to each child in slot order and builds a fresh node; no copy
        // tracking happens here.
        var node = SfEmit.Instance.CreateSystemFunctionCall
        (
            ctx.Apply<SfSystemFunctionNameKeyword> (this.Function), 
            ctx.Apply(this.ArgumentList)
        );
        return node;
	} // Replace
    #endregion Node Interface

	[ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;





    #endregion Internal Overriden Methods

	/// <summary>
	/// Runs before any instance constructor, so InitToken is set by the time the constructors read
	/// it.
	/// </summary>
	static SfSystemFunctionCall()
	{
		InitToken  = SfLanguageServices.InitToken;
	} // static constructor

	#region Builder
	[ExcludeFromCodeCoverage]	
	public class Builder : CompoundBuilder<SfSystemFunctionCall>
	{

		public Builder(SfSystemFunctionCall? origin = null)
		: base(origin)
		{
		// The function is taken as a plain reference, while the argument list goes into a builder
		// member that can later hold a nested builder.
		if (origin is not null)
		{
			function = origin.Function;
			argumentList.Value = origin.ArgumentList;
		}; // if
		} // constructor

		public override int TypeId => SfConstants.SystemFunctionCall;	

		#region Members

		/// <summary>
		/// Stored without a member wrapper, so it has no nested builder, and changes must call
		/// SetModified explicitly.
		/// </summary>
		SfSystemFunctionNameKeyword? function;
		BaseBuilder.Member<SqlArgumentList> argumentList;
		#endregion Members

		#region Properties


		public SfSystemFunctionNameKeyword Function 
		{ 
			// With no origin, this returns null until a value is set, despite the non-null
			// property type.
			get => function!;
			set
			{
				// Null is accepted when editing an origin, because Copy then falls back to the
				// origin's Function; a new node needs a real keyword.
				if (Origin is null && value is null)
					throw new ArgumentNullException("value", $"{nameof(Function)} value can't be null.");
				function = value;
				SetModified();
			}
		} // Function
		public SqlArgumentList ArgumentList 
		{ 
			get => argumentList.Value;
			// Rejects null whether or not there is an origin.
			set => argumentList.SetValue( value  ?? throw new ArgumentNullException("value", $"{nameof(ArgumentList)} value can't be null."), this);
		} // ArgumentList
		public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlArgumentList
        where TBuilder : BaseBuilder, IAstBuilder<TNode>	        
		{
			return GetBuilder(factory,ref argumentList);
		} // GetArgumentListBuilder
		/// <summary>
		/// Shorthand that uses the standard SqlArgumentList factory.
		/// </summary>
		public SqlArgumentList.Builder GetArgumentListBuilder() => GetArgumentListBuilder(SqlArgumentList.Factory);
		public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlArgumentList
		{
			argumentList.SetBuilder(builder, this);
		} // SetArgumentListBuilder
		public MemberProxy<SqlArgumentList> GetArgumentListSlot()
		{
			// The proxy reaches argumentList by reference, so edits through it change this
			// builder's own member.
			return CreateMemberProxy<Builder, SqlArgumentList>(this, builder => ref builder.argumentList);
		} // GetArgumentListSlot









		#endregion Properties

		#region IBuidler Interface
		[ExcludeFromCodeCoverage]
		protected override SfSystemFunctionCall BuildImpl()
		{
			if (Origin is not null)
			{
				// An attached argument-list builder is built first and takes precedence over the
				// stored value; a null function makes Copy keep the origin's.
				return Origin.Copy(function, argumentList.Builder?.Build() ?? argumentList.Value, CopyTrackerToken);
			} // if
			else
			{
				try
				{
					return SfEmit.Instance.SystemFunctionCall(
							function,argumentList.Builder?.Build() ?? argumentList.Value
						);
				} // try
				catch (ArgumentNullException ex)
				{
					// Rethrows an ArgumentNullException raised while building as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				} // catch
			} // else
		} // Build
		#endregion IBuilder Interface

    } // class Builder
	#endregion Builder


} // SfSystemFunctionCall
