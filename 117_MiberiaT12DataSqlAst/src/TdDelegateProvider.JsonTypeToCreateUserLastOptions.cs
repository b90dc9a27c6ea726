/*
 * Connects the node types of this SQL dialect's syntax tree to the visitor's dispatch. Each
 * virtual handler carries a DelegateRequest attribute that pairs a per-type id with the traversal
 * phase it serves: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. No handler does
 * any work of its own. Each passes the node and context unchanged to the same-phase handler of a
 * broader category: data type, data type size argument, compound, option, data definition
 * statement or role creation. Overriding a handler here changes one node type only, while
 * overriding the category handler changes every type that forwards to it.
 */
using Miberia.AnsiSql.AST;

using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// JsonType
        /// </summary>
        [DelegateRequest(1, 768, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonType(TdJsonType node, TContext ctx)
        {
            // JSON type nodes close through the generic data-type exit handler, so whatever that
            // handler does on exit also happens for JSON types. To change only JSON types,
            // override this method; to change every data type, override the data-type handler.
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// LongDataType
        /// </summary>
        [DelegateRequest(1, 769, VisitorRequest.Visit)]
        protected virtual void VisitLongDataType(TdLongDataType node, TContext ctx)
        {
            // The long data type goes straight to the generic data-type visit. The node keeps its
            // static type, so C# overload resolution picks the most specific VisitDataType
            // overload that accepts it.
            VisitDataType(node, ctx);
        }

        /// <summary>
        /// All five handlers of one node type share the same id, here 769, and differ only in the
        /// VisitorRequest value. The pair of id and phase is what tells them apart, so any added
        /// handler for this type keeps 769 and names its own phase.
        /// </summary>
        [DelegateRequest(1, 769, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLongDataType(TdLongDataType node, TContext ctx)
        {
            // Forwarding this phase lets the data-type handler run its pre-children step for long
            // types as well. Without this call, that step would be skipped for this node type
            // alone, while other data types would still get it.
            BeforeChildrenDataType(node, ctx);
        }

        /// <summary>
        /// The node types here take consecutive ids, 768 through 785, one per type, so no two types
        /// in this file share an id.
        /// </summary>
        [DelegateRequest(1, 769, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLongDataType(TdLongDataType node, TContext ctx)
        {
            // After the children of a long type are done, control goes to the generic data-type
            // handler for the same phase. Nothing in this method reads the node or the context.
            AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 769, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLongDataType(TdLongDataType node, TContext ctx)
        {
            // Each phase goes to its own counterpart and never to a different phase. That way the
            // category handler sees the same sequence of phases that the visitor delivers for this
            // node.
            EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 769, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLongDataType(TdLongDataType node, TContext ctx)
        {
            // The exit call mirrors the enter call above. Keeping both on the data-type category
            // means a subclass that pairs work across enter and exit sees long types alongside all
            // other data types.
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// PeriodType
        /// </summary>
        [DelegateRequest(1, 770, VisitorRequest.Visit)]
        protected virtual void VisitPeriodType(TdPeriodType node, TContext ctx)
        {
            // Period types take the same route as long types: every phase goes to the matching
            // generic data-type handler, and no period-specific work is done here.
            VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 770, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPeriodType(TdPeriodType node, TContext ctx)
        {
            // A period node's pre-children step is the generic data-type one, so any check the
            // data-type handler makes before children also applies to period types.
            BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 770, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPeriodType(TdPeriodType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 770, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePeriodType(TdPeriodType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 770, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePeriodType(TdPeriodType node, TContext ctx)
        {
            // Exit for period types completes the five-phase set. The default behaviour for this
            // type is therefore exactly that of a plain data type.
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// PrecisionIntegerUndefined
        /// </summary>
        [DelegateRequest(1, 771, VisitorRequest.Visit)]
        protected virtual void VisitPrecisionIntegerUndefined(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            // The explicit cast passes the node as SqlDataTypeSizeArgument. The call therefore
            // binds to the overload taking that type, even if an overload of
            // VisitDataTypeSizeArgument for a more specific type also exists.
            VisitDataTypeSizeArgument((SqlDataTypeSizeArgument)node, ctx);
        }

        [DelegateRequest(1, 771, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrecisionIntegerUndefined(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            // The same cast is repeated in all five phases of this type, so every phase binds to
            // the SqlDataTypeSizeArgument overloads and none of them resolves differently.
            BeforeChildrenDataTypeSizeArgument((SqlDataTypeSizeArgument)node, ctx);
        }

        [DelegateRequest(1, 771, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrecisionIntegerUndefined(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            AfterChildrenDataTypeSizeArgument((SqlDataTypeSizeArgument)node, ctx);
        }

        [DelegateRequest(1, 771, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrecisionIntegerUndefined(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            EnterNodeDataTypeSizeArgument((SqlDataTypeSizeArgument)node, ctx);
        }

        [DelegateRequest(1, 771, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrecisionIntegerUndefined(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            // Exit keeps the cast as well. With all five phases going to the same overload family,
            // one override in the size-argument category covers this node in full.
            ExitNodeDataTypeSizeArgument((SqlDataTypeSizeArgument)node, ctx);
        }

        /// <summary>
        /// PrecisionNonNumericLiteral
        /// </summary>
        [DelegateRequest(1, 772, VisitorRequest.Visit)]
        protected virtual void VisitPrecisionNonNumericLiteral(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            // Here the node is passed without a cast, so overload resolution chooses the most
            // specific VisitDataTypeSizeArgument overload that accepts this node's type.
            VisitDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(1, 772, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrecisionNonNumericLiteral(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            // Non-numeric precision literals share the size-argument category with the
            // undefined-integer precision node above, so one override there affects both.
            BeforeChildrenDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(1, 772, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrecisionNonNumericLiteral(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            AfterChildrenDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(1, 772, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrecisionNonNumericLiteral(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            EnterNodeDataTypeSizeArgument(node, ctx);
        }

        [DelegateRequest(1, 772, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrecisionNonNumericLiteral(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            // Like the other phases of this type, exit forwards without a cast and leaves the
            // choice of overload to the compiler.
            ExitNodeDataTypeSizeArgument(node, ctx);
        }

        /// <summary>
        /// STGeometry
        /// </summary>
        [DelegateRequest(1, 773, VisitorRequest.Visit)]
        protected virtual void VisitSTGeometry(TdSTGeometry node, TContext ctx)
        {
            // The cast to SqlDataType fixes the overload used for geometry nodes to the one for
            // the general data type, whichever more specific overloads exist.
            VisitDataType((SqlDataType)node, ctx);
        }

        [DelegateRequest(1, 773, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSTGeometry(TdSTGeometry node, TContext ctx)
        {
            // Each geometry phase repeats the same cast. Every phase of this node type therefore
            // reaches the SqlDataType handlers and none reaches a narrower overload.
            BeforeChildrenDataType((SqlDataType)node, ctx);
        }

        [DelegateRequest(1, 773, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSTGeometry(TdSTGeometry node, TContext ctx)
        {
            AfterChildrenDataType((SqlDataType)node, ctx);
        }

        [DelegateRequest(1, 773, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSTGeometry(TdSTGeometry node, TContext ctx)
        {
            EnterNodeDataType((SqlDataType)node, ctx);
        }

        [DelegateRequest(1, 773, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSTGeometry(TdSTGeometry node, TContext ctx)
        {
            // Exit for geometry also goes through the SqlDataType overload, matching the other
            // four phases.
            ExitNodeDataType((SqlDataType)node, ctx);
        }

        /// <summary>
        /// Sysubtlib
        /// </summary>
        [DelegateRequest(1, 774, VisitorRequest.Visit)]
        protected virtual void VisitSysubtlib(TdSysubtlib node, TContext ctx)
        {
            // Sysubtlib nodes go through the compound handlers. This is the same category used in
            // this file by the profile-options group and by both create-user option groups.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 774, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSysubtlib(TdSysubtlib node, TContext ctx)
        {
            // Only the category changes between types; the phase names stay the same. Sysubtlib
            // before-children work is therefore exactly the compound before-children work.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 774, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSysubtlib(TdSysubtlib node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 774, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSysubtlib(TdSysubtlib node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 774, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSysubtlib(TdSysubtlib node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// VarDateType
        /// </summary>
        [DelegateRequest(1, 775, VisitorRequest.Visit)]
        protected virtual void VisitVarDateType(TdVarDateType node, TContext ctx)
        {
            // VarDateType follows the data-type route, so in this file it is handled the same way
            // as long, period and XML types.
            VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 775, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarDateType(TdVarDateType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 775, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarDateType(TdVarDateType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 775, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarDateType(TdVarDateType node, TContext ctx)
        {
            // Enter and exit for this type come in matching pairs on the data-type handlers, like
            // every other data type here.
            EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 775, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarDateType(TdVarDateType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// XmlType
        /// </summary>
        [DelegateRequest(1, 776, VisitorRequest.Visit)]
        protected virtual void VisitXmlType(TdXmlType node, TContext ctx)
        {
            // XML types use the generic data-type handlers in every phase. No XML-specific
            // behaviour exists here unless a subclass overrides these methods.
            VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 776, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlType(TdXmlType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 776, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlType(TdXmlType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 776, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlType(TdXmlType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 776, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlType(TdXmlType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// AsProfileOptions
        /// </summary>
        [DelegateRequest(1, 777, VisitorRequest.Visit)]
        protected virtual void VisitAsProfileOptions(TdAsProfileOptions node, TContext ctx)
        {
            // Profile option groups are handled as compounds. Changing the compound handlers
            // therefore also changes how this group and the other compound-routed types are
            // processed.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 777, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsProfileOptions(TdAsProfileOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 777, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsProfileOptions(TdAsProfileOptions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 777, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsProfileOptions(TdAsProfileOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 777, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsProfileOptions(TdAsProfileOptions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Collation
        /// </summary>
        [DelegateRequest(1, 778, VisitorRequest.Visit)]
        protected virtual void VisitCollation(TdCollation node, TContext ctx)
        {
            // Collation, constraint and cost profile nodes all fall into the option category. A
            // change to the option handlers affects all three at once.
            VisitOption(node, ctx);
        }

        [DelegateRequest(1, 778, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollation(TdCollation node, TContext ctx)
        {
            // Before-children for a collation is the generic option step. A collation needs its
            // own override only if it must act differently from other options.
            BeforeChildrenOption(node, ctx);
        }

        [DelegateRequest(1, 778, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollation(TdCollation node, TContext ctx)
        {
            AfterChildrenOption(node, ctx);
        }

        [DelegateRequest(1, 778, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollation(TdCollation node, TContext ctx)
        {
            EnterNodeOption(node, ctx);
        }

        [DelegateRequest(1, 778, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollation(TdCollation node, TContext ctx)
        {
            ExitNodeOption(node, ctx);
        }

        /// <summary>
        /// Constraint
        /// </summary>
        [DelegateRequest(1, 779, VisitorRequest.Visit)]
        protected virtual void VisitConstraint(TdConstraint node, TContext ctx)
        {
            // Constraints are routed as options here, not as data definition statements, so the
            // option handlers receive them in every phase.
            VisitOption(node, ctx);
        }

        [DelegateRequest(1, 779, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstraint(TdConstraint node, TContext ctx)
        {
            BeforeChildrenOption(node, ctx);
        }

        [DelegateRequest(1, 779, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstraint(TdConstraint node, TContext ctx)
        {
            AfterChildrenOption(node, ctx);
        }

        [DelegateRequest(1, 779, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstraint(TdConstraint node, TContext ctx)
        {
            EnterNodeOption(node, ctx);
        }

        [DelegateRequest(1, 779, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstraint(TdConstraint node, TContext ctx)
        {
            // Exit completes the constraint's forwarding to the option category. All five
            // constraint phases reach option handlers of the same phase name.
            ExitNodeOption(node, ctx);
        }

        /// <summary>
        /// CostProfile
        /// </summary>
        [DelegateRequest(1, 780, VisitorRequest.Visit)]
        protected virtual void VisitCostProfile(TdCostProfile node, TContext ctx)
        {
            // Cost profile nodes take the same option route as collations and constraints.
            VisitOption(node, ctx);
        }

        [DelegateRequest(1, 780, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCostProfile(TdCostProfile node, TContext ctx)
        {
            BeforeChildrenOption(node, ctx);
        }

        [DelegateRequest(1, 780, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCostProfile(TdCostProfile node, TContext ctx)
        {
            AfterChildrenOption(node, ctx);
        }

        [DelegateRequest(1, 780, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCostProfile(TdCostProfile node, TContext ctx)
        {
            EnterNodeOption(node, ctx);
        }

        [DelegateRequest(1, 780, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCostProfile(TdCostProfile node, TContext ctx)
        {
            ExitNodeOption(node, ctx);
        }

        /// <summary>
        /// CreateProfile
        /// </summary>
        [DelegateRequest(1, 781, VisitorRequest.Visit)]
        protected virtual void VisitCreateProfile(TdCreateProfile node, TContext ctx)
        {
            // Creating a profile is treated as a data definition statement through the generic
            // data definition handlers.
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 781, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateProfile(TdCreateProfile node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 781, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateProfile(TdCreateProfile node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 781, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateProfile(TdCreateProfile node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 781, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateProfile(TdCreateProfile node, TContext ctx)
        {
            // Exit for profile creation also reaches the data definition category. All five phases
            // of this statement therefore stay in one category.
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// CreateRole
        /// </summary>
        [DelegateRequest(1, 782, VisitorRequest.Visit)]
        protected virtual void VisitCreateRole(TdCreateRole node, TContext ctx)
        {
            // The cast is required here. Without it, overload resolution would bind the call to
            // this same method, since TdCreateRole is the more specific parameter type, and the
            // method would call itself without end.
            VisitCreateRole((SqlCreateRole)node, ctx);
        }

        [DelegateRequest(1, 782, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateRole(TdCreateRole node, TContext ctx)
        {
            // The same cast appears in each phase of this type. Dropping it in any one of them
            // turns that phase into a call to itself.
            BeforeChildrenCreateRole((SqlCreateRole)node, ctx);
        }

        [DelegateRequest(1, 782, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateRole(TdCreateRole node, TContext ctx)
        {
            // After-children is forwarded to the role-creation handler, so role creation stays in
            // its own category rather than the general data definition one.
            AfterChildrenCreateRole((SqlCreateRole)node, ctx);
        }

        [DelegateRequest(1, 782, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateRole(TdCreateRole node, TContext ctx)
        {
            EnterNodeCreateRole((SqlCreateRole)node, ctx);
        }

        [DelegateRequest(1, 782, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateRole(TdCreateRole node, TContext ctx)
        {
            // Exit for role creation keeps the cast as well, ending the five-phase set on the
            // SqlCreateRole overloads.
            ExitNodeCreateRole((SqlCreateRole)node, ctx);
        }

        /// <summary>
        /// CreateUser
        /// </summary>
        [DelegateRequest(1, 783, VisitorRequest.Visit)]
        protected virtual void VisitCreateUser(TdCreateUser node, TContext ctx)
        {
            // User creation is forwarded to the general data definition handlers, as profile
            // creation is. Role creation, by contrast, goes to a role-specific handler.
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 783, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateUser(TdCreateUser node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 783, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateUser(TdCreateUser node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 783, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateUser(TdCreateUser node, TContext ctx)
        {
            // Entering a create-user node reaches the data definition enter handler, so the same
            // category receives both of its option groups' parent statement.
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 783, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateUser(TdCreateUser node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// CreateUserFirstOptions
        /// </summary>
        [DelegateRequest(1, 784, VisitorRequest.Visit)]
        protected virtual void VisitCreateUserFirstOptions(TdCreateUserFirstOptions node, TContext ctx)
        {
            // The first-options group of a create-user statement is handled as a compound in every
            // phase.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 784, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateUserFirstOptions(TdCreateUserFirstOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 784, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateUserFirstOptions(TdCreateUserFirstOptions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 784, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateUserFirstOptions(TdCreateUserFirstOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 784, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateUserFirstOptions(TdCreateUserFirstOptions node, TContext ctx)
        {
            // Exit for the first-options group matches its other phases on the compound handlers.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// CreateUserLastOptions
        /// </summary>
        [DelegateRequest(1, 785, VisitorRequest.Visit)]
        protected virtual void VisitCreateUserLastOptions(TdCreateUserLastOptions node, TContext ctx)
        {
            // The last-options group also goes to the compound visit, like the first-options
            // group, so the two groups share one default behaviour.
            VisitCompound(node, ctx);
        }
    }
}
