/*
 * Defines the T-SQL syntax-tree node for a DELETE whose target is a table-valued function call,
 * with an optional TOP clause, an optional FROM keyword, and the WHERE and USING parts inherited
 * from SqlDelete. Nodes are immutable, and every constructor ends by setting the readonly members.
 * Changes are made with Copy, Replace or the nested Builder, and each returns a new node through
 * TSqlEmit. GetSlot, the Serializer and Replace all visit the six members in one fixed order:
 * Delete, TopClause, From, TableValued, Where, Using. Error nodes come from the Factory and leave
 * those members unset.
 */
using System;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast {
public class TSqlDeleteTableValuedFunctionCall : global::Miberia.AnsiSql.AST.SqlDelete {
    /// <summary>
    /// The After attributes chain each member to the one before it, giving the same order that
    /// GetSlot and the Serializer use.
    /// </summary>
    [global::Zenletia.Common.AST.Compound.After("Delete")]
    public readonly global::Zenletia.Common.AST.Option<TSqlTopClause> TopClause;
    [global::Zenletia.Common.AST.Compound.After("TopClause")]
    public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> From;
    [global::Zenletia.Common.AST.Compound.After("From")]
    public readonly global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall TableValued;
    public const string NodeName = "DeleteTableValuedFunctionCall";
    /// <summary>
    /// Copied from TSqlLanguageServices.InitToken in the static constructor, so reading it makes
    /// TSqlLanguageServices initialize before this type's first node is built. Each instance
    /// constructor reads it again with a discard.
    /// </summary>
    private static readonly Nil InitToken;
    static TSqlDeleteTableValuedFunctionCall() { InitToken = TSqlLanguageServices.InitToken; }
    /// <summary>
    /// Uses a null-conditional call, so error nodes, whose TableValued stays null, return null here
    /// instead of throwing.
    /// </summary>
    public override global::Miberia.AnsiSql.AST.ISqlName GetTableName()
    {
        return TableValued?.GetName();
    }
    /// <summary>
    /// This form holds no SqlFromClause node, because the optional From member is only the keyword.
    /// Callers of the base API therefore always get null.
    /// </summary>
    public override global::Miberia.AnsiSql.AST.SqlFromClause GetFromClause()
    {
        return null;
    }
    /// <summary>
    /// Validation runs inside the this(...) argument list, because no statement can run before
    /// constructor chaining. MemberValidation either throws or returns true, so the ternary always
    /// passes delete through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlDeleteTableValuedFunctionCall(
            global::Miberia.AnsiSql.AST.SqlKeyword delete,
            global::Zenletia.Common.AST.Option<TSqlTopClause> topClause,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> from,
            global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWhereClause> where,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlUsing> @using)
            : this(MemberValidation(delete, tableValued) ? delete : null, topClause, from, tableValued, where, @using, 0)
    {}
    /// <summary>
    /// Returns true or throws, and only Delete and TableValued are required. Delete is checked
    /// first, so if both are null the exception names Delete.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
            global::Miberia.AnsiSql.AST.SqlKeyword delete,
            global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued)
    {
        var undefinedMemberName =
            (delete == null) ? nameof(Delete) :
            (tableValued == null) ? nameof(TableValued) :
            null;
        if (undefinedMemberName != null)
            throw new ArgumentNullException(undefinedMemberName, $"{nameof(TSqlDeleteTableValuedFunctionCall)} must not contain null members.");
        return true;
    }
    /// <summary>
    /// The extra int parameter only tells this overload apart from the internal one with the same
    /// other parameters. It skips MemberValidation, which lets the Serializer rebuild nodes without
    /// the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlDeleteTableValuedFunctionCall(
            global::Miberia.AnsiSql.AST.SqlKeyword delete,
            global::Zenletia.Common.AST.Option<TSqlTopClause> topClause,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> from,
            global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWhereClause> where,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlUsing> @using,
            int __filler)
                : base(delete, where, @using, 0)
    {
        _ = InitToken;
        TopClause = topClause;
        From = from;
        TableValued = tableValued;
    }
    /// <summary>
    /// Same as the validating overload above, but it forwards a source location by reference to the
    /// location-aware base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlDeleteTableValuedFunctionCall(
            global::Miberia.AnsiSql.AST.SqlKeyword delete,
            global::Zenletia.Common.AST.Option<TSqlTopClause> topClause,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> from,
            global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWhereClause> where,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlUsing> @using,
            ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(delete, tableValued) ? delete : null, topClause, from, tableValued, where, @using)
    {}
    [ExcludeFromCodeCoverage]
    protected TSqlDeleteTableValuedFunctionCall(
            ref LocationInfo locationInfo,
            global::Miberia.AnsiSql.AST.SqlKeyword delete,
            global::Zenletia.Common.AST.Option<TSqlTopClause> topClause,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> from,
            global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWhereClause> where,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlUsing> @using)
                : base(ref locationInfo, delete, where, @using)
    {
        _ = InitToken;
        TopClause = topClause;
        From = from;
        TableValued = tableValued;
    }
    /// <summary>
    /// Error-node constructors: these leave TopClause, From and TableValued at their defaults, so
    /// TableValued is null and GetTableName returns null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlDeleteTableValuedFunctionCall(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal TSqlDeleteTableValuedFunctionCall(Sequence<PlainAtom> text)
            : base(text)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Location-only error node; it passes isError as true to the base constructor and is used by
    /// NodeFactory.CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlDeleteTableValuedFunctionCall(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlDeleteTableValuedFunctionCall(PlainAtom node)
            : base(node)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.DeleteTableValuedFunctionCall;
    /// <summary>
    /// Maps index 0 to 5 onto the members in declaration order, so the indexes must agree with
    /// SlotCount and with the Serializer's write order. Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            // Delete is cast to Atom so that the plain, non-optional Fill overload is chosen.
            case 0: return slot.Fill((Atom)this.Delete);
            case 1: return this.TopClause.Fill(ref slot);
            case 2: return this.From.Fill(ref slot);
            case 3: return slot.Fill(this.TableValued);
            // Where and Using come from the SqlDelete base, so they are copied into a local before
            // Fill is called on it.
            case 4: { var __t = this.Where; return __t.Fill(ref slot); }
            case 5: { var __t = this.Using; return __t.Fill(ref slot); }
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;
    /// <summary>
    /// Gives the generic factory machinery its two error-node shapes, from a location or from raw
    /// text, and a Builder seeded with an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlDeleteTableValuedFunctionCall, Builder>
    {
        protected override TSqlDeleteTableValuedFunctionCall CreateErrorNode(ref LocationInfo location) => new TSqlDeleteTableValuedFunctionCall(ref location);
        protected override TSqlDeleteTableValuedFunctionCall CreateErrorNode(Sequence<PlainAtom> text) => new TSqlDeleteTableValuedFunctionCall(text);
        public override TSqlDeleteTableValuedFunctionCall.Builder CreateBuilder(
                TSqlDeleteTableValuedFunctionCall node)
                    => new TSqlDeleteTableValuedFunctionCall.Builder(node);
    }
    /// <summary>
    /// Created on first access and cached in the static factory field, which later calls reuse.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlDeleteTableValuedFunctionCall, Builder> Factory
        => factory ?? (factory = new NodeFactory());
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key, so every serializer instance for this node reports the
    /// same value.
    /// </summary>
    private const long uniqueKey = 639276723842482511L;
    /// <summary>
    /// Exported as ISerializerDelegate through System.ComponentModel.Composition, so a composition
    /// container can discover it without a direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlDeleteTableValuedFunctionCall>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// Writes the six members in slot order. CreateObject reads them back in exactly this
        /// order, so a change to one must be mirrored in the other.
        /// </summary>
        protected override void WriteChildren(TSqlDeleteTableValuedFunctionCall node, SerializerContext ctx)
        {
            ctx.Write<global::Miberia.AnsiSql.AST.SqlKeyword>(node.Delete);
            node.TopClause.Serialize(ctx);
            node.From.Serialize(ctx);
            ctx.Write<global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall>(node.TableValued);
            { var val = node.Where; val.Serialize(ctx); }
            { var val = node.Using; val.Serialize(ctx); }
        }
        /// <summary>
        /// Calls the filler-argument constructor, so a deserialized node is not put through
        /// MemberValidation.
        /// </summary>
        protected override TSqlDeleteTableValuedFunctionCall CreateObject(SerializerContext ctx)
            => new TSqlDeleteTableValuedFunctionCall((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<TSqlTopClause>.Read(ctx), Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall)ctx.Read(), Option<global::Miberia.AnsiSql.AST.SqlWhereClause>.Read(ctx), Option<global::Miberia.AnsiSql.AST.SqlUsing>.Read(ctx), 0);
    }
    /// <summary>
    /// Base-class copy hook: it passes null for TopClause, From and TableValued so they keep their
    /// current values, and only Where and Using can change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override global::Miberia.AnsiSql.AST.SqlDelete CopyDelete(
        global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWhereClause>? where,
        global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlUsing>? @using,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        var where_ = where;
        var using_ = @using;
        var trackerTokenSource_ = trackerTokenSource;
        return Copy(null, null, null, where_, using_, trackerTokenSource_);
    }
    /// <summary>
    /// Each null argument keeps the current member, and Delete is always kept. For from, true sets
    /// the FROM keyword and false removes it. For example, Copy(from: false) returns a node that
    /// matches this one except that it has no FROM.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlDeleteTableValuedFunctionCall Copy(
        global::Zenletia.Common.AST.Option<TSqlTopClause>? topClause = null,
        bool? from = null,
        global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued = null,
        global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlWhereClause>? where = null,
        global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlUsing>? @using = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The nullable Option arguments separate "not given" (null) from "given as empty", so
        // passing an empty Option clears TopClause, Where or Using.
        var xresult = TSqlEmit.Instance.CreateDeleteTableValuedFunctionCall(
            Delete,
            ((topClause == null) ? TopClause : (Option<TSqlTopClause>)topClause),
            ((from == null) ? From : ((bool)from ? (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.From : (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)global::Zenletia.Common.AST.Option.Empty)),
            (tableValued ?? TableValued),
            ((where == null) ? Where : (Option<global::Miberia.AnsiSql.AST.SqlWhereClause>)where),
            ((@using == null) ? Using : (Option<global::Miberia.AnsiSql.AST.SqlUsing>)@using));
        // Records the link from this node to its copy through the optional token source before
        // returning.
        this.TrackCopy(xresult, trackerTokenSource);
        return xresult;
    }
    /// <summary>
    /// Applies the replacer context to every member in slot order and builds a new node from the
    /// results through TSqlEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => TSqlEmit.Instance.CreateDeleteTableValuedFunctionCall(
            ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.Delete),
            ctx.Apply<TSqlTopClause>(this.TopClause),
            ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.From),
            ctx.Apply<global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall>(this.TableValued),
            ctx.Apply<global::Miberia.AnsiSql.AST.SqlWhereClause>(this.Where),
            ctx.Apply<global::Miberia.AnsiSql.AST.SqlUsing>(this.Using));
    [ExcludeFromCodeCoverage]
    public override global::Zenletia.Common.AST.LanguageServices Services => TSqlLanguageServices.Instance;
    /// <summary>
    /// Mutable counterpart of the node. Each member slot holds either a value or a nested builder,
    /// and Build turns them back into an immutable node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlDeleteTableValuedFunctionCall>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Transact.Sql.Ast.TSqlTopClause> topClause;
        /// <summary>
        /// Nullable so it can mean "leave unchanged" (null), "add FROM" (true) or "remove FROM"
        /// (false) when Build goes through Copy.
        /// </summary>
        private bool? from;
        private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall> tableValued;
        private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlWhereClause> where;
        private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlUsing> @using;
    
        /// <summary>
        /// Seeds the slots from origin, copying only optional members that are present. from
        /// becomes true only when origin has the FROM keyword and stays null otherwise.
        /// </summary>
        public Builder(TSqlDeleteTableValuedFunctionCall origin = null) : base(origin)
        {
            if (origin is not null)
            {
                if (origin.TopClause.HasValue) { this.topClause.Value = origin.TopClause.Value; }
                if (origin.From.HasValue) { this.from = origin.From.HasValue; }
                this.tableValued.Value = origin.TableValued;
                { var val = origin.Where; if (val.HasValue) { this.where.Value = origin.Where.Value; } }
                { var val = origin.Using; if (val.HasValue) { this.@using.Value = origin.Using.Value; } }
            }
        }
    
        public override int TypeId => TSqlConstants.DeleteTableValuedFunctionCall;
    
        /// <summary>
        /// SetValue receives the builder itself, so the member slot can mark this builder as
        /// modified.
        /// </summary>
        public TSqlTopClause TopClause { get => this.topClause.Value; set => this.topClause.SetValue(value, this); }
        public TBuilder GetTopClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlTopClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.topClause);
        public void SetTopClauseBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : TSqlTopClause
            => this.topClause.SetBuilder(builder, this);
        public Zenletia.Common.AST.MemberProxy<TSqlTopClause> GetTopClauseSlot()
            => CreateMemberProxy<Builder, TSqlTopClause>(this, member => ref member.topClause);
    
        /// <summary>
        /// The setter calls SetModified explicitly, because from is a plain field rather than a
        /// Member slot.
        /// </summary>
        public bool? From { get => this.from; set { this.from = value; base.SetModified(); } }
    
        /// <summary>
        /// Null is rejected at once, because TableValued is a required member of the node.
        /// </summary>
        public global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall TableValued { get => this.tableValued.Value; set => this.tableValued.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TableValued)} value can't be null."), this); }
        public TBuilder GetTableValuedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.tableValued);
        public global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall.Builder GetTableValuedBuilder() => GetTableValuedBuilder<global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall, global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall.Builder>(global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall.Factory);
        public void SetTableValuedBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall
            => this.tableValued.SetBuilder(builder, this);
        public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall> GetTableValuedSlot()
            => CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall>(this, member => ref member.tableValued);
    
        public global::Miberia.AnsiSql.AST.SqlWhereClause Where { get => this.where.Value; set => this.where.SetValue(value, this); }
        public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : global::Miberia.AnsiSql.AST.SqlWhereClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.where);
        public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : global::Miberia.AnsiSql.AST.SqlWhereClause
            => this.where.SetBuilder(builder, this);
        public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlWhereClause> GetWhereSlot()
            => CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlWhereClause>(this, member => ref member.where);
    
        public global::Miberia.AnsiSql.AST.SqlUsing Using { get => this.@using.Value; set => this.@using.SetValue(value, this); }
        public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : global::Miberia.AnsiSql.AST.SqlUsing
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.@using);
        public global::Miberia.AnsiSql.AST.SqlUsing.Builder GetUsingBuilder() => GetUsingBuilder<global::Miberia.AnsiSql.AST.SqlUsing, global::Miberia.AnsiSql.AST.SqlUsing.Builder>(global::Miberia.AnsiSql.AST.SqlUsing.Factory);
        public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : global::Miberia.AnsiSql.AST.SqlUsing
            => this.@using.SetBuilder(builder, this);
        public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlUsing> GetUsingSlot()
            => CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlUsing>(this, member => ref member.@using);
    
        /// <summary>
        /// For each member, a nested builder, if one is set, wins over the stored value and is
        /// built first.
        /// </summary>
        protected override TSqlDeleteTableValuedFunctionCall BuildImpl()
        {
            // With an origin, Build goes through Copy, so members left null in the builder keep
            // the origin's values and the copy is tracked with CopyTrackerToken.
            if (base.Origin is not null) {
                Option<TSqlTopClause> arg_topClause = (this.topClause.Builder is IBuilder<TSqlTopClause> arg_topClause_builder) ? arg_topClause_builder.Build() : this.topClause.Value;
                var arg_from = this.from;
                global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall arg_tableValued = this.tableValued.GetValue();
                Option<global::Miberia.AnsiSql.AST.SqlWhereClause> arg_where = (this.where.Builder is IBuilder<global::Miberia.AnsiSql.AST.SqlWhereClause> arg_where_builder) ? arg_where_builder.Build() : this.where.Value;
                Option<global::Miberia.AnsiSql.AST.SqlUsing> arg_using = (this.@using.Builder is IBuilder<global::Miberia.AnsiSql.AST.SqlUsing> arg_using_builder) ? arg_using_builder.Build() : this.@using.Value;
                return base.Origin.Copy(arg_topClause, arg_from, arg_tableValued, arg_where, arg_using, this.CopyTrackerToken);
            } else {
                // Without an origin, a new node is created from the slots and base.Comments.
                try {
                    Option<TSqlTopClause> arg_topClause = (this.topClause.Builder is IBuilder<TSqlTopClause> arg_topClause_builder) ? arg_topClause_builder.Build() : this.topClause.Value;
                    var arg_from = this.from;
                    global::Miberia.AnsiSql.AST.SqlTableValuedFunctionCall arg_tableValued = this.tableValued.GetValue();
                    Option<global::Miberia.AnsiSql.AST.SqlWhereClause> arg_where = (this.where.Builder is IBuilder<global::Miberia.AnsiSql.AST.SqlWhereClause> arg_where_builder) ? arg_where_builder.Build() : this.where.Value;
                    Option<global::Miberia.AnsiSql.AST.SqlUsing> arg_using = (this.@using.Builder is IBuilder<global::Miberia.AnsiSql.AST.SqlUsing> arg_using_builder) ? arg_using_builder.Build() : this.@using.Value;
                    return TSqlEmit.Instance.DeleteTableValuedFunctionCall(arg_tableValued, arg_topClause.GetValueOrDefault(), arg_from, arg_where.GetValueOrDefault(), arg_using.GetValueOrDefault(), base.Comments);
                } catch (ArgumentNullException ex) {
                    // An ArgumentNullException raised while creating the node, for example when
                    // TableValued was never set, is rethrown through GetMissingMemberException.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}

}
