/////////////////////////////////////////////////
// GENERATED CODE, ANY CHANGE WILL BE OVERWRITTEN

#nullable enable
namespace Miberia.RS.Sql.Ast 
{
  using System;
  using System.Collections.Immutable;
  using System.ComponentModel.Composition;      
  using System.Diagnostics.CodeAnalysis;
  
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  
  using Atom = Zenletia.Common.AST.Atom;
  using Slot = Zenletia.Common.AST.Slot;
    
  
 
  ///<summary>
///RSAlterEncodeAuto
///</summary>
 public   class RSAlterEncodeAuto : global::Miberia.AnsiSql.AST.SqlAlterTableAction, IRSAst, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable
  {    
    
    /// <summary>
    /// Slot 0, which is the only child typed as SqlKeyword. Encode and Auto are RSKeyword. It stays
    /// null on nodes made by the location-only, text or plain-atom constructors.
    /// </summary>
    public readonly global::Miberia.AnsiSql.AST.SqlKeyword Alter;
    
    public readonly global::Miberia.RS.Sql.Ast.RSKeyword Encode;
    
    public readonly global::Miberia.RS.Sql.Ast.RSKeyword Auto;
    
    public const string NodeName = "AlterEncodeAuto";
    
    
    /// <summary>
    /// Set by the static constructor from RSLanguageServices.InitToken, and read into a discard by
    /// every instance constructor.
    /// </summary>
    private static readonly Nil InitToken ;
    
    /// <summary>
    /// Stores the children unchecked. The serializer calls it with a 0 filler, so deserialized
    /// nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterEncodeAuto(global::Miberia.AnsiSql.AST.SqlKeyword alter,global::Miberia.RS.Sql.Ast.RSKeyword encode,global::Miberia.RS.Sql.Ast.RSKeyword auto, int __filler) : base(0)
    {
		_ = InitToken;
			
      Alter = alter;
			
      Encode = encode;
			
      Auto = auto;
			
		}

	/// <summary>
	/// The conditional always yields alter, because MemberValidation throws on the first null
	/// member instead of returning false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSAlterEncodeAuto(global::Miberia.AnsiSql.AST.SqlKeyword alter,global::Miberia.RS.Sql.Ast.RSKeyword encode,global::Miberia.RS.Sql.Ast.RSKeyword auto) : this(MemberValidation(alter,encode,auto) ? alter : null, encode,auto, 0) { }
	
	[ExcludeFromCodeCoverage]
	
	private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword alter,global::Miberia.RS.Sql.Ast.RSKeyword encode,global::Miberia.RS.Sql.Ast.RSKeyword auto)
	{
	  // Checks run in the order Alter, Encode, Auto. If both encode and auto are null, only
	  // "Encode" is named.
	  string? param =
		alter == null ? "Alter":
		encode == null ? "Encode":
		auto == null ? "Auto":
			null;
	
		if (param != null)
    {
		  throw new System.ArgumentNullException(param, 
		    "RSAlterEncodeAuto" + " must not contain null members.");
		}

		return true;
  }

    /// <summary>
    /// Located, non-error node (isError false), with no null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected  RSAlterEncodeAuto(ref LocationInfo locationInfo,global::Miberia.AnsiSql.AST.SqlKeyword alter,global::Miberia.RS.Sql.Ast.RSKeyword encode,global::Miberia.RS.Sql.Ast.RSKeyword auto) : base(ref locationInfo, false) 
    {
		_ = InitToken;
			
      Alter = alter;
			
      Encode = encode;
			
      Auto = auto;
			
		}

    /// <summary>
    /// Validates first, then delegates to the located constructor. The ref parameter comes last to
    /// keep the two signatures distinct.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal  RSAlterEncodeAuto(global::Miberia.AnsiSql.AST.SqlKeyword alter,global::Miberia.RS.Sql.Ast.RSKeyword encode,global::Miberia.RS.Sql.Ast.RSKeyword auto, ref  LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter,encode,auto) ? alter : null, encode,auto) { }

