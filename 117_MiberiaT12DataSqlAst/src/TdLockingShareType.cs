/*
 * Defines a locking-type syntax node carrying one keyword child, Share, together with the glue the
 * shared AST framework needs. Regular construction checks that the keyword is present. The error
 * paths build nodes from a location or raw text without it. The framework sees the keyword through
 * a single slot. The exported serializer stores it under a fixed key, and Copy, Replace and
 * Builder each produce new nodes through TdEmit.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast {
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.ComponentModel.Composition;
  
  [ExcludeFromCodeCoverage]
  public class TdLockingShareType : TdLockingType
  {
    public readonly TdKeyword Share;
    public new const string NodeName = "LockingShareType";
    /// <summary>
    /// Used as the serializer Key that identifies this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723624116092L;
    
    /// <summary>
    /// Because MemberValidation throws on null and otherwise returns true, the ternary hands the
    /// same keyword on. It is there only to run the check in the initializer.
    /// </summary>
    internal TdLockingShareType(TdKeyword share)
        : this(MemberValidation(share) ? share : null, 0) { }
        
    
    
    private static bool MemberValidation(TdKeyword share)
    {
      if (share == null) {
        string message = "TdLockingShareType must not contain null members.";
        throw new ArgumentNullException("Share", message);
      }
      return true;
    }
    
    /// <summary>
    /// The extra int exists only to give this overload a distinct signature. The keyword is stored
    /// unchecked, and the base is given 0.
    /// </summary>
    protected TdLockingShareType(TdKeyword share, int __filler)
          : base(0)
    {
      this.Share = share;
    }

    /// <summary>
    /// Checks the keyword, then stores the location with the error flag cleared.
    /// </summary>
    internal TdLockingShareType(TdKeyword share, ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(share) ? share : null) { }
    
    
    protected TdLockingShareType(ref LocationInfo locationInfo, TdKeyword share)
          : base(ref locationInfo, false)
    {
      this.Share = share;
    }
    
    protected TdLockingShareType(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {}
    /// <summary>
    /// These error-node constructors leave Share null. The location overload sets the error flag to
    /// true.
    /// </summary>
    protected internal TdLockingShareType(Sequence<PlainAtom> text) : base(text) {}
    protected internal TdLockingShareType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    
    
    protected TdLockingShareType(PlainAtom node): base(node) {}
    
    
    protected override int AstType { get { return TdConstants.LockingShareType; } }
    
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Only index 0 maps to a child, namely the keyword. Any other index raises
      // ArgumentException, in line with SlotCount.
      if (index == 0) return slot.Fill(this.Share);
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 1; } }
    
    private class NodeFactory : Factory<TdLockingShareType, Builder>
    {
    	protected override TdLockingShareType CreateErrorNode(ref LocationInfo location)
    	{
    		return new TdLockingShareType(ref location);
    	}
    	
    	protected override TdLockingShareType CreateErrorNode(Sequence<PlainAtom> text)
    	{
    		return new TdLockingShareType(text);
    	}
    	
    	public override Builder CreateBuilder(TdLockingShareType node)
    	{
    		return new Builder(node);
    	}
    }
    
    private static NodeFactory factory;
    
    public static Factory<TdLockingShareType, Builder> Factory
    {
      // First access creates the factory, and later accesses reuse the cached instance.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdLockingShareType>
    {
      public override long Key
      {
        get { return TdLockingShareType.uniqueKey; }
      }
      
      /// <summary>
      /// Writes the only child, and CreateObject reads it back in the same position.
      /// </summary>
      protected override void WriteChildren(TdLockingShareType node, SerializerContext ctx)
      {
        ctx.Write(node.Share);
      }
      
      protected override TdLockingShareType CreateObject(SerializerContext ctx)
      {
        // Goes through the unchecked filler constructor, so the value is stored as it was read. A
        // non-keyword value throws InvalidCastException at the cast.
        return new TdLockingShareType((TdKeyword)ctx.Read(), 0);
      }
    }
    
        
    /// <summary>
    /// The copy is made by TdEmit from this node's Share. TrackCopy then ties copy and source
    /// together, using the token source when one is passed.
    /// </summary>
    public TdLockingShareType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdLockingShareType copy = TdEmit.Instance.CreateLockingShareType(Share);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to the child and builds a fresh node around the result.
      return TdEmit.Instance.CreateLockingShareType(ctx.Apply(Share));
    }
    
    public class Builder : CompoundBuilder<TdLockingShareType>
    {
      
      public Builder(TdLockingShareType origin = null) : base(origin) { }    
      
      public override int TypeId
      {
        get { return TdConstants.LockingShareType; }
      }
      
      protected override TdLockingShareType BuildImpl()
      {
        // If an origin was given, it is copied under the tracker token. Otherwise the node comes
        // from TdEmit using Comments, and an ArgumentNullException raised there is rethrown as the
        // framework's missing-member exception.
        if (Origin != null) return Origin.Copy(CopyTrackerToken);
        try
        {
          return TdEmit.Instance.LockingShareType(Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
  
}
