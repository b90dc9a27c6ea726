/*
 * Lets the generic SQL delegate provider handle several dialect-specific syntax tree node types,
 * for the visitor requests Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each
 * handler has a DelegateRequest attribute. Its first argument is 1 throughout, its second is
 * shared by all handlers of one node type and rises from 31 to 46 down the file, and its third
 * names the request the handler answers. Every body casts the node to an ANSI base node type and
 * passes it, with the context unchanged, to that type's handler for the same request, so the base
 * traversal logic is reused. Because every method is protected virtual, a derived provider can
 * give one node type its own behaviour without changing the shared base handler.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
#pragma warning disable 109

namespace Miberia.Vt.Sql.Ast
{
    public abstract partial class VtDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// VtNoProjection is treated as a generic compound. Its handlers call the SqlCompound
        /// handlers through base, so the SqlDelegateProvider implementation runs directly, and an
        /// override of the compound handlers in a class derived from this one is not reached for
        /// this node type.
        /// </summary>
        [DelegateRequest(1, 31, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoProjection(VtNoProjection node, TContext ctx)
        { base.BeforeChildrenCompound((SqlCompound)node, ctx); } 

        /// <summary>
        /// Forwards to the same base type as BeforeChildren above, so the compound handlers see a
        /// matching before/after pair around this node's children; changing one of the two without
        /// the other would leave that pair unbalanced.
        /// </summary>
        [DelegateRequest(1, 31, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoProjection(VtNoProjection node, TContext ctx)
        { base.AfterChildrenCompound((SqlCompound)node, ctx); } 

        /// <summary>
        /// EnterNode and ExitNode follow the same pattern, again bound directly to the
        /// SqlDelegateProvider compound handlers through base.
        /// </summary>
        [DelegateRequest(1, 31, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoProjection(VtNoProjection node, TContext ctx)
        { base.EnterNodeCompound((SqlCompound)node, ctx); } 

        [DelegateRequest(1, 31, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoProjection(VtNoProjection node, TContext ctx)
        { base.ExitNodeCompound((SqlCompound)node, ctx); } 

        /// <summary>
        /// A column name definition is handled as a plain SqlName. Unlike the handlers above, these
        /// calls are unqualified and go through normal dispatch, so if a derived provider overrides
        /// VisitName or the other name handlers, that override also runs for column name
        /// definitions.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.Visit)]
        protected virtual void VisitColumnNameDefinition(VtColumnNameDefinition node, TContext ctx)
        { VisitName((SqlName)node, ctx); } 

        [DelegateRequest(1, 32, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnNameDefinition(VtColumnNameDefinition node, TContext ctx)
        { BeforeChildrenName((SqlName)node, ctx); } 

        [DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnNameDefinition(VtColumnNameDefinition node, TContext ctx)
        { AfterChildrenName((SqlName)node, ctx); } 

        /// <summary>
        /// Enter and exit for column name definitions also go through the unqualified name
        /// handlers, so overrides of EnterNodeName or ExitNodeName apply here too.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnNameDefinition(VtColumnNameDefinition node, TContext ctx)
        { EnterNodeName((SqlName)node, ctx); } 

        [DelegateRequest(1, 32, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnNameDefinition(VtColumnNameDefinition node, TContext ctx)
        { ExitNodeName((SqlName)node, ctx); } 

        /// <summary>
        /// Here the handler has the same name as the base handler it calls. The cast to
        /// SqlCreateTableStart selects the base overload. If both the cast and base. were dropped,
        /// the call would resolve to this same method and recurse without end. With base. as
        /// written, any override of the SqlCreateTableStart handlers in a derived class is skipped.
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.Visit)]
        protected virtual void VisitCreateTableStart(VtCreateTableStart node, TContext ctx)
        { base.VisitCreateTableStart((SqlCreateTableStart)node, ctx); } 

        [DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTableStart(VtCreateTableStart node, TContext ctx)
        { base.BeforeChildrenCreateTableStart((SqlCreateTableStart)node, ctx); } 

        [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTableStart(VtCreateTableStart node, TContext ctx)
        { base.AfterChildrenCreateTableStart((SqlCreateTableStart)node, ctx); } 

        /// <summary>
        /// The same name-sharing holds for the enter and exit handlers, so the cast and base. are
        /// needed for the same reason as in the Visit handler.
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTableStart(VtCreateTableStart node, TContext ctx)
        { base.EnterNodeCreateTableStart((SqlCreateTableStart)node, ctx); } 

        [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTableStart(VtCreateTableStart node, TContext ctx)
        { base.ExitNodeCreateTableStart((SqlCreateTableStart)node, ctx); } 

        /// <summary>
        /// Bound cursor declarations (second argument 34) and unbound ones (37) both go to the
        /// SqlCursorDeclare handlers, so the shared base traversal does not tell them apart. To
        /// make one kind behave differently, override its handlers here rather than the shared
        /// SqlCursorDeclare ones.
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.Visit)]
        protected virtual void VisitCursorBoundDeclare(VtCursorBoundDeclare node, TContext ctx)
        { VisitCursorDeclare((SqlCursorDeclare)node, ctx); } 

        [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorBoundDeclare(VtCursorBoundDeclare node, TContext ctx)
        { BeforeChildrenCursorDeclare((SqlCursorDeclare)node, ctx); } 

        [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorBoundDeclare(VtCursorBoundDeclare node, TContext ctx)
        { AfterChildrenCursorDeclare((SqlCursorDeclare)node, ctx); } 

        /// <summary>
        /// The unqualified cursor declare calls dispatch normally, so an override of
        /// EnterNodeCursorDeclare or ExitNodeCursorDeclare in a derived provider affects both bound
        /// and unbound declarations.
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorBoundDeclare(VtCursorBoundDeclare node, TContext ctx)
        { EnterNodeCursorDeclare((SqlCursorDeclare)node, ctx); } 

        [DelegateRequest(1, 34, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorBoundDeclare(VtCursorBoundDeclare node, TContext ctx)
        { ExitNodeCursorDeclare((SqlCursorDeclare)node, ctx); } 

        /// <summary>
        /// Bound open statements (35) and unbound ones (38) share the SqlOpenStatement handlers in
        /// the same way that the two cursor declaration kinds share theirs.
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.Visit)]
        protected virtual void VisitCursorBoundOpenStatement(VtCursorBoundOpenStatement node, TContext ctx)
        { VisitOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorBoundOpenStatement(VtCursorBoundOpenStatement node, TContext ctx)
        { BeforeChildrenOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorBoundOpenStatement(VtCursorBoundOpenStatement node, TContext ctx)
        { AfterChildrenOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 35, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorBoundOpenStatement(VtCursorBoundOpenStatement node, TContext ctx)
        { EnterNodeOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 35, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorBoundOpenStatement(VtCursorBoundOpenStatement node, TContext ctx)
        { ExitNodeOpenStatement((SqlOpenStatement)node, ctx); } 

        /// <summary>
        /// A cursor fetch is forwarded to the general SqlStat handlers rather than to a
        /// fetch-specific base handler, so it gets only the behaviour that every statement gets.
        /// Because the call uses base, an override of the statement handlers in a derived provider
        /// does not reach it.
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.Visit)]
        protected virtual void VisitCursorFetchStatement(VtCursorFetchStatement node, TContext ctx)
        { base.VisitStat((SqlStat)node, ctx); } 

        [DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorFetchStatement(VtCursorFetchStatement node, TContext ctx)
        { base.BeforeChildrenStat((SqlStat)node, ctx); } 

        [DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorFetchStatement(VtCursorFetchStatement node, TContext ctx)
        { base.AfterChildrenStat((SqlStat)node, ctx); } 

        /// <summary>
        /// Enter and exit for a fetch likewise use the plain statement handlers of
        /// SqlDelegateProvider.
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorFetchStatement(VtCursorFetchStatement node, TContext ctx)
        { base.EnterNodeStat((SqlStat)node, ctx); } 

        [DelegateRequest(1, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorFetchStatement(VtCursorFetchStatement node, TContext ctx)
        { base.ExitNodeStat((SqlStat)node, ctx); } 

        /// <summary>
        /// The unbound cursor declaration has its own second argument (37) but the same target
        /// handlers as the bound one (34).
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.Visit)]
        protected virtual void VisitCursorUnboundDeclare(VtCursorUnboundDeclare node, TContext ctx)
        { VisitCursorDeclare((SqlCursorDeclare)node, ctx); } 

        [DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorUnboundDeclare(VtCursorUnboundDeclare node, TContext ctx)
        { BeforeChildrenCursorDeclare((SqlCursorDeclare)node, ctx); } 

        [DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorUnboundDeclare(VtCursorUnboundDeclare node, TContext ctx)
        { AfterChildrenCursorDeclare((SqlCursorDeclare)node, ctx); } 

        [DelegateRequest(1, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorUnboundDeclare(VtCursorUnboundDeclare node, TContext ctx)
        { EnterNodeCursorDeclare((SqlCursorDeclare)node, ctx); } 

        [DelegateRequest(1, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorUnboundDeclare(VtCursorUnboundDeclare node, TContext ctx)
        { ExitNodeCursorDeclare((SqlCursorDeclare)node, ctx); } 

        /// <summary>
        /// The unbound open statement mirrors the bound one (35) and forwards to the same
        /// SqlOpenStatement handlers.
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.Visit)]
        protected virtual void VisitCursorUnboundOpenStatement(VtCursorUnboundOpenStatement node, TContext ctx)
        { VisitOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorUnboundOpenStatement(VtCursorUnboundOpenStatement node, TContext ctx)
        { BeforeChildrenOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorUnboundOpenStatement(VtCursorUnboundOpenStatement node, TContext ctx)
        { AfterChildrenOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorUnboundOpenStatement(VtCursorUnboundOpenStatement node, TContext ctx)
        { EnterNodeOpenStatement((SqlOpenStatement)node, ctx); } 

        [DelegateRequest(1, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorUnboundOpenStatement(VtCursorUnboundOpenStatement node, TContext ctx)
        { ExitNodeOpenStatement((SqlOpenStatement)node, ctx); } 

        /// <summary>
        /// The array type is one of the data type nodes in this file that fall through to the
        /// SqlDataType handlers by unqualified calls; the others are canonical float varchar, long
        /// varbinary, long varchar, map and ref cursor. An override of the data type handlers in a
        /// derived provider therefore reaches all of them at once.
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.Visit)]
        protected virtual void VisitArrayType(VtArrayType node, TContext ctx)
        { VisitDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrayType(VtArrayType node, TContext ctx)
        { BeforeChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrayType(VtArrayType node, TContext ctx)
        { AfterChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrayType(VtArrayType node, TContext ctx)
        { EnterNodeDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayType(VtArrayType node, TContext ctx)
        { ExitNodeDataType((SqlDataType)node, ctx); } 

        /// <summary>
        /// The canonical float varchar type gets no special handling here and is traversed like any
        /// other SqlDataType.
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.Visit)]
        protected virtual void VisitCanonicalFloatVarcharType(VtCanonicalFloatVarcharType node, TContext ctx)
        { VisitDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCanonicalFloatVarcharType(VtCanonicalFloatVarcharType node, TContext ctx)
        { BeforeChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCanonicalFloatVarcharType(VtCanonicalFloatVarcharType node, TContext ctx)
        { AfterChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCanonicalFloatVarcharType(VtCanonicalFloatVarcharType node, TContext ctx)
        { EnterNodeDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCanonicalFloatVarcharType(VtCanonicalFloatVarcharType node, TContext ctx)
        { ExitNodeDataType((SqlDataType)node, ctx); } 

        /// <summary>
        /// The complex type definition is handled as a generic SqlCompound, not as a data type.
        /// Overrides of the SqlDataType handlers therefore do not reach it, and because the calls
        /// use base, neither do overrides of the compound handlers in a derived class.
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.Visit)]
        protected virtual void VisitComplexTypeDefinition(VtComplexTypeDefinition node, TContext ctx)
        { base.VisitCompound((SqlCompound)node, ctx); } 

        [DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComplexTypeDefinition(VtComplexTypeDefinition node, TContext ctx)
        { base.BeforeChildrenCompound((SqlCompound)node, ctx); } 

        [DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComplexTypeDefinition(VtComplexTypeDefinition node, TContext ctx)
        { base.AfterChildrenCompound((SqlCompound)node, ctx); } 

        [DelegateRequest(1, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComplexTypeDefinition(VtComplexTypeDefinition node, TContext ctx)
        { base.EnterNodeCompound((SqlCompound)node, ctx); } 

        [DelegateRequest(1, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComplexTypeDefinition(VtComplexTypeDefinition node, TContext ctx)
        { base.ExitNodeCompound((SqlCompound)node, ctx); } 

        /// <summary>
        /// As with the create-table start, this handler shares its name with the base handler it
        /// calls. The cast to SqlDate picks the base overload, and base. calls it directly; without
        /// both, the call would resolve back to this method and recurse.
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.Visit)]
        protected virtual void VisitDate(VtDate node, TContext ctx)
        { base.VisitDate((SqlDate)node, ctx); } 

        [DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDate(VtDate node, TContext ctx)
        { base.BeforeChildrenDate((SqlDate)node, ctx); } 

        [DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDate(VtDate node, TContext ctx)
        { base.AfterChildrenDate((SqlDate)node, ctx); } 

        /// <summary>
        /// The enter and exit handlers for dates rely on the same cast and base. pairing as the
        /// Visit handler, for the same reason.
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDate(VtDate node, TContext ctx)
        { base.EnterNodeDate((SqlDate)node, ctx); } 

        [DelegateRequest(1, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDate(VtDate node, TContext ctx)
        { base.ExitNodeDate((SqlDate)node, ctx); } 

        /// <summary>
        /// The long varbinary type uses the unqualified SqlDataType handlers, so it picks up any
        /// override of those handlers in a derived provider.
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.Visit)]
        protected virtual void VisitLongVarbinaryType(VtLongVarbinaryType node, TContext ctx)
        { VisitDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLongVarbinaryType(VtLongVarbinaryType node, TContext ctx)
        { BeforeChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLongVarbinaryType(VtLongVarbinaryType node, TContext ctx)
        { AfterChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLongVarbinaryType(VtLongVarbinaryType node, TContext ctx)
        { EnterNodeDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLongVarbinaryType(VtLongVarbinaryType node, TContext ctx)
        { ExitNodeDataType((SqlDataType)node, ctx); } 

        /// <summary>
        /// The long varchar type uses the unqualified data type handlers in the same way as long
        /// varbinary above.
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.Visit)]
        protected virtual void VisitLongVarcharType(VtLongVarcharType node, TContext ctx)
        { VisitDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLongVarcharType(VtLongVarcharType node, TContext ctx)
        { BeforeChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLongVarcharType(VtLongVarcharType node, TContext ctx)
        { AfterChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLongVarcharType(VtLongVarcharType node, TContext ctx)
        { EnterNodeDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLongVarcharType(VtLongVarcharType node, TContext ctx)
        { ExitNodeDataType((SqlDataType)node, ctx); } 

        /// <summary>
        /// The map type is traversed as a plain SqlDataType, with no handling of its own in this
        /// class.
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.Visit)]
        protected virtual void VisitMapType(VtMapType node, TContext ctx)
        { VisitDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMapType(VtMapType node, TContext ctx)
        { BeforeChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMapType(VtMapType node, TContext ctx)
        { AfterChildrenDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMapType(VtMapType node, TContext ctx)
        { EnterNodeDataType((SqlDataType)node, ctx); } 

        [DelegateRequest(1, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMapType(VtMapType node, TContext ctx)
        { ExitNodeDataType((SqlDataType)node, ctx); } 

        /// <summary>
        /// The ref cursor type's Visit handler also forwards to VisitDataType through normal
        /// dispatch, so it follows whatever behaviour the data type handler has in the concrete
        /// provider.
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.Visit)]
        protected virtual void VisitRefCursorType(VtRefCursorType node, TContext ctx)
        { VisitDataType((SqlDataType)node, ctx); } 

    }
}