    /// <summary>
    /// Leaves Alter, Encode and Auto null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterEncodeAuto(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
			_ =InitToken;
		}


    [ExcludeFromCodeCoverage]
    protected internal RSAlterEncodeAuto(Sequence<PlainAtom> text) : base(text) 
    {
		  _ = InitToken;
		}

    /// <summary>
    /// Passes isError true. NodeFactory uses it for error nodes at a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterEncodeAuto(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
    {
		  _ = InitToken;
		}

    [ExcludeFromCodeCoverage]
	protected RSAlterEncodeAuto(PlainAtom node)
		: base(node) 
	{ 
		_ = InitToken;
	}

    [ExcludeFromCodeCoverage]
    protected override int  AstType 
    {
      get {
        return RSConstants.AlterEncodeAuto;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order Alter, Encode, Auto must match SlotCount and the serializer's write order. Any
      // other index throws ArgumentException.
      switch (index)
      {
        case 0: return slot.Fill(Alter);
        case 1: return slot.Fill(Encode);
        case 2: return slot.Fill(Auto);
		    default:
		      throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int  SlotCount 
    {
      get {
        // Must equal the number of cases in GetSlot.
        return 3;
      }
    }

    [ExcludeFromCodeCoverage]
    public  static Factory<RSAlterEncodeAuto, RSAlterEncodeAuto.Builder> Factory 
    { 
      // Built on first access and then reused.
      get { return factory ?? (factory = new NodeFactory());} 
    }
    
    private static NodeFactory? factory = null;
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSAlterEncodeAuto, RSAlterEncodeAuto.Builder> 
    {
      protected override RSAlterEncodeAuto CreateErrorNode(ref LocationInfo location)
      {
        return new RSAlterEncodeAuto(ref location);
      }

      protected override RSAlterEncodeAuto CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new RSAlterEncodeAuto(text);
      }

      public override RSAlterEncodeAuto.Builder CreateBuilder(RSAlterEncodeAuto node) {
        return new RSAlterEncodeAuto.Builder(node);
      }
    }
    
    /// <summary>
    /// Nothing can be replaced, so the copy always carries the same three children. TrackCopy ties
    /// it to the token source, if one is given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAlterEncodeAuto Copy(
	 ICopyTrackerTokenSource? trackerTokenSource = null
		)
    {
			var node = RSEmit.Instance.CreateAlterEncodeAuto(Alter, Encode, Auto);

      TrackCopy(node, trackerTokenSource);

		  return node;
    }
    
    /// <summary>
    /// Each child passes through the context, and the node is rebuilt from the results in slot
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => RSEmit.Instance.CreateAlterEncodeAuto(ctx.Apply(Alter), ctx.Apply(Encode), ctx.Apply(Auto));
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services 
    { 
      get 
      {
        return RSLanguageServices.Instance;
      }
    }

    static RSAlterEncodeAuto()
    {
      InitToken = RSLanguageServices.InitToken;
    }

    
    /// <summary>
    /// Exported as an ISerializerDelegate so a composition container can find it.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<RSAlterEncodeAuto> 
    {
      public  override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(RSAlterEncodeAuto node, SerializerContext ctx)
      {
        // Must follow the same order as the reads in CreateObject.
        ctx.Write(node.Alter);
        ctx.Write(node.Encode);
        ctx.Write(node.Auto);
      }

      protected override  RSAlterEncodeAuto CreateObject(SerializerContext ctx)
      {
        // Reads run left to right, matching the writes. The second and third values must be
        // RSKeyword and the first SqlKeyword, or the cast throws InvalidCastException.
        return new RSAlterEncodeAuto((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.RS.Sql.Ast.RSKeyword)ctx.Read(), (global::Miberia.RS.Sql.Ast.RSKeyword)ctx.Read(), 0);
      }

    }
    
    /// <summary>
    /// The builder has no members, since every child is fixed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterEncodeAuto> 
		{
			
      public Builder(RSAlterEncodeAuto? origin = null) : base(origin) 
      {
      }
			
      public override int TypeId => RSConstants.AlterEncodeAuto;
      
      protected override RSAlterEncodeAuto BuildImpl()
      {
          if (Origin != null)
          {
            // With an origin, the build is a plain copy of it.
            return Origin.Copy(CopyTrackerToken);
          }
          
          try
          {
            // Without an origin, only Comments are passed. An ArgumentNullException from RSEmit is
            // rethrown through GetMissingMemberException.
            return RSEmit.Instance.AlterEncodeAuto(Comments);
          }
          catch (ArgumentNullException ex)
          {
            throw GetMissingMemberException(ex);
          }
      }
    }
    
    /// <summary>
    /// Returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723832710094L;
  }
}
