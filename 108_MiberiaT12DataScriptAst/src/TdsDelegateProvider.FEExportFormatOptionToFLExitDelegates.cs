/*
 * Connects each script AST node type under the FileExport and FileLogon regions to the enclosing
 * TdsDelegateProvider through small nested delegate classes, one per node type. Each delegate
 * derives from AstDelegate for its node type, takes the provider and a VisitorRequest when
 * constructed, hands the request to the base class and keeps the provider as owner. Every
 * overridden hook forwards the node and context unchanged to the owner method whose name joins the
 * hook name and the node name. The real handling therefore lives in the provider, and the
 * delegates hold no state of their own beyond that owner reference. The outer class's TContext
 * passes straight through, so each delegate is tied to one provider instance and one context type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
	public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext> 
	{
		#region FileExport
		private partial class FEExportFormatOptionDelegate : AstDelegate<TdsFEExportFormatOption,TContext> {
			/// <summary>
			/// The constructor passes the request to the AstDelegate base and keeps the provider as
			/// owner. Every hook below depends on owner. A null provider is accepted here without a
			/// check and only fails, with a NullReferenceException, at the first hook call.
			/// </summary>
			public FEExportFormatOptionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// This override has no logic of its own. The same node and context reach the owner's
			/// VisitFEExportFormatOption, so to change how this node type is handled, change that
			/// provider method rather than this class.
			/// </summary>
			protected override void Visit(TdsFEExportFormatOption node, TContext ctx) { owner.VisitFEExportFormatOption(node,ctx); }
			/// <summary>
			/// BeforeChildren and AfterChildren each map to their own owner method. If the two were
			/// swapped, each provider method would run at the moment the base class calls the other
			/// hook.
			/// </summary>
			protected override void BeforeChildren(TdsFEExportFormatOption node, TContext ctx) { owner.BeforeChildrenFEExportFormatOption(node,ctx);}
			protected override void AfterChildren(TdsFEExportFormatOption node, TContext ctx) { owner.AfterChildrenFEExportFormatOption(node,ctx);}				
			/// <summary>
			/// EnterNode and ExitNode follow the same one-to-one mapping. A provider method runs
			/// exactly when the base class calls the matching hook, once per call, and receives the
			/// same node reference.
			/// </summary>
			protected override void EnterNode(TdsFEExportFormatOption node, TContext ctx) { owner.EnterNodeFEExportFormatOption(node,ctx);}
			protected override void ExitNode(TdsFEExportFormatOption node, TContext ctx) { owner.ExitNodeFEExportFormatOption(node,ctx); }
		}
		/// <summary>
		/// Same forwarding pattern for TdsFEExportModeOption. The node type in the generic argument
		/// and the suffix of each owner method must name the same node. The compiler only checks
		/// that the owner method accepts this node type, so a wrong suffix could still compile if
		/// the parameter types fit.
		/// </summary>
		private class FEExportModeOptionDelegate : AstDelegate<TdsFEExportModeOption,TContext> {
			/// <summary>
			/// The field is readonly, so a delegate stays bound to the provider that built it for
			/// its whole life. Any state that provider keeps is shared by every delegate built with
			/// it. Data that differs from call to call travels in ctx, which each hook passes along
			/// untouched.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// This is a private nested class, so only code inside TdsDelegateProvider can
			/// construct it and choose its owner and request.
			/// </summary>
			public FEExportModeOptionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// For a TdsFEExportModeOption node n and a context c, Visit(n, c) produces exactly one
			/// call, owner.VisitFEExportModeOption(n, c), with the same two references. Nothing is
			/// returned, and nothing is done before or after that call.
			/// </summary>
			protected override void Visit(TdsFEExportModeOption node, TContext ctx) { owner.VisitFEExportModeOption(node,ctx); }
			protected override void BeforeChildren(TdsFEExportModeOption node, TContext ctx) { owner.BeforeChildrenFEExportModeOption(node,ctx);}
			/// <summary>
			/// The After and Exit hooks of this delegate carry no extra logic either. Any cleanup
			/// for this node type belongs in the owner's AfterChildren and ExitNode methods.
			/// </summary>
			protected override void AfterChildren(TdsFEExportModeOption node, TContext ctx) { owner.AfterChildrenFEExportModeOption(node,ctx);}				
			protected override void EnterNode(TdsFEExportModeOption node, TContext ctx) { owner.EnterNodeFEExportModeOption(node,ctx);}
			protected override void ExitNode(TdsFEExportModeOption node, TContext ctx) { owner.ExitNodeFEExportModeOption(node,ctx); }
		}
		/// <summary>
		/// Delegate for TdsFEExportOutfile. It is the last one in the FileExport region and is
		/// built exactly like the two before it.
		/// </summary>
		private class FEExportOutfileDelegate : AstDelegate<TdsFEExportOutfile,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// As with the other delegates, the request goes to the base constructor before the
			/// owner is stored. The hooks only need owner once the base class starts calling them.
			/// </summary>
			public FEExportOutfileDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// Because this forwards as is, exceptions thrown by VisitFEExportOutfile propagate
			/// straight through this delegate to whatever invoked the hook.
			/// </summary>
			protected override void Visit(TdsFEExportOutfile node, TContext ctx) { owner.VisitFEExportOutfile(node,ctx); }
			protected override void BeforeChildren(TdsFEExportOutfile node, TContext ctx) { owner.BeforeChildrenFEExportOutfile(node,ctx);}
			protected override void AfterChildren(TdsFEExportOutfile node, TContext ctx) { owner.AfterChildrenFEExportOutfile(node,ctx);}				
			protected override void EnterNode(TdsFEExportOutfile node, TContext ctx) { owner.EnterNodeFEExportOutfile(node,ctx);}
			protected override void ExitNode(TdsFEExportOutfile node, TContext ctx) { owner.ExitNodeFEExportOutfile(node,ctx); }
		}
		#endregion
		#region FileLogon
		/// <summary>
		/// First delegate of the FileLogon region. It routes TdsFLDisplayErrorsSetRecordOption
		/// nodes to the owner methods ending in FLDisplayErrorsSetRecordOption.
		/// </summary>
		private class FLDisplayErrorsSetRecordOptionDelegate : AstDelegate<TdsFLDisplayErrorsSetRecordOption,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLDisplayErrorsSetRecordOptionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// The node is passed with its static type TdsFLDisplayErrorsSetRecordOption. The
			/// provider method receives it already typed and needs no cast.
			/// </summary>
			protected override void Visit(TdsFLDisplayErrorsSetRecordOption node, TContext ctx) { owner.VisitFLDisplayErrorsSetRecordOption(node,ctx); }
			protected override void BeforeChildren(TdsFLDisplayErrorsSetRecordOption node, TContext ctx) { owner.BeforeChildrenFLDisplayErrorsSetRecordOption(node,ctx);}
			protected override void AfterChildren(TdsFLDisplayErrorsSetRecordOption node, TContext ctx) { owner.AfterChildrenFLDisplayErrorsSetRecordOption(node,ctx);}				
			protected override void EnterNode(TdsFLDisplayErrorsSetRecordOption node, TContext ctx) { owner.EnterNodeFLDisplayErrorsSetRecordOption(node,ctx);}
			protected override void ExitNode(TdsFLDisplayErrorsSetRecordOption node, TContext ctx) { owner.ExitNodeFLDisplayErrorsSetRecordOption(node,ctx); }
		}
		/// <summary>
		/// Routes TdsFLNoStopSetRecordOption to its own owner method family. It shares no handler
		/// with the other set-record option delegates nearby.
		/// </summary>
		private class FLNoStopSetRecordOptionDelegate : AstDelegate<TdsFLNoStopSetRecordOption,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLNoStopSetRecordOptionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// Any return value or side effect comes only from owner.VisitFLNoStopSetRecordOption.
			/// This override adds nothing around that call.
			/// </summary>
			protected override void Visit(TdsFLNoStopSetRecordOption node, TContext ctx) { owner.VisitFLNoStopSetRecordOption(node,ctx); }
			protected override void BeforeChildren(TdsFLNoStopSetRecordOption node, TContext ctx) { owner.BeforeChildrenFLNoStopSetRecordOption(node,ctx);}
			protected override void AfterChildren(TdsFLNoStopSetRecordOption node, TContext ctx) { owner.AfterChildrenFLNoStopSetRecordOption(node,ctx);}				
			protected override void EnterNode(TdsFLNoStopSetRecordOption node, TContext ctx) { owner.EnterNodeFLNoStopSetRecordOption(node,ctx);}
			protected override void ExitNode(TdsFLNoStopSetRecordOption node, TContext ctx) { owner.ExitNodeFLNoStopSetRecordOption(node,ctx); }
		}
		/// <summary>
		/// TdsFLQuoteSetRecordKeyword and TdsFLQuoteSetRecordOption below get separate delegates
		/// and separate owner method families. Handling one node type in the provider does not
		/// cover the other.
		/// </summary>
		private class FLQuoteSetRecordKeywordDelegate : AstDelegate<TdsFLQuoteSetRecordKeyword,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLQuoteSetRecordKeywordDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// Calls go through the owner's keyword-specific methods only. Nothing here passes on
			/// to the option handlers.
			/// </summary>
			protected override void Visit(TdsFLQuoteSetRecordKeyword node, TContext ctx) { owner.VisitFLQuoteSetRecordKeyword(node,ctx); }
			protected override void BeforeChildren(TdsFLQuoteSetRecordKeyword node, TContext ctx) { owner.BeforeChildrenFLQuoteSetRecordKeyword(node,ctx);}
			protected override void AfterChildren(TdsFLQuoteSetRecordKeyword node, TContext ctx) { owner.AfterChildrenFLQuoteSetRecordKeyword(node,ctx);}				
			protected override void EnterNode(TdsFLQuoteSetRecordKeyword node, TContext ctx) { owner.EnterNodeFLQuoteSetRecordKeyword(node,ctx);}
			protected override void ExitNode(TdsFLQuoteSetRecordKeyword node, TContext ctx) { owner.ExitNodeFLQuoteSetRecordKeyword(node,ctx); }
		}
		/// <summary>
		/// Companion of the keyword delegate above, bound to TdsFLQuoteSetRecordOption and to the
		/// owner methods with that suffix.
		/// </summary>
		private class FLQuoteSetRecordOptionDelegate : AstDelegate<TdsFLQuoteSetRecordOption,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLQuoteSetRecordOptionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// The node and context reach VisitFLQuoteSetRecordOption unchanged, so that method
			/// sees exactly what the base class handed to this hook.
			/// </summary>
			protected override void Visit(TdsFLQuoteSetRecordOption node, TContext ctx) { owner.VisitFLQuoteSetRecordOption(node,ctx); }
			protected override void BeforeChildren(TdsFLQuoteSetRecordOption node, TContext ctx) { owner.BeforeChildrenFLQuoteSetRecordOption(node,ctx);}
			protected override void AfterChildren(TdsFLQuoteSetRecordOption node, TContext ctx) { owner.AfterChildrenFLQuoteSetRecordOption(node,ctx);}				
			protected override void EnterNode(TdsFLQuoteSetRecordOption node, TContext ctx) { owner.EnterNodeFLQuoteSetRecordOption(node,ctx);}
			protected override void ExitNode(TdsFLQuoteSetRecordOption node, TContext ctx) { owner.ExitNodeFLQuoteSetRecordOption(node,ctx); }
		}
		/// <summary>
		/// Delegate for TdsFLSetRecord. Like every delegate here, it keeps no node-specific state,
		/// so one instance can forward any number of nodes of this type.
		/// </summary>
		private class FLSetRecordDelegate : AstDelegate<TdsFLSetRecord,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLSetRecordDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// Each call forwards one node. If Visit runs for two TdsFLSetRecord nodes in a row,
			/// the owner's VisitFLSetRecord runs twice, once per node, in the same order.
			/// </summary>
			protected override void Visit(TdsFLSetRecord node, TContext ctx) { owner.VisitFLSetRecord(node,ctx); }
			protected override void BeforeChildren(TdsFLSetRecord node, TContext ctx) { owner.BeforeChildrenFLSetRecord(node,ctx);}
			protected override void AfterChildren(TdsFLSetRecord node, TContext ctx) { owner.AfterChildrenFLSetRecord(node,ctx);}				
			protected override void EnterNode(TdsFLSetRecord node, TContext ctx) { owner.EnterNodeFLSetRecord(node,ctx);}
			protected override void ExitNode(TdsFLSetRecord node, TContext ctx) { owner.ExitNodeFLSetRecord(node,ctx); }
		}
		/// <summary>
		/// Binds TdsFLSetRecordKeyword to its own family of owner methods, separate from the
		/// TdsFLSetRecord delegate just above.
		/// </summary>
		private class FLSetRecordKeywordDelegate : AstDelegate<TdsFLSetRecordKeyword,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLSetRecordKeywordDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLSetRecordKeyword node, TContext ctx) { owner.VisitFLSetRecordKeyword(node,ctx); }
			protected override void BeforeChildren(TdsFLSetRecordKeyword node, TContext ctx) { owner.BeforeChildrenFLSetRecordKeyword(node,ctx);}
			protected override void AfterChildren(TdsFLSetRecordKeyword node, TContext ctx) { owner.AfterChildrenFLSetRecordKeyword(node,ctx);}				
			protected override void EnterNode(TdsFLSetRecordKeyword node, TContext ctx) { owner.EnterNodeFLSetRecordKeyword(node,ctx);}
			protected override void ExitNode(TdsFLSetRecordKeyword node, TContext ctx) { owner.ExitNodeFLSetRecordKeyword(node,ctx); }
		}
		/// <summary>
		/// The Trim keyword and Trim option delegates keep the same split between keyword and
		/// option node types as the Quote pair.
		/// </summary>
		private class FLTrimSetRecordKeywordDelegate : AstDelegate<TdsFLTrimSetRecordKeyword,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLTrimSetRecordKeywordDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// Forwards to VisitFLTrimSetRecordKeyword with the node and context exactly as
			/// received.
			/// </summary>
			protected override void Visit(TdsFLTrimSetRecordKeyword node, TContext ctx) { owner.VisitFLTrimSetRecordKeyword(node,ctx); }
			protected override void BeforeChildren(TdsFLTrimSetRecordKeyword node, TContext ctx) { owner.BeforeChildrenFLTrimSetRecordKeyword(node,ctx);}
			protected override void AfterChildren(TdsFLTrimSetRecordKeyword node, TContext ctx) { owner.AfterChildrenFLTrimSetRecordKeyword(node,ctx);}				
			protected override void EnterNode(TdsFLTrimSetRecordKeyword node, TContext ctx) { owner.EnterNodeFLTrimSetRecordKeyword(node,ctx);}
			protected override void ExitNode(TdsFLTrimSetRecordKeyword node, TContext ctx) { owner.ExitNodeFLTrimSetRecordKeyword(node,ctx); }
		}
		/// <summary>
		/// Routes TdsFLTrimSetRecordOption to the owner methods with the matching suffix, following
		/// the same five-hook pattern.
		/// </summary>
		private class FLTrimSetRecordOptionDelegate : AstDelegate<TdsFLTrimSetRecordOption,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLTrimSetRecordOptionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// Has no behaviour of its own. Whatever VisitFLTrimSetRecordOption does is the whole
			/// visit for this node type.
			/// </summary>
			protected override void Visit(TdsFLTrimSetRecordOption node, TContext ctx) { owner.VisitFLTrimSetRecordOption(node,ctx); }
			protected override void BeforeChildren(TdsFLTrimSetRecordOption node, TContext ctx) { owner.BeforeChildrenFLTrimSetRecordOption(node,ctx);}
			protected override void AfterChildren(TdsFLTrimSetRecordOption node, TContext ctx) { owner.AfterChildrenFLTrimSetRecordOption(node,ctx);}				
			protected override void EnterNode(TdsFLTrimSetRecordOption node, TContext ctx) { owner.EnterNodeFLTrimSetRecordOption(node,ctx);}
			protected override void ExitNode(TdsFLTrimSetRecordOption node, TContext ctx) { owner.ExitNodeFLTrimSetRecordOption(node,ctx); }
		}
		/// <summary>
		/// This node type and its owner methods carry no FL prefix, unlike their neighbours in this
		/// region. The delegate name, the TdsAcctid generic argument and the Acctid suffix of each
		/// owner method must still line up.
		/// </summary>
		private class AcctidDelegate : AstDelegate<TdsAcctid,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public AcctidDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// For a TdsAcctid node a and context c, this results in owner.VisitAcctid(a, c) and
			/// nothing else.
			/// </summary>
			protected override void Visit(TdsAcctid node, TContext ctx) { owner.VisitAcctid(node,ctx); }
			protected override void BeforeChildren(TdsAcctid node, TContext ctx) { owner.BeforeChildrenAcctid(node,ctx);}
			protected override void AfterChildren(TdsAcctid node, TContext ctx) { owner.AfterChildrenAcctid(node,ctx);}				
			protected override void EnterNode(TdsAcctid node, TContext ctx) { owner.EnterNodeAcctid(node,ctx);}
			protected override void ExitNode(TdsAcctid node, TContext ctx) { owner.ExitNodeAcctid(node,ctx); }
		}
		/// <summary>
		/// Routes TdsFLAxsmod nodes to the owner methods ending in FLAxsmod, using the same five
		/// hooks as the rest.
		/// </summary>
		private class FLAxsmodDelegate : AstDelegate<TdsFLAxsmod,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLAxsmodDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLAxsmod node, TContext ctx) { owner.VisitFLAxsmod(node,ctx); }
			protected override void BeforeChildren(TdsFLAxsmod node, TContext ctx) { owner.BeforeChildrenFLAxsmod(node,ctx);}
			protected override void AfterChildren(TdsFLAxsmod node, TContext ctx) { owner.AfterChildrenFLAxsmod(node,ctx);}				
			protected override void EnterNode(TdsFLAxsmod node, TContext ctx) { owner.EnterNodeFLAxsmod(node,ctx);}
			protected override void ExitNode(TdsFLAxsmod node, TContext ctx) { owner.ExitNodeFLAxsmod(node,ctx); }
		}
		/// <summary>
		/// TdsFLBeginLoading and TdsFLEndLoading, further down, have separate delegates. Code that
		/// needs to see both nodes must handle them in both owner method families.
		/// </summary>
		private class FLBeginLoadingDelegate : AstDelegate<TdsFLBeginLoading,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLBeginLoadingDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// Forwards the node and context as given, so VisitFLBeginLoading receives exactly what
			/// this hook was called with.
			/// </summary>
			protected override void Visit(TdsFLBeginLoading node, TContext ctx) { owner.VisitFLBeginLoading(node,ctx); }
			protected override void BeforeChildren(TdsFLBeginLoading node, TContext ctx) { owner.BeforeChildrenFLBeginLoading(node,ctx);}
			protected override void AfterChildren(TdsFLBeginLoading node, TContext ctx) { owner.AfterChildrenFLBeginLoading(node,ctx);}				
			protected override void EnterNode(TdsFLBeginLoading node, TContext ctx) { owner.EnterNodeFLBeginLoading(node,ctx);}
			protected override void ExitNode(TdsFLBeginLoading node, TContext ctx) { owner.ExitNodeFLBeginLoading(node,ctx); }
		}
		/// <summary>
		/// TdsFLCheckPoint and TdsFLCheckPointOrIndicators below are distinct node types with
		/// distinct delegates. A handler written for one is not called for the other.
		/// </summary>
		private class FLCheckPointDelegate : AstDelegate<TdsFLCheckPoint,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLCheckPointDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLCheckPoint node, TContext ctx) { owner.VisitFLCheckPoint(node,ctx); }
			protected override void BeforeChildren(TdsFLCheckPoint node, TContext ctx) { owner.BeforeChildrenFLCheckPoint(node,ctx);}
			protected override void AfterChildren(TdsFLCheckPoint node, TContext ctx) { owner.AfterChildrenFLCheckPoint(node,ctx);}				
			protected override void EnterNode(TdsFLCheckPoint node, TContext ctx) { owner.EnterNodeFLCheckPoint(node,ctx);}
			protected override void ExitNode(TdsFLCheckPoint node, TContext ctx) { owner.ExitNodeFLCheckPoint(node,ctx); }
		}
		/// <summary>
		/// Delegate for TdsFLCheckPointOrIndicators. It forwards to owner methods with that full
		/// suffix, not to the FLCheckPoint ones.
		/// </summary>
		private class FLCheckPointOrIndicatorsDelegate : AstDelegate<TdsFLCheckPointOrIndicators,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLCheckPointOrIndicatorsDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLCheckPointOrIndicators node, TContext ctx) { owner.VisitFLCheckPointOrIndicators(node,ctx); }
			protected override void BeforeChildren(TdsFLCheckPointOrIndicators node, TContext ctx) { owner.BeforeChildrenFLCheckPointOrIndicators(node,ctx);}
			protected override void AfterChildren(TdsFLCheckPointOrIndicators node, TContext ctx) { owner.AfterChildrenFLCheckPointOrIndicators(node,ctx);}				
			protected override void EnterNode(TdsFLCheckPointOrIndicators node, TContext ctx) { owner.EnterNodeFLCheckPointOrIndicators(node,ctx);}
			protected override void ExitNode(TdsFLCheckPointOrIndicators node, TContext ctx) { owner.ExitNodeFLCheckPointOrIndicators(node,ctx); }
		}
		/// <summary>
		/// Routes TdsFLClear nodes to the owner methods ending in FLClear.
		/// </summary>
		private class FLClearDelegate : AstDelegate<TdsFLClear,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLClearDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLClear node, TContext ctx) { owner.VisitFLClear(node,ctx); }
			protected override void BeforeChildren(TdsFLClear node, TContext ctx) { owner.BeforeChildrenFLClear(node,ctx);}
			protected override void AfterChildren(TdsFLClear node, TContext ctx) { owner.AfterChildrenFLClear(node,ctx);}				
			protected override void EnterNode(TdsFLClear node, TContext ctx) { owner.EnterNodeFLClear(node,ctx);}
			protected override void ExitNode(TdsFLClear node, TContext ctx) { owner.ExitNodeFLClear(node,ctx); }
		}
		/// <summary>
		/// Delegate for TdsFLCommaNullIf, built like the others from an owner and a request.
		/// </summary>
		private class FLCommaNullIfDelegate : AstDelegate<TdsFLCommaNullIf,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLCommaNullIfDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLCommaNullIf node, TContext ctx) { owner.VisitFLCommaNullIf(node,ctx); }
			protected override void BeforeChildren(TdsFLCommaNullIf node, TContext ctx) { owner.BeforeChildrenFLCommaNullIf(node,ctx);}
			protected override void AfterChildren(TdsFLCommaNullIf node, TContext ctx) { owner.AfterChildrenFLCommaNullIf(node,ctx);}				
			protected override void EnterNode(TdsFLCommaNullIf node, TContext ctx) { owner.EnterNodeFLCommaNullIf(node,ctx);}
			protected override void ExitNode(TdsFLCommaNullIf node, TContext ctx) { owner.ExitNodeFLCommaNullIf(node,ctx); }
		}
		/// <summary>
		/// Routes TdsFLDataEncryption nodes to their owner methods. The delegate does not look at
		/// the node's content, so any decision based on it belongs to the provider.
		/// </summary>
		private class FLDataEncryptionDelegate : AstDelegate<TdsFLDataEncryption,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLDataEncryptionDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLDataEncryption node, TContext ctx) { owner.VisitFLDataEncryption(node,ctx); }
			protected override void BeforeChildren(TdsFLDataEncryption node, TContext ctx) { owner.BeforeChildrenFLDataEncryption(node,ctx);}
			protected override void AfterChildren(TdsFLDataEncryption node, TContext ctx) { owner.AfterChildrenFLDataEncryption(node,ctx);}				
			protected override void EnterNode(TdsFLDataEncryption node, TContext ctx) { owner.EnterNodeFLDataEncryption(node,ctx);}
			protected override void ExitNode(TdsFLDataEncryption node, TContext ctx) { owner.ExitNodeFLDataEncryption(node,ctx); }
		}
		/// <summary>
		/// TdsFLDateForm and TdsFLDateFormKeyword below are separate node types, each with its own
		/// delegate and owner method family.
		/// </summary>
		private class FLDateFormDelegate : AstDelegate<TdsFLDateForm,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLDateFormDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLDateForm node, TContext ctx) { owner.VisitFLDateForm(node,ctx); }
			protected override void BeforeChildren(TdsFLDateForm node, TContext ctx) { owner.BeforeChildrenFLDateForm(node,ctx);}
			protected override void AfterChildren(TdsFLDateForm node, TContext ctx) { owner.AfterChildrenFLDateForm(node,ctx);}				
			protected override void EnterNode(TdsFLDateForm node, TContext ctx) { owner.EnterNodeFLDateForm(node,ctx);}
			protected override void ExitNode(TdsFLDateForm node, TContext ctx) { owner.ExitNodeFLDateForm(node,ctx); }
		}
		private class FLDateFormKeywordDelegate : AstDelegate<TdsFLDateFormKeyword,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLDateFormKeywordDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLDateFormKeyword node, TContext ctx) { owner.VisitFLDateFormKeyword(node,ctx); }
			protected override void BeforeChildren(TdsFLDateFormKeyword node, TContext ctx) { owner.BeforeChildrenFLDateFormKeyword(node,ctx);}
			protected override void AfterChildren(TdsFLDateFormKeyword node, TContext ctx) { owner.AfterChildrenFLDateFormKeyword(node,ctx);}				
			protected override void EnterNode(TdsFLDateFormKeyword node, TContext ctx) { owner.EnterNodeFLDateFormKeyword(node,ctx);}
			protected override void ExitNode(TdsFLDateFormKeyword node, TContext ctx) { owner.ExitNodeFLDateFormKeyword(node,ctx); }
		}
		/// <summary>
		/// TdsFLDefineKeyword and TdsFLDefineStatement, right after it, are routed independently.
		/// Handling the statement does not reach the keyword's owner methods.
		/// </summary>
		private class FLDefineKeywordDelegate : AstDelegate<TdsFLDefineKeyword,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLDefineKeywordDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLDefineKeyword node, TContext ctx) { owner.VisitFLDefineKeyword(node,ctx); }
			protected override void BeforeChildren(TdsFLDefineKeyword node, TContext ctx) { owner.BeforeChildrenFLDefineKeyword(node,ctx);}
			protected override void AfterChildren(TdsFLDefineKeyword node, TContext ctx) { owner.AfterChildrenFLDefineKeyword(node,ctx);}				
			protected override void EnterNode(TdsFLDefineKeyword node, TContext ctx) { owner.EnterNodeFLDefineKeyword(node,ctx);}
			protected override void ExitNode(TdsFLDefineKeyword node, TContext ctx) { owner.ExitNodeFLDefineKeyword(node,ctx); }
		}
		/// <summary>
		/// Delegate for TdsFLDefineStatement, forwarding each of the five hooks to the owner method
		/// with the FLDefineStatement suffix.
		/// </summary>
		private class FLDefineStatementDelegate : AstDelegate<TdsFLDefineStatement,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLDefineStatementDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLDefineStatement node, TContext ctx) { owner.VisitFLDefineStatement(node,ctx); }
			protected override void BeforeChildren(TdsFLDefineStatement node, TContext ctx) { owner.BeforeChildrenFLDefineStatement(node,ctx);}
			protected override void AfterChildren(TdsFLDefineStatement node, TContext ctx) { owner.AfterChildrenFLDefineStatement(node,ctx);}				
			protected override void EnterNode(TdsFLDefineStatement node, TContext ctx) { owner.EnterNodeFLDefineStatement(node,ctx);}
			protected override void ExitNode(TdsFLDefineStatement node, TContext ctx) { owner.ExitNodeFLDefineStatement(node,ctx); }
		}
		/// <summary>
		/// Routes TdsFLDelimiterOrLiteral nodes to the owner methods ending in
		/// FLDelimiterOrLiteral.
		/// </summary>
		private class FLDelimiterOrLiteralDelegate : AstDelegate<TdsFLDelimiterOrLiteral,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLDelimiterOrLiteralDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLDelimiterOrLiteral node, TContext ctx) { owner.VisitFLDelimiterOrLiteral(node,ctx); }
			protected override void BeforeChildren(TdsFLDelimiterOrLiteral node, TContext ctx) { owner.BeforeChildrenFLDelimiterOrLiteral(node,ctx);}
			protected override void AfterChildren(TdsFLDelimiterOrLiteral node, TContext ctx) { owner.AfterChildrenFLDelimiterOrLiteral(node,ctx);}				
			protected override void EnterNode(TdsFLDelimiterOrLiteral node, TContext ctx) { owner.EnterNodeFLDelimiterOrLiteral(node,ctx);}
			protected override void ExitNode(TdsFLDelimiterOrLiteral node, TContext ctx) { owner.ExitNodeFLDelimiterOrLiteral(node,ctx); }
		}
		/// <summary>
		/// Counterpart of the FLBeginLoading delegate. It sends TdsFLEndLoading nodes to their own
		/// owner methods.
		/// </summary>
		private class FLEndLoadingDelegate : AstDelegate<TdsFLEndLoading,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLEndLoadingDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLEndLoading node, TContext ctx) { owner.VisitFLEndLoading(node,ctx); }
			protected override void BeforeChildren(TdsFLEndLoading node, TContext ctx) { owner.BeforeChildrenFLEndLoading(node,ctx);}
			protected override void AfterChildren(TdsFLEndLoading node, TContext ctx) { owner.AfterChildrenFLEndLoading(node,ctx);}				
			protected override void EnterNode(TdsFLEndLoading node, TContext ctx) { owner.EnterNodeFLEndLoading(node,ctx);}
			protected override void ExitNode(TdsFLEndLoading node, TContext ctx) { owner.ExitNodeFLEndLoading(node,ctx); }
		}
		/// <summary>
		/// Delegate for TdsFLErrLimit. Any range or limit check on the node would have to happen in
		/// the owner's methods, because this class passes the node through untouched.
		/// </summary>
		private class FLErrLimitDelegate : AstDelegate<TdsFLErrLimit,TContext> {
			private readonly TdsDelegateProvider<TContext> owner;
			public FLErrLimitDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			protected override void Visit(TdsFLErrLimit node, TContext ctx) { owner.VisitFLErrLimit(node,ctx); }
			protected override void BeforeChildren(TdsFLErrLimit node, TContext ctx) { owner.BeforeChildrenFLErrLimit(node,ctx);}
			protected override void AfterChildren(TdsFLErrLimit node, TContext ctx) { owner.AfterChildrenFLErrLimit(node,ctx);}				
			protected override void EnterNode(TdsFLErrLimit node, TContext ctx) { owner.EnterNodeFLErrLimit(node,ctx);}
			protected override void ExitNode(TdsFLErrLimit node, TContext ctx) { owner.ExitNodeFLErrLimit(node,ctx); }
		}
		private partial class FLExitDelegate : AstDelegate<TdsFLExit,TContext> {
			/// <summary>
			/// This partial delegate for TdsFLExit keeps the same readonly owner. Its hooks below
			/// forward to the owner's FLExit methods in the same way as every other delegate here.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
			public FLExitDelegate(TdsDelegateProvider<TContext> owner,VisitorRequest request) : base(request) { this.owner=owner;}
			/// <summary>
			/// For a TdsFLExit node x and context c, Visit(x, c) leads to the single call
			/// owner.VisitFLExit(x, c).
			/// </summary>
			protected override void Visit(TdsFLExit node, TContext ctx) { owner.VisitFLExit(node,ctx); }
			protected override void BeforeChildren(TdsFLExit node, TContext ctx) { owner.BeforeChildrenFLExit(node,ctx);}
			protected override void AfterChildren(TdsFLExit node, TContext ctx) { owner.AfterChildrenFLExit(node,ctx);}				
			/// <summary>
			/// EnterNode hands the exit node to EnterNodeFLExit with the context unchanged, like
			/// the matching hook in every other delegate here.
			/// </summary>
			protected override void EnterNode(TdsFLExit node, TContext ctx) { owner.EnterNodeFLExit(node,ctx);}
		}
		#endregion
	}
}
