/*
 * Defines a syntax-tree node whose only child is a sequence of SQL statements held in a readonly
 * field. The internal constructors check that the sequence is not null and then chain to protected
 * constructors that store it; the error-node constructors store nothing. GetSlot and SlotCount
 * expose the sequence as the single child slot. Copy and Replace create new nodes through
 * SfEmit.Instance rather than changing this one. The nested Serializer writes and reads the
 * sequence, and the nested Builder collects edits and turns them into a node through Copy or
 * SfEmit.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public class SfScriptingBlock : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement, ISfAst
{
    /// <summary>
    /// Set only by the constructors that take a sequence; the error-node constructors leave it
    /// null.
    /// </summary>
    public readonly Sequence<ISqlStatement> Stats;
    
    public const string NodeName = "ScriptingBlock";
    
    /// <summary>
    /// Assigned once in the static constructor from SfLanguageServices.InitToken; every instance
    /// constructor reads it again.
    /// </summary>
    private static readonly Nil InitToken;
    
    /// <summary>
    /// Returned as Serializer.Key to identify this node type in serialized data, so it must differ
    /// from the keys of other node types.
    /// </summary>
    private const long uniqueKey = 639276724022961799L;
    
    static SfScriptingBlock()
    {
        InitToken = SfLanguageServices.InitToken;
    }
    
    /// <summary>
    /// The validation call sits in the chained-constructor argument, so a null sequence throws
    /// before the base constructor runs; the ternary always yields stats because MemberValidation
    /// either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfScriptingBlock(Sequence<ISqlStatement> stats)
        : this(MemberValidation(stats) ? stats : null, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<ISqlStatement> stats)
    {
        // The coalescing chain yields the name of the first null member, here only "Stats", which
        // becomes the exception's parameter name.
        var errorArg = null as string
         ?? (stats is null
                ? "Stats"
                : null);
        if (errorArg is not null)
        {
            throw new ArgumentNullException(errorArg, "SfScriptingBlock must not contain null members.");
        }
        return true;
    }
    
    /// <summary>
    /// The unused int only selects this overload; it skips null validation and is what
    /// Serializer.CreateObject calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfScriptingBlock(Sequence<ISqlStatement> stats, int __filler)
        : base(0)
    {
        _ = InitToken;
        this.Stats = stats;
    }
    
    /// <summary>
    /// Validates like the first constructor, then records the source location and marks the node as
    /// not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfScriptingBlock(Sequence<ISqlStatement> stats, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(stats) ? stats : null)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected SfScriptingBlock(ref LocationInfo locationInfo, Sequence<ISqlStatement> stats)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Stats = stats;
    }
    
    /// <summary>
    /// Error-node constructors from here on leave Stats unassigned, so code that reads Stats must
    /// allow null on error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfScriptingBlock(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfScriptingBlock(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfScriptingBlock(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected SfScriptingBlock(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.ScriptingBlock;
    
    /// <summary>
    /// Index 0 hands slot filling to the sequence itself; every other index throws, in line with
    /// SlotCount being 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
    		case 0: return this.Stats.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
    
    /// <summary>
    /// Used by the shared Factory base to make error nodes from a location or raw text, and to wrap
    /// an existing node in a Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<SfScriptingBlock, Builder>
    {
        protected override SfScriptingBlock CreateErrorNode(ref LocationInfo location) => new SfScriptingBlock(ref location);
        protected override SfScriptingBlock CreateErrorNode(Sequence<PlainAtom> text) => new SfScriptingBlock(text);
        public override Builder CreateBuilder(SfScriptingBlock node) => new Builder(node);
    }
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfScriptingBlock, Builder> Factory
        => factory ??= new NodeFactory();
    
    /// <summary>
    /// A null argument keeps the current Stats, so Copy cannot produce a node with null Stats;
    /// TrackCopy links the new node to this one through the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfScriptingBlock Copy(Sequence<ISqlStatement> stats = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var __copy__ = SfEmit.Instance.CreateScriptingBlock(stats ?? this.Stats);
        this.TrackCopy(__copy__, trackerTokenSource);
        return __copy__;
    }
    
    /// <summary>
    /// Runs the replacer context over the statement sequence and wraps the result in a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => SfEmit.Instance.CreateScriptingBlock(ctx.Apply<ISqlStatement>(this.Stats));
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer 
        : CompoundSerializer<SfScriptingBlock>
    {
        public override long Key => uniqueKey;
        
        /// <summary>
        /// Only the sequence is written; CreateObject reads it back in the same position.
        /// </summary>
        protected override void WriteChildren(SfScriptingBlock node, SerializerContext ctx)
        {
            node.Stats.Serialize(ctx);
        }
        
        protected override SfScriptingBlock CreateObject(SerializerContext ctx)
        {
            return new SfScriptingBlock(Sequence<ISqlStatement>.Read(ctx), 0);
        }
    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder 
        : CompoundBuilder<SfScriptingBlock>
    {
        /// <summary>
        /// The plain value of the sequence; used at build time only when no sequence builder has
        /// been created.
        /// </summary>
        private Sequence<ISqlStatement> stats;
        
        /// <summary>
        /// Created lazily from stats; once it exists, its result wins over stats in BuildImpl.
        /// </summary>
        private SequenceBuilder<ISqlStatement> statsBuilder;
        
        public Builder(SfScriptingBlock origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                this.stats = origin.Stats;
            }
        }
        public override int TypeId => SfConstants.ScriptingBlock;
        
        public SequenceBuilder<ISqlStatement> StatsBuilder
             => this.statsBuilder ??= this.CreateSequenceBuilder(stats);
        
        public Sequence<ISqlStatement> Stats
        {
            get => this.stats;
            // Dropping the sequence builder makes the next StatsBuilder access start over from the
            // new value instead of earlier edits.
            set { this.stats = value; this.SetModified(); this.statsBuilder = null; }
        }
        
        /// <summary>
        /// With an origin, Copy keeps the origin's sequence if both sources are null; without one,
        /// SfEmit.ScriptingBlock validates, and its ArgumentNullException is turned into a
        /// missing-member exception.
        /// </summary>
        protected override SfScriptingBlock BuildImpl()
        {
            if (this.Origin is not null)
            {
                return this.Origin.Copy(this.statsBuilder?.Build() ?? this.stats, this.CopyTrackerToken);
            }
            try
            {
                return SfEmit.Instance.ScriptingBlock(this.statsBuilder?.Build() ?? this.stats);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
