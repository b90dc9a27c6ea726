namespace Miberia.Transact.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

[ExcludeFromCodeCoverage]
public class TSqlRoutineBody
    : SqlRoutineBody
{
    /// <summary>
    /// Each optional keyword records only whether it is present in the source text.
    /// </summary>
    public readonly Option<SqlKeyword> Aas;
    public readonly Option<SqlKeyword> Begin;
    public readonly Option<TSqlExternalNameOption> ExternalName;
    public readonly Option<TSqlAtomicBlock> AtomicBlock;
    /// <summary>
    /// The only required member; an empty sequence is allowed, only null is rejected.
    /// </summary>
    public readonly Sequence<ISqlStatement> Statements;
    public readonly Option<SqlKeyword> End_;

    /// <summary>
    /// Validates constructor arguments. Returns whether all arguments are ok or throws on error.
    /// </summary>
    private static bool MemberValidation(Sequence<ISqlStatement> statements)
    {
        string argumentName =
            (statements == null) ? "Statements"
            : null;

        if (argumentName != null)
        {
            throw new ArgumentNullException(argumentName, "TSqlRoutineBody must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Additional constructor which discards arguments validation. Just to, normally, be used from an emitter that
    /// has already validated
    /// those arguments to behave more efficiently. Also used by the replacement logic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlRoutineBody(Option<SqlKeyword> aas, Option<SqlKeyword> begin, Option<TSqlExternalNameOption> externalName, Option<TSqlAtomicBlock> atomicBlock, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_) : this(MemberValidation(statements) ? aas : default, begin, externalName, atomicBlock, statements, end_, 0) { }

    [ExcludeFromCodeCoverage]
    internal TSqlRoutineBody(Option<SqlKeyword> aas, Option<SqlKeyword> begin, Option<TSqlExternalNameOption> externalName, Option<TSqlAtomicBlock> atomicBlock, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statements) ? aas : default, begin, externalName, atomicBlock, statements, end_) { }

    protected TSqlRoutineBody(
        Option<SqlKeyword> aas, 
        Option<SqlKeyword> begin, 
        Option<TSqlExternalNameOption> externalName, 
        Option<TSqlAtomicBlock> atomicBlock, 
        Sequence<ISqlStatement> statements, 
        Option<SqlKeyword> end_, 
        int __filler)
        : base(0)
    {
        // Reading InitToken forces the static constructor to run before any instance is used, so
        // the language services are set up first.
        _ = InitToken;
        Aas = aas;
        Begin = begin;
        ExternalName = externalName;
        AtomicBlock = atomicBlock;
        Statements = statements;
        End_ = end_;
    }

    /// <summary>
    /// Creates a TSqlRoutineBody from its located members.
    /// </summary>
    protected TSqlRoutineBody(
        ref LocationInfo locationInfo, 
        Option<SqlKeyword> aas, 
        Option<SqlKeyword> begin, 
        Option<TSqlExternalNameOption> externalName, 
        Option<TSqlAtomicBlock> atomicBlock, 
        Sequence<ISqlStatement> statements, 
        Option<SqlKeyword> end_)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Aas = aas;
        Begin = begin;
        ExternalName = externalName;
        AtomicBlock = atomicBlock;
        Statements = statements;
        End_ = end_;
    }

    /// <summary>
    /// Creates an error TSqlRoutineBody from member location information.
    /// </summary>
    protected TSqlRoutineBody(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Creates an erroneous TSqlRoutineBody from a partial parse as text.
    /// </summary>
    protected internal TSqlRoutineBody(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Creates an error TSqlRoutineBody from a location.
    /// </summary>
    protected internal TSqlRoutineBody(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Creates a supposedly correct TSqlRoutineBody from the parts of another (partial validity). Must only be called from emitters.
    /// </summary>
    protected TSqlRoutineBody(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    protected override int AstType
    {
        get { return TSqlConstants.RoutineBody; }
    }

    /// <summary>
    /// The slot order here must match the order used by the serializer and by Replace.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return this.Aas.Fill(ref slot);
            case 1: return this.Begin.Fill(ref slot);
            case 2: return this.ExternalName.Fill(ref slot);
            case 3: return this.AtomicBlock.Fill(ref slot);
            case 4: return this.Statements.Fill(ref slot);
            case 5: return this.End_.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must match the number of cases in GetSlot.
    /// </summary>
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// The singleton instance providing operations for TSqlRoutineBody.
    /// </summary>
    public static Factory<TSqlRoutineBody, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    private class NodeFactory : Factory<TSqlRoutineBody, Builder>
    {
        protected override TSqlRoutineBody CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlRoutineBody(ref location);
        }

        protected override TSqlRoutineBody CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlRoutineBody(text);
        }

        public override Builder CreateBuilder(TSqlRoutineBody node)
        {
            return new Builder(node);
        }
    }

    private static NodeFactory factory = null;
    /// <summary>
    /// Holds the token taken from TSqlLanguageServices; it is read by every constructor so the
    /// static initializer has run.
    /// </summary>
    private static readonly Nil InitToken;
    static TSqlRoutineBody()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    /// Constructs a TSqlRoutineBody which is a copy of the current one but with modified parts.
    public TSqlRoutineBody Copy(
        bool? aas = null, 
        bool? begin = null, 
        Option<TSqlExternalNameOption>? externalName = null, 
        Option<TSqlAtomicBlock>? atomicBlock = null, 
        Sequence<ISqlStatement> statements = null, 
        bool? end_ = null, 
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // For the keyword flags, true inserts the keyword, false removes it and null keeps the
        // current value. For example, Copy(begin: false) drops BEGIN and leaves everything else
        // unchanged.
        TSqlRoutineBody result = TSqlEmit.Instance.CreateRoutineBody(
            aas == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : aas == false ? (Option<SqlKeyword>)Option.Empty : this.Aas,
            begin == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Begin : begin == false ? (Option<SqlKeyword>)Option.Empty : this.Begin,
            externalName ?? this.ExternalName,
            atomicBlock ?? this.AtomicBlock,
            statements ?? this.Statements,
            end_ == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.End_ : end_ == false ? (Option<SqlKeyword>)Option.Empty : this.End_
        );
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateRoutineBody(
            ctx.Apply<SqlKeyword>(Aas),
            ctx.Apply<SqlKeyword>(Begin),
            ctx.Apply<TSqlExternalNameOption>(ExternalName),
            ctx.Apply<TSqlAtomicBlock>(AtomicBlock),
            ctx.Apply<ISqlStatement>(Statements),
            ctx.Apply<SqlKeyword>(End_)
        );
    }

    public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

    /// <summary>
    /// The name of this node inside an AST.
    /// </summary>
    public const string NodeName = "RoutineBody";

    /// <summary>
    /// Identifies this node type in serialized data; changing it stops data already written from
    /// being read back.
    /// </summary>
    private const long uniqueKey = 639276723842559842L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlRoutineBody>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(TSqlRoutineBody node, SerializerContext ctx)
        {
            // Members are written in slot order, and CreateObject must read them back in exactly
            // the same order.
            node.Aas.Serialize(ctx);
            node.Begin.Serialize(ctx);
            node.ExternalName.Serialize(ctx);
            node.AtomicBlock.Serialize(ctx);
            node.Statements.Serialize<ISqlStatement>(ctx);
            node.End_.Serialize(ctx);
        }

        protected override TSqlRoutineBody CreateObject(SerializerContext ctx)
        {
            // This goes through the unchecked constructor, so a null statement sequence coming
            // from the data is not caught here.
            return new TSqlRoutineBody(
                Option<SqlKeyword>.Read(ctx),
                Option<SqlKeyword>.Read(ctx),
                Option<TSqlExternalNameOption>.Read(ctx),
                Option<TSqlAtomicBlock>.Read(ctx),
                Sequence<ISqlStatement>.Read(ctx),
                Option<SqlKeyword>.Read(ctx),
                0
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlRoutineBody>
    {
        public Builder(TSqlRoutineBody origin = null) : base(origin)
        {
            if (origin != null) {
                // Keyword members are held only as flags; the origin's exact keyword nodes are not
                // kept, and when Build goes through Copy a true flag puts in a fresh keyword.
                if (origin.Aas.HasValue) {
                    this.aas = origin.Aas.HasValue;
                }
                if (origin.Begin.HasValue) {
                    this.begin = origin.Begin.HasValue;
                }
                if (origin.ExternalName.HasValue) {
                    this.externalName.Value = origin.ExternalName.Value;
                }
                if (origin.AtomicBlock.HasValue) {
                    this.atomicBlock.Value = origin.AtomicBlock.Value;
                }
                // The statements are copied even when the sequence is empty, so a builder made
                // from a node never starts with null statements.
                this.statements = origin.Statements;
                if (origin.End_.HasValue) {
                    this.end_ = origin.End_.HasValue;
                }
            }
        }

        public override int TypeId => TSqlConstants.RoutineBody;

        /// <summary>
        /// This is the setter for Aas. The getter yields the current value for it.
        /// </summary>
        public bool? Aas
        {
            get
            {
                return this.aas;
            }
            set
            {
                this.aas = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// This is the setter for Begin. The getter yields the current value for it.
        /// </summary>
        public bool? Begin
        {
            get
            {
                return this.begin;
            }
            set
            {
                this.begin = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// This is the setter for ExternalName. The getter yields the current value for it.
        /// </summary>
        public TSqlExternalNameOption ExternalName
        {
            get
            {
                return this.externalName.Value;
            }
            set
            {
                this.externalName.SetValue(value, this);
            }
        }

        /// <summary>
        /// This method manages builders for ExternalName member.
        /// </summary>
        public TBuilder GetExternalNameBuilder<TNode, TBuilder>(
            IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlExternalNameOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<TSqlExternalNameOption, TNode, TBuilder>(factory, ref this.externalName);
        }

        /// <summary>
        /// This method sets a builder for ExternalName member.
        /// </summary>
        public void SetExternalNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlExternalNameOption
        {
            this.externalName.SetBuilder(builder, this);
        }

        /// <summary>
        /// This method creates a proxy for ExternalName member.
        /// </summary>
        public MemberProxy<TSqlExternalNameOption> GetExternalNameSlot()
        {
            return CreateMemberProxy<Builder, TSqlExternalNameOption>(
                this,
                builder => ref builder.externalName
                );
        }

        /// <summary>
        /// This is the setter for AtomicBlock. The getter yields the current value for it.
        /// </summary>
        public TSqlAtomicBlock AtomicBlock
        {
            get
            {
                return this.atomicBlock.Value;
            }
            set
            {
                this.atomicBlock.SetValue(value, this);
            }
        }

        /// <summary>
        /// This method manages builders for AtomicBlock member.
        /// </summary>
        public TBuilder GetAtomicBlockBuilder<TNode, TBuilder>(
            IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlAtomicBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<TSqlAtomicBlock, TNode, TBuilder>(factory, ref this.atomicBlock);
        }

        /// <summary>
        /// This method sets a builder for AtomicBlock member.
        /// </summary>
        public void SetAtomicBlockBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlAtomicBlock
        {
            this.atomicBlock.SetBuilder(builder, this);
        }

        /// <summary>
        /// This method creates a proxy for AtomicBlock member.
        /// </summary>
        public MemberProxy<TSqlAtomicBlock> GetAtomicBlockSlot()
        {
            return CreateMemberProxy<Builder, TSqlAtomicBlock>(
                this,
                builder => ref builder.atomicBlock
                );
        }

        /// <summary>
        /// This method manages a builder for Statements member.
        /// </summary>
        public SequenceBuilder<ISqlStatement> StatementsBuilder
        {
            get
            {
                // The sequence builder is created lazily from the current statements; once it
                // exists, Build uses what it builds in place of the raw statements field.
                return this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder<ISqlStatement>(this.statements));
            }
        }

        /// <summary>
        /// This is the setter for Statements. The getter yields the current value for it.
        /// </summary>
        public Sequence<ISqlStatement> Statements
        {
            get
            {
                return this.statements;
            }
            set
            {
                this.statements = value;
                this.SetModified();
                // Dropping the stale sequence builder makes the newly assigned sequence take
                // effect instead of any earlier edits made through the builder.
                this.statementsBuilder = null;
            }
        }

        /// <summary>
        /// This is the setter for End_. The getter yields the current value for it.
        /// </summary>
        public bool? End_
        {
            get
            {
                return this.end_;
            }
            set
            {
                this.end_ = value;
                this.SetModified();
            }
        }

        protected override TSqlRoutineBody BuildImpl()
        {
            if (Origin != null) {
                return Origin.Copy(
                    this.aas,
                    this.begin,
                    Option.New<TSqlExternalNameOption>(this.externalName.Builder?.Build() ?? this.externalName.Value),
                    Option.New<TSqlAtomicBlock>(this.atomicBlock.Builder?.Build() ?? this.atomicBlock.Value),
                    statementsBuilder?.Build() ?? statements,
                    this.end_,
                    CopyTrackerToken);
            }
            try
            {
                // Without an origin, flags left null are passed to the emitter as null, and any
                // collected comments are passed along too.
                return TSqlEmit.Instance.RoutineBody(
                    this.aas,
                    this.begin,
                    this.externalName.Builder?.Build() ?? this.externalName.Value,
                    this.atomicBlock.Builder?.Build() ?? this.atomicBlock.Value,
                    statementsBuilder?.Build() ?? statements,
                    this.end_,
                    Comments
                );
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }

        private bool? aas;
        private bool? begin;
        private Member<TSqlExternalNameOption> externalName;
        private Member<TSqlAtomicBlock> atomicBlock;
        private Sequence<ISqlStatement> statements;
        private SequenceBuilder<ISqlStatement> statementsBuilder;
        private bool? end_;
    }
}
