/*
 * Represents a CREATE ROLE syntax node that adds an External keyword to the base create-role node,
 * placed between Create and Role. Its public and serializer constructors reach the base
 * constructor with five children, while the error constructors build error nodes from a location
 * or raw text. Slots, Replace and the serializer all take the children in the order Create,
 * External, Role, RoleName, Options. Copy and Replace rebuild nodes through TdEmit, and the nested
 * Builder holds a mutable RoleName and Options and produces either a copy of its origin or a new
 * node.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// External is stored here, while the other four children are held by the base node; the After
/// attribute places it right after Create.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
public class TdCreateRole : SqlCreateRole
{
    #region Members

    /// <summary>
    /// Read-only property for member External
    /// </summary>
    [After("Create")]
    public readonly SqlKeyword External;

    #endregion

    #region Construction

    /// <summary>
    /// AST Node ':TdCreateRole' constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateRole(SqlKeyword create, SqlKeyword external, SqlKeyword role, SqlName roleName, Sequence<ISqlCreateRoleOption> options)
        : this((MemberValidation(create, external, role, roleName, options) ? create : null), external, role, roleName, options, 0) { }
    /// <summary>
    /// Checks the members in the order Create, External, Role, RoleName, Options and reports only
    /// the first null one, so if both Role and Options are null the exception names "Role"; it
    /// returns true so that it can run inside the constructor initializer, before the chained
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword create, SqlKeyword external, SqlKeyword role, SqlName roleName, Sequence<ISqlCreateRoleOption> options)
    {
        String argName = null;
        if(create == null) argName = "Create";
        else if(external == null) argName = "External";
        else if(role == null) argName = "Role";
        else if(roleName == null) argName = "RoleName";
        else if(options == null) argName = "Options";
        if(null != argName)
        {
            throw new ArgumentNullException(argName, "TdCreateRole must not contain null members."); 
        }
        return true;
    }
    /// <summary>
    /// The unused int only tells this overload apart from the validating one; this path does no
    /// null checks and is the one the serializer uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateRole(SqlKeyword create, SqlKeyword external, SqlKeyword role, SqlName roleName, Sequence<ISqlCreateRoleOption> options, int __filler)
    : base(create, role, roleName, options, 0)
    {
        // The condition has an empty body, so this line only reads the static InitToken field and
        // changes nothing.
        if(InitToken == null) { }
        this.External = external;
    }

    /// <summary>
    /// Same as the validating constructor above, but it also passes the source location on to the
    /// base node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateRole(SqlKeyword create, SqlKeyword external, SqlKeyword role, SqlName roleName, Sequence<ISqlCreateRoleOption> options, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(create, external, role, roleName, options) ? create : null), external, role, roleName, options) { }
    [ExcludeFromCodeCoverage]
    protected TdCreateRole(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword external, SqlKeyword role, SqlName roleName, Sequence<ISqlCreateRoleOption> options)
    : base(ref locationInfo, create, role, roleName, options)
    {
        if(InitToken == null) { }
        this.External = external;
    }
    /// <summary>
    /// Builds a node with no children at the given location, marked as an error if isError is true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateRole(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
        if(InitToken == null) { }
    }

    /// <summary>
    /// Builds an error node from unparsed text; NodeFactory uses it for text-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCreateRole(Sequence<PlainAtom> text)
    : base(text)
    {
        if(InitToken == null) { }
    }
    /// <summary>
    /// Always passes true as isError, so every node made this way is an error node at that
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCreateRole(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {
        if(InitToken == null) { }
    }
    [ExcludeFromCodeCoverage]
    protected TdCreateRole(PlainAtom node)
    : base(node)
    {
        if(InitToken == null) { }
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.CreateRole; } }

    /// <summary>
    /// Maps indexes 0 to 4 onto the children in source order; Options fills the slot through the
    /// sequence itself, and any other index, including a negative one, throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return slot.Fill(this.Create);
            case 1: return slot.Fill(this.External);
            case 2: return slot.Fill(this.Role);
            case 3: return slot.Fill(this.RoleName);
            case 4: return this.Options.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases GetSlot handles, or callers walking the slots would hit its
    /// default branch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }


    /// <summary>
    /// Static IAstProvider Property 'Factory'.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCreateRole, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    /// <summary>
    /// Make a copy of the node while replacing those members passed as arguments.
    /// </summary>
    /// <return>
    /// If the arguemts are all null, it returns an identical copy of the node (same key), otherwise it returns a new node (with a new key).
    /// </return>
    [ExcludeFromCodeCoverage]
    public TdCreateRole Copy(SqlName roleName = null, Sequence<ISqlCreateRoleOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Create, External and Role always come from this node; only RoleName and Options can be
        // replaced, and a null argument keeps the current value.
        var result = TdEmit.Instance.CreateCreateRole(
            this.Create,
            this.External,
            this.Role,
            roleName ?? this.RoleName,
            options ?? this.Options);
        // Records the copy against this node using the optional token source.
        base.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Passes each of the five children through the replacer context in slot order and builds a
        // new node from the results.
        return TdEmit.Instance.CreateCreateRole(
            ctx.Apply(this.Create),
            ctx.Apply(this.External),
            ctx.Apply(this.Role),
            ctx.Apply(this.RoleName),
            ctx.Apply(this.Options));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get => TdLanguageServices.Instance;
    }

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdCreateRole, Builder>
    {
        /// <summary>
        /// Both CreateErrorNode overloads forward to the matching error constructors.
        /// </summary>
        protected override TdCreateRole CreateErrorNode(ref LocationInfo location)
        {
            return new TdCreateRole(ref location);
        }
        protected override TdCreateRole CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCreateRole(text);
        }

        public override Builder CreateBuilder(TdCreateRole node)
        {
            return new Builder(node);
        }
    }

    #endregion

    #region Serializer

    /// <summary>
    /// Exported as an ISerializerDelegate so composition can find it; its Key is the node's
    /// uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCreateRole>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdCreateRole node, SerializerContext ctx)
        {
            // This write order must match the read order in CreateObject.
            ctx.Write(node.Create);
            ctx.Write(node.External);
            ctx.Write(node.Role);
            ctx.Write(node.RoleName);
            node.Options.Serialize(ctx);
        }
        protected override TdCreateRole CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the reads follow the write order; the
            // filler constructor skips null validation.
            return new TdCreateRole((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<ISqlCreateRoleOption>.Read(ctx), 0);
        }
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCreateRole>
    {
        private BaseBuilder.Member<SqlName> roleName;
        private Sequence<ISqlCreateRoleOption> options;

        public Builder(TdCreateRole origin = null)
            : base(origin)
        {
            // With no origin, both fields keep their defaults until they are set.
            if(origin != null)
            {
                this.roleName.Value = origin.RoleName;                this.options = origin.Options;
            }
        }

        public override int TypeId { get { return TdConstants.CreateRole; } }
    
        /// <summary>
        /// Read/Write member property 'RoleName'
        /// </summary>
        public SqlName RoleName { get { return this.roleName.Value; } set { this.roleName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoleName value can't be null."), this); } }

        /// <summary>
        /// Sets or replaces the node builder for member <see cref="RoleName"/>.
        /// </summary>
        public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.roleName); }
        /// <summary>
        /// Sets or replaces the node builder for member <see cref="RoleName"/>.
        /// </summary>
        public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.roleName.SetBuilder(builder, this); }
        /// <summary>
        /// Gets a 'proxy' object for the node associated to member 'RoleName'
        /// </summary>
        public MemberProxy<SqlName> GetRoleNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, x => ref x.roleName); }

        private SequenceBuilder<ISqlCreateRoleOption> optionsBuilder;
        /// <summary>
        /// Created lazily from the current options on first access and then reused.
        /// </summary>
        public SequenceBuilder<ISqlCreateRoleOption> OptionsBuilder { get => this.optionsBuilder ?? (optionsBuilder = this.CreateSequenceBuilder(this.options)); }

        public Sequence<ISqlCreateRoleOption> Options
        {
            get { return this.options; }
            set
            {
                this.options = value;
                this.SetModified();
                // Clearing the cached builder makes the next OptionsBuilder access start from the
                // newly set sequence.
                this.optionsBuilder = null;
            }
        }

        protected override TdCreateRole BuildImpl()
        {
            // With an origin, the origin's Create, External and Role are kept, and a built
            // optionsBuilder takes priority over the plain options field.
            if(this.Origin != null)
            {
                return this.Origin.Copy(
                    this.roleName.GetValue(),
                    this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken);
            }
            try
            {
                // Without an origin only roleName, options and comments are passed, so the keyword
                // children come from the emitter and not from this builder.
                return TdEmit.Instance.CreateRole(
                    this.roleName.GetValue(),
                    this.optionsBuilder?.Build() ?? this.options, this.Comments);
            }
            catch(ArgumentNullException e)
            {
                // A null member becomes the base builder's missing-member exception.
                throw base.GetMissingMemberException(e);
            }
        }
    }

    #endregion

        #region Node Definition
        /// <summary>
        /// String constant used to identify the node type.
        /// </summary>
        public const string NodeName = "CreateRole";
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;

        static TdCreateRole() { InitToken = TdLanguageServices.InitToken; }

        /// <summary>
        /// Filled lazily by the Factory property on first access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624401821L;
        #endregion
}
