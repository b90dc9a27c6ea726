/*
 * Defines two immutable Oracle SQL syntax tree nodes: a key/value entry written as an expression,
 * an optional colon and an optional value expression, and a JSON object asterisk expression
 * holding a single punctuator. Each node exposes its children through numbered slots, a lazily
 * created factory for error nodes and builders, a MEF-exported serializer, and a mutable Builder.
 * Builders edited from an existing node rebuild it through Copy, so untouched members keep their
 * original values. Nodes built from scratch go through OraEmit instead. Public construction paths
 * check that required members are non-null, while the serializer's read path skips that check.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

public class OraExprColonExprRegularEntry : OraCompound, IOraRegularEntry
{
    /// <summary>
    /// Required key expression; the public constructors reject null here through MemberValidation.
    /// </summary>
    public readonly SqlExpr KeyName;
    public readonly Option<SqlPunctuator> Colon;
    public readonly Option<SqlExpr> ValueExpr;

    public const string NodeName = "ExprColonExprRegularEntry";

    /// <summary>
    /// Returned as the serializer's Key, so each serializer can be told apart from the others.
    /// </summary>
    private const long uniqueKey = 639276723779736940L;

    public SqlExpr GetKey() => KeyName;

    /// <summary>
    /// Reads the option's Value directly without checking HasValue first.
    /// </summary>
    public SqlExpr GetValue() => ValueExpr.Value;

    #region Factory

    /// <summary>
    /// Created on first access to the Factory property and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraExprColonExprRegularEntry, Builder>
    {
        /// <summary>
        /// Error nodes carry only a location or raw text and leave every member field unset.
        /// </summary>
        protected override OraExprColonExprRegularEntry CreateErrorNode(ref LocationInfo location) => new(ref location);
        protected override OraExprColonExprRegularEntry CreateErrorNode(Sequence<PlainAtom> text) => new(text);
        public override Builder CreateBuilder(OraExprColonExprRegularEntry node) => new(node);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation runs while the chained constructor's arguments are evaluated, so a null key
    /// throws before the base constructor runs; the conditional never actually yields null, because
    /// the check either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraExprColonExprRegularEntry(SqlExpr keyName, Option<SqlPunctuator> colon, Option<SqlExpr> valueExpr) 
        : this(MemberValidation(keyName) ? keyName : null, colon, valueExpr, default(int)) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr keyName)
    {
        const string message = "OraExprColonExprRegularEntry must not contain null members.";
        ArgumentNullException exception;
        if (keyName == null) {exception = new ArgumentNullException("KeyName", message);}
        else 
        { 
            return true; 
        }

        throw exception;
    }

    [ExcludeFromCodeCoverage]
    protected OraExprColonExprRegularEntry(SqlExpr keyName, Option<SqlPunctuator> colon, Option<SqlExpr> valueExpr, int _)
        : base(0)
    {
        this.KeyName = keyName;
        this.Colon = colon;
        this.ValueExpr = valueExpr;
    }

    [ExcludeFromCodeCoverage]
    internal OraExprColonExprRegularEntry(SqlExpr keyName, Option<SqlPunctuator> colon, Option<SqlExpr> valueExpr, 
        ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(keyName) ? keyName : null, colon, valueExpr) { }

    [ExcludeFromCodeCoverage]
    protected OraExprColonExprRegularEntry(ref LocationInfo locationInfo, SqlExpr keyName, Option<SqlPunctuator> colon, Option<SqlExpr> valueExpr)
        :base(ref locationInfo, false)
    {
        this.KeyName = keyName;
        this.Colon = colon;
        this.ValueExpr = valueExpr;
    }

    [ExcludeFromCodeCoverage]
    protected OraExprColonExprRegularEntry(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal OraExprColonExprRegularEntry(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Builds an error node: the base receives isError true, unlike the member-carrying location
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraExprColonExprRegularEntry(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraExprColonExprRegularEntry(PlainAtom node) : base(node) { }

    #endregion

    #region Compound members

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.ExprColonExprRegularEntry;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order 0 key, 1 colon, 2 value must agree with SlotCount and with the serializer's
        // write and read order; any other index throws.
        switch (index)
        {
            case 0: return slot.Fill(KeyName);
            case 1: return Colon.Fill(ref slot);
            case 2: return ValueExpr.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<OraExprColonExprRegularEntry, Builder> Factory
        => factory ??= new ();

    [ExcludeFromCodeCoverage]
    public OraExprColonExprRegularEntry Copy(SqlExpr? keyName = null, bool? colon = null, Option<SqlExpr>? valueExpr = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        OraExprColonExprRegularEntry copyResult = OraEmit.Instance.CreateExprColonExprRegularEntry(
            keyName ?? this.KeyName,
            colon.HasValue ? colon.Value ? AnsiSql.AST.Punctuator.Colon : Option.Empty : this.Colon,
            valueExpr.HasValue ? valueExpr.Value : this.ValueExpr);
        // Hands the new node and the optional token source to TrackCopy before returning it.
        TrackCopy(copyResult, trackerTokenSource);
        return copyResult;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with ctx.Apply run over every child, including both optional ones, in
        // slot order.
        return OraEmit.Instance.CreateExprColonExprRegularEntry(
            ctx.Apply(this.KeyName),
            ctx.Apply(this.Colon),
            ctx.Apply(this.ValueExpr)
        );
    }
    #endregion

    #region Serializer

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraExprColonExprRegularEntry>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the key first, then the two options; CreateObject must read them back in exactly
        /// this order.
        /// </summary>
        protected override void WriteChildren(OraExprColonExprRegularEntry node, SerializerContext ctx)
        {
            ctx.Write(node.KeyName);
            node.Colon.Serialize(ctx);
            node.ValueExpr.Serialize(ctx);
        }

        protected override OraExprColonExprRegularEntry CreateObject(SerializerContext ctx)
        {
            // Uses the unchecked constructor, so a serialized stream is trusted to supply a key
            // without another null check.
            return new OraExprColonExprRegularEntry((SqlExpr)ctx.Read(),
                Option<SqlPunctuator>.Read(ctx),
                Option<SqlExpr>.Read(ctx), 0);
        }
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OraExprColonExprRegularEntry>
    {
        private BaseBuilder.Member<SqlExpr> keyName;
        /// <summary>
        /// Null means the colon was never set; when built from an origin, null makes Copy keep the
        /// origin's own Colon.
        /// </summary>
        private bool? colon;
        private BaseBuilder.Member<SqlExpr> valueExpr;

        public Builder(OraExprColonExprRegularEntry? origin = null) : base(origin)
        {
            if (origin != null)
            {
                keyName.Value = origin.KeyName;
                // Only marks the colon as true when the origin has one; an absent colon leaves the
                // field null rather than false.
                if (origin.Colon.HasValue)
                {
                    colon = origin.Colon.HasValue ? true : null;
                }

                if (origin.ValueExpr.HasValue)
                {
                    valueExpr.Value = origin.ValueExpr.Value;
                }
            }
        }

        public override int TypeId => OraConstants.ExprColonExprRegularEntry;

        public SqlExpr KeyName
        {
            get => keyName.Value;
            // Rejects null at once, so the key can only be cleared by never setting it.
            set => keyName.SetValue(value ?? throw new ArgumentNullException(nameof(value) ,"KeyName value can't be null."), this);
        }

        public TBuilder GetKeyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref keyName);

        public void SetKeyNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            => keyName.SetBuilder(builder, this);

        public MemberProxy<SqlExpr> GetKeyNameSlot()
            => CreateMemberProxy(this, static builder => ref builder.keyName);


        public bool? Colon
        {
            get => colon;
            // Any assignment marks the builder modified, even null, which then means keeping the
            // origin's colon.
            set
            {
                colon = value;
                SetModified();
            }
        }

        public SqlExpr? ValueExpr
        {
            get => valueExpr.Value;
            // Unlike KeyName, null is accepted here because the value is optional.
            set => valueExpr.SetValue(value, this);
        }

        public TBuilder? GetValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref valueExpr);

        public void SetValueExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            => valueExpr.SetBuilder(builder, this);

        public MemberProxy<SqlExpr> GetValueExprSlot()
            => CreateMemberProxy(this, static builder => ref builder.valueExpr);


        /// <summary>
        /// A value supplied through a nested builder takes precedence over a directly assigned
        /// value.
        /// </summary>
        protected override OraExprColonExprRegularEntry BuildImpl()
        {
            if (this.Origin != null)
            {
                // Starting from an origin, the result is built by Copy with the builder's key,
                // colon flag and wrapped value, plus the copy tracker token.
                return Origin.Copy(keyName.GetValue(), this.colon, Option.New(this.valueExpr.Builder?.Build() ?? this.valueExpr.Value), this.CopyTrackerToken);
            }
            try
            {
                return OraEmit.Instance.ExprColonExprRegularEntry(
                    keyName.GetValue(), this.colon, this.valueExpr.Builder?.Build() ?? this.valueExpr.Value, this.Comments
                );
            }
            catch (ArgumentNullException argEx)
            {
                // An ArgumentNullException from OraEmit is turned into the base builder's
                // missing-member exception, for example when the key was never set.
                throw base.GetMissingMemberException(argEx);
            }
        }
    }
    #endregion
}

/// <summary>
/// JSON object asterisk expression whose only child is a punctuator; its builder exposes no
/// members, so every rebuild produces a node from the origin's punctuator or from OraEmit's own
/// default.
/// </summary>
public class OraJsonObjectAsteriskExpr : OraCompound, IOraJsonObjectExpr
{
    public readonly SqlPunctuator Pointer;

    public const string NodeName = "JsonObjectAsteriskExpr";

    private const long uniqueKey = 639276723779738249L;

    #region Factory

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraJsonObjectAsteriskExpr, Builder>
    {
        protected override OraJsonObjectAsteriskExpr CreateErrorNode(ref LocationInfo location) => new(ref location);
        protected override OraJsonObjectAsteriskExpr CreateErrorNode(Sequence<PlainAtom> text) => new(text);
        public override Builder CreateBuilder(OraJsonObjectAsteriskExpr node) => new(node);
    }

    #endregion

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal OraJsonObjectAsteriskExpr(SqlPunctuator pointer) 
        : this(MemberValidation(pointer) ? pointer : null, default(int)) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator pointer)
    {
        const string message = "OraJsonObjectAsteriskExpr must not contain null members.";
        ArgumentNullException exception;
        if (pointer == null) {exception = new ArgumentNullException("Pointer", message);}
        else 
        { 
            return true; 
        }

        throw exception;
    }

    [ExcludeFromCodeCoverage]
    protected OraJsonObjectAsteriskExpr(SqlPunctuator pointer, int _)
        : base(0)
    {
        this.Pointer = pointer;
    }

    [ExcludeFromCodeCoverage]
    internal OraJsonObjectAsteriskExpr(SqlPunctuator pointer, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(pointer) ? pointer : null) { }

    [ExcludeFromCodeCoverage]
    protected OraJsonObjectAsteriskExpr(ref LocationInfo locationInfo, SqlPunctuator pointer)
        :base(ref locationInfo, false)
    {
        this.Pointer = pointer;
    }

    [ExcludeFromCodeCoverage]
    protected OraJsonObjectAsteriskExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal OraJsonObjectAsteriskExpr(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal OraJsonObjectAsteriskExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraJsonObjectAsteriskExpr(PlainAtom node) : base(node) { }

    #endregion

    #region Compound members

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.JsonObjectAsteriskExpr;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            // Only slot 0 exists, matching SlotCount 1 and the serializer's single write.
            case 0: return slot.Fill(Pointer);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<OraJsonObjectAsteriskExpr, Builder> Factory
        => factory ??= new ();

    [ExcludeFromCodeCoverage]
    public OraJsonObjectAsteriskExpr Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        OraJsonObjectAsteriskExpr copyResult = OraEmit.Instance.CreateJsonObjectAsteriskExpr(this.Pointer);
        TrackCopy(copyResult, trackerTokenSource);
        return copyResult;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateJsonObjectAsteriskExpr(
            ctx.Apply(this.Pointer)
        );
    }
    #endregion

    #region Serializer

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraJsonObjectAsteriskExpr>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraJsonObjectAsteriskExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Pointer);
        }

        protected override OraJsonObjectAsteriskExpr CreateObject(SerializerContext ctx)
        {
            // Reads back the single punctuator written by WriteChildren and skips null validation.
            return new OraJsonObjectAsteriskExpr((SqlPunctuator)ctx.Read(), 0);
        }
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OraJsonObjectAsteriskExpr>
    {

        /// <summary>
        /// Nothing is copied from the origin because the builder has no editable members.
        /// </summary>
        public Builder(OraJsonObjectAsteriskExpr? origin = null) : base(origin)
        {
        }

        public override int TypeId => OraConstants.JsonObjectAsteriskExpr;

        /// <summary>
        /// With an origin the node is copied as is, since nothing in the builder can change it.
        /// </summary>
        protected override OraJsonObjectAsteriskExpr BuildImpl()
        {
            if (this.Origin != null)
            {
                return Origin.Copy(this.CopyTrackerToken);
            }
            try
            {
                // Without an origin only the collected comments are passed, so OraEmit supplies
                // the pointer.
                return OraEmit.Instance.JsonObjectAsteriskExpr(
                    this.Comments
                );
            }
            catch (ArgumentNullException argEx)
            {
                throw base.GetMissingMemberException(argEx);
            }
        }
    }
    #endregion
}
