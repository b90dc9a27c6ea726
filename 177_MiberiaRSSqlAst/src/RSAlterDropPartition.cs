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
///RSAlterDropPartition
///</summary>
 public   class RSAlterDropPartition : global::Miberia.AnsiSql.AST.SqlAlterTableAction, IRSAst, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable
  {    
    
    /// <summary>
    /// First of the three child nodes, reported as slot 0, serialized first and passed first to
    /// RSEmit when the node is copied or rebuilt. The constructors that take only a location, text
    /// or a plain atom never assign it, so on those error nodes it and the two fields below stay
    /// null.
    /// </summary>
    public readonly global::Miberia.AnsiSql.AST.SqlKeyword Drop;
    
    public readonly global::Miberia.AnsiSql.AST.SqlKeyword Partition;
    
    public readonly global::Miberia.AnsiSql.AST.SqlParenthesizedExpr PartitionValue;
    
    public const string NodeName = "AlterDropPartition";
    
    
    /// <summary>
    /// Assigned once by the static constructor from RSLanguageServices.InitToken. Every instance
    /// constructor reads it into a discard, so creating any node first touches this value.
    /// </summary>
    private static readonly Nil InitToken ;
    
    /// <summary>
    /// Stores the three children without any null check. The int parameter only sets this overload
    /// apart from the validating one, and the serializer calls it with 0 so that nodes read back
    /// skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterDropPartition(global::Miberia.AnsiSql.AST.SqlKeyword drop,global::Miberia.AnsiSql.AST.SqlKeyword partition,global::Miberia.AnsiSql.AST.SqlParenthesizedExpr partitionValue, int __filler) : base(0)
    {
		_ = InitToken;
			
      Drop = drop;
			
      Partition = partition;
			
      PartitionValue = partitionValue;
			
		}

	/// <summary>
	/// MemberValidation either throws or returns true, so the conditional always passes drop
	/// through unchanged. Its only effect is that the null check runs before the storing
	/// constructor. For example, a null drop throws ArgumentNullException naming "Drop".
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSAlterDropPartition(global::Miberia.AnsiSql.AST.SqlKeyword drop,global::Miberia.AnsiSql.AST.SqlKeyword partition,global::Miberia.AnsiSql.AST.SqlParenthesizedExpr partitionValue) : this(MemberValidation(drop,partition,partitionValue) ? drop : null, partition,partitionValue, 0) { }
	
	[ExcludeFromCodeCoverage]
	
	private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword drop,global::Miberia.AnsiSql.AST.SqlKeyword partition,global::Miberia.AnsiSql.AST.SqlParenthesizedExpr partitionValue)
	{
	  // The members are tested in the order Drop, Partition, PartitionValue, and only the first
	  // null is reported. If both partition and partitionValue are null, the exception names
	  // "Partition".
	  string? param =
		drop == null ? "Drop":
		partition == null ? "Partition":
		partitionValue == null ? "PartitionValue":
			null;
	
		if (param != null)
    {
		  throw new System.ArgumentNullException(param, 
		    "RSAlterDropPartition" + " must not contain null members.");
		}

		// Never returns false: a failed check has already thrown.
		return true;
  }

    /// <summary>
    /// Builds a well-formed located node by passing isError false to the base, and it does not
    /// check for nulls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected  RSAlterDropPartition(ref LocationInfo locationInfo,global::Miberia.AnsiSql.AST.SqlKeyword drop,global::Miberia.AnsiSql.AST.SqlKeyword partition,global::Miberia.AnsiSql.AST.SqlParenthesizedExpr partitionValue) : base(ref locationInfo, false) 
    {
		_ = InitToken;
			
      Drop = drop;
			
      Partition = partition;
			
      PartitionValue = partitionValue;
			
		}

    /// <summary>
    /// Runs the same null check, then the located constructor. The ref parameter comes last so that
    /// this signature differs from the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal  RSAlterDropPartition(global::Miberia.AnsiSql.AST.SqlKeyword drop,global::Miberia.AnsiSql.AST.SqlKeyword partition,global::Miberia.AnsiSql.AST.SqlParenthesizedExpr partitionValue, ref  LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop,partition,partitionValue) ? drop : null, partition,partitionValue) { }

    /// <summary>
    /// Assigns no children, so Drop, Partition and PartitionValue stay null whatever isError is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterDropPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
			_ =InitToken;
		}


    /// <summary>
    /// Used by NodeFactory.CreateErrorNode for raw text and leaves all three children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterDropPartition(Sequence<PlainAtom> text) : base(text) 
    {
		  _ = InitToken;
		}

    /// <summary>
    /// Always marks the node as an error (isError true) and is used by NodeFactory.CreateErrorNode
    /// for a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterDropPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
    {
		  _ = InitToken;
		}

    [ExcludeFromCodeCoverage]
	protected RSAlterDropPartition(PlainAtom node)
		: base(node) 
	{ 
		_ = InitToken;
	}

    [ExcludeFromCodeCoverage]
    protected override int  AstType 
    {
      get {
        return RSConstants.AlterDropPartition;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indexes 0 to 2 map to the children in source order, which matches SlotCount and the
      // serializer's write order. Index 3 or a negative index throws ArgumentException.
      switch (index)
      {
        case 0: return slot.Fill(Drop);
        case 1: return slot.Fill(Partition);
        case 2: return slot.Fill(PartitionValue);
		    default:
		      throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int  SlotCount 
    {
      get {
        // Must equal the number of cases in GetSlot, or traversal would ask for an index that
        // throws.
        return 3;
      }
    }

    [ExcludeFromCodeCoverage]
    public  static Factory<RSAlterDropPartition, RSAlterDropPartition.Builder> Factory 
    { 
      // Created on first access and then reused.
      get { return factory ?? (factory = new NodeFactory());} 
    }
    
    private static NodeFactory? factory = null;
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSAlterDropPartition, RSAlterDropPartition.Builder> 
    {
      protected override RSAlterDropPartition CreateErrorNode(ref LocationInfo location)
      {
        return new RSAlterDropPartition(ref location);
      }

      protected override RSAlterDropPartition CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new RSAlterDropPartition(text);
      }

      public override RSAlterDropPartition.Builder CreateBuilder(RSAlterDropPartition node) {
        return new RSAlterDropPartition.Builder(node);
      }
    }
    
    /// <summary>
    /// Only PartitionValue can be replaced. Drop and Partition always come from this node, and a
    /// null argument keeps the current PartitionValue. TrackCopy then links the new node to the
    /// token source, if one is given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAlterDropPartition Copy(
    ///<summary>
    ///Copy with replaced .PartitionValue
    ///</summary>
     global::Miberia.AnsiSql.AST.SqlParenthesizedExpr? partitionValue = null, 
	 ICopyTrackerTokenSource? trackerTokenSource = null
		)
    {
			var node = RSEmit.Instance.CreateAlterDropPartition(Drop, Partition, partitionValue ?? PartitionValue);

      TrackCopy(node, trackerTokenSource);

		  return node;
    }
    
    /// <summary>
    /// Passes each child through the context and rebuilds the node from the results in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => RSEmit.Instance.CreateAlterDropPartition(ctx.Apply(Drop), ctx.Apply(Partition), ctx.Apply(PartitionValue));
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services 
    { 
      get 
      {
        return RSLanguageServices.Instance;
      }
    }

    static RSAlterDropPartition()
    {
      InitToken = RSLanguageServices.InitToken;
    }

    
    /// <summary>
    /// Exported as an ISerializerDelegate, so a composition container can discover it.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<RSAlterDropPartition> 
    {
      public  override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(RSAlterDropPartition node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject, or children would be cast to
        // the wrong types.
        ctx.Write(node.Drop);
        ctx.Write(node.Partition);
        ctx.Write(node.PartitionValue);
      }

      protected override  RSAlterDropPartition CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the three reads follow the write order. The
        // filler overload is used, so a null read back is stored without a check.
        return new RSAlterDropPartition((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlParenthesizedExpr)ctx.Read(), 0);
      }

    }
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterDropPartition> 
		{
			/// <summary>
			/// The builder tracks only PartitionValue. Drop and Partition come from the origin on a
			/// copy and are never passed to RSEmit on a fresh build.
			/// </summary>
			private Member<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> partitionValue;
			
      public Builder(RSAlterDropPartition? origin = null) : base(origin) 
      {
        if (origin != null) 
        {
          // Seeds the member from the origin so that a build with no edits copies its value.
          this.partitionValue.Value = origin.PartitionValue;
        }
      }
			
      public override int TypeId => RSConstants.AlterDropPartition;
      
      ///<summary>
      ///PartitionValue.
      ///</summary>
      public global::Miberia.AnsiSql.AST.SqlParenthesizedExpr PartitionValue
      {
        get { return this.partitionValue.Value; }
        // Rejects null with ArgumentNullException, so the member is either unset or non-null.
        set { this.partitionValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionValue value can't be null."), this); }
      }

      /// <summary>
      /// Stores the nested builder in the partitionValue member, where BuildImpl prefers its result
      /// over a plain Value.
      /// </summary>
      public TBuilder GetPartitionValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr, TNode, TBuilder>(factory, ref this.partitionValue);

      public global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetPartitionValueBuilder() => GetPartitionValueBuilder(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);

      public void SetPartitionValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedExpr => this.partitionValue.SetBuilder(builder, this);

      public MemberProxy<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetPartitionValueSlot() => CreateMemberProxy<RSAlterDropPartition.Builder, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr>(this, static builder => ref builder.partitionValue);
      
      protected override RSAlterDropPartition BuildImpl()
      {
          if (Origin != null)
          {
            // With an origin, the nested builder's output wins, and otherwise the stored value is
            // used. For example, a builder made from a node with no edits yields a copy whose
            // PartitionValue is the original one.
            return Origin.Copy(partitionValue.Builder?.Build() ?? partitionValue.Value, CopyTrackerToken);
          }
          
          try
          {
            // Without an origin, only PartitionValue and Comments are passed. A missing member's
            // ArgumentNullException is rethrown through GetMissingMemberException.
            return RSEmit.Instance.AlterDropPartition(partitionValue.Builder?.Build() ?? partitionValue.Value, Comments);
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
    private const long uniqueKey = 639276723832707947L;
  }
}
