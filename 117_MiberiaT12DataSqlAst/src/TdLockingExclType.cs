/*
 * Models a locking-type syntax node whose only child is the Excl keyword, and fills in the hooks
 * the shared AST framework calls on it. The normal constructors reject a null keyword. The error
 * constructors build placeholder nodes from a location or from raw text and set no keyword. The
 * child is exposed as one slot and is written and read by the exported serializer under a fixed
 * key. Copy, Replace and the nested Builder all rebuild the node through TdEmit.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast {
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.ComponentModel.Composition;
  
  [ExcludeFromCodeCoverage]
  public class TdLockingExclType : TdLockingType
  {
    public readonly TdKeyword Excl;
    public new const string NodeName = "LockingExclType";
    /// <summary>
    /// Returned as the serializer's Key, which tags records of this node type.
    /// </summary>
    private const long uniqueKey = 639276723624115245L;
    
    /// <summary>
    /// The ternary only lets MemberValidation run inside the initializer. It throws on null, so
    /// when it returns, the keyword passes through unchanged.
    /// </summary>
    internal TdLockingExclType(TdKeyword excl)
        : this(MemberValidation(excl) ? excl : null, 0) { }
        
    
    
    private static bool MemberValidation(TdKeyword excl)
    {
      if (excl == null) {
        string message = "TdLockingExclType must not contain null members.";
        throw new ArgumentNullException("Excl", message);
      }
      return true;
    }
    
    /// <summary>
    /// The int parameter is unused and only gives this overload its own signature. This constructor
    /// stores the keyword with no null check.
    /// </summary>
    protected TdLockingExclType(TdKeyword excl, int __filler)
          : base(0)
    {
      this.Excl = excl;
    }

    /// <summary>
    /// Same null check as the constructor above, then the source location is recorded with the
    /// error flag set to false.
    /// </summary>
    internal TdLockingExclType(TdKeyword excl, ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(excl) ? excl : null) { }
    
    
    protected TdLockingExclType(ref LocationInfo locationInfo, TdKeyword excl)
          : base(ref locationInfo, false)
    {
      this.Excl = excl;
    }
    
    protected TdLockingExclType(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {}
    /// <summary>
    /// The text and location-only constructors make error nodes in which Excl stays null. The
    /// location form passes true as the error flag.
    /// </summary>
    protected internal TdLockingExclType(Sequence<PlainAtom> text) : base(text) {}
    protected internal TdLockingExclType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    
    
    protected TdLockingExclType(PlainAtom node): base(node) {}
    
    
    protected override int AstType { get { return TdConstants.LockingExclType; } }
    
    /// <summary>
    /// Slot 0 is the only child. Any other index, negative ones included, throws ArgumentException,
    /// which matches the SlotCount of 1.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(this.Excl);
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 1; } }
    
    private class NodeFactory : Factory<TdLockingExclType, Builder>
    {
    	protected override TdLockingExclType CreateErrorNode(ref LocationInfo location)
    	{
    		return new TdLockingExclType(ref location);
    	}
    	
    	protected override TdLockingExclType CreateErrorNode(Sequence<PlainAtom> text)
    	{
    		return new TdLockingExclType(text);
    	}
    	
    	public override Builder CreateBuilder(TdLockingExclType node)
    	{
    		return new Builder(node);
    	}
    }
    
    private static NodeFactory factory;
    
    public static Factory<TdLockingExclType, Builder> Factory
    {
      // The factory is created on first access and reused from the static field after that.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdLockingExclType>
    {
      public override long Key
      {
        get { return TdLockingExclType.uniqueKey; }
      }
      
      protected override void WriteChildren(TdLockingExclType node, SerializerContext ctx)
      {
        ctx.Write(node.Excl);
      }
      
      /// <summary>
      /// Reads the one value WriteChildren wrote, in the same order, and uses the unchecked
      /// constructor, so the value is stored as read. An object that is not a TdKeyword fails the
      /// cast with InvalidCastException.
      /// </summary>
      protected override TdLockingExclType CreateObject(SerializerContext ctx)
      {
        return new TdLockingExclType((TdKeyword)ctx.Read(), 0);
      }
    }
    
        
    /// <summary>
    /// Builds a new node from the same Excl through TdEmit. TrackCopy then links it to this node,
    /// using the token source if one is given.
    /// </summary>
    public TdLockingExclType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdLockingExclType copy = TdEmit.Instance.CreateLockingExclType(Excl);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    protected override Compound Replace(ReplacerContext ctx)
    {
      // ctx.Apply maps the child first, and a new node is then built from the result.
      return TdEmit.Instance.CreateLockingExclType(ctx.Apply(Excl));
    }
    
    public class Builder : CompoundBuilder<TdLockingExclType>
    {
      
      public Builder(TdLockingExclType origin = null) : base(origin) { }    
      
      public override int TypeId
      {
        get { return TdConstants.LockingExclType; }
      }
      
      protected override TdLockingExclType BuildImpl()
      {
        // With an origin, the builder copies it under its tracker token. Otherwise it asks TdEmit
        // for a node from the collected Comments, and a null-argument failure there is rethrown as
        // the framework's missing-member exception.
        if (Origin != null) return Origin.Copy(CopyTrackerToken);
        try
        {
          return TdEmit.Instance.LockingExclType(Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
  
}
