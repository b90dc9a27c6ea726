/*
 * Defines a SQL syntax-tree node for a cursor declaration that also carries a data type, plus its
 * builder, factory and serializer. The node extends SqlCursorDeclare with a required Type child,
 * which sits right after CursorName in every child ordering: slots, copy, replace and
 * serialization. New nodes come from VtEmit.Instance, either directly from Copy and Replace or
 * from Builder.BuildImpl. Builder.BuildImpl either copies an origin node or emits a fresh one.
 * Error nodes come from NodeFactory, and Serializer writes and reads the seven children in one
 * fixed order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast;

/// <summary>
/// See <see cref="VtCursorUnboundDeclare.Builder"/> for a description of this node.
/// </summary>
public class VtCursorUnboundDeclare : SqlCursorDeclare
{
    /// <summary>
    /// Data type of the cursor.
    /// </summary>
    [AfterAttribute(nameof(CursorName))]
    public readonly SqlDataType Type;

    /// <summary>
    /// The new modifier hides the base class's NodeName, so code that reaches the node through a
    /// SqlCursorDeclare reference sees the base value instead.
    /// </summary>
    public new const String NodeName = "CursorUnboundDeclare";

    /// <summary>
    /// Assigned once in the static constructor from VtLanguageServices.InitToken and read by every
    /// instance constructor.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Filled lazily by the Factory getter on first access and cached for later calls.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key, so it is the value that ties this node type to its serializer.
    /// </summary>
    private const long uniqueKey = 639276723730635237L;

    #region Public Members

    /// <summary>
    /// Checks the required children in order and names the first null one. If both are null,
    /// cursorName is checked first, so the exception reports CursorName, not Type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(SqlName cursorName, SqlDataType type)
    {
        var member = cursorName == null ? nameof(CursorName)
            : type == null ? nameof(Type)
            : null;

        if (member != null)
        {
            throw new ArgumentNullException(member, "VtCursorUnboundDeclare must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The trailing 0 selects the protected overload with the int filler, which makes it distinct
    /// from the ref LocationInfo overload that has the same leading arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtCursorUnboundDeclare(Option<SqlKeyword> declare, SqlName cursorName, SqlDataType type, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause) : this(declare, cursorName, type, cursorProperties, @for, setQueryOrName, updatabilityClause, 0) { }

    /// <summary>
    /// Puts the location first to reach the location-aware protected constructor. Each child
    /// argument is forwarded unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtCursorUnboundDeclare(Option<SqlKeyword> declare, SqlName cursorName, SqlDataType type, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause, ref LocationInfo locationInfo) : this(ref locationInfo, declare, cursorName, type, cursorProperties, @for, setQueryOrName, updatabilityClause) { }

    /// <summary>
    /// Type is the only field this class adds, so the base constructor receives every other child.
    /// Type is stored here without a null check. The check exists only in the builder setters and
    /// in MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtCursorUnboundDeclare(Option<SqlKeyword> declare, SqlName cursorName, SqlDataType type, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause, int __filler)
        : base(declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause, 0)
    {
        // Reading the static field makes the constructor depend on the class's static
        // initialization, which has already taken VtLanguageServices.InitToken.
        var __dummy = InitToken;
        this.Type = type;
    }

    /// <summary>
    /// Same as the filler overload, except the base class also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtCursorUnboundDeclare(ref LocationInfo locationInfo, Option<SqlKeyword> declare, SqlName cursorName, SqlDataType type, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause)
        : base(ref locationInfo, declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause)
    {
        var __dummy = InitToken;
        this.Type = type;
    }

    /// <summary>
    /// This error-path constructor leaves Type at its default of null. Code that reads Type must be
    /// ready for that on error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtCursorUnboundDeclare(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        var __dummy = InitToken;
    }

    /// <summary>
    /// Builds a node from raw text atoms, which NodeFactory uses for error recovery. Type stays
    /// null here as well.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal VtCursorUnboundDeclare(Sequence<PlainAtom> text)
        : base(text)
    {
        var __dummy = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error, since isError is fixed to true.
    /// NodeFactory.CreateErrorNode(ref LocationInfo) calls this.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal VtCursorUnboundDeclare(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
        var __dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtCursorUnboundDeclare(PlainAtom node)
        : base(node)
    {
        var __dummy = InitToken;
    }

    /// <summary>
    /// Identifies the node kind with the same constant that Builder.TypeId returns, so nodes and
    /// builders agree.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return VtConstants.CursorUnboundDeclare;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The slot order is the child order: Declare, CursorName, Type, CursorProperties, For,
        // SetQueryOrName, UpdatabilityClause. Type at 2 follows the AfterAttribute on the field.
        // Optional children fill through their Option, and required ones fill the slot directly.
        switch (index)
        {
            case 0:
                return this.Declare.Fill(ref slot);
            case 1:
                return slot.Fill(this.CursorName);
            case 2:
                return slot.Fill(this.Type);
            case 3:
                return this.CursorProperties.Fill(ref slot);
            case 4:
                return this.For.Fill(ref slot);
            case 5:
                return this.SetQueryOrName.Fill(ref slot);
            case 6:
                return this.UpdatabilityClause.Fill(ref slot);
            // Any index outside 0 to 6 throws, so SlotCount must stay equal to the number of
            // cases.
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            // Must match the seven cases in GetSlot. If a child is added, both places need the
            // change.
            return 7;
        }
    }

    [ExcludeFromCodeCoverage]
    public static new Factory<VtCursorUnboundDeclare, Builder> Factory
    {
        get
        {
            // The null-coalescing assignment creates the NodeFactory only on the first call and
            // returns the cached one after that.
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Each keyword flag has three states: true puts the keyword in, false takes it out, and null
    /// keeps the current one. For example, Copy(declare: false) gives a node with no Declare
    /// keyword. Option? parameters use null to keep the current child, and an explicit empty Option
    /// removes it. CursorName and Type can only be replaced, never cleared.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public VtCursorUnboundDeclare Copy(bool? declare = null, SqlName cursorName = null, SqlDataType type = null, Option<SqlCursorProperties>? cursorProperties = null, bool? @for = null, Option<SqlCursorSetQueryOrName>? setQueryOrName = null, Option<SqlUpdatabilityClause>? updatabilityClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = VtEmit.Instance.CreateCursorUnboundDeclare(declare == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Declare : declare == false ? Option.Empty : this.Declare, cursorName ?? this.CursorName, type ?? this.Type, cursorProperties ?? this.CursorProperties, @for == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.For : @for == false ? Option.Empty : this.For, setQueryOrName ?? this.SetQueryOrName, updatabilityClause ?? this.UpdatabilityClause);
        // Links the new node to this one through the tracker token source, which BuildImpl
        // supplies as its CopyTrackerToken.
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Passes each child through the replacer context in slot order and rebuilds the node with
        // the results. Unlike Copy, this does not record a copy link.
        return VtEmit.Instance.CreateCursorUnboundDeclare(ctx.Apply<SqlKeyword>(this.Declare), ctx.Apply<SqlName>(this.CursorName), ctx.Apply<SqlDataType>(this.Type), ctx.Apply<SqlCursorProperties>(this.CursorProperties), ctx.Apply<SqlKeyword>(this.For), ctx.Apply<SqlCursorSetQueryOrName>(this.SetQueryOrName), ctx.Apply<SqlUpdatabilityClause>(this.UpdatabilityClause));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return VtLanguageServices.Instance;
        }
    }
    #endregion
    /// <summary>
    /// Gives the generic Factory the pieces specific to this node: two ways to build error nodes,
    /// and a builder seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtCursorUnboundDeclare, Builder>
    {

        protected override VtCursorUnboundDeclare CreateErrorNode(ref LocationInfo location)
        {
            return new VtCursorUnboundDeclare(ref location);
        }

        protected override VtCursorUnboundDeclare CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new VtCursorUnboundDeclare(text);
        }

        public override Builder CreateBuilder(VtCursorUnboundDeclare node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Runs once before the first instance or static member is used, so InitToken is set before any
    /// constructor reads it.
    /// </summary>
    static VtCursorUnboundDeclare()
    {
        InitToken = VtLanguageServices.InitToken;
    }

    /// <summary>
    /// The Export attribute lists this class under ISerializerDelegate for MEF composition, so it
    /// is found by discovery and not by direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtCursorUnboundDeclare>
    {

        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }

        /// <summary>
        /// The write order must match the argument order that CreateObject reads in. If two lines
        /// are swapped, the values are read back into the wrong children.
        /// </summary>
        protected override void WriteChildren(VtCursorUnboundDeclare node, SerializerContext ctx)
        {
            node.Declare.Serialize(ctx);

            ctx.Write(node.CursorName);
            ctx.Write(node.Type);

            node.CursorProperties.Serialize(ctx);
            node.For.Serialize(ctx);
            node.SetQueryOrName.Serialize(ctx);
            node.UpdatabilityClause.Serialize(ctx);
        }

        protected override VtCursorUnboundDeclare CreateObject(SerializerContext ctx)
        {
            // Reads the children in the same sequence they were written and uses the filler
            // constructor. The restored node therefore carries no location information.
            return new VtCursorUnboundDeclare(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), (SqlDataType)ctx.Read(), Option<SqlCursorProperties>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlCursorSetQueryOrName>.Read(ctx), Option<SqlUpdatabilityClause>.Read(ctx), 0);
        }
    }

    #region Builder
    /// <summary>
    /// A builder for <see cref="VtCursorUnboundDeclare"/>. If not given, default values will be used.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<VtCursorUnboundDeclare>
    {

        /// <summary>
        /// With no origin, every member starts unset. With an origin, its children are loaded so
        /// the builder can apply changes on top of them.
        /// </summary>
        public Builder(VtCursorUnboundDeclare origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // The flag is set to true only when the keyword exists. Otherwise it stays null,
                // which in Copy means "keep the origin's", and the origin has none.
                if (origin.Declare.HasValue )
                {
                    this.declare = origin.Declare.HasValue;
                }
                this.cursorName.Value = origin.CursorName;
                this.type.Value = origin.Type;
                if (origin.CursorProperties.HasValue )
                {
                    this.cursorProperties.Value = origin.CursorProperties.Value;
                }
                if (origin.For.HasValue )
                {
                    this.@for = origin.For.HasValue;
                }
                if (origin.SetQueryOrName.HasValue )
                {
                    this.setQueryOrName.Value = origin.SetQueryOrName.Value;
                }
                if (origin.UpdatabilityClause.HasValue )
                {
                    this.updatabilityClause.Value = origin.UpdatabilityClause.Value;
                }
            }
        }

        public override Int32 TypeId
        {
            get
            {
                return VtConstants.CursorUnboundDeclare;
            }
        }

        /// <summary>
        /// Null leaves the choice to the build step. With an origin, null keeps the origin's
        /// keyword. Without one, null goes to VtEmit unchanged.
        /// </summary>
        private bool? declare;
        public bool? Declare
        {
            get
            {
                return this.declare;
            }
            set
            {
                this.declare = value;
                // Plain bool fields skip the Member wrapper that reports changes, so the setter
                // has to mark the builder as modified itself.
                this.SetModified();
            }
        }

        private BaseBuilder.Member<SqlName> cursorName;
        /// <summary>
        /// Returns the current value for CursorName
        /// </summary>
        public SqlName CursorName
        {
            get
            {
                return this.cursorName.Value;
            }
            set
            {
                // Required child, so null is rejected as it is assigned instead of surfacing later
                // at build time.
                this.cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
            }
        }

        public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
        {
            // Returns a nested builder for this child. BuildImpl builds it, and the result takes
            // priority over the stored value.
            return this.GetBuilder(factory, ref this.cursorName);
        }

        public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            this.cursorName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetCursorNameSlot()
        {
            // The ref-returning lambda lets the proxy read and write the builder's field directly
            // instead of working on a copy.
            return CreateMemberProxy(this, (sender) => ref sender.cursorName);
        }

        private BaseBuilder.Member<SqlDataType> type;
        /// <summary>
        /// Returns the current value for Type
        /// </summary>
        public SqlDataType Type
        {
            get
            {
                return this.type.Value;
            }
            set
            {
                // Type is required just like CursorName. Setting null throws right away with a
                // message that names the member.
                this.type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
            }
        }

        public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlDataType
        {
            return this.GetBuilder(factory, ref this.type);
        }

        public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
        {
            this.type.SetBuilder(builder, this);
        }

        public MemberProxy<SqlDataType> GetTypeSlot()
        {
            return CreateMemberProxy(this, (sender) => ref sender.type);
        }

        private BaseBuilder.Member<SqlCursorProperties> cursorProperties;
        /// <summary>
        /// Returns the current value for CursorProperties
        /// </summary>
        public SqlCursorProperties CursorProperties
        {
            get
            {
                return this.cursorProperties.Value;
            }
            set
            {
                // Optional child, so null is accepted here and reads as no properties.
                this.cursorProperties.SetValue(value, this);
            }
        }

        public TBuilder GetCursorPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlCursorProperties
        {
            return this.GetBuilder(factory, ref this.cursorProperties);
        }
        public SqlCursorProperties.Builder GetCursorPropertiesBuilder()
        {
            return this.GetCursorPropertiesBuilder(SqlCursorProperties.Factory);
        }

        public void SetCursorPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorProperties
        {
            this.cursorProperties.SetBuilder(builder, this);
        }

        public MemberProxy<SqlCursorProperties> GetCursorPropertiesSlot()
        {
            return CreateMemberProxy(this, (sender) => ref sender.cursorProperties);
        }

        private bool? @for;
        public bool? For
        {
            get
            {
                return this.@for;
            }
            set
            {
                this.@for = value;
                // Same as Declare: For is a bare bool?, so the modified flag has to be raised
                // here.
                this.SetModified();
            }
        }

        private BaseBuilder.Member<SqlCursorSetQueryOrName> setQueryOrName;
        /// <summary>
        /// Returns the current value for SetQueryOrName
        /// </summary>
        public SqlCursorSetQueryOrName SetQueryOrName
        {
            get
            {
                return this.setQueryOrName.Value;
            }
            set
            {
                this.setQueryOrName.SetValue(value, this);
            }
        }

        public TBuilder GetSetQueryOrNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlCursorSetQueryOrName
        {
            return this.GetBuilder(factory, ref this.setQueryOrName);
        }
        /// <summary>
        /// Uses the default SqlCursorSetQueryOrName factory, so callers do not have to pass one.
        /// </summary>
        public SqlCursorSetQueryOrName.Builder GetSetQueryOrNameBuilder()
        {
            return this.GetSetQueryOrNameBuilder(SqlCursorSetQueryOrName.Factory);
        }

        public void SetSetQueryOrNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorSetQueryOrName
        {
            this.setQueryOrName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlCursorSetQueryOrName> GetSetQueryOrNameSlot()
        {
            return CreateMemberProxy(this, (sender) => ref sender.setQueryOrName);
        }

        private BaseBuilder.Member<SqlUpdatabilityClause> updatabilityClause;
        /// <summary>
        /// Returns the current value for UpdatabilityClause
        /// </summary>
        public SqlUpdatabilityClause UpdatabilityClause
        {
            get
            {
                return this.updatabilityClause.Value;
            }
            set
            {
                this.updatabilityClause.SetValue(value, this);
            }
        }

        public TBuilder GetUpdatabilityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlUpdatabilityClause
        {
            return this.GetBuilder(factory, ref this.updatabilityClause);
        }
        /// <summary>
        /// Uses the default SqlUpdatabilityClause factory.
        /// </summary>
        public SqlUpdatabilityClause.Builder GetUpdatabilityClauseBuilder()
        {
            return this.GetUpdatabilityClauseBuilder(SqlUpdatabilityClause.Factory);
        }

        public void SetUpdatabilityClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdatabilityClause
        {
            this.updatabilityClause.SetBuilder(builder, this);
        }

        public MemberProxy<SqlUpdatabilityClause> GetUpdatabilityClauseSlot()
        {
            return CreateMemberProxy(this, (sender) => ref sender.updatabilityClause);
        }

        /// <summary>
        /// For each child, a nested builder's result is used before the stored value, which is used
        /// before nothing.
        /// </summary>
        protected override VtCursorUnboundDeclare BuildImpl()
        {
            if (this.Origin != null)
            {
                // With an origin, the node is built through Copy, so members left unset keep the
                // origin's values and the copy is linked through CopyTrackerToken.
                return this.Origin.Copy(this.declare, this.cursorName.GetValue(), this.type.GetValue(), Option.New(cursorProperties.Builder?.Build() ?? cursorProperties.Value), this.@for, Option.New<SqlCursorSetQueryOrName>(setQueryOrName.Builder?.Build() ?? setQueryOrName.Value), Option.New(updatabilityClause.Builder?.Build() ?? updatabilityClause.Value), base.CopyTrackerToken);
            }
            try
            {
                // Without an origin, a new node is emitted, and the builder's Comments are
                // attached to it.
                return VtEmit.Instance.CursorUnboundDeclare(this.cursorName.GetValue(), this.type.GetValue(), this.declare, this.cursorProperties.Builder?.Build() ?? this.cursorProperties.Value, this.@for, this.setQueryOrName.Builder?.Build() ?? this.setQueryOrName.Value, this.updatabilityClause.Builder?.Build() ?? this.updatabilityClause.Value, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                // If a required member such as Type was never set, the ArgumentNullException is
                // rethrown as the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}
