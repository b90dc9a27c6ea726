/*
 * Represents an import of a single identifier after a stable-id prefix, such as an import of
 * a.b.C, with three children: StableId, Dot and Id. The internal constructors run
 * MemberValidation, so they reject null members. The protected __filler overload, which the
 * deserializer uses, skips that check. GetSlot, Replace, the serializer and Copy all handle the
 * children in the same order: StableId, Dot, Id. The nested Builder either copies an origin node
 * with replaced members or, without an origin, asks SclEmit to create a new node from the Id and
 * StableId.
 */
namespace Snowflake.SnowConvert.Scala.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SclImportExprId : SclImportExpr
{
    /// <summary>
    /// The name of this node's class (<see cref="SclImportExprId"/>).
    /// </summary>
    public const string NodeName = "ImportExprId";
    public readonly SclIdent Id;
    /// <summary>
    /// Joins the stable id's name and the identifier's text with a dot; a StableId named
    /// "scala.collection" and an Id with text "Map" give "scala.collection.Map".
    /// </summary>
    public override string GetName()
    {
        return StableId.GetName()+"."+Id.Text;
    }
    /// <summary>
    /// A single-identifier import names exactly one thing, so the array always has one element.
    /// </summary>
    public override string[] GetNames()
    {
        return new []{GetName()};
    }
    #region SclEmit call-backs

