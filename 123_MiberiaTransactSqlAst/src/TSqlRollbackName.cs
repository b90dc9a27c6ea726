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

[ExcludeFromCodeCoverage]
public class TSqlRollbackName
    : TSqlCompound,
        ISqlRollbackOption
{
    /// <summary>
    /// The only child of this node; the validating constructors reject null, but the unchecked
    /// constructor used by deserialization does not.
    /// </summary>
    public readonly SqlName TransactionName;

    /// <summary>
    /// Creates a plain TSqlRollbackName.
    /// </summary>
    internal TSqlRollbackName(SqlName transactionName)
        : this(MemberValidation(transactionName) ? transactionName : null, 0) { }

    /// <summary>
    /// Validates constructor arguments. Returns whether all arguments are ok or throws on error.
    /// </summary>
    private static bool MemberValidation(SqlName transactionName)
    {
        string argumentName =
            (transactionName == null) ? "TransactionName"
            : null;

        // Only one member is checked here, so argumentName is either "TransactionName" or null.
        if (argumentName != null)
        {
            throw new ArgumentNullException(argumentName, "TSqlRollbackName must not contain null members.");
        }

        // The method never returns false; it either returns true or throws, which is what lets
        // constructor chains use it inside a conditional.
        return true;
    }

    /// <summary>
    /// Additional constructor which discards arguments validation. Just to, normally, be used from an emitter that
    /// has already validated
    /// those arguments to behave more efficiently. Also used by the replacement logic.
    /// </summary>
    protected TSqlRollbackName(SqlName transactionName, int __filler)
        : base(0)
    {
        // The value is stored as given, with no null check, so callers of this constructor must
        // supply a valid name themselves.
        TransactionName = transactionName;
    }

    /// <summary>
    /// Creates a TSqlRollbackName from its located members.
    /// </summary>
    internal TSqlRollbackName(SqlName transactionName, ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(transactionName) ? transactionName : null
        ) { }

    /// <summary>
    /// Creates a TSqlRollbackName with located members.
    /// </summary>
    protected TSqlRollbackName(ref LocationInfo locationInfo, SqlName transactionName)
        : base(ref locationInfo, false)
    {
        TransactionName = transactionName;
    }

    /// <summary>
    /// Creates an error TSqlRollbackName from member location information.
    /// </summary>
    protected TSqlRollbackName(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    /// <summary>
    /// Creates an erroneous TSqlRollbackName from a partial parse as text.
    /// </summary>
    protected internal TSqlRollbackName(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Creates an error TSqlRollbackName from a location.
    /// </summary>
    protected internal TSqlRollbackName(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

    /// <summary>
    /// Creates a supposedly correct TSqlRollbackName from the parts of another (partial validity). Must only be called from emitters.
    /// </summary>
    protected TSqlRollbackName(PlainAtom node)
        : base(node) { }

    protected override int AstType
    {
        get { return TSqlConstants.RollbackName; }
    }

    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the only slot, which matches the SlotCount of 1 below.
        if (index == 0)
        {
            return slot.Fill(this.TransactionName);
        }
        else
        {
            // Any index other than 0 is a caller error, including negative indexes.
            throw new ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount
    {
        // Must stay in step with GetSlot; adding a member means raising this count and adding a
        // case there.
        get { return 1; }
    }

    /// <summary>
    /// The singleton instance providing operations for TSqlRollbackName.
    /// </summary>
    public static Factory<TSqlRollbackName, Builder> Factory
    {
        // The factory is created lazily on first use; this is not locked, so two threads racing
        // here may each create one, and the last one stored is kept.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    private class NodeFactory : Factory<TSqlRollbackName, Builder>
    {
        protected override TSqlRollbackName CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlRollbackName(ref location);
        }

        protected override TSqlRollbackName CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlRollbackName(text);
        }

        public override Builder CreateBuilder(TSqlRollbackName node)
        {
            return new Builder(node);
        }
    }

    private static NodeFactory factory = null;

    /// Constructs a TSqlRollbackName which is a copy of the current one but with modified parts.
    public TSqlRollbackName Copy(
        SqlName transactionName = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current name, so this method cannot be used to clear the name.
        TSqlRollbackName result = TSqlEmit.Instance.CreateRollbackName(
            transactionName ?? this.TransactionName
        );
        // Links the new node to this one so the copy can be traced back to its source.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
        // Goes through the emitter so the replaced child takes the same construction path as a
        // freshly emitted node.
        return TSqlEmit.Instance.CreateRollbackName(ctx.Apply<SqlName>(TransactionName));
    }

    /// <summary>
    /// The name of this node inside an AST.
    /// </summary>
    public const string NodeName = "RollbackName";

    /// <summary>
    /// Identifies this node type in serialized data; changing it stops data already written from
    /// being read back.
    /// </summary>
    private const long uniqueKey = 639276723842557385L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlRollbackName>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(TSqlRollbackName node, SerializerContext ctx)
        {
            ctx.Write(node.TransactionName);
        }

        protected override TSqlRollbackName CreateObject(SerializerContext ctx)
        {
            // Reads the child written by WriteChildren and skips validation, so read and write
            // must stay in the same order.
            return new TSqlRollbackName((SqlName)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlRollbackName>
    {
        public Builder(TSqlRollbackName origin = null) : base(origin)
        {
            // Starting from an existing node fills in its name, so Build then produces a copy
            // rather than a new node.
            if (origin != null) {
                this.transactionName.Value = origin.TransactionName;
            }
        }

        public override int TypeId => TSqlConstants.RollbackName;

        /// <summary>
        /// This is the setter for TransactionName. The getter yields the current value for it.
        /// </summary>
        public SqlName TransactionName
        {
            get
            {
                return this.transactionName.Value;
            }
            set
            {
                // Null is rejected here so that a missing name shows up at the point it is set
                // rather than later at Build.
                this.transactionName.SetValue(value ?? throw new ArgumentNullException("value", "TransactionName value can't be null."), this);
            }
        }

        /// <summary>
        /// This method manages builders for TransactionName member.
        /// </summary>
        public TBuilder GetTransactionNameBuilder<TNode, TBuilder>(
            IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.transactionName);
        }

        /// <summary>
        /// This method sets a builder for TransactionName member.
        /// </summary>
        public void SetTransactionNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
        {
            this.transactionName.SetBuilder(builder, this);
        }

        /// <summary>
        /// This method creates a proxy for TransactionName member.
        /// </summary>
        public MemberProxy<SqlName> GetTransactionNameSlot()
        {
            return CreateMemberProxy<Builder, SqlName>(
                this,
                builder => ref builder.transactionName
                );
        }

        protected override TSqlRollbackName BuildImpl()
        {
            // With an origin, the node is built by Copy so that copy tracking is kept.
            if (Origin != null) {
                return Origin.Copy(
                    this.transactionName.GetValue(),
                    CopyTrackerToken);
            }
            try
            {
                return TSqlEmit.Instance.RollbackName(
                    this.transactionName.GetValue()
                );
            }
            catch (ArgumentNullException e)
            {
                // Turns a null error from the emitter into the builder's missing-member error.
                throw GetMissingMemberException(e);
            }
        }

        private Member<SqlName> transactionName;
    }
}
