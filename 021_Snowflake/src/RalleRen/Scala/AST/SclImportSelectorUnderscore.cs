/*
 * Represents the underscore import selector, a node whose only child is an underscore punctuator.
 * The internal constructors reject a null underscore, while the __filler overload used by the
 * deserializer does not check it. GetSlot, Replace, the serializer and Copy each handle just that
 * one child. The nested Builder has no settable members: with an origin it copies the origin, and
 * without one it asks SclEmit to create the node from the comments alone.
 */
namespace Snowflake.SnowConvert.Scala.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SclImportSelectorUnderscore : SclImportSelector
{
    /// <summary>
    /// The name of this node's class (<see cref="SclImportSelectorUnderscore"/>).
    /// </summary>
    public const string NodeName = "ImportSelectorUnderscore";
    public readonly SclPunctuator Underscore;
    /// <summary>
    /// Backing field for the Factory property; it stays null until Factory is first read.
    /// </summary>
    private static Factory<SclImportSelectorUnderscore, Builder> factory;
    /// <summary>
    /// Returns a fixed "_" without reading the Underscore token.
    /// </summary>
    public override string GetName()
    {
        return "_";
    }
    #region SclEmit call-backs

    /// <summary>
    /// MemberValidation throws on a null underscore before the field is assigned, so the ternary
    /// always passes the argument through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclImportSelectorUnderscore(SclPunctuator underscore)
    : this(MemberValidation(underscore)? underscore : null, 0)
    {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SclPunctuator underscore)
    {
        // There is only one member to check, so a non-null value here always means Underscore.
        var memberName = underscore == null ? nameof(Underscore) : null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, $"{nameof(SclImportSelectorUnderscore)} must not contain null members.");
        }
        return true;
    }

    #endregion

    #region Constructors
    
    /// <summary>
	/// Initializes a new instance of <see cref="SclImportSelectorUnderscore"/> class.
	/// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorUnderscore(SclPunctuator underscore, int __filler)
    : base(0)
    {
        // Assigns without checking; this is the overload CreateObject uses.
        this.Underscore = underscore;
    }

    #endregion

    #region Serializable Constructors

    [ExcludeFromCodeCoverage]
    internal SclImportSelectorUnderscore(SclPunctuator underscore, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(underscore)? underscore : null)
    {}

    [ExcludeFromCodeCoverage]
    protected SclImportSelectorUnderscore(ref LocationInfo locationInfo, SclPunctuator underscore)
    : base(ref locationInfo, false)
    {
        this.Underscore = underscore;
    }

    #endregion

    #region Error Constructors
    
    /// <summary>
    /// Passes the caller's error flag through to the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclImportSelectorUnderscore(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}
    
    #endregion

    #region Generic Constructors
    
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorUnderscore(Sequence<PlainAtom> text) : base(text) {}

    /// <summary>
    /// This overload always marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclImportSelectorUnderscore(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected SclImportSelectorUnderscore(PlainAtom node)  : base(node) {}
    
    #endregion

    #region Simple properties
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.ImportSelectorUnderscore;
    
    #endregion

    #region Children management

    /// <summary>
    /// Only index 0 is valid, matching a SlotCount of 1; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
			case 0: return slot.Fill(Underscore);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount =>  1;

    #endregion

    #region SclEmit call-back
    /// <summary>
    /// Rebuilds the node from the transformed underscore token, so this node is left unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateImportSelectorUnderscore
        (
			ctx.Apply(Underscore)
        );
    }

    #endregion

    #region Tree builder

 	
	/// <summary>
	/// Creates Factory9 on first access and caches it in the static field.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public static new Factory<SclImportSelectorUnderscore, Builder> Factory => factory ?? (factory = new Factory9());

	[ExcludeFromCodeCoverage]
    private class Factory9 : Factory<SclImportSelectorUnderscore, Builder>
    {
        protected override SclImportSelectorUnderscore CreateErrorNode(ref LocationInfo location) =>
            new SclImportSelectorUnderscore(ref location);
        protected override SclImportSelectorUnderscore CreateErrorNode(Sequence<PlainAtom> text) => 
            new SclImportSelectorUnderscore(text);
        

        public override Builder CreateBuilder(SclImportSelectorUnderscore node) => 
            new Builder(node);
    }
	#endregion

	#region Serialization
	
	/// <summary>
	/// Abstraction that allow to serialize/deserialize <see cref="SclImportSelectorUnderscore"/> objects.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SclImportSelectorUnderscore>
	{
		/// <summary>
		/// Tags this node type in serialized data so that the serializer can select this type when
		/// reading.
		/// </summary>
		const long uniqueKey = 637656724756317532L;

		public override long Key => uniqueKey;

		/// <summary>
		/// Serializes the class <see cref="SclImportSelectorUnderscore"/> to a
		/// <see cref="SerializerContext"/>.
		/// </summary>
		/// <param name='node'>The <see cref="SclImportSelectorUnderscore"/> node to serialize.</param>
		/// <param name='ctx'>The current <see cref="SerializerContext"/>.</param>
		protected override void WriteChildren(SclImportSelectorUnderscore node, SerializerContext ctx)
		{
            // The single child is written in the same position that CreateObject reads it from.
            ctx.Write(node.Underscore);
        }

		/// <summary>
		/// Deserializes the class <see cref="SclImportSelectorUnderscore"/> from a <see cref="SerializerContext"/>.
		/// </summary>
		/// <param name='ctx'>The current <see cref="SerializerContext"/>.</param>
		/// <returns>A new instance of <see cref="SclImportSelectorUnderscore"/>.</returns>
		protected override SclImportSelectorUnderscore CreateObject(SerializerContext ctx)
		{
			return new SclImportSelectorUnderscore
            (
                (SclPunctuator)ctx.Read(), __filler: 0
			);
		}
	}

	#endregion

    #region Copy Utility
    /// <summary>
    /// Hides the base Copy. With no replaceable members, the copy is recreated from the same
    /// Underscore token and registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new SclImportSelectorUnderscore Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = SclEmit.Instance.CreateImportSelectorUnderscore
        (
			Underscore
        );
        TrackCopy(result,trackerTokenSource);
		return result;
    }
	#endregion

	#region Builder
	/// <summary>
	/// Utility class that allows build custom instances of <see cref="SclImportSelectorUnderscore"/> objects.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<SclImportSelectorUnderscore>
	{
		/// <summary>
		/// Initializes a new instance of <see cref="Builder"/> class using <paramref name="origin"/> parameter.
		/// </summary>
		/// <param name='origin'>
		/// The node used as origin for this builder.
		/// </param>
		public Builder(SclImportSelectorUnderscore origin = null) : base(origin) 
		{
		}

		/// <inheritdoc/>
		public override int TypeId =>  SclConstants.ImportSelectorUnderscore;

        

        

		/// <inheritdoc/>
		protected override
		SclImportSelectorUnderscore BuildImpl()
		{
			// With an origin, the build is a tracked copy of it, because there are no members to
			// override.
			if (this.Origin != null)
			{
				return this.Origin.Copy(CopyTrackerToken);
			}
			try
			{
				// Without an origin, only Comments are supplied; an ArgumentNullException from
				// creation is converted through GetMissingMemberException.
				return SclEmit.Instance.ImportSelectorUnderscore(Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}

	#endregion
}
