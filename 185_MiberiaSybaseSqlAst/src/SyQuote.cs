/*
 * Implements ISyScanOption as an immutable syntax-tree node that pairs a quote keyword with a
 * literal SQL expression. The internal constructors check that both children are present, while
 * the serializer and the error-node paths skip that check. Slot access, Copy and Replace expose
 * the two children and rebuild them through SyEmit. The nested Builder can change only the
 * literal, and it produces either a copy of an origin node or a new node. The serializer writes
 * and reads the children in one fixed order.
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
  /// Auto-generated abstract syntax tree node SyQuote.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public partial class SyQuote : SqlCompound, ISyScanOption {
  	
    /// <summary>
    /// Name of the node when used in code generation
    /// </summary>
    public const string NodeName = "Quote";

    /// <summary>
    /// Represents the AST type `SyKeyword`.
    /// </summary>
    public readonly SyKeyword Quote;

    /// <summary>
    /// Represents the AST type `SqlExpr`.
    /// </summary>
    public readonly SqlExpr Literal;

    /// <summary>
    /// Shared by all instances and created the first time the Factory property is read.
    /// </summary>
    static NodeFactory factory;


    /// <summary>
    /// MemberValidation runs before the constructor chains and either throws or returns true, so
    /// the conditional always passes the quote keyword on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SyQuote(
        	SyKeyword @quote,
        	SqlExpr @literal) : this((MemberValidation(@quote, @literal) ? @quote : null), @literal, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        	SyKeyword @quote,
        	SqlExpr @literal)
    {
        	// Quote is checked first, so when both children are null the exception names Quote.
        	string nullMember = (@quote == null ? "Quote" :
        	(@literal == null ? "Literal" : null));
      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, "SyQuote must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Constructor without validation; the int parameter only tells this overload apart, and the
    /// serializer uses it to rebuild nodes without the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected  SyQuote(
        	SyKeyword @quote,
        	SqlExpr @literal, int __filler) : base(0)
    {
    	
      { _ = InitToken; }
    	
    	
        this.Quote = @quote;
        this.Literal = @literal;

    }

    /// <summary>
    /// Runs the same validation as the other internal constructor but keeps location information by
    /// chaining to the location-aware constructor with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SyQuote(
        	SyKeyword @quote,
        	SqlExpr @literal,
        	ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(@quote, @literal) ? @quote : null), @literal)
    {
    }

    [ExcludeFromCodeCoverage]
    protected  SyQuote(
    	ref LocationInfo locationInfo,
    	SyKeyword @quote,
    	SqlExpr @literal)
      : base(ref locationInfo, false)
    {
    	
      { _ = InitToken; }
    	
    	
    	
    	
        this.Quote = @quote;
        this.Literal = @literal;
    }

    /// <summary>
    /// Lets derived code choose whether this location marks an error node; both children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SyQuote(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    	
      { _ = InitToken; }
    }

    /// <summary>
    /// NodeFactory uses this for error nodes built from text; Quote and Literal stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SyQuote(Sequence<PlainAtom> text)
      : base(text)
    {
    	
      _ = InitToken;
    }

    /// <summary>
    /// Builds an error node at a location by passing isError true, leaving both children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SyQuote(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    	
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
	protected SyQuote(PlainAtom node) : base(node)
	{
		
      _ = InitToken;
	}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SyConstants.Quote; }
    }

    /// <summary>
    /// Slot 0 is Quote and slot 1 is Literal, matching SlotCount of 2; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
          return slot.Fill(Quote);
        if (index == 1)
          return slot.Fill(Literal);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SyQuote, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Keeps the current Quote keyword and replaces Literal only when an argument is given, so
    /// passing null cannot clear it; TrackCopy then links the copy to the tracker source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SyQuote Copy(
        	SqlExpr @literal = null,
    	Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var _copy = SyEmit.Instance.CreateQuote(Quote, (@literal ?? Literal));
      TrackCopy(_copy, trackerTokenSource);
    	return _copy;
    }

    /// <summary>
    /// Both children pass through the context, so a replacement can reach the keyword as well as
    /// the literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return SyEmit.Instance.CreateQuote(ctx.Apply(Quote), ctx.Apply(Literal));
    }


    #region Private initialization

    static readonly Nil InitToken;

    /// <summary>
    /// Reading SyLanguageServices.InitToken forces that class to be initialized before any instance
    /// of this node is constructed.
    /// </summary>
    static SyQuote()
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
  partial class SyQuote
  {
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SyQuote, Builder>
    {
      protected override SyQuote CreateErrorNode(ref LocationInfo location)
      {
        return new SyQuote(ref location);
      }

      protected override SyQuote CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SyQuote(text);
      }

      public override Builder CreateBuilder(SyQuote node)
      {
        return new Builder(node);
      }
    }
    const long uniqueKey = 639276723919671433;

    /// <summary>
    /// The MEF Export attribute exposes this serializer as an ISerializerDelegate so a composition
    /// container can find it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SyQuote>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SyQuote node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Children are written Quote then Literal, and CreateObject reads them in that same order,
        // so both methods must change together.
        ctx.Write(node.Quote);
        ctx.Write(node.Literal);
      }

      protected override SyQuote CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Uses the constructor without validation, so if Read returns null the node gets a null
        // child instead of throwing.
        return new SyQuote(((SyKeyword)ctx.Read()), ((SqlExpr)ctx.Read()), 0);
      }
    }
  }

  
  partial class SyQuote {
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SyQuote>
	{
      /// <summary>
      /// Only the literal is held here; the builder never stores or changes the Quote keyword.
      /// </summary>
      Member<SqlExpr> literal;

      public Builder(SyQuote origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.literal.Value = (origin.Literal);
        }
      }

      public override int TypeId => SyConstants.Quote;

      	public SqlExpr Literal
      	{
        	get { return this.literal.Value; }
          	set { 
          	  // Null is rejected as soon as it is assigned, not later when the node is built.
          	  this.literal.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Literal value can't be null."), this); 
              }
        }
        
      	public TBuilder GetLiteralBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
      	    where TNode : SqlExpr
      		where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
          return ((IBaseBuilder)this).GetBuilder(factory, ref this.literal);
        }
      	public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
          this.literal.SetBuilder( builder, this);
        }
        public MemberProxy<SqlExpr> GetLiteralSlot()
        {
          // The ref lambda gives the proxy direct access to the literal field, so writes through
          // the proxy update this builder.
          return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.literal);
        }


      /// <summary>
      /// With an origin, the result is a Copy that keeps the origin's Quote keyword; without one,
      /// SyEmit creates a node from the literal and the collected comments.
      /// </summary>
      protected override SyQuote BuildImpl()
      {
        if (Origin != null)
        	return (Origin).Copy(
        				this.literal.GetValue(),
        			 CopyTrackerToken);
        try
        {
          return SyEmit.Instance.Quote(
        						this.literal.GetValue(),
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
