/*
 * Implements a locking-type syntax node whose single child is the Write keyword, with the members
 * the shared AST framework calls. Internal constructors refuse a null keyword, while error
 * constructors create nodes from a location or raw text that hold no keyword. The keyword is
 * exposed as slot 0 and round-tripped by the exported serializer under a fixed key. Copy, Replace
 * and the nested Builder construct replacement nodes through TdEmit.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast {
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.ComponentModel.Composition;
  
  [ExcludeFromCodeCoverage]
  public class TdLockingWriteType : TdLockingType
  {
    public readonly TdKeyword Write;
    public new const string NodeName = "LockingWriteType";
    /// <summary>
    /// Serves as the serializer Key that marks records belonging to this node type.
    /// </summary>
    private const long uniqueKey = 639276723624113519L;
    
    /// <summary>
    /// MemberValidation throws for null and returns true otherwise, so the ternary always yields
    /// the original keyword. It is only a way to validate inside the initializer.
    /// </summary>
    internal TdLockingWriteType(TdKeyword write)
        : this(MemberValidation(write) ? write : null, 0) { }
        
    
    
    private static bool MemberValidation(TdKeyword write)
    {
      if (write == null) {
        string message = "TdLockingWriteType must not contain null members.";
        throw new ArgumentNullException("Write", message);
      }
      return true;
    }
    
    /// <summary>
    /// The unused int exists solely to tell this overload apart. The keyword is assigned without a
    /// null check, and 0 goes to the base.
    /// </summary>
    protected TdLockingWriteType(TdKeyword write, int __filler)
          : base(0)
    {
      this.Write = write;
    }

    /// <summary>
    /// Runs the null check, then keeps the location with isError set to false.
    /// </summary>
    internal TdLockingWriteType(TdKeyword write, ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(write) ? write : null) { }
    
    
    protected TdLockingWriteType(ref LocationInfo locationInfo, TdKeyword write)
          : base(ref locationInfo, false)
    {
      this.Write = write;
    }
    
    protected TdLockingWriteType(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {}
    /// <summary>
    /// Error-node constructors, after which Write stays null. The location variant passes true for
    /// the error flag.
    /// </summary>
    protected internal TdLockingWriteType(Sequence<PlainAtom> text) : base(text) {}
    protected internal TdLockingWriteType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    
    
    protected TdLockingWriteType(PlainAtom node): base(node) {}
    
    
    protected override int AstType { get { return TdConstants.LockingWriteType; } }
    
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the keyword, and any other index throws ArgumentException, so valid indices
      // match SlotCount exactly.
      if (index == 0) return slot.Fill(this.Write);
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 1; } }
    
    private class NodeFactory : Factory<TdLockingWriteType, Builder>
    {
    	protected override TdLockingWriteType CreateErrorNode(ref LocationInfo location)
    	{
    		return new TdLockingWriteType(ref location);
    	}
    	
    	protected override TdLockingWriteType CreateErrorNode(Sequence<PlainAtom> text)
    	{
    		return new TdLockingWriteType(text);
    	}
    	
    	public override Builder CreateBuilder(TdLockingWriteType node)
    	{
    		return new Builder(node);
    	}
    }
    
    private static NodeFactory factory;
    
    public static Factory<TdLockingWriteType, Builder> Factory
    {
      // Built on the first call and served from the static field on every later one.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdLockingWriteType>
    {
      public override long Key
      {
        get { return TdLockingWriteType.uniqueKey; }
      }
      
      /// <summary>
      /// Emits the single child, and CreateObject reads it back in that same order.
      /// </summary>
      protected override void WriteChildren(TdLockingWriteType node, SerializerContext ctx)
      {
        ctx.Write(node.Write);
      }
      
      protected override TdLockingWriteType CreateObject(SerializerContext ctx)
      {
        // Uses the unvalidated filler constructor, so the value read is stored as is. An object
        // that is not a TdKeyword fails the cast with InvalidCastException.
        return new TdLockingWriteType((TdKeyword)ctx.Read(), 0);
      }
    }
    
        
    /// <summary>
    /// TdEmit makes a new node from the current Write. TrackCopy then records it as a copy of this
    /// node, using the optional token source.
    /// </summary>
    public TdLockingWriteType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdLockingWriteType copy = TdEmit.Instance.CreateLockingWriteType(Write);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs ctx.Apply on the child first and wraps the result in a new node.
      return TdEmit.Instance.CreateLockingWriteType(ctx.Apply(Write));
    }
    
    public class Builder : CompoundBuilder<TdLockingWriteType>
    {
      
      public Builder(TdLockingWriteType origin = null) : base(origin) { }    
      
      public override int TypeId
      {
        get { return TdConstants.LockingWriteType; }
      }
      
      protected override TdLockingWriteType BuildImpl()
      {
        // An existing origin is copied under the builder's tracker token. Without one, TdEmit
        // builds the node from Comments, and its ArgumentNullException is turned into the
        // framework's missing-member exception.
        if (Origin != null) return Origin.Copy(CopyTrackerToken);
        try
        {
          return TdEmit.Instance.LockingWriteType(Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
  
}
