/*
 * Routes visitor callbacks for a set of Td AST node kinds to the shared handlers for a broader
 * node category. A subclass gets the category behaviour by default and can override one node kind
 * on its own. Each protected virtual hook has a DelegateRequest attribute. The number in that
 * attribute is the same for every hook in a region, and its VisitorRequest value names the
 * traversal phase. Lists and HashBy go to the Compound handlers, aliases to the Keyword handlers,
 * the two hash functions to BaseHashFunction, the other functions to the base Expr handlers, and
 * column name/data type nodes to the SqlColumnNameDataType overloads.
 */
namespace Miberia.T12Data.Sql.Ast;

#pragma warning disable CS0105
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

#nullable enable

#pragma warning restore CS0105

public abstract partial class TdDelegateProvider<TContext>
    :
    SqlDelegateProvider<TContext>
{
    #region TdColumnNameDataType

    /// <inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenColumnNameDataType(SqlColumnNameDataType,TContext)"/>
    [DelegateRequest(155, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnNameDataType(TdColumnNameDataType node, TContext ctx)
    {
        // The cast stops this method from calling itself. With a TdColumnNameDataType argument,
        // overload resolution would pick this more specific method again and recurse until the
        // stack overflows. With the cast, the call reaches the SqlColumnNameDataType overload
        // instead.
        AfterChildrenColumnNameDataType((SqlColumnNameDataType)node, ctx);
    }
    /// <inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeColumnNameDataType(SqlColumnNameDataType,TContext)"/>
    [DelegateRequest(155, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnNameDataType(TdColumnNameDataType node, TContext ctx)
    {
        // The cast works as it does in the AfterChildren hook. The call is not qualified with
        // base, so if a derived provider overrides the SqlColumnNameDataType overload, that
        // override runs for Td nodes as well.
        EnterNodeColumnNameDataType((SqlColumnNameDataType)node, ctx);
    }
    /// <inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeColumnNameDataType(SqlColumnNameDataType,TContext)"/>
    [DelegateRequest(155, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnNameDataType(TdColumnNameDataType node, TContext ctx)
    {
        // This region declares AfterChildren, EnterNode and ExitNode hooks, all tagged 155. Each
        // one upcasts the node and passes it, with the same ctx, to the general column name/data
        // type handler.
        ExitNodeColumnNameDataType((SqlColumnNameDataType)node, ctx);
    }
    #endregion

    #region TdColumnNameDataTypeList

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitColumnNameDataTypeList(TdColumnNameDataTypeList)"/>
    [DelegateRequest(156, VisitorRequest.Visit)]
    protected virtual void VisitColumnNameDataTypeList(TdColumnNameDataTypeList node, TContext ctx)
    {
        // All five hooks in this region share the number 156. The list is handled as a generic
        // compound node, so whatever VisitCompound does for any compound applies unchanged here.
        VisitCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenColumnNameDataTypeList(TdColumnNameDataTypeList)"/>
    [DelegateRequest(156, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnNameDataTypeList(TdColumnNameDataTypeList node, TContext ctx)
    {
        // To change how this list is handled without affecting every other compound node, override
        // this method rather than BeforeChildrenCompound.
        BeforeChildrenCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenColumnNameDataTypeList(TdColumnNameDataTypeList)"/>
    [DelegateRequest(156, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnNameDataTypeList(TdColumnNameDataTypeList node, TContext ctx)
    {
        // The hooks return void, so any effect of this call comes from what AfterChildrenCompound
        // does, for example to ctx.
        AfterChildrenCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeColumnNameDataTypeList(TdColumnNameDataTypeList)"/>
    [DelegateRequest(156, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnNameDataTypeList(TdColumnNameDataTypeList node, TContext ctx)
    {
        // The VisitorRequest.EnterNode value on the attribute is the only thing that separates
        // this method's registration from the other 156 hooks.
        EnterNodeCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeColumnNameDataTypeList(TdColumnNameDataTypeList)"/>
    [DelegateRequest(156, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnNameDataTypeList(TdColumnNameDataTypeList node, TContext ctx)
    {
        // When changing the list's handling, override EnterNode and ExitNode together so that
        // entry and exit are treated by matching code.
        ExitNodeCompound(node, ctx);
    }
    #endregion

    #region TdComputationalOperationAlias

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitComputationalOperationAlias(TdComputationalOperationAlias)"/>
    [DelegateRequest(862, VisitorRequest.Visit)]
    protected virtual void VisitComputationalOperationAlias(TdComputationalOperationAlias node, TContext ctx)
    {
        // The alias hooks use the numbers 862, 863 and 864, and every one of them goes to a
        // Keyword handler, so aliases are handled by the same code as keywords rather than
        // expressions.
        VisitKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenComputationalOperationAlias(TdComputationalOperationAlias)"/>
    [DelegateRequest(862, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComputationalOperationAlias(TdComputationalOperationAlias node, TContext ctx)
    {
        // No cast is needed here, because the alias converts implicitly to the keyword handler's
        // parameter type and there is no same-named overload that could recurse.
        BeforeChildrenKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenComputationalOperationAlias(TdComputationalOperationAlias)"/>
    [DelegateRequest(862, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComputationalOperationAlias(TdComputationalOperationAlias node, TContext ctx)
    {
        // A derived provider that needs alias-specific after-children behaviour can override this
        // method and still call base to keep the keyword handling.
        AfterChildrenKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeComputationalOperationAlias(TdComputationalOperationAlias)"/>
    [DelegateRequest(862, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComputationalOperationAlias(TdComputationalOperationAlias node, TContext ctx)
    {
        // The enter phase of alias 862 forwards the node to EnterNodeKeyword with ctx unchanged.
        EnterNodeKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeComputationalOperationAlias(TdComputationalOperationAlias)"/>
    [DelegateRequest(862, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComputationalOperationAlias(TdComputationalOperationAlias node, TContext ctx)
    {
        // Like the other alias hooks, this call is unqualified, so an override of ExitNodeKeyword
        // in a derived provider applies here.
        ExitNodeKeyword(node, ctx);
    }
    #endregion

    #region TdCSumFunction

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitCSumFunction(TdCSumFunction)"/>
    [DelegateRequest(157, VisitorRequest.Visit)]
    protected virtual void VisitCSumFunction(TdCSumFunction node, TContext ctx)
    {
        // Qualifying the call with base binds it to the inherited VisitExpr without virtual
        // dispatch. An override of VisitExpr in this class or a subclass is skipped for this node,
        // so node-specific changes must go in this method.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenCSumFunction(TdCSumFunction)"/>
    [DelegateRequest(157, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCSumFunction(TdCSumFunction node, TContext ctx)
    {
        // Tagged 157: CSum's before-children phase keeps the inherited expression behaviour,
        // whatever a derived provider does to BeforeChildrenExpr.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenCSumFunction(TdCSumFunction)"/>
    [DelegateRequest(157, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCSumFunction(TdCSumFunction node, TContext ctx)
    {
        // Handled as a plain expression in the after-children phase, with nothing specific to CSum
        // added.
        base.AfterChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeCSumFunction(TdCSumFunction)"/>
    [DelegateRequest(157, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCSumFunction(TdCSumFunction node, TContext ctx)
    {
        // The enter phase uses the same base-bound Expr routing as the other 157 hooks.
        base.EnterNodeExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeCSumFunction(TdCSumFunction)"/>
    [DelegateRequest(157, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCSumFunction(TdCSumFunction node, TContext ctx)
    {
        // The exit phase closes CSum handling through the inherited ExitNodeExpr.
        base.ExitNodeExpr(node, ctx);
    }
    #endregion

    #region TdFirstLastValueFunction

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitFirstLastValueFunction(TdFirstLastValueFunction)"/>
    [DelegateRequest(158, VisitorRequest.Visit)]
    protected virtual void VisitFirstLastValueFunction(TdFirstLastValueFunction node, TContext ctx)
    {
        // The first/last value function, number 158, is visited as an ordinary expression. The
        // base qualifier again bypasses any VisitExpr override.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenFirstLastValueFunction(TdFirstLastValueFunction)"/>
    [DelegateRequest(158, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFirstLastValueFunction(TdFirstLastValueFunction node, TContext ctx)
    {
        // The before-children phase for 158 forwards the node and ctx unchanged to the base
        // expression handler.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenFirstLastValueFunction(TdFirstLastValueFunction)"/>
    [DelegateRequest(158, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFirstLastValueFunction(TdFirstLastValueFunction node, TContext ctx)
    {
        // Overriding this hook is the only way to give this function its own after-children
        // handling, because overriding AfterChildrenExpr does not reach it.
        base.AfterChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeFirstLastValueFunction(TdFirstLastValueFunction)"/>
    [DelegateRequest(158, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFirstLastValueFunction(TdFirstLastValueFunction node, TContext ctx)
    {
        // The enter phase for 158 uses the inherited expression handler.
        base.EnterNodeExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeFirstLastValueFunction(TdFirstLastValueFunction)"/>
    [DelegateRequest(158, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFirstLastValueFunction(TdFirstLastValueFunction node, TContext ctx)
    {
        // The exit phase for 158 uses the inherited expression handler.
        base.ExitNodeExpr(node, ctx);
    }
    #endregion

    #region TdGeneralSetFunction

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitGeneralSetFunction(TdGeneralSetFunction)"/>
    [DelegateRequest(159, VisitorRequest.Visit)]
    protected virtual void VisitGeneralSetFunction(TdGeneralSetFunction node, TContext ctx)
    {
        // The general set function, number 159, is routed to the base Expr visit, the same as the
        // other function nodes in this file.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenGeneralSetFunction(TdGeneralSetFunction)"/>
    [DelegateRequest(159, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeneralSetFunction(TdGeneralSetFunction node, TContext ctx)
    {
        // Before-children for 159 does no extra work beyond what the base expression handler does.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenGeneralSetFunction(TdGeneralSetFunction)"/>
    [DelegateRequest(159, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeneralSetFunction(TdGeneralSetFunction node, TContext ctx)
    {
        // After-children for 159 calls the base expression handler directly.
        base.AfterChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeGeneralSetFunction(TdGeneralSetFunction)"/>
    [DelegateRequest(159, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGeneralSetFunction(TdGeneralSetFunction node, TContext ctx)
    {
        // The enter phase for 159 calls the base expression handler.
        base.EnterNodeExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeGeneralSetFunction(TdGeneralSetFunction)"/>
    [DelegateRequest(159, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGeneralSetFunction(TdGeneralSetFunction node, TContext ctx)
    {
        // The exit phase for 159 ends the set function's handling through base.ExitNodeExpr.
        base.ExitNodeExpr(node, ctx);
    }
    #endregion

    #region TdGeometryToRows

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitGeometryToRows(TdGeometryToRows)"/>
    [DelegateRequest(160, VisitorRequest.Visit)]
    protected virtual void VisitGeometryToRows(TdGeometryToRows node, TContext ctx)
    {
        // GeometryToRows, number 160, is treated as an expression node even though it is not named
        // as a function.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenGeometryToRows(TdGeometryToRows)"/>
    [DelegateRequest(160, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeometryToRows(TdGeometryToRows node, TContext ctx)
    {
        // Before-children for 160 calls the base expression handler with ctx as received.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenGeometryToRows(TdGeometryToRows)"/>
    [DelegateRequest(160, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeometryToRows(TdGeometryToRows node, TContext ctx)
    {
        // After-children for 160 calls the base expression handler.
        base.AfterChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeGeometryToRows(TdGeometryToRows)"/>
    [DelegateRequest(160, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGeometryToRows(TdGeometryToRows node, TContext ctx)
    {
        // The enter phase for 160 calls the base expression handler.
        base.EnterNodeExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeGeometryToRows(TdGeometryToRows)"/>
    [DelegateRequest(160, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGeometryToRows(TdGeometryToRows node, TContext ctx)
    {
        // The exit phase for 160 calls the base expression handler.
        base.ExitNodeExpr(node, ctx);
    }
    #endregion

    #region TdHashampFunction

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitHashampFunction(TdHashampFunction)"/>
    [DelegateRequest(161, VisitorRequest.Visit)]
    protected virtual void VisitHashampFunction(TdHashampFunction node, TContext ctx)
    {
        // Both hash functions, numbered 161 and 162, share the BaseHashFunction handlers, so a
        // change there affects both. Override these per-node hooks to tell them apart.
        VisitBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenHashampFunction(TdHashampFunction)"/>
    [DelegateRequest(161, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHashampFunction(TdHashampFunction node, TContext ctx)
    {
        // This call is unqualified, unlike the Expr routing, so an override of
        // BeforeChildrenBaseHashFunction in a derived provider does take effect here.
        BeforeChildrenBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenHashampFunction(TdHashampFunction)"/>
    [DelegateRequest(161, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHashampFunction(TdHashampFunction node, TContext ctx)
    {
        // After-children for 161 goes to the shared hash handler.
        AfterChildrenBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeHashampFunction(TdHashampFunction)"/>
    [DelegateRequest(161, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHashampFunction(TdHashampFunction node, TContext ctx)
    {
        // The enter phase for 161 goes to the shared hash handler.
        EnterNodeBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeHashampFunction(TdHashampFunction)"/>
    [DelegateRequest(161, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHashampFunction(TdHashampFunction node, TContext ctx)
    {
        // The exit phase for 161 goes to the shared hash handler.
        ExitNodeBaseHashFunction(node, ctx);
    }
    #endregion

    #region TdHashbakampFunction

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitHashbakampFunction(TdHashbakampFunction)"/>
    [DelegateRequest(162, VisitorRequest.Visit)]
    protected virtual void VisitHashbakampFunction(TdHashbakampFunction node, TContext ctx)
    {
        // The second hash function, number 162, runs the same visit code as 161, so the two
        // produce identical handling unless one of them is overridden.
        VisitBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenHashbakampFunction(TdHashbakampFunction)"/>
    [DelegateRequest(162, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHashbakampFunction(TdHashbakampFunction node, TContext ctx)
    {
        // Before-children for 162 forwards to the shared hash handler.
        BeforeChildrenBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenHashbakampFunction(TdHashbakampFunction)"/>
    [DelegateRequest(162, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHashbakampFunction(TdHashbakampFunction node, TContext ctx)
    {
        // After-children for 162 forwards to the shared hash handler.
        AfterChildrenBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeHashbakampFunction(TdHashbakampFunction)"/>
    [DelegateRequest(162, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHashbakampFunction(TdHashbakampFunction node, TContext ctx)
    {
        // The enter phase for 162 forwards to the shared hash handler.
        EnterNodeBaseHashFunction(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeHashbakampFunction(TdHashbakampFunction)"/>
    [DelegateRequest(162, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHashbakampFunction(TdHashbakampFunction node, TContext ctx)
    {
        // The exit phase for 162 forwards to the shared hash handler.
        ExitNodeBaseHashFunction(node, ctx);
    }
    #endregion

    #region TdHashBy

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitHashBy(TdHashBy)"/>
    [DelegateRequest(163, VisitorRequest.Visit)]
    protected virtual void VisitHashBy(TdHashBy node, TContext ctx)
    {
        // HashBy, number 163, is handled as a compound node in the same way as the column
        // name/data type list.
        VisitCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenHashBy(TdHashBy)"/>
    [DelegateRequest(163, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHashBy(TdHashBy node, TContext ctx)
    {
        // Before-children for 163 goes to the compound handler. Override this method to single out
        // HashBy.
        BeforeChildrenCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenHashBy(TdHashBy)"/>
    [DelegateRequest(163, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHashBy(TdHashBy node, TContext ctx)
    {
        // After-children for 163 goes to the compound handler.
        AfterChildrenCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeHashBy(TdHashBy)"/>
    [DelegateRequest(163, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHashBy(TdHashBy node, TContext ctx)
    {
        // The enter phase for 163 goes to the compound handler.
        EnterNodeCompound(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeHashBy(TdHashBy)"/>
    [DelegateRequest(163, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHashBy(TdHashBy node, TContext ctx)
    {
        // The exit phase for 163 goes to the compound handler.
        ExitNodeCompound(node, ctx);
    }
    #endregion

    #region TdJsonAggOrCompose

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitJsonAggOrCompose(TdJsonAggOrCompose)"/>
    [DelegateRequest(164, VisitorRequest.Visit)]
    protected virtual void VisitJsonAggOrCompose(TdJsonAggOrCompose node, TContext ctx)
    {
        // JsonAggOrCompose, number 164, is visited through the base expression handler and skips
        // any VisitExpr override.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenJsonAggOrCompose(TdJsonAggOrCompose)"/>
    [DelegateRequest(164, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonAggOrCompose(TdJsonAggOrCompose node, TContext ctx)
    {
        // Before-children for 164 calls the base expression handler.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenJsonAggOrCompose(TdJsonAggOrCompose)"/>
    [DelegateRequest(164, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonAggOrCompose(TdJsonAggOrCompose node, TContext ctx)
    {
        // After-children for 164 calls the base expression handler.
        base.AfterChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeJsonAggOrCompose(TdJsonAggOrCompose)"/>
    [DelegateRequest(164, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonAggOrCompose(TdJsonAggOrCompose node, TContext ctx)
    {
        // The enter phase for 164 calls the base expression handler.
        base.EnterNodeExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeJsonAggOrCompose(TdJsonAggOrCompose)"/>
    [DelegateRequest(164, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonAggOrCompose(TdJsonAggOrCompose node, TContext ctx)
    {
        // The exit phase for 164 calls the base expression handler.
        base.ExitNodeExpr(node, ctx);
    }
    #endregion

    #region TdJsonAggOrComposeAlias

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitJsonAggOrComposeAlias(TdJsonAggOrComposeAlias)"/>
    [DelegateRequest(863, VisitorRequest.Visit)]
    protected virtual void VisitJsonAggOrComposeAlias(TdJsonAggOrComposeAlias node, TContext ctx)
    {
        // The alias of JsonAggOrCompose, number 863, is handled as a keyword, separately from the
        // 164 expression it belongs with by name.
        VisitKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenJsonAggOrComposeAlias(TdJsonAggOrComposeAlias)"/>
    [DelegateRequest(863, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonAggOrComposeAlias(TdJsonAggOrComposeAlias node, TContext ctx)
    {
        // Before-children for 863 goes to the keyword handler.
        BeforeChildrenKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenJsonAggOrComposeAlias(TdJsonAggOrComposeAlias)"/>
    [DelegateRequest(863, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonAggOrComposeAlias(TdJsonAggOrComposeAlias node, TContext ctx)
    {
        // After-children for 863 goes to the keyword handler.
        AfterChildrenKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeJsonAggOrComposeAlias(TdJsonAggOrComposeAlias)"/>
    [DelegateRequest(863, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonAggOrComposeAlias(TdJsonAggOrComposeAlias node, TContext ctx)
    {
        // The enter phase for 863 goes to the keyword handler.
        EnterNodeKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeJsonAggOrComposeAlias(TdJsonAggOrComposeAlias)"/>
    [DelegateRequest(863, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonAggOrComposeAlias(TdJsonAggOrComposeAlias node, TContext ctx)
    {
        // The exit phase for 863 goes to the keyword handler.
        ExitNodeKeyword(node, ctx);
    }
    #endregion

    #region TdJsonGetValueFunction

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitJsonGetValueFunction(TdJsonGetValueFunction)"/>
    [DelegateRequest(165, VisitorRequest.Visit)]
    protected virtual void VisitJsonGetValueFunction(TdJsonGetValueFunction node, TContext ctx)
    {
        // JsonGetValueFunction, number 165, gets the inherited expression visit.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenJsonGetValueFunction(TdJsonGetValueFunction)"/>
    [DelegateRequest(165, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonGetValueFunction(TdJsonGetValueFunction node, TContext ctx)
    {
        // Before-children for 165 uses the base expression handler.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenJsonGetValueFunction(TdJsonGetValueFunction)"/>
    [DelegateRequest(165, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonGetValueFunction(TdJsonGetValueFunction node, TContext ctx)
    {
        // After-children for 165 uses the base expression handler.
        base.AfterChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeJsonGetValueFunction(TdJsonGetValueFunction)"/>
    [DelegateRequest(165, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonGetValueFunction(TdJsonGetValueFunction node, TContext ctx)
    {
        // The enter phase for 165 uses the base expression handler.
        base.EnterNodeExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeJsonGetValueFunction(TdJsonGetValueFunction)"/>
    [DelegateRequest(165, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonGetValueFunction(TdJsonGetValueFunction node, TContext ctx)
    {
        // The exit phase for 165 uses the base expression handler.
        base.ExitNodeExpr(node, ctx);
    }
    #endregion

    #region TdJsonPublish

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitJsonPublish(TdJsonPublish)"/>
    [DelegateRequest(166, VisitorRequest.Visit)]
    protected virtual void VisitJsonPublish(TdJsonPublish node, TContext ctx)
    {
        // JsonPublish, number 166, is routed through base.VisitExpr like the other JSON function
        // nodes.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenJsonPublish(TdJsonPublish)"/>
    [DelegateRequest(166, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonPublish(TdJsonPublish node, TContext ctx)
    {
        // Before-children for 166 uses the base expression handler.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenJsonPublish(TdJsonPublish)"/>
    [DelegateRequest(166, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonPublish(TdJsonPublish node, TContext ctx)
    {
        // After-children for 166 uses the base expression handler.
        base.AfterChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeJsonPublish(TdJsonPublish)"/>
    [DelegateRequest(166, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonPublish(TdJsonPublish node, TContext ctx)
    {
        // The enter phase for 166 uses the base expression handler.
        base.EnterNodeExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeJsonPublish(TdJsonPublish)"/>
    [DelegateRequest(166, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonPublish(TdJsonPublish node, TContext ctx)
    {
        // The exit phase for 166 uses the base expression handler.
        base.ExitNodeExpr(node, ctx);
    }
    #endregion

    #region TdJsonShredBatchAlias

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitJsonShredBatchAlias(TdJsonShredBatchAlias)"/>
    [DelegateRequest(864, VisitorRequest.Visit)]
    protected virtual void VisitJsonShredBatchAlias(TdJsonShredBatchAlias node, TContext ctx)
    {
        // The JsonShredBatch alias, number 864, follows the same keyword routing as the 862 and
        // 863 aliases.
        VisitKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenJsonShredBatchAlias(TdJsonShredBatchAlias)"/>
    [DelegateRequest(864, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonShredBatchAlias(TdJsonShredBatchAlias node, TContext ctx)
    {
        // Before-children for 864 goes to the keyword handler.
        BeforeChildrenKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenJsonShredBatchAlias(TdJsonShredBatchAlias)"/>
    [DelegateRequest(864, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonShredBatchAlias(TdJsonShredBatchAlias node, TContext ctx)
    {
        // After-children for 864 goes to the keyword handler.
        AfterChildrenKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.EnterNodeJsonShredBatchAlias(TdJsonShredBatchAlias)"/>
    [DelegateRequest(864, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonShredBatchAlias(TdJsonShredBatchAlias node, TContext ctx)
    {
        // The enter phase for 864 goes to the keyword handler.
        EnterNodeKeyword(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.ExitNodeJsonShredBatchAlias(TdJsonShredBatchAlias)"/>
    [DelegateRequest(864, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonShredBatchAlias(TdJsonShredBatchAlias node, TContext ctx)
    {
        // The exit phase for 864 goes to the keyword handler.
        ExitNodeKeyword(node, ctx);
    }
    #endregion

    #region TdJsonShredBatchFunction

    /// <inheritdoc cref="TdAstBuilderBase{TResult}.VisitJsonShredBatchFunction(TdJsonShredBatchFunction)"/>
    [DelegateRequest(167, VisitorRequest.Visit)]
    protected virtual void VisitJsonShredBatchFunction(TdJsonShredBatchFunction node, TContext ctx)
    {
        // JsonShredBatchFunction, number 167, is visited as a base expression. This region
        // declares Visit, BeforeChildren and AfterChildren hooks.
        base.VisitExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.BeforeChildrenJsonShredBatchFunction(TdJsonShredBatchFunction)"/>
    [DelegateRequest(167, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonShredBatchFunction(TdJsonShredBatchFunction node, TContext ctx)
    {
        // Before-children for 167 uses the base expression handler.
        base.BeforeChildrenExpr(node, ctx);
    }
    /// <inheritdoc cref="TdAstBuilderBase{TResult}.AfterChildrenJsonShredBatchFunction(TdJsonShredBatchFunction)"/>
    [DelegateRequest(167, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonShredBatchFunction(TdJsonShredBatchFunction node, TContext ctx)
    {
        // After-children for 167 uses the base expression handler, which ends this region's hooks.
        base.AfterChildrenExpr(node, ctx);
    }
    #endregion
}
