/*
 * Implements ISyScanOption as an immutable syntax-tree node that pairs a quotes keyword with an
 * on/off keyword. The internal constructors reject null children, while the serializer and the
 * error-node constructors skip that check. Copy and Replace rebuild the node through SyEmit. The
 * nested Builder stores the on/off choice as a plain OnOffKeyword value rather than a node, so a
 * new keyword node is created from that value when the builder builds.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.Sybase.Sql.Ast {
  /// <summary>
  /// Auto-generated abstract syntax tree node SyQuotes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public partial class SyQuotes : SqlCompound, ISyScanOption {
  	
    /// <summary>
    /// Name of the node when used in code generation
    /// </summary>
    public const string NodeName = "Quotes";

    /// <summary>
    /// Represents the AST type `SyKeyword`.
    /// </summary>
    public readonly SyKeyword Quotes;

    /// <summary>
    /// Represents the AST type `SqlOnOffKeyword`.
    /// </summary>
    public readonly SqlOnOffKeyword OnOff;

    /// <summary>
    /// Shared by all instances and created the first time the Factory property is read.
    /// </summary>
    static NodeFactory factory;


    /// <summary>
    /// MemberValidation throws or returns true, so the conditional only forces validation to run
    /// before the constructor chains.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SyQuotes(
        	SyKeyword @quotes,
        	SqlOnOffKeyword @onOff) : this((MemberValidation(@quotes, @onOff) ? @quotes : null), @onOff, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        	SyKeyword @quotes,
        	SqlOnOffKeyword @onOff)
    {
        	// Quotes is checked before OnOff, so when both are null the exception names Quotes.
        	string nullMember = (@quotes == null ? "Quotes" :
        	(@onOff == null ? "OnOff" : null));
      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, "SyQuotes must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Constructor without validation, chosen by the extra int parameter; the serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected  SyQuotes(
        	SyKeyword @quotes,
        	SqlOnOffKeyword @onOff, int __filler) : base(0)
    {
    	
      { _ = InitToken; }
    	
    	
        this.Quotes = @quotes;
        this.OnOff = @onOff;

    }

    /// <summary>
    /// Validates like the other internal constructor, then keeps location information with isError
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SyQuotes(
        	SyKeyword @quotes,
        	SqlOnOffKeyword @onOff,
        	ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(@quotes, @onOff) ? @quotes : null), @onOff)
    {
    }

    [ExcludeFromCodeCoverage]
    protected  SyQuotes(
    	ref LocationInfo locationInfo,
    	SyKeyword @quotes,
    	SqlOnOffKeyword @onOff)
      : base(ref locationInfo, false)
    {
    	
      { _ = InitToken; }
    	
    	
    	
    	
        this.Quotes = @quotes;
        this.OnOff = @onOff;
    }

    [ExcludeFromCodeCoverage]
    protected SyQuotes(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    	
      { _ = InitToken; }
    }

    /// <summary>
    /// NodeFactory's error node from text; both children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SyQuotes(Sequence<PlainAtom> text)
      : base(text)
    {
    	
      _ = InitToken;
    }

    /// <summary>
    /// Error node at a location, with isError true and null children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SyQuotes(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    	
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
	protected SyQuotes(PlainAtom node) : base(node)
	{
		
      _ = InitToken;
	}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SyConstants.Quotes; }
    }

    /// <summary>
    /// Slot 0 is Quotes and slot 1 is OnOff, matching SlotCount of 2; other indexes throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
          return slot.Fill(Quotes);
        if (index == 1)
          return slot.Fill(OnOff);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SyQuotes, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// With no argument the existing OnOff node is reused; with a value, SqlEmit creates a new
    /// keyword node for it, while Quotes is always kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SyQuotes Copy(
        	OnOffKeyword? @onOff = null,
    	Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var _copy = SyEmit.Instance.CreateQuotes(Quotes, (!@onOff.HasValue ? OnOff : SqlEmit.Instance.OnOffKeyword(@onOff.Value)));
      TrackCopy(_copy, trackerTokenSource);
    	return _copy;
    }

    /// <summary>
    /// Both children pass through the context, so a replacement can reach either keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return SyEmit.Instance.CreateQuotes(ctx.Apply(Quotes), ctx.Apply(OnOff));
    }


    #region Private initialization

    static readonly Nil InitToken;

    /// <summary>
    /// Reading SyLanguageServices.InitToken forces that class to be initialized before any instance
    /// of this node is constructed.
    /// </summary>
    static SyQuotes()
    {
    	InitToken = SyLanguageServices.InitToken;
          	  
    }
    #endregion
    
  	#region Node-specific overrides

      [ExcludeFromCodeCoverage]
      public override LanguageServices Services { get { return SyLanguageServices.Instance; } }

	#endregion
  }

  
  /// <summary>
  /// Auto-generated.
  /// </summary>
  partial class SyQuotes
  {
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SyQuotes, Builder>
    {
      protected override SyQuotes CreateErrorNode(ref LocationInfo location)
      {
        return new SyQuotes(ref location);
      }

      protected override SyQuotes CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SyQuotes(text);
      }

      public override Builder CreateBuilder(SyQuotes node)
      {
        return new Builder(node);
      }
    }
    const long uniqueKey = 639276723919673391;

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SyQuotes>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SyQuotes node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Written Quotes then OnOff; CreateObject must read them in this same order.
        ctx.Write(node.Quotes);
        ctx.Write(node.OnOff);
      }

      protected override SyQuotes CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Uses the constructor without validation, so null children read from the stream are not
        // rejected here.
        return new SyQuotes(((SyKeyword)ctx.Read()), ((SqlOnOffKeyword)ctx.Read()), 0);
      }
    }
  }

  
  partial class SyQuotes {
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SyQuotes>
	{
      /// <summary>
      /// Holds the keyword's Kind, not the node; without an origin it keeps the enum's default
      /// value until the property is set.
      /// </summary>
      OnOffKeyword onOff;

      public Builder(SyQuotes origin = null) : base(origin)
      {
        if (origin != null)
        {
          // The Kind of the origin's on/off node is cast to OnOffKeyword, copying only the on/off
          // choice and not the node.
          this.onOff = ((OnOffKeyword)origin.OnOff.Kind);
        }
      }

      public override int TypeId => SyConstants.Quotes;

      	public OnOffKeyword OnOff
      	{
        	get { return this.onOff; }
          	set { 
          	  this.onOff = value;
          	  // A plain field has no member tracking of its own, so the builder is marked modified
          	  // here instead.
          	  SetModified(); 
              }
        }
        


      /// <summary>
      /// On the origin path onOff always converts to a nullable with a value, so Copy always
      /// creates a new OnOff node, even when the value is unchanged.
      /// </summary>
      protected override SyQuotes BuildImpl()
      {
        if (Origin != null)
        	return (Origin).Copy(
        				this.onOff,
        			 CopyTrackerToken);
        try
        {
          return SyEmit.Instance.Quotes(
        						this.onOff,
        		Comments);
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException raised while the node is created is rethrown as the builder's
          // missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }

}
