/*
 * Represents an import selector of the form id => _ with three children: an identifier, a
 * right-arrow operator and an underscore punctuator. The internal constructors validate that none
 * of them is null, while the __filler overload used by deserialization skips that check. Slots,
 * Replace, the serializer and Copy all handle the children in the order Id, RightArrow,
 * Underscore. Copy can replace only the Id. The nested Builder exposes only Id, so the arrow and
 * underscore come either from the origin node or from SclEmit.
 */
namespace Snowflake.SnowConvert.Scala.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SclImportSelectorLambdaUnderscore : SclImportSelector
{
    /// <summary>
    /// The name of this node's class (<see cref="SclImportSelectorLambdaUnderscore"/>).
    /// </summary>
    public const string NodeName = "ImportSelectorLambdaUnderscore";
    public readonly SclIdent Id;
    public readonly SclOperator RightArrow;
    public readonly SclPunctuator Underscore;
    /// <summary>
    /// Only the identifier's text is read; the arrow and underscore are written as fixed text. An
    /// Id with text "Foo" gives "Foo=&gt;_".
    /// </summary>
    public override string GetName()
    {
        return Id.Text+"=>_";
    }
    #region SclEmit call-backs

    /// <summary>
    /// MemberValidation runs before any field is assigned and throws on the first null, so the null
    /// branch of the ternary is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclImportSelectorLambdaUnderscore(SclIdent id, SclOperator rightArrow, SclPunctuator underscore)
    : this(MemberValidation(id, rightArrow, underscore)? id : null, rightArrow, underscore, 0)
    {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SclIdent id, SclOperator rightArrow, SclPunctuator underscore)
    {
        // The check order is Id, RightArrow, Underscore; if both the arrow and the underscore are
        // null, the exception names RightArrow.
        var memberName = id == null ? nameof(Id) 
                : rightArrow == null ? nameof(RightArrow) 
                : underscore == null ? nameof(Underscore) : null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, $"{nameof(SclImportSelectorLambdaUnderscore)} must not contain null members.");
        }
        return true;
    }

    #endregion

    #region Constructors
    
    /// <summary>
	/// Initializes a new instance of <see cref="SclImportSelectorLambdaUnderscore"/> class.
	/// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaUnderscore(SclIdent id, SclOperator rightArrow, SclPunctuator underscore, int __filler)
    : base(0)
    {
        // This overload does no null check; it is the one CreateObject calls.
        this.Id = id;
        this.RightArrow = rightArrow;
        this.Underscore = underscore;
    }

    #endregion

    #region Serializable Constructors

    /// <summary>
    /// Same validation as the other internal constructor, but it also records the location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclImportSelectorLambdaUnderscore(SclIdent id, SclOperator rightArrow, SclPunctuator underscore, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(id, rightArrow, underscore)? id : null, rightArrow, underscore)
    {}

    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaUnderscore(ref LocationInfo locationInfo, SclIdent id, SclOperator rightArrow, SclPunctuator underscore)
    : base(ref locationInfo, false)
    {
        this.Id = id;
        this.RightArrow = rightArrow;
        this.Underscore = underscore;
    }

    #endregion

    #region Error Constructors
    
    /// <summary>
    /// Passes the caller's error flag through to the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaUnderscore(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}
    
    #endregion

    #region Generic Constructors
    
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorLambdaUnderscore(Sequence<PlainAtom> text) : base(text) {}

    /// <summary>
    /// This overload always marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorLambdaUnderscore(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected SclImportSelectorLambdaUnderscore(PlainAtom node)  : base(node) {}
    
    #endregion

    #region Simple properties
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.ImportSelectorLambdaUnderscore;
    
    #endregion

    #region Children management

    /// <summary>
    /// The slot order matches the serializer's order; any index outside 0 to 2 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Id);
			case 1: return slot.Fill(RightArrow);
			case 2: return slot.Fill(Underscore);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount =>  3;

    #endregion

    #region SclEmit call-back
    /// <summary>
    /// Builds a new node from the transformed children and leaves this one unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateImportSelectorLambdaUnderscore
        (
            ctx.Apply(Id),
			ctx.Apply(RightArrow),
			ctx.Apply(Underscore)
        );
    }

    #endregion

    #region Tree builder

 	/// <summary>
 	/// Created on the first access to Factory and cached after that.
 	/// </summary>
 	static Factory<SclImportSelectorLambdaUnderscore, Builder> factory;
	[ExcludeFromCodeCoverage]
    public static new Factory<SclImportSelectorLambdaUnderscore, Builder> Factory => factory ?? (factory = new Factory8());

	[ExcludeFromCodeCoverage]
    private class Factory8 : Factory<SclImportSelectorLambdaUnderscore, Builder>
    {
        protected override SclImportSelectorLambdaUnderscore CreateErrorNode(ref LocationInfo location) =>
            new SclImportSelectorLambdaUnderscore(ref location);
        protected override SclImportSelectorLambdaUnderscore CreateErrorNode(Sequence<PlainAtom> text) => 
            new SclImportSelectorLambdaUnderscore(text);
        

        public override Builder CreateBuilder(SclImportSelectorLambdaUnderscore node) => 
            new Builder(node);
    }
	#endregion

	#region Serialization
	
	/// <summary>
	/// Abstraction that allow to serialize/deserialize <see cref="SclImportSelectorLambdaUnderscore"/> objects.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SclImportSelectorLambdaUnderscore>
	{
		/// <summary>
		/// Tags this node type in serialized data so that the serializer can select this type when
		/// reading.
		/// </summary>
		const long uniqueKey = 637659261460460179L;

		public override long Key => uniqueKey;

		/// <summary>
		/// Serializes the class <see cref="SclImportSelectorLambdaUnderscore"/> to a
		/// <see cref="SerializerContext"/>.
		/// </summary>
		/// <param name='node'>The <see cref="SclImportSelectorLambdaUnderscore"/> node to serialize.</param>
		/// <param name='ctx'>The current <see cref="SerializerContext"/>.</param>
		protected override void WriteChildren(SclImportSelectorLambdaUnderscore node, SerializerContext ctx)
		{
            // The write order must match the positional reads in CreateObject.
            ctx.Write(node.Id);
            ctx.Write(node.RightArrow);
            ctx.Write(node.Underscore);
        }

		/// <summary>
		/// Deserializes the class <see cref="SclImportSelectorLambdaUnderscore"/> from a <see cref="SerializerContext"/>.
		/// </summary>
		/// <param name='ctx'>The current <see cref="SerializerContext"/>.</param>
		/// <returns>A new instance of <see cref="SclImportSelectorLambdaUnderscore"/>.</returns>
		protected override SclImportSelectorLambdaUnderscore CreateObject(SerializerContext ctx)
		{
			// Children read from the stream are cast to their expected types and pass through the
			// __filler constructor without a null check.
			return new SclImportSelectorLambdaUnderscore
            (
                (SclIdent)ctx.Read(),
				(SclOperator)ctx.Read(),
				(SclPunctuator)ctx.Read(), __filler: 0
			);
		}
	}

	#endregion

    #region Copy Utility
    /// <summary>
    /// Only the identifier can be replaced. A null id keeps the current Id, and RightArrow and
    /// Underscore are always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclImportSelectorLambdaUnderscore Copy(SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = SclEmit.Instance.CreateImportSelectorLambdaUnderscore
        (
            id ?? Id,
			RightArrow,
			Underscore
        );
        TrackCopy(result,trackerTokenSource);
		return result;
    }
	#endregion

	#region Builder
	/// <summary>
	/// Utility class that allows build custom instances of <see cref="SclImportSelectorLambdaUnderscore"/> objects.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<SclImportSelectorLambdaUnderscore>
	{
		/// <summary>
		/// The only member the builder holds; it is seeded from the origin when one is given.
		/// </summary>
		SclIdent id;
		/// <summary>
		/// Initializes a new instance of <see cref="Builder"/> class using <paramref name="origin"/> parameter.
		/// </summary>
		/// <param name='origin'>
		/// The node used as origin for this builder.
		/// </param>
		public Builder(SclImportSelectorLambdaUnderscore origin = null) : base(origin) 
		{
			if (origin != null)
			{
                this.id = origin.Id;
			}
		}

		/// <inheritdoc/>
		public override int TypeId =>  SclConstants.ImportSelectorLambdaUnderscore;

        /// <summary>
        /// Value for Id.
        /// </summary>
        public SclIdent Id	{
			get => 
				id;
			set
			{

				// Null is accepted when an origin exists, because Copy then falls back to the
				// origin's Id.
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
		SclImportSelectorLambdaUnderscore BuildImpl()
		{
			// With an origin, the result is a tracked copy carrying the possibly changed Id.
			if (this.Origin != null)
			{
				return this.Origin.Copy(id,CopyTrackerToken);
			}
			try
			{
				// Without an origin, only the Id and Comments are passed; a null Id surfaces as an
				// ArgumentNullException, which is converted through GetMissingMemberException.
				return SclEmit.Instance.ImportSelectorLambdaUnderscore(id, Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}

	#endregion
}
