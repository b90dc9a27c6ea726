/*
 * Forwards each traversal phase of a set of SQL syntax-tree node types to the matching phase
 * handler of a broader node category, such as data types, trigger events, compound nodes,
 * date-time nodes, expressions or time-zone specifiers. Every handler is protected and virtual and
 * is tagged with DelegateRequest, which pairs it with a per-node-type number and a VisitorRequest
 * phase. A subclass can override a category handler to change every node type that forwards to it,
 * or override one node-specific handler to change just that type. The node and the TContext value
 * are passed on unchanged, so any state shared between phases or nodes has to live in the context
 * object.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using static Zenletia.Common.Visitor.VisitorRequest;
namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext>:DelegateProviderBase<TContext>
    {
        /// <summary>
        /// SqlTableTransition is the only node type here with three handlers under its number 821:
        /// AfterChildren, EnterNode and ExitNode. This file declares no Visit or BeforeChildren
        /// handler for it, so adding one means a new method with the same 821 number and the wanted
        /// phase.
        /// </summary>
        [DelegateRequest(0, 821, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableTransition(Miberia.AnsiSql.AST.SqlTableTransition node, TContext ctx)
        {
            // Hands the node on as a transition table or variable, so any override of
            // AfterChildrenTransitionTableOrVariable also runs here unless this method itself is
            // overridden. The call compiles only because SqlTableTransition is accepted as that
            // handler's node parameter.
            this.AfterChildrenTransitionTableOrVariable(node, ctx);
        }

        /// <summary>
        /// The 821 number is shared with the other two table-transition handlers; only the
        /// VisitorRequest value tells them apart, so copying an attribute without changing its
        /// phase gives two handlers for the same node and phase.
        /// </summary>
        [DelegateRequest(0, 821, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableTransition(Miberia.AnsiSql.AST.SqlTableTransition node, TContext ctx)
        {
            // Keeps entry into a table transition on the same path as every other transition table
            // or variable, so category-wide setup done on entry also applies here.
            this.EnterNodeTransitionTableOrVariable(node, ctx);
        }

        [DelegateRequest(0, 821, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableTransition(Miberia.AnsiSql.AST.SqlTableTransition node, TContext ctx)
        {
            // Exit mirrors entry: if a subclass overrides EnterNodeTableTransition to do something
            // special, it most likely needs a matching override here so that the context stays
            // balanced.
            this.ExitNodeTransitionTableOrVariable(node, ctx);
        }

        /// <summary>
        /// Numbers 822, 823 and 824 cover delete, insert and update trigger events, and each of
        /// them hands all five phases to the same TriggerEvent handlers. To tell the three apart,
        /// override the specific handler rather than the shared one, because inside
        /// VisitTriggerEvent only the node's runtime type separates them.
        /// </summary>
        [DelegateRequest(0, 822, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDeleteTriggerEvent(Miberia.AnsiSql.AST.SqlDeleteTriggerEvent node, TContext ctx)
        {
            // The delete event is passed on without any extra work, so a default visit of a delete
            // trigger event is exactly the generic trigger-event visit.
            this.VisitTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 822, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteTriggerEvent(Miberia.AnsiSql.AST.SqlDeleteTriggerEvent node, TContext ctx)
        {
            // BeforeChildren and AfterChildren are separate phases from EnterNode and ExitNode,
            // and each one forwards to its own category counterpart; overriding one phase has no
            // effect on the others.
            this.BeforeChildrenTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 822, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteTriggerEvent(Miberia.AnsiSql.AST.SqlDeleteTriggerEvent node, TContext ctx)
        {
            this.AfterChildrenTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 822, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteTriggerEvent(Miberia.AnsiSql.AST.SqlDeleteTriggerEvent node, TContext ctx)
        {
            // Entering a delete event uses the shared trigger-event entry, so state pushed into
            // ctx there is the same for delete, insert and update nodes.
            this.EnterNodeTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 822, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteTriggerEvent(Miberia.AnsiSql.AST.SqlDeleteTriggerEvent node, TContext ctx)
        {
            this.ExitNodeTriggerEvent(node, ctx);
        }

        /// <summary>
        /// The insert trigger event follows the same five-phase pattern as delete under its own
        /// number, 823.
        /// </summary>
        [DelegateRequest(0, 823, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInsertTriggerEvent(Miberia.AnsiSql.AST.SqlInsertTriggerEvent node, TContext ctx)
        {
            // Same target as the delete and update events; for example, overriding
            // VisitTriggerEvent changes the default visit of all three trigger-event node types in
            // this file at once.
            this.VisitTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 823, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertTriggerEvent(Miberia.AnsiSql.AST.SqlInsertTriggerEvent node, TContext ctx)
        {
            this.BeforeChildrenTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 823, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertTriggerEvent(Miberia.AnsiSql.AST.SqlInsertTriggerEvent node, TContext ctx)
        {
            // After-children processing for insert goes to the shared trigger-event handler, so
            // any result it builds from the children must not depend on the specific event kind
            // unless it checks the node type.
            this.AfterChildrenTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 823, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertTriggerEvent(Miberia.AnsiSql.AST.SqlInsertTriggerEvent node, TContext ctx)
        {
            this.EnterNodeTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 823, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertTriggerEvent(Miberia.AnsiSql.AST.SqlInsertTriggerEvent node, TContext ctx)
        {
            this.ExitNodeTriggerEvent(node, ctx);
        }

        /// <summary>
        /// The update trigger event, number 824, closes the trigger-event group; its five handlers
        /// mirror those for 822 and 823 one for one.
        /// </summary>
        [DelegateRequest(0, 824, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUpdateTriggerEvent(Miberia.AnsiSql.AST.SqlUpdateTriggerEvent node, TContext ctx)
        {
            this.VisitTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 824, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateTriggerEvent(Miberia.AnsiSql.AST.SqlUpdateTriggerEvent node, TContext ctx)
        {
            this.BeforeChildrenTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 824, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateTriggerEvent(Miberia.AnsiSql.AST.SqlUpdateTriggerEvent node, TContext ctx)
        {
            // Forwards unchanged; an override placed here runs only for update events, while the
            // other two event kinds keep using the shared handler.
            this.AfterChildrenTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 824, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateTriggerEvent(Miberia.AnsiSql.AST.SqlUpdateTriggerEvent node, TContext ctx)
        {
            this.EnterNodeTriggerEvent(node, ctx);
        }

        [DelegateRequest(0, 824, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateTriggerEvent(Miberia.AnsiSql.AST.SqlUpdateTriggerEvent node, TContext ctx)
        {
            // This is the last trigger-event handler; the group that follows belongs to data
            // types, not events.
            this.ExitNodeTriggerEvent(node, ctx);
        }

        /// <summary>
        /// SqlArrayType, number 825, is the first of seven node types in this file that forward to
        /// the DataType handlers. The others are character varying (827), date-time type (832),
        /// double precision (833), interval (835), large object (836) and long (839).
        /// </summary>
        [DelegateRequest(0, 825, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArrayType(Miberia.AnsiSql.AST.SqlArrayType node, TContext ctx)
        {
            // An override of VisitDataType therefore changes the default visit of arrays and the
            // other six data-type nodes listed above, but not of date, date-time data type or
            // data-type size nodes, which take other routes.
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(0, 825, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrayType(Miberia.AnsiSql.AST.SqlArrayType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 825, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrayType(Miberia.AnsiSql.AST.SqlArrayType node, TContext ctx)
        {
            // After-children for an array type runs the generic data-type logic, so anything
            // specific to the element type has to be handled in an override of this method.
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 825, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrayType(Miberia.AnsiSql.AST.SqlArrayType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(0, 825, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayType(Miberia.AnsiSql.AST.SqlArrayType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// SqlAtTimeZone, number 826, forwards to the Compound handlers and not to a date-time or
        /// time-zone category; code added to the time-zone specifier handlers does not reach this
        /// node.
        /// </summary>
        [DelegateRequest(0, 826, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAtTimeZone(Miberia.AnsiSql.AST.SqlAtTimeZone node, TContext ctx)
        {
            // Visiting an AT TIME ZONE node is treated like visiting any compound node.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 826, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtTimeZone(Miberia.AnsiSql.AST.SqlAtTimeZone node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 826, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtTimeZone(Miberia.AnsiSql.AST.SqlAtTimeZone node, TContext ctx)
        {
            // After-children goes to the compound handler as well, so any combining of child
            // results follows the generic compound rules.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 826, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtTimeZone(Miberia.AnsiSql.AST.SqlAtTimeZone node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 826, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtTimeZone(Miberia.AnsiSql.AST.SqlAtTimeZone node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCharacterVaryingType, number 827, is a plain data type here: all five phases go to
        /// the DataType handlers, just as for arrays.
        /// </summary>
        [DelegateRequest(0, 827, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCharacterVaryingType(Miberia.AnsiSql.AST.SqlCharacterVaryingType node, TContext ctx)
        {
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(0, 827, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharacterVaryingType(Miberia.AnsiSql.AST.SqlCharacterVaryingType node, TContext ctx)
        {
            // Before-children uses the generic data-type path, so a size child, if there is one,
            // is handled by its own node handlers and not by this one.
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 827, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharacterVaryingType(Miberia.AnsiSql.AST.SqlCharacterVaryingType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 827, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharacterVaryingType(Miberia.AnsiSql.AST.SqlCharacterVaryingType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(0, 827, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharacterVaryingType(Miberia.AnsiSql.AST.SqlCharacterVaryingType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// SqlDataTypeSize, number 828, forwards to the Compound handlers, not to the DataType
        /// ones, even though its name refers to data types; an override of VisitDataType has no
        /// effect on it.
        /// </summary>
        [DelegateRequest(0, 828, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDataTypeSize(Miberia.AnsiSql.AST.SqlDataTypeSize node, TContext ctx)
        {
            // A size node is visited as a compound node; its arguments have their own handlers,
            // such as the literal-precision handlers under 837.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 828, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataTypeSize(Miberia.AnsiSql.AST.SqlDataTypeSize node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 828, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataTypeSize(Miberia.AnsiSql.AST.SqlDataTypeSize node, TContext ctx)
        {
            // Any work that gathers child results for a size node has to go here or into
            // AfterChildrenCompound.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 828, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataTypeSize(Miberia.AnsiSql.AST.SqlDataTypeSize node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 828, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataTypeSize(Miberia.AnsiSql.AST.SqlDataTypeSize node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlDate, number 829, forwards to the DateTime handlers, and so does SqlDateTimeDataType
        /// under 830. By contrast, SqlDateTimeType under 832 forwards to DataType, so the three
        /// similarly named nodes do not share one category.
        /// </summary>
        [DelegateRequest(0, 829, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDate(Miberia.AnsiSql.AST.SqlDate node, TContext ctx)
        {
            // Visiting a date node runs the shared date-time visit, so an override of
            // VisitDateTime reaches both 829 and 830 nodes but not 832.
            this.VisitDateTime(node, ctx);
        }

        [DelegateRequest(0, 829, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDate(Miberia.AnsiSql.AST.SqlDate node, TContext ctx)
        {
            this.BeforeChildrenDateTime(node, ctx);
        }

        [DelegateRequest(0, 829, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDate(Miberia.AnsiSql.AST.SqlDate node, TContext ctx)
        {
            this.AfterChildrenDateTime(node, ctx);
        }

        [DelegateRequest(0, 829, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDate(Miberia.AnsiSql.AST.SqlDate node, TContext ctx)
        {
            // Entering a date node follows the date-time entry path; ctx is passed on as it is.
            this.EnterNodeDateTime(node, ctx);
        }

        [DelegateRequest(0, 829, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDate(Miberia.AnsiSql.AST.SqlDate node, TContext ctx)
        {
            this.ExitNodeDateTime(node, ctx);
        }

        /// <summary>
        /// SqlDateTimeDataType, number 830, is in the DateTime group despite "DataType" in its
        /// name; change VisitDataType and this node is not affected.
        /// </summary>
        [DelegateRequest(0, 830, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDateTimeDataType(Miberia.AnsiSql.AST.SqlDateTimeDataType node, TContext ctx)
        {
            this.VisitDateTime(node, ctx);
        }

        [DelegateRequest(0, 830, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimeDataType(Miberia.AnsiSql.AST.SqlDateTimeDataType node, TContext ctx)
        {
            this.BeforeChildrenDateTime(node, ctx);
        }

        [DelegateRequest(0, 830, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimeDataType(Miberia.AnsiSql.AST.SqlDateTimeDataType node, TContext ctx)
        {
            // After-children goes to the date-time handler, just as it does for SqlDate, so both
            // nodes get the same post-processing unless one of them is overridden.
            this.AfterChildrenDateTime(node, ctx);
        }

        [DelegateRequest(0, 830, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimeDataType(Miberia.AnsiSql.AST.SqlDateTimeDataType node, TContext ctx)
        {
            this.EnterNodeDateTime(node, ctx);
        }

        [DelegateRequest(0, 830, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimeDataType(Miberia.AnsiSql.AST.SqlDateTimeDataType node, TContext ctx)
        {
            this.ExitNodeDateTime(node, ctx);
        }

        /// <summary>
        /// SqlDateTimeFactor, number 831, is the only node type here that forwards to the Expr
        /// handlers, so in this file it alone is treated as a general expression.
        /// </summary>
        [DelegateRequest(0, 831, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDateTimeFactor(Miberia.AnsiSql.AST.SqlDateTimeFactor node, TContext ctx)
        {
            // Any override of VisitExpr also covers date-time factors, along with every other node
            // type that routes to Expr.
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(0, 831, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimeFactor(Miberia.AnsiSql.AST.SqlDateTimeFactor node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 831, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimeFactor(Miberia.AnsiSql.AST.SqlDateTimeFactor node, TContext ctx)
        {
            // After-children for a date-time factor uses the generic expression path, so any value
            // computed for this factor comes from that path.
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 831, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimeFactor(Miberia.AnsiSql.AST.SqlDateTimeFactor node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(0, 831, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimeFactor(Miberia.AnsiSql.AST.SqlDateTimeFactor node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// SqlDateTimeType, number 832, goes to DataType, unlike SqlDate and SqlDateTimeDataType,
        /// which go to DateTime.
        /// </summary>
        [DelegateRequest(0, 832, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDateTimeType(Miberia.AnsiSql.AST.SqlDateTimeType node, TContext ctx)
        {
            // The default visit is the generic data-type visit, the same as for array or long
            // types.
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(0, 832, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimeType(Miberia.AnsiSql.AST.SqlDateTimeType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 832, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimeType(Miberia.AnsiSql.AST.SqlDateTimeType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 832, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimeType(Miberia.AnsiSql.AST.SqlDateTimeType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(0, 832, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimeType(Miberia.AnsiSql.AST.SqlDateTimeType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// SqlDoublePrecisionType, number 833, is another plain data type; all five phases forward
        /// to the DataType handlers.
        /// </summary>
        [DelegateRequest(0, 833, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDoublePrecisionType(Miberia.AnsiSql.AST.SqlDoublePrecisionType node, TContext ctx)
        {
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(0, 833, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoublePrecisionType(Miberia.AnsiSql.AST.SqlDoublePrecisionType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 833, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoublePrecisionType(Miberia.AnsiSql.AST.SqlDoublePrecisionType node, TContext ctx)
        {
            // This node has no handling of its own for children; the shared data-type handler
            // decides what happens after them.
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 833, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoublePrecisionType(Miberia.AnsiSql.AST.SqlDoublePrecisionType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(0, 833, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoublePrecisionType(Miberia.AnsiSql.AST.SqlDoublePrecisionType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// SqlIntervalTimeZoneSpecifier (834) and SqlLocalTimeZoneSpecifier (838) both forward to
        /// the TimeZoneSpecifier handlers. Overriding one of those handlers therefore changes both
        /// specifier kinds.
        /// </summary>
        [DelegateRequest(0, 834, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIntervalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlIntervalTimeZoneSpecifier node, TContext ctx)
        {
            // The interval specifier is visited as a generic time-zone specifier; override this
            // method to treat it differently from the local one.
            this.VisitTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 834, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntervalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlIntervalTimeZoneSpecifier node, TContext ctx)
        {
            this.BeforeChildrenTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 834, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntervalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlIntervalTimeZoneSpecifier node, TContext ctx)
        {
            this.AfterChildrenTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 834, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntervalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlIntervalTimeZoneSpecifier node, TContext ctx)
        {
            // Entering this node runs the shared specifier entry, which also runs for local
            // time-zone specifiers.
            this.EnterNodeTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 834, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntervalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlIntervalTimeZoneSpecifier node, TContext ctx)
        {
            this.ExitNodeTimeZoneSpecifier(node, ctx);
        }

        /// <summary>
        /// SqlIntervalType, number 835, is a data type, while SqlIntervalTimeZoneSpecifier goes to
        /// the time-zone specifier group; the shared "Interval" prefix does not put them in one
        /// category.
        /// </summary>
        [DelegateRequest(0, 835, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIntervalType(Miberia.AnsiSql.AST.SqlIntervalType node, TContext ctx)
        {
            // The interval type forwards to the generic data-type visit in the same way as the
            // other six data-type nodes.
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(0, 835, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntervalType(Miberia.AnsiSql.AST.SqlIntervalType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 835, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntervalType(Miberia.AnsiSql.AST.SqlIntervalType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 835, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntervalType(Miberia.AnsiSql.AST.SqlIntervalType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(0, 835, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntervalType(Miberia.AnsiSql.AST.SqlIntervalType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// SqlLargeObjectType, number 836, forwards all five phases to the DataType handlers.
        /// </summary>
        [DelegateRequest(0, 836, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLargeObjectType(Miberia.AnsiSql.AST.SqlLargeObjectType node, TContext ctx)
        {
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(0, 836, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLargeObjectType(Miberia.AnsiSql.AST.SqlLargeObjectType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 836, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLargeObjectType(Miberia.AnsiSql.AST.SqlLargeObjectType node, TContext ctx)
        {
            // After-children for a large object type runs only the shared data-type handling.
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 836, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLargeObjectType(Miberia.AnsiSql.AST.SqlLargeObjectType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(0, 836, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLargeObjectType(Miberia.AnsiSql.AST.SqlLargeObjectType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// SqlLiteralPrecision, number 837, is the only node type here that forwards to the
        /// DataTypeSizeArgument handlers, which sets it apart from the size node under 828, whose
        /// handlers go to Compound.
        /// </summary>
        [DelegateRequest(0, 837, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLiteralPrecision(Miberia.AnsiSql.AST.SqlLiteralPrecision node, TContext ctx)
        {
            // Visiting a literal precision runs the generic size-argument visit; an override of
            // VisitDataTypeSizeArgument changes this node and any other node type that forwards
            // there.
            this.VisitDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(0, 837, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralPrecision(Miberia.AnsiSql.AST.SqlLiteralPrecision node, TContext ctx)
        {
            this.BeforeChildrenDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(0, 837, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralPrecision(Miberia.AnsiSql.AST.SqlLiteralPrecision node, TContext ctx)
        {
            // After-children goes to the size-argument handler, so precision-specific checks on
            // the literal value have to be added in an override here.
            this.AfterChildrenDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(0, 837, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralPrecision(Miberia.AnsiSql.AST.SqlLiteralPrecision node, TContext ctx)
        {
            this.EnterNodeDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(0, 837, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralPrecision(Miberia.AnsiSql.AST.SqlLiteralPrecision node, TContext ctx)
        {
            this.ExitNodeDataTypeSizeArgument(node, ctx);
        }

        /// <summary>
        /// SqlLocalTimeZoneSpecifier, number 838, shares its targets with the interval specifier
        /// under 834.
        /// </summary>
        [DelegateRequest(0, 838, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLocalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlLocalTimeZoneSpecifier node, TContext ctx)
        {
            // Forwarding means that, by default, a local specifier and an interval specifier are
            // visited in the same way.
            this.VisitTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 838, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlLocalTimeZoneSpecifier node, TContext ctx)
        {
            this.BeforeChildrenTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 838, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlLocalTimeZoneSpecifier node, TContext ctx)
        {
            // After-children for the local specifier uses the shared time-zone specifier handler
            // without any change.
            this.AfterChildrenTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 838, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlLocalTimeZoneSpecifier node, TContext ctx)
        {
            this.EnterNodeTimeZoneSpecifier(node, ctx);
        }

        [DelegateRequest(0, 838, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalTimeZoneSpecifier(Miberia.AnsiSql.AST.SqlLocalTimeZoneSpecifier node, TContext ctx)
        {
            this.ExitNodeTimeZoneSpecifier(node, ctx);
        }

        /// <summary>
        /// SqlLongType, number 839, is the last node type in this file and the seventh to forward
        /// to the DataType handlers.
        /// </summary>
        [DelegateRequest(0, 839, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLongType(Miberia.AnsiSql.AST.SqlLongType node, TContext ctx)
        {
            // Visiting a long type is the generic data-type visit, so overrides of VisitDataType
            // reach it as well.
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(0, 839, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLongType(Miberia.AnsiSql.AST.SqlLongType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 839, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLongType(Miberia.AnsiSql.AST.SqlLongType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(0, 839, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLongType(Miberia.AnsiSql.AST.SqlLongType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        /// <summary>
        /// Exit for the long type closes its five-phase set, which follows the same order of phases
        /// as every other five-handler node type here.
        /// </summary>
        [DelegateRequest(0, 839, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLongType(Miberia.AnsiSql.AST.SqlLongType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

    }
}
