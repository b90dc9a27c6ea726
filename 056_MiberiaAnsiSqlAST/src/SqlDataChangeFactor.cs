/*
 * Defines the syntax-tree node for a table factor that wraps one data-change delta table plus the
 * table-factor options held by the base class. The internal constructors check both members for
 * null before chaining to protected constructors that only assign. The serializer instead rebuilds
 * nodes through the unchecked filler constructor. Slots expose DataChange at index 0 and Options
 * at index 1, in the same order the serializer writes them. Copy, Replace and Builder.BuildImpl
 * never change an existing node; each asks SqlEmit.Instance for a new one.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST;

public class SqlDataChangeFactor : SqlTableFactor
{
    /// <summary>
    /// Assigned only in constructors, and left null on error nodes; it is slot 0 and the first
    /// child the serializer writes.
    /// </summary>
    [First] public readonly SqlDataChangeDeltaTable DataChange;

    public const string NodeName = "DataChangeFactor";

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key as the key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723485829892L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes dataChange
    /// on; it exists so validation runs inside the constructor initializer. The trailing 0 selects
    /// the unchecked overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDataChangeFactor
    (SqlDataChangeDeltaTable dataChange, Sequence<ISqlTableFactorOption> options) : this
    (MemberValidation(dataChange, options) ? dataChange : null, options, 0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlDataChangeDeltaTable dataChange, Sequence<ISqlTableFactorOption> options)
    {
        // DataChange is checked first, so when both members are null the exception names only
        // DataChange.
        var errorMember = dataChange == null ? nameof(DataChange) : options == null ? nameof(Options) : null;
        if (errorMember != null)
            throw new ArgumentNullException(errorMember, $"{nameof(SqlDataChangeFactor)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only keeps this signature apart from the validating
    /// two-argument constructor; CreateObject calls it directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeFactor(SqlDataChangeDeltaTable dataChange, Sequence<ISqlTableFactorOption> options, int __filler) : base(options, 0)
    {
        DataChange = dataChange;
    }

    /// <summary>
    /// Puts ref locationInfo first when chaining, which selects the protected overload below rather
    /// than calling itself.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDataChangeFactor(SqlDataChangeDeltaTable dataChange, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataChange, options) ? dataChange : null, options)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeFactor(ref LocationInfo locationInfo, SqlDataChangeDeltaTable dataChange, Sequence<ISqlTableFactorOption> options) : base(ref locationInfo, options)
    {
        DataChange = dataChange;
    }

    /// <summary>
    /// Leaves DataChange null and passes the error flag to the base class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeFactor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    /// <summary>
    /// Builds an error node from raw text; NodeFactory uses it, and DataChange stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlDataChangeFactor(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Always marks the node as an error through the base class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlDataChangeFactor(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeFactor(PlainAtom node) : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        // Matches Builder.TypeId, so nodes and builders report the same type.
        get { return SqlConstants.DataChangeFactor; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order must agree with SlotCount (2) and with WriteChildren; any other index,
        // including negatives, throws.
        if (index == 0)
            return slot.Fill(DataChange);
        if (index == 1)
            return Options.Fill(ref slot);
        throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 2; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlDataChangeFactor, Builder> Factory
    {
        get
        {
            if (factory == null) factory = new NodeFactory();
            return factory;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Lets SqlTableFactor code change only the options; DataChange is carried over because
        // Copy treats its null default as "keep current".
        return Copy(options: options, trackerTokenSource: trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDataChangeFactor Copy(SqlDataChangeDeltaTable dataChange = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Null arguments fall back to this node's members, so Copy can't clear a member; Copy()
        // with no arguments gives a new node with the same children, which is then passed to
        // TrackCopy with the token source.
        var newNode = SqlEmit.Instance.CreateDataChangeFactor(dataChange ?? this.DataChange, options ?? this.Options);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The cast assumes the replacer returns an SqlDataChangeDeltaTable for this child;
        // anything else raises InvalidCastException.
        return SqlEmit.Instance.CreateDataChangeFactor((SqlDataChangeDeltaTable)ctx.Apply(DataChange), ctx.Apply(Options));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlDataChangeFactor, Builder>
    {
        protected override SqlDataChangeFactor CreateErrorNode(ref LocationInfo location)
        {
            return new SqlDataChangeFactor(ref location);
        }

        protected override SqlDataChangeFactor CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlDataChangeFactor(text);
        }

        public override Builder CreateBuilder(SqlDataChangeFactor node)
        {
            return new SqlDataChangeFactor.Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDataChangeFactor>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SqlDataChangeFactor node, SerializerContext ctx)
        {
            // The write order, DataChange then Options, must match the read order in CreateObject.
            ctx.Write(node.DataChange);
            node.Options.Serialize(ctx);
        }

        protected override SqlDataChangeFactor CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so deserialized members are not null-checked here.
            return new SqlDataChangeFactor((SqlDataChangeDeltaTable)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDataChangeFactor>
    {
        /// <summary>
        /// Holds either a direct value or a sub-builder, set through DataChange,
        /// SetDataChangeBuilder or GetDataChangeBuilder.
        /// </summary>
        Member<SqlDataChangeDeltaTable> dataChange;
        Sequence<ISqlTableFactorOption> options;
        SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

        public Builder(SqlDataChangeFactor origin = null) : base(origin)
        {
            // Pre-filling from the origin means members the caller never touches keep their
            // original values.
            if (origin != null)
            {
                this.dataChange.Value = origin.DataChange;
                this.options = origin.Options;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.DataChangeFactor; }
        }

        public SqlDataChangeDeltaTable DataChange
        {
            get { return this.dataChange.Value; }
            set
            {
                // Null is rejected at once, instead of failing later in BuildImpl.
                this.dataChange.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(SqlDataChangeFactor.DataChange)} value can't be null."), this);
            }
        }

        public TBuilder GetDataChangeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataChangeDeltaTable where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.dataChange);
        }

        public void SetDataChangeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataChangeDeltaTable
        {
            this.dataChange.SetBuilder(builder, this);
        }

        public MemberProxy<SqlDataChangeDeltaTable> GetDataChangeSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.dataChange);
        }

        public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
        {
            // Created lazily from the current options; once it exists, BuildImpl prefers its built
            // result over the options field.
            get { return this.optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
        }

        public Sequence<ISqlTableFactorOption> Options
        {
            get { return this.options; }
            set
            {
                this.options = value;
                SetModified();
                // Dropping the sequence builder discards pending edits, so BuildImpl uses the
                // newly set sequence.
                this.optionsBuilder = null;
            }
        }

        protected override SqlDataChangeFactor BuildImpl()
        {
            if (this.Origin != null)
            {
                // When editing an existing node, the builder goes through Copy so the tracker
                // token is kept; null members fall back to the origin's values.
                return Origin.Copy(dataChange.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
            }

            try
            {
                // With no origin, a missing member surfaces as ArgumentNullException from
                // construction and is rethrown as a missing-member exception.
                return SqlEmit.Instance.DataChangeFactor(dataChange.GetValue(), optionsBuilder?.Build() ?? options);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
