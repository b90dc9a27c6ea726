/*
 * Defines a syntax-tree node that holds one SQL query as its only child, used where a view query
 * is expected. The internal constructors reject a null query before chaining to protected
 * constructors that store it, while the error-node constructors store nothing. Copy and Replace
 * produce new nodes through SfEmit.Instance, the nested Serializer writes and reads the query as
 * one object, and the nested Builder keeps the query in a Member slot that can hold either a value
 * or a nested builder until BuildImpl turns it into a node.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

public class SfViewQuerySyntax : SqlViewQuery
{
    /// <summary>
    /// Set only by the constructors that take a query; error nodes leave it null.
    /// </summary>
    public readonly ISqlQuery QuerySyntax;
    
    public const string NodeName = "ViewQuerySyntax";
    
    /// <summary>
    /// Assigned in the static constructor from SfLanguageServices.InitToken and read again by each
    /// instance constructor.
    /// </summary>
    private static readonly Nil InitToken;
    
    /// <summary>
    /// Returned as Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724022958933L;
    
    static SfViewQuerySyntax()
    {
        InitToken = SfLanguageServices.InitToken;
    }
    
    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument, so a null query throws
    /// ArgumentNullException naming "QuerySyntax" before any base construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfViewQuerySyntax(ISqlQuery querySyntax)
        : this(MemberValidation(querySyntax) ? querySyntax : null, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(ISqlQuery querySyntax)
    {
        var errorArg = null as string
         ?? (querySyntax is null
                ? "QuerySyntax"
                : null);
        if (errorArg is not null)
        {
            throw new ArgumentNullException(errorArg, "SfViewQuerySyntax must not contain null members.");
        }
        return true;
    }
    
    /// <summary>
    /// The int argument only picks this overload; it stores the query without validation and is
    /// used by the serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfViewQuerySyntax(ISqlQuery querySyntax, int __filler)
        : base(0)
    {
        _ = InitToken;
        this.QuerySyntax = querySyntax;
    }
    
    /// <summary>
    /// Same null check as above, followed by the location-based base constructor with isError
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfViewQuerySyntax(ISqlQuery querySyntax, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(querySyntax) ? querySyntax : null)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected SfViewQuerySyntax(ref LocationInfo locationInfo, ISqlQuery querySyntax)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.QuerySyntax = querySyntax;
    }
    
    /// <summary>
    /// This and the following constructors build error nodes and do not assign QuerySyntax.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfViewQuerySyntax(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfViewQuerySyntax(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfViewQuerySyntax(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected SfViewQuerySyntax(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.ViewQuerySyntax;
    
    /// <summary>
    /// Index 0 puts the query into the slot; any other index throws, matching SlotCount 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
    		case 0: return slot.Fill(this.QuerySyntax);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
    
    /// <summary>
    /// Supplies error nodes from a location or raw text and wraps an existing node in a Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<SfViewQuerySyntax, Builder>
    {
        protected override SfViewQuerySyntax CreateErrorNode(ref LocationInfo location) => new SfViewQuerySyntax(ref location);
        protected override SfViewQuerySyntax CreateErrorNode(Sequence<PlainAtom> text) => new SfViewQuerySyntax(text);
        public override Builder CreateBuilder(SfViewQuerySyntax node) => new Builder(node);
    }
    
    private static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<SfViewQuerySyntax, Builder> Factory
        => factory ??= new NodeFactory();
    
    /// <summary>
    /// A null argument means keep the current query, so Copy(null) reproduces the node and records
    /// the copy through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfViewQuerySyntax Copy(ISqlQuery querySyntax = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var __copy__ = SfEmit.Instance.CreateViewQuerySyntax(querySyntax ?? this.QuerySyntax);
        this.TrackCopy(__copy__, trackerTokenSource);
        return __copy__;
    }
    
    /// <summary>
    /// Passes the query through the replacer context and builds a new node around the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => SfEmit.Instance.CreateViewQuerySyntax(ctx.Apply<ISqlQuery>(this.QuerySyntax));
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer 
        : CompoundSerializer<SfViewQuerySyntax>
    {
        public override long Key => uniqueKey;
        
        protected override void WriteChildren(SfViewQuerySyntax node, SerializerContext ctx)
        {
            // Writes the query as a single object; CreateObject must read exactly one object back
            // and cast it to ISqlQuery.
            ctx.Write(node.QuerySyntax);
        }
        
        protected override SfViewQuerySyntax CreateObject(SerializerContext ctx)
        {
            return new SfViewQuerySyntax((ISqlQuery)ctx.Read(), 0);
        }
    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder 
        : CompoundBuilder<SfViewQuerySyntax>
    {
        /// <summary>
        /// Holds either a plain query value or a nested builder for it, which GetValue resolves at
        /// build time.
        /// </summary>
        private Member<ISqlQuery> querySyntax;
        
        public Builder(SfViewQuerySyntax origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                this.querySyntax.Value = origin.QuerySyntax;
            }
        }
        public override int TypeId => SfConstants.ViewQuerySyntax;
        
        public ISqlQuery QuerySyntax
        {
            get => this.querySyntax.Value;
            // Null is rejected here, so the builder's query can only be cleared by leaving it
            // unset rather than assigning null.
            set => this.querySyntax.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QuerySyntax value can't be null."), this);
        }
        
        /// <summary>
        /// Returns a nested builder for the query from the given factory, bound by reference to the
        /// querySyntax slot so its result feeds this builder.
        /// </summary>
        public TBuilder GetQuerySyntaxBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
            where TNode : class, ISqlQuery 
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((IBaseBuilder)this).GetBuilder(factory, ref this.querySyntax);
        
        /// <summary>
        /// Attaches an existing nested builder to the slot in place of a plain value.
        /// </summary>
        public void SetQuerySyntaxBuilder<TNode>(IAstBuilder<TNode> builder) 
            where TNode : class, ISqlQuery
            => this.querySyntax.SetBuilder(builder, this);
        
        /// <summary>
        /// The ref-returning lambda lets the proxy read and write the querySyntax field of this
        /// builder directly.
        /// </summary>
        public MemberProxy<ISqlQuery> GetQuerySyntaxSlot() => CreateMemberProxy<Builder, ISqlQuery>(this, x => ref x.querySyntax);
        
        /// <summary>
        /// With an origin, an unset slot lets Copy fall back to the origin's query; without one, a
        /// missing query makes SfEmit.ViewQuerySyntax throw, which is rethrown as a missing-member
        /// exception.
        /// </summary>
        protected override SfViewQuerySyntax BuildImpl()
        {
            if (this.Origin is not null)
            {
                return this.Origin.Copy(this.querySyntax.GetValue(), this.CopyTrackerToken);
            }
            try
            {
                return SfEmit.Instance.ViewQuerySyntax(this.querySyntax.GetValue());
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
