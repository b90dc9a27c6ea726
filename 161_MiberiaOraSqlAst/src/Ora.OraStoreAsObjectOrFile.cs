/*
 * Models one StoreAsObjectOrFile parse result as an immutable node with two keyword children and a
 * choice between an object-relational alternative and a file-with-LOB alternative. The internal
 * constructors null-check the members and then chain to protected constructors that only assign
 * fields. The error-node constructors leave every child unset. GetSlot, the serializer, Copy and
 * Replace all handle the children in the same order: Store, Aas, StoreAsOptions. The nested
 * Builder edits only the choice, and it builds either a Copy of its origin or a new node through
 * OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  
  /// <summary>
  /// Parser rule: StoreAsObjectOrFile
  /// </summary>
  public class OraStoreAsObjectOrFile : OraCompound
  {
    /// <summary>
    /// First child, slot 0. It is non-null on nodes from the validating constructors, but the
    /// error-node constructors leave it unassigned.
    /// </summary>
    public readonly OraKeyword Store;
    public readonly SqlKeyword Aas;
    /// <summary>
    /// Slot 2. Validation checks the choice's Value for null, not the Choice itself.
    /// </summary>
    public readonly Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> StoreAsOptions;
    public const string NodeName = "StoreAsObjectOrFile";
    
    /// <summary>
    /// The conditional runs MemberValidation before chaining. It either throws or returns true, so
    /// store is always forwarded unchanged, and the trailing 0 selects the unchecked overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraStoreAsObjectOrFile( OraKeyword store, SqlKeyword aas, Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions) : this(MemberValidation( store,  aas,  storeAsOptions)? store: default(OraKeyword), aas, storeAsOptions, 0)
    {}

    /// <summary>
    /// Checks the members in field order and reports only the first null one. For example, a null
    /// aas together with a null storeAsOptions value throws with the parameter name "Aas".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( OraKeyword store, SqlKeyword aas, Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions)
    {
      var  nullMember = store is null? "Store": aas is null? "Aas": storeAsOptions.Value is null? "StoreAsOptions": null;
      if(nullMember != null)
        throw new ArgumentNullException( nullMember, "OraStoreAsObjectOrFile must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns without checks. The __filler parameter only separates this signature from the
    /// validating internal one, and the serializer calls this overload directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraStoreAsObjectOrFile( OraKeyword store, SqlKeyword aas, Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions, int __filler) : base(0)
    {
      Store = store;
      Aas = aas;
      StoreAsOptions = storeAsOptions;
      
    }
    
    /// <summary>
    /// Uses the same validate-then-chain conditional, but goes to the location-aware constructor
    /// and passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraStoreAsObjectOrFile( OraKeyword store, SqlKeyword aas, Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions, ref LocationInfo locationInfo) : this( ref locationInfo, MemberValidation( store,  aas,  storeAsOptions)? store: default(OraKeyword), aas, storeAsOptions)
    {}

    [ExcludeFromCodeCoverage]
    protected OraStoreAsObjectOrFile( ref LocationInfo locationInfo, OraKeyword store, SqlKeyword aas, Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions)  : base(ref locationInfo, false)
    {
      Store = store;
      Aas = aas;
      StoreAsOptions = storeAsOptions;
      
    }
    
    [ExcludeFromCodeCoverage]
    protected OraStoreAsObjectOrFile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    /// <summary>
    /// Error node built from raw text atoms; all three children stay unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraStoreAsObjectOrFile( Sequence<PlainAtom> text): base(text){}

    /// <summary>
    /// Error node at a location: passes isError true and assigns no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraStoreAsObjectOrFile(ref LocationInfo locationInfo): base(ref locationInfo, true){}

    [ExcludeFromCodeCoverage]
    protected OraStoreAsObjectOrFile(PlainAtom node) : base(node)
    {
      
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      { 
        return OraConstants.StoreAsObjectOrFile; 
      }
    }

    /// <summary>
    /// Returns children by index in the fixed order Store, Aas, StoreAsOptions. Any other index,
    /// negative included, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot)
    {
      switch( index)
      {
        case 0: return slot.Fill(Store);
        case 1: return slot.Fill(Aas);
        case 2: return StoreAsOptions.Fill(ref slot);
        default: throw new ArgumentException( "Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override  int SlotCount
    {
      get
      {
        // Must equal the number of cases handled in GetSlot.
        return 3;
      }
    }

    /// <summary>
    /// Set on the first read of Factory and reused afterwards.
    /// </summary>
    private static Factory<OraStoreAsObjectOrFile, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraStoreAsObjectOrFile, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraStoreAsObjectOrFile, Builder>
    {
      protected override OraStoreAsObjectOrFile CreateErrorNode( ref LocationInfo location)
      {
        return new OraStoreAsObjectOrFile( ref location);
      }

      protected override OraStoreAsObjectOrFile CreateErrorNode( Sequence<PlainAtom> text)
      {
        return new OraStoreAsObjectOrFile( text);
      }

      public override Builder CreateBuilder( OraStoreAsObjectOrFile node)
      {
        return new Builder( node);
      }
    }

    /// <summary>
    /// The MEF Export attribute registers this as an ISerializerDelegate. Its Key is the constant
    /// uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraStoreAsObjectOrFile>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren( OraStoreAsObjectOrFile node, SerializerContext ctx)
      {
        // The write order Store, Aas, StoreAsOptions must match the read order in CreateObject.
        ctx.Write( node.Store);
        ctx.Write( node.Aas);
        node.StoreAsOptions.Serialize( ctx);
      }

      protected override OraStoreAsObjectOrFile CreateObject( SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the reads happen in write order. The filler
        // constructor is used, so deserialized nodes skip null validation.
        return new OraStoreAsObjectOrFile( (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter>.Read( ctx), 0);
      }
    }

    private const long uniqueKey = 639276723778669433L;

    /// <summary>
    /// Only the choice can be swapped. A storeAsOptions whose Kind is 0 keeps this node's choice,
    /// any other Kind replaces it, and Store and Aas are always reused. The result goes to
    /// TrackCopy with trackerTokenSource.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraStoreAsObjectOrFile Copy(
      Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions = default, 
ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = OraEmit.Instance.CreateStoreAsObjectOrFile(
        Store, 
Aas, 
storeAsOptions.Kind == 0? this.StoreAsOptions: storeAsOptions);
      TrackCopy( copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Creates a new node from each child after ctx.Apply, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
      return OraEmit.Instance
      .CreateStoreAsObjectOrFile(
        ctx.Apply(this.Store), 
ctx.Apply(this.Aas), 
ctx.Apply(this.StoreAsOptions));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraStoreAsObjectOrFile>
    {
      /// <summary>
      /// Pending choice, seeded from the origin so an unchanged builder reproduces the origin's
      /// choice.
      /// </summary>
      private Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions;
      private Zenletia.Common.AST.ChoiceBuilder<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptionsBuilder;

      public Builder( OraStoreAsObjectOrFile origin = null) : base( origin)
      {
        if( origin != null)
        {
          this.storeAsOptions = origin.StoreAsOptions;
        }
      }
      
      public override int TypeId
      {
        get
        {
          return OraConstants.StoreAsObjectOrFile;
        }
      }
      
      /// <summary>
      /// Created on first use from the current storeAsOptions. While it exists, BuildImpl uses its
      /// built result instead of the field.
      /// </summary>
      public  Zenletia.Common.AST.ChoiceBuilder<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> StoreAsOptionsBuilder
      {
        get
        {
          return storeAsOptionsBuilder ?? (storeAsOptionsBuilder = CreateChoiceBuilder( storeAsOptions));
        }
      }
      
      public  Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> StoreAsOptions
      {
        get
        {
          return storeAsOptions;
        }
        // The null check applies only when there is no origin. Assigning also drops any nested
        // builder, so an older builder's result cannot overwrite this value at build time.
        set
        {
          if( Origin == null && value.Value is null)
          {
            throw new ArgumentNullException( "value", "StoreAsOptions value can't be null.");
          }
          storeAsOptions = value;
          SetModified();
          storeAsOptionsBuilder = null;
        }
      }

      /// <summary>
      /// With an origin, the node is rebuilt through Copy, which keeps its Store and Aas. Without
      /// one, only the choice and Comments are passed to OraEmit. In both paths a nested builder's
      /// result is first written back into storeAsOptions.
      /// </summary>
      protected override OraStoreAsObjectOrFile BuildImpl()
      {
        if( Origin != null)
        {
          OraStoreAsObjectOrFile origin = Origin;
          return origin.Copy(
            storeAsOptionsBuilder != null? storeAsOptions=storeAsOptionsBuilder.Build(): storeAsOptions, CopyTrackerToken);
        }
        try
        {
          return OraEmit.Instance.StoreAsObjectOrFile(
            storeAsOptionsBuilder != null? storeAsOptions=storeAsOptionsBuilder.Build(): storeAsOptions, Comments);
        }
        catch( ArgumentNullException anex)
        {
          // Converts a null-argument failure from OraEmit into the builder's missing-member
          // exception.
          throw GetMissingMemberException( anex);
        }
      }
    }
    
    
  } // OraStoreAsObjectOrFile
} // Miberia.Ora.Sql.Ast
