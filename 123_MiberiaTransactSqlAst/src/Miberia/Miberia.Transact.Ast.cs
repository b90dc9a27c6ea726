/*
 * Defines three T-SQL syntax tree nodes for backup statements: a WITH clause that holds one of two
 * option kinds, a MIRROR clause that pairs a keyword with a TO clause, and the TO clause, which
 * holds a keyword and a comma-separated expression list. Each node is immutable. Validating
 * internal constructors reject null children and chain to protected constructors that store the
 * fields, while the error-node constructors wrap a location or raw text. Children are exposed by
 * index through GetSlot and SlotCount, rebuilt by Copy and Replace through the shared TSqlEmit
 * instance, and persisted by a nested serializer that writes and reads them in the same order
 * under a fixed key. A nested mutable Builder starts either from an existing node or from nothing,
 * and produces a node through Copy or through the emitter.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

namespace Miberia
{
namespace Transact
{
namespace Sql
{
namespace Ast
{
/// <summary>
///  <para><c>TSqlBackupWithClause</c>:</para>
///  <code>
///    |
///    '---- 0: Choice: 
///                 / <see cref="Miberia.Transact.Sql.Ast.TSqlWithRestoreOption"/>
///    WithBackupOption--
///                 \ <see cref="Miberia.Transact.Sql.Ast.TSqlWithDifferential"/>
///  </code>
/// </summary>
public class TSqlBackupWithClause: TSqlCompound
{
    /// <summary>
    /// Returns true only so that it can sit inside a constructor-chaining argument list. On failure
    /// it throws, so the ternary that calls it never takes its default branch. Only the choice's
    /// Value is tested.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOption)
    {
        string nullParamName = null;
        // For example, a choice whose Value is null yields the name "WithBackupOption", which
        // becomes the exception's parameter name.
        if (withBackupOption.Value == null) nullParamName = "WithBackupOption";
        if (nullParamName != null)
            throw new System.ArgumentNullException(nullParamName, "TSqlBackupWithClause must not contain null members.");
        return true;
    }
    /// <summary>
    /// The single child is either a restore option or a differential option. Slot filling,
    /// serialization and reading all go through the Choice's own Fill, Serialize and Read.
    /// </summary>
    public readonly Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> WithBackupOption;

    public const string NodeName = "BackupWithClause";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key; each node type here carries its own value.
    /// </summary>
    private const long uniqueKey = 639276723842093724L;
    /// <summary>
    /// Validating entry point with no location. MemberValidation runs in the argument list so the
    /// null check happens before the storing constructor, and the 0 filler selects that storing
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlBackupWithClause(Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOption) : this(MemberValidation(withBackupOption) ? withBackupOption : default, 0) { }

    /// <summary>
    /// Runs the same validation, then delegates to the location-carrying constructor, which passes
    /// false as the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlBackupWithClause(Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(withBackupOption) ? withBackupOption : default) { }

    /// <summary>
    /// Stores the child without validation. The unused int only keeps this signature apart from the
    /// internal one-argument constructor. Serializer.CreateObject calls it directly, so
    /// deserialized nodes skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlBackupWithClause(
        Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOption, int __filler)
        :base(0)
    {
        this.WithBackupOption = withBackupOption;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlBackupWithClause(
        ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOption)
        :base(ref locationInfo, false)
    {
        this.WithBackupOption = withBackupOption;
    }

    /// <summary>
    /// Location-only constructor that leaves WithBackupOption at its default; the caller decides
    /// whether the node is flagged as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlBackupWithClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from a sequence of plain text atoms; NodeFactory calls it for its
    /// text-based error case.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlBackupWithClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node at a location: passes true as the error flag, and NodeFactory calls it for
    /// location-based errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlBackupWithClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Wraps a single plain atom without setting the child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlBackupWithClause(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// Returns the same constant as Builder.TypeId, so a node and its builder report one type id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    { 
        get
        {
            return TSqlConstants.BackupWithClause;
        }
    }

    /// <summary>
    /// Index 0 is the only slot. The choice fills the slot itself, and its int result is passed
    /// back unchanged. Any other index, including a negative one, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0: return this.WithBackupOption.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }
    /// <summary>
    /// Must agree with the cases in GetSlot: one slot, at index 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 1;
        }
    }
    /// <summary>
    /// Created on first access and cached in the static field, so later reads return the same
    /// NodeFactory; there is no locking around the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlBackupWithClause, Builder> Factory
    { 
        get 
        { 
            if (TSqlBackupWithClause.factory == null)
                TSqlBackupWithClause.factory = new NodeFactory();
            return TSqlBackupWithClause.factory;
        }
    }

    /// <summary>
    /// Produces a new node through the emitter instead of changing this one, then records the copy
    /// against the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlBackupWithClause Copy(
        Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOption = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var emitter = TSqlEmit.Instance;
        // When the passed choice has Kind 0, as the default argument is treated here, the current
        // option is kept; any other Kind replaces it. For example, a bare Copy() reproduces the
        // same option.
        var node = emitter.CreateBackupWithClause(withBackupOption.Kind == 0 ? this.WithBackupOption : withBackupOption);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Runs the one child through the replacer context and emits a fresh node from the result.
    /// Unlike Copy, no copy tracking is done.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(
        Zenletia.Common.Tools.ReplacerContext ctx)
    {
        var emitter = TSqlEmit.Instance;
        var node = emitter.CreateBackupWithClause(
            ctx.Apply<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential>(this.WithBackupOption));
        return node;
    }
/// <summary>
/// Supplies the error-node and builder hooks that the generic Factory calls; each hook only
/// forwards to a constructor of the outer node.
/// </summary>
[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlBackupWithClause, Builder>
    {
        protected override TSqlBackupWithClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TSqlBackupWithClause(ref location);
        }
    
        protected override TSqlBackupWithClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TSqlBackupWithClause(text);
        }
        
        public override Builder CreateBuilder(TSqlBackupWithClause node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so a composition container can find it and
    /// match it by its Key.
    /// </summary>
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]

    internal class Serializer: CompoundSerializer<TSqlBackupWithClause>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }
      
        /// <summary>
        /// Writes only the choice; CreateObject must read it back in the same position.
        /// </summary>
        protected override void WriteChildren(TSqlBackupWithClause node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.WithBackupOption.Serialize(ctx);
        }
        
        protected override TSqlBackupWithClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads the choice and builds through the non-validating constructor, so no location
            // is restored and a null option is not rejected at this point.
            return new TSqlBackupWithClause(Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential>.Read(ctx), 0);
        }
    }
    /// <summary>
    /// Mutable counterpart of the node. With an origin it edits a copy of that node; without one it
    /// assembles a new node through the emitter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlBackupWithClause>
    {
        public Builder(Miberia.Transact.Sql.Ast.TSqlBackupWithClause origin = null)
            : base(origin)
        {
            // Seeds the field from the origin, so an untouched builder rebuilds the same option.
            if(origin != null)
            {
                this.withBackupOption = origin.WithBackupOption;
            }
        }
        public override int TypeId
        {
            get
            {
                return TSqlConstants.BackupWithClause;
            }
        }
        private Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOption;
        /// <summary>
        /// Created lazily; when present, it takes priority over withBackupOption in BuildImpl.
        /// </summary>
        private Zenletia.Common.AST.ChoiceBuilder<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> withBackupOptionBuilder;
        public Zenletia.Common.AST.ChoiceBuilder<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> WithBackupOptionBuilder
        {
            get
            {
                // Created from the current value on first access; later reads return the same
                // builder, so edits made through it accumulate.
                if(this.withBackupOptionBuilder == null)
                    this.withBackupOptionBuilder = CreateChoiceBuilder<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential>(this.withBackupOption);
                return this.withBackupOptionBuilder;
            }
        }
        public Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlWithRestoreOption, Miberia.Transact.Sql.Ast.TSqlWithDifferential> WithBackupOption
        {
            get { return this.withBackupOption; }
            set
            {
                // Null is refused only for a builder without an origin. With an origin, the null
                // value is stored and later handed to Copy.
                if(this.Origin == null && value.Value == null)
                    throw new System.ArgumentNullException("value", "WithBackupOption value can't be null.");
                this.withBackupOption = value;
                SetModified();
                // Dropping the child builder makes BuildImpl use the value just set instead of the
                // earlier builder's edits.
                this.withBackupOptionBuilder = null;
            }
        }
        /// <summary>
        /// The origin path goes through Copy, so copy tracking applies. The scratch path calls the
        /// emitter and turns a null-member ArgumentNullException into the builder's missing-member
        /// exception.
        /// </summary>
        protected override Miberia.Transact.Sql.Ast.TSqlBackupWithClause BuildImpl()
        {
            if(this.Origin != null)
            {
                Miberia.Transact.Sql.Ast.TSqlBackupWithClause origin = this.Origin;
                // Building the child builder also writes its result back into withBackupOption, so
                // the field holds the last built value.
                return origin.Copy(
                    (this.withBackupOptionBuilder != null ? (this.withBackupOption = this.withBackupOptionBuilder.Build()) : this.withBackupOption), 
                    this.CopyTrackerToken);
            }
            var emitter = TSqlEmit.Instance;
            try
            {
                return emitter.BackupWithClause(
                    (this.withBackupOptionBuilder != null ? (this.withBackupOption = this.withBackupOptionBuilder.Build()) : this.withBackupOption)
                );
            }
            catch (System.ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
/// <summary>
///  <para><c>TSqlMirrorToClause</c>:</para>
///  <code>
///    |
///    |---- 0: <see cref="Miberia.Transact.Sql.Ast.TSqlKeyword"/> | Mirror
///    |
///    '---- 1: <see cref="Miberia.Transact.Sql.Ast.TSqlToBackupDevice"/> | ToBackupDevice
///  </code>
/// </summary>
public class TSqlMirrorToClause: TSqlCompound
{
    /// <summary>
    /// Validates both children, then stores them through the filler constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlMirrorToClause(Miberia.Transact.Sql.Ast.TSqlKeyword mirror, Miberia.Transact.Sql.Ast.TSqlToBackupDevice toBackupDevice)
        : this(MemberValidation(mirror, toBackupDevice) ? mirror : default,
                toBackupDevice, 0)
    {
    }
    /// <summary>
    /// Mirror is checked first, so when both children are null the exception names Mirror. Returns
    /// true only to fit the constructor-chaining ternary.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        Miberia.Transact.Sql.Ast.TSqlKeyword mirror, Miberia.Transact.Sql.Ast.TSqlToBackupDevice toBackupDevice)
    {
        string nullParamName = null;
        if (mirror == null) nullParamName = "Mirror";
        else if (toBackupDevice == null) nullParamName = "ToBackupDevice";
        if (nullParamName != null)
            throw new System.ArgumentNullException(nullParamName, "TSqlMirrorToClause must not contain null members.");
        return true;
    }
    /// <summary>
    /// Keyword child in slot 0. Copy and the Builder always carry it over unchanged; only Replace
    /// passes it through the replacer context.
    /// </summary>
    public readonly Miberia.Transact.Sql.Ast.TSqlKeyword Mirror;
    public readonly Miberia.Transact.Sql.Ast.TSqlToBackupDevice ToBackupDevice;

    public const string NodeName = "MirrorToClause";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723842094815L;
    /// <summary>
    /// Stores both children unchecked. The filler int keeps it apart from the validating
    /// two-argument constructor, and the Serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlMirrorToClause(
        Miberia.Transact.Sql.Ast.TSqlKeyword mirror, Miberia.Transact.Sql.Ast.TSqlToBackupDevice toBackupDevice, int __filler)
        :base(0)
    {
        this.Mirror = mirror;
        this.ToBackupDevice = toBackupDevice;
    }

    /// <summary>
    /// Validates first, then forwards to the location constructor, which marks the node as not an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlMirrorToClause(
        Miberia.Transact.Sql.Ast.TSqlKeyword mirror, Miberia.Transact.Sql.Ast.TSqlToBackupDevice toBackupDevice, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(mirror, toBackupDevice) ? mirror : default,
                toBackupDevice)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlMirrorToClause(
        ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Transact.Sql.Ast.TSqlKeyword mirror, Miberia.Transact.Sql.Ast.TSqlToBackupDevice toBackupDevice)
        :base(ref locationInfo, false)
    {
        this.Mirror = mirror;
        this.ToBackupDevice = toBackupDevice;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlMirrorToClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlMirrorToClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlMirrorToClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlMirrorToClause(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    { 
        get
        {
            return TSqlConstants.MirrorToClause;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            // Slot order is Mirror then ToBackupDevice, matching the tree in the summary and the
            // serializer's write order.
            case 0: return slot.Fill(this.Mirror);
            case 1: return slot.Fill(this.ToBackupDevice);
            default:
                throw new System.ArgumentException("Index out of bounds");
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
    public static Factory<TSqlMirrorToClause, Builder> Factory
    { 
        get 
        { 
            if (TSqlMirrorToClause.factory == null)
                TSqlMirrorToClause.factory = new NodeFactory();
            return TSqlMirrorToClause.factory;
        }
    }

    /// <summary>
    /// Only the device clause can be swapped. A null argument, the default, keeps the current one
    /// through ??, and Mirror is always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlMirrorToClause Copy(
        Miberia.Transact.Sql.Ast.TSqlToBackupDevice toBackupDevice = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var emitter = TSqlEmit.Instance;
        var node = emitter.CreateMirrorToClause(this.Mirror, toBackupDevice ?? this.ToBackupDevice);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(
        Zenletia.Common.Tools.ReplacerContext ctx)
    {
        var emitter = TSqlEmit.Instance;
        var node = emitter.CreateMirrorToClause(
            ctx.Apply<Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Mirror), ctx.Apply<Miberia.Transact.Sql.Ast.TSqlToBackupDevice>(this.ToBackupDevice));
        return node;
    }
[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlMirrorToClause, Builder>
    {
        protected override TSqlMirrorToClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TSqlMirrorToClause(ref location);
        }
    
        protected override TSqlMirrorToClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TSqlMirrorToClause(text);
        }
        
        public override Builder CreateBuilder(TSqlMirrorToClause node)
        {
            return new Builder(node);
        }
    }
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]

    internal class Serializer: CompoundSerializer<TSqlMirrorToClause>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }
      
        /// <summary>
        /// Order matters: CreateObject reads Mirror first, then ToBackupDevice.
        /// </summary>
        protected override void WriteChildren(TSqlMirrorToClause node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write<Miberia.Transact.Sql.Ast.TSqlKeyword>(node.Mirror);
            ctx.Write<Miberia.Transact.Sql.Ast.TSqlToBackupDevice>(node.ToBackupDevice);
        }
        
        protected override TSqlMirrorToClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the two ctx.Read calls return Mirror and
            // then ToBackupDevice, matching WriteChildren.
            return new TSqlMirrorToClause((Miberia.Transact.Sql.Ast.TSqlKeyword)ctx.Read(), (Miberia.Transact.Sql.Ast.TSqlToBackupDevice)ctx.Read(), 0);
        }
    }
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlMirrorToClause>
    {
        /// <summary>
        /// Only ToBackupDevice is taken from the origin; this builder holds no Mirror field.
        /// </summary>
        public Builder(Miberia.Transact.Sql.Ast.TSqlMirrorToClause origin = null)
            : base(origin)
        {
            if(origin != null)
            {
                this.toBackupDevice.Value = origin.ToBackupDevice;
            }
        }
        public override int TypeId
        {
            get
            {
                return TSqlConstants.MirrorToClause;
            }
        }
        /// <summary>
        /// Holds either a plain value or an attached child builder; BuildImpl prefers the builder's
        /// result when one is attached.
        /// </summary>
        private Member<Miberia.Transact.Sql.Ast.TSqlToBackupDevice> toBackupDevice;
        public Miberia.Transact.Sql.Ast.TSqlToBackupDevice ToBackupDevice
        {
            get { return toBackupDevice.Value; }
            // Null is rejected whether or not there is an origin, and SetValue receives this
            // builder alongside the value.
            set { this.toBackupDevice.SetValue(value ?? throw new ArgumentNullException("value", "ToBackupDevice value can't be null."), this); }
        }
        /// <summary>
        /// Constructs or gets a builder for <see cref="Miberia.Transact.Sql.Ast.TSqlToBackupDevice"/> using a builder factory. <para/>
		/// Any changes to the builder or its subtree will be applied to this node.
        /// </summary>
        public TBuilder GetToBackupDeviceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.Transact.Sql.Ast.TSqlToBackupDevice
            where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the field by ref so the base helper can attach the builder to this member in
            // place.
            return GetBuilder(factory, ref toBackupDevice);
        }
        public Miberia.Transact.Sql.Ast.TSqlToBackupDevice.Builder GetToBackupDeviceBuilder()
        {
        	// Convenience overload that uses the node type's own Factory and Builder.
        	return GetToBackupDeviceBuilder<Miberia.Transact.Sql.Ast.TSqlToBackupDevice, Miberia.Transact.Sql.Ast.TSqlToBackupDevice.Builder>(Miberia.Transact.Sql.Ast.TSqlToBackupDevice.Factory);
        }
        public void SetToBackupDeviceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.Transact.Sql.Ast.TSqlToBackupDevice
        {
            toBackupDevice.SetBuilder(builder, this);
        }
        public MemberProxy<Miberia.Transact.Sql.Ast.TSqlToBackupDevice> GetToBackupDeviceSlot()
        {
            // The static lambda returns the field by ref, so the proxy reaches this builder's
            // member directly without capturing any state.
            return CreateMemberProxy<Builder, Miberia.Transact.Sql.Ast.TSqlToBackupDevice>(this, static builder => ref builder.toBackupDevice);
        }

        /// <summary>
        /// The origin path copies with the built or stored device clause. The scratch path passes
        /// only the device clause and the builder's Comments to the emitter, and an
        /// ArgumentNullException becomes a missing-member exception.
        /// </summary>
        protected override Miberia.Transact.Sql.Ast.TSqlMirrorToClause BuildImpl()
        {
            if(this.Origin != null)
            {
                Miberia.Transact.Sql.Ast.TSqlMirrorToClause origin = this.Origin;
                return origin.Copy(
                    (this.toBackupDevice.Builder?.Build() ?? this.toBackupDevice.Value), 
                    this.CopyTrackerToken);
            }
            var emitter = TSqlEmit.Instance;
            try
            {
                return emitter.MirrorToClause(
                    (this.toBackupDevice.Builder?.Build() ?? this.toBackupDevice.Value), 
                    this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
/// <summary>
///  <para><c>TSqlToBackupDevice</c>:</para>
///  <code>
///    |
///    |---- 0: <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> | To
///    |
///    '---- 1: <see cref="Miberia.AnsiSql.AST.SqlExpr"/> &lt; <see cref="Miberia.AnsiSql.AST.SqlComma"/> &gt; | BackupDevice
///  </code>
/// </summary>
public class TSqlToBackupDevice: TSqlCompound
{
    [ExcludeFromCodeCoverage]
    internal TSqlToBackupDevice(Miberia.AnsiSql.AST.SqlKeyword to, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDevice)
        : this(MemberValidation(to, backupDevice) ? to : default,
                backupDevice, 0)
    {
    }
    /// <summary>
    /// To is checked before BackupDevice, so the first null in that order names the exception. An
    /// empty sequence is not null and passes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        Miberia.AnsiSql.AST.SqlKeyword to, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDevice)
    {
        string nullParamName = null;
        if (to == null) nullParamName = "To";
        else if (backupDevice == null) nullParamName = "BackupDevice";
        if (nullParamName != null)
            throw new System.ArgumentNullException(nullParamName, "TSqlToBackupDevice must not contain null members.");
        return true;
    }
    public readonly Miberia.AnsiSql.AST.SqlKeyword To;
    /// <summary>
    /// Comma-separated device expressions. The sequence fills slot 1 itself and serializes itself
    /// after the To keyword.
    /// </summary>
    public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> BackupDevice;

    public const string NodeName = "ToBackupDevice";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723842095877L;
    [ExcludeFromCodeCoverage]
    protected TSqlToBackupDevice(
        Miberia.AnsiSql.AST.SqlKeyword to, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDevice, int __filler)
        :base(0)
    {
        this.To = to;
        this.BackupDevice = backupDevice;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlToBackupDevice(
        Miberia.AnsiSql.AST.SqlKeyword to, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDevice, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(to, backupDevice) ? to : default,
                backupDevice)
    {
    }

    /// <summary>
    /// Marks the node as not an error while storing both children as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlToBackupDevice(
        ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword to, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDevice)
        :base(ref locationInfo, false)
    {
        this.To = to;
        this.BackupDevice = backupDevice;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlToBackupDevice(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlToBackupDevice(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlToBackupDevice(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlToBackupDevice(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    { 
        get
        {
            return TSqlConstants.ToBackupDevice;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Slot 0 is the keyword and slot 1 the sequence; any other index throws.
        switch (index)
        {
            case 0: return slot.Fill(this.To);
            case 1: return this.BackupDevice.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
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
    public static Factory<TSqlToBackupDevice, Builder> Factory
    { 
        get 
        { 
            if (TSqlToBackupDevice.factory == null)
                TSqlToBackupDevice.factory = new NodeFactory();
            return TSqlToBackupDevice.factory;
        }
    }

    /// <summary>
    /// To is always kept. A null sequence argument keeps the current list, while any non-null one,
    /// even an empty one, replaces it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlToBackupDevice Copy(
        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDevice = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var emitter = TSqlEmit.Instance;
        var node = emitter.CreateToBackupDevice(this.To, backupDevice ?? this.BackupDevice);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(
        Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Both children pass through the replacer context before the emitter builds the new node.
        var emitter = TSqlEmit.Instance;
        var node = emitter.CreateToBackupDevice(
            ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.To), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(this.BackupDevice));
        return node;
    }
[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlToBackupDevice, Builder>
    {
        protected override TSqlToBackupDevice CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TSqlToBackupDevice(ref location);
        }
    
        protected override TSqlToBackupDevice CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TSqlToBackupDevice(text);
        }
        
        public override Builder CreateBuilder(TSqlToBackupDevice node)
        {
            return new Builder(node);
        }
    }
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]

    internal class Serializer: CompoundSerializer<TSqlToBackupDevice>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }
      
        protected override void WriteChildren(TSqlToBackupDevice node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.To);
            // Written after To; CreateObject reads in the same order.
            node.BackupDevice.Serialize(ctx);
        }
        
        protected override TSqlToBackupDevice CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads To first, then the sequence through its static Read, matching WriteChildren.
            return new TSqlToBackupDevice((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
        }
    }
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlToBackupDevice>
    {
        public Builder(Miberia.Transact.Sql.Ast.TSqlToBackupDevice origin = null)
            : base(origin)
        {
            if(origin != null)
            {
                // Only the sequence is taken from the origin; Copy reuses the origin's To.
                this.backupDevice = origin.BackupDevice;
            }
        }
        public override int TypeId
        {
            get
            {
                return TSqlConstants.ToBackupDevice;
            }
        }
        private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDevice;
        /// <summary>
        /// Created lazily from backupDevice; if it exists, BuildImpl uses its Build result.
        /// </summary>
        private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> backupDeviceBuilder;
        public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> BackupDeviceBuilder
        {
            get
            {
                // Created from the current list on first access, so edits through it start from
                // the origin's entries.
                if(this.backupDeviceBuilder == null)
                    this.backupDeviceBuilder = CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(this.backupDevice);
                return this.backupDeviceBuilder;
            }
        }
        public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> BackupDevice
        {
            get { return this.backupDevice; }
            // Accepts null; on the origin path, Copy then keeps the origin's list through its ??
            // fallback.
            set
            {
                this.backupDevice = value;
                SetModified();
                // Discards the child builder so that the assigned list wins at build time.
                this.backupDeviceBuilder = null;
            }
        }
        /// <summary>
        /// Unlike the WITH-clause builder, the built sequence is not written back into
        /// backupDevice, so repeated builds call Build on the child builder again.
        /// </summary>
        protected override Miberia.Transact.Sql.Ast.TSqlToBackupDevice BuildImpl()
        {
            if(this.Origin != null)
            {
                Miberia.Transact.Sql.Ast.TSqlToBackupDevice origin = this.Origin;
                return origin.Copy(
                    (this.backupDeviceBuilder?.Build() ?? this.backupDevice),
                    this.CopyTrackerToken);
            }
            var emitter = TSqlEmit.Instance;
            try
            {
                return emitter.ToBackupDevice(
                    (this.backupDeviceBuilder?.Build() ?? this.backupDevice), 
                    this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
}
}
}
}
