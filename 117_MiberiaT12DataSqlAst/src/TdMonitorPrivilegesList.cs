using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

// ReSharper disable once CheckNamespace
namespace Miberia.T12Data.Sql.Ast;

//------------------------------------------------
// Class 'MonitorPrivilegesList'
//------------------------------------------------ 
public class TdMonitorPrivilegesList : TdCompound, ITdMonitorPrivilegeOption
{
    /// <summary>
    /// Member 'Privileges'
    /// </summary>
    public readonly Sequence<TdPrivilegeAction, SqlComma> Privileges;
    /// <summary>
    /// Kept in the same shape as the other node classes; nothing in this class reads it.
    /// </summary>
    private static readonly Nil InitToken = TdLanguageServices.InitToken;
    #region MonitorPrivilegesList

    /// <summary>
    /// Stable node name used to identify this node kind by name.
    /// </summary>
    public const string NodeName = "MonitorPrivilegesList";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMonitorPrivilegesList Copy(
        Sequence<TdPrivilegeAction, SqlComma> privileges = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Goes through a virtual method so derived nodes can control how they are copied.
        return CopyMonitorPrivilegesList(privileges, trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected virtual TdMonitorPrivilegesList CopyMonitorPrivilegesList(
        Sequence<TdPrivilegeAction, SqlComma> privileges,
        ICopyTrackerTokenSource trackerTokenSource)
    {
        // Null means "keep the current list"; an empty sequence replaces the list with no
        // privileges.
        var result = TdEmit.Instance.CreateMonitorPrivilegesList(
            privileges ?? Privileges);
        // Records the copy's link to this node through the optional tracker source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }



    /// <summary>
    /// Constructor for 'MonitorPrivilegesList'
    /// </summary>
    /// <remarks>
    /// Initializes all the members with non null values.
    /// no check is done to see if the value for the member is valid.
    /// i.e. 'MonitorPrivilegesList(text(), emptyToken())' will throw an exception.
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMonitorPrivilegesList(
        Sequence<TdPrivilegeAction, SqlComma> privileges) : 
        this((MemberValidation(privileges)? privileges : null),
              0) 
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        Sequence<TdPrivilegeAction, SqlComma> privileges)
    {
        // Privileges is the only member, so it is the only name the exception can report.
        var paramName = privileges == null? "Privileges" :
                        null; 
        if (paramName != null) 
        { 
            // Throws instead of storing a null, so every validated node has a privileges list.
            throw new System.ArgumentNullException(paramName, "TdMonitorPrivilegesList must not contain null members.");
        }
        // Returning true lets the check run inside the constructor initializer.
        return true;

    }

    /// <summary>
    /// Protected constructor for 'MonitorPrivilegesList'
    /// </summary>
    /// <exception cref="System.ArgumentException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilegesList(Sequence<TdPrivilegeAction, SqlComma> privileges, int __filler) : base(0)
    {
        // No null check; this path is also used by the serializer.
        Privileges = privileges;
    }

    /// <summary>
    /// Constructor for 'MonitorPrivilegesList'
    /// </summary>
    /// <remarks>
    /// Initializes all the members with non null values.
    /// no check is done to see if the value for the member is valid.
    /// i.e. 'MonitorPrivilegesList(text(), emptyToken())' will throw an exception.
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMonitorPrivilegesList(Sequence<TdPrivilegeAction, SqlComma> privileges, ref LocationInfo locationInfo) : 
        this(ref locationInfo,
                (MemberValidation(privileges)? privileges : null)) 
    {
    }


    /// <summary>
    /// Protected constructor for 'MonitorPrivilegesList'
    /// </summary>
    /// <exception cref="System.ArgumentException">Thrown if an argument is invalid.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilegesList(ref LocationInfo locationInfo, Sequence<TdPrivilegeAction, SqlComma> privileges) : base(ref locationInfo, false)
    {
        // Stores the list unchecked; the internal constructor validates it first.
        Privileges = privileges;
    }
    
    /// <summary>
    /// Constructor for error nodes of 'MonitorPrivilegesList'
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilegesList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Constructor for 'MonitorPrivilegesList'
    /// </summary>
    /// <remarks>
    /// Builds a node with the given 'lexer tokens'
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdMonitorPrivilegesList(Sequence<PlainAtom> text) : base(text)
    {
    }
    
    /// <summary>
    /// Constructor for error nodes of 'MonitorPrivilegesList'
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdMonitorPrivilegesList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    /// <summary>
    /// Constructor for 'MonitorPrivilegesList'
    /// </summary>
    /// <remarks>
    /// Builds a  with the given 'terminal node'.
    /// 'node' should be usually a Token
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdMonitorPrivilegesList(PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.MonitorPrivilegesList;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) 
    {
        // The comma-separated list fills the single slot itself, with its items and separators.
        if (index == 0) return Privileges.Fill(ref slot);
        // Only index 0 is valid, since SlotCount is 1.
        throw new System.ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must equal the number of indexes GetSlot accepts.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created lazily. A race can build a second factory, which is harmless because NodeFactory
    /// holds no state.
    /// </summary>
    private static Factory<TdMonitorPrivilegesList, TdMonitorPrivilegesList.Builder> factory = null;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<TdMonitorPrivilegesList, TdMonitorPrivilegesList.Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory :  Factory<TdMonitorPrivilegesList, TdMonitorPrivilegesList.Builder>
    {
        /// <summary>
        /// Error nodes carry only a location and have no Privileges list.
        /// </summary>
        protected override TdMonitorPrivilegesList CreateErrorNode(ref LocationInfo location)
        {
            return new TdMonitorPrivilegesList(ref location);
        }

        /// <summary>
        /// Error node built from raw lexer tokens that did not parse into this node.
        /// </summary>
        protected override TdMonitorPrivilegesList CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdMonitorPrivilegesList(text);
        }

        public override TdMonitorPrivilegesList.Builder CreateBuilder(TdMonitorPrivilegesList node)
        {
            return new TdMonitorPrivilegesList.Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) 
    {
        // Rebuilds the node from the replaced list, even when nothing changed.
        return TdEmit.Instance.CreateMonitorPrivilegesList(
                                        ctx.Apply(Privileges));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdMonitorPrivilegesList>
    {
        /// <summary>
        /// Key that identifies this type in serialized streams; it must stay fixed.
        /// </summary>
        public override long Key => uniqueKey;
        protected override void WriteChildren(TdMonitorPrivilegesList node, SerializerContext ctx)
        {
            // The sequence writes its items and commas itself; CreateObject reads them back in the
            // same form.
            node.Privileges.Serialize(ctx);
        }

        protected override TdMonitorPrivilegesList CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated constructor, so a null list read from the stream is stored as
            // it is.
            return new TdMonitorPrivilegesList(
                    Sequence<TdPrivilegeAction, SqlComma>.Read(ctx),
                    0);
        }
    }
    #region Builder
    /// <summary>
    /// Member 'Builder' of 'MonitorPrivilegesList'
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdMonitorPrivilegesList>
    {
        private Sequence<TdPrivilegeAction, SqlComma> privileges;
        private SequenceBuilder<TdPrivilegeAction, SqlComma> privilegesBuilder;

        public Builder(TdMonitorPrivilegesList origin = null) : base(origin)
        {
            if (origin != null)
            {
                privileges = origin.Privileges;
            }
        }

        public override int TypeId => TdConstants.MonitorPrivilegesList;

        /// <summary>
        /// Created on first use, starting from the current list.
        /// </summary>
        public SequenceBuilder<TdPrivilegeAction, SqlComma> PrivilegesBuilder => privilegesBuilder ?? (privilegesBuilder = CreateSequenceBuilder(privileges));
        public Sequence<TdPrivilegeAction, SqlComma> Privileges
        {
            // Assigning a new list discards any pending edits made through PrivilegesBuilder.
            set 
            {
                privileges = value;
                SetModified();
                privilegesBuilder = null;
            }
            get => privileges;
        }

        /// <summary>
        /// Pending list-builder edits win over the assigned list, and both win over the origin's
        /// value.
        /// </summary>
        protected override TdMonitorPrivilegesList BuildImpl() 
        {
            if (Origin != null)
            {
                // overrides the value of those members set in the builder subclass
                return Origin.Copy(
                            privilegesBuilder?.Build() ?? privileges,
                            CopyTrackerToken);
            }
            
            // Without an origin, a null list becomes a missing-member error.
            try
            {
                return TdEmit.Instance.MonitorPrivilegesList(
                            privilegesBuilder?.Build() ?? privileges
                            );
            } catch(System.ArgumentNullException e) {  throw GetMissingMemberException(e); }
        }
    }

    #endregion
    /// <summary>
    /// Serializer key; it must be unique among node types and stable across runs.
    /// </summary>
    private const long uniqueKey = 639276723623566743L;
}
#endregion
