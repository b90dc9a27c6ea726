/*
 * Maps visitor phases (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) for a group of
 * keyword, operator and punctuator node types to protected virtual handlers, each tagged with a
 * DelegateRequest attribute that names its phase. Each specific keyword handler forwards to the
 * generic Keyword handler for the same phase, and that handler forwards to the inherited Atom
 * handler, so a call passes through two levels before it reaches shared behaviour. Operator and
 * punctuator handlers skip the keyword level and call the Atom handlers directly, while the
 * type-alias handlers call their own Base methods. Because every handler is virtual, a subclass
 * can change one node type or all keyword types by overriding at the matching level.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast;

public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
{
    #region IDistStyleOptionKeyword

    /// <summary>
    /// The second attribute argument, 155, is shared by every DistStyleOption handler here. Each
    /// region uses one such value for all of its phases, and the value rises by one per region from
    /// 155 to 171. The first argument is 2 throughout.
    /// </summary>
    [DelegateRequest(2, 155, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDistStyleOptionKeyword(RSDistStyleOptionKeyword node, TContext ctx)
    {
        // This forwards to AfterChildrenKeyword, which calls AfterChildrenAtom. An override of
        // either generic handler therefore also changes what happens for this node type, unless
        // this method is overridden as well.
        AfterChildrenKeyword(node, ctx);
    }

    /// <summary>
    /// This region declares AfterChildren, EnterNode and ExitNode handlers for this type. All three
    /// keep the same value, 155, in their attribute.
    /// </summary>
    [DelegateRequest(2, 155, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDistStyleOptionKeyword(RSDistStyleOptionKeyword node, TContext ctx)
    {
        // The node is passed as RSKeyword, so RSDistStyleOptionKeyword must convert implicitly to
        // RSKeyword for this call to compile.
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 155, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDistStyleOptionKeyword(RSDistStyleOptionKeyword node, TContext ctx)
    {
        // ExitNode follows the same chain, from this handler to ExitNodeKeyword to ExitNodeAtom.
        // The context ctx is passed on unchanged at each step.
        ExitNodeKeyword(node, ctx);
    }

    #endregion IDistStyleOptionKeyword

    #region IEncodingKeyword

    /// <summary>
    /// Encoding keyword nodes get all five phases, each tagged 156. Every handler only delegates,
    /// so per-type behaviour has to come from an override of one of these methods.
    /// </summary>
    [DelegateRequest(2, 156, VisitorRequest.Visit)]
    protected virtual void VisitEncodingKeyword(RSEncodingKeyword node, TContext ctx)
    {
        // VisitKeyword then calls VisitAtom, so a plain visit of an encoding keyword ends in the
        // shared atom handling.
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 156, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEncodingKeyword(RSEncodingKeyword node, TContext ctx)
    {
        // BeforeChildren is paired with AfterChildren below. Both go through the keyword level, so
        // an override placed there sees both phases for this type.
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 156, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEncodingKeyword(RSEncodingKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 156, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEncodingKeyword(RSEncodingKeyword node, TContext ctx)
    {
        // EnterNode and ExitNode here mirror each other: EnterNodeKeyword leads to EnterNodeAtom,
        // and ExitNodeKeyword leads to ExitNodeAtom.
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 156, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEncodingKeyword(RSEncodingKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion IEncodingKeyword

    #region IExplainOrIgnoreKeyword

    /// <summary>
    /// ExplainOrIgnore handlers use 157 for all five phases. Their bodies match the other keyword
    /// regions and differ only in the node type they accept.
    /// </summary>
    [DelegateRequest(2, 157, VisitorRequest.Visit)]
    protected virtual void VisitExplainOrIgnoreKeyword(RSExplainOrIgnoreKeyword node, TContext ctx)
    {
        // Overriding this method alone changes the Visit phase for this node type only. The other
        // four phases still reach the generic keyword handlers.
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 157, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExplainOrIgnoreKeyword(RSExplainOrIgnoreKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 157, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExplainOrIgnoreKeyword(RSExplainOrIgnoreKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 157, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExplainOrIgnoreKeyword(RSExplainOrIgnoreKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 157, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExplainOrIgnoreKeyword(RSExplainOrIgnoreKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion IExplainOrIgnoreKeyword

    #region IForPrivilegeKeyword

    /// <summary>
    /// ForPrivilege handlers use 158. Like the other keyword kinds, each phase is one call to the
    /// matching Keyword handler.
    /// </summary>
    [DelegateRequest(2, 158, VisitorRequest.Visit)]
    protected virtual void VisitForPrivilegeKeyword(RSForPrivilegeKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 158, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForPrivilegeKeyword(RSForPrivilegeKeyword node, TContext ctx)
    {
        // If a subclass overrides BeforeChildrenKeyword without calling its base, this call no
        // longer reaches BeforeChildrenAtom.
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 158, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForPrivilegeKeyword(RSForPrivilegeKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 158, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForPrivilegeKeyword(RSForPrivilegeKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 158, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForPrivilegeKeyword(RSForPrivilegeKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion IForPrivilegeKeyword

    #region IFunctionOrFunctionsKeyword

    /// <summary>
    /// FunctionOrFunctions handlers use 159 and follow the same five-phase forwarding pattern.
    /// </summary>
    [DelegateRequest(2, 159, VisitorRequest.Visit)]
    protected virtual void VisitFunctionOrFunctionsKeyword(RSFunctionOrFunctionsKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 159, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionOrFunctionsKeyword(RSFunctionOrFunctionsKeyword node, TContext ctx)
    {
        // The node is upcast to RSKeyword here, so any override of BeforeChildrenKeyword sees only
        // the RSKeyword view of this node unless it checks the runtime type.
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 159, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionOrFunctionsKeyword(RSFunctionOrFunctionsKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 159, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionOrFunctionsKeyword(RSFunctionOrFunctionsKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 159, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionOrFunctionsKeyword(RSFunctionOrFunctionsKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion IFunctionOrFunctionsKeyword

    #region IKeyword

    /// <summary>
    /// This is the hub of the keyword chain. Twelve specific keyword handlers in this class call
    /// VisitKeyword, and BeforeChildrenKeyword has the same twelve callers.
    /// </summary>
    [DelegateRequest(2, 160, VisitorRequest.Visit)]
    protected virtual void VisitKeyword(RSKeyword node, TContext ctx)
    {
        // An override of VisitKeyword that skips base.VisitKeyword would stop VisitAtom from
        // running for this type and for all twelve callers.
        VisitAtom(node, ctx);
    }

    /// <summary>
    /// The keyword-level phase handlers use 160. They take RSKeyword, so they serve every specific
    /// keyword type that forwards here.
    /// </summary>
    [DelegateRequest(2, 160, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(RSKeyword node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 160, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(RSKeyword node, TContext ctx)
    {
        // Thirteen handlers reach AfterChildrenKeyword: the twelve that also use VisitKeyword,
        // plus the DistStyleOption handler.
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 160, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(RSKeyword node, TContext ctx)
    {
        // EnterNodeKeyword and ExitNodeKeyword each have the same thirteen callers as
        // AfterChildrenKeyword. Changing them affects every one of those node types at once.
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(2, 160, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(RSKeyword node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    #endregion IKeyword

    #region ILinesOrFieldsKeyword

    /// <summary>
    /// LinesOrFields handlers use 161 and delegate to the keyword level for all five phases.
    /// </summary>
    [DelegateRequest(2, 161, VisitorRequest.Visit)]
    protected virtual void VisitLinesOrFieldsKeyword(RSLinesOrFieldsKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 161, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLinesOrFieldsKeyword(RSLinesOrFieldsKeyword node, TContext ctx)
    {
        // The order of visitor phases is set by whatever invokes these delegates. This method only
        // chooses which generic handler runs for its phase.
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 161, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLinesOrFieldsKeyword(RSLinesOrFieldsKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 161, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLinesOrFieldsKeyword(RSLinesOrFieldsKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 161, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLinesOrFieldsKeyword(RSLinesOrFieldsKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion ILinesOrFieldsKeyword

    #region IObjectPrivilegeKeyword

    /// <summary>
    /// ObjectPrivilege handlers use 162. Each one forwards node and ctx to the generic keyword
    /// handler unchanged.
    /// </summary>
    [DelegateRequest(2, 162, VisitorRequest.Visit)]
    protected virtual void VisitObjectPrivilegeKeyword(RSObjectPrivilegeKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 162, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenObjectPrivilegeKeyword(RSObjectPrivilegeKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 162, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenObjectPrivilegeKeyword(RSObjectPrivilegeKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 162, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeObjectPrivilegeKeyword(RSObjectPrivilegeKeyword node, TContext ctx)
    {
        // Entering an object-privilege node runs EnterNodeKeyword and then EnterNodeAtom. Nothing
        // specific to this type happens in between.
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 162, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeObjectPrivilegeKeyword(RSObjectPrivilegeKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion IObjectPrivilegeKeyword

    #region IOnOffOrTrueFalseKeyword

    /// <summary>
    /// OnOffOrTrueFalse handlers use 163 and follow the same forwarding pattern as the other
    /// keyword kinds.
    /// </summary>
    [DelegateRequest(2, 163, VisitorRequest.Visit)]
    protected virtual void VisitOnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 163, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 163, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeyword node, TContext ctx)
    {
        // AfterChildren here reaches AfterChildrenAtom through the keyword level, just as the
        // BeforeChildren handler above reaches BeforeChildrenAtom.
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 163, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 163, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion IOnOffOrTrueFalseKeyword

    #region IOperator

    /// <summary>
    /// Operator nodes use 164. They bypass the keyword level and call the Atom handlers directly,
    /// so overrides of the Keyword handlers do not affect them.
    /// </summary>
    [DelegateRequest(2, 164, VisitorRequest.Visit)]
    protected virtual void VisitOperator(RSOperator node, TContext ctx)
    {
        // The node is passed straight to VisitAtom with no intermediate handler, so the only
        // override points for this path are this method and VisitAtom.
        VisitAtom(node, ctx);
    }

    [DelegateRequest(2, 164, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperator(RSOperator node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 164, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperator(RSOperator node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 164, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperator(RSOperator node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(2, 164, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperator(RSOperator node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    #endregion IOperator

    #region IPunctuator

    /// <summary>
    /// Punctuator nodes use 165. Like operators, they skip the keyword level and go straight to the
    /// Atom handlers for every phase.
    /// </summary>
    [DelegateRequest(2, 165, VisitorRequest.Visit)]
    protected virtual void VisitPunctuator(RSPunctuator node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }

    [DelegateRequest(2, 165, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPunctuator(RSPunctuator node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 165, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPunctuator(RSPunctuator node, TContext ctx)
    {
        // Only AfterChildrenAtom runs after this handler. Keyword-level overrides never see
        // punctuator nodes through this path.
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 165, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePunctuator(RSPunctuator node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(2, 165, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePunctuator(RSPunctuator node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    #endregion IPunctuator

    #region IRestrictedOrUnrestrictedKeyword

    /// <summary>
    /// RestrictedOrUnrestricted handlers use 166 and forward all five phases to the generic keyword
    /// handlers.
    /// </summary>
    [DelegateRequest(2, 166, VisitorRequest.Visit)]
    protected virtual void VisitRestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 166, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 166, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 166, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
    {
        // EnterNode here ends in EnterNodeAtom through EnterNodeKeyword, the same route every
        // keyword type in this class takes for this phase.
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 166, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion IRestrictedOrUnrestrictedKeyword

    #region ISensitiveOrInsensitiveKeyword

    /// <summary>
    /// SensitiveOrInsensitive handlers use 167 and follow the same keyword forwarding pattern.
    /// </summary>
    [DelegateRequest(2, 167, VisitorRequest.Visit)]
    protected virtual void VisitSensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 167, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 167, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 167, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
    {
        // Overriding only this EnterNode handler leaves the matching ExitNode handler below on the
        // generic path, so the two phases can diverge for this type.
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 167, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion ISensitiveOrInsensitiveKeyword

    #region ISerializableOrSnapshotKeyword

    /// <summary>
    /// SerializableOrSnapshot handlers use 168. Each phase makes one call to its keyword-level
    /// counterpart.
    /// </summary>
    [DelegateRequest(2, 168, VisitorRequest.Visit)]
    protected virtual void VisitSerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 168, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 168, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 168, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 168, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion ISerializableOrSnapshotKeyword

    #region ITableOrSchemaKeyword

    /// <summary>
    /// TableOrSchema handlers use 169 and forward each phase to the keyword level.
    /// </summary>
    [DelegateRequest(2, 169, VisitorRequest.Visit)]
    protected virtual void VisitTableOrSchemaKeyword(RSTableOrSchemaKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 169, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOrSchemaKeyword(RSTableOrSchemaKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 169, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOrSchemaKeyword(RSTableOrSchemaKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 169, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOrSchemaKeyword(RSTableOrSchemaKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 169, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOrSchemaKeyword(RSTableOrSchemaKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    #endregion ITableOrSchemaKeyword

    #region ITableOrTablesKeyword

    /// <summary>
    /// TableOrTables handlers use 170. This is the last region in the file that routes through the
    /// generic Keyword handlers.
    /// </summary>
    [DelegateRequest(2, 170, VisitorRequest.Visit)]
    protected virtual void VisitTableOrTablesKeyword(RSTableOrTablesKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(2, 170, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOrTablesKeyword(RSTableOrTablesKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 170, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOrTablesKeyword(RSTableOrTablesKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(2, 170, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOrTablesKeyword(RSTableOrTablesKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(2, 170, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOrTablesKeyword(RSTableOrTablesKeyword node, TContext ctx)
    {
        // ExitNodeTableOrTablesKeyword leads to ExitNodeKeyword and then to ExitNodeAtom, ending
        // the chain for this type.
        ExitNodeKeyword(node, ctx);
    }

    #endregion ITableOrTablesKeyword

    #region ITypeAliasKeyword

    /// <summary>
    /// Type-alias keywords use 171 and route to the TypeAliasKeywordBase handlers instead of the
    /// Keyword chain. Overriding VisitKeyword therefore does not reach them through these methods.
    /// </summary>
    [DelegateRequest(2, 171, VisitorRequest.Visit)]
    protected virtual void VisitTypeAliasKeyword(RSTypeAliasKeyword node, TContext ctx)
    {
        // This region declares Visit, BeforeChildren and AfterChildren handlers. Each one passes
        // node and ctx unchanged to the Base method of the same phase.
        VisitTypeAliasKeywordBase(node, ctx);
    }

    [DelegateRequest(2, 171, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeAliasKeyword(RSTypeAliasKeyword node, TContext ctx)
    {
        // The call goes to BeforeChildrenTypeAliasKeywordBase, not BeforeChildrenKeyword. Changes
        // to the keyword-level handlers leave this phase alone.
        BeforeChildrenTypeAliasKeywordBase(node, ctx);
    }

    [DelegateRequest(2, 171, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeAliasKeyword(RSTypeAliasKeyword node, TContext ctx)
    {
        // AfterChildren completes the three type-alias phases declared in this region, and it too
        // delegates only to its Base method.
        AfterChildrenTypeAliasKeywordBase(node, ctx);
    }

    #endregion ITypeAliasKeyword
}
