/*
 * Declares, for a run of syntax-tree node kinds, the protected virtual handlers a visitor calls at
 * the phases Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each handler carries a
 * DelegateRequest attribute that pairs a number for its node kind (473 through 489 here) with the
 * phase. Its body only passes the same node and context to the same-phase handler for a more
 * general kind, such as Compound, CreateTypeDefinition or CreateTypeBaseBody. The forwarding calls
 * go through this, so overriding a general handler in a derived provider changes the result for
 * the kinds routed to it, while overriding a specific handler affects only its own kind. Some
 * chains take more than one hop, as from the 473 handlers through the 474 ones.
 */
namespace Miberia.Ora.Sql.Ast {
    using System.Diagnostics.CodeAnalysis;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;

    public abstract partial class OraDelegateProvider<TContext> : AnsiSql.AST.SqlDelegateProvider<TContext>
    {
		// OraMapOrderFunctionSpec
        [DelegateRequest(473, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMapOrderFunctionSpec(OraMapOrderFunctionSpec node, TContext ctx)
            => this.AfterChildrenSubProgramSpec(node, ctx); 
        
        /// <summary>
        /// Same two-hop route as the AfterChildren handler above: EnterNodeSubProgramSpec forwards
        /// again to EnterNodeCreateTypeElementSpecItem, so both links decide what an
        /// OraMapOrderFunctionSpec node gets on entry.
        /// </summary>
        [DelegateRequest(473, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMapOrderFunctionSpec(OraMapOrderFunctionSpec node, TContext ctx)
            => this.EnterNodeSubProgramSpec(node, ctx); 
        
        /// <summary>
        /// Traced, ExitNodeMapOrderFunctionSpec calls ExitNodeSubProgramSpec, which calls
        /// ExitNodeCreateTypeElementSpecItem. An override at either later step changes the exit
        /// behaviour here, because each call dispatches virtually through this.
        /// </summary>
        [DelegateRequest(473, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMapOrderFunctionSpec(OraMapOrderFunctionSpec node, TContext ctx)
            => this.ExitNodeSubProgramSpec(node, ctx); 
        
		// OraSubProgramSpec
        [DelegateRequest(474, VisitorRequest.Visit)]
        protected virtual void VisitSubProgramSpec(OraSubProgramSpec node, TContext ctx)
            => this.VisitCreateTypeElementSpecItem(node, ctx); 
        
        /// <summary>
        /// Number 474 is the middle link for the 473 handlers, so whatever an override puts in
        /// these OraSubProgramSpec handlers also runs for OraMapOrderFunctionSpec nodes at the
        /// phases that route here.
        /// </summary>
        [DelegateRequest(474, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubProgramSpec(OraSubProgramSpec node, TContext ctx)
            => this.BeforeChildrenCreateTypeElementSpecItem(node, ctx); 
        
        /// <summary>
        /// Reached both directly for OraSubProgramSpec nodes and from
        /// AfterChildrenMapOrderFunctionSpec, it hands the node on to the CreateTypeElementSpecItem
        /// handler for the same phase.
        /// </summary>
        [DelegateRequest(474, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubProgramSpec(OraSubProgramSpec node, TContext ctx)
            => this.AfterChildrenCreateTypeElementSpecItem(node, ctx); 
        
        /// <summary>
        /// Phases match along every chain in this file: EnterNode forwards to EnterNode, never to
        /// Visit or BeforeChildren, and likewise for the other phases.
        /// </summary>
        [DelegateRequest(474, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubProgramSpec(OraSubProgramSpec node, TContext ctx)
            => this.EnterNodeCreateTypeElementSpecItem(node, ctx); 
        
        /// <summary>
        /// This is also the exit step for OraMapOrderFunctionSpec nodes, whose ExitNode phase
        /// routes through here.
        /// </summary>
        [DelegateRequest(474, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubProgramSpec(OraSubProgramSpec node, TContext ctx)
            => this.ExitNodeCreateTypeElementSpecItem(node, ctx); 
        
		// OraCreateTypeArrayOrTableDefinition
        [DelegateRequest(475, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeArrayOrTableDefinition(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            => this.VisitCreateTypeDefinitionBody(node, ctx); 
        
        /// <summary>
        /// OraCreateTypeArrayOrTableDefinition goes to the CreateTypeDefinitionBody handlers, not
        /// to CreateTypeDefinition as the object and subtype definitions below do, so a change to
        /// one of those general handlers does not reach the other group.
        /// </summary>
        [DelegateRequest(475, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeArrayOrTableDefinition(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            => this.BeforeChildrenCreateTypeDefinitionBody(node, ctx); 
        
        /// <summary>
        /// Nothing is added before forwarding; behaviour after the children of this node comes
        /// entirely from AfterChildrenCreateTypeDefinitionBody or from an override of this method.
        /// </summary>
        [DelegateRequest(475, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeArrayOrTableDefinition(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            => this.AfterChildrenCreateTypeDefinitionBody(node, ctx); 
        
        /// <summary>
        /// Override this method instead of EnterNodeCreateTypeDefinitionBody to change entry for
        /// this node kind without altering the general handler.
        /// </summary>
        [DelegateRequest(475, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeArrayOrTableDefinition(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            => this.EnterNodeCreateTypeDefinitionBody(node, ctx); 
        
        /// <summary>
        /// Node and ctx pass through unchanged, and none of the handlers shown keeps state of its
        /// own in this class.
        /// </summary>
        [DelegateRequest(475, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeArrayOrTableDefinition(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            => this.ExitNodeCreateTypeDefinitionBody(node, ctx); 
        
		// OraCreateTypeBody
        [DelegateRequest(476, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeBody(OraCreateTypeBody node, TContext ctx)
            => this.VisitCreateTypeBaseBody(node, ctx); 
        
        /// <summary>
        /// OraCreateTypeBody and OraTypeDeclBody (number 484 below) both end at the
        /// CreateTypeBaseBody handlers, so overriding one of those shared handlers changes both
        /// kinds at that phase.
        /// </summary>
        [DelegateRequest(476, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeBody(OraCreateTypeBody node, TContext ctx)
            => this.BeforeChildrenCreateTypeBaseBody(node, ctx); 
        
        /// <summary>
        /// After the children, this forwards to AfterChildrenCreateTypeBaseBody, the same handler
        /// OraTypeDeclBody nodes reach.
        /// </summary>
        [DelegateRequest(476, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeBody(OraCreateTypeBody node, TContext ctx)
            => this.AfterChildrenCreateTypeBaseBody(node, ctx); 
        
        /// <summary>
        /// To treat OraCreateTypeBody apart from OraTypeDeclBody on entry, override this method
        /// rather than the shared base-body handler.
        /// </summary>
        [DelegateRequest(476, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeBody(OraCreateTypeBody node, TContext ctx)
            => this.EnterNodeCreateTypeBaseBody(node, ctx); 
        
        /// <summary>
        /// With no override anywhere on the chain, the exit result for this node equals that of
        /// ExitNodeCreateTypeBaseBody.
        /// </summary>
        [DelegateRequest(476, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeBody(OraCreateTypeBody node, TContext ctx)
            => this.ExitNodeCreateTypeBaseBody(node, ctx); 
        
		// OraCreateTypeObjectDefinition
        [DelegateRequest(477, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeObjectDefinition(OraCreateTypeObjectDefinition node, TContext ctx)
            => this.VisitCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// OraCreateTypeObjectDefinition and OraCreateTypeSubtypeDefinition (number 481) share the
        /// CreateTypeDefinition handlers at all five phases shown for them.
        /// </summary>
        [DelegateRequest(477, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeObjectDefinition(OraCreateTypeObjectDefinition node, TContext ctx)
            => this.BeforeChildrenCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// After the children of an object definition, the node is handed to
        /// AfterChildrenCreateTypeDefinition, just as a subtype definition is.
        /// </summary>
        [DelegateRequest(477, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeObjectDefinition(OraCreateTypeObjectDefinition node, TContext ctx)
            => this.AfterChildrenCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// Overriding EnterNodeCreateTypeDefinition changes entry for both object and subtype
        /// definitions, whereas overriding this method changes object definitions only.
        /// </summary>
        [DelegateRequest(477, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeObjectDefinition(OraCreateTypeObjectDefinition node, TContext ctx)
            => this.EnterNodeCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// No check or transformation sits between the visitor and the general exit handler.
        /// </summary>
        [DelegateRequest(477, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeObjectDefinition(OraCreateTypeObjectDefinition node, TContext ctx)
            => this.ExitNodeCreateTypeDefinition(node, ctx); 
        
		// OraCreateTypeOidClause
        [DelegateRequest(478, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeOidClause(OraCreateTypeOidClause node, TContext ctx)
            => this.VisitCompound(node, ctx); 
        
        /// <summary>
        /// OraCreateTypeOidClause falls through to the Compound handlers, the most common target
        /// here, shared with OraCreateTypeVarrayStart, OraCreateTypeVaryingArrayStart,
        /// OraTypeDeclElement, OraAllowDisallowAnySchema, OraAllowDisallowNonSchema and
        /// OraBequeath.
        /// </summary>
        [DelegateRequest(478, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeOidClause(OraCreateTypeOidClause node, TContext ctx)
            => this.BeforeChildrenCompound(node, ctx); 
        
        /// <summary>
        /// AfterChildrenCompound is the target for seven node kinds in this file, so a change there
        /// reaches all of them unless their own handler is overridden.
        /// </summary>
        [DelegateRequest(478, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeOidClause(OraCreateTypeOidClause node, TContext ctx)
            => this.AfterChildrenCompound(node, ctx); 
        
        /// <summary>
        /// Entry for an OraCreateTypeOidClause node reaches EnterNodeCompound in a single hop.
        /// </summary>
        [DelegateRequest(478, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeOidClause(OraCreateTypeOidClause node, TContext ctx)
            => this.EnterNodeCompound(node, ctx); 
        
        /// <summary>
        /// Exit mirrors entry: ExitNodeCompound receives the node unchanged.
        /// </summary>
        [DelegateRequest(478, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeOidClause(OraCreateTypeOidClause node, TContext ctx)
            => this.ExitNodeCompound(node, ctx); 
        
		// OraCreateTypeOption
        [DelegateRequest(479, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeOption(OraCreateTypeOption node, TContext ctx)
            => this.VisitCreateTypeBaseOption(node, ctx); 
        
        /// <summary>
        /// OraCreateTypeOption routes to the CreateTypeBaseOption handlers, a separate target from
        /// the StartOption handlers used by OraEditionOption.
        /// </summary>
        [DelegateRequest(479, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeOption(OraCreateTypeOption node, TContext ctx)
            => this.BeforeChildrenCreateTypeBaseOption(node, ctx); 
        
        /// <summary>
        /// After-children work goes to AfterChildrenCreateTypeBaseOption, with nothing added here.
        /// </summary>
        [DelegateRequest(479, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeOption(OraCreateTypeOption node, TContext ctx)
            => this.AfterChildrenCreateTypeBaseOption(node, ctx); 
        
        /// <summary>
        /// Override this method for entry behaviour specific to OraCreateTypeOption nodes.
        /// </summary>
        [DelegateRequest(479, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeOption(OraCreateTypeOption node, TContext ctx)
            => this.EnterNodeCreateTypeBaseOption(node, ctx); 
        
        /// <summary>
        /// The node and context are handed on to ExitNodeCreateTypeBaseOption as received.
        /// </summary>
        [DelegateRequest(479, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeOption(OraCreateTypeOption node, TContext ctx)
            => this.ExitNodeCreateTypeBaseOption(node, ctx); 
        
		// OraCreateTypeStart
        [DelegateRequest(480, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeStart(OraCreateTypeStart node, TContext ctx)
            => this.VisitCreateTypeStart((AnsiSql.AST.SqlCreateTypeStart)node, ctx); 
        
        /// <summary>
        /// The explicit cast keeps these handlers from calling themselves. The target shares this
        /// method's name, and with an OraCreateTypeStart argument, overload resolution would choose
        /// this exact-match method and recurse until the stack overflows. Casting to
        /// AnsiSql.AST.SqlCreateTypeStart selects the overload whose parameter has that type.
        /// </summary>
        [DelegateRequest(480, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeStart(OraCreateTypeStart node, TContext ctx)
            => this.BeforeChildrenCreateTypeStart((AnsiSql.AST.SqlCreateTypeStart)node, ctx); 
        
        /// <summary>
        /// The same cast is needed for the same reason; without it, AfterChildrenCreateTypeStart
        /// would call itself endlessly.
        /// </summary>
        [DelegateRequest(480, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeStart(OraCreateTypeStart node, TContext ctx)
            => this.AfterChildrenCreateTypeStart((AnsiSql.AST.SqlCreateTypeStart)node, ctx); 
        
        /// <summary>
        /// The cast only changes which overload is bound; the same node object is passed on.
        /// </summary>
        [DelegateRequest(480, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeStart(OraCreateTypeStart node, TContext ctx)
            => this.EnterNodeCreateTypeStart((AnsiSql.AST.SqlCreateTypeStart)node, ctx); 
        
        /// <summary>
        /// Exit uses the cast too, so the SqlCreateTypeStart overload of ExitNodeCreateTypeStart
        /// handles these nodes rather than this method.
        /// </summary>
        [DelegateRequest(480, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeStart(OraCreateTypeStart node, TContext ctx)
            => this.ExitNodeCreateTypeStart((AnsiSql.AST.SqlCreateTypeStart)node, ctx); 
        
		// OraCreateTypeSubtypeDefinition
        [DelegateRequest(481, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeSubtypeDefinition(OraCreateTypeSubtypeDefinition node, TContext ctx)
            => this.VisitCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// OraCreateTypeSubtypeDefinition shares its target, CreateTypeDefinition, with the 477
        /// object-definition handlers above.
        /// </summary>
        [DelegateRequest(481, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeSubtypeDefinition(OraCreateTypeSubtypeDefinition node, TContext ctx)
            => this.BeforeChildrenCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// The body is identical to the object-definition one; only the parameter type and the
        /// number 481 differ.
        /// </summary>
        [DelegateRequest(481, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeSubtypeDefinition(OraCreateTypeSubtypeDefinition node, TContext ctx)
            => this.AfterChildrenCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// Override here to give subtype definitions entry behaviour distinct from object
        /// definitions.
        /// </summary>
        [DelegateRequest(481, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeSubtypeDefinition(OraCreateTypeSubtypeDefinition node, TContext ctx)
            => this.EnterNodeCreateTypeDefinition(node, ctx); 
        
        /// <summary>
        /// Exit goes to ExitNodeCreateTypeDefinition, as for the object-definition counterpart.
        /// </summary>
        [DelegateRequest(481, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeSubtypeDefinition(OraCreateTypeSubtypeDefinition node, TContext ctx)
            => this.ExitNodeCreateTypeDefinition(node, ctx); 
        
		// OraCreateTypeVarrayStart
        [DelegateRequest(482, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeVarrayStart(OraCreateTypeVarrayStart node, TContext ctx)
            => this.VisitCompound(node, ctx); 
        
        /// <summary>
        /// OraCreateTypeVarrayStart and OraCreateTypeVaryingArrayStart (numbers 482 and 483) are
        /// routed to Compound identically at every phase shown; only their parameter types and
        /// numbers differ.
        /// </summary>
        [DelegateRequest(482, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeVarrayStart(OraCreateTypeVarrayStart node, TContext ctx)
            => this.BeforeChildrenCompound(node, ctx); 
        
        [DelegateRequest(482, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeVarrayStart(OraCreateTypeVarrayStart node, TContext ctx)
            => this.AfterChildrenCompound(node, ctx); 
        
        /// <summary>
        /// Entry for this node reaches EnterNodeCompound directly, with no intermediate handler.
        /// </summary>
        [DelegateRequest(482, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeVarrayStart(OraCreateTypeVarrayStart node, TContext ctx)
            => this.EnterNodeCompound(node, ctx); 
        
        [DelegateRequest(482, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeVarrayStart(OraCreateTypeVarrayStart node, TContext ctx)
            => this.ExitNodeCompound(node, ctx); 
        
		// OraCreateTypeVaryingArrayStart
        [DelegateRequest(483, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeVaryingArrayStart(OraCreateTypeVaryingArrayStart node, TContext ctx)
            => this.VisitCompound(node, ctx); 
        
        /// <summary>
        /// This uses the same Compound routing as the 482 handlers above, under its own number.
        /// </summary>
        [DelegateRequest(483, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeVaryingArrayStart(OraCreateTypeVaryingArrayStart node, TContext ctx)
            => this.BeforeChildrenCompound(node, ctx); 
        
        [DelegateRequest(483, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeVaryingArrayStart(OraCreateTypeVaryingArrayStart node, TContext ctx)
            => this.AfterChildrenCompound(node, ctx); 
        
        /// <summary>
        /// Overriding this method separates entry for OraCreateTypeVaryingArrayStart from
        /// OraCreateTypeVarrayStart, which the shared Compound handler cannot do on its own.
        /// </summary>
        [DelegateRequest(483, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeVaryingArrayStart(OraCreateTypeVaryingArrayStart node, TContext ctx)
            => this.EnterNodeCompound(node, ctx); 
        
        [DelegateRequest(483, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeVaryingArrayStart(OraCreateTypeVaryingArrayStart node, TContext ctx)
            => this.ExitNodeCompound(node, ctx); 
        
		// OraTypeDeclBody
        [DelegateRequest(484, VisitorRequest.Visit)]
        protected virtual void VisitTypeDeclBody(OraTypeDeclBody node, TContext ctx)
            => this.VisitCreateTypeBaseBody(node, ctx); 
        
        /// <summary>
        /// OraTypeDeclBody joins OraCreateTypeBody at the CreateTypeBaseBody handlers, so changes
        /// to those shared handlers affect both groups.
        /// </summary>
        [DelegateRequest(484, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeDeclBody(OraTypeDeclBody node, TContext ctx)
            => this.BeforeChildrenCreateTypeBaseBody(node, ctx); 
        
        [DelegateRequest(484, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeDeclBody(OraTypeDeclBody node, TContext ctx)
            => this.AfterChildrenCreateTypeBaseBody(node, ctx); 
        
        /// <summary>
        /// Entry is shared with OraCreateTypeBody through EnterNodeCreateTypeBaseBody unless this
        /// method is overridden.
        /// </summary>
        [DelegateRequest(484, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeDeclBody(OraTypeDeclBody node, TContext ctx)
            => this.EnterNodeCreateTypeBaseBody(node, ctx); 
        
        [DelegateRequest(484, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeDeclBody(OraTypeDeclBody node, TContext ctx)
            => this.ExitNodeCreateTypeBaseBody(node, ctx); 
        
		// OraTypeDeclElement
        [DelegateRequest(485, VisitorRequest.Visit)]
        protected virtual void VisitTypeDeclElement(OraTypeDeclElement node, TContext ctx)
            => this.VisitCompound(node, ctx); 
        
        /// <summary>
        /// OraTypeDeclElement goes to Compound, not to the base-body handlers its 484 neighbour
        /// uses.
        /// </summary>
        [DelegateRequest(485, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeDeclElement(OraTypeDeclElement node, TContext ctx)
            => this.BeforeChildrenCompound(node, ctx); 
        
        [DelegateRequest(485, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeDeclElement(OraTypeDeclElement node, TContext ctx)
            => this.AfterChildrenCompound(node, ctx); 
        
        /// <summary>
        /// Entry is one hop to EnterNodeCompound, with the node passed as received.
        /// </summary>
        [DelegateRequest(485, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeDeclElement(OraTypeDeclElement node, TContext ctx)
            => this.EnterNodeCompound(node, ctx); 
        
        [DelegateRequest(485, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeDeclElement(OraTypeDeclElement node, TContext ctx)
            => this.ExitNodeCompound(node, ctx); 
        
		// OraAllowDisallowAnySchema
        [DelegateRequest(486, VisitorRequest.Visit)]
        protected virtual void VisitAllowDisallowAnySchema(OraAllowDisallowAnySchema node, TContext ctx)
            => this.VisitCompound(node, ctx); 
        
        /// <summary>
        /// OraAllowDisallowAnySchema and OraAllowDisallowNonSchema (486 and 487) are routed
        /// identically to Compound at every phase.
        /// </summary>
        [DelegateRequest(486, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllowDisallowAnySchema(OraAllowDisallowAnySchema node, TContext ctx)
            => this.BeforeChildrenCompound(node, ctx); 
        
        [DelegateRequest(486, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllowDisallowAnySchema(OraAllowDisallowAnySchema node, TContext ctx)
            => this.AfterChildrenCompound(node, ctx); 
        
        [DelegateRequest(486, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllowDisallowAnySchema(OraAllowDisallowAnySchema node, TContext ctx)
            => this.EnterNodeCompound(node, ctx); 
        
        [DelegateRequest(486, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllowDisallowAnySchema(OraAllowDisallowAnySchema node, TContext ctx)
            => this.ExitNodeCompound(node, ctx); 
        
		// OraAllowDisallowNonSchema
        [DelegateRequest(487, VisitorRequest.Visit)]
        protected virtual void VisitAllowDisallowNonSchema(OraAllowDisallowNonSchema node, TContext ctx)
            => this.VisitCompound(node, ctx); 
        
        /// <summary>
        /// The handlers here differ from the 486 group only in node type and number.
        /// </summary>
        [DelegateRequest(487, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllowDisallowNonSchema(OraAllowDisallowNonSchema node, TContext ctx)
            => this.BeforeChildrenCompound(node, ctx); 
        
        [DelegateRequest(487, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllowDisallowNonSchema(OraAllowDisallowNonSchema node, TContext ctx)
            => this.AfterChildrenCompound(node, ctx); 
        
        [DelegateRequest(487, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllowDisallowNonSchema(OraAllowDisallowNonSchema node, TContext ctx)
            => this.EnterNodeCompound(node, ctx); 
        
        [DelegateRequest(487, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllowDisallowNonSchema(OraAllowDisallowNonSchema node, TContext ctx)
            => this.ExitNodeCompound(node, ctx); 
        
		// OraBequeath
        [DelegateRequest(488, VisitorRequest.Visit)]
        protected virtual void VisitBequeath(OraBequeath node, TContext ctx)
            => this.VisitCompound(node, ctx); 
        
        /// <summary>
        /// OraBequeath (number 488) is the last kind in this file that routes to Compound.
        /// </summary>
        [DelegateRequest(488, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBequeath(OraBequeath node, TContext ctx)
            => this.BeforeChildrenCompound(node, ctx); 
        
        [DelegateRequest(488, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBequeath(OraBequeath node, TContext ctx)
            => this.AfterChildrenCompound(node, ctx); 
        
        [DelegateRequest(488, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBequeath(OraBequeath node, TContext ctx)
            => this.EnterNodeCompound(node, ctx); 
        
        /// <summary>
        /// Exit forwards to ExitNodeCompound, as the other six Compound-routed kinds here do.
        /// </summary>
        [DelegateRequest(488, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBequeath(OraBequeath node, TContext ctx)
            => this.ExitNodeCompound(node, ctx); 
        
		// OraEditionOption
        [DelegateRequest(489, VisitorRequest.Visit)]
        protected virtual void VisitEditionOption(OraEditionOption node, TContext ctx)
            => this.VisitStartOption(node, ctx); 
        
        /// <summary>
        /// OraEditionOption is the only kind in this file routed to the StartOption handlers;
        /// BeforeChildren passes the node and ctx on unchanged.
        /// </summary>
        [DelegateRequest(489, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEditionOption(OraEditionOption node, TContext ctx)
            => this.BeforeChildrenStartOption(node, ctx); 
    }
}
