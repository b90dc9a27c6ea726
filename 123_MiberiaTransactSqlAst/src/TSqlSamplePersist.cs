/*
 * Builds an immutable syntax node for a SAMPLE clause: a SAMPLE keyword, a number expression, a
 * TSqlPercentRowsKeyword and an optional persist-sample part. Construction checks the three
 * required members in a fixed order before the protected constructors assign them. The nested
 * factory makes error nodes, and the serializer writes and reads the four members in slot order.
 * The Builder lets Number, Keyword and PersistSample change, then either copies its origin through
 * Copy, which falls back to the origin for any member left null, or creates a new node through
 * TSqlEmit.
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
  
  public class TSqlSamplePersist : TSqlUpdateStatisticsWithValue
  {
  
    public readonly TSqlKeyword Sample;
  
    /// <summary>
    /// The sample size as an expression; it is required, so validation rejects null.
    /// </summary>
    public readonly SqlExpr Number;
  
    public readonly TSqlPercentRowsKeyword Keyword;
  
    /// <summary>
    /// Optional part whose HasValue tells whether it was present; it is not checked by
    /// MemberValidation.
    /// </summary>
    public readonly Option<TSqlPersistSamplePercent> PersistSample;
    public const string NodeName = "SamplePersist";
  
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data; writing and reading
    /// must use the same value.
    /// </summary>
    private const long uniqueKey = 639276723842668240L;
  
    private static TSqlSamplePersist.NodeFactory factory;
  
    /// <summary>
    /// Validation runs inside the chained call, and only the first null member in the order Sample,
    /// Number, Keyword is reported. For example, a null number and a null keyword together give an
    /// exception for "Number".
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlSamplePersist(TSqlKeyword sample, SqlExpr number, TSqlPercentRowsKeyword keyword, Option<TSqlPersistSamplePercent> persistSample) : 
        this((MemberValidation(sample, number, keyword) ? sample : null), number, keyword, persistSample, 0)
    {
    }

    /// <summary>
    /// Returns true so it can sit in a constructor initializer; when a member is null it throws
    /// instead of returning false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword sample, SqlExpr number, TSqlPercentRowsKeyword keyword)
    {
        var memberName =
            sample is null ? "Sample" : 
            number is null ? "Number" : 
            keyword is null ? "Keyword" : null;
        
        if(memberName != null)
        {
            throw new ArgumentNullException(memberName, "TSqlSamplePersist must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// Assigns the fields with no checks; the int parameter only tells this overload apart from the
    /// validating one, and the serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlSamplePersist(TSqlKeyword sample, SqlExpr number, TSqlPercentRowsKeyword keyword, Option<TSqlPersistSamplePercent> persistSample, int __filler) : 
            base(0)
    {
        this.Sample = sample;
        this.Number = number;
        this.Keyword = keyword;
        this.PersistSample = persistSample;
    }
  
    /// <summary>
    /// Runs the same validation as above, but keeps the source location and passes isError false to
    /// the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlSamplePersist(TSqlKeyword sample, SqlExpr number, TSqlPercentRowsKeyword keyword, Option<TSqlPersistSamplePercent> persistSample, ref LocationInfo locationInfo) : 
            this(ref locationInfo, (MemberValidation(sample, number, keyword) ? sample : null), number, keyword, persistSample)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlSamplePersist(ref LocationInfo locationInfo, TSqlKeyword sample, SqlExpr number, TSqlPercentRowsKeyword keyword, Option<TSqlPersistSamplePercent> persistSample) : 
            base(ref locationInfo, false)
    {
        this.Sample = sample;
        this.Number = number;
        this.Keyword = keyword;
        this.PersistSample = persistSample;
    }
  
    [ExcludeFromCodeCoverage]
    protected TSqlSamplePersist(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal TSqlSamplePersist(Sequence<PlainAtom> text) : 
            base(text)
    {
    }
  
    /// <summary>
    /// Used by NodeFactory for an error node at a location: it passes isError true and leaves all
    /// four members unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlSamplePersist(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected TSqlSamplePersist(PlainAtom node) : 
            base(node)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return TSqlConstants.SamplePersist;
        }
    }

    /// <summary>
    /// Slots 0 to 3 follow the constructor and serializer order, and only slot 3 is optional. Any
    /// index outside 0 to 3 throws, which matches SlotCount of 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0:
                return slot.Fill(this.Sample);
            case 1:
                return slot.Fill(this.Number);
            case 2:
                return slot.Fill(this.Keyword);
            case 3:
                return this.PersistSample.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
  
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 4;
        }
    }
  
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlSamplePersist, TSqlSamplePersist.Builder> Factory
    {
        get
        {
            return factory ?? (factory = new TSqlSamplePersist.NodeFactory());
        }
    }
  
    /// <summary>
    /// Every null argument keeps the current member, and any supplied persistSample Option replaces
    /// the current one, even an empty one. Sample always comes from this node. For example,
    /// Copy(keyword: k) keeps Sample, Number and PersistSample and swaps in k.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSamplePersist Copy(SqlExpr number = null, TSqlPercentRowsKeyword keyword = null, Option<TSqlPersistSamplePercent>? persistSample = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var ret = TSqlEmit.Instance.CreateSamplePersist(this.Sample, (number ?? this.Number), (keyword is null ? this.Keyword : keyword), (persistSample.HasValue ? persistSample.Value : this.PersistSample));
        this.TrackCopy(ret, trackerTokenSource);
        return ret;
    }

    /// <summary>
    /// Rebuilds the node with ctx applied to all four members, Sample included.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateSamplePersist(ctx.Apply(this.Sample), ctx.Apply(this.Number), ctx.Apply(this.Keyword), ctx.Apply(this.PersistSample));
    }
  
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlSamplePersist, TSqlSamplePersist.Builder>
    {
    
        protected override TSqlSamplePersist CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlSamplePersist(ref location);
        }
    
        protected override TSqlSamplePersist CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlSamplePersist(text);
        }
    
        public override TSqlSamplePersist.Builder CreateBuilder(TSqlSamplePersist node)
        {
            return new TSqlSamplePersist.Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must agree on
    /// the order Sample, Number, Keyword, then the Option.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TSqlSamplePersist>
    {
        public override long Key
        {
            get
            {
                return TSqlSamplePersist.uniqueKey;
            }
        }
    
        protected override void WriteChildren(TSqlSamplePersist node, SerializerContext ctx)
        {
            ctx.Write(node.Sample);
            ctx.Write(node.Number);
            ctx.Write(node.Keyword);
            node.PersistSample.Serialize(ctx);
        }
    
        /// <summary>
        /// Uses the constructor with no checks, so null members read from the stream are not
        /// rejected.
        /// </summary>
        protected override TSqlSamplePersist CreateObject(SerializerContext ctx)
        {
            return new TSqlSamplePersist(((TSqlKeyword)(ctx.Read())), ((SqlExpr)(ctx.Read())), ((TSqlPercentRowsKeyword)(ctx.Read())), Option<TSqlPersistSamplePercent>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Number and PersistSample are Member fields that can hold a value or a nested builder.
    /// Keyword is a plain field, and Sample is not tracked, so building from an origin keeps its
    /// Sample.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlSamplePersist>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> number;

        private TSqlPercentRowsKeyword keyword;

        private Zenletia.Common.AST.BaseBuilder.Member<TSqlPersistSamplePercent> persistSample;

        /// <summary>
        /// Copies Number and Keyword from the origin every time, but PersistSample only when it is
        /// present.
        /// </summary>
        public Builder(TSqlSamplePersist origin = null) : 
                base(origin)
        {
            if ((origin != null))
            {
                this.number.Value = origin.Number;
                this.keyword = origin.Keyword;
                if(origin.PersistSample.HasValue)
                {
                    this.persistSample.Value = origin.PersistSample.Value;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return TSqlConstants.SamplePersist;
            }
        }

        public SqlExpr Number
        {
            get
            {
                return this.number.Value;
            }
            set
            {
                // Rejects null straight away, whether or not there is an origin.
                this.number.SetValue(value ?? throw new ArgumentNullException("value", "Number value can't be null."), this);
            }
        }

        public TBuilder GetNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.number);
        }

        public void SetNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            this.number.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetNumberSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.number);
        }

        public TSqlPercentRowsKeyword Keyword
        {
            get
            {
                return this.keyword;
            }
            set
            {
                // Null is rejected only when there is no origin; with an origin, null means keep
                // the origin's keyword, because Copy treats a null keyword as unchanged. Unlike
                // the Member-backed properties, this plain field is marked changed by an explicit
                // SetModified call.
                if (this.Origin == null && value is null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                this.keyword = value;
                this.SetModified();
            }
        }

        public TSqlPersistSamplePercent PersistSample
        {
            get
            {
                return this.persistSample.Value;
            }
            set
            {
                // Accepts null, because PersistSample is optional.
                this.persistSample.SetValue(value, this);
            }
        }

        public TBuilder GetPersistSampleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlPersistSamplePercent where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.persistSample);
        }

        public void SetPersistSampleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlPersistSamplePercent
        {
            this.persistSample.SetBuilder(builder, this);
        }

        public MemberProxy<TSqlPersistSamplePercent> GetPersistSampleSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.persistSample);
        }

        /// <summary>
        /// With an origin, Copy falls back to the origin's Number or Keyword when number.GetValue()
        /// or keyword is null. For PersistSample, a nested builder's result comes before the stored
        /// value, wrapped with Option.New. Without an origin, it creates the node through TSqlEmit,
        /// and an ArgumentNullException becomes the builder's missing-member exception.
        /// </summary>
        protected override TSqlSamplePersist BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(number.GetValue(), keyword, Option.New(persistSample.Builder?.Build() ?? persistSample.Value), this.CopyTrackerToken);
            }
            try
            {
                return TSqlEmit.Instance.SamplePersist(number.GetValue(), keyword, persistSample.Builder?.Build() ?? persistSample.Value, Comments);
            }
            catch(ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
  }
}