    /// <summary>
    /// Validation runs inside the this(...) argument list, so it happens before any field is
    /// assigned. MemberValidation either throws or returns true, so the null branch of the ternary
    /// is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclImportExprId(@SclStableId stableId, SclPunctuator dot, SclIdent id)
    : this(MemberValidation(stableId, dot, id)? stableId : null, dot, id, 0)
    {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(@SclStableId stableId, SclPunctuator dot, SclIdent id)
    {
        // Only the first null member, checked in the order StableId, Dot, Id, is reported; if both
        // dot and id are null, the exception names Dot.
        var memberName = stableId == null ? nameof(StableId) 
                : dot == null ? nameof(Dot) 
                : id == null ? nameof(Id) : null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, $"{nameof(SclImportExprId)} must not contain null members.");
        }
        return true;
    }

    #endregion

    #region Constructors
    
    /// <summary>
	/// Initializes a new instance of <see cref="SclImportExprId"/> class.
	/// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportExprId(@SclStableId stableId, SclPunctuator dot, SclIdent id, int __filler)
    : base(stableId, dot, 0)
    {
        this.Id = id;
    }

    #endregion

    #region Serializable Constructors

    /// <summary>
    /// Same validation as the other internal constructor, but it also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclImportExprId(@SclStableId stableId, SclPunctuator dot, SclIdent id, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(stableId, dot, id)? stableId : null, dot, id)
    {}

    [ExcludeFromCodeCoverage]
    protected SclImportExprId(ref LocationInfo locationInfo, @SclStableId stableId, SclPunctuator dot, SclIdent id)
    : base(ref locationInfo, stableId, dot)
    {
        this.Id = id;
    }

    #endregion

    #region Error Constructors
    
    [ExcludeFromCodeCoverage]
    protected SclImportExprId(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}
    
    #endregion

    #region Generic Constructors
    
    [ExcludeFromCodeCoverage]
    protected internal SclImportExprId(Sequence<PlainAtom> text) : base(text) {}

    [ExcludeFromCodeCoverage]
    protected internal SclImportExprId(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected SclImportExprId(PlainAtom node)  : base(node) {}
    
    #endregion

    #region Simple properties
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.ImportExprId;
    
    #endregion

    #region Children management

    /// <summary>
    /// Slot indices follow the same StableId, Dot, Id order as the serializer, and they must stay
    /// within SlotCount; any index other than 0 to 2 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.StableId);
			case 1: return slot.Fill(Dot);
			case 2: return slot.Fill(this.Id);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount =>  3;

    #endregion

    #region SclEmit call-back
    /// <summary>
    /// Applies the context to each child and builds a fresh node from the results, so this node
    /// itself is not changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateImportExprId
        (
            ctx.Apply(StableId),
			ctx.Apply(Dot),
			ctx.Apply(Id)
        );
    }

    #endregion

    #region Tree builder

 	/// <summary>
 	/// Created on the first access to Factory and reused after that.
 	/// </summary>
 	static Factory<SclImportExprId, Builder> factory;
	[ExcludeFromCodeCoverage]
    public static new Factory<SclImportExprId, Builder> Factory => factory ?? (factory = new Factory10());

	[ExcludeFromCodeCoverage]
    private class Factory10 : Factory<SclImportExprId, Builder>
    {
        protected override SclImportExprId CreateErrorNode(ref LocationInfo location) =>
            new SclImportExprId(ref location);
        protected override SclImportExprId CreateErrorNode(Sequence<PlainAtom> text) => 
            new SclImportExprId(text);
        

        public override Builder CreateBuilder(SclImportExprId node) => 
            new Builder(node);
    }
	#endregion

	#region Serialization
	
	/// <summary>
	/// Abstraction that allow to serialize/deserialize <see cref="SclImportExprId"/> objects.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SclImportExprId>
	{
		/// <summary>
		/// Tags this node type in serialized output; WriteChildren and CreateObject rely on it to
		/// match the type.
		/// </summary>
		const long uniqueKey = 637649685766736930L;

		public override long Key => uniqueKey;

		/// <summary>
		/// Serializes the class <see cref="SclImportExprId"/> to a
		/// <see cref="SerializerContext"/>.
		/// </summary>
		/// <param name='node'>The <see cref="SclImportExprId"/> node to serialize.</param>
		/// <param name='ctx'>The current <see cref="SerializerContext"/>.</param>
		protected override void WriteChildren(SclImportExprId node, SerializerContext ctx)
		{
            // The write order must match the read order in CreateObject, because reading is purely
            // positional.
            ctx.Write(node.StableId);
            ctx.Write(node.Dot);
            ctx.Write(node.Id);
        }

		/// <summary>
		/// Deserializes the class <see cref="SclImportExprId"/> from a <see cref="SerializerContext"/>.
		/// </summary>
		/// <param name='ctx'>The current <see cref="SerializerContext"/>.</param>
		/// <returns>A new instance of <see cref="SclImportExprId"/>.</returns>
		protected override SclImportExprId CreateObject(SerializerContext ctx)
		{
			// Uses the __filler constructor, so values read from the stream bypass
			// MemberValidation.
			return new SclImportExprId
            (
                (SclStableId)ctx.Read(),
				(SclPunctuator)ctx.Read(),
				(SclIdent)ctx.Read(), __filler: 0
			);
		}
	}

	#endregion

    #region Copy Utility
    /// <summary>
    /// Passes null as the id, so Copy keeps this node's Id and replaces at most the stable id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SclImportExpr CopyImportExpr(@SclStableId stableId, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(stableId, null, trackerTokenSource);

    /// <summary>
    /// A null argument keeps the current child. Dot is always reused from this node. TrackCopy
    /// registers the new node with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclImportExprId Copy(@SclStableId stableId = null, SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = SclEmit.Instance.CreateImportExprId
        (
            stableId ?? StableId,
			Dot,
			id ?? Id
        );
        TrackCopy(result,trackerTokenSource);
		return result;
    }
	#endregion

	#region Builder
	/// <summary>
	/// Utility class that allows build custom instances of <see cref="SclImportExprId"/> objects.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<SclImportExprId>
	{
		/// <summary>
		/// A Member can hold either a plain value or a nested builder. BuildImpl prefers the
		/// builder's result when one is set. The id field is a plain value only.
		/// </summary>
		Zenletia.Common.AST.BaseBuilder.Member<@SclStableId> stableId;
		SclIdent id;
		/// <summary>
		/// Initializes a new instance of <see cref="Builder"/> class using <paramref name="origin"/> parameter.
		/// </summary>
		/// <param name='origin'>
		/// The node used as origin for this builder.
		/// </param>
		public Builder(SclImportExprId origin = null) : base(origin) 
		{
			if (origin != null)
			{
                // Seeds the fields from the origin, so the getters return the origin's values
                // until they are overwritten.
                this.stableId.Value = origin.StableId;
                this.id = origin.Id;
			}
		}

		/// <inheritdoc/>
		public override int TypeId =>  SclConstants.ImportExprId;

        /// <summary>
        /// Value for StableId.
        /// </summary>
        public @SclStableId StableId	{
			get =>
				this.stableId.Value;
			// Rejects null even when an origin exists, unlike the Id setter below.
			set => this.stableId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StableId value can't be null."), this);
			
		}

		/// <summary>
		/// Get a builder for the StableId property.
		/// </summary>
		public TBuilder GetStableIdBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			where TNode : @SclStableId
		{
			
			// Passes the member by ref so the nested builder it returns can be stored in stableId
			// and picked up by BuildImpl.
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref stableId);
		}

		/// <summary>
		/// Get a builder for the StableId property.
		/// </summary>
		public new
		@SclStableId.Builder GetStableIdBuilder()
			=> this.GetStableIdBuilder(@SclStableId.Factory);

		/// <summary>
		/// Sets a builder for the StableId property.
		/// </summary>
		public void SetStableIdBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) 
			where TNode : @SclStableId
			{
				this.stableId.SetBuilder(builder, this);
			}

		/// <summary>
		/// Get a slot builder for the StableId property.
		/// </summary>
		public MemberProxy<@SclStableId>
		GetStableIdSlot() => CreateMemberProxy<Builder, @SclStableId>(this, static (Builder b) => ref b.stableId);
		

        /// <summary>
        /// Value for Id.
        /// </summary>
        public SclIdent Id	{
			get => 
				id;
			set
			{

				// Null is allowed only when an origin exists, because BuildImpl's Copy then treats
				// a null id as "keep the origin's Id".
				if (this.Origin == null && value == null)
				{
					throw new ArgumentNullException(nameof(value), "Id value can't be null.");
				}
				this.id = value;				
				SetModified();
			}
		}
        

		/// <inheritdoc/>
		protected override
		SclImportExprId BuildImpl()
		{
			// With an origin, the result is a tracked copy in which only the changed members
			// differ. A nested StableId builder, if set, is built first and wins over the stored
			// value.
			if (this.Origin != null)
			{
				return this.Origin.Copy((stableId.Builder as IBuilder<@SclStableId>)?.Build() ?? stableId.Value, id,CopyTrackerToken);
			}
			// Without an origin, SclEmit receives the Id, the StableId and the builder's Comments.
			// A null argument surfaces as an ArgumentNullException, which is converted through
			// GetMissingMemberException.
			try
			{
				return SclEmit.Instance.ImportExprId(id, (stableId.Builder as IBuilder<@SclStableId>)?.Build() ?? stableId.Value, Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}

	#endregion
}
