/*
 * Models an immutable syntax-tree clause with four members in a fixed order: an optional Set
 * keyword, a PublicAccessible keyword, an optional Equals operator and the IsAccesible literal.
 * GetSlot, WriteChildren and CreateObject all use this same order, so the four members must stay
 * aligned across them. New nodes come from RSEmit (through Copy, Replace and Builder.BuildImpl),
 * from the serializer, or as error nodes from the lazily created NodeFactory. The Builder stores
 * the optional tokens only as nullable flags, keeps the literal, and rebuilds the node through
 * Copy or RSEmit.
 */
namespace Miberia.RS.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;


////////////////////////////////////////////////////////////////////////////////
// Semantic Model Layer
//
// This module defines the semantic node RSSetPublicAccessibleClause.
// 
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SqlBuilder = RSSetPublicAccessibleClause.Builder;
using Miberia.AnsiSql.AST;
public class RSSetPublicAccessibleClause : RSCompound, IRSDataShareClause
{
    /// <summary>
    /// Empty when the clause has no leading keyword; Copy and the Builder never keep a specific
    /// token here, they recreate it from a bool as the Set keyword.
    /// </summary>
    public readonly Option<SqlKeyword> Set;
    public readonly RSKeyword PublicAccessible;
    /// <summary>
    /// Optional like Set; Copy's equals flag recreates it as the Equal operator or empties it.
    /// </summary>
    public readonly Option<SqlOperator> Equals;
    /// <summary>
    /// Required, like PublicAccessible: the validating constructors throw ArgumentNullException
    /// naming the member when either is null.
    /// </summary>
    public readonly SqlLiteralExpr IsAccesible;

    public const string NodeName = "SetPublicAccessibleClause";

    /// <summary>
    /// Returned as Serializer.Key, which identifies the child layout written by WriteChildren.
    /// </summary>
    private const long uniqueKey = 639276723832756435L;
    
    /// <summary>
    /// Either throws or returns true, so constructors can call it inside their chaining expression
    /// to check arguments before the base constructor runs; the false branch in those callers is
    /// never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(RSKeyword publicAccessible, SqlLiteralExpr isAccesible)
    {
    	if (publicAccessible == null)
    			throw new System.ArgumentNullException("PublicAccessible", "RSSetPublicAccessibleClause must not contain null members.");
    	if (isAccesible == null)
    			throw new System.ArgumentNullException("IsAccesible", "RSSetPublicAccessibleClause must not contain null members.");
		else
			return true;
    }
 
