/*
 * Routes visitor callbacks for a run of Oracle PL/SQL and SQL syntax node types to more general
 * handlers, as one partial slice of an abstract generic delegate provider. The handlers for one
 * node type share a pair of DelegateRequest attribute values and differ only in their
 * VisitorRequest stage. Each handler passes its node and context on unchanged to the same-named
 * stage of one category handler: the PlTypeDefinition family, the PlPragma family or the Compound
 * family. This slice keeps no state of its own, so anything a traversal gathers travels in the
 * TContext argument. Subclasses change behaviour for one node type by overriding its handler, or
 * for a whole family by overriding the category handler.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [DelegateProviderRoot(1, 1328)]
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The three OraPlAssociateArrayIndexByClause handlers here forward to the Compound
        /// handlers of the same stage. That clause is therefore handled as a generic compound node
        /// unless a subclass overrides one of them. In this file every method's name prefix matches
        /// the VisitorRequest in its attribute, so keep the two in agreement when adding or
        /// renaming a handler.
        /// </summary>
        [DelegateRequest(1, 1022, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlAssociateArrayIndexByClause(OraPlAssociateArrayIndexByClause node, TContext ctx)
        {
            // The node is passed on as its own type, so this call compiles only while
            // OraPlAssociateArrayIndexByClause converts to the parameter type that
            // AfterChildrenCompound declares. Changing that node's base type can break this line
            // and every similar forwarding call below.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Each stage passes its ctx argument along unchanged. Any state that a subclass pairs
        /// between EnterNode and ExitNode for this clause must therefore live in TContext, since
        /// this slice has no fields to hold it.
        /// </summary>
        [DelegateRequest(1, 1022, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlAssociateArrayIndexByClause(OraPlAssociateArrayIndexByClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1022, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlAssociateArrayIndexByClause(OraPlAssociateArrayIndexByClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Collection type definitions go to the PlTypeDefinition handlers rather than straight to
        /// Compound, as do the record, ref cursor and subtype definitions further down. An override
        /// of VisitPlTypeDefinition therefore reaches all four of these node types at once. Nothing
        /// here calls the Compound handlers for them directly, so whether compound handling also
        /// runs depends on the PlTypeDefinition handlers.
        /// </summary>
        [DelegateRequest(1, 1023, VisitorRequest.Visit)]
        protected virtual void VisitPlCollectionTypeDefinition(OraPlCollectionTypeDefinition node, TContext ctx)
        {
            // A subclass override of this method that does not call the inherited version skips
            // VisitPlTypeDefinition for collection definitions only. The other three type
            // definition kinds still reach it through their own handlers.
            VisitPlTypeDefinition(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren for collection definitions map to the type-definition
        /// family's stages of the same name. No handler in this slice redirects a stage to a
        /// different stage, so a category override sees each node at exactly the stage it was
        /// dispatched for.
        /// </summary>
        [DelegateRequest(1, 1023, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCollectionTypeDefinition(OraPlCollectionTypeDefinition node, TContext ctx)
        {
            BeforeChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1023, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCollectionTypeDefinition(OraPlCollectionTypeDefinition node, TContext ctx)
        {
            AfterChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1023, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCollectionTypeDefinition(OraPlCollectionTypeDefinition node, TContext ctx)
        {
            EnterNodePlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1023, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCollectionTypeDefinition(OraPlCollectionTypeDefinition node, TContext ctx)
        {
            ExitNodePlTypeDefinition(node, ctx);
        }

        /// <summary>
        /// OraPlFieldDefinition differs from the type definitions around it because it is routed to
        /// the Compound handlers. Behaviour added by overriding the PlTypeDefinition family does
        /// not apply to field definitions.
        /// </summary>
        [DelegateRequest(1, 1024, VisitorRequest.Visit)]
        protected virtual void VisitPlFieldDefinition(OraPlFieldDefinition node, TContext ctx)
        {
            // Because this calls VisitCompound directly, a subclass's override of
            // VisitPlTypeDefinition is not reached for field definitions through this handler.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1024, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlFieldDefinition(OraPlFieldDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1024, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlFieldDefinition(OraPlFieldDefinition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1024, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlFieldDefinition(OraPlFieldDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1024, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlFieldDefinition(OraPlFieldDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Record type definitions forward every stage to the PlTypeDefinition family, the same way
        /// collection definitions do. To give records their own behaviour at one stage, override
        /// just that handler and call the inherited method if the shared type-definition handling
        /// is still wanted.
        /// </summary>
        [DelegateRequest(1, 1025, VisitorRequest.Visit)]
        protected virtual void VisitPlRecordTypeDefinition(OraPlRecordTypeDefinition node, TContext ctx)
        {
            VisitPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1025, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlRecordTypeDefinition(OraPlRecordTypeDefinition node, TContext ctx)
        {
            BeforeChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1025, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlRecordTypeDefinition(OraPlRecordTypeDefinition node, TContext ctx)
        {
            AfterChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1025, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlRecordTypeDefinition(OraPlRecordTypeDefinition node, TContext ctx)
        {
            EnterNodePlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1025, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlRecordTypeDefinition(OraPlRecordTypeDefinition node, TContext ctx)
        {
            ExitNodePlTypeDefinition(node, ctx);
        }

        /// <summary>
        /// Ref cursor type definitions also forward each stage to PlTypeDefinition with the same
        /// node and context objects. Anything the category handler records in ctx for one type
        /// definition kind is therefore recorded the same way for this one.
        /// </summary>
        [DelegateRequest(1, 1026, VisitorRequest.Visit)]
        protected virtual void VisitPlRefCursorTypeDefinition(OraPlRefCursorTypeDefinition node, TContext ctx)
        {
            VisitPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1026, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlRefCursorTypeDefinition(OraPlRefCursorTypeDefinition node, TContext ctx)
        {
            BeforeChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1026, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlRefCursorTypeDefinition(OraPlRefCursorTypeDefinition node, TContext ctx)
        {
            AfterChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1026, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlRefCursorTypeDefinition(OraPlRefCursorTypeDefinition node, TContext ctx)
        {
            EnterNodePlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1026, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlRefCursorTypeDefinition(OraPlRefCursorTypeDefinition node, TContext ctx)
        {
            ExitNodePlTypeDefinition(node, ctx);
        }

        /// <summary>
        /// Subtype definitions are the fourth type definition kind in this slice to share the
        /// PlTypeDefinition handlers. Overriding one of these five methods without calling the
        /// inherited one detaches subtypes alone from that family's stage.
        /// </summary>
        [DelegateRequest(1, 1027, VisitorRequest.Visit)]
        protected virtual void VisitPlSubtypeDefinition(OraPlSubtypeDefinition node, TContext ctx)
        {
            VisitPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1027, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlSubtypeDefinition(OraPlSubtypeDefinition node, TContext ctx)
        {
            BeforeChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1027, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlSubtypeDefinition(OraPlSubtypeDefinition node, TContext ctx)
        {
            AfterChildrenPlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1027, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlSubtypeDefinition(OraPlSubtypeDefinition node, TContext ctx)
        {
            EnterNodePlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1027, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlSubtypeDefinition(OraPlSubtypeDefinition node, TContext ctx)
        {
            ExitNodePlTypeDefinition(node, ctx);
        }

        [DelegateRequest(1, 1028, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaAutonomousTransaction(OraPlPragmaAutonomousTransaction node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1028, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaAutonomousTransaction(OraPlPragmaAutonomousTransaction node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1028, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaAutonomousTransaction(OraPlPragmaAutonomousTransaction node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1028, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaAutonomousTransaction(OraPlPragmaAutonomousTransaction node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1028, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaAutonomousTransaction(OraPlPragmaAutonomousTransaction node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1029, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaCoverage(OraPlPragmaCoverage node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1029, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaCoverage(OraPlPragmaCoverage node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1029, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaCoverage(OraPlPragmaCoverage node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1029, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaCoverage(OraPlPragmaCoverage node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1029, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaCoverage(OraPlPragmaCoverage node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1030, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaDeprecate(OraPlPragmaDeprecate node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1030, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaDeprecate(OraPlPragmaDeprecate node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1030, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaDeprecate(OraPlPragmaDeprecate node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1030, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaDeprecate(OraPlPragmaDeprecate node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1030, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaDeprecate(OraPlPragmaDeprecate node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1031, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaExceptionInit(OraPlPragmaExceptionInit node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1031, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaExceptionInit(OraPlPragmaExceptionInit node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1031, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaExceptionInit(OraPlPragmaExceptionInit node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1031, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaExceptionInit(OraPlPragmaExceptionInit node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1031, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaExceptionInit(OraPlPragmaExceptionInit node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1032, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaInline(OraPlPragmaInline node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1032, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaInline(OraPlPragmaInline node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1032, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaInline(OraPlPragmaInline node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1032, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaInline(OraPlPragmaInline node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1032, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaInline(OraPlPragmaInline node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1033, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaRestrictReferences(OraPlPragmaRestrictReferences node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1033, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaRestrictReferences(OraPlPragmaRestrictReferences node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1033, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaRestrictReferences(OraPlPragmaRestrictReferences node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1033, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaRestrictReferences(OraPlPragmaRestrictReferences node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1033, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaRestrictReferences(OraPlPragmaRestrictReferences node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1034, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaSeriallyReusable(OraPlPragmaSeriallyReusable node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1034, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaSeriallyReusable(OraPlPragmaSeriallyReusable node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1034, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaSeriallyReusable(OraPlPragmaSeriallyReusable node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1034, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaSeriallyReusable(OraPlPragmaSeriallyReusable node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1034, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaSeriallyReusable(OraPlPragmaSeriallyReusable node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1035, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaSuppressesWarning(OraPlPragmaSuppressesWarning node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1035, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaSuppressesWarning(OraPlPragmaSuppressesWarning node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1035, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaSuppressesWarning(OraPlPragmaSuppressesWarning node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1035, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaSuppressesWarning(OraPlPragmaSuppressesWarning node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1035, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaSuppressesWarning(OraPlPragmaSuppressesWarning node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1036, VisitorRequest.Visit)]
        protected virtual void VisitPlPragmaUdf(OraPlPragmaUdf node, TContext ctx)
        {
            VisitPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1036, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragmaUdf(OraPlPragmaUdf node, TContext ctx)
        {
            BeforeChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1036, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragmaUdf(OraPlPragmaUdf node, TContext ctx)
        {
            AfterChildrenPlPragma(node, ctx);
        }

        [DelegateRequest(1, 1036, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragmaUdf(OraPlPragmaUdf node, TContext ctx)
        {
            EnterNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1036, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragmaUdf(OraPlPragmaUdf node, TContext ctx)
        {
            ExitNodePlPragma(node, ctx);
        }

        [DelegateRequest(1, 1037, VisitorRequest.Visit)]
        protected virtual void VisitRestrictReferencePragmaMode(OraRestrictReferencePragmaMode node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1037, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestrictReferencePragmaMode(OraRestrictReferencePragmaMode node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1037, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestrictReferencePragmaMode(OraRestrictReferencePragmaMode node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1037, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestrictReferencePragmaMode(OraRestrictReferencePragmaMode node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1037, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestrictReferencePragmaMode(OraRestrictReferencePragmaMode node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraQueryOrCapacityHighOrLowStatement takes the Compound route at every stage. Its
        /// behaviour therefore changes whenever the shared compound handlers are overridden, unless
        /// these handlers are overridden too.
        /// </summary>
        [DelegateRequest(1, 1038, VisitorRequest.Visit)]
        protected virtual void VisitQueryOrCapacityHighOrLowStatement(OraQueryOrCapacityHighOrLowStatement node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1038, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQueryOrCapacityHighOrLowStatement(OraQueryOrCapacityHighOrLowStatement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1038, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQueryOrCapacityHighOrLowStatement(OraQueryOrCapacityHighOrLowStatement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1038, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQueryOrCapacityHighOrLowStatement(OraQueryOrCapacityHighOrLowStatement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1038, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQueryOrCapacityHighOrLowStatement(OraQueryOrCapacityHighOrLowStatement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Returning clauses also forward each of the five stages to Compound. They are the last
        /// node type in this slice that relies wholly on the generic compound handling.
        /// </summary>
        [DelegateRequest(1, 1039, VisitorRequest.Visit)]
        protected virtual void VisitReturningClause(OraReturningClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1039, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturningClause(OraReturningClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1039, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturningClause(OraReturningClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1039, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturningClause(OraReturningClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1039, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturningClause(OraReturningClause node, TContext ctx)
        {
            // Like the other handlers, this one adds no work of its own before forwarding. Any
            // EnterNode and ExitNode work for returning clauses that must be paired has to be done
            // in ExitNodeCompound, in the context object or in a subclass override.
            ExitNodeCompound(node, ctx);
        }
	}
}
