/*
 * Holds a locking-type syntax node with exactly one child, the Exclusive keyword, and plugs it
 * into the shared AST framework. Nodes made through the internal constructors must have a non-null
 * keyword. Error nodes built from a location or from raw text carry none. The keyword is reached
 * as slot 0, saved and restored by the exported serializer, and carried into new nodes made by
 * TdEmit whenever the node is copied, replaced or built.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast {
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.ComponentModel.Composition;
  
  [ExcludeFromCodeCoverage]
  public class TdLockingExclusiveType : TdLockingType
  {
    public readonly TdKeyword Exclusive;
    public new const string NodeName = "LockingExclusiveType";
    /// <summary>
    /// The serializer reports this constant as its Key so that stored records can be matched back
    /// to this type.
    /// </summary>
    private const long uniqueKey = 639276723624114388L;
    
    /// <summary>
    /// MemberValidation either throws ArgumentNullException or returns true, so the ternary always
    /// forwards the given keyword. It exists so the check can run before the chained constructor.
    /// </summary>
    internal TdLockingExclusiveType(TdKeyword exclusive)
        : this(MemberValidation(exclusive) ? exclusive : null, 0) { }
        
    
    
    private static bool MemberValidation(TdKeyword exclusive)
    {
      if (exclusive == null) {
        string message = "TdLockingExclusiveType must not contain null members.";
        throw new ArgumentNullException("Exclusive", message);
      }
      return true;
    }
    
    /// <summary>
    /// The filler int only separates this overload from the public-facing one. No null check
    /// happens here, and the base receives 0.
    /// </summary>
    protected TdLockingExclusiveType(TdKeyword exclusive, int __filler)
          : base(0)
    {
      this.Exclusive = exclusive;
    }

    /// <summary>
    /// Validates first, then records the location as a normal node, with isError set to false.
    /// </summary>
    internal TdLockingExclusiveType(TdKeyword exclusive, ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(exclusive) ? exclusive : null) { }
    
    
    protected TdLockingExclusiveType(ref LocationInfo locationInfo, TdKeyword exclusive)
          : base(ref locationInfo, false)
    {
      this.Exclusive = exclusive;
    }
    
    protected TdLockingExclusiveType(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {}
    /// <summary>
    /// These overloads build error nodes, and Exclusive remains null in them. The location-only one
    /// marks the node as an error by passing true.
    /// </summary>
    protected internal TdLockingExclusiveType(Sequence<PlainAtom> text) : base(text) {}
    protected internal TdLockingExclusiveType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    
    
    protected TdLockingExclusiveType(PlainAtom node): base(node) {}
    
    
    protected override int AstType { get { return TdConstants.LockingExclusiveType; } }
    
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 returns the keyword. Every other index throws, which is consistent with SlotCount
      // being 1.
      if (index == 0) return slot.Fill(this.Exclusive);
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 1; } }
    
    private class NodeFactory : Factory<TdLockingExclusiveType, Builder>
    {
    	protected override TdLockingExclusiveType CreateErrorNode(ref LocationInfo location)
    	{
    		return new TdLockingExclusiveType(ref location);
    	}
    	
    	protected override TdLockingExclusiveType CreateErrorNode(Sequence<PlainAtom> text)
    	{
    		return new TdLockingExclusiveType(text);
    	}
    	
    	public override Builder CreateBuilder(TdLockingExclusiveType node)
    	{
    		return new Builder(node);
    	}
    }
    
    private static NodeFactory factory;
    
    public static Factory<TdLockingExclusiveType, Builder> Factory
    {
      // The factory is built lazily on the first read and cached afterwards.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// The Export attribute publishes this class as an ISerializerDelegate so a composition
    /// container can discover it.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdLockingExclusiveType>
    {
      public override long Key
      {
        get { return TdLockingExclusiveType.uniqueKey; }
      }
      
      protected override void WriteChildren(TdLockingExclusiveType node, SerializerContext ctx)
      {
        ctx.Write(node.Exclusive);
      }
      
      protected override TdLockingExclusiveType CreateObject(SerializerContext ctx)
      {
        // Mirrors WriteChildren by reading the single child back. It bypasses MemberValidation
        // through the filler constructor, and a value of another type throws InvalidCastException
        // at the cast.
        return new TdLockingExclusiveType((TdKeyword)ctx.Read(), 0);
      }
    }
    
        
    /// <summary>
    /// Creates a new node through TdEmit from the current Exclusive, then records the copy relation
    /// with TrackCopy and the optional token source.
    /// </summary>
    public TdLockingExclusiveType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdLockingExclusiveType copy = TdEmit.Instance.CreateLockingExclusiveType(Exclusive);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The child is passed through ctx.Apply before the replacement node is created from it.
      return TdEmit.Instance.CreateLockingExclusiveType(ctx.Apply(Exclusive));
    }
    
    public class Builder : CompoundBuilder<TdLockingExclusiveType>
    {
      
      public Builder(TdLockingExclusiveType origin = null) : base(origin) { }    
      
      public override int TypeId
      {
        get { return TdConstants.LockingExclusiveType; }
      }
      
      protected override TdLockingExclusiveType BuildImpl()
      {
        // An origin node, if set, is simply copied with the builder's tracker token. Otherwise
        // TdEmit builds the node from Comments, and an ArgumentNullException from that call
        // becomes the framework's missing-member exception.
        if (Origin != null) return Origin.Copy(CopyTrackerToken);
        try
        {
          return TdEmit.Instance.LockingExclusiveType(Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
  
}
