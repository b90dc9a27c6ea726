/*
 * Connects eighteen Ora SQL node types to the visitor hooks of this provider, and hands every hook
 * to a shared handler. The comparison operator goes to the Operator handlers, and every other node
 * type goes to the Keyword handlers. Each hook carries a DelegateRequest attribute that pairs a
 * node-type number, 1198 through 1215, with the VisitorRequest kind named by the hook's prefix.
 * Most types get Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode hooks. No hook keeps
 * state of its own, so anything a traversal records lives in the TContext value or in the shared
 * handlers.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// OraComparisonOperator, number 1198, is the one type in this file routed to the Operator
        /// handlers rather than the Keyword ones. All five of its hooks share 1198 and differ only
        /// in the VisitorRequest value, which matches the method-name prefix.
        /// </summary>
        [DelegateRequest(1, 1198, VisitorRequest.Visit)]
        protected virtual void VisitComparisonOperator(OraComparisonOperator node, TContext ctx)
        {
            // The node goes on unchanged, and VisitOperator accepts it as an
            // OraComparisonOperator. By default a comparison operator gets exactly the
            // operator-wide Visit behaviour unless a subclass overrides this method.
            this.VisitOperator(node, ctx);
        }
        
        /// <summary>
        /// Overriding only this method changes the BeforeChildren step for comparison operators and
        /// leaves BeforeChildrenOperator itself as it is. An override that still wants the shared
        /// behaviour must call base or BeforeChildrenOperator itself.
        /// </summary>
        [DelegateRequest(1, 1198, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComparisonOperator(OraComparisonOperator node, TContext ctx)
        {
            this.BeforeChildrenOperator(node, ctx);
        }
        
        /// <summary>
        /// The same ctx instance received here is forwarded. Whatever an earlier hook stored in a
        /// reference-type context is therefore visible to AfterChildrenOperator.
        /// </summary>
        [DelegateRequest(1, 1198, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComparisonOperator(OraComparisonOperator node, TContext ctx)
        {
            this.AfterChildrenOperator(node, ctx);
        }
        
        /// <summary>
        /// The hooks of one type never call each other. Overriding EnterNode for comparison
        /// operators does not change what Visit, BeforeChildren, AfterChildren or ExitNode do for
        /// them.
        /// </summary>
        [DelegateRequest(1, 1198, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComparisonOperator(OraComparisonOperator node, TContext ctx)
        {
            this.EnterNodeOperator(node, ctx);
        }
        
        [DelegateRequest(1, 1198, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComparisonOperator(OraComparisonOperator node, TContext ctx)
        {
            this.ExitNodeOperator(node, ctx);
        }
        
        /// <summary>
        /// From 1199 on, every node type forwards to the Keyword handlers, so by default these
        /// nodes are handled like any generic keyword. The separate virtual methods let a subclass
        /// single out one keyword type and receive it typed as that class.
        /// </summary>
        [DelegateRequest(1, 1199, VisitorRequest.Visit)]
        protected virtual void VisitCompatibleLatestKeyword(OraCompatibleLatestKeyword node, TContext ctx)
        {
            // Example: a subclass that overrides this method without calling base skips
            // VisitKeyword for OraCompatibleLatestKeyword nodes only.
            // OraCompileSpecificationKeyword nodes, number 1200, still reach VisitKeyword through
            // their own Visit hook.
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1199, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompatibleLatestKeyword(OraCompatibleLatestKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1199, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompatibleLatestKeyword(OraCompatibleLatestKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1199, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompatibleLatestKeyword(OraCompatibleLatestKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1199, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompatibleLatestKeyword(OraCompatibleLatestKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// Each number in this file belongs to exactly one node type, and all hooks of that type
        /// share it. Following that pattern, any further hook for OraCompileSpecificationKeyword
        /// would carry 1200 with a different VisitorRequest value.
        /// </summary>
        [DelegateRequest(1, 1200, VisitorRequest.Visit)]
        protected virtual void VisitCompileSpecificationKeyword(OraCompileSpecificationKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1200, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompileSpecificationKeyword(OraCompileSpecificationKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1200, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompileSpecificationKeyword(OraCompileSpecificationKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1200, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompileSpecificationKeyword(OraCompileSpecificationKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1200, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompileSpecificationKeyword(OraCompileSpecificationKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// These hooks do no work of their own. The only processing that
        /// OraCompressNoCompressKeyword nodes get is whatever the Keyword handlers do with the node
        /// and ctx.
        /// </summary>
        [DelegateRequest(1, 1201, VisitorRequest.Visit)]
        protected virtual void VisitCompressNoCompressKeyword(OraCompressNoCompressKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1201, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompressNoCompressKeyword(OraCompressNoCompressKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1201, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompressNoCompressKeyword(OraCompressNoCompressKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1201, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompressNoCompressKeyword(OraCompressNoCompressKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1201, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompressNoCompressKeyword(OraCompressNoCompressKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// Every hook returns void. Results leave a hook only through ctx or through effects of the
        /// shared handlers, so a subclass that collects data for OraContainerMapDefaultKeyword
        /// nodes has to keep it in its TContext.
        /// </summary>
        [DelegateRequest(1, 1202, VisitorRequest.Visit)]
        protected virtual void VisitContainerMapDefaultKeyword(OraContainerMapDefaultKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1202, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContainerMapDefaultKeyword(OraContainerMapDefaultKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1202, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContainerMapDefaultKeyword(OraContainerMapDefaultKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1202, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContainerMapDefaultKeyword(OraContainerMapDefaultKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1202, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContainerMapDefaultKeyword(OraContainerMapDefaultKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// The class name is plural, but OraCreateTypeOptionKeywords goes to the same Keyword
        /// handlers, with the same one-to-one mapping, as the singular-named types.
        /// </summary>
        [DelegateRequest(1, 1203, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeOptionKeywords(OraCreateTypeOptionKeywords node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1203, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeOptionKeywords(OraCreateTypeOptionKeywords node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1203, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeOptionKeywords(OraCreateTypeOptionKeywords node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1203, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeOptionKeywords(OraCreateTypeOptionKeywords node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1203, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeOptionKeywords(OraCreateTypeOptionKeywords node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// The mapping is one-to-one by prefix: Visit goes to VisitKeyword, BeforeChildren to
        /// BeforeChildrenKeyword, AfterChildren to AfterChildrenKeyword, EnterNode to
        /// EnterNodeKeyword and ExitNode to ExitNodeKeyword.
        /// </summary>
        [DelegateRequest(1, 1204, VisitorRequest.Visit)]
        protected virtual void VisitCriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNoneKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1204, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNoneKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1204, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNoneKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1204, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNoneKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1204, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNoneKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// The hooks are protected, so only this class hierarchy can call them. They are virtual,
        /// so overriding one, for example EnterNodeCurrentUserDefinerKeyword, replaces just that
        /// step for that node type.
        /// </summary>
        [DelegateRequest(1, 1205, VisitorRequest.Visit)]
        protected virtual void VisitCurrentUserDefinerKeyword(OraCurrentUserDefinerKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1205, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentUserDefinerKeyword(OraCurrentUserDefinerKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1205, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentUserDefinerKeyword(OraCurrentUserDefinerKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1205, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentUserDefinerKeyword(OraCurrentUserDefinerKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1205, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentUserDefinerKeyword(OraCurrentUserDefinerKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// Neither node nor ctx is checked here. A null in either argument goes to the Keyword
        /// handler as is, and what happens next depends on that handler alone.
        /// </summary>
        [DelegateRequest(1, 1206, VisitorRequest.Visit)]
        protected virtual void VisitCurrvalNextValKeyword(OraCurrvalNextValKeyword node, TContext ctx)
        {
            // There is no try/catch around the call. An exception thrown by VisitKeyword leaves
            // this hook unchanged and reaches whoever invoked it.
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1206, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrvalNextValKeyword(OraCurrvalNextValKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1206, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrvalNextValKeyword(OraCurrvalNextValKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1206, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrvalNextValKeyword(OraCurrvalNextValKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1206, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrvalNextValKeyword(OraCurrvalNextValKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// The numbers rise by one per node type in the order the types appear.
        /// OraDatabaseEventKeyword is the tenth type here, so it carries 1198 + 9 = 1207.
        /// </summary>
        [DelegateRequest(1, 1207, VisitorRequest.Visit)]
        protected virtual void VisitDatabaseEventKeyword(OraDatabaseEventKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1207, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDatabaseEventKeyword(OraDatabaseEventKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1207, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDatabaseEventKeyword(OraDatabaseEventKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1207, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatabaseEventKeyword(OraDatabaseEventKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1207, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatabaseEventKeyword(OraDatabaseEventKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// The first attribute argument is 1 on every hook in this file. Only the second argument
        /// and the VisitorRequest value vary between hooks.
        /// </summary>
        [DelegateRequest(1, 1208, VisitorRequest.Visit)]
        protected virtual void VisitDataNoneMetadataKeyword(OraDataNoneMetadataKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1208, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataNoneMetadataKeyword(OraDataNoneMetadataKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1208, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataNoneMetadataKeyword(OraDataNoneMetadataKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1208, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataNoneMetadataKeyword(OraDataNoneMetadataKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1208, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataNoneMetadataKeyword(OraDataNoneMetadataKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// The hook name is the VisitorRequest value followed by the class name without its Ora
        /// prefix. For example, VisitorRequest.EnterNode with OraDatapumpAccessParameterKeyword
        /// gives EnterNodeDatapumpAccessParameterKeyword.
        /// </summary>
        [DelegateRequest(1, 1209, VisitorRequest.Visit)]
        protected virtual void VisitDatapumpAccessParameterKeyword(OraDatapumpAccessParameterKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1209, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDatapumpAccessParameterKeyword(OraDatapumpAccessParameterKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1209, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDatapumpAccessParameterKeyword(OraDatapumpAccessParameterKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1209, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatapumpAccessParameterKeyword(OraDatapumpAccessParameterKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1209, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatapumpAccessParameterKeyword(OraDatapumpAccessParameterKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// OraDateTimestampKeyword, number 1210, follows the same five-hook forwarding pattern with
        /// no type-specific logic.
        /// </summary>
        [DelegateRequest(1, 1210, VisitorRequest.Visit)]
        protected virtual void VisitDateTimestampKeyword(OraDateTimestampKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1210, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimestampKeyword(OraDateTimestampKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1210, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimestampKeyword(OraDateTimestampKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1210, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimestampKeyword(OraDateTimestampKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1210, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimestampKeyword(OraDateTimestampKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// To give OraDaysMonthsYearsKeyword nodes special handling, override the hook for the step
        /// that needs it. Call base inside the override to keep the generic keyword handling as
        /// well.
        /// </summary>
        [DelegateRequest(1, 1211, VisitorRequest.Visit)]
        protected virtual void VisitDaysMonthsYearsKeyword(OraDaysMonthsYearsKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1211, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDaysMonthsYearsKeyword(OraDaysMonthsYearsKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1211, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDaysMonthsYearsKeyword(OraDaysMonthsYearsKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1211, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDaysMonthsYearsKeyword(OraDaysMonthsYearsKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1211, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDaysMonthsYearsKeyword(OraDaysMonthsYearsKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// Number 1212 is the fifteenth type: 1198 + 14 = 1212.
        /// </summary>
        [DelegateRequest(1, 1212, VisitorRequest.Visit)]
        protected virtual void VisitDdlEventKeyword(OraDdlEventKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1212, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDdlEventKeyword(OraDdlEventKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1212, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDdlEventKeyword(OraDdlEventKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1212, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDdlEventKeyword(OraDdlEventKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1212, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDdlEventKeyword(OraDdlEventKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// Like every keyword hook here, these pass the node on without reading any of its members.
        /// Any distinction between the variants of OraDeduplicateOrKeepDuplicatesKeyword has to be
        /// drawn by the Keyword handlers or by an override.
        /// </summary>
        [DelegateRequest(1, 1213, VisitorRequest.Visit)]
        protected virtual void VisitDeduplicateOrKeepDuplicatesKeyword(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1213, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeduplicateOrKeepDuplicatesKeyword(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1213, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeduplicateOrKeepDuplicatesKeyword(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1213, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeduplicateOrKeepDuplicatesKeyword(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1213, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeduplicateOrKeepDuplicatesKeyword(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// OraDegreeOrInstancesKeyword, number 1214, is the last type in this file with all five
        /// hooks.
        /// </summary>
        [DelegateRequest(1, 1214, VisitorRequest.Visit)]
        protected virtual void VisitDegreeOrInstancesKeyword(OraDegreeOrInstancesKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1214, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDegreeOrInstancesKeyword(OraDegreeOrInstancesKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1214, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDegreeOrInstancesKeyword(OraDegreeOrInstancesKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1214, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDegreeOrInstancesKeyword(OraDegreeOrInstancesKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1214, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDegreeOrInstancesKeyword(OraDegreeOrInstancesKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// OraDeleteDisableEnableAllKeyword, number 1215 (1198 + 17), has Visit and BeforeChildren
        /// hooks in this file. Both forward to the Keyword handlers like the types above.
        /// </summary>
        [DelegateRequest(1, 1215, VisitorRequest.Visit)]
        protected virtual void VisitDeleteDisableEnableAllKeyword(OraDeleteDisableEnableAllKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
        
        /// <summary>
        /// Same as the other BeforeChildren hooks: the node and ctx go unchanged to
        /// BeforeChildrenKeyword, and any exception it raises propagates out.
        /// </summary>
        [DelegateRequest(1, 1215, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteDisableEnableAllKeyword(OraDeleteDisableEnableAllKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
    }
}
