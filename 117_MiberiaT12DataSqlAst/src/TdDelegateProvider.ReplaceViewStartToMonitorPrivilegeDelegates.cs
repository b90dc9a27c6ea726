/*
 * Routes visitor callbacks for a set of T12Data SQL syntax nodes back to the enclosing
 * TdDelegateProvider. Each nested class is an AstDelegate typed to one node type, and each hook it
 * overrides calls the provider method whose name joins the hook name and the node name. Apart from
 * a ReplaceViewStart part that overrides only entry and exit and a MonitorPrivilege part that only
 * declares its owner field, every class keeps one readonly owner, takes it with a VisitorRequest
 * in its constructor and hands the request to the base class. No delegate changes the node or the
 * context, so the provider instance and the TContext value passed through each hook are the only
 * state shared between callbacks, and the timing of each hook is left to the base type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    partial class ReplaceViewStartDelegate : AstDelegate<TdReplaceViewStart, TContext>
    {
        /// <summary>
        /// Only entry and exit are overridden in this declaration; the node and context reach
        /// owner.EnterNodeReplaceViewStart exactly as received, with no checks or changes in
        /// between.
        /// </summary>
        protected override void EnterNode(TdReplaceViewStart node, TContext ctx)
          => owner.EnterNodeReplaceViewStart(node, ctx);

        /// <summary>
        /// Mirrors EnterNode: the same ctx object reaches the exit handler, so state the owner
        /// stored there on entry is still there on exit.
        /// </summary>
        protected override void ExitNode(TdReplaceViewStart node, TContext ctx)
            => owner.ExitNodeReplaceViewStart(node, ctx);
    }


    /// <summary>
    /// Binds TdViewQuery nodes to the provider's ViewQuery handlers. Because the class is nested in
    /// the generic provider, it shares the provider's TContext, so a delegate created by a
    /// TdDelegateProvider&lt;X&gt; only accepts X contexts. Being nested also lets it reach the
    /// provider's members even when they are not public.
    /// </summary>
    class ViewQueryDelegate : AstDelegate<TdViewQuery, TContext>
    {
        /// <summary>
        /// This is the provider that receives every forwarded call. It is assigned only in the
        /// constructor and cannot be replaced afterwards because it is readonly, so one delegate
        /// always reports to the same provider instance.
        /// </summary>
        readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes to the AstDelegate base unchanged. This class keeps only the owner, so
        /// whatever the request controls is decided by the base type, not here.
        /// </summary>
        public ViewQueryDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            // There is no null check. A null owner is stored as is and fails with a
            // NullReferenceException only when the first hook runs, not at construction.
            this.owner = owner;
        }


        /// <summary>
        /// Forwards the typed node and the context as received. The hook returns void, so any
        /// result the owner's handler produces has to be kept in ctx or in the provider itself.
        /// </summary>
        protected override void Visit(TdViewQuery node, TContext ctx)
            => owner.VisitViewQuery(node, ctx);

        /// <summary>
        /// BeforeChildren and AfterChildren get the same ctx object, so state the owner puts into
        /// the context before the children are handled can be read back after them.
        /// </summary>
        protected override void BeforeChildren(TdViewQuery node, TContext ctx)
            => owner.BeforeChildrenViewQuery(node, ctx);

        /// <summary>
        /// Nothing here checks that BeforeChildren ran first. The owner's handler receives calls in
        /// whatever order the base class makes them.
        /// </summary>
        protected override void AfterChildren(TdViewQuery node, TContext ctx)
            => owner.AfterChildrenViewQuery(node, ctx);

        /// <summary>
        /// Entry and exit are separate hooks from the child hooks in the base type. This delegate
        /// adds no logic to either and only forwards.
        /// </summary>
        protected override void EnterNode(TdViewQuery node, TContext ctx)
            => owner.EnterNodeViewQuery(node, ctx);

        protected override void ExitNode(TdViewQuery node, TContext ctx)
            => owner.ExitNodeViewQuery(node, ctx);
    }
    /// <summary>
    /// Has the same forwarding shape for TdAfterJournalValuesEnums. Each of the five hooks calls
    /// the provider method named after the hook plus AfterJournalValuesEnums, so renaming a
    /// provider method means renaming the call here as well, or the build fails.
    /// </summary>
    class AfterJournalValuesEnumsDelegate : AstDelegate<TdAfterJournalValuesEnums, TContext>
    {
        /// <summary>
        /// This reference is set once by the constructor below and shared by all five hooks of this
        /// delegate.
        /// </summary>
        readonly TdDelegateProvider<TContext> owner;

        public AfterJournalValuesEnumsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdAfterJournalValuesEnums node, TContext ctx)
            => owner.VisitAfterJournalValuesEnums(node, ctx);

        protected override void BeforeChildren(TdAfterJournalValuesEnums node, TContext ctx)
            => owner.BeforeChildrenAfterJournalValuesEnums(node, ctx);

        protected override void AfterChildren(TdAfterJournalValuesEnums node, TContext ctx)
            => owner.AfterChildrenAfterJournalValuesEnums(node, ctx);

        protected override void EnterNode(TdAfterJournalValuesEnums node, TContext ctx)
            => owner.EnterNodeAfterJournalValuesEnums(node, ctx);

        protected override void ExitNode(TdAfterJournalValuesEnums node, TContext ctx)
            => owner.ExitNodeAfterJournalValuesEnums(node, ctx);
    }
    /// <summary>
    /// A separate delegate for TdAfterJournalValuesNotLocal. Because this node type gets its own
    /// delegate and its own provider methods, the provider can tell it apart from the Enums variant
    /// above without inspecting the node.
    /// </summary>
    class AfterJournalValuesNotLocalDelegate : AstDelegate<TdAfterJournalValuesNotLocal, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public AfterJournalValuesNotLocalDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// The node arrives with its static type TdAfterJournalValuesNotLocal, so the owner's
        /// handler needs no cast or type test.
        /// </summary>
        protected override void Visit(TdAfterJournalValuesNotLocal node, TContext ctx)
            => owner.VisitAfterJournalValuesNotLocal(node, ctx);

        protected override void BeforeChildren(TdAfterJournalValuesNotLocal node, TContext ctx)
            => owner.BeforeChildrenAfterJournalValuesNotLocal(node, ctx);

        protected override void AfterChildren(TdAfterJournalValuesNotLocal node, TContext ctx)
            => owner.AfterChildrenAfterJournalValuesNotLocal(node, ctx);

        protected override void EnterNode(TdAfterJournalValuesNotLocal node, TContext ctx)
            => owner.EnterNodeAfterJournalValuesNotLocal(node, ctx);

        protected override void ExitNode(TdAfterJournalValuesNotLocal node, TContext ctx)
            => owner.ExitNodeAfterJournalValuesNotLocal(node, ctx);
    }
    /// <summary>
    /// Forwards TdCDKeyword callbacks. The name is used exactly as the node type and the provider
    /// methods spell it, and all five calls must match those names letter for letter to compile.
    /// </summary>
    class CDKeywordDelegate : AstDelegate<TdCDKeyword, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public CDKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// Visit forwards directly, like the other four hooks. Any exception from the owner's
        /// handler propagates to the caller, because nothing here catches it.
        /// </summary>
        protected override void Visit(TdCDKeyword node, TContext ctx)
            => owner.VisitCDKeyword(node, ctx);

        protected override void BeforeChildren(TdCDKeyword node, TContext ctx)
            => owner.BeforeChildrenCDKeyword(node, ctx);

        protected override void AfterChildren(TdCDKeyword node, TContext ctx)
            => owner.AfterChildrenCDKeyword(node, ctx);

        protected override void EnterNode(TdCDKeyword node, TContext ctx)
            => owner.EnterNodeCDKeyword(node, ctx);

        protected override void ExitNode(TdCDKeyword node, TContext ctx)
            => owner.ExitNodeCDKeyword(node, ctx);
    }
    /// <summary>
    /// Forwards TdCreateDatabase callbacks to the provider's CreateDatabase handlers. The
    /// CreateDatabaseKeyword delegate that follows targets a different node type and a different
    /// set of handlers, so each node type reaches its own handlers.
    /// </summary>
    class CreateDatabaseDelegate : AstDelegate<TdCreateDatabase, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public CreateDatabaseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// Passes the node itself and not a copy of its fields, so changes the owner makes to the
        /// node are visible to later hooks and other delegates.
        /// </summary>
        protected override void Visit(TdCreateDatabase node, TContext ctx)
            => owner.VisitCreateDatabase(node, ctx);

        protected override void BeforeChildren(TdCreateDatabase node, TContext ctx)
            => owner.BeforeChildrenCreateDatabase(node, ctx);

        protected override void AfterChildren(TdCreateDatabase node, TContext ctx)
            => owner.AfterChildrenCreateDatabase(node, ctx);

        protected override void EnterNode(TdCreateDatabase node, TContext ctx)
            => owner.EnterNodeCreateDatabase(node, ctx);

        protected override void ExitNode(TdCreateDatabase node, TContext ctx)
            => owner.ExitNodeCreateDatabase(node, ctx);
    }
    /// <summary>
    /// Handles TdCreateDatabaseKeyword nodes. It is kept apart from CreateDatabaseDelegate because
    /// the base class is generic over a single node type.
    /// </summary>
    class CreateDatabaseKeywordDelegate : AstDelegate<TdCreateDatabaseKeyword, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public CreateDatabaseKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdCreateDatabaseKeyword node, TContext ctx)
            => owner.VisitCreateDatabaseKeyword(node, ctx);

        protected override void BeforeChildren(TdCreateDatabaseKeyword node, TContext ctx)
            => owner.BeforeChildrenCreateDatabaseKeyword(node, ctx);

        protected override void AfterChildren(TdCreateDatabaseKeyword node, TContext ctx)
            => owner.AfterChildrenCreateDatabaseKeyword(node, ctx);

        protected override void EnterNode(TdCreateDatabaseKeyword node, TContext ctx)
            => owner.EnterNodeCreateDatabaseKeyword(node, ctx);

        protected override void ExitNode(TdCreateDatabaseKeyword node, TContext ctx)
            => owner.ExitNodeCreateDatabaseKeyword(node, ctx);
    }
    /// <summary>
    /// The node type, the delegate and the provider methods all share the DataBaseName spelling
    /// with a capital B. A call to a differently spelled method would not compile.
    /// </summary>
    class DataBaseNameDelegate : AstDelegate<TdDataBaseName, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public DataBaseNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdDataBaseName node, TContext ctx)
            => owner.VisitDataBaseName(node, ctx);

        protected override void BeforeChildren(TdDataBaseName node, TContext ctx)
            => owner.BeforeChildrenDataBaseName(node, ctx);

        protected override void AfterChildren(TdDataBaseName node, TContext ctx)
            => owner.AfterChildrenDataBaseName(node, ctx);

        protected override void EnterNode(TdDataBaseName node, TContext ctx)
            => owner.EnterNodeDataBaseName(node, ctx);

        protected override void ExitNode(TdDataBaseName node, TContext ctx)
            => owner.ExitNodeDataBaseName(node, ctx);
    }
    /// <summary>
    /// Forwards TdDropDatabase callbacks. Like its siblings, it holds no per-node state, so the
    /// same instance can serve any number of TdDropDatabase nodes.
    /// </summary>
    class DropDatabaseDelegate : AstDelegate<TdDropDatabase, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public DropDatabaseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdDropDatabase node, TContext ctx)
            => owner.VisitDropDatabase(node, ctx);

        protected override void BeforeChildren(TdDropDatabase node, TContext ctx)
            => owner.BeforeChildrenDropDatabase(node, ctx);

        protected override void AfterChildren(TdDropDatabase node, TContext ctx)
            => owner.AfterChildrenDropDatabase(node, ctx);

        protected override void EnterNode(TdDropDatabase node, TContext ctx)
            => owner.EnterNodeDropDatabase(node, ctx);

        protected override void ExitNode(TdDropDatabase node, TContext ctx)
            => owner.ExitNodeDropDatabase(node, ctx);
    }
    /// <summary>
    /// Forwards TdHelpDatabase callbacks to the five HelpDatabase handlers on the owner, passing
    /// node and context unchanged.
    /// </summary>
    class HelpDatabaseDelegate : AstDelegate<TdHelpDatabase, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public HelpDatabaseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdHelpDatabase node, TContext ctx)
            => owner.VisitHelpDatabase(node, ctx);

        protected override void BeforeChildren(TdHelpDatabase node, TContext ctx)
            => owner.BeforeChildrenHelpDatabase(node, ctx);

        protected override void AfterChildren(TdHelpDatabase node, TContext ctx)
            => owner.AfterChildrenHelpDatabase(node, ctx);

        protected override void EnterNode(TdHelpDatabase node, TContext ctx)
            => owner.EnterNodeHelpDatabase(node, ctx);

        protected override void ExitNode(TdHelpDatabase node, TContext ctx)
            => owner.ExitNodeHelpDatabase(node, ctx);
    }
    /// <summary>
    /// Forwards TdModifyDatabase callbacks. The delegate itself never reads or writes ctx, so any
    /// context bookkeeping for this node lives entirely in the owner's handlers.
    /// </summary>
    class ModifyDatabaseDelegate : AstDelegate<TdModifyDatabase, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public ModifyDatabaseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdModifyDatabase node, TContext ctx)
            => owner.VisitModifyDatabase(node, ctx);

        protected override void BeforeChildren(TdModifyDatabase node, TContext ctx)
            => owner.BeforeChildrenModifyDatabase(node, ctx);

        protected override void AfterChildren(TdModifyDatabase node, TContext ctx)
            => owner.AfterChildrenModifyDatabase(node, ctx);

        protected override void EnterNode(TdModifyDatabase node, TContext ctx)
            => owner.EnterNodeModifyDatabase(node, ctx);

        protected override void ExitNode(TdModifyDatabase node, TContext ctx)
            => owner.ExitNodeModifyDatabase(node, ctx);
    }
    /// <summary>
    /// Despite its name, this delegate does no error handling of its own. Each hook forwards
    /// straight to the owner, and an exception thrown by a handler passes through unchanged.
    /// </summary>
    class OverrideOnErrorDelegate : AstDelegate<TdOverrideOnError, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public OverrideOnErrorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdOverrideOnError node, TContext ctx)
            => owner.VisitOverrideOnError(node, ctx);

        protected override void BeforeChildren(TdOverrideOnError node, TContext ctx)
            => owner.BeforeChildrenOverrideOnError(node, ctx);

        protected override void AfterChildren(TdOverrideOnError node, TContext ctx)
            => owner.AfterChildrenOverrideOnError(node, ctx);

        protected override void EnterNode(TdOverrideOnError node, TContext ctx)
            => owner.EnterNodeOverrideOnError(node, ctx);

        protected override void ExitNode(TdOverrideOnError node, TContext ctx)
            => owner.ExitNodeOverrideOnError(node, ctx);
    }
    /// <summary>
    /// Forwards TdSkew callbacks to the owner's Skew handlers. It follows the same pattern: one
    /// owner field, a constructor that passes the request to the base, and five one-line overrides.
    /// </summary>
    class SkewDelegate : AstDelegate<TdSkew, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public SkewDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// The context is passed by value of its TContext type. If TContext is a struct, each
        /// handler receives its own copy, and changes made in one hook are not seen by the next.
        /// </summary>
        protected override void Visit(TdSkew node, TContext ctx)
            => owner.VisitSkew(node, ctx);

        protected override void BeforeChildren(TdSkew node, TContext ctx)
            => owner.BeforeChildrenSkew(node, ctx);

        protected override void AfterChildren(TdSkew node, TContext ctx)
            => owner.AfterChildrenSkew(node, ctx);

        protected override void EnterNode(TdSkew node, TContext ctx)
            => owner.EnterNodeSkew(node, ctx);

        protected override void ExitNode(TdSkew node, TContext ctx)
            => owner.ExitNodeSkew(node, ctx);
    }
    /// <summary>
    /// Forwards TdStorageOption callbacks, the last of the non-attribute node delegates before the
    /// attribute group.
    /// </summary>
    class StorageOptionDelegate : AstDelegate<TdStorageOption, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public StorageOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdStorageOption node, TContext ctx)
            => owner.VisitStorageOption(node, ctx);

        protected override void BeforeChildren(TdStorageOption node, TContext ctx)
            => owner.BeforeChildrenStorageOption(node, ctx);

        protected override void AfterChildren(TdStorageOption node, TContext ctx)
            => owner.AfterChildrenStorageOption(node, ctx);

        protected override void EnterNode(TdStorageOption node, TContext ctx)
            => owner.EnterNodeStorageOption(node, ctx);

        protected override void ExitNode(TdStorageOption node, TContext ctx)
            => owner.ExitNodeStorageOption(node, ctx);
    }
    /// <summary>
    /// First of the attribute delegates. From here through WithSchemaAttribute, each class maps one
    /// Td...Attribute node type to its provider handlers with the same five one-line overrides.
    /// </summary>
    class AutoColumnAttributeDelegate : AstDelegate<TdAutoColumnAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public AutoColumnAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// The node reaches VisitAutoColumnAttribute with its exact static type, so overload
        /// resolution on the owner side picks the handler at compile time.
        /// </summary>
        protected override void Visit(TdAutoColumnAttribute node, TContext ctx)
            => owner.VisitAutoColumnAttribute(node, ctx);

        protected override void BeforeChildren(TdAutoColumnAttribute node, TContext ctx)
            => owner.BeforeChildrenAutoColumnAttribute(node, ctx);

        protected override void AfterChildren(TdAutoColumnAttribute node, TContext ctx)
            => owner.AfterChildrenAutoColumnAttribute(node, ctx);

        protected override void EnterNode(TdAutoColumnAttribute node, TContext ctx)
            => owner.EnterNodeAutoColumnAttribute(node, ctx);

        protected override void ExitNode(TdAutoColumnAttribute node, TContext ctx)
            => owner.ExitNodeAutoColumnAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdCaseSpecificAttribute callbacks. It has no fields beyond the owner, so creating
    /// several instances for one provider carries no shared state between them except through the
    /// owner.
    /// </summary>
    class CaseSpecificAttributeDelegate : AstDelegate<TdCaseSpecificAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public CaseSpecificAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdCaseSpecificAttribute node, TContext ctx)
            => owner.VisitCaseSpecificAttribute(node, ctx);

        protected override void BeforeChildren(TdCaseSpecificAttribute node, TContext ctx)
            => owner.BeforeChildrenCaseSpecificAttribute(node, ctx);

        protected override void AfterChildren(TdCaseSpecificAttribute node, TContext ctx)
            => owner.AfterChildrenCaseSpecificAttribute(node, ctx);

        protected override void EnterNode(TdCaseSpecificAttribute node, TContext ctx)
            => owner.EnterNodeCaseSpecificAttribute(node, ctx);

        protected override void ExitNode(TdCaseSpecificAttribute node, TContext ctx)
            => owner.ExitNodeCaseSpecificAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdCharacterSetDataTypeAttribute callbacks. The long name has to match the
    /// provider's method names exactly in all five calls.
    /// </summary>
    class CharacterSetDataTypeAttributeDelegate : AstDelegate<TdCharacterSetDataTypeAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public CharacterSetDataTypeAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdCharacterSetDataTypeAttribute node, TContext ctx)
            => owner.VisitCharacterSetDataTypeAttribute(node, ctx);

        protected override void BeforeChildren(TdCharacterSetDataTypeAttribute node, TContext ctx)
            => owner.BeforeChildrenCharacterSetDataTypeAttribute(node, ctx);

        protected override void AfterChildren(TdCharacterSetDataTypeAttribute node, TContext ctx)
            => owner.AfterChildrenCharacterSetDataTypeAttribute(node, ctx);

        protected override void EnterNode(TdCharacterSetDataTypeAttribute node, TContext ctx)
            => owner.EnterNodeCharacterSetDataTypeAttribute(node, ctx);

        protected override void ExitNode(TdCharacterSetDataTypeAttribute node, TContext ctx)
            => owner.ExitNodeCharacterSetDataTypeAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdConstraintAttribute callbacks to the owner's ConstraintAttribute handlers with
    /// node and context untouched.
    /// </summary>
    class ConstraintAttributeDelegate : AstDelegate<TdConstraintAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public ConstraintAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdConstraintAttribute node, TContext ctx)
            => owner.VisitConstraintAttribute(node, ctx);

        protected override void BeforeChildren(TdConstraintAttribute node, TContext ctx)
            => owner.BeforeChildrenConstraintAttribute(node, ctx);

        protected override void AfterChildren(TdConstraintAttribute node, TContext ctx)
            => owner.AfterChildrenConstraintAttribute(node, ctx);

        protected override void EnterNode(TdConstraintAttribute node, TContext ctx)
            => owner.EnterNodeConstraintAttribute(node, ctx);

        protected override void ExitNode(TdConstraintAttribute node, TContext ctx)
            => owner.ExitNodeConstraintAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdDefaultClauseAttribute callbacks. It is separate from
    /// WithDefaultAttributeDelegate further down, which handles a different node type and different
    /// handlers.
    /// </summary>
    class DefaultClauseAttributeDelegate : AstDelegate<TdDefaultClauseAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public DefaultClauseAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdDefaultClauseAttribute node, TContext ctx)
            => owner.VisitDefaultClauseAttribute(node, ctx);

        protected override void BeforeChildren(TdDefaultClauseAttribute node, TContext ctx)
            => owner.BeforeChildrenDefaultClauseAttribute(node, ctx);

        protected override void AfterChildren(TdDefaultClauseAttribute node, TContext ctx)
            => owner.AfterChildrenDefaultClauseAttribute(node, ctx);

        protected override void EnterNode(TdDefaultClauseAttribute node, TContext ctx)
            => owner.EnterNodeDefaultClauseAttribute(node, ctx);

        protected override void ExitNode(TdDefaultClauseAttribute node, TContext ctx)
            => owner.ExitNodeDefaultClauseAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdFormatDataTypeAttribute callbacks to the five FormatDataTypeAttribute handlers on
    /// the owner.
    /// </summary>
    class FormatDataTypeAttributeDelegate : AstDelegate<TdFormatDataTypeAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public FormatDataTypeAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdFormatDataTypeAttribute node, TContext ctx)
            => owner.VisitFormatDataTypeAttribute(node, ctx);

        protected override void BeforeChildren(TdFormatDataTypeAttribute node, TContext ctx)
            => owner.BeforeChildrenFormatDataTypeAttribute(node, ctx);

        protected override void AfterChildren(TdFormatDataTypeAttribute node, TContext ctx)
            => owner.AfterChildrenFormatDataTypeAttribute(node, ctx);

        protected override void EnterNode(TdFormatDataTypeAttribute node, TContext ctx)
            => owner.EnterNodeFormatDataTypeAttribute(node, ctx);

        protected override void ExitNode(TdFormatDataTypeAttribute node, TContext ctx)
            => owner.ExitNodeFormatDataTypeAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdNamedAttribute callbacks. The delegate does not read the node, so any name the
    /// node carries is examined only by the owner's handlers.
    /// </summary>
    class NamedAttributeDelegate : AstDelegate<TdNamedAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public NamedAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// As with every Visit here, the return type is void. A handler that wants to pass a value
        /// back must store it in ctx or in provider state.
        /// </summary>
        protected override void Visit(TdNamedAttribute node, TContext ctx)
            => owner.VisitNamedAttribute(node, ctx);

        protected override void BeforeChildren(TdNamedAttribute node, TContext ctx)
            => owner.BeforeChildrenNamedAttribute(node, ctx);

        protected override void AfterChildren(TdNamedAttribute node, TContext ctx)
            => owner.AfterChildrenNamedAttribute(node, ctx);

        protected override void EnterNode(TdNamedAttribute node, TContext ctx)
            => owner.EnterNodeNamedAttribute(node, ctx);

        protected override void ExitNode(TdNamedAttribute node, TContext ctx)
            => owner.ExitNodeNamedAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdNoCompressAttribute callbacks. Its five hooks follow the same pattern as the
    /// other attribute delegates, with nothing added.
    /// </summary>
    class NoCompressAttributeDelegate : AstDelegate<TdNoCompressAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public NoCompressAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdNoCompressAttribute node, TContext ctx)
            => owner.VisitNoCompressAttribute(node, ctx);

        protected override void BeforeChildren(TdNoCompressAttribute node, TContext ctx)
            => owner.BeforeChildrenNoCompressAttribute(node, ctx);

        protected override void AfterChildren(TdNoCompressAttribute node, TContext ctx)
            => owner.AfterChildrenNoCompressAttribute(node, ctx);

        protected override void EnterNode(TdNoCompressAttribute node, TContext ctx)
            => owner.EnterNodeNoCompressAttribute(node, ctx);

        protected override void ExitNode(TdNoCompressAttribute node, TContext ctx)
            => owner.ExitNodeNoCompressAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdNotNullAttribute callbacks to the owner's NotNullAttribute handlers.
    /// </summary>
    class NotNullAttributeDelegate : AstDelegate<TdNotNullAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public NotNullAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// The node is not tested for null before forwarding. A null node reaches the owner's
        /// handler as is.
        /// </summary>
        protected override void Visit(TdNotNullAttribute node, TContext ctx)
            => owner.VisitNotNullAttribute(node, ctx);

        protected override void BeforeChildren(TdNotNullAttribute node, TContext ctx)
            => owner.BeforeChildrenNotNullAttribute(node, ctx);

        protected override void AfterChildren(TdNotNullAttribute node, TContext ctx)
            => owner.AfterChildrenNotNullAttribute(node, ctx);

        protected override void EnterNode(TdNotNullAttribute node, TContext ctx)
            => owner.EnterNodeNotNullAttribute(node, ctx);

        protected override void ExitNode(TdNotNullAttribute node, TContext ctx)
            => owner.ExitNodeNotNullAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdTitleDataTypeAttribute callbacks to the matching TitleDataTypeAttribute handlers
    /// on the owner.
    /// </summary>
    class TitleDataTypeAttributeDelegate : AstDelegate<TdTitleDataTypeAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public TitleDataTypeAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdTitleDataTypeAttribute node, TContext ctx)
            => owner.VisitTitleDataTypeAttribute(node, ctx);

        protected override void BeforeChildren(TdTitleDataTypeAttribute node, TContext ctx)
            => owner.BeforeChildrenTitleDataTypeAttribute(node, ctx);

        protected override void AfterChildren(TdTitleDataTypeAttribute node, TContext ctx)
            => owner.AfterChildrenTitleDataTypeAttribute(node, ctx);

        protected override void EnterNode(TdTitleDataTypeAttribute node, TContext ctx)
            => owner.EnterNodeTitleDataTypeAttribute(node, ctx);

        protected override void ExitNode(TdTitleDataTypeAttribute node, TContext ctx)
            => owner.ExitNodeTitleDataTypeAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdUpperCaseAttribute callbacks. The delegate adds no transformation of its own, and
    /// any casing work is the owner's handlers' job.
    /// </summary>
    class UpperCaseAttributeDelegate : AstDelegate<TdUpperCaseAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public UpperCaseAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdUpperCaseAttribute node, TContext ctx)
            => owner.VisitUpperCaseAttribute(node, ctx);

        protected override void BeforeChildren(TdUpperCaseAttribute node, TContext ctx)
            => owner.BeforeChildrenUpperCaseAttribute(node, ctx);

        protected override void AfterChildren(TdUpperCaseAttribute node, TContext ctx)
            => owner.AfterChildrenUpperCaseAttribute(node, ctx);

        protected override void EnterNode(TdUpperCaseAttribute node, TContext ctx)
            => owner.EnterNodeUpperCaseAttribute(node, ctx);

        protected override void ExitNode(TdUpperCaseAttribute node, TContext ctx)
            => owner.ExitNodeUpperCaseAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdWithDefaultAttribute callbacks to the owner's WithDefaultAttribute handlers, kept
    /// apart from the DefaultClauseAttribute delegate above by node type.
    /// </summary>
    class WithDefaultAttributeDelegate : AstDelegate<TdWithDefaultAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public WithDefaultAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdWithDefaultAttribute node, TContext ctx)
            => owner.VisitWithDefaultAttribute(node, ctx);

        protected override void BeforeChildren(TdWithDefaultAttribute node, TContext ctx)
            => owner.BeforeChildrenWithDefaultAttribute(node, ctx);

        protected override void AfterChildren(TdWithDefaultAttribute node, TContext ctx)
            => owner.AfterChildrenWithDefaultAttribute(node, ctx);

        protected override void EnterNode(TdWithDefaultAttribute node, TContext ctx)
            => owner.EnterNodeWithDefaultAttribute(node, ctx);

        protected override void ExitNode(TdWithDefaultAttribute node, TContext ctx)
            => owner.ExitNodeWithDefaultAttribute(node, ctx);
    }
    /// <summary>
    /// Last attribute delegate. It forwards TdWithSchemaAttribute callbacks to the owner's
    /// WithSchemaAttribute handlers.
    /// </summary>
    class WithSchemaAttributeDelegate : AstDelegate<TdWithSchemaAttribute, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public WithSchemaAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        protected override void Visit(TdWithSchemaAttribute node, TContext ctx)
            => owner.VisitWithSchemaAttribute(node, ctx);

        protected override void BeforeChildren(TdWithSchemaAttribute node, TContext ctx)
            => owner.BeforeChildrenWithSchemaAttribute(node, ctx);

        protected override void AfterChildren(TdWithSchemaAttribute node, TContext ctx)
            => owner.AfterChildrenWithSchemaAttribute(node, ctx);

        protected override void EnterNode(TdWithSchemaAttribute node, TContext ctx)
            => owner.EnterNodeWithSchemaAttribute(node, ctx);

        protected override void ExitNode(TdWithSchemaAttribute node, TContext ctx)
            => owner.ExitNodeWithSchemaAttribute(node, ctx);
    }
    /// <summary>
    /// Forwards TdMonitorExcludePrivileges callbacks to the owner. It has the same shape as the
    /// other complete delegates, and is distinct from the MonitorPrivilege delegate below, which
    /// handles a different node type.
    /// </summary>
    class MonitorExcludePrivilegesDelegate : AstDelegate<TdMonitorExcludePrivileges, TContext>
    {
        readonly TdDelegateProvider<TContext> owner;

        public MonitorExcludePrivilegesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }


        /// <summary>
        /// Node and context pass through unchanged, so whatever the owner records while visiting
        /// this node stays available to the handlers of the nodes visited after it.
        /// </summary>
        protected override void Visit(TdMonitorExcludePrivileges node, TContext ctx)
            => owner.VisitMonitorExcludePrivileges(node, ctx);

        protected override void BeforeChildren(TdMonitorExcludePrivileges node, TContext ctx)
            => owner.BeforeChildrenMonitorExcludePrivileges(node, ctx);

        protected override void AfterChildren(TdMonitorExcludePrivileges node, TContext ctx)
            => owner.AfterChildrenMonitorExcludePrivileges(node, ctx);

        protected override void EnterNode(TdMonitorExcludePrivileges node, TContext ctx)
            => owner.EnterNodeMonitorExcludePrivileges(node, ctx);

        protected override void ExitNode(TdMonitorExcludePrivileges node, TContext ctx)
            => owner.ExitNodeMonitorExcludePrivileges(node, ctx);
    }
    partial class MonitorPrivilegeDelegate : AstDelegate<TdMonitorPrivilege, TContext>
    {
        /// <summary>
        /// This part of the class declares only the owner reference. It is readonly, so it can be
        /// assigned only by a constructor of this class and stays fixed for the delegate's
        /// lifetime.
        /// </summary>
        readonly TdDelegateProvider<TContext> owner;
    }
}
