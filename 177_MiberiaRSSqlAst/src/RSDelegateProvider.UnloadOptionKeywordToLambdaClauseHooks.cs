/*
 * Supplies the RS dialect's default visitor hooks for a run of node types: type alias and unload
 * option keywords, copy, catalog, datashare, isolation level and sharing clauses, external
 * functions and lambda clauses. Each hook is a protected virtual method tagged with
 * DelegateRequest. The tag names the visitor request the hook answers (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode). Apart from the Visit hooks, it also carries a pair of
 * numbers shared by every hook of the same node type. The hooks do no work of their own: each
 * passes the node and the TContext, unchanged, to a more general handler such as the keyword,
 * compound, statement, data definition or create function hook for the same request. A subclass
 * therefore gets that category's handling until it overrides the specific hook.
 */
using Miberia.Pg.Sql.Ast;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
namespace Miberia.RS.Sql.Ast
{
    public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        /// <summary>
        /// On entry, a type alias keyword goes to a routine with the Base suffix rather than to a
        /// category hook. An override that still wants the default handling can call that routine
        /// before or after its own work; one that skips the call drops it entirely.
        /// </summary>
        [DelegateRequest(2, 171, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword( RSTypeAliasKeyword node,  TContext ctx)
        {
            EnterNodeTypeAliasKeywordBase(node, ctx);
        
        }

        /// <summary>
        /// Exit mirrors entry and uses the same numbers, 2 and 171. If one side is changed without
        /// the other, a type alias keyword is opened and closed by different logic.
        /// </summary>
        [DelegateRequest(2, 171, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword( RSTypeAliasKeyword node,  TContext ctx)
        {
            ExitNodeTypeAliasKeywordBase(node, ctx);
        
        }
        
        /// <summary>
        /// The unload option keyword is handled as an ordinary keyword: each of its hooks forwards
        /// to the keyword hook for the same request. This Visit tag has no numbers, while the phase
        /// hooks below all use 2 and 172.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitUnloadOptionKeyword( RSUnloadOptionKeyword node,  TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// The node can be passed upward unchanged because it is accepted wherever a keyword is
        /// expected. Overriding only this phase leaves the other phases on the keyword handling.
        /// </summary>
        [DelegateRequest(2, 172, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnloadOptionKeyword( RSUnloadOptionKeyword node,  TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, 172, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnloadOptionKeyword( RSUnloadOptionKeyword node,  TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Entry and exit forward separately, so work the keyword hooks pair across EnterNode and
        /// ExitNode stays paired only if both are left alone or both are overridden.
        /// </summary>
        [DelegateRequest(2, 172, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnloadOptionKeyword( RSUnloadOptionKeyword node,  TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, 172, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnloadOptionKeyword( RSUnloadOptionKeyword node,  TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        
        /// <summary>
        /// The yes-or-no keyword follows the same keyword route. Its numbers, 2 and 173, come right
        /// after the 172 used by the unload option keyword. A new node type needs its own pair;
        /// reusing a taken pair would tag two types' hooks alike.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitYesOrNoKeyword( RSYesOrNoKeyword node,  TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// Only the second number differs from the neighbouring keyword's hooks. The first stays 2
        /// across every tagged hook in this document.
        /// </summary>
        [DelegateRequest(2, 173, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenYesOrNoKeyword( RSYesOrNoKeyword node,  TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, 173, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenYesOrNoKeyword( RSYesOrNoKeyword node,  TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, 173, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeYesOrNoKeyword( RSYesOrNoKeyword node,  TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, 173, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeYesOrNoKeyword( RSYesOrNoKeyword node,  TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        
        /// <summary>
        /// The copy column list is routed as a compound node, so generic compound handling sees it
        /// by default. From here the second tag number restarts at 20 and rises by one per node
        /// type, up to 33 for the lambda clause.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCopyColumnList( RSCopyColumnList node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren and AfterChildren hooks go to their compound counterparts. An
        /// override that drops the base call leaves compound-wide handling undone for the children
        /// of this node only.
        /// </summary>
        [DelegateRequest(2, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyColumnList( RSCopyColumnList node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyColumnList( RSCopyColumnList node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyColumnList( RSCopyColumnList node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyColumnList( RSCopyColumnList node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The copy format node takes the compound route under 2 and 21, like the column list
        /// before it.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCopyFormat( RSCopyFormat node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyFormat( RSCopyFormat node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyFormat( RSCopyFormat node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyFormat( RSCopyFormat node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyFormat( RSCopyFormat node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Unlike its copy siblings, the from-location node goes to the statement hooks rather than
        /// the compound ones. Statement handlers, not compound handlers, see it by default. Moving
        /// it to another category means changing all five forwards together.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCopyFromLocation( RSCopyFromLocation node,  TContext ctx)
        {
            VisitStat(node, ctx);
        }

        /// <summary>
        /// Before and after its children, the statement handling runs for this node, so anything
        /// the statement hooks keep in ctx also applies to it.
        /// </summary>
        [DelegateRequest(2, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyFromLocation( RSCopyFromLocation node,  TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyFromLocation( RSCopyFromLocation node,  TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyFromLocation( RSCopyFromLocation node,  TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyFromLocation( RSCopyFromLocation node,  TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
        
        /// <summary>
        /// The copy option node is a compound under 2 and 23, so option lists reach compound
        /// handling one node at a time.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCopyOption( RSCopyOption node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyOption( RSCopyOption node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyOption( RSCopyOption node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyOption( RSCopyOption node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyOption( RSCopyOption node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The catalog schema attribute takes the compound route under 2 and 24. Overriding its
        /// Visit hook alone bypasses VisitCompound just for this node type.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCatalogSchemaAttribute( RSCatalogSchemaAttribute node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCatalogSchemaAttribute( RSCatalogSchemaAttribute node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCatalogSchemaAttribute( RSCatalogSchemaAttribute node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCatalogSchemaAttribute( RSCatalogSchemaAttribute node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCatalogSchemaAttribute( RSCatalogSchemaAttribute node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The FromARN attribute is a compound under 2 and 25. Its five hooks forward in exactly
        /// the pattern the attribute above uses.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitFromARNAttribute( RSFromARNAttribute node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromARNAttribute( RSFromARNAttribute node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromARNAttribute( RSFromARNAttribute node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromARNAttribute( RSFromARNAttribute node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromARNAttribute( RSFromARNAttribute node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The datashare-sourced attribute is a compound under 2 and 26. It is handled like the
        /// other catalog attributes, not like the datashare statement further down.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitFromDatashareAttribute( RSFromDatashareAttribute node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromDatashareAttribute( RSFromDatashareAttribute node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromDatashareAttribute( RSFromDatashareAttribute node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromDatashareAttribute( RSFromDatashareAttribute node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromDatashareAttribute( RSFromDatashareAttribute node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The isolation level attribute is a compound under 2 and 27. Its value is not inspected
        /// here; any check on it belongs in an override.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitIsolationLevelAttribute( RSIsolationLevelAttribute node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationLevelAttribute( RSIsolationLevelAttribute node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationLevelAttribute( RSIsolationLevelAttribute node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationLevelAttribute( RSIsolationLevelAttribute node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationLevelAttribute( RSIsolationLevelAttribute node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Creating a datashare is routed as data definition language, not as a compound. Handlers
        /// written for DDL statements therefore see it by default, under 2 and 28.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCreateDataShare( RSCreateDataShare node,  TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// Its children get the DDL before and after handling. The clauses below, such as the
        /// managed-by and public-accessible clauses, are compounds in their own right, so inside
        /// this statement they take the compound route.
        /// </summary>
        [DelegateRequest(2, 28, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDataShare( RSCreateDataShare node,  TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDataShare( RSCreateDataShare node,  TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDataShare( RSCreateDataShare node,  TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDataShare( RSCreateDataShare node,  TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }
        
        /// <summary>
        /// The managed-by clause is a compound under 2 and 29, with no handling specific to its
        /// owner.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitManagedByClause( RSManagedByClause node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenManagedByClause( RSManagedByClause node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenManagedByClause( RSManagedByClause node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeManagedByClause( RSManagedByClause node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeManagedByClause( RSManagedByClause node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// The public-accessible clause is a compound under 2 and 30. Its hooks only forward, so
        /// the yes-or-no keyword inside it, if present, is reached through the keyword route above.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitSetPublicAccessibleClause( RSSetPublicAccessibleClause node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetPublicAccessibleClause( RSSetPublicAccessibleClause node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetPublicAccessibleClause( RSSetPublicAccessibleClause node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetPublicAccessibleClause( RSSetPublicAccessibleClause node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 30, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetPublicAccessibleClause( RSSetPublicAccessibleClause node,  TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// An external function statement reuses the create function hooks, under 2 and 31. By
        /// default it is treated exactly like plain function creation, and an override here affects
        /// only the external form.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalFunction( RSCreateExternalFunction node,  TContext ctx)
        {
            VisitCreateFunction(node, ctx);
        }

        /// <summary>
        /// The node is accepted by the create function hooks as-is, so any state those hooks keep
        /// in ctx while a function is being created also applies to external functions.
        /// </summary>
        [DelegateRequest(2, 31, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalFunction( RSCreateExternalFunction node,  TContext ctx)
        {
            BeforeChildrenCreateFunction(node, ctx);
        }

        [DelegateRequest(2, 31, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalFunction( RSCreateExternalFunction node,  TContext ctx)
        {
            AfterChildrenCreateFunction(node, ctx);
        }

        [DelegateRequest(2, 31, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalFunction( RSCreateExternalFunction node,  TContext ctx)
        {
            EnterNodeCreateFunction(node, ctx);
        }

        [DelegateRequest(2, 31, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalFunction( RSCreateExternalFunction node,  TContext ctx)
        {
            ExitNodeCreateFunction(node, ctx);
        }
        
        /// <summary>
        /// The start part of an external function maps to the create function start hooks under 2
        /// and 32. It stays in step with the statement above, which maps to create function.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalFunctionStart( RSCreateExternalFunctionStart node,  TContext ctx)
        {
            VisitCreateFunctionStart(node, ctx);
        }

        /// <summary>
        /// Overriding the statement's hooks while keeping these, or the reverse, splits one
        /// external function between custom and default handling.
        /// </summary>
        [DelegateRequest(2, 32, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalFunctionStart( RSCreateExternalFunctionStart node,  TContext ctx)
        {
            BeforeChildrenCreateFunctionStart(node, ctx);
        }

        [DelegateRequest(2, 32, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalFunctionStart( RSCreateExternalFunctionStart node,  TContext ctx)
        {
            AfterChildrenCreateFunctionStart(node, ctx);
        }

        [DelegateRequest(2, 32, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalFunctionStart( RSCreateExternalFunctionStart node,  TContext ctx)
        {
            EnterNodeCreateFunctionStart(node, ctx);
        }

        [DelegateRequest(2, 32, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalFunctionStart( RSCreateExternalFunctionStart node,  TContext ctx)
        {
            ExitNodeCreateFunctionStart(node, ctx);
        }
        
        /// <summary>
        /// The lambda clause is a compound under 2 and 33. Its Visit hook, like all the others
        /// here, has no numbers in its tag.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitLambdaClause( RSLambdaClause node,  TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren pass to compound handling, so the clause's parts are
        /// treated like those of any other compound.
        /// </summary>
        [DelegateRequest(2, 33, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLambdaClause( RSLambdaClause node,  TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 33, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLambdaClause( RSLambdaClause node,  TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry uses the same compound routing as the other clauses. An override that still calls
        /// EnterNodeCompound keeps the default and can add its own work around it.
        /// </summary>
        [DelegateRequest(2, 33, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLambdaClause( RSLambdaClause node,  TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
    }
}
