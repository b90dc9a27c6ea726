/*
 * Passes each traversal request for a set of JSON-related Oracle syntax tree nodes on to the
 * matching hook of a more general node kind, so these nodes get that kind's handling unless a
 * subclass overrides them. Every method is a protected virtual member of the generic partial
 * provider, carries a DelegateRequest attribute naming a VisitorRequest, and forwards its node and
 * context unchanged. The targets form chains: the varchar-with-typename, user-defined-type and
 * varchar return nodes go through the JsonValueReturnType hooks, which go on to the Compound
 * hooks. The JSON value and array aggregate function nodes go to the Expr hooks, and the
 * extra-data, missing-data and type-error nodes go to the OnMismatchValue hooks. The methods read
 * and write no fields; they only handle the node and context passed in.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// All hooks of one node type here share the attribute's second number, 702 for this type,
        /// and the number rises by one for each following type up to 719. The VisitorRequest value
        /// picks which traversal request the method answers.
        /// </summary>
        [DelegateRequest(1, 702, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectReturnVarcharWithTypename(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
        {
            // The call goes to the return-type handler rather than straight to the compound hook,
            // so an override of BeforeChildrenJsonValueReturnType also reaches this node. Passing
            // the node compiles because it converts to OraJsonValueReturnType.
            this.BeforeChildrenJsonValueReturnType(node, ctx);
        }

        /// <summary>
        /// Each request of this node is forwarded by its own method, so overriding one of these
        /// hooks changes only that request while the others keep the return-type path.
        /// </summary>
        [DelegateRequest(1, 702, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectReturnVarcharWithTypename(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
        {
            // The path is AfterChildrenJsonObjectReturnVarcharWithTypename, then
            // AfterChildrenJsonValueReturnType, then AfterChildrenCompound; a subclass may step in
            // at any of the three levels.
            this.AfterChildrenJsonValueReturnType(node, ctx);
        }

        /// <summary>
        /// This hook reaches EnterNodeCompound only through EnterNodeJsonValueReturnType, so any
        /// override of that middle method also applies here.
        /// </summary>
        [DelegateRequest(1, 702, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectReturnVarcharWithTypename(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
        {
            this.EnterNodeJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 702, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectReturnVarcharWithTypename(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
        {
            // Calling through this keeps virtual dispatch, so the subclass's version of the exit
            // handler runs, not necessarily the one in this class.
            this.ExitNodeJsonValueReturnType(node, ctx);
        }

        /// <summary>
        /// For this type and the four that follow, up to the wildcard entry, every request goes
        /// straight to a Compound hook with no intermediate handler.
        /// </summary>
        [DelegateRequest(1, 703, VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectWithUniqueKeysClause(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
        {
            // Because the call goes through this, a subclass that overrides VisitCompound also
            // changes how this clause is handled, without overriding this method.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 703, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectWithUniqueKeysClause(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
        {
            // Node and context pass through untouched; anything the compound hook records in the
            // context is recorded the same way for this clause.
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 703, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectWithUniqueKeysClause(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 703, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectWithUniqueKeysClause(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Same numbered pair as the other four hooks of this clause; only the VisitorRequest value
        /// differs.
        /// </summary>
        [DelegateRequest(1, 703, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectWithUniqueKeysClause(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The on-null clause shares its whole handling with every compound node. To give it its
        /// own behaviour, override these hooks, not the Compound ones, which would change all
        /// compound nodes.
        /// </summary>
        [DelegateRequest(1, 704, VisitorRequest.Visit)]
        protected virtual void VisitJsonOnNullClause(OraJsonOnNullClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Forwards to BeforeChildrenCompound like the matching hook of the clause above, so
        /// nothing at this level tells the two clauses apart.
        /// </summary>
        [DelegateRequest(1, 704, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonOnNullClause(OraJsonOnNullClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 704, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonOnNullClause(OraJsonOnNullClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 704, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonOnNullClause(OraJsonOnNullClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 704, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonOnNullClause(OraJsonOnNullClause node, TContext ctx)
        {
            // Overriding only this hook changes the exit step for on-null clauses alone; the other
            // four requests still take the compound path.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Key-value entries get no handling of their own at this level; all five requests go to
        /// the Compound hooks.
        /// </summary>
        [DelegateRequest(1, 705, VisitorRequest.Visit)]
        protected virtual void VisitKeyValueRegularEntry(OraKeyValueRegularEntry node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 705, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyValueRegularEntry(OraKeyValueRegularEntry node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 705, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyValueRegularEntry(OraKeyValueRegularEntry node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 705, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyValueRegularEntry(OraKeyValueRegularEntry node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 705, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyValueRegularEntry(OraKeyValueRegularEntry node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The entry with a format clause is treated exactly like the plain key-value entry above:
        /// both reach the same Compound hooks.
        /// </summary>
        [DelegateRequest(1, 706, VisitorRequest.Visit)]
        protected virtual void VisitRegularEntryWithFormatClause(OraRegularEntryWithFormatClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// A subclass that needs to handle the format clause differently has to override this hook
        /// or its siblings, since BeforeChildrenCompound sees it only as a compound node.
        /// </summary>
        [DelegateRequest(1, 706, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRegularEntryWithFormatClause(OraRegularEntryWithFormatClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 706, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRegularEntryWithFormatClause(OraRegularEntryWithFormatClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 706, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRegularEntryWithFormatClause(OraRegularEntryWithFormatClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 706, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRegularEntryWithFormatClause(OraRegularEntryWithFormatClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The wildcard entry is the last node in this run that goes directly to Compound; the next
        /// type forwards elsewhere.
        /// </summary>
        [DelegateRequest(1, 707, VisitorRequest.Visit)]
        protected virtual void VisitWildCardEntry(OraWildCardEntry node, TContext ctx)
        {
            // Dispatch through this means an override of VisitCompound in a subclass also handles
            // wildcard entries.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 707, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWildCardEntry(OraWildCardEntry node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 707, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWildCardEntry(OraWildCardEntry node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 707, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWildCardEntry(OraWildCardEntry node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 707, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWildCardEntry(OraWildCardEntry node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Unlike the clause nodes above, extra data goes to the OnMismatchValue hooks. The
        /// missing-data and type-error nodes further down use the same targets, so an override
        /// there changes all three at once.
        /// </summary>
        [DelegateRequest(1, 708, VisitorRequest.Visit)]
        protected virtual void VisitExtraData(OraExtraData node, TContext ctx)
        {
            // Passing the node to VisitOnMismatchValue compiles because it converts to that
            // method's parameter type.
            this.VisitOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 708, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtraData(OraExtraData node, TContext ctx)
        {
            this.BeforeChildrenOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 708, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtraData(OraExtraData node, TContext ctx)
        {
            this.AfterChildrenOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 708, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtraData(OraExtraData node, TContext ctx)
        {
            this.EnterNodeOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 708, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtraData(OraExtraData node, TContext ctx)
        {
            this.ExitNodeOnMismatchValue(node, ctx);
        }

        /// <summary>
        /// The JSON value function is handled as an expression: each of its five requests goes to
        /// the matching Expr hook, as the array aggregate function's hooks at the end do.
        /// </summary>
        [DelegateRequest(1, 709, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueFunction(OraJsonValueFunction node, TContext ctx)
        {
            // An override of VisitExpr in a subclass reaches this function node too, because the
            // call goes through this.
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 709, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueFunction(OraJsonValueFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 709, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueFunction(OraJsonValueFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 709, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueFunction(OraJsonValueFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 709, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueFunction(OraJsonValueFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// The on-error/on-empty clause forwards to Compound, not to OnMismatchValue, even though
        /// its name refers to error handling.
        /// </summary>
        [DelegateRequest(1, 710, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueOnErrorEmptyClause(OraJsonValueOnErrorEmptyClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 710, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueOnErrorEmptyClause(OraJsonValueOnErrorEmptyClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 710, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueOnErrorEmptyClause(OraJsonValueOnErrorEmptyClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 710, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueOnErrorEmptyClause(OraJsonValueOnErrorEmptyClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 710, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueOnErrorEmptyClause(OraJsonValueOnErrorEmptyClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The on-mismatch clause goes to the Compound hooks, while the extra-data, missing-data
        /// and type-error nodes go to OnMismatchValue. An override of the OnMismatchValue hooks
        /// therefore leaves this clause untouched.
        /// </summary>
        [DelegateRequest(1, 711, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueOnMismatchClause(OraJsonValueOnMismatchClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 711, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueOnMismatchClause(OraJsonValueOnMismatchClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 711, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueOnMismatchClause(OraJsonValueOnMismatchClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 711, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueOnMismatchClause(OraJsonValueOnMismatchClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 711, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueOnMismatchClause(OraJsonValueOnMismatchClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The list of mismatch values is also routed to Compound, so it shares nothing at this
        /// level with the OnMismatchValue nodes it is named after.
        /// </summary>
        [DelegateRequest(1, 712, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueOnMismatchValues(OraJsonValueOnMismatchValues node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 712, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueOnMismatchValues(OraJsonValueOnMismatchValues node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 712, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueOnMismatchValues(OraJsonValueOnMismatchValues node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 712, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueOnMismatchValues(OraJsonValueOnMismatchValues node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 712, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueOnMismatchValues(OraJsonValueOnMismatchValues node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The returning clause forwards to Compound directly, while the return-type nodes below
        /// pass through an extra JsonValueReturnType step first.
        /// </summary>
        [DelegateRequest(1, 713, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueReturningClause(OraJsonValueReturningClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 713, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueReturningClause(OraJsonValueReturningClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 713, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueReturningClause(OraJsonValueReturningClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 713, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueReturningClause(OraJsonValueReturningClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 713, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueReturningClause(OraJsonValueReturningClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// These five methods are the middle step for three other node types here: the
        /// varchar-with-typename, user-defined-type and varchar hooks all call them, and they in
        /// turn call the Compound hooks.
        /// </summary>
        [DelegateRequest(1, 714, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueReturnType(OraJsonValueReturnType node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Called directly for a return-type node and from three subtypes. For a
        /// varchar-with-typename node the path is
        /// BeforeChildrenJsonObjectReturnVarcharWithTypename, then this method, then
        /// BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 714, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueReturnType(OraJsonValueReturnType node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 714, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueReturnType(OraJsonValueReturnType node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 714, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueReturnType(OraJsonValueReturnType node, TContext ctx)
        {
            // Overriding this method changes the enter step for the return type and for all three
            // subtypes that forward here, unless a subtype's own hook is overridden as well.
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 714, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueReturnType(OraJsonValueReturnType node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The user-defined return type is routed through the general return-type handler, so any
        /// override made there applies to it as well.
        /// </summary>
        [DelegateRequest(1, 715, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueReturnUserDefinedType(OraJsonValueReturnUserDefinedType node, TContext ctx)
        {
            // Two levels deep: VisitJsonValueReturnType runs next, and it goes on to
            // VisitCompound.
            this.VisitJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 715, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueReturnUserDefinedType(OraJsonValueReturnUserDefinedType node, TContext ctx)
        {
            this.BeforeChildrenJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 715, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueReturnUserDefinedType(OraJsonValueReturnUserDefinedType node, TContext ctx)
        {
            this.AfterChildrenJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 715, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueReturnUserDefinedType(OraJsonValueReturnUserDefinedType node, TContext ctx)
        {
            this.EnterNodeJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 715, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueReturnUserDefinedType(OraJsonValueReturnUserDefinedType node, TContext ctx)
        {
            this.ExitNodeJsonValueReturnType(node, ctx);
        }

        /// <summary>
        /// The varchar return type follows the same route as the user-defined type: return-type
        /// hooks first, then compound.
        /// </summary>
        [DelegateRequest(1, 716, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueReturnVarchar(OraJsonValueReturnVarchar node, TContext ctx)
        {
            this.VisitJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 716, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueReturnVarchar(OraJsonValueReturnVarchar node, TContext ctx)
        {
            this.BeforeChildrenJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 716, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueReturnVarchar(OraJsonValueReturnVarchar node, TContext ctx)
        {
            this.AfterChildrenJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 716, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueReturnVarchar(OraJsonValueReturnVarchar node, TContext ctx)
        {
            // Passing the node as its base type is enough here; EnterNodeJsonValueReturnType sees
            // only the return-type part of it.
            this.EnterNodeJsonValueReturnType(node, ctx);
        }

        [DelegateRequest(1, 716, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueReturnVarchar(OraJsonValueReturnVarchar node, TContext ctx)
        {
            this.ExitNodeJsonValueReturnType(node, ctx);
        }

        /// <summary>
        /// Missing data goes to the same OnMismatchValue hooks as extra data and type error, so the
        /// three are treated alike unless these hooks are overridden.
        /// </summary>
        [DelegateRequest(1, 717, VisitorRequest.Visit)]
        protected virtual void VisitMissingData(OraMissingData node, TContext ctx)
        {
            this.VisitOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 717, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMissingData(OraMissingData node, TContext ctx)
        {
            this.BeforeChildrenOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 717, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMissingData(OraMissingData node, TContext ctx)
        {
            this.AfterChildrenOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 717, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMissingData(OraMissingData node, TContext ctx)
        {
            this.EnterNodeOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 717, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMissingData(OraMissingData node, TContext ctx)
        {
            this.ExitNodeOnMismatchValue(node, ctx);
        }

        /// <summary>
        /// Type error is the third node here routed to OnMismatchValue; the handling it gets is
        /// whatever that hook or its subclass override does.
        /// </summary>
        [DelegateRequest(1, 718, VisitorRequest.Visit)]
        protected virtual void VisitTypeError(OraTypeError node, TContext ctx)
        {
            this.VisitOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 718, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeError(OraTypeError node, TContext ctx)
        {
            this.BeforeChildrenOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 718, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeError(OraTypeError node, TContext ctx)
        {
            this.AfterChildrenOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 718, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeError(OraTypeError node, TContext ctx)
        {
            // Forwarding through this lets a subclass override EnterNodeOnMismatchValue once and
            // cover all three mismatch-value nodes.
            this.EnterNodeOnMismatchValue(node, ctx);
        }

        [DelegateRequest(1, 718, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeError(OraTypeError node, TContext ctx)
        {
            this.ExitNodeOnMismatchValue(node, ctx);
        }

        /// <summary>
        /// The array aggregate function is treated as an expression, like the JSON value function,
        /// and uses the same Expr hooks.
        /// </summary>
        [DelegateRequest(1, 719, VisitorRequest.Visit)]
        protected virtual void VisitJsonArrayAggFunction(OraJsonArrayAggFunction node, TContext ctx)
        {
            // The call goes through this, so a subclass override of VisitExpr handles this node as
            // well.
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 719, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArrayAggFunction(OraJsonArrayAggFunction node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 719, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArrayAggFunction(OraJsonArrayAggFunction node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 719, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArrayAggFunction(OraJsonArrayAggFunction node, TContext ctx)
        {
            // The enter request for the aggregate function goes to EnterNodeExpr, the same target
            // as the JSON value function's enter hook.
            this.EnterNodeExpr(node, ctx);
        }
    }
}
