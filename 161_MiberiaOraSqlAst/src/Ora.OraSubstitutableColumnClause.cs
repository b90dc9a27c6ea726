/*
 * Models the SubstitutableColumnClause rule as an immutable node whose only child is a choice
 * between an is-of-type alternative and an at-all-levels alternative. Validating internal
 * constructors chain into protected ones that only assign. A factory created on first use supplies
 * error nodes and builders. A MEF-exported serializer writes the choice and reads it back. Copy,
 * Replace and the nested Builder create new nodes through OraEmit, so existing nodes are never
 * mutated.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
  
  /// <summary>
  /// Parser rule: SubstitutableColumnClause
  /// </summary>
  public class OraSubstitutableColumnClause : OraCompound
  {
    /// <summary>
    /// Only child, slot 0. The validating constructors require its Value to be non-null, while the
    /// error-node constructors leave it unassigned.
    /// </summary>
    public readonly Choice<OraIsOfType, OraSubstitutableAtAllLevels> Condition;
    public const string NodeName = "SubstitutableColumnClause";
    
    /// <summary>
    /// Throws ArgumentNullException named "Condition" when the choice holds a null Value. Otherwise
    /// it returns true, which lets it sit inside a constructor-chaining conditional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition)
    {
      var  nullMember = condition.Value is null? "Condition": null;
      if(nullMember != null)
        throw new ArgumentNullException( nullMember, "OraSubstitutableColumnClause must not contain null members.");
      return true;
    }

    /// <summary>
    /// Validates before chaining. Because MemberValidation returns true or throws, condition is
    /// always forwarded as given, and the 0 picks the unchecked overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSubstitutableColumnClause(Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition) : this(MemberValidation(condition) ? condition : default, 0) { }

    /// <summary>
    /// Location-aware form of the same pattern; it chains to a constructor that passes isError
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSubstitutableColumnClause(Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(condition) ? condition : default) { }

    /// <summary>
    /// Assigns without a check. __filler only gives this overload a distinct signature, and
    /// deserialization calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSubstitutableColumnClause( Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition, int __filler) : base(0)
    {
      Condition = condition;
      
    }
    
    [ExcludeFromCodeCoverage]
    protected OraSubstitutableColumnClause( ref LocationInfo locationInfo, Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition)  : base(ref locationInfo, false)
    {
      Condition = condition;
      
    }
    
    /// <summary>
    /// Leaves the error flag to the caller, whereas the locationInfo-only constructor below fixes
    /// it to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSubstitutableColumnClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal OraSubstitutableColumnClause( Sequence<PlainAtom> text): base(text){}

    [ExcludeFromCodeCoverage]
    protected internal OraSubstitutableColumnClause(ref LocationInfo locationInfo): base(ref locationInfo, true){}

    [ExcludeFromCodeCoverage]
    protected OraSubstitutableColumnClause(PlainAtom node) : base(node)
    {
      
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      { 
        return OraConstants.SubstitutableColumnClause; 
      }
    }

    /// <summary>
    /// Index 0 is the only valid slot, and the choice fills it. Any other index throws
    /// ArgumentException, matching SlotCount 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot)
    {
      switch( index)
      {
        case 0: return Condition.Fill(ref slot);
        default: throw new ArgumentException( "Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override  int SlotCount
    {
      get
      {
        return 1;
      }
    }

    /// <summary>
    /// Assigned on the first Factory read and reused afterwards.
    /// </summary>
    private static Factory<OraSubstitutableColumnClause, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraSubstitutableColumnClause, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraSubstitutableColumnClause, Builder>
    {
      /// <summary>
      /// Error nodes built here carry no Condition.
      /// </summary>
      protected override OraSubstitutableColumnClause CreateErrorNode( ref LocationInfo location)
      {
        return new OraSubstitutableColumnClause( ref location);
      }

      protected override OraSubstitutableColumnClause CreateErrorNode( Sequence<PlainAtom> text)
      {
        return new OraSubstitutableColumnClause( text);
      }

      public override Builder CreateBuilder( OraSubstitutableColumnClause node)
      {
        return new Builder( node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraSubstitutableColumnClause>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren( OraSubstitutableColumnClause node, SerializerContext ctx)
      {
        // Writes the single choice. CreateObject reads it back with Choice.Read and uses the
        // filler constructor, so no validation runs.
        node.Condition.Serialize( ctx);
      }

      protected override OraSubstitutableColumnClause CreateObject( SerializerContext ctx)
      {
        return new OraSubstitutableColumnClause( Choice<OraIsOfType, OraSubstitutableAtAllLevels>.Read( ctx), 0);
      }
    }

    private const long uniqueKey = 639276723778670531L;

    /// <summary>
    /// A condition with Kind 0 keeps the current condition, and any other Kind replaces it. The new
    /// node is then registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraSubstitutableColumnClause Copy(
      Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition = default, 
ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = OraEmit.Instance.CreateSubstitutableColumnClause(
        condition.Kind == 0? this.Condition: condition);
      TrackCopy( copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Creates the replacement from ctx.Apply of the condition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
      return OraEmit.Instance
      .CreateSubstitutableColumnClause(
        ctx.Apply(this.Condition));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraSubstitutableColumnClause>
    {
      /// <summary>
      /// Starts as the origin's condition when an origin is given.
      /// </summary>
      private Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition;
      private Zenletia.Common.AST.ChoiceBuilder<OraIsOfType, OraSubstitutableAtAllLevels> conditionBuilder;

      public Builder( OraSubstitutableColumnClause origin = null) : base( origin)
      {
        if( origin != null)
        {
          this.condition = origin.Condition;
        }
      }
      
      public override int TypeId
      {
        get
        {
          return OraConstants.SubstitutableColumnClause;
        }
      }
      
      /// <summary>
      /// Wraps the current condition in a ChoiceBuilder on first access. Once it exists, its built
      /// value takes precedence over the field in BuildImpl.
      /// </summary>
      public  Zenletia.Common.AST.ChoiceBuilder<OraIsOfType, OraSubstitutableAtAllLevels> ConditionBuilder
      {
        get
        {
          return conditionBuilder ?? (conditionBuilder = CreateChoiceBuilder( condition));
        }
      }
      
      public  Choice<OraIsOfType, OraSubstitutableAtAllLevels> Condition
      {
        get
        {
          return condition;
        }
        // Rejects a null Value only for builders without an origin. It then marks the builder
        // modified and drops the nested builder so that builder cannot overwrite this value.
        set
        {
          if( Origin == null && value.Value is null)
          {
            throw new ArgumentNullException( "value", "Condition value can't be null.");
          }
          condition = value;
          SetModified();
          conditionBuilder = null;
        }
      }

      /// <summary>
      /// An origin is copied using the builder's CopyTrackerToken, and without one the node comes
      /// fresh from OraEmit. In both paths a nested builder's result is first stored into
      /// condition.
      /// </summary>
      protected override OraSubstitutableColumnClause BuildImpl()
      {
        if( Origin != null)
        {
          OraSubstitutableColumnClause origin = Origin;
          return origin.Copy(
            conditionBuilder != null? condition=conditionBuilder.Build(): condition, CopyTrackerToken);
        }
        try
        {
          return OraEmit.Instance.SubstitutableColumnClause(
            conditionBuilder != null? condition=conditionBuilder.Build(): condition);
        }
        catch( ArgumentNullException anex)
        {
          // Rewraps the null-argument failure as the builder's missing-member exception.
          throw GetMissingMemberException( anex);
        }
      }
    }
    
    
  } // OraSubstitutableColumnClause
} // Miberia.Ora.Sql.Ast
