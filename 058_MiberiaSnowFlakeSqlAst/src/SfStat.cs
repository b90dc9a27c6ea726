/*
 * Wraps one SQL statement and its optional trailing semicolon as a two-slot compound syntax node
 * for the SnowFlake dialect. Normal nodes come from the internal constructors, which reject a null
 * statement before any field is set. The error constructors build placeholder nodes that leave
 * both children at their defaults. The nested Serializer, GetSlot, Copy and Replace all handle the
 * children in the same fixed order: statement, then semicolon. The Builder edits an existing node
 * or assembles a new one, and finishes through Copy or SfEmit.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
namespace Miberia.SnowFlake.Sql.Ast;
public class SfStat : SqlStat, ISfCompound, ISqlTopLevelStatement, ISqlStatementWithTermination, IScriptLineageRelation
{

	/// <summary>
	/// Child slot 0; only the non-error constructors assign it.
	/// </summary>
	public readonly ISqlStatement Stat;

	/// <summary>
	/// Child slot 1; an empty option means the statement has no terminating semicolon.
	/// </summary>
	public readonly Option<SqlPunctuator> Semicolon;

	/// <summary>
	/// The Child's node name.
	/// </summary>
	public new const string NodeName = "Stat";

	/// <summary>
	/// The static constructor copies this from SfLanguageServices.InitToken; each instance
	/// constructor only reads it and discards the value.
	/// </summary>
	private static readonly Nil InitToken;

	/// <summary>
	/// Returned as the Key of the nested Serializer.
	/// </summary>
	private const long uniqueKey = 639276724023073841L;

	/// <summary>
	/// MemberValidation throws rather than returning false, so the null! branch is never passed on,
	/// and the trailing zero selects the protected overload below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
		: this(MemberValidation(stat) ? stat : null!, semicolon, 0)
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
	/// <param name="stat">
	/// Not documented.
	/// </param>
	/// <returns>
	/// Not documented.
	/// </returns>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(ISqlStatement stat)
	{
		// The reported parameter name is NodeName, "Stat", the only required member; the semicolon
		// is an option and needs no check.
		var err = stat is null ?NodeName: null;
		if (err is not null) throw new ArgumentNullException(err, $"{nameof(SfStat)} must not contain null members.");
		return true;
	} // MemberValidation

	/// <summary>
	/// Returns the Stat field, which is null on nodes built by the error constructors.
	/// </summary>
	public ISqlStatement GetStatement()
	{
		return Stat;
	} // GetStatement


	#region Constructors/Destructors

	/// <summary>
	/// This is the constructor
	/// </summary>
	/// <param name="stat">
	/// Not documented.
	/// </param>
	/// <param name="semicolon">
	/// Not documented.
	/// </param>
	/// <param name="__filler">
	/// ABC workaround.
	/// </param>
	[ExcludeFromCodeCoverage]
	protected SfStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
	: base(0)
	{ _ = InitToken;
		this.Stat = stat;
		this.Semicolon = semicolon;
	} // constructor


























































    #endregion Constructors/Destructors

	#region Internal Constructors
	/// <summary>
	/// Runs the same validation as the plain internal constructor, but passes the source location
	/// on and builds a non-error node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(stat) ? stat : null!, semicolon)
	{
		// The null coalescing operation in the deeper constructor
		// prevents the warning (Nullable compiler phase does not check all possible
		// execution paths) in parent constructors.

		// Hide this constructor to prevent clients to use the
		// "this(..., 0)" workaround for defining constructors.

	} // constructor
	/// <summary>
	/// Passes isError false to the base; there is no null check here, so the internal overload must
	/// validate first.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
	: base(ref locationInfo, false)
	{ _ = InitToken;
		this.Stat = stat;
		this.Semicolon = semicolon;
	} // constructor

    #endregion Internal Constructors

    #region Error Constructors

    /// <summary>
    /// None of the error constructors assign Stat or Semicolon, so Stat reads null on such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
	protected SfStat(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{ _ = InitToken;
	} // constructor
    [ExcludeFromCodeCoverage]
	protected internal SfStat(Sequence<PlainAtom> text)
    : base(text)
	{ _ = InitToken;
	} // constructor
    [ExcludeFromCodeCoverage]
	protected internal SfStat(ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{ _ = InitToken;
	} // constructor
	[ExcludeFromCodeCoverage]
	protected SfStat(PlainAtom node)
	: base(node)
	{ _ = InitToken;
	} // constructor

    #endregion Error Constructors

    /// <summary>
    /// Reports this node to IScriptLineageRelation as a SQL statement, whatever the type of the
    /// wrapped statement.
    /// </summary>
    public RelationKind RelationKind => RelationKind.SqlStatement;
    #region Protected Class Attributes and Methods

    [ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SfStat>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(SfStat node, SerializerContext ctx)
		{
			// Writes the statement first, then the semicolon option; CreateObject must read them
			// back in this same order.
			ctx.Write(node.Stat);
			node.Semicolon.Serialize(ctx);
		} // WriteChildren

		protected override SfStat CreateObject(SerializerContext ctx)
		{
			// Uses the filler constructor, so a deserialized node skips the null check on the
			// statement.
			return new SfStat((ISqlStatement)ctx.Read()!,Option<SqlPunctuator>.Read(ctx), 0); 		
		} // CreateObject

	} // Serializer

	#endregion Protected Class Attributes and Methods



	#region Internal Overriden Methods

    #region Node Interface

    [ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.Stat;	

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is the statement and 1 the semicolon, matching SlotCount of 2; any other index
		// throws.
		switch (index)
		{
			case 0:
				return slot.Fill(this.Stat);
			case 1:
				// The option fills the slot itself, which covers the case where no semicolon is
				// present.
				return this.Semicolon.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	} // GetSlot

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

 	#region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SfStat, SfStat.Builder>
    {
        protected override SfStat CreateErrorNode(ref LocationInfo location)
        {
            // Calls the constructor that marks the node as an error at the given location.
            return new SfStat(ref location);
        } // CreateErrorNode
        protected override SfStat CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfStat(text);
        } // CreateErrorNode
        public override SfStat.Builder CreateBuilder(SfStat node)
        {
            return new SfStat.Builder(node);
        } // CreateBuilder
    } // class NodeFactory
 	[ExcludeFromCodeCoverage]	
	public static Factory<SfStat, Builder> Factory => factory ??= new NodeFactory();
	private static NodeFactory? factory = null;
    #endregion Factory

	/// <summary>
	/// A null stat keeps the current statement. For semicolon, true adds a fresh semicolon
	/// punctuator, false removes it, and null keeps the existing option. For example,
	/// Copy(semicolon: false) on "SELECT 1;" yields a node with the same statement and an empty
	/// Semicolon.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfStat Copy
	(
		ISqlStatement? stat = null,

		bool? semicolon = null,
		ICopyTrackerTokenSource? trackerTokenSource = null
	)
	{
		var node = SfEmit.Instance.CreateStat
		(
			stat ?? Stat,

			semicolon.HasValue ? semicolon.Value ? (SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Semicolon : Option.Empty : Semicolon


		);

        TrackCopy(node, trackerTokenSource);
		return node;
	} // Copy
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
        // Applies the replacer to each child in slot order and builds a new node from the results;
        // unlike Copy, it does not call TrackCopy.
        var node = SfEmit.Instance.CreateStat
        (
            ctx.Apply<ISqlStatement> (this.Stat), 
            ctx.Apply(this.Semicolon)
        );
        return node;
	} // Replace
    #endregion Node Interface

	[ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;





    #endregion Internal Overriden Methods

	/// <summary>
	/// Runs before any instance constructor, so InitToken is already set when the constructors read
	/// it.
	/// </summary>
	static SfStat()
	{
		InitToken  = SfLanguageServices.InitToken;
	} // static constructor

	#region Builder
	[ExcludeFromCodeCoverage]	
	public class Builder : CompoundBuilder<SfStat>
	{

		/// <summary>
		/// Reduces the origin's semicolon option to a flag. It becomes true when a semicolon is
		/// present; otherwise it stays null, which Copy later treats as keep unchanged.
		/// </summary>
		public Builder(SfStat? origin = null)
		: base(origin)
		{
		if (origin is not null)
		{
			stat.Value = origin.Stat;
			if (origin.Semicolon.HasValue) {
				semicolon = origin.Semicolon.HasValue;;
			}; // if
		}; // if
		} // constructor

		public override int TypeId => SfConstants.Stat;	

		#region Members

		BaseBuilder.Member<ISqlStatement> stat;
		bool? semicolon;
		#endregion Members

		#region Properties


		public ISqlStatement Stat 
		{ 
			get => stat.Value;
			// Null is rejected here, so a missing statement can only arise when nothing was ever
			// assigned.
			set => stat.SetValue( value  ?? throw new ArgumentNullException("value", $"{nameof(Stat)} value can't be null."), this);
		} // Stat
		public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : class, ISqlStatement
        where TBuilder : BaseBuilder, IAstBuilder<TNode>	        
		{
			// Hands out a builder for the statement child, made with the given factory and tied to
			// this builder's stat member.
			return GetBuilder(factory,ref stat);
		} // GetStatBuilder
		public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : class, ISqlStatement
		{
			stat.SetBuilder(builder, this);
		} // SetStatBuilder
		public MemberProxy<ISqlStatement> GetStatSlot()
		{
			// The proxy reaches the stat member by reference, so changes through it go to this
			// builder's own field.
			return CreateMemberProxy<Builder, ISqlStatement>(this, builder => ref builder.stat);
		} // GetStatSlot








        public bool? Semicolon 
        {
            get => semicolon;
            set 
            { 
                semicolon = value;
                // Semicolon is a plain field, so the change is flagged by hand with SetModified.
                SetModified();
            }
        } // Semicolon

		#endregion Properties

		#region IBuidler Interface
		[ExcludeFromCodeCoverage]
		protected override SfStat BuildImpl()
		{
			if (Origin is not null)
			{
				// Rebuilds from the origin through Copy; if the origin had a semicolon, the true
				// flag yields a new semicolon punctuator, not the origin's instance.
				return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
			} // if
			else
			{
				try
				{
					// With no origin, the semicolon flag, null included, goes straight to
					// SfEmit.Stat together with the collected comments.
					return SfEmit.Instance.Stat(
							stat.GetValue(),semicolon, Comments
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


} // SfStat
