using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public abstract partial class TdsDelegateProvider<TContext>: TdDelegateProvider<TContext>
	{
		#region TdsIndicData Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsIndicData
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._IndicData, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIndicData(TdsIndicData node, TContext ctx)
		{
			// TdsIndicData is handled here as a StatWithOnOrOFF statement, so an override of
			// AfterChildrenStatWithOnOrOFF also runs for it unless this method is overridden
			// without calling base.
			AfterChildrenStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsIndicData
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._IndicData, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIndicData(TdsIndicData node, TContext ctx)
		{
			// Entry for TdsIndicData goes to the StatWithOnOrOFF entry hook, so shared handling
			// for on/off statements also covers this node kind.
			EnterNodeStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsIndicData have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._IndicData, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIndicData(TdsIndicData node, TContext ctx)
		{
			// Leaving TdsIndicData runs the StatWithOnOrOFF exit hook. An override that does not
			// call base stops that shared exit handling for this kind.
			ExitNodeStatWithOnOrOFF(node, ctx);
		}
		#endregion
		#region TdsKeywordOrNumber Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsKeywordOrNumber (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordOrNumber, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitKeywordOrNumber(TdsKeywordOrNumber node, TContext ctx)
		{
			// TdsKeywordOrNumber counts as a compound node here. An override that skips base keeps
			// VisitCompound from seeing this node.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsKeywordOrNumber
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordOrNumber, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeywordOrNumber(TdsKeywordOrNumber node, TContext ctx)
		{
			// Before the children of TdsKeywordOrNumber, the compound hook runs. Shared compound
			// setup depends on this call reaching it.
			BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsKeywordOrNumber
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordOrNumber, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeywordOrNumber(TdsKeywordOrNumber node, TContext ctx)
		{
			// After the children, the compound hook runs. Work paired with BeforeChildrenCompound
			// is only balanced if both calls are kept or both are dropped.
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsKeywordOrNumber
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordOrNumber, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeywordOrNumber(TdsKeywordOrNumber node, TContext ctx)
		{
			// Entry goes to the compound entry hook. This pairs with ExitNodeCompound in
			// ExitNodeKeywordOrNumber, so an override should keep both or neither.
			EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsKeywordOrNumber have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordOrNumber, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeywordOrNumber(TdsKeywordOrNumber node, TContext ctx)
		{
			// Exit goes to the compound exit hook, which closes what EnterNodeCompound opened for
			// this node.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdsKeywordWithNumericValue Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsKeywordWithNumericValue (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordWithNumericValue, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitKeywordWithNumericValue(TdsKeywordWithNumericValue node, TContext ctx)
		{
			// TdsKeywordWithNumericValue is visited as a compound node. Handling it differently
			// from TdsKeywordOrNumber needs an override here.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsKeywordWithNumericValue
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordWithNumericValue, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeywordWithNumericValue(TdsKeywordWithNumericValue node, TContext ctx)
		{
			// The compound before-children hook runs for this kind, the same one used for other
			// compound nodes in this class.
			BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsKeywordWithNumericValue
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordWithNumericValue, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeywordWithNumericValue(TdsKeywordWithNumericValue node, TContext ctx)
		{
			// The compound after-children hook runs, and it matches the call in
			// BeforeChildrenKeywordWithNumericValue.
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsKeywordWithNumericValue
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordWithNumericValue, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeywordWithNumericValue(TdsKeywordWithNumericValue node, TContext ctx)
		{
			// Entry goes to the compound entry hook. An override that does not call base drops any
			// compound-level tracking kept in ctx for this node.
			EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsKeywordWithNumericValue have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._KeywordWithNumericValue, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeywordWithNumericValue(TdsKeywordWithNumericValue node, TContext ctx)
		{
			// Exit goes to the compound exit hook. Keep this paired with the entry call so that
			// compound-level state stays balanced.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdsLabel Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLabel (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Label, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLabel(TdsLabel node, TContext ctx)
		{
			// TdsLabel is treated as a StatWithPoint statement, so shared handling for point
			// statements also runs for labels.
			VisitStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLabel
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Label, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLabel(TdsLabel node, TContext ctx)
		{
			// Before the label's children, the StatWithPoint hook runs. Overriding this method
			// without calling base cuts labels out of that shared step.
			BeforeChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLabel
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Label, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLabel(TdsLabel node, TContext ctx)
		{
			// After the label's children, the StatWithPoint hook runs. This mirrors
			// BeforeChildrenStatWithPoint for the same node.
			AfterChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLabel
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Label, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLabel(TdsLabel node, TContext ctx)
		{
			// Entry for TdsLabel goes to the StatWithPoint entry hook. That hook is the one shared
			// by TdsLogdata, TdsLogmech, TdsLogOff and TdsMessageOut.
			EnterNodeStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLabel have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Label, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLabel(TdsLabel node, TContext ctx)
		{
			// Exit for TdsLabel goes to the StatWithPoint exit hook, closing what its entry hook
			// began.
			ExitNodeStatWithPoint(node, ctx);
		}
		#endregion
		#region TdsLargeDataMode Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLargeDataMode (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LargeDataMode, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLargeDataMode(TdsLargeDataMode node, TContext ctx)
		{
			// TdsLargeDataMode is handled as a StatWithOnOrOFF statement, together with
			// TdsIndicData, TdsLogonPrompt and TdsOmit.
			VisitStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLargeDataMode
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LargeDataMode, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLargeDataMode(TdsLargeDataMode node, TContext ctx)
		{
			// The on/off before-children hook runs. Handling that differs for this mode alone
			// belongs in an override of this method.
			BeforeChildrenStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLargeDataMode
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LargeDataMode, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLargeDataMode(TdsLargeDataMode node, TContext ctx)
		{
			// The on/off after-children hook runs. It matches the before-children call for this
			// node kind.
			AfterChildrenStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLargeDataMode
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LargeDataMode, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLargeDataMode(TdsLargeDataMode node, TContext ctx)
		{
			// Entry goes to the StatWithOnOrOFF entry hook. Dropping it would hide this node from
			// shared on/off entry handling.
			EnterNodeStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLargeDataMode have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LargeDataMode, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLargeDataMode(TdsLargeDataMode node, TContext ctx)
		{
			// Exit goes to the StatWithOnOrOFF exit hook. Keep it paired with the entry hook so
			// that state in ctx stays balanced.
			ExitNodeStatWithOnOrOFF(node, ctx);
		}
		#endregion
		#region TdsLimit Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLimit (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Limit, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLimit(TdsLimit node, TContext ctx)
		{
			// TdsLimit is visited as a compound node and not as a statement kind. Statement-level
			// hooks therefore do not see it through this path.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLimit
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Limit, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLimit(TdsLimit node, TContext ctx)
		{
			// The compound before-children hook runs for TdsLimit.
			BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLimit
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Limit, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLimit(TdsLimit node, TContext ctx)
		{
			// The compound after-children hook runs. It closes the step that
			// BeforeChildrenCompound began for this node.
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLimit
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Limit, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLimit(TdsLimit node, TContext ctx)
		{
			// Entry goes to the compound entry hook. It pairs with ExitNodeCompound in
			// ExitNodeLimit.
			EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLimit have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Limit, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLimit(TdsLimit node, TContext ctx)
		{
			// Exit goes to the compound exit hook, which balances the entry call for TdsLimit.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdsLiteralPunctuatorSequence Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLiteralPunctuatorSequence (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralPunctuatorSequence, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLiteralPunctuatorSequence(TdsLiteralPunctuatorSequence node, TContext ctx)
		{
			// TdsLiteralPunctuatorSequence is visited as a compound node, so compound-level
			// overrides also apply to punctuator sequences.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLiteralPunctuatorSequence
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralPunctuatorSequence, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLiteralPunctuatorSequence(TdsLiteralPunctuatorSequence node, TContext ctx)
		{
			// The compound before-children hook runs for this sequence node.
			BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLiteralPunctuatorSequence
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralPunctuatorSequence, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLiteralPunctuatorSequence(TdsLiteralPunctuatorSequence node, TContext ctx)
		{
			// The compound after-children hook runs. It is the partner of the before-children call
			// for this node.
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLiteralPunctuatorSequence
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralPunctuatorSequence, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLiteralPunctuatorSequence(TdsLiteralPunctuatorSequence node, TContext ctx)
		{
			// Entry goes to the compound entry hook. An override should call base unless compound
			// entry handling is meant to be skipped.
			EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLiteralPunctuatorSequence have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LiteralPunctuatorSequence, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLiteralPunctuatorSequence(TdsLiteralPunctuatorSequence node, TContext ctx)
		{
			// Exit goes to the compound exit hook, paired with the entry call for this node.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdsLogdata Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLogdata (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logdata, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLogdata(TdsLogdata node, TContext ctx)
		{
			// TdsLogdata is treated as a StatWithPoint statement and shares handling with TdsLabel
			// and the other point statements.
			VisitStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogdata
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logdata, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLogdata(TdsLogdata node, TContext ctx)
		{
			// The StatWithPoint before-children hook runs for TdsLogdata.
			BeforeChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLogdata
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logdata, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLogdata(TdsLogdata node, TContext ctx)
		{
			// The StatWithPoint after-children hook runs. It matches the before-children call.
			AfterChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogdata
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logdata, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLogdata(TdsLogdata node, TContext ctx)
		{
			// Entry goes to the StatWithPoint entry hook. Without it, shared point-statement entry
			// handling would not run for this node.
			EnterNodeStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLogdata have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logdata, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLogdata(TdsLogdata node, TContext ctx)
		{
			// Exit goes to the StatWithPoint exit hook, balancing the entry call for TdsLogdata.
			ExitNodeStatWithPoint(node, ctx);
		}
		#endregion
		#region TdsLogmech Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLogmech (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logmech, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLogmech(TdsLogmech node, TContext ctx)
		{
			// TdsLogmech is visited as a StatWithPoint statement, so an override of
			// VisitStatWithPoint also handles it.
			VisitStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogmech
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logmech, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLogmech(TdsLogmech node, TContext ctx)
		{
			// The StatWithPoint before-children hook runs for TdsLogmech.
			BeforeChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLogmech
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logmech, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLogmech(TdsLogmech node, TContext ctx)
		{
			// The StatWithPoint after-children hook runs, paired with the before-children call.
			AfterChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogmech
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logmech, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLogmech(TdsLogmech node, TContext ctx)
		{
			// Entry goes to the StatWithPoint entry hook. Keep it paired with the exit call in
			// ExitNodeLogmech.
			EnterNodeStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLogmech have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Logmech, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLogmech(TdsLogmech node, TContext ctx)
		{
			// Exit goes to the StatWithPoint exit hook, closing the entry step for this node.
			ExitNodeStatWithPoint(node, ctx);
		}
		#endregion
		#region TdsLogOff Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLogOff (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogOff, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLogOff(TdsLogOff node, TContext ctx)
		{
			// TdsLogOff is a StatWithPoint statement here, grouped with TdsLogdata and TdsLogmech.
			VisitStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogOff
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogOff, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLogOff(TdsLogOff node, TContext ctx)
		{
			// The StatWithPoint before-children hook runs for TdsLogOff.
			BeforeChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLogOff
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogOff, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLogOff(TdsLogOff node, TContext ctx)
		{
			// The StatWithPoint after-children hook runs. It mirrors the before-children call.
			AfterChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogOff
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogOff, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLogOff(TdsLogOff node, TContext ctx)
		{
			// Entry goes to the StatWithPoint entry hook. An override that skips base removes
			// TdsLogOff from shared entry handling.
			EnterNodeStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLogOff have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogOff, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLogOff(TdsLogOff node, TContext ctx)
		{
			// Exit goes to the StatWithPoint exit hook, balancing the entry call.
			ExitNodeStatWithPoint(node, ctx);
		}
		#endregion
		#region TdsLogonPrompt Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsLogonPrompt (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogonPrompt, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLogonPrompt(TdsLogonPrompt node, TContext ctx)
		{
			// TdsLogonPrompt is handled as a StatWithOnOrOFF statement, not as a point statement
			// like the other log nodes.
			VisitStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogonPrompt
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogonPrompt, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLogonPrompt(TdsLogonPrompt node, TContext ctx)
		{
			// The on/off before-children hook runs for TdsLogonPrompt.
			BeforeChildrenStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsLogonPrompt
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogonPrompt, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLogonPrompt(TdsLogonPrompt node, TContext ctx)
		{
			// The on/off after-children hook runs, paired with the before-children call.
			AfterChildrenStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsLogonPrompt
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogonPrompt, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLogonPrompt(TdsLogonPrompt node, TContext ctx)
		{
			// Entry goes to the StatWithOnOrOFF entry hook. Shared on/off handling relies on this
			// call for this kind.
			EnterNodeStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsLogonPrompt have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._LogonPrompt, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLogonPrompt(TdsLogonPrompt node, TContext ctx)
		{
			// Exit goes to the StatWithOnOrOFF exit hook, balancing the entry call.
			ExitNodeStatWithOnOrOFF(node, ctx);
		}
		#endregion
		#region TdsMaxError Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsMaxError (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxError, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMaxError(TdsMaxError node, TContext ctx)
		{
			// TdsMaxError is treated as a StatWithSet statement and shares handling with TdsNotify
			// and TdsNull.
			VisitStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsMaxError
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxError, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMaxError(TdsMaxError node, TContext ctx)
		{
			// The StatWithSet before-children hook runs for TdsMaxError.
			BeforeChildrenStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsMaxError
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxError, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMaxError(TdsMaxError node, TContext ctx)
		{
			// The StatWithSet after-children hook runs. It matches the before-children call.
			AfterChildrenStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsMaxError
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxError, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMaxError(TdsMaxError node, TContext ctx)
		{
			// Entry goes to the StatWithSet entry hook. Keep it paired with ExitNodeStatWithSet in
			// ExitNodeMaxError.
			EnterNodeStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsMaxError have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxError, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMaxError(TdsMaxError node, TContext ctx)
		{
			// Exit goes to the StatWithSet exit hook, closing the entry step.
			ExitNodeStatWithSet(node, ctx);
		}
		#endregion
		#region TdsMaxReqTimeParameter Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsMaxReqTimeParameter (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxReqTimeParameter, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMaxReqTimeParameter(TdsMaxReqTimeParameter node, TContext ctx)
		{
			// TdsMaxReqTimeParameter is visited as a compound node, like the other parameter nodes
			// in this class.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsMaxReqTimeParameter
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxReqTimeParameter, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMaxReqTimeParameter(TdsMaxReqTimeParameter node, TContext ctx)
		{
			// The compound before-children hook runs for this parameter node.
			BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsMaxReqTimeParameter
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxReqTimeParameter, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMaxReqTimeParameter(TdsMaxReqTimeParameter node, TContext ctx)
		{
			// The compound after-children hook runs, paired with the before-children call.
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsMaxReqTimeParameter
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxReqTimeParameter, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMaxReqTimeParameter(TdsMaxReqTimeParameter node, TContext ctx)
		{
			// Entry goes to the compound entry hook. It pairs with the exit call for this node.
			EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsMaxReqTimeParameter have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MaxReqTimeParameter, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMaxReqTimeParameter(TdsMaxReqTimeParameter node, TContext ctx)
		{
			// Exit goes to the compound exit hook, balancing the entry call.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdsMessageOut Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsMessageOut (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MessageOut, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMessageOut(TdsMessageOut node, TContext ctx)
		{
			// TdsMessageOut is a StatWithPoint statement here, so point-statement overrides also
			// cover it.
			VisitStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsMessageOut
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MessageOut, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMessageOut(TdsMessageOut node, TContext ctx)
		{
			// The StatWithPoint before-children hook runs for TdsMessageOut.
			BeforeChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsMessageOut
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MessageOut, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMessageOut(TdsMessageOut node, TContext ctx)
		{
			// The StatWithPoint after-children hook runs. It mirrors the before-children call.
			AfterChildrenStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsMessageOut
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MessageOut, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMessageOut(TdsMessageOut node, TContext ctx)
		{
			// Entry goes to the StatWithPoint entry hook. Skipping base would leave this node out
			// of shared entry handling.
			EnterNodeStatWithPoint(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsMessageOut have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._MessageOut, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMessageOut(TdsMessageOut node, TContext ctx)
		{
			// Exit goes to the StatWithPoint exit hook, balancing the entry call.
			ExitNodeStatWithPoint(node, ctx);
		}
		#endregion
		#region TdsNotify Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsNotify (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Notify, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitNotify(TdsNotify node, TContext ctx)
		{
			// TdsNotify is handled as a StatWithSet statement, while its parameter node
			// TdsNotifyParameter is handled as a compound node.
			VisitStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsNotify
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Notify, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNotify(TdsNotify node, TContext ctx)
		{
			// The StatWithSet before-children hook runs for TdsNotify.
			BeforeChildrenStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsNotify
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Notify, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNotify(TdsNotify node, TContext ctx)
		{
			// The StatWithSet after-children hook runs, paired with the before-children call.
			AfterChildrenStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsNotify
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Notify, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNotify(TdsNotify node, TContext ctx)
		{
			// Entry goes to the StatWithSet entry hook. Keep it paired with the exit call in
			// ExitNodeNotify.
			EnterNodeStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsNotify have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Notify, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNotify(TdsNotify node, TContext ctx)
		{
			// Exit goes to the StatWithSet exit hook, closing the entry step.
			ExitNodeStatWithSet(node, ctx);
		}
		#endregion
		#region TdsNotifyParameter Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsNotifyParameter (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NotifyParameter, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitNotifyParameter(TdsNotifyParameter node, TContext ctx)
		{
			// TdsNotifyParameter is visited as a compound node, separately from the StatWithSet
			// handling of TdsNotify.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsNotifyParameter
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NotifyParameter, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNotifyParameter(TdsNotifyParameter node, TContext ctx)
		{
			// The compound before-children hook runs for this parameter node.
			BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsNotifyParameter
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NotifyParameter, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNotifyParameter(TdsNotifyParameter node, TContext ctx)
		{
			// The compound after-children hook runs. It matches the before-children call.
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsNotifyParameter
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NotifyParameter, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNotifyParameter(TdsNotifyParameter node, TContext ctx)
		{
			// Entry goes to the compound entry hook, paired with the exit call for this node.
			EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsNotifyParameter have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._NotifyParameter, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNotifyParameter(TdsNotifyParameter node, TContext ctx)
		{
			// Exit goes to the compound exit hook, balancing the entry call.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdsNull Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsNull (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Null, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitNull(TdsNull node, TContext ctx)
		{
			// TdsNull is a StatWithSet statement node in the script tree, so shared set-statement
			// handling applies to it.
			VisitStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsNull
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Null, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNull(TdsNull node, TContext ctx)
		{
			// The StatWithSet before-children hook runs for TdsNull.
			BeforeChildrenStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsNull
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Null, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNull(TdsNull node, TContext ctx)
		{
			// The StatWithSet after-children hook runs, paired with the before-children call.
			AfterChildrenStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsNull
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Null, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNull(TdsNull node, TContext ctx)
		{
			// Entry goes to the StatWithSet entry hook. Without it, shared entry handling would
			// skip this node.
			EnterNodeStatWithSet(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsNull have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Null, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNull(TdsNull node, TContext ctx)
		{
			// Exit goes to the StatWithSet exit hook, balancing the entry call.
			ExitNodeStatWithSet(node, ctx);
		}
		#endregion
		#region TdsOmit Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsOmit (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Omit, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitOmit(TdsOmit node, TContext ctx)
		{
			// TdsOmit is handled as a StatWithOnOrOFF statement, while TdsOmitParameters is
			// handled as a compound node.
			VisitStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsOmit
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Omit, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOmit(TdsOmit node, TContext ctx)
		{
			// The on/off before-children hook runs for TdsOmit.
			BeforeChildrenStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsOmit
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Omit, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOmit(TdsOmit node, TContext ctx)
		{
			// The on/off after-children hook runs. It mirrors the before-children call.
			AfterChildrenStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsOmit
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Omit, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOmit(TdsOmit node, TContext ctx)
		{
			// Entry goes to the StatWithOnOrOFF entry hook. Keep it paired with the exit call in
			// ExitNodeOmit.
			EnterNodeStatWithOnOrOFF(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsOmit have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Omit, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOmit(TdsOmit node, TContext ctx)
		{
			// Exit goes to the StatWithOnOrOFF exit hook, closing the entry step.
			ExitNodeStatWithOnOrOFF(node, ctx);
		}
		#endregion
		#region TdsOmitParameters Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsOmitParameters (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OmitParameters, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitOmitParameters(TdsOmitParameters node, TContext ctx)
		{
			// TdsOmitParameters is visited as a compound node, so compound-level overrides apply
			// to it.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsOmitParameters
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OmitParameters, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOmitParameters(TdsOmitParameters node, TContext ctx)
		{
			// The compound before-children hook runs for this parameter node.
			BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed after children of TdsOmitParameters
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OmitParameters, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOmitParameters(TdsOmitParameters node, TContext ctx)
		{
			// The compound after-children hook runs, paired with the before-children call.
			AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsOmitParameters
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OmitParameters, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOmitParameters(TdsOmitParameters node, TContext ctx)
		{
			// Entry goes to the compound entry hook, paired with the exit call for this node.
			EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed when all children of TdsOmitParameters have been visited
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OmitParameters, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOmitParameters(TdsOmitParameters node, TContext ctx)
		{
			// Exit goes to the compound exit hook, balancing the entry call.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdsOnParameters Delegates
		/// <summary>
		/// Provide delegate with customized handling to be executed when visiting TdsOnParameters (non-container node)
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OnParameters, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitOnParameters(TdsOnParameters node, TContext ctx)
		{
			// TdsOnParameters is visited as a compound node, the same way as TdsOmitParameters.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Provide delegate with customized handling to be executed before children of TdsOnParameters
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._OnParameters, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOnParameters(TdsOnParameters node, TContext ctx)
		{
			// The compound before-children hook runs for TdsOnParameters, so shared compound setup
			// also covers it.
			BeforeChildrenCompound(node, ctx);
		}
		#endregion
	}
}
