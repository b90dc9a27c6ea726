/*
 * Routes each traversal phase for a family of script AST node types to handler methods on the
 * enclosing TdsDelegateProvider. Each nested class binds one node type through
 * AstDelegate<Node,TContext>, keeps the provider it was built with, and forwards its hooks with
 * the same node and context, adding no logic of its own. The only state a delegate holds is that
 * owner reference, and the context travels through unchanged, so all behaviour and any shared
 * state live in the provider and in ctx. Most classes forward all five hooks, while FLExitDelegate
 * and FLSetSessionCharsetDelegate override fewer in this declaration. Supporting a new node type
 * means adding a delegate here and provider methods with the matching names.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext> 
	{
		private partial class FLExitDelegate : AstDelegate<TdsFLExit,TContext>
		{
			/// <summary>
			/// Only the exit phase of a TdsFLExit node is routed to the provider in this
			/// declaration; the other hooks are not overridden here and keep their AstDelegate
			/// behaviour.
			/// </summary>
			protected override void ExitNode (TdsFLExit node, TContext ctx)
			{
				// No cast or type check is needed, because the generic base already fixes the node
				// type as TdsFLExit.
				owner.ExitNodeFLExit(node, ctx);
			}
		}
		/// <summary>
		/// Binds TdsFLExitKeyword to the provider: each of the five hooks below calls the provider
		/// method named after the hook plus FLExitKeyword, passing the same node and context. The
		/// classes that follow use this same pattern, so what is said here holds for them too.
		/// </summary>
		private class FLExitKeywordDelegate : AstDelegate<TdsFLExitKeyword,TContext>
		{
			/// <summary>
			/// Assigned once in the constructor and readonly after that, so a delegate always
			/// reports to the provider that created it. Because the class is nested, it can also
			/// reach non-public members of that provider.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the base unchanged. Owner is not checked for null here, so a
			/// null owner shows up only when a hook first runs, as a NullReferenceException.
			/// </summary>
			public FLExitKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit does no work of its own, so all handling for this node type lives in the
			/// provider's VisitFLExitKeyword.
			/// </summary>
			protected override void Visit (TdsFLExitKeyword node, TContext ctx)
			{
				owner.VisitFLExitKeyword(node, ctx);
			}
			/// <summary>
			/// BeforeChildren and AfterChildren are named for the node's children, but when each
			/// one runs is decided by the base class, not by this delegate.
			/// </summary>
			protected override void BeforeChildren (TdsFLExitKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFLExitKeyword(node, ctx);
			}
			protected override void AfterChildren (TdsFLExitKeyword node, TContext ctx)
			{
				owner.AfterChildrenFLExitKeyword(node, ctx);
			}
			/// <summary>
			/// Enter and exit each get their own provider method, so work started on ctx in one can
			/// be finished in the other.
			/// </summary>
			protected override void EnterNode (TdsFLExitKeyword node, TContext ctx)
			{
				owner.EnterNodeFLExitKeyword(node, ctx);
			}
			protected override void ExitNode (TdsFLExitKeyword node, TContext ctx)
			{
				owner.ExitNodeFLExitKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Same five-hook forwarding for TdsFLFieldName. The context object is passed on exactly as
		/// received and never replaced, so the provider sees whatever the caller put into it.
		/// </summary>
		private class FLFieldNameDelegate : AstDelegate<TdsFLFieldName,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// Built with the provider that will receive every callback for TdsFLFieldName nodes.
			/// </summary>
			public FLFieldNameDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// A change in how field names are handled belongs in the provider's VisitFLFieldName;
			/// editing this line only changes which method is called.
			/// </summary>
			protected override void Visit (TdsFLFieldName node, TContext ctx)
			{
				owner.VisitFLFieldName(node, ctx);
			}
			protected override void BeforeChildren (TdsFLFieldName node, TContext ctx)
			{
				owner.BeforeChildrenFLFieldName(node, ctx);
			}
			protected override void AfterChildren (TdsFLFieldName node, TContext ctx)
			{
				owner.AfterChildrenFLFieldName(node, ctx);
			}
			protected override void EnterNode (TdsFLFieldName node, TContext ctx)
			{
				owner.EnterNodeFLFieldName(node, ctx);
			}
			protected override void ExitNode (TdsFLFieldName node, TContext ctx)
			{
				owner.ExitNodeFLFieldName(node, ctx);
			}
		}
		/// <summary>
		/// Forwards for TdsFLFieldNameSequence. Its hooks are separate from those of
		/// FLFieldNameDelegate, so a provider method written for one of these node types is never
		/// called for the other.
		/// </summary>
		private class FLFieldNameSequenceDelegate : AstDelegate<TdsFLFieldNameSequence,TContext>
		{
			/// <summary>
			/// The same provider reference as in the other delegates; no delegate here keeps
			/// anything else.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
			public FLFieldNameSequenceDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit (TdsFLFieldNameSequence node, TContext ctx)
			{
				owner.VisitFLFieldNameSequence(node, ctx);
			}
			protected override void BeforeChildren (TdsFLFieldNameSequence node, TContext ctx)
			{
				owner.BeforeChildrenFLFieldNameSequence(node, ctx);
			}
			protected override void AfterChildren (TdsFLFieldNameSequence node, TContext ctx)
			{
				owner.AfterChildrenFLFieldNameSequence(node, ctx);
			}
			protected override void EnterNode (TdsFLFieldNameSequence node, TContext ctx)
			{
				owner.EnterNodeFLFieldNameSequence(node, ctx);
			}
			/// <summary>
			/// The exit hook forwards to ExitNodeFLFieldNameSequence with the node and context it
			/// received.
			/// </summary>
			protected override void ExitNode (TdsFLFieldNameSequence node, TContext ctx)
			{
				owner.ExitNodeFLFieldNameSequence(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLFileDDnameAssign hooks to provider methods whose names end in
		/// FLFileDDnameAssign. If one of those methods is renamed, this class has to change with
		/// it.
		/// </summary>
		private class FLFileDDnameAssignDelegate : AstDelegate<TdsFLFileDDnameAssign,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// The owner and request are stored and passed on in the same way as in every other
			/// delegate here.
			/// </summary>
			public FLFileDDnameAssignDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit (TdsFLFileDDnameAssign node, TContext ctx)
			{
				owner.VisitFLFileDDnameAssign(node, ctx);
			}
			/// <summary>
			/// Calls BeforeChildrenFLFileDDnameAssign and does nothing more, so any checks on the
			/// node must happen in the provider.
			/// </summary>
			protected override void BeforeChildren (TdsFLFileDDnameAssign node, TContext ctx)
			{
				owner.BeforeChildrenFLFileDDnameAssign(node, ctx);
			}
			protected override void AfterChildren (TdsFLFileDDnameAssign node, TContext ctx)
			{
				owner.AfterChildrenFLFileDDnameAssign(node, ctx);
			}
			protected override void EnterNode (TdsFLFileDDnameAssign node, TContext ctx)
			{
				owner.EnterNodeFLFileDDnameAssign(node, ctx);
			}
			protected override void ExitNode (TdsFLFileDDnameAssign node, TContext ctx)
			{
				owner.ExitNodeFLFileDDnameAssign(node, ctx);
			}
		}
		/// <summary>
		/// Forwards for TdsFLFileDDnameKeywords, a node type distinct from TdsFLFileDDnameAssign,
		/// so each has its own five provider methods.
		/// </summary>
		private class FLFileDDnameKeywordsDelegate : AstDelegate<TdsFLFileDDnameKeywords,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLFileDDnameKeywordsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The node type is fixed by the base generic argument, so the provider method receives
			/// a typed TdsFLFileDDnameKeywords.
			/// </summary>
			protected override void Visit (TdsFLFileDDnameKeywords node, TContext ctx)
			{
				owner.VisitFLFileDDnameKeywords(node, ctx);
			}
			protected override void BeforeChildren (TdsFLFileDDnameKeywords node, TContext ctx)
			{
				owner.BeforeChildrenFLFileDDnameKeywords(node, ctx);
			}
			protected override void AfterChildren (TdsFLFileDDnameKeywords node, TContext ctx)
			{
				owner.AfterChildrenFLFileDDnameKeywords(node, ctx);
			}
			protected override void EnterNode (TdsFLFileDDnameKeywords node, TContext ctx)
			{
				owner.EnterNodeFLFileDDnameKeywords(node, ctx);
			}
			protected override void ExitNode (TdsFLFileDDnameKeywords node, TContext ctx)
			{
				owner.ExitNodeFLFileDDnameKeywords(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLHelp hooks. The provider, not this class, decides what happens for each
		/// phase.
		/// </summary>
		private class FLHelpDelegate : AstDelegate<TdsFLHelp,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLHelpDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit passes the node and context straight to VisitFLHelp.
			/// </summary>
			protected override void Visit (TdsFLHelp node, TContext ctx)
			{
				owner.VisitFLHelp(node, ctx);
			}
			protected override void BeforeChildren (TdsFLHelp node, TContext ctx)
			{
				owner.BeforeChildrenFLHelp(node, ctx);
			}
			protected override void AfterChildren (TdsFLHelp node, TContext ctx)
			{
				owner.AfterChildrenFLHelp(node, ctx);
			}
			protected override void EnterNode (TdsFLHelp node, TContext ctx)
			{
				owner.EnterNodeFLHelp(node, ctx);
			}
			protected override void ExitNode (TdsFLHelp node, TContext ctx)
			{
				owner.ExitNodeFLHelp(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLHelpTable hooks. Its callbacks stay separate from FLHelpDelegate's, even
		/// though the node names share a prefix.
		/// </summary>
		private class FLHelpTableDelegate : AstDelegate<TdsFLHelpTable,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLHelpTableDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// A TdsFLHelpTable node reaches VisitFLHelpTable only; VisitFLHelp is not called for
			/// it by this delegate.
			/// </summary>
			protected override void Visit (TdsFLHelpTable node, TContext ctx)
			{
				owner.VisitFLHelpTable(node, ctx);
			}
			protected override void BeforeChildren (TdsFLHelpTable node, TContext ctx)
			{
				owner.BeforeChildrenFLHelpTable(node, ctx);
			}
			protected override void AfterChildren (TdsFLHelpTable node, TContext ctx)
			{
				owner.AfterChildrenFLHelpTable(node, ctx);
			}
			protected override void EnterNode (TdsFLHelpTable node, TContext ctx)
			{
				owner.EnterNodeFLHelpTable(node, ctx);
			}
			protected override void ExitNode (TdsFLHelpTable node, TContext ctx)
			{
				owner.ExitNodeFLHelpTable(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLHighOrMediumKeyword hooks to the provider methods whose names end in
		/// FLHighOrMediumKeyword.
		/// </summary>
		private class FLHighOrMediumKeywordDelegate : AstDelegate<TdsFLHighOrMediumKeyword,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLHighOrMediumKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit (TdsFLHighOrMediumKeyword node, TContext ctx)
			{
				owner.VisitFLHighOrMediumKeyword(node, ctx);
			}
			protected override void BeforeChildren (TdsFLHighOrMediumKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFLHighOrMediumKeyword(node, ctx);
			}
			protected override void AfterChildren (TdsFLHighOrMediumKeyword node, TContext ctx)
			{
				owner.AfterChildrenFLHighOrMediumKeyword(node, ctx);
			}
			protected override void EnterNode (TdsFLHighOrMediumKeyword node, TContext ctx)
			{
				owner.EnterNodeFLHighOrMediumKeyword(node, ctx);
			}
			/// <summary>
			/// Exit is the last hook this class overrides; like the others, it returns nothing and
			/// passes on only what it received.
			/// </summary>
			protected override void ExitNode (TdsFLHighOrMediumKeyword node, TContext ctx)
			{
				owner.ExitNodeFLHighOrMediumKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLINMODAssign hooks. The upper-case part of the name is kept exactly in the
		/// provider method names, because C# names are case-sensitive.
		/// </summary>
		private class FLINMODAssignDelegate : AstDelegate<TdsFLINMODAssign,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLINMODAssignDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLINMODAssign; a provider method spelled with different casing would not
			/// be reached from here.
			/// </summary>
			protected override void Visit (TdsFLINMODAssign node, TContext ctx)
			{
				owner.VisitFLINMODAssign(node, ctx);
			}
			protected override void BeforeChildren (TdsFLINMODAssign node, TContext ctx)
			{
				owner.BeforeChildrenFLINMODAssign(node, ctx);
			}
			protected override void AfterChildren (TdsFLINMODAssign node, TContext ctx)
			{
				owner.AfterChildrenFLINMODAssign(node, ctx);
			}
			protected override void EnterNode (TdsFLINMODAssign node, TContext ctx)
			{
				owner.EnterNodeFLINMODAssign(node, ctx);
			}
			protected override void ExitNode (TdsFLINMODAssign node, TContext ctx)
			{
				owner.ExitNodeFLINMODAssign(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLLogData hooks to the provider.
		/// </summary>
		private class FLLogDataDelegate : AstDelegate<TdsFLLogData,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLLogDataDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit passes the node on; any reading of its contents happens in the provider.
			/// </summary>
			protected override void Visit (TdsFLLogData node, TContext ctx)
			{
				owner.VisitFLLogData(node, ctx);
			}
			protected override void BeforeChildren (TdsFLLogData node, TContext ctx)
			{
				owner.BeforeChildrenFLLogData(node, ctx);
			}
			protected override void AfterChildren (TdsFLLogData node, TContext ctx)
			{
				owner.AfterChildrenFLLogData(node, ctx);
			}
			protected override void EnterNode (TdsFLLogData node, TContext ctx)
			{
				owner.EnterNodeFLLogData(node, ctx);
			}
			protected override void ExitNode (TdsFLLogData node, TContext ctx)
			{
				owner.ExitNodeFLLogData(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLLogMech hooks to the provider methods whose names end in FLLogMech.
		/// </summary>
		private class FLLogMechDelegate : AstDelegate<TdsFLLogMech,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLLogMechDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit forwards without inspecting the node or the context.
			/// </summary>
			protected override void Visit (TdsFLLogMech node, TContext ctx)
			{
				owner.VisitFLLogMech(node, ctx);
			}
			protected override void BeforeChildren (TdsFLLogMech node, TContext ctx)
			{
				owner.BeforeChildrenFLLogMech(node, ctx);
			}
			protected override void AfterChildren (TdsFLLogMech node, TContext ctx)
			{
				owner.AfterChildrenFLLogMech(node, ctx);
			}
			protected override void EnterNode (TdsFLLogMech node, TContext ctx)
			{
				owner.EnterNodeFLLogMech(node, ctx);
			}
			protected override void ExitNode (TdsFLLogMech node, TContext ctx)
			{
				owner.ExitNodeFLLogMech(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLLogOffOrQuit hooks. The keyword node TdsFLLogOffOrQuitKeyword has its own
		/// delegate further down, so the statement and its keyword are handled by different
		/// provider methods.
		/// </summary>
		private class FLLogOffOrQuitDelegate : AstDelegate<TdsFLLogOffOrQuit,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLLogOffOrQuitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Only VisitFLLogOffOrQuit is called here, never the keyword variant.
			/// </summary>
			protected override void Visit (TdsFLLogOffOrQuit node, TContext ctx)
			{
				owner.VisitFLLogOffOrQuit(node, ctx);
			}
			protected override void BeforeChildren (TdsFLLogOffOrQuit node, TContext ctx)
			{
				owner.BeforeChildrenFLLogOffOrQuit(node, ctx);
			}
			protected override void AfterChildren (TdsFLLogOffOrQuit node, TContext ctx)
			{
				owner.AfterChildrenFLLogOffOrQuit(node, ctx);
			}
			protected override void EnterNode (TdsFLLogOffOrQuit node, TContext ctx)
			{
				owner.EnterNodeFLLogOffOrQuit(node, ctx);
			}
			protected override void ExitNode (TdsFLLogOffOrQuit node, TContext ctx)
			{
				owner.ExitNodeFLLogOffOrQuit(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLLogOn hooks to the provider.
		/// </summary>
		private class FLLogOnDelegate : AstDelegate<TdsFLLogOn,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLLogOnDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit passes the node and context to VisitFLLogOn unchanged.
			/// </summary>
			protected override void Visit (TdsFLLogOn node, TContext ctx)
			{
				owner.VisitFLLogOn(node, ctx);
			}
			protected override void BeforeChildren (TdsFLLogOn node, TContext ctx)
			{
				owner.BeforeChildrenFLLogOn(node, ctx);
			}
			protected override void AfterChildren (TdsFLLogOn node, TContext ctx)
			{
				owner.AfterChildrenFLLogOn(node, ctx);
			}
			protected override void EnterNode (TdsFLLogOn node, TContext ctx)
			{
				owner.EnterNodeFLLogOn(node, ctx);
			}
			protected override void ExitNode (TdsFLLogOn node, TContext ctx)
			{
				owner.ExitNodeFLLogOn(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLLogOffOrQuitKeyword hooks, kept apart from FLLogOffOrQuitDelegate.
		/// </summary>
		private class FLLogOffOrQuitKeywordDelegate : AstDelegate<TdsFLLogOffOrQuitKeyword,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLLogOffOrQuitKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLLogOffOrQuitKeyword with the keyword node it received.
			/// </summary>
			protected override void Visit (TdsFLLogOffOrQuitKeyword node, TContext ctx)
			{
				owner.VisitFLLogOffOrQuitKeyword(node, ctx);
			}
			protected override void BeforeChildren (TdsFLLogOffOrQuitKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFLLogOffOrQuitKeyword(node, ctx);
			}
			protected override void AfterChildren (TdsFLLogOffOrQuitKeyword node, TContext ctx)
			{
				owner.AfterChildrenFLLogOffOrQuitKeyword(node, ctx);
			}
			protected override void EnterNode (TdsFLLogOffOrQuitKeyword node, TContext ctx)
			{
				owner.EnterNodeFLLogOffOrQuitKeyword(node, ctx);
			}
			protected override void ExitNode (TdsFLLogOffOrQuitKeyword node, TContext ctx)
			{
				owner.ExitNodeFLLogOffOrQuitKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLMsg hooks. The matching keyword type has its own delegate just below.
		/// </summary>
		private class FLMsgDelegate : AstDelegate<TdsFLMsg,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLMsgDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit passes the node on to VisitFLMsg.
			/// </summary>
			protected override void Visit (TdsFLMsg node, TContext ctx)
			{
				owner.VisitFLMsg(node, ctx);
			}
			protected override void BeforeChildren (TdsFLMsg node, TContext ctx)
			{
				owner.BeforeChildrenFLMsg(node, ctx);
			}
			protected override void AfterChildren (TdsFLMsg node, TContext ctx)
			{
				owner.AfterChildrenFLMsg(node, ctx);
			}
			protected override void EnterNode (TdsFLMsg node, TContext ctx)
			{
				owner.EnterNodeFLMsg(node, ctx);
			}
			protected override void ExitNode (TdsFLMsg node, TContext ctx)
			{
				owner.ExitNodeFLMsg(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLMsgKeyword hooks to the provider methods whose names end in FLMsgKeyword.
		/// </summary>
		private class FLMsgKeywordDelegate : AstDelegate<TdsFLMsgKeyword,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLMsgKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLMsgKeyword and does nothing else.
			/// </summary>
			protected override void Visit (TdsFLMsgKeyword node, TContext ctx)
			{
				owner.VisitFLMsgKeyword(node, ctx);
			}
			protected override void BeforeChildren (TdsFLMsgKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFLMsgKeyword(node, ctx);
			}
			protected override void AfterChildren (TdsFLMsgKeyword node, TContext ctx)
			{
				owner.AfterChildrenFLMsgKeyword(node, ctx);
			}
			protected override void EnterNode (TdsFLMsgKeyword node, TContext ctx)
			{
				owner.EnterNodeFLMsgKeyword(node, ctx);
			}
			protected override void ExitNode (TdsFLMsgKeyword node, TContext ctx)
			{
				owner.ExitNodeFLMsgKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLNotify hooks. The HighOrMedium and Low node types each have their own
		/// delegate, so every one of the three is dispatched separately.
		/// </summary>
		private class FLNotifyDelegate : AstDelegate<TdsFLNotify,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLNotifyDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// A TdsFLNotify node reaches only VisitFLNotify from here.
			/// </summary>
			protected override void Visit (TdsFLNotify node, TContext ctx)
			{
				owner.VisitFLNotify(node, ctx);
			}
			protected override void BeforeChildren (TdsFLNotify node, TContext ctx)
			{
				owner.BeforeChildrenFLNotify(node, ctx);
			}
			protected override void AfterChildren (TdsFLNotify node, TContext ctx)
			{
				owner.AfterChildrenFLNotify(node, ctx);
			}
			protected override void EnterNode (TdsFLNotify node, TContext ctx)
			{
				owner.EnterNodeFLNotify(node, ctx);
			}
			protected override void ExitNode (TdsFLNotify node, TContext ctx)
			{
				owner.ExitNodeFLNotify(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLNotifyHighOrMedium hooks to the provider.
		/// </summary>
		private class FLNotifyHighOrMediumDelegate : AstDelegate<TdsFLNotifyHighOrMedium,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLNotifyHighOrMediumDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLNotifyHighOrMedium with the same node and context.
			/// </summary>
			protected override void Visit (TdsFLNotifyHighOrMedium node, TContext ctx)
			{
				owner.VisitFLNotifyHighOrMedium(node, ctx);
			}
			protected override void BeforeChildren (TdsFLNotifyHighOrMedium node, TContext ctx)
			{
				owner.BeforeChildrenFLNotifyHighOrMedium(node, ctx);
			}
			protected override void AfterChildren (TdsFLNotifyHighOrMedium node, TContext ctx)
			{
				owner.AfterChildrenFLNotifyHighOrMedium(node, ctx);
			}
			protected override void EnterNode (TdsFLNotifyHighOrMedium node, TContext ctx)
			{
				owner.EnterNodeFLNotifyHighOrMedium(node, ctx);
			}
			protected override void ExitNode (TdsFLNotifyHighOrMedium node, TContext ctx)
			{
				owner.ExitNodeFLNotifyHighOrMedium(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLNotifyLow hooks to the provider.
		/// </summary>
		private class FLNotifyLowDelegate : AstDelegate<TdsFLNotifyLow,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLNotifyLowDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLNotifyLow with the same node and context.
			/// </summary>
			protected override void Visit (TdsFLNotifyLow node, TContext ctx)
			{
				owner.VisitFLNotifyLow(node, ctx);
			}
			protected override void BeforeChildren (TdsFLNotifyLow node, TContext ctx)
			{
				owner.BeforeChildrenFLNotifyLow(node, ctx);
			}
			protected override void AfterChildren (TdsFLNotifyLow node, TContext ctx)
			{
				owner.AfterChildrenFLNotifyLow(node, ctx);
			}
			protected override void EnterNode (TdsFLNotifyLow node, TContext ctx)
			{
				owner.EnterNodeFLNotifyLow(node, ctx);
			}
			protected override void ExitNode (TdsFLNotifyLow node, TContext ctx)
			{
				owner.ExitNodeFLNotifyLow(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFloadUnit hooks. Only the F is upper-case in this name, and the provider
		/// methods follow it exactly, for example VisitFloadUnit.
		/// </summary>
		private class FloadUnitDelegate : AstDelegate<TdsFloadUnit,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FloadUnitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFloadUnit; because names are case-sensitive, a method named
			/// VisitFLoadUnit would not be called.
			/// </summary>
			protected override void Visit (TdsFloadUnit node, TContext ctx)
			{
				owner.VisitFloadUnit(node, ctx);
			}
			protected override void BeforeChildren (TdsFloadUnit node, TContext ctx)
			{
				owner.BeforeChildrenFloadUnit(node, ctx);
			}
			protected override void AfterChildren (TdsFloadUnit node, TContext ctx)
			{
				owner.AfterChildrenFloadUnit(node, ctx);
			}
			protected override void EnterNode (TdsFloadUnit node, TContext ctx)
			{
				owner.EnterNodeFloadUnit(node, ctx);
			}
			protected override void ExitNode (TdsFloadUnit node, TContext ctx)
			{
				owner.ExitNodeFloadUnit(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLOs hooks to the provider methods whose names end in FLOs.
		/// </summary>
		private class FLOsDelegate : AstDelegate<TdsFLOs,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLOsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit passes the node and context on unchanged.
			/// </summary>
			protected override void Visit (TdsFLOs node, TContext ctx)
			{
				owner.VisitFLOs(node, ctx);
			}
			protected override void BeforeChildren (TdsFLOs node, TContext ctx)
			{
				owner.BeforeChildrenFLOs(node, ctx);
			}
			protected override void AfterChildren (TdsFLOs node, TContext ctx)
			{
				owner.AfterChildrenFLOs(node, ctx);
			}
			protected override void EnterNode (TdsFLOs node, TContext ctx)
			{
				owner.EnterNodeFLOs(node, ctx);
			}
			protected override void ExitNode (TdsFLOs node, TContext ctx)
			{
				owner.ExitNodeFLOs(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLQueue hooks to the provider.
		/// </summary>
		private class FLQueueDelegate : AstDelegate<TdsFLQueue,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLQueueDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLQueue and nothing else.
			/// </summary>
			protected override void Visit (TdsFLQueue node, TContext ctx)
			{
				owner.VisitFLQueue(node, ctx);
			}
			protected override void BeforeChildren (TdsFLQueue node, TContext ctx)
			{
				owner.BeforeChildrenFLQueue(node, ctx);
			}
			protected override void AfterChildren (TdsFLQueue node, TContext ctx)
			{
				owner.AfterChildrenFLQueue(node, ctx);
			}
			protected override void EnterNode (TdsFLQueue node, TContext ctx)
			{
				owner.EnterNodeFLQueue(node, ctx);
			}
			protected override void ExitNode (TdsFLQueue node, TContext ctx)
			{
				owner.ExitNodeFLQueue(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLRecordStatement hooks. TdsFLRecordThruEndNumber has its own delegate, so
		/// it gets its own callbacks.
		/// </summary>
		private class FLRecordStatementDelegate : AstDelegate<TdsFLRecordStatement,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLRecordStatementDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// A TdsFLRecordStatement node reaches only VisitFLRecordStatement from here.
			/// </summary>
			protected override void Visit (TdsFLRecordStatement node, TContext ctx)
			{
				owner.VisitFLRecordStatement(node, ctx);
			}
			protected override void BeforeChildren (TdsFLRecordStatement node, TContext ctx)
			{
				owner.BeforeChildrenFLRecordStatement(node, ctx);
			}
			protected override void AfterChildren (TdsFLRecordStatement node, TContext ctx)
			{
				owner.AfterChildrenFLRecordStatement(node, ctx);
			}
			protected override void EnterNode (TdsFLRecordStatement node, TContext ctx)
			{
				owner.EnterNodeFLRecordStatement(node, ctx);
			}
			protected override void ExitNode (TdsFLRecordStatement node, TContext ctx)
			{
				owner.ExitNodeFLRecordStatement(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLRecordThruEndNumber hooks to the provider methods whose names end in
		/// FLRecordThruEndNumber.
		/// </summary>
		private class FLRecordThruEndNumberDelegate : AstDelegate<TdsFLRecordThruEndNumber,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLRecordThruEndNumberDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit passes the node on; any reading of numbers from it happens in the provider.
			/// </summary>
			protected override void Visit (TdsFLRecordThruEndNumber node, TContext ctx)
			{
				owner.VisitFLRecordThruEndNumber(node, ctx);
			}
			protected override void BeforeChildren (TdsFLRecordThruEndNumber node, TContext ctx)
			{
				owner.BeforeChildrenFLRecordThruEndNumber(node, ctx);
			}
			protected override void AfterChildren (TdsFLRecordThruEndNumber node, TContext ctx)
			{
				owner.AfterChildrenFLRecordThruEndNumber(node, ctx);
			}
			protected override void EnterNode (TdsFLRecordThruEndNumber node, TContext ctx)
			{
				owner.EnterNodeFLRecordThruEndNumber(node, ctx);
			}
			protected override void ExitNode (TdsFLRecordThruEndNumber node, TContext ctx)
			{
				owner.ExitNodeFLRecordThruEndNumber(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLRun hooks to the provider.
		/// </summary>
		private class FLRunDelegate : AstDelegate<TdsFLRun,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLRunDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLRun with the same node and context.
			/// </summary>
			protected override void Visit (TdsFLRun node, TContext ctx)
			{
				owner.VisitFLRun(node, ctx);
			}
			protected override void BeforeChildren (TdsFLRun node, TContext ctx)
			{
				owner.BeforeChildrenFLRun(node, ctx);
			}
			protected override void AfterChildren (TdsFLRun node, TContext ctx)
			{
				owner.AfterChildrenFLRun(node, ctx);
			}
			protected override void EnterNode (TdsFLRun node, TContext ctx)
			{
				owner.EnterNodeFLRun(node, ctx);
			}
			protected override void ExitNode (TdsFLRun node, TContext ctx)
			{
				owner.ExitNodeFLRun(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLSessions hooks. TdsFLSessionsMin is a separate type with its own delegate
		/// below.
		/// </summary>
		private class FLSessionsDelegate : AstDelegate<TdsFLSessions,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLSessionsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// A TdsFLSessions node reaches only VisitFLSessions from here, never
			/// VisitFLSessionsMin.
			/// </summary>
			protected override void Visit (TdsFLSessions node, TContext ctx)
			{
				owner.VisitFLSessions(node, ctx);
			}
			protected override void BeforeChildren (TdsFLSessions node, TContext ctx)
			{
				owner.BeforeChildrenFLSessions(node, ctx);
			}
			protected override void AfterChildren (TdsFLSessions node, TContext ctx)
			{
				owner.AfterChildrenFLSessions(node, ctx);
			}
			protected override void EnterNode (TdsFLSessions node, TContext ctx)
			{
				owner.EnterNodeFLSessions(node, ctx);
			}
			protected override void ExitNode (TdsFLSessions node, TContext ctx)
			{
				owner.ExitNodeFLSessions(node, ctx);
			}
		}
		/// <summary>
		/// Forwards TdsFLSessionsMin hooks to the provider methods whose names end in
		/// FLSessionsMin.
		/// </summary>
		private class FLSessionsMinDelegate : AstDelegate<TdsFLSessionsMin,TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public FLSessionsMinDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Calls VisitFLSessionsMin with the same node and context.
			/// </summary>
			protected override void Visit (TdsFLSessionsMin node, TContext ctx)
			{
				owner.VisitFLSessionsMin(node, ctx);
			}
			protected override void BeforeChildren (TdsFLSessionsMin node, TContext ctx)
			{
				owner.BeforeChildrenFLSessionsMin(node, ctx);
			}
			protected override void AfterChildren (TdsFLSessionsMin node, TContext ctx)
			{
				owner.AfterChildrenFLSessionsMin(node, ctx);
			}
			protected override void EnterNode (TdsFLSessionsMin node, TContext ctx)
			{
				owner.EnterNodeFLSessionsMin(node, ctx);
			}
			protected override void ExitNode (TdsFLSessionsMin node, TContext ctx)
			{
				owner.ExitNodeFLSessionsMin(node, ctx);
			}
		}
		private partial class FLSetSessionCharsetDelegate : AstDelegate<TdsFLSetSessionCharset,TContext>
		{
			/// <summary>
			/// Same owner field as the other delegates. This declaration of the partial class
			/// overrides only Visit and BeforeChildren.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// Stores the provider and passes the request to AstDelegate, as the other constructors
			/// do.
			/// </summary>
			public FLSetSessionCharsetDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) 
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit forwards a TdsFLSetSessionCharset node to VisitFLSetSessionCharset.
			/// </summary>
			protected override void Visit (TdsFLSetSessionCharset node, TContext ctx)
			{
				owner.VisitFLSetSessionCharset(node, ctx);
			}
			/// <summary>
			/// BeforeChildren forwards to BeforeChildrenFLSetSessionCharset; AfterChildren,
			/// EnterNode and ExitNode are not overridden in this declaration.
			/// </summary>
			protected override void BeforeChildren (TdsFLSetSessionCharset node, TContext ctx)
			{
				owner.BeforeChildrenFLSetSessionCharset(node, ctx);
			}
		}
	}
}
