/*
 * Routes visitor callbacks for a run of Oracle keyword node types to the generic keyword handlers,
 * so each of these keywords is treated like any other keyword unless a subclass changes it. Each
 * node type has its own protected virtual hooks, one per VisitorRequest kind named in its
 * DelegateRequest attribute. Every hook passes its node and context unchanged to the matching
 * Keyword method: Visit to VisitKeyword, BeforeChildren to BeforeChildrenKeyword, AfterChildren to
 * AfterChildrenKeyword, EnterNode to EnterNodeKeyword and ExitNode to ExitNodeKeyword. No state is
 * kept here; anything shared between hooks travels in the TContext passed along. The second
 * attribute argument runs from 1180 to 1197, and all hooks of one node type share the same value.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The associate/disassociate keyword is handled here through its EnterNode and ExitNode
        /// hooks, both tagged 1180, which forward to the generic keyword entry and exit handlers
        /// with no work of their own.
        /// </summary>
        [DelegateRequest(1, 1180, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssociateDisassociateKeyword(OraAssociateDisassociateKeyword node, TContext ctx)
        {
            // The node is handed to EnterNodeKeyword as is. An override of this method that does
            // not call the base version drops the shared keyword entry step for this node type
            // only; other keyword types keep it.
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1180, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssociateDisassociateKeyword(OraAssociateDisassociateKeyword node, TContext ctx)
        {
            // ctx is forwarded untouched, so any state the generic handlers keep in it is neither
            // added to nor cleared here between entry and exit.
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// The automatic/sequential keyword gets all five hooks under number 1181. The
        /// VisitorRequest value in each attribute and the Keyword method called in the body must
        /// stay in step if either is edited, or the shared handler for one step would run at
        /// another.
        /// </summary>
        [DelegateRequest(1, 1181, VisitorRequest.Visit)]
        protected virtual void VisitAutomaticSequentialKeyword(OraAutomaticSequentialKeyword node, TContext ctx)
        {
            // Visit maps to VisitKeyword. Sending it to a different generic handler would make
            // this keyword act unlike every other keyword at the same traversal step.
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1181, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAutomaticSequentialKeyword(OraAutomaticSequentialKeyword node, TContext ctx)
        {
            // No per-type work is added before the shared step. An override that runs its own code
            // first and then calls the base method can put logic specific to this keyword ahead of
            // the generic handling.
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1181, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAutomaticSequentialKeyword(OraAutomaticSequentialKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        /// <summary>
        /// EnterNode and ExitNode for 1181 follow the same one-call pattern as the other three
        /// hooks of this type.
        /// </summary>
        [DelegateRequest(1, 1181, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAutomaticSequentialKeyword(OraAutomaticSequentialKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1181, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutomaticSequentialKeyword(OraAutomaticSequentialKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// Hooks tagged 1182 take OraAutoMaxNoneKeyword. Because the parameter type is specific,
        /// the node reaches these methods already typed, yet the body still widens it to the shared
        /// keyword handlers.
        /// </summary>
        [DelegateRequest(1, 1182, VisitorRequest.Visit)]
        protected virtual void VisitAutoMaxNoneKeyword(OraAutoMaxNoneKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1182, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAutoMaxNoneKeyword(OraAutoMaxNoneKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAutoMaxNoneKeyword(OraAutoMaxNoneKeyword node, TContext ctx)
        {
            // AfterChildrenKeyword receives the same node and ctx that BeforeChildrenKeyword got
            // in the hook above, so the pair sees one consistent node for this keyword type.
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1182, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAutoMaxNoneKeyword(OraAutoMaxNoneKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1182, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutoMaxNoneKeyword(OraAutoMaxNoneKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// Number 1183 groups the five hooks of OraBadDiscardLogfileKeyword. Each is a single
        /// forwarding call, so every behaviour for this keyword comes from the generic Keyword
        /// methods or from an override in a subclass.
        /// </summary>
        [DelegateRequest(1, 1183, VisitorRequest.Visit)]
        protected virtual void VisitBadDiscardLogfileKeyword(OraBadDiscardLogfileKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1183, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBadDiscardLogfileKeyword(OraBadDiscardLogfileKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1183, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBadDiscardLogfileKeyword(OraBadDiscardLogfileKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1183, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBadDiscardLogfileKeyword(OraBadDiscardLogfileKeyword node, TContext ctx)
        {
            // Forwarding keeps entry handling identical to the plain keyword case. A change made
            // in EnterNodeKeyword therefore reaches this node type without any edit here.
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1183, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBadDiscardLogfileKeyword(OraBadDiscardLogfileKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraBeginningEndKeyword uses number 1184. The hooks differ from the neighbouring groups
        /// only in the node type and the number, so copying a group to add a new keyword means
        /// changing both.
        /// </summary>
        [DelegateRequest(1, 1184, VisitorRequest.Visit)]
        protected virtual void VisitBeginningEndKeyword(OraBeginningEndKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1184, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBeginningEndKeyword(OraBeginningEndKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1184, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBeginningEndKeyword(OraBeginningEndKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1184, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBeginningEndKeyword(OraBeginningEndKeyword node, TContext ctx)
        {
            // EnterNodeKeyword is reused unchanged. For example, the method tagged (1, 1184,
            // EnterNode) takes an OraBeginningEndKeyword and passes it straight to
            // EnterNodeKeyword with the same ctx.
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1184, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBeginningEndKeyword(OraBeginningEndKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraBlobClobKeyword uses number 1185. Trace: the method tagged (1, 1185, Visit) calls
        /// VisitKeyword, and the one tagged (1, 1185, ExitNode) calls ExitNodeKeyword, with the
        /// node and ctx passed through each time.
        /// </summary>
        [DelegateRequest(1, 1185, VisitorRequest.Visit)]
        protected virtual void VisitBlobClobKeyword(OraBlobClobKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1185, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlobClobKeyword(OraBlobClobKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1185, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlobClobKeyword(OraBlobClobKeyword node, TContext ctx)
        {
            // Returning without extra work keeps the AfterChildren step for this keyword the same
            // as for any keyword the generic handler covers.
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1185, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlobClobKeyword(OraBlobClobKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1185, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlobClobKeyword(OraBlobClobKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraBytesCharactersKeyword uses number 1186. Its five hooks stay virtual so that a
        /// subclass can act on this keyword alone without touching the shared handlers.
        /// </summary>
        [DelegateRequest(1, 1186, VisitorRequest.Visit)]
        protected virtual void VisitBytesCharactersKeyword(OraBytesCharactersKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1186, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBytesCharactersKeyword(OraBytesCharactersKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1186, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBytesCharactersKeyword(OraBytesCharactersKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1186, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBytesCharactersKeyword(OraBytesCharactersKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1186, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBytesCharactersKeyword(OraBytesCharactersKeyword node, TContext ctx)
        {
            // The exit hook is the last of the five for this type. It adds nothing beyond the
            // generic ExitNodeKeyword call.
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCacheNoCacheKeyword uses number 1187. Each request kind maps to the Keyword method of
        /// the same name, so a subclass that overrides only VisitKeyword changes this keyword's
        /// Visit step together with every other keyword that reaches it.
        /// </summary>
        [DelegateRequest(1, 1187, VisitorRequest.Visit)]
        protected virtual void VisitCacheNoCacheKeyword(OraCacheNoCacheKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1187, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCacheNoCacheKeyword(OraCacheNoCacheKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1187, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCacheNoCacheKeyword(OraCacheNoCacheKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1187, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCacheNoCacheKeyword(OraCacheNoCacheKeyword node, TContext ctx)
        {
            // The context object is shared with the generic handler and not copied or wrapped
            // here, so anything EnterNodeKeyword writes into ctx is the caller's own context.
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1187, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCacheNoCacheKeyword(OraCacheNoCacheKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCDeclarationPropertyKeyword uses number 1188. Its hooks are plain forwards like the
        /// rest; nothing in them looks at node properties.
        /// </summary>
        [DelegateRequest(1, 1188, VisitorRequest.Visit)]
        protected virtual void VisitCDeclarationPropertyKeyword(OraCDeclarationPropertyKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1188, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCDeclarationPropertyKeyword(OraCDeclarationPropertyKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1188, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCDeclarationPropertyKeyword(OraCDeclarationPropertyKeyword node, TContext ctx)
        {
            // A null node or ctx is not checked here and is passed on as is; any handling of it
            // rests with AfterChildrenKeyword.
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1188, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCDeclarationPropertyKeyword(OraCDeclarationPropertyKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1188, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCDeclarationPropertyKeyword(OraCDeclarationPropertyKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCharactersetLanguageTerritoryKeyword uses number 1189. All five request kinds are
        /// tagged with this one number, which keeps the group together.
        /// </summary>
        [DelegateRequest(1, 1189, VisitorRequest.Visit)]
        protected virtual void VisitCharactersetLanguageTerritoryKeyword(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1189, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharactersetLanguageTerritoryKeyword(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1189, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharactersetLanguageTerritoryKeyword(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1189, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharactersetLanguageTerritoryKeyword(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1189, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharactersetLanguageTerritoryKeyword(OraCharactersetLanguageTerritoryKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCheckNocheckKeyword uses number 1190. Overriding one hook, for example
        /// BeforeChildren, leaves the other four still calling the generic handlers.
        /// </summary>
        [DelegateRequest(1, 1190, VisitorRequest.Visit)]
        protected virtual void VisitCheckNocheckKeyword(OraCheckNocheckKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1190, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckNocheckKeyword(OraCheckNocheckKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1190, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckNocheckKeyword(OraCheckNocheckKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1190, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckNocheckKeyword(OraCheckNocheckKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1190, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckNocheckKeyword(OraCheckNocheckKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraChunkPctversionFreepoolsKeyword uses number 1191. Its hooks add no checks of their
        /// own, so the generic keyword path fully decides what happens to this node.
        /// </summary>
        [DelegateRequest(1, 1191, VisitorRequest.Visit)]
        protected virtual void VisitChunkPctversionFreepoolsKeyword(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1191, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenChunkPctversionFreepoolsKeyword(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1191, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenChunkPctversionFreepoolsKeyword(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1191, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeChunkPctversionFreepoolsKeyword(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1191, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeChunkPctversionFreepoolsKeyword(OraChunkPctversionFreepoolsKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCollectionMethodNoParamKeyword uses number 1192, one of three neighbouring
        /// collection-method keyword types whose hooks are built the same way.
        /// </summary>
        [DelegateRequest(1, 1192, VisitorRequest.Visit)]
        protected virtual void VisitCollectionMethodNoParamKeyword(OraCollectionMethodNoParamKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1192, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectionMethodNoParamKeyword(OraCollectionMethodNoParamKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1192, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectionMethodNoParamKeyword(OraCollectionMethodNoParamKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1192, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectionMethodNoParamKeyword(OraCollectionMethodNoParamKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1192, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectionMethodNoParamKeyword(OraCollectionMethodNoParamKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCollectionMethodOptionalParamKeyword uses number 1193. It is handled no differently
        /// from the no-param and param variants on either side.
        /// </summary>
        [DelegateRequest(1, 1193, VisitorRequest.Visit)]
        protected virtual void VisitCollectionMethodOptionalParamKeyword(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1193, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectionMethodOptionalParamKeyword(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1193, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectionMethodOptionalParamKeyword(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1193, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectionMethodOptionalParamKeyword(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1193, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectionMethodOptionalParamKeyword(OraCollectionMethodOptionalParamKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCollectionMethodParamKeyword uses number 1194. A subclass that needs to tell the
        /// three collection-method keywords apart has to override these per-type hooks, because the
        /// generic Keyword methods receive them through the same call shape.
        /// </summary>
        [DelegateRequest(1, 1194, VisitorRequest.Visit)]
        protected virtual void VisitCollectionMethodParamKeyword(OraCollectionMethodParamKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1194, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectionMethodParamKeyword(OraCollectionMethodParamKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1194, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectionMethodParamKeyword(OraCollectionMethodParamKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1194, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectionMethodParamKeyword(OraCollectionMethodParamKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1194, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectionMethodParamKeyword(OraCollectionMethodParamKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCollectionSubExprKeyword uses number 1195. Its five hooks forward in the same order
        /// as every other group: Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode.
        /// </summary>
        [DelegateRequest(1, 1195, VisitorRequest.Visit)]
        protected virtual void VisitCollectionSubExprKeyword(OraCollectionSubExprKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1195, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectionSubExprKeyword(OraCollectionSubExprKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1195, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectionSubExprKeyword(OraCollectionSubExprKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1195, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectionSubExprKeyword(OraCollectionSubExprKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1195, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectionSubExprKeyword(OraCollectionSubExprKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCommitWriteOptionKeyword uses number 1196. Each hook is a single call with no return
        /// value, so the only results are whatever the generic handlers do to ctx or elsewhere.
        /// </summary>
        [DelegateRequest(1, 1196, VisitorRequest.Visit)]
        protected virtual void VisitCommitWriteOptionKeyword(OraCommitWriteOptionKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1196, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommitWriteOptionKeyword(OraCommitWriteOptionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1196, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommitWriteOptionKeyword(OraCommitWriteOptionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1196, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommitWriteOptionKeyword(OraCommitWriteOptionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1196, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommitWriteOptionKeyword(OraCommitWriteOptionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node,ctx);
        }
    
        /// <summary>
        /// OraCommonSequenceKeyword uses number 1197, the highest number tagged in this part of the
        /// class. Its hooks follow the same forwarding pattern as every group above.
        /// </summary>
        [DelegateRequest(1, 1197, VisitorRequest.Visit)]
        protected virtual void VisitCommonSequenceKeyword(OraCommonSequenceKeyword node, TContext ctx)
        {
            VisitKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1197, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonSequenceKeyword(OraCommonSequenceKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1197, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonSequenceKeyword(OraCommonSequenceKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node,ctx);
        }
        
        [DelegateRequest(1, 1197, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonSequenceKeyword(OraCommonSequenceKeyword node, TContext ctx)
        {
            // Entry for this keyword goes through EnterNodeKeyword like all the others, so a
            // change to shared keyword entry handling covers it too.
            EnterNodeKeyword(node,ctx);
        }
    
        [DelegateRequest(1, 1197, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonSequenceKeyword(OraCommonSequenceKeyword node, TContext ctx)
        {
            // The final exit forward closes the group. With no work after the call, this hook
            // finishes when ExitNodeKeyword does.
            ExitNodeKeyword(node,ctx);
        }
    }

}
