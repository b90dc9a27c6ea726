/*
 * Builds an immutable syntax node that holds a RESAMPLE keyword and an optional ON PARTITIONS
 * part. The internal constructors reject a null keyword before the protected constructors assign
 * the fields. The nested factory makes error nodes, and the serializer rebuilds nodes through the
 * constructor that does no checks. Tree walks read the children through GetSlot and SlotCount.
 * Edits go through the Builder, which either copies an existing node with Copy or creates a new
 * one through TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast
{
  using Zenletia.Common.AST;
  using System.Diagnostics.CodeAnalysis;
  using System;
  using Zenletia.Common;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using System.ComponentModel.Composition;
  using Miberia.AnsiSql.AST;
  
  public class TSqlResampleOnPartitions : TSqlUpdateStatisticsWithValue
  {
  
    public readonly TSqlKeyword Resample;
  
    /// <summary>
    /// Optional part: HasValue tells whether ON PARTITIONS was present, and GetSlot, Copy and the
    /// serializer hand the empty case to the Option itself.
    /// </summary>
    public readonly Option<TSqlOnPartitions> OnPartitions;
    public const string NodeName = "ResampleOnPartitions";
  
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data, so the same value has
    /// to be used when writing and when reading.
    /// </summary>
    private const long uniqueKey = 639276723842666151L;
  
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static TSqlResampleOnPartitions.NodeFactory factory;
  
    /// <summary>
    /// MemberValidation runs inside the chained call, so a null resample throws
    /// ArgumentNullException before any field is set. The trailing 0 selects the protected overload
    /// that assigns the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlResampleOnPartitions(TSqlKeyword resample, Option<TSqlOnPartitions> onPartitions) : 
        this((MemberValidation(resample) ? resample : null), onPartitions, 0)
    {
    }

    /// <summary>
    /// Returns true so it can sit in a conditional inside a constructor initializer; it never
    /// returns false and throws instead, naming "Resample".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword resample)
    {
        var memberName =
            resample is null ? "Resample" : null;
        
        if(memberName != null)
        {
            throw new ArgumentNullException(memberName, "TSqlResampleOnPartitions must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// Assigns the fields with no checks; the int parameter only tells this overload apart from the
    /// validating one, and the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlResampleOnPartitions(TSqlKeyword resample, Option<TSqlOnPartitions> onPartitions, int __filler) : 
            base(0)
    {
        this.Resample = resample;
        this.OnPartitions = onPartitions;
    }
  
    /// <summary>
    /// Runs the same validation as the overload above, but keeps the source location and passes
    /// isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlResampleOnPartitions(TSqlKeyword resample, Option<TSqlOnPartitions> onPartitions, ref LocationInfo locationInfo) : 
            this(ref locationInfo, (MemberValidation(resample) ? resample : null), onPartitions)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlResampleOnPartitions(ref LocationInfo locationInfo, TSqlKeyword resample, Option<TSqlOnPartitions> onPartitions) : 
            base(ref locationInfo, false)
    {
        this.Resample = resample;
        this.OnPartitions = onPartitions;
    }
  
    [ExcludeFromCodeCoverage]
    protected TSqlResampleOnPartitions(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal TSqlResampleOnPartitions(Sequence<PlainAtom> text) : 
            base(text)
    {
    }
  
    /// <summary>
    /// Used by NodeFactory for an error node at a location: it passes isError true and leaves both
    /// members unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlResampleOnPartitions(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected TSqlResampleOnPartitions(PlainAtom node) : 
            base(node)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return TSqlConstants.ResampleOnPartitions;
        }
    }

    /// <summary>
    /// Position 0 is the keyword and position 1 is the optional partitions, whose Option decides
    /// how the slot is filled when it is empty. Any other index throws, which matches SlotCount of
    /// 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0:
                return slot.Fill(this.Resample);
            case 1:
                return this.OnPartitions.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
  
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
  
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlResampleOnPartitions, TSqlResampleOnPartitions.Builder> Factory
    {
        get
        {
            return factory ?? (factory = new TSqlResampleOnPartitions.NodeFactory());
        }
    }
  
    /// <summary>
    /// A null onPartitions keeps the current value, while any supplied Option replaces it, even an
    /// empty one. Resample is always carried over, and the new node is registered with the copy
    /// tracker.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlResampleOnPartitions Copy(Option<TSqlOnPartitions>? onPartitions = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var ret = TSqlEmit.Instance.CreateResampleOnPartitions(this.Resample, (onPartitions.HasValue ? onPartitions.Value : this.OnPartitions));
        this.TrackCopy(ret, trackerTokenSource);
        return ret;
    }

    /// <summary>
    /// Rebuilds the node with ctx applied to every member, the keyword included.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateResampleOnPartitions(ctx.Apply(this.Resample), ctx.Apply(this.OnPartitions));
    }
  
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlResampleOnPartitions, TSqlResampleOnPartitions.Builder>
    {
    
        protected override TSqlResampleOnPartitions CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlResampleOnPartitions(ref location);
        }
    
        protected override TSqlResampleOnPartitions CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlResampleOnPartitions(text);
        }
    
        public override TSqlResampleOnPartitions.Builder CreateBuilder(TSqlResampleOnPartitions node)
        {
            return new TSqlResampleOnPartitions.Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so it can be discovered. WriteChildren and
    /// CreateObject must keep the same order: the keyword first, then the Option.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TSqlResampleOnPartitions>
    {
        public override long Key
        {
            get
            {
                return TSqlResampleOnPartitions.uniqueKey;
            }
        }
    
        protected override void WriteChildren(TSqlResampleOnPartitions node, SerializerContext ctx)
        {
            ctx.Write(node.Resample);
            node.OnPartitions.Serialize(ctx);
        }
    
        /// <summary>
        /// Uses the constructor with no checks, so a null keyword read from the stream is kept as
        /// it is.
        /// </summary>
        protected override TSqlResampleOnPartitions CreateObject(SerializerContext ctx)
        {
            return new TSqlResampleOnPartitions(((TSqlKeyword)(ctx.Read())), Option<TSqlOnPartitions>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Tracks only OnPartitions; the keyword has no builder member, so building from an origin
    /// keeps the origin's keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlResampleOnPartitions>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<TSqlOnPartitions> onPartitions;

        public Builder(TSqlResampleOnPartitions origin = null) : 
                base(origin)
        {
            // Only a present OnPartitions is copied; otherwise the member stays unset.
            if ((origin != null))
            {
                if(origin.OnPartitions.HasValue)
                {
                    this.onPartitions.Value = origin.OnPartitions.Value;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return TSqlConstants.ResampleOnPartitions;
            }
        }

        public TSqlOnPartitions OnPartitions
        {
            get
            {
                return this.onPartitions.Value;
            }
            set
            {
                this.onPartitions.SetValue(value, this);
            }
        }

        public TBuilder GetOnPartitionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlOnPartitions where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.onPartitions);
        }

        public TSqlOnPartitions.Builder GetOnPartitionsBuilder()
        {
            return this.GetOnPartitionsBuilder(TSqlOnPartitions.Factory);
        }

        public void SetOnPartitionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOnPartitions
        {
            this.onPartitions.SetBuilder(builder, this);
        }

        public MemberProxy<TSqlOnPartitions> GetOnPartitionsSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.onPartitions);
        }

        /// <summary>
        /// With an origin, builds through Copy and takes a nested builder's result before the
        /// stored value. Option.New wraps that result, so it replaces the origin's OnPartitions.
        /// Without an origin, it creates the node through TSqlEmit with the builder's Comments. An
        /// ArgumentNullException from there becomes the builder's missing-member exception.
        /// </summary>
        protected override TSqlResampleOnPartitions BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(Option.New(onPartitions.Builder?.Build() ?? onPartitions.Value), this.CopyTrackerToken);
            }
            try
            {
                return TSqlEmit.Instance.ResampleOnPartitions(onPartitions.Builder?.Build() ?? onPartitions.Value, Comments);
            }
            catch(ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
  }
}
