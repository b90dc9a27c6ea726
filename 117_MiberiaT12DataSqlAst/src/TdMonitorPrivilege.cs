using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

// ReSharper disable once CheckNamespace
namespace Miberia.T12Data.Sql.Ast;

//------------------------------------------------
// Class 'MonitorPrivilege'
//------------------------------------------------ 
public class TdMonitorPrivilege : TdCompound, ISqlAction
{
    /// <summary>
    /// Member 'Monitor'
    /// </summary>
    public readonly TdKeyword Monitor;

    /// <summary>
    /// Member 'MonitorOption'
    /// </summary>
    public readonly Sequence<ITdMonitorPrivilegeOption> MonitorOption;
    #region MonitorPrivilege

    /// <summary>
    /// Stable node name used to identify this node kind by name; renaming it changes how existing
    /// nodes are matched.
    /// </summary>
    public const string NodeName = "MonitorPrivilege";
    private static readonly Nil InitToken = TdLanguageServices.InitToken;

    /// <summary>
    /// Constructor for 'MonitorPrivilege'
    /// </summary>
    /// <remarks>
    /// Initializes all the members with non null values.
    /// no check is done to see if the value for the member is valid.
    /// i.e. 'MonitorPrivilege(text(), emptyToken())' will throw an exception.
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMonitorPrivilege(
        TdKeyword monitor,
        Sequence<ITdMonitorPrivilegeOption> monitorOption) : 
        this((MemberValidation(monitor, monitorOption)? monitor : null),
              monitorOption, 0) 
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TdKeyword monitor,
        Sequence<ITdMonitorPrivilegeOption> monitorOption)
    {
        // Checks members in declaration order, so when both are null the exception names "Monitor"
        // first.
        var paramName = monitor == null? "Monitor" :
                    monitorOption == null? "MonitorOption" :
                        null; 
        if (paramName != null) 
        { 
            // Throws instead of storing a null, so every node built through the validating
            // constructors has both members set.
            throw new System.ArgumentNullException(paramName, "TdMonitorPrivilege must not contain null members.");
        }
        // Returning true lets the call sit inside a constructor initializer, where no statement
        // can run before chaining.
        return true;

    }

    /// <summary>
    /// Protected constructor for 'MonitorPrivilege'
    /// </summary>
    /// <exception cref="System.ArgumentException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilege(TdKeyword monitor, Sequence<ITdMonitorPrivilegeOption> monitorOption, int __filler) : base(0)
    {
        // No null check here; the serializer and the validating constructor both reach this path,
        // and only the latter validates.
        Monitor = monitor;
        MonitorOption = monitorOption;
    }

    /// <summary>
    /// Constructor for 'MonitorPrivilege'
    /// </summary>
    /// <remarks>
    /// Initializes all the members with non null values.
    /// no check is done to see if the value for the member is valid.
    /// i.e. 'MonitorPrivilege(text(), emptyToken())' will throw an exception.
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMonitorPrivilege(TdKeyword monitor, Sequence<ITdMonitorPrivilegeOption> monitorOption, ref LocationInfo locationInfo) : 
        this(ref locationInfo,
                (MemberValidation(monitor, monitorOption)? monitor : null),
                monitorOption) 
    {
    }


    /// <summary>
    /// Protected constructor for 'MonitorPrivilege'
    /// </summary>
    /// <exception cref="System.ArgumentException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilege(ref LocationInfo locationInfo, TdKeyword monitor, Sequence<ITdMonitorPrivilegeOption> monitorOption) : base(ref locationInfo, false)
    {
        // Stores the members unchecked; callers rely on the internal constructor having validated
        // them first.
        Monitor = monitor;
        MonitorOption = monitorOption;
    }
    
    /// <summary>
    /// Constructor for error nodes of 'MonitorPrivilege'
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Constructor for 'MonitorPrivilege'
    /// </summary>
    /// <remarks>
    /// Builds a node with the given 'lexer tokens'
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdMonitorPrivilege(Sequence<PlainAtom> text) : base(text)
    {
    }
    
    /// <summary>
    /// Constructor for error nodes of 'MonitorPrivilege'
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdMonitorPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    /// <summary>
    /// Constructor for 'MonitorPrivilege'
    /// </summary>
    /// <remarks>
    /// Builds a  with the given 'terminal node'.
    /// 'node' should be usually a Token
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilege(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Type id shared with the builder's TypeId; the two must stay equal for this node kind.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.MonitorPrivilege;

    /// <summary>
    /// Slot 0 is the keyword and slot 1 the option sequence; this order must match SlotCount and
    /// WriteChildren.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) 
    {
        // A single node fills one slot entry directly.
        if (index == 0) return slot.Fill(Monitor);
        // The sequence fills the slot itself, so it may contribute several children at this index.
        if (index == 1) return MonitorOption.Fill(ref slot);
        // Any index outside 0..1 is a caller error, since SlotCount is 2.
        throw new System.ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must equal the number of indexes GetSlot accepts.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Created lazily on first access. Two threads may each build one, and the last write wins,
    /// which is harmless because NodeFactory holds no state.
    /// </summary>
    private static Factory<TdMonitorPrivilege, TdMonitorPrivilege.Builder> factory = null;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<TdMonitorPrivilege, TdMonitorPrivilege.Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory :  Factory<TdMonitorPrivilege, TdMonitorPrivilege.Builder>
    {
        /// <summary>
        /// Error nodes keep only location or raw text, so their members stay null.
        /// </summary>
        protected override TdMonitorPrivilege CreateErrorNode(ref LocationInfo location)
        {
            return new TdMonitorPrivilege(ref location);
        }

        protected override TdMonitorPrivilege CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdMonitorPrivilege(text);
        }

        public override TdMonitorPrivilege.Builder CreateBuilder(TdMonitorPrivilege node)
        {
            return new TdMonitorPrivilege.Builder(node);
        }
    }

    /// <summary>
    /// Copy 'MonitorPrivilege'
    /// </summary>
    /// <remarks>
    /// Creates a new 'MonitorPrivilege',
    /// applying the values on the optional parameters
    /// or copying its values whenever the argument is omitted.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMonitorPrivilege Copy(
        Sequence<ITdMonitorPrivilegeOption> monitorOption = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Monitor is always carried over; only the option sequence can be replaced through Copy.
        var result = TdEmit.Instance.CreateMonitorPrivilege(
            Monitor,
            monitorOption ?? MonitorOption);
        // Records the copy's link to this node through the optional tracker source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) 
    {
        // Rebuilds the node from the replaced children, even when nothing under it changed.
        return TdEmit.Instance.CreateMonitorPrivilege(
                                        ctx.Apply(Monitor),
                                        ctx.Apply(MonitorOption));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdMonitorPrivilege>
    {
        /// <summary>
        /// Serialized streams identify this node type by this key, so it must stay fixed for stored
        /// data to read back.
        /// </summary>
        public override long Key => uniqueKey;
        protected override void WriteChildren(TdMonitorPrivilege node, SerializerContext ctx)
        {
            // Children are written in slot order; CreateObject reads them back in the same order.
            ctx.Write(node.Monitor);
            node.MonitorOption.Serialize(ctx);
        }

        protected override TdMonitorPrivilege CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated protected constructor, so null members read from a stream are
            // stored as they are.
            return new TdMonitorPrivilege(
                    (TdKeyword)ctx.Read(),
                    Sequence<ITdMonitorPrivilegeOption>.Read(ctx),
                    0);
        }
    }
    #region Builder
    /// <summary>
    /// Member 'Builder' of 'MonitorPrivilege'
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdMonitorPrivilege>
    {
        private Sequence<ITdMonitorPrivilegeOption> monitorOption;
        private SequenceBuilder<ITdMonitorPrivilegeOption> monitorOptionBuilder;

        public Builder(TdMonitorPrivilege origin = null) : base(origin)
        {
            if (origin != null)
            {
                monitorOption = origin.MonitorOption;
            }
        }

        public override int TypeId => TdConstants.MonitorPrivilege;

        /// <summary>
        /// Created on first use from the current sequence; reading it starts list edits from that
        /// value.
        /// </summary>
        public SequenceBuilder<ITdMonitorPrivilegeOption> MonitorOptionBuilder => monitorOptionBuilder ?? (monitorOptionBuilder = CreateSequenceBuilder(monitorOption));
        public Sequence<ITdMonitorPrivilegeOption> MonitorOption
        {
            // Assigning a whole sequence drops any pending list builder, so edits made earlier
            // through MonitorOptionBuilder are discarded.
            set 
            {
                monitorOption = value;
                SetModified();
                monitorOptionBuilder = null;
            }
            get => monitorOption;
        }

        /// <summary>
        /// Precedence: pending list-builder edits, then the assigned sequence, then whatever the
        /// origin already holds.
        /// </summary>
        protected override TdMonitorPrivilege BuildImpl() 
        {
            // With an origin, the keyword and the other state come from the original node through
            // Copy.
            if (Origin != null)
            {
                // overrides the value of those members set in the builder subclass
                return Origin.Copy(
                            monitorOptionBuilder?.Build() ?? monitorOption,
                            CopyTrackerToken);
            }
            
            // Without an origin, a missing member surfaces as ArgumentNullException and is
            // rethrown as a missing-member error.
            try
            {
                return TdEmit.Instance.MonitorPrivilege(
                            monitorOptionBuilder?.Build() ?? monitorOption,
                            Comments);
            } catch(System.ArgumentNullException e) {  throw GetMissingMemberException(e); }
        }
    }

    #endregion
    /// <summary>
    /// Key for the serializer; it must be unique among serializable node types and must not change.
    /// </summary>
    private const long uniqueKey = 639276723623565446L;
}
#endregion
