#pragma warning disable
namespace Miberia.Ora.Sql.Ast
{
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
    /// <summary>
    /// Visitor-pattern delegate provider for SQL grammar
    /// </summary>
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraConcatDefinition.
        /// </summary>
        [DelegateRequest(1, 209, VisitorRequest.Visit)]
        protected virtual void VisitConcatDefinition(Miberia.Ora.Sql.Ast.OraConcatDefinition node, TContext ctx)
        {
            // Concat definitions are routed to the loader transform option handler rather than to
            // the compound handler. A subclass that handles every loader transform option in one
            // place therefore also sees concat nodes here. An override that does not call the base
            // method cuts this node out of that shared handling for the Visit stage only.
            VisitLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraConcatDefinition.
        /// </summary>
        [DelegateRequest(1, 209, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConcatDefinition(Miberia.Ora.Sql.Ast.OraConcatDefinition node, TContext ctx)
        {
            // This forwards to the pre-visit stage of the loader transform option handler, keeping
            // the stage unchanged. Mixing stages here, for example by calling a post-visit
            // handler, would make general handlers fire at the wrong point of the traversal.
            BeforeChildrenLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraConcatDefinition.
        /// </summary>
        [DelegateRequest(1, 209, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConcatDefinition(Miberia.Ora.Sql.Ast.OraConcatDefinition node, TContext ctx)
        {
            // This forwards the post-visit stage to the loader transform option handler. For each
            // node it runs after that node's children, matching the stage named in the attribute.
            AfterChildrenLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraConcatDefinition.
        /// </summary>
        [DelegateRequest(1, 209, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConcatDefinition(Miberia.Ora.Sql.Ast.OraConcatDefinition node, TContext ctx)
        {
            // The Enter Node stage forwards to the matching loader transform option stage. Each of
            // the five stages is forwarded on its own, so overriding one stage does not change the
            // others.
            EnterNodeLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraConcatDefinition.
        /// </summary>
        [DelegateRequest(1, 209, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConcatDefinition(Miberia.Ora.Sql.Ast.OraConcatDefinition node, TContext ctx)
        {
            // The Exit Node stage forwards to the loader transform option handler, pairing with
            // the Enter Node forward above.
            ExitNodeLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 210, VisitorRequest.Visit)]
        protected virtual void VisitConstantDefinition(Miberia.Ora.Sql.Ast.OraConstantDefinition node, TContext ctx)
        {
            // Constant definitions share the loader transform option route with concat
            // definitions. An override of VisitLoaderTransformOption therefore runs for both node
            // kinds, so any logic placed there must accept either one as its node argument.
            VisitLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 210, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstantDefinition(Miberia.Ora.Sql.Ast.OraConstantDefinition node, TContext ctx)
        {
            // This has the same stage-preserving forward as the concat definition. A constant
            // definition reaches the pre-visit stage of the loader transform option handler.
            BeforeChildrenLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 210, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstantDefinition(Miberia.Ora.Sql.Ast.OraConstantDefinition node, TContext ctx)
        {
            // This forwards the post-visit stage for constant definitions to the loader transform
            // option handler.
            AfterChildrenLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 210, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstantDefinition(Miberia.Ora.Sql.Ast.OraConstantDefinition node, TContext ctx)
        {
            // This forwards Enter Node for constant definitions to the shared loader transform
            // option handler.
            EnterNodeLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 210, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstantDefinition(Miberia.Ora.Sql.Ast.OraConstantDefinition node, TContext ctx)
        {
            // This forwards Exit Node for constant definitions to the shared loader transform
            // option handler.
            ExitNodeLoaderTransformOption(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraDataTypeSpec.
        /// </summary>
        [DelegateRequest(1, 211, VisitorRequest.Visit)]
        protected virtual void VisitDataTypeSpec(Miberia.Ora.Sql.Ast.OraDataTypeSpec node, TContext ctx)
        {
            // Data type specs use the compound route. Behaviour written for compound nodes in
            // general also applies here unless this method is overridden without calling the base
            // method.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraDataTypeSpec.
        /// </summary>
        [DelegateRequest(1, 211, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataTypeSpec(Miberia.Ora.Sql.Ast.OraDataTypeSpec node, TContext ctx)
        {
            // The pre-visit stage of a data type spec forwards to the compound handler's pre-visit
            // stage.
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraDataTypeSpec.
        /// </summary>
        [DelegateRequest(1, 211, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataTypeSpec(Miberia.Ora.Sql.Ast.OraDataTypeSpec node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraDataTypeSpec.
        /// </summary>
        [DelegateRequest(1, 211, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataTypeSpec(Miberia.Ora.Sql.Ast.OraDataTypeSpec node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraDataTypeSpec.
        /// </summary>
        [DelegateRequest(1, 211, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataTypeSpec(Miberia.Ora.Sql.Ast.OraDataTypeSpec node, TContext ctx)
        {
            // The Exit Node stage of a data type spec forwards to the compound handler, pairing
            // with the Enter Node forward.
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionAll.
        /// </summary>
        [DelegateRequest(1, 212, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionAll(Miberia.Ora.Sql.Ast.OraFieldDefinitionAll node, TContext ctx)
        {
            // Every field definition variant below routes to the same FieldDefinitionsItem
            // handler. Overriding VisitFieldDefinitionsItem once covers all of them, including the
            // All, Csv, DateFormat, DelimSpec, IgnoreChars, Missing, Nullif, Reject and TrimSpec
            // variants.
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionAll.
        /// </summary>
        [DelegateRequest(1, 212, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionAll(Miberia.Ora.Sql.Ast.OraFieldDefinitionAll node, TContext ctx)
        {
            // Each stage of a field definition variant forwards to the matching
            // FieldDefinitionsItem stage. An override here that skips the base call removes only
            // this variant and only this stage from the shared handling.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionAll.
        /// </summary>
        [DelegateRequest(1, 212, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionAll(Miberia.Ora.Sql.Ast.OraFieldDefinitionAll node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionAll.
        /// </summary>
        [DelegateRequest(1, 212, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionAll(Miberia.Ora.Sql.Ast.OraFieldDefinitionAll node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionAll.
        /// </summary>
        [DelegateRequest(1, 212, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionAll(Miberia.Ora.Sql.Ast.OraFieldDefinitionAll node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv.
        /// </summary>
        [DelegateRequest(1, 213, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionCsv(Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv.
        /// </summary>
        [DelegateRequest(1, 213, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionCsv(Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv node, TContext ctx)
        {
            // The Csv variant keeps the same stage on the FieldDefinitionsItem route as the other
            // field definition variants.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv.
        /// </summary>
        [DelegateRequest(1, 213, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionCsv(Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv.
        /// </summary>
        [DelegateRequest(1, 213, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionCsv(Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv.
        /// </summary>
        [DelegateRequest(1, 213, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionCsv(Miberia.Ora.Sql.Ast.OraFieldDefinitionCsv node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat.
        /// </summary>
        [DelegateRequest(1, 214, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionDateFormat(Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat.
        /// </summary>
        [DelegateRequest(1, 214, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionDateFormat(Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat node, TContext ctx)
        {
            // The DateFormat variant forwards pre-visit to the shared FieldDefinitionsItem
            // handler.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat.
        /// </summary>
        [DelegateRequest(1, 214, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionDateFormat(Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat.
        /// </summary>
        [DelegateRequest(1, 214, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionDateFormat(Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat.
        /// </summary>
        [DelegateRequest(1, 214, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionDateFormat(Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionDelimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionDelimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec node, TContext ctx)
        {
            // The DelimSpec variant forwards pre-visit to the shared FieldDefinitionsItem handler.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionDelimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionDelimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec.
        /// </summary>
        [DelegateRequest(1, 215, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionDelimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars.
        /// </summary>
        [DelegateRequest(1, 216, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionIgnoreChars(Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars.
        /// </summary>
        [DelegateRequest(1, 216, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionIgnoreChars(Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars node, TContext ctx)
        {
            // The IgnoreChars variant forwards pre-visit to the shared FieldDefinitionsItem
            // handler.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars.
        /// </summary>
        [DelegateRequest(1, 216, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionIgnoreChars(Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars.
        /// </summary>
        [DelegateRequest(1, 216, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionIgnoreChars(Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars.
        /// </summary>
        [DelegateRequest(1, 216, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionIgnoreChars(Miberia.Ora.Sql.Ast.OraFieldDefinitionIgnoreChars node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionMissing(Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionMissing(Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing node, TContext ctx)
        {
            // The Missing variant forwards pre-visit to the shared FieldDefinitionsItem handler.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionMissing(Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionMissing(Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionMissing(Miberia.Ora.Sql.Ast.OraFieldDefinitionMissing node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionNullif(Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionNullif(Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif node, TContext ctx)
        {
            // The Nullif variant forwards pre-visit to the shared FieldDefinitionsItem handler.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionNullif(Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionNullif(Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionNullif(Miberia.Ora.Sql.Ast.OraFieldDefinitionNullif node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionReject.
        /// </summary>
        [DelegateRequest(1, 219, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionReject(Miberia.Ora.Sql.Ast.OraFieldDefinitionReject node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionReject.
        /// </summary>
        [DelegateRequest(1, 219, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionReject(Miberia.Ora.Sql.Ast.OraFieldDefinitionReject node, TContext ctx)
        {
            // The Reject variant forwards pre-visit to the shared FieldDefinitionsItem handler.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionReject.
        /// </summary>
        [DelegateRequest(1, 219, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionReject(Miberia.Ora.Sql.Ast.OraFieldDefinitionReject node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionReject.
        /// </summary>
        [DelegateRequest(1, 219, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionReject(Miberia.Ora.Sql.Ast.OraFieldDefinitionReject node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionReject.
        /// </summary>
        [DelegateRequest(1, 219, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionReject(Miberia.Ora.Sql.Ast.OraFieldDefinitionReject node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitions.
        /// </summary>
        [DelegateRequest(1, 220, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitions(Miberia.Ora.Sql.Ast.OraFieldDefinitions node, TContext ctx)
        {
            // The field definitions container is routed to the compound handler, not to the
            // FieldDefinitionsItem handler used by its items. A subclass overriding only
            // VisitFieldDefinitionsItem will not see this container node.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitions.
        /// </summary>
        [DelegateRequest(1, 220, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitions(Miberia.Ora.Sql.Ast.OraFieldDefinitions node, TContext ctx)
        {
            // The container's pre-visit stage goes to the compound handler, not to the item
            // handler.
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitions.
        /// </summary>
        [DelegateRequest(1, 220, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitions(Miberia.Ora.Sql.Ast.OraFieldDefinitions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitions.
        /// </summary>
        [DelegateRequest(1, 220, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitions(Miberia.Ora.Sql.Ast.OraFieldDefinitions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitions.
        /// </summary>
        [DelegateRequest(1, 220, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitions(Miberia.Ora.Sql.Ast.OraFieldDefinitions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec.
        /// </summary>
        [DelegateRequest(1, 221, VisitorRequest.Visit)]
        protected virtual void VisitFieldDefinitionTrimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec node, TContext ctx)
        {
            VisitFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec.
        /// </summary>
        [DelegateRequest(1, 221, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDefinitionTrimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec node, TContext ctx)
        {
            // The TrimSpec variant forwards pre-visit to the shared FieldDefinitionsItem handler.
            BeforeChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec.
        /// </summary>
        [DelegateRequest(1, 221, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDefinitionTrimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec node, TContext ctx)
        {
            AfterChildrenFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec.
        /// </summary>
        [DelegateRequest(1, 221, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDefinitionTrimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec node, TContext ctx)
        {
            EnterNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec.
        /// </summary>
        [DelegateRequest(1, 221, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDefinitionTrimSpec(Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec node, TContext ctx)
        {
            ExitNodeFieldDefinitionsItem(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldList.
        /// </summary>
        [DelegateRequest(1, 222, VisitorRequest.Visit)]
        protected virtual void VisitFieldList(Miberia.Ora.Sql.Ast.OraFieldList node, TContext ctx)
        {
            // The field list uses the compound route. Its item and position spec nodes take the
            // same route, so a compound-level override sees the list and each of its parts as
            // separate calls.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldList.
        /// </summary>
        [DelegateRequest(1, 222, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldList(Miberia.Ora.Sql.Ast.OraFieldList node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldList.
        /// </summary>
        [DelegateRequest(1, 222, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldList(Miberia.Ora.Sql.Ast.OraFieldList node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldList.
        /// </summary>
        [DelegateRequest(1, 222, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldList(Miberia.Ora.Sql.Ast.OraFieldList node, TContext ctx)
        {
            // Enter Node for the field list forwards to the compound handler.
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldList.
        /// </summary>
        [DelegateRequest(1, 222, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldList(Miberia.Ora.Sql.Ast.OraFieldList node, TContext ctx)
        {
            // Exit Node for the field list forwards to the compound handler, pairing with the
            // Enter Node forward.
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldListItem.
        /// </summary>
        [DelegateRequest(1, 223, VisitorRequest.Visit)]
        protected virtual void VisitFieldListItem(Miberia.Ora.Sql.Ast.OraFieldListItem node, TContext ctx)
        {
            // Field list items use the compound route, the same as their parent list.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldListItem.
        /// </summary>
        [DelegateRequest(1, 223, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldListItem(Miberia.Ora.Sql.Ast.OraFieldListItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldListItem.
        /// </summary>
        [DelegateRequest(1, 223, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldListItem(Miberia.Ora.Sql.Ast.OraFieldListItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldListItem.
        /// </summary>
        [DelegateRequest(1, 223, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldListItem(Miberia.Ora.Sql.Ast.OraFieldListItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldListItem.
        /// </summary>
        [DelegateRequest(1, 223, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldListItem(Miberia.Ora.Sql.Ast.OraFieldListItem node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldListPosSpec.
        /// </summary>
        [DelegateRequest(1, 224, VisitorRequest.Visit)]
        protected virtual void VisitFieldListPosSpec(Miberia.Ora.Sql.Ast.OraFieldListPosSpec node, TContext ctx)
        {
            // Position specs of a field list use the compound route. A subclass that needs
            // position-specific logic must override this method, because the compound handler
            // receives every compound node.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldListPosSpec.
        /// </summary>
        [DelegateRequest(1, 224, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldListPosSpec(Miberia.Ora.Sql.Ast.OraFieldListPosSpec node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldListPosSpec.
        /// </summary>
        [DelegateRequest(1, 224, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldListPosSpec(Miberia.Ora.Sql.Ast.OraFieldListPosSpec node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldListPosSpec.
        /// </summary>
        [DelegateRequest(1, 224, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldListPosSpec(Miberia.Ora.Sql.Ast.OraFieldListPosSpec node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldListPosSpec.
        /// </summary>
        [DelegateRequest(1, 224, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldListPosSpec(Miberia.Ora.Sql.Ast.OraFieldListPosSpec node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 225, VisitorRequest.Visit)]
        protected virtual void VisitFieldOrConstantDefinition(Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition node, TContext ctx)
        {
            // Field-or-constant definitions take the compound route. The concat and constant
            // definitions above take the loader transform option route instead, so the two groups
            // reach different general handlers.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 225, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldOrConstantDefinition(Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 225, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldOrConstantDefinition(Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter Node request for Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 225, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldOrConstantDefinition(Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit Node request for Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition.
        /// </summary>
        [DelegateRequest(1, 225, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldOrConstantDefinition(Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Visit request for Miberia.Ora.Sql.Ast.OraFieldRangeCondition.
        /// </summary>
        [DelegateRequest(1, 226, VisitorRequest.Visit)]
        protected virtual void VisitFieldRangeCondition(Miberia.Ora.Sql.Ast.OraFieldRangeCondition node, TContext ctx)
        {
            // Range conditions are the only nodes in this group routed to the expression handlers.
            // A subclass that rewrites or inspects expressions generically will also receive field
            // range conditions at every stage. Code in VisitExpr must not assume the node came
            // from a general SQL expression.
            VisitExpr(node, ctx);
        }
        
        /// <summary>
        /// Pre-Visit request for Miberia.Ora.Sql.Ast.OraFieldRangeCondition.
        /// </summary>
        [DelegateRequest(1, 226, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldRangeCondition(Miberia.Ora.Sql.Ast.OraFieldRangeCondition node, TContext ctx)
        {
            // This forwards to the same stage of the expression handler. If a subclass overrides
            // BeforeChildrenExpr and not this method, range conditions still reach that override.
            // Overriding this method without calling the base method makes range conditions skip
            // it.
            BeforeChildrenExpr(node, ctx);
        }
        
        /// <summary>
        /// Post-Visit request for Miberia.Ora.Sql.Ast.OraFieldRangeCondition.
        /// </summary>
        [DelegateRequest(1, 226, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldRangeCondition(Miberia.Ora.Sql.Ast.OraFieldRangeCondition node, TContext ctx)
        {
            // This is the last stage listed for range conditions. Unlike the other node kinds
            // here, no Enter Node or Exit Node request is declared for this node kind, so those
            // stages have no range-condition-specific hook in this class.
            AfterChildrenExpr(node, ctx);
        }
    }
}
#pragma warning restore