    /// This property gets the type of this AST node.
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return RSConstants.SetPublicAccessibleClause; } }
    
    /// This method gets the slots for this AST node.
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indices 0 to 3 follow source order and must agree with SlotCount; any other index,
        // negative included, throws ArgumentException.
        switch(index)
        {
            case 0:
                return Set.Fill(ref slot);
            case 1:
                return slot.Fill(PublicAccessible);
            case 2:
                return Equals.Fill(ref slot);
            case 3:
                return slot.Fill(IsAccesible);
        }
        throw new System.ArgumentException("Index out of bounds");
    }
    /// This property gets the amount of slots for this AST node.
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }
    
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory? factory;    
    [ExcludeFromCodeCoverage]
    public static Factory<RSSetPublicAccessibleClause, SqlBuilder> Factory {
        get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// For each nullable flag, null keeps this node's token, true makes a fresh Set keyword or
    /// Equal operator, and false leaves it empty; a null isAccesible keeps the current literal.
    /// PublicAccessible is always carried over. Example: Copy(set: false) gives the same clause
    /// without its leading keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSSetPublicAccessibleClause Copy(bool? set = null, bool? equals = null, SqlLiteralExpr? isAccesible = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = RSEmit.Instance.CreateSetPublicAccessibleClause((set != null) ? ((bool)set == true ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Set : (Option<SqlKeyword>)Option.Empty) : Set, PublicAccessible, (equals != null) ? ((bool)equals == true ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Equal : (Option<SqlOperator>)Option.Empty) : Equals, isAccesible ?? IsAccesible);
        // Registers the copy through trackerTokenSource; the Builder passes its CopyTrackerToken
        // here.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // ctx.Apply runs on every member in slot order, and the results always go to RSEmit as a
        // new node.
        return RSEmit.Instance.CreateSetPublicAccessibleClause(ctx.Apply(Set), ctx.Apply(PublicAccessible), ctx.Apply(Equals), ctx.Apply(IsAccesible));
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<RSSetPublicAccessibleClause>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren( RSSetPublicAccessibleClause node, SerializerContext ctx )
        {
            // The write order must match the read order in CreateObject exactly, or the members
            // would be read into the wrong fields.
            node.Set.Serialize(ctx);
            ctx.Write(node.PublicAccessible);
            node.Equals.Serialize(ctx);
            ctx.Write(node.IsAccesible);
        }
        protected override RSSetPublicAccessibleClause CreateObject(SerializerContext ctx)
        {
                    // Uses the unchecked filler constructor, so deserialized nodes skip
                    // MemberValidation; the trailing 0 only selects that overload.
                    return new RSSetPublicAccessibleClause(
                        Option<SqlKeyword>.Read(ctx), //Set
                        ((RSKeyword)ctx.Read()), //PublicAccessible
                        Option<SqlOperator>.Read(ctx), //Equals
                        ((SqlLiteralExpr)ctx.Read()), //IsAccesible
                        0); //unique
        }
    }
    /// <summary>
    /// The conditional calls MemberValidation before the chained constructor runs, so a null
    /// required member throws before any field is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSSetPublicAccessibleClause(Option<SqlKeyword> set, RSKeyword publicAccessible, Option<SqlOperator> equals, SqlLiteralExpr isAccesible) : this(MemberValidation(publicAccessible, isAccesible) ? set : default, publicAccessible, equals, isAccesible, 0) { }

    [ExcludeFromCodeCoverage]
    internal RSSetPublicAccessibleClause(Option<SqlKeyword> set, RSKeyword publicAccessible, Option<SqlOperator> equals, SqlLiteralExpr isAccesible, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(publicAccessible, isAccesible) ? set : default, publicAccessible, equals, isAccesible) { }

    /// <summary>
    /// __filler only tells this overload apart from the validating one; the fields are assigned
    /// without checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSSetPublicAccessibleClause(
        Option<SqlKeyword> set, RSKeyword publicAccessible, Option<SqlOperator> equals, SqlLiteralExpr isAccesible,
        int __filler) : base(0)
    {
        this.Set = set;
        this.PublicAccessible = publicAccessible;
        this.Equals = equals;
        this.IsAccesible = isAccesible;
    }
    /// <summary>
    /// Assigns the fields without checks like the filler overload, but keeps the source location
    /// and passes false as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSSetPublicAccessibleClause(
        ref LocationInfo locationInfo,
        Option<SqlKeyword> set, RSKeyword publicAccessible, Option<SqlOperator> equals, SqlLiteralExpr isAccesible)
       : base(ref locationInfo, false)
    {
        this.Set = set;
        this.PublicAccessible = publicAccessible;
        this.Equals = equals;
        this.IsAccesible = isAccesible;
    }
    /// <summary>
    /// Leaves all four members at their defaults; such nodes stand for errors rather than a parsed
    /// clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSSetPublicAccessibleClause(
        ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal RSSetPublicAccessibleClause(Sequence<PlainAtom> text)
        :base(text)
    {
    }
    /// <summary>
    /// Always marks the node as an error, and NodeFactory uses it for errors that have a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSSetPublicAccessibleClause(ref LocationInfo locationInfo)
        :base(ref locationInfo, isError:true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected RSSetPublicAccessibleClause(PlainAtom node)
        :base(node)
    {
    }   
    /// <summary>
    /// The Builder does not store PublicAccessible, so a node built from an origin takes its
    /// PublicAccessible from that origin through Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSSetPublicAccessibleClause>
    {
        System.Nullable<bool> set;
        System.Nullable<bool> equals;
        BaseBuilder.Member<SqlLiteralExpr> isAccesible;
        
        public Builder(RSSetPublicAccessibleClause? origin = null)
            : base(origin)
        {
            // A present token is stored as true, while an absent one leaves the flag null; Copy
            // reads null as keep-as-is, so the result is still empty.
            if (origin != null) 
            {
                if (origin.Set.HasValue) 
                {
                    set = origin.Set.HasValue;
                }
                if (origin.Equals.HasValue) 
                {
                    equals = origin.Equals.HasValue;
                }
                isAccesible.Value = origin.IsAccesible;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public override int TypeId { get { return RSConstants.SetPublicAccessibleClause; } }
        public System.Nullable<bool> Set 
        { 
            get { return set; } 
            // Every assignment marks the builder as modified, even when the value is unchanged.
            set 
            {
                set = value; 
                SetModified();
            }
        }
        public System.Nullable<bool> Equals 
        { 
            get { return equals; } 
            set 
            {
                equals = value; 
                SetModified();
            }
        }
        public SqlLiteralExpr IsAccesible 
        { 
            get { return isAccesible.Value; } 
            
            set 
            {
                // Rejects null right away instead of waiting until the node is built.
                this.isAccesible.SetValue(value ?? throw new System.ArgumentNullException("value", "IsAccesible value can't be null."), this); 
            }
        }
        public TBuilder GetIsAccesibleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.isAccesible); }
        public void SetIsAccesibleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
        {
             this.isAccesible.SetBuilder(builder, this);
        }
        
        public MemberProxy<SqlLiteralExpr> GetIsAccesibleSlot()
        {
            // The static lambda returns the field by ref, so the proxy reads and writes the
            // builder's own member in place.
            return CreateMemberProxy<Builder, SqlLiteralExpr>(this, static (Builder builder) => ref builder.isAccesible);
        }
        
        protected override RSSetPublicAccessibleClause BuildImpl()
        {
            // With an origin, null flags and an untouched literal give back the origin's members
            // unchanged through Copy.
            if (this.Origin != null)
                return Origin.Copy(this.set, this.equals, isAccesible.GetValue(), this.CopyTrackerToken);
            try
            {
                // Without an origin, any ArgumentNullException raised while creating the node,
                // such as a missing literal, is converted into the builder's missing-member
                // exception.
                return RSEmit.Instance.SetPublicAccessibleClause(this.isAccesible.GetValue(), this.set, this.equals, Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

	/// <summary>
	/// Supplies error nodes, built either from a location or from raw text, and builders seeded
	/// from an existing node.
	/// </summary>
	private class NodeFactory : Factory<RSSetPublicAccessibleClause, SqlBuilder>
		{
			[ExcludeFromCodeCoverage]
			protected override RSSetPublicAccessibleClause CreateErrorNode(ref LocationInfo location)
			{
				return new RSSetPublicAccessibleClause(ref location);
			}
			[ExcludeFromCodeCoverage]
			protected override RSSetPublicAccessibleClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSSetPublicAccessibleClause(text);
			}
			[ExcludeFromCodeCoverage]
			public override RSSetPublicAccessibleClause.Builder CreateBuilder(RSSetPublicAccessibleClause node)
			{
				return new RSSetPublicAccessibleClause.Builder(node);
			}
		}
}
