#nullable disable
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Jupyter.AST;

/// <summary>
/// Delegate provider for Jupyter AST.
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(1, 22)]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public abstract class JupyterDelegateProvider<TContext> : JsonDelegateProvider<TContext>
{
	/// <summary>
	/// This constructor registers the provider with the shared Jupyter language services instance.
	/// </summary>
	protected JupyterDelegateProvider() : base(JupyterLanguageServices.Instance) { }

	/// <summary>
	/// This constructor lets a subclass supply other language services. It is passed unchanged to
	/// the JSON provider.
	/// </summary>
	protected JupyterDelegateProvider(Zenletia.Common.AST.LanguageServices language) : base(language) { }

	#region Delegate Methods MagicId
	/// <summary>
	/// Visiting event for the MagicId node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicId, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicId(Jupyter.AST.JupyterMagicId node, TContext ctx)
		=> VisitAtom(node, ctx);

	/// <summary>
	/// Before children event for the MagicId node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicId, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicId(Jupyter.AST.JupyterMagicId node, TContext ctx)
		=> BeforeChildrenAtom(node, ctx);

	/// <summary>
	/// After children event for the MagicId node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicId, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicId(Jupyter.AST.JupyterMagicId node, TContext ctx)
		=> AfterChildrenAtom(node, ctx);

	/// <summary>
	/// Entering event for the MagicId node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicId, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicId(Jupyter.AST.JupyterMagicId node, TContext ctx)
		=> EnterNodeAtom(node, ctx);

	/// <summary>
	/// Exiting event for the MagicId node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicId, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicId(Jupyter.AST.JupyterMagicId node, TContext ctx)
		=> ExitNodeAtom(node, ctx);
	#endregion

	#region Delegate Methods Punctuator
	/// <summary>
	/// Visiting event for the Punctuator node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Punctuator, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitPunctuator(Jupyter.AST.JupyterPunctuator node, TContext ctx)
		=> VisitAtom(node, ctx);

	/// <summary>
	/// Before children event for the Punctuator node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Punctuator, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPunctuator(Jupyter.AST.JupyterPunctuator node, TContext ctx)
		=> BeforeChildrenAtom(node, ctx);

	/// <summary>
	/// After children event for the Punctuator node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Punctuator, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPunctuator(Jupyter.AST.JupyterPunctuator node, TContext ctx)
		=> AfterChildrenAtom(node, ctx);

	/// <summary>
	/// Entering event for the Punctuator node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Punctuator, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodePunctuator(Jupyter.AST.JupyterPunctuator node, TContext ctx)
		=> EnterNodeAtom(node, ctx);

	/// <summary>
	/// Exiting event for the Punctuator node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Punctuator, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodePunctuator(Jupyter.AST.JupyterPunctuator node, TContext ctx)
		=> ExitNodeAtom(node, ctx);
	#endregion

	#region Delegate Methods PythonKeyword
	/// <summary>
	/// Visiting event for the PythonKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonKeyword, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitPythonKeyword(Jupyter.AST.JupyterPythonKeyword node, TContext ctx)
		=> VisitAtom(node, ctx);

	/// <summary>
	/// Before children event for the PythonKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonKeyword, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPythonKeyword(Jupyter.AST.JupyterPythonKeyword node, TContext ctx)
		=> BeforeChildrenAtom(node, ctx);

	/// <summary>
	/// After children event for the PythonKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonKeyword, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPythonKeyword(Jupyter.AST.JupyterPythonKeyword node, TContext ctx)
		=> AfterChildrenAtom(node, ctx);

	/// <summary>
	/// Entering event for the PythonKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonKeyword, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodePythonKeyword(Jupyter.AST.JupyterPythonKeyword node, TContext ctx)
		=> EnterNodeAtom(node, ctx);

	/// <summary>
	/// Exiting event for the PythonKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonKeyword, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodePythonKeyword(Jupyter.AST.JupyterPythonKeyword node, TContext ctx)
		=> ExitNodeAtom(node, ctx);
	#endregion

	#region Delegate Methods ScalaKeyword
	/// <summary>
	/// Visiting event for the ScalaKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaKeyword, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitScalaKeyword(Jupyter.AST.JupyterScalaKeyword node, TContext ctx)
		=> VisitAtom(node, ctx);

	/// <summary>
	/// Before children event for the ScalaKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaKeyword, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenScalaKeyword(Jupyter.AST.JupyterScalaKeyword node, TContext ctx)
		=> BeforeChildrenAtom(node, ctx);

	/// <summary>
	/// After children event for the ScalaKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaKeyword, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenScalaKeyword(Jupyter.AST.JupyterScalaKeyword node, TContext ctx)
		=> AfterChildrenAtom(node, ctx);

	/// <summary>
	/// Entering event for the ScalaKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaKeyword, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeScalaKeyword(Jupyter.AST.JupyterScalaKeyword node, TContext ctx)
		=> EnterNodeAtom(node, ctx);

	/// <summary>
	/// Exiting event for the ScalaKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaKeyword, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeScalaKeyword(Jupyter.AST.JupyterScalaKeyword node, TContext ctx)
		=> ExitNodeAtom(node, ctx);
	#endregion

	#region Delegate Methods SqlKeyword
	/// <summary>
	/// Visiting event for the SqlKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlKeyword, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSqlKeyword(Jupyter.AST.JupyterSqlKeyword node, TContext ctx)
		=> VisitAtom(node, ctx);

	/// <summary>
	/// Before children event for the SqlKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlKeyword, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSqlKeyword(Jupyter.AST.JupyterSqlKeyword node, TContext ctx)
		=> BeforeChildrenAtom(node, ctx);

	/// <summary>
	/// After children event for the SqlKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlKeyword, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSqlKeyword(Jupyter.AST.JupyterSqlKeyword node, TContext ctx)
		=> AfterChildrenAtom(node, ctx);

	/// <summary>
	/// Entering event for the SqlKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlKeyword, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSqlKeyword(Jupyter.AST.JupyterSqlKeyword node, TContext ctx)
		=> EnterNodeAtom(node, ctx);

	/// <summary>
	/// Exiting event for the SqlKeyword node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlKeyword, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSqlKeyword(Jupyter.AST.JupyterSqlKeyword node, TContext ctx)
		=> ExitNodeAtom(node, ctx);
	#endregion

	#region Delegate Methods Text
	/// <summary>
	/// Visiting event for the Text node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Text, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitText(Jupyter.AST.JupyterText node, TContext ctx)
		=> VisitAtom(node, ctx);

	/// <summary>
	/// Before children event for the Text node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Text, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenText(Jupyter.AST.JupyterText node, TContext ctx)
		=> BeforeChildrenAtom(node, ctx);

	/// <summary>
	/// After children event for the Text node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Text, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenText(Jupyter.AST.JupyterText node, TContext ctx)
		=> AfterChildrenAtom(node, ctx);

	/// <summary>
	/// Entering event for the Text node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Text, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeText(Jupyter.AST.JupyterText node, TContext ctx)
		=> EnterNodeAtom(node, ctx);

	/// <summary>
	/// Exiting event for the Text node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Text, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeText(Jupyter.AST.JupyterText node, TContext ctx)
		=> ExitNodeAtom(node, ctx);
	#endregion

	#region Delegate Methods ArrayPythonElement
	/// <summary>
	/// Visiting event for the ArrayPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayPythonElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitArrayPythonElement(Jupyter.AST.JupyterArrayPythonElement node, TContext ctx)
		=> VisitPythonElement(node, ctx);

	/// <summary>
	/// Before children event for the ArrayPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayPythonElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArrayPythonElement(Jupyter.AST.JupyterArrayPythonElement node, TContext ctx)
		=> BeforeChildrenPythonElement(node, ctx);

	/// <summary>
	/// After children event for the ArrayPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayPythonElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArrayPythonElement(Jupyter.AST.JupyterArrayPythonElement node, TContext ctx)
		=> AfterChildrenPythonElement(node, ctx);

	/// <summary>
	/// Entering event for the ArrayPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayPythonElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArrayPythonElement(Jupyter.AST.JupyterArrayPythonElement node, TContext ctx)
		=> EnterNodePythonElement(node, ctx);

	/// <summary>
	/// Exiting event for the ArrayPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayPythonElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArrayPythonElement(Jupyter.AST.JupyterArrayPythonElement node, TContext ctx)
		=> ExitNodePythonElement(node, ctx);
	#endregion

	#region Delegate Methods ArrayScalaElement
	/// <summary>
	/// Visiting event for the ArrayScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayScalaElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitArrayScalaElement(Jupyter.AST.JupyterArrayScalaElement node, TContext ctx)
		=> VisitScalaElement(node, ctx);

	/// <summary>
	/// Before children event for the ArrayScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayScalaElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArrayScalaElement(Jupyter.AST.JupyterArrayScalaElement node, TContext ctx)
		=> BeforeChildrenScalaElement(node, ctx);

	/// <summary>
	/// After children event for the ArrayScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayScalaElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArrayScalaElement(Jupyter.AST.JupyterArrayScalaElement node, TContext ctx)
		=> AfterChildrenScalaElement(node, ctx);

	/// <summary>
	/// Entering event for the ArrayScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayScalaElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArrayScalaElement(Jupyter.AST.JupyterArrayScalaElement node, TContext ctx)
		=> EnterNodeScalaElement(node, ctx);

	/// <summary>
	/// Exiting event for the ArrayScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArrayScalaElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArrayScalaElement(Jupyter.AST.JupyterArrayScalaElement node, TContext ctx)
		=> ExitNodeScalaElement(node, ctx);
	#endregion

	#region Delegate Methods ArraySqlElement
	/// <summary>
	/// Visiting event for the ArraySqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArraySqlElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitArraySqlElement(Jupyter.AST.JupyterArraySqlElement node, TContext ctx)
		=> VisitSqlElement(node, ctx);

	/// <summary>
	/// Before children event for the ArraySqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArraySqlElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArraySqlElement(Jupyter.AST.JupyterArraySqlElement node, TContext ctx)
		=> BeforeChildrenSqlElement(node, ctx);

	/// <summary>
	/// After children event for the ArraySqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArraySqlElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArraySqlElement(Jupyter.AST.JupyterArraySqlElement node, TContext ctx)
		=> AfterChildrenSqlElement(node, ctx);

	/// <summary>
	/// Entering event for the ArraySqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArraySqlElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArraySqlElement(Jupyter.AST.JupyterArraySqlElement node, TContext ctx)
		=> EnterNodeSqlElement(node, ctx);

	/// <summary>
	/// Exiting event for the ArraySqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ArraySqlElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArraySqlElement(Jupyter.AST.JupyterArraySqlElement node, TContext ctx)
		=> ExitNodeSqlElement(node, ctx);
	#endregion

	#region Delegate Methods MagicStringGeneralElement
	/// <summary>
	/// Visiting event for the MagicStringGeneralElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringGeneralElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicStringGeneralElement(Jupyter.AST.JupyterMagicStringGeneralElement node, TContext ctx)
		=> VisitMagicStringElement(node, ctx);

	/// <summary>
	/// Before children event for the MagicStringGeneralElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringGeneralElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicStringGeneralElement(Jupyter.AST.JupyterMagicStringGeneralElement node, TContext ctx)
		=> BeforeChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// After children event for the MagicStringGeneralElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringGeneralElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicStringGeneralElement(Jupyter.AST.JupyterMagicStringGeneralElement node, TContext ctx)
		=> AfterChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// Entering event for the MagicStringGeneralElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringGeneralElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicStringGeneralElement(Jupyter.AST.JupyterMagicStringGeneralElement node, TContext ctx)
		=> EnterNodeMagicStringElement(node, ctx);

	/// <summary>
	/// Exiting event for the MagicStringGeneralElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringGeneralElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicStringGeneralElement(Jupyter.AST.JupyterMagicStringGeneralElement node, TContext ctx)
		=> ExitNodeMagicStringElement(node, ctx);
	#endregion

	#region Delegate Methods MagicStringPythonElement
	/// <summary>
	/// Visiting event for the MagicStringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringPythonElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicStringPythonElement(Jupyter.AST.JupyterMagicStringPythonElement node, TContext ctx)
		=> VisitMagicStringElement(node, ctx);

	/// <summary>
	/// Before children event for the MagicStringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringPythonElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicStringPythonElement(Jupyter.AST.JupyterMagicStringPythonElement node, TContext ctx)
		=> BeforeChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// After children event for the MagicStringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringPythonElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicStringPythonElement(Jupyter.AST.JupyterMagicStringPythonElement node, TContext ctx)
		=> AfterChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// Entering event for the MagicStringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringPythonElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicStringPythonElement(Jupyter.AST.JupyterMagicStringPythonElement node, TContext ctx)
		=> EnterNodeMagicStringElement(node, ctx);

	/// <summary>
	/// Exiting event for the MagicStringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringPythonElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicStringPythonElement(Jupyter.AST.JupyterMagicStringPythonElement node, TContext ctx)
		=> ExitNodeMagicStringElement(node, ctx);
	#endregion

	#region Delegate Methods MagicStringScalaElement
	/// <summary>
	/// Visiting event for the MagicStringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringScalaElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicStringScalaElement(Jupyter.AST.JupyterMagicStringScalaElement node, TContext ctx)
		=> VisitMagicStringElement(node, ctx);

	/// <summary>
	/// Before children event for the MagicStringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringScalaElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicStringScalaElement(Jupyter.AST.JupyterMagicStringScalaElement node, TContext ctx)
		=> BeforeChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// After children event for the MagicStringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringScalaElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicStringScalaElement(Jupyter.AST.JupyterMagicStringScalaElement node, TContext ctx)
		=> AfterChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// Entering event for the MagicStringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringScalaElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicStringScalaElement(Jupyter.AST.JupyterMagicStringScalaElement node, TContext ctx)
		=> EnterNodeMagicStringElement(node, ctx);

	/// <summary>
	/// Exiting event for the MagicStringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringScalaElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicStringScalaElement(Jupyter.AST.JupyterMagicStringScalaElement node, TContext ctx)
		=> ExitNodeMagicStringElement(node, ctx);
	#endregion

	#region Delegate Methods MagicStringSqlElement
	/// <summary>
	/// Visiting event for the MagicStringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringSqlElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicStringSqlElement(Jupyter.AST.JupyterMagicStringSqlElement node, TContext ctx)
		=> VisitMagicStringElement(node, ctx);

	/// <summary>
	/// Before children event for the MagicStringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringSqlElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicStringSqlElement(Jupyter.AST.JupyterMagicStringSqlElement node, TContext ctx)
		=> BeforeChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// After children event for the MagicStringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringSqlElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicStringSqlElement(Jupyter.AST.JupyterMagicStringSqlElement node, TContext ctx)
		=> AfterChildrenMagicStringElement(node, ctx);

	/// <summary>
	/// Entering event for the MagicStringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringSqlElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicStringSqlElement(Jupyter.AST.JupyterMagicStringSqlElement node, TContext ctx)
		=> EnterNodeMagicStringElement(node, ctx);

	/// <summary>
	/// Exiting event for the MagicStringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringSqlElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicStringSqlElement(Jupyter.AST.JupyterMagicStringSqlElement node, TContext ctx)
		=> ExitNodeMagicStringElement(node, ctx);
	#endregion

	#region Delegate Methods StringPythonElement
	/// <summary>
	/// Visiting event for the StringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringPythonElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitStringPythonElement(Jupyter.AST.JupyterStringPythonElement node, TContext ctx)
		=> VisitPythonElement(node, ctx);

	/// <summary>
	/// Before children event for the StringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringPythonElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStringPythonElement(Jupyter.AST.JupyterStringPythonElement node, TContext ctx)
		=> BeforeChildrenPythonElement(node, ctx);

	/// <summary>
	/// After children event for the StringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringPythonElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStringPythonElement(Jupyter.AST.JupyterStringPythonElement node, TContext ctx)
		=> AfterChildrenPythonElement(node, ctx);

	/// <summary>
	/// Entering event for the StringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringPythonElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStringPythonElement(Jupyter.AST.JupyterStringPythonElement node, TContext ctx)
		=> EnterNodePythonElement(node, ctx);

	/// <summary>
	/// Exiting event for the StringPythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringPythonElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStringPythonElement(Jupyter.AST.JupyterStringPythonElement node, TContext ctx)
		=> ExitNodePythonElement(node, ctx);
	#endregion

	#region Delegate Methods StringScalaElement
	/// <summary>
	/// Visiting event for the StringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringScalaElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitStringScalaElement(Jupyter.AST.JupyterStringScalaElement node, TContext ctx)
		=> VisitScalaElement(node, ctx);

	/// <summary>
	/// Before children event for the StringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringScalaElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStringScalaElement(Jupyter.AST.JupyterStringScalaElement node, TContext ctx)
		=> BeforeChildrenScalaElement(node, ctx);

	/// <summary>
	/// After children event for the StringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringScalaElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStringScalaElement(Jupyter.AST.JupyterStringScalaElement node, TContext ctx)
		=> AfterChildrenScalaElement(node, ctx);

	/// <summary>
	/// Entering event for the StringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringScalaElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStringScalaElement(Jupyter.AST.JupyterStringScalaElement node, TContext ctx)
		=> EnterNodeScalaElement(node, ctx);

	/// <summary>
	/// Exiting event for the StringScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringScalaElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStringScalaElement(Jupyter.AST.JupyterStringScalaElement node, TContext ctx)
		=> ExitNodeScalaElement(node, ctx);
	#endregion

	#region Delegate Methods StringSqlElement
	/// <summary>
	/// Visiting event for the StringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringSqlElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitStringSqlElement(Jupyter.AST.JupyterStringSqlElement node, TContext ctx)
		=> VisitElement(node, ctx);

	/// <summary>
	/// Before children event for the StringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringSqlElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStringSqlElement(Jupyter.AST.JupyterStringSqlElement node, TContext ctx)
		=> BeforeChildrenElement(node, ctx);

	/// <summary>
	/// After children event for the StringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringSqlElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStringSqlElement(Jupyter.AST.JupyterStringSqlElement node, TContext ctx)
		=> AfterChildrenElement(node, ctx);

	/// <summary>
	/// Entering event for the StringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringSqlElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStringSqlElement(Jupyter.AST.JupyterStringSqlElement node, TContext ctx)
		=> EnterNodeElement(node, ctx);

	/// <summary>
	/// Exiting event for the StringSqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._StringSqlElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStringSqlElement(Jupyter.AST.JupyterStringSqlElement node, TContext ctx)
		=> ExitNodeElement(node, ctx);
	#endregion

	#region Delegate Methods CodeCell
	/// <summary>
	/// Visiting event for the CodeCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._CodeCell, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCodeCell(Jupyter.AST.JupyterCodeCell node, TContext ctx)
		=> VisitMembers(node, ctx);

	/// <summary>
	/// Before children event for the CodeCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._CodeCell, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCodeCell(Jupyter.AST.JupyterCodeCell node, TContext ctx)
		=> BeforeChildrenMembers(node, ctx);

	/// <summary>
	/// After children event for the CodeCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._CodeCell, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCodeCell(Jupyter.AST.JupyterCodeCell node, TContext ctx)
		=> AfterChildrenMembers(node, ctx);

	/// <summary>
	/// Entering event for the CodeCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._CodeCell, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCodeCell(Jupyter.AST.JupyterCodeCell node, TContext ctx)
		=> EnterNodeMembers(node, ctx);

	/// <summary>
	/// Exiting event for the CodeCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._CodeCell, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCodeCell(Jupyter.AST.JupyterCodeCell node, TContext ctx)
		=> ExitNodeMembers(node, ctx);
	#endregion

	#region Delegate Methods MagicCommand
	/// <summary>
	/// Visiting event for the MagicCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicCommand, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicCommand(Jupyter.AST.JupyterMagicCommand node, TContext ctx)
		=> VisitCompound(node, ctx);

	/// <summary>
	/// Before children event for the MagicCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicCommand, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicCommand(Jupyter.AST.JupyterMagicCommand node, TContext ctx)
		=> BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// After children event for the MagicCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicCommand, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicCommand(Jupyter.AST.JupyterMagicCommand node, TContext ctx)
		=> AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Entering event for the MagicCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicCommand, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicCommand(Jupyter.AST.JupyterMagicCommand node, TContext ctx)
		=> EnterNodeCompound(node, ctx);

	/// <summary>
	/// Exiting event for the MagicCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicCommand, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicCommand(Jupyter.AST.JupyterMagicCommand node, TContext ctx)
		=> ExitNodeCompound(node, ctx);
	#endregion

	#region Delegate Methods MagicPythonCommand
	/// <summary>
	/// Visiting event for the MagicPythonCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicPythonCommand, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicPythonCommand(Jupyter.AST.JupyterMagicPythonCommand node, TContext ctx)
		=> VisitCompound(node, ctx);

	/// <summary>
	/// Before children event for the MagicPythonCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicPythonCommand, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicPythonCommand(Jupyter.AST.JupyterMagicPythonCommand node, TContext ctx)
		=> BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// After children event for the MagicPythonCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicPythonCommand, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicPythonCommand(Jupyter.AST.JupyterMagicPythonCommand node, TContext ctx)
		=> AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Entering event for the MagicPythonCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicPythonCommand, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicPythonCommand(Jupyter.AST.JupyterMagicPythonCommand node, TContext ctx)
		=> EnterNodeCompound(node, ctx);

	/// <summary>
	/// Exiting event for the MagicPythonCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicPythonCommand, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicPythonCommand(Jupyter.AST.JupyterMagicPythonCommand node, TContext ctx)
		=> ExitNodeCompound(node, ctx);
	#endregion

	#region Delegate Methods MagicScalaCommand
	/// <summary>
	/// Visiting event for the MagicScalaCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicScalaCommand, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicScalaCommand(Jupyter.AST.JupyterMagicScalaCommand node, TContext ctx)
		=> VisitCompound(node, ctx);

	/// <summary>
	/// Before children event for the MagicScalaCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicScalaCommand, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicScalaCommand(Jupyter.AST.JupyterMagicScalaCommand node, TContext ctx)
		=> BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// After children event for the MagicScalaCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicScalaCommand, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicScalaCommand(Jupyter.AST.JupyterMagicScalaCommand node, TContext ctx)
		=> AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Entering event for the MagicScalaCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicScalaCommand, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicScalaCommand(Jupyter.AST.JupyterMagicScalaCommand node, TContext ctx)
		=> EnterNodeCompound(node, ctx);

	/// <summary>
	/// Exiting event for the MagicScalaCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicScalaCommand, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicScalaCommand(Jupyter.AST.JupyterMagicScalaCommand node, TContext ctx)
		=> ExitNodeCompound(node, ctx);
	#endregion

	#region Delegate Methods MagicSqlCommand
	/// <summary>
	/// Visiting event for the MagicSqlCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicSqlCommand, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicSqlCommand(Jupyter.AST.JupyterMagicSqlCommand node, TContext ctx)
		=> VisitCompound(node, ctx);

	/// <summary>
	/// Before children event for the MagicSqlCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicSqlCommand, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicSqlCommand(Jupyter.AST.JupyterMagicSqlCommand node, TContext ctx)
		=> BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// After children event for the MagicSqlCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicSqlCommand, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicSqlCommand(Jupyter.AST.JupyterMagicSqlCommand node, TContext ctx)
		=> AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Entering event for the MagicSqlCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicSqlCommand, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicSqlCommand(Jupyter.AST.JupyterMagicSqlCommand node, TContext ctx)
		=> EnterNodeCompound(node, ctx);

	/// <summary>
	/// Exiting event for the MagicSqlCommand node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicSqlCommand, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicSqlCommand(Jupyter.AST.JupyterMagicSqlCommand node, TContext ctx)
		=> ExitNodeCompound(node, ctx);
	#endregion

	#region Delegate Methods MarkdownCell
	/// <summary>
	/// Visiting event for the MarkdownCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MarkdownCell, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMarkdownCell(Jupyter.AST.JupyterMarkdownCell node, TContext ctx)
		=> VisitMembers(node, ctx);

	/// <summary>
	/// Before children event for the MarkdownCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MarkdownCell, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMarkdownCell(Jupyter.AST.JupyterMarkdownCell node, TContext ctx)
		=> BeforeChildrenMembers(node, ctx);

	/// <summary>
	/// After children event for the MarkdownCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MarkdownCell, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMarkdownCell(Jupyter.AST.JupyterMarkdownCell node, TContext ctx)
		=> AfterChildrenMembers(node, ctx);

	/// <summary>
	/// Entering event for the MarkdownCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MarkdownCell, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMarkdownCell(Jupyter.AST.JupyterMarkdownCell node, TContext ctx)
		=> EnterNodeMembers(node, ctx);

	/// <summary>
	/// Exiting event for the MarkdownCell node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MarkdownCell, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMarkdownCell(Jupyter.AST.JupyterMarkdownCell node, TContext ctx)
		=> ExitNodeMembers(node, ctx);
	#endregion

	#region Delegate Methods Atom
	/// <summary>
	/// Visiting event for the Atom node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Atom, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitAtom(JupyterAtom node, TContext ctx)
		=> VisitAtom((JsonAtom)node, ctx);

	/// <summary>
	/// Before children event for the Atom node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Atom, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAtom(JupyterAtom node, TContext ctx)
		=> BeforeChildrenAtom((JsonAtom)node, ctx);

	/// <summary>
	/// After children event for the Atom node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Atom, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAtom(JupyterAtom node, TContext ctx)
		=> AfterChildrenAtom((JsonAtom)node, ctx);

	/// <summary>
	/// Entering event for the Atom node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Atom, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAtom(JupyterAtom node, TContext ctx)
		=> EnterNodeAtom((JsonAtom)node, ctx);

	/// <summary>
	/// Exiting event for the Atom node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Atom, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAtom(JupyterAtom node, TContext ctx)
		=> ExitNodeAtom((JsonAtom)node, ctx);
	#endregion

	#region Delegate Methods Element
	/// <summary>
	/// Visiting event for the Element node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Element, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitElement(JupyterElement node, TContext ctx)
		=> VisitElement((JsonElement)node, ctx);

	/// <summary>
	/// Before children event for the Element node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Element, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenElement(JupyterElement node, TContext ctx)
		=> BeforeChildrenElement((JsonElement)node, ctx);

	/// <summary>
	/// After children event for the Element node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Element, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenElement(JupyterElement node, TContext ctx)
		=> AfterChildrenElement((JsonElement)node, ctx);

	/// <summary>
	/// Entering event for the Element node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Element, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeElement(JupyterElement node, TContext ctx)
		=> EnterNodeElement((JsonElement)node, ctx);

	/// <summary>
	/// Exiting event for the Element node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Element, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeElement(JupyterElement node, TContext ctx)
		=> ExitNodeElement((JsonElement)node, ctx);
	#endregion

	#region Delegate Methods MagicStringElement
	/// <summary>
	/// Visiting event for the MagicStringElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitMagicStringElement(JupyterMagicStringElement node, TContext ctx)
		=> VisitElement(node, ctx);

	/// <summary>
	/// Before children event for the MagicStringElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMagicStringElement(JupyterMagicStringElement node, TContext ctx)
		=> BeforeChildrenElement(node, ctx);

	/// <summary>
	/// After children event for the MagicStringElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMagicStringElement(JupyterMagicStringElement node, TContext ctx)
		=> AfterChildrenElement(node, ctx);

	/// <summary>
	/// Entering event for the MagicStringElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMagicStringElement(JupyterMagicStringElement node, TContext ctx)
		=> EnterNodeElement(node, ctx);

	/// <summary>
	/// Exiting event for the MagicStringElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._MagicStringElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMagicStringElement(JupyterMagicStringElement node, TContext ctx)
		=> ExitNodeElement(node, ctx);
	#endregion

	#region Delegate Methods PythonElement
	/// <summary>
	/// Visiting event for the PythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitPythonElement(JupyterPythonElement node, TContext ctx)
		=> VisitElement(node, ctx);

	/// <summary>
	/// Before children event for the PythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPythonElement(JupyterPythonElement node, TContext ctx)
		=> BeforeChildrenElement(node, ctx);

	/// <summary>
	/// After children event for the PythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPythonElement(JupyterPythonElement node, TContext ctx)
		=> AfterChildrenElement(node, ctx);

	/// <summary>
	/// Entering event for the PythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodePythonElement(JupyterPythonElement node, TContext ctx)
		=> EnterNodeElement(node, ctx);

	/// <summary>
	/// Exiting event for the PythonElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._PythonElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodePythonElement(JupyterPythonElement node, TContext ctx)
		=> ExitNodeElement(node, ctx);
	#endregion

	#region Delegate Methods ScalaElement
	/// <summary>
	/// Visiting event for the ScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitScalaElement(JupyterScalaElement node, TContext ctx)
		=> VisitElement(node, ctx);

	/// <summary>
	/// Before children event for the ScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenScalaElement(JupyterScalaElement node, TContext ctx)
		=> BeforeChildrenElement(node, ctx);

	/// <summary>
	/// After children event for the ScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenScalaElement(JupyterScalaElement node, TContext ctx)
		=> AfterChildrenElement(node, ctx);

	/// <summary>
	/// Entering event for the ScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeScalaElement(JupyterScalaElement node, TContext ctx)
		=> EnterNodeElement(node, ctx);

	/// <summary>
	/// Exiting event for the ScalaElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._ScalaElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeScalaElement(JupyterScalaElement node, TContext ctx)
		=> ExitNodeElement(node, ctx);
	#endregion

	#region Delegate Methods SqlElement
	/// <summary>
	/// Visiting event for the SqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSqlElement(JupyterSqlElement node, TContext ctx)
		=> VisitElement(node, ctx);

	/// <summary>
	/// Before children event for the SqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSqlElement(JupyterSqlElement node, TContext ctx)
		=> BeforeChildrenElement(node, ctx);

	/// <summary>
	/// After children event for the SqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSqlElement(JupyterSqlElement node, TContext ctx)
		=> AfterChildrenElement(node, ctx);

	/// <summary>
	/// Entering event for the SqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSqlElement(JupyterSqlElement node, TContext ctx)
		=> EnterNodeElement(node, ctx);

	/// <summary>
	/// Exiting event for the SqlElement node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._SqlElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSqlElement(JupyterSqlElement node, TContext ctx)
		=> ExitNodeElement(node, ctx);
	#endregion

	#region Delegate Methods Compound
	/// <summary>
	/// Visiting event for the Compound node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Compound, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCompound(JupyterCompound node, TContext ctx)
		=> VisitCompound((JsonCompound)node, ctx);

	/// <summary>
	/// Before children event for the Compound node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Compound, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCompound(JupyterCompound node, TContext ctx)
		=> BeforeChildrenCompound((JsonCompound)node, ctx);

	/// <summary>
	/// After children event for the Compound node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Compound, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCompound(JupyterCompound node, TContext ctx)
		=> AfterChildrenCompound((JsonCompound)node, ctx);

	/// <summary>
	/// Entering event for the Compound node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Compound, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCompound(JupyterCompound node, TContext ctx)
		=> EnterNodeCompound((JsonCompound)node, ctx);

	/// <summary>
	/// Exiting event for the Compound node
	/// </summary>
	/// <param name="node">AST node</param>
	/// <param name="ctx">Context object</param>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, JupyterConstants._Compound, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCompound(JupyterCompound node, TContext ctx)
		=> ExitNodeCompound((JsonCompound)node, ctx);
	#endregion

	/// <summary>
	/// Delegate creation method
	/// </summary>
	/// <param name="languageExtent">Language extent identifier</param>
	/// <param name="astType">AST type identifier</param>
	/// <param name="request">Visitor request</param>
	/// <returns>AST strongly type delegate</returns>
	protected override Zenletia.Common.Tools.IAstDelegate<TContext> CreateDelegate(System.Int32 languageExtent, System.Int32 astType, Zenletia.Common.Visitor.VisitorRequest request)
		{
			// Only language extent 1 is dispatched here, and that is the extent named in every
			// DelegateRequest attribute and in the DelegateProviderRoot attribute of this class.
			// Any other extent goes straight to the JSON provider through the base call at the
			// end, so a Jupyter node kind registered under another extent would never reach the
			// methods of this class.
			switch (languageExtent)
			{
				case 1:
				{
					// Only the twenty-two leaf node kinds get a delegate. Atom, Element,
					// MagicStringElement, PythonElement, ScalaElement, SqlElement and Compound
					// have no case, so their handlers are reached only through the chain of calls
					// from the leaf methods above. A node whose kind is one of those seven falls
					// through to the base provider instead.
					switch (astType)
					{
					// Every case builds a new delegate that keeps the request and a reference to
					// this provider. The delegate only forwards to the matching virtual method, so
					// an override in a subclass still takes effect.
					case (JupyterConstants._MagicId): return new MagicIdDelegate(this, request);
					case (JupyterConstants._Punctuator): return new PunctuatorDelegate(this, request);
					case (JupyterConstants._PythonKeyword): return new PythonKeywordDelegate(this, request);
					case (JupyterConstants._ScalaKeyword): return new ScalaKeywordDelegate(this, request);
					case (JupyterConstants._SqlKeyword): return new SqlKeywordDelegate(this, request);
					case (JupyterConstants._Text): return new TextDelegate(this, request);
					case (JupyterConstants._ArrayPythonElement): return new ArrayPythonElementDelegate(this, request);
					case (JupyterConstants._ArrayScalaElement): return new ArrayScalaElementDelegate(this, request);
					case (JupyterConstants._ArraySqlElement): return new ArraySqlElementDelegate(this, request);
					// All four magic string element kinds, the general one included, share the
					// MagicStringElement handlers and then fall back to Element. They never go
					// through the Python, Scala or SQL element handlers.
					case (JupyterConstants._MagicStringGeneralElement): return new MagicStringGeneralElementDelegate(this, request);
					case (JupyterConstants._MagicStringPythonElement): return new MagicStringPythonElementDelegate(this, request);
					case (JupyterConstants._MagicStringScalaElement): return new MagicStringScalaElementDelegate(this, request);
					case (JupyterConstants._MagicStringSqlElement): return new MagicStringSqlElementDelegate(this, request);
					case (JupyterConstants._StringPythonElement): return new StringPythonElementDelegate(this, request);
					case (JupyterConstants._StringScalaElement): return new StringScalaElementDelegate(this, request);
					// StringSqlElement falls back to the Element handlers directly and skips
					// SqlElement, while the Python and Scala string elements go through
					// PythonElement and ScalaElement. A pass that overrides the SqlElement methods
					// will not see SQL string elements unless it also overrides these methods.
					case (JupyterConstants._StringSqlElement): return new StringSqlElementDelegate(this, request);
					// A code cell and a markdown cell both fall back to the Members handlers of
					// the JSON provider, because a cell is treated as a JSON object with members.
					// A pass that reacts to every JSON object will therefore also see cells unless
					// it overrides the cell methods.
					case (JupyterConstants._CodeCell): return new CodeCellDelegate(this, request);
					// All four magic command kinds, including the Python, Scala and SQL ones, fall
					// back straight to the Compound handlers and not to one another. Overriding
					// VisitMagicCommand does not affect a MagicPythonCommand node.
					case (JupyterConstants._MagicCommand): return new MagicCommandDelegate(this, request);
					case (JupyterConstants._MagicPythonCommand): return new MagicPythonCommandDelegate(this, request);
					case (JupyterConstants._MagicScalaCommand): return new MagicScalaCommandDelegate(this, request);
					case (JupyterConstants._MagicSqlCommand): return new MagicSqlCommandDelegate(this, request);
					case (JupyterConstants._MarkdownCell): return new MarkdownCellDelegate(this, request);
					}
					// When the extent matches but the node kind is not listed, control leaves the
					// switch here and goes on to the base call, so a kind the JSON provider knows
					// is still served.
					break;
				}
			}
			// Any pair of extent and node kind not handled above is passed on unchanged. The base
			// provider decides what happens for extents and kinds that neither provider knows.
			return base.CreateDelegate(languageExtent, astType, request);
		}

	/// <summary>
	/// Each nested delegate class binds one node type to its five visitor events. The node arrives
	/// already typed, so no cast happens at this level. If a new node kind is added, it needs a
	/// region of virtual methods, a case in CreateDelegate and a class like this one, or its events
	/// go only to the base provider.
	/// </summary>
	private class MagicIdDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicId, TContext>
	{
		/// <summary>
		/// The provider is held so that calls go through its virtual methods. Overrides in a
		/// derived pass are then honoured for each event the walk raises.
		/// </summary>
		private readonly JupyterDelegateProvider<TContext> owner;

		/// <summary>
		/// The request is handed to the base delegate. Judging by the five overrides, the base
		/// class uses it to pick which event method runs.
		/// </summary>
		public MagicIdDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Visit forwards to the provider's VisitMagicId, and from there the fallback chain climbs
		/// to VisitAtom and then to the JSON atom handler.
		/// </summary>
		protected override void Visit(JupyterMagicId node, TContext ctx)
			=> owner.VisitMagicId(node, ctx);

		protected override void BeforeChildren(JupyterMagicId node, TContext ctx)
			=> owner.BeforeChildrenMagicId(node, ctx);

		protected override void AfterChildren(JupyterMagicId node, TContext ctx)
			=> owner.AfterChildrenMagicId(node, ctx);

		/// <summary>
		/// The enter and exit events are forwarded on their own and never combined with the
		/// children events. A pass that overrides only EnterNode still gets the default fallback
		/// for the other four events.
		/// </summary>
		protected override void EnterNode(JupyterMagicId node, TContext ctx)
			=> owner.EnterNodeMagicId(node, ctx);

		protected override void ExitNode(JupyterMagicId node, TContext ctx)
			=> owner.ExitNodeMagicId(node, ctx);
	}

	/// <summary>
	/// This class follows the same forwarding pattern as MagicIdDelegate. Punctuator events climb
	/// through Atom to the JSON atom handlers.
	/// </summary>
	private class PunctuatorDelegate : Zenletia.Common.Tools.AstDelegate<JupyterPunctuator, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public PunctuatorDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterPunctuator node, TContext ctx)
			=> owner.VisitPunctuator(node, ctx);

		protected override void BeforeChildren(JupyterPunctuator node, TContext ctx)
			=> owner.BeforeChildrenPunctuator(node, ctx);

		protected override void AfterChildren(JupyterPunctuator node, TContext ctx)
			=> owner.AfterChildrenPunctuator(node, ctx);

		protected override void EnterNode(JupyterPunctuator node, TContext ctx)
			=> owner.EnterNodePunctuator(node, ctx);

		protected override void ExitNode(JupyterPunctuator node, TContext ctx)
			=> owner.ExitNodePunctuator(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Python keyword nodes, which fall back through Atom to the
	/// JSON atom handlers.
	/// </summary>
	private class PythonKeywordDelegate : Zenletia.Common.Tools.AstDelegate<JupyterPythonKeyword, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public PythonKeywordDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterPythonKeyword node, TContext ctx)
			=> owner.VisitPythonKeyword(node, ctx);

		protected override void BeforeChildren(JupyterPythonKeyword node, TContext ctx)
			=> owner.BeforeChildrenPythonKeyword(node, ctx);

		protected override void AfterChildren(JupyterPythonKeyword node, TContext ctx)
			=> owner.AfterChildrenPythonKeyword(node, ctx);

		protected override void EnterNode(JupyterPythonKeyword node, TContext ctx)
			=> owner.EnterNodePythonKeyword(node, ctx);

		protected override void ExitNode(JupyterPythonKeyword node, TContext ctx)
			=> owner.ExitNodePythonKeyword(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Scala keyword nodes, which fall back through Atom to the
	/// JSON atom handlers.
	/// </summary>
	private class ScalaKeywordDelegate : Zenletia.Common.Tools.AstDelegate<JupyterScalaKeyword, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public ScalaKeywordDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterScalaKeyword node, TContext ctx)
			=> owner.VisitScalaKeyword(node, ctx);

		protected override void BeforeChildren(JupyterScalaKeyword node, TContext ctx)
			=> owner.BeforeChildrenScalaKeyword(node, ctx);

		protected override void AfterChildren(JupyterScalaKeyword node, TContext ctx)
			=> owner.AfterChildrenScalaKeyword(node, ctx);

		protected override void EnterNode(JupyterScalaKeyword node, TContext ctx)
			=> owner.EnterNodeScalaKeyword(node, ctx);

		protected override void ExitNode(JupyterScalaKeyword node, TContext ctx)
			=> owner.ExitNodeScalaKeyword(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of SQL keyword nodes, which fall back through Atom to the
	/// JSON atom handlers.
	/// </summary>
	private class SqlKeywordDelegate : Zenletia.Common.Tools.AstDelegate<JupyterSqlKeyword, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public SqlKeywordDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterSqlKeyword node, TContext ctx)
			=> owner.VisitSqlKeyword(node, ctx);

		protected override void BeforeChildren(JupyterSqlKeyword node, TContext ctx)
			=> owner.BeforeChildrenSqlKeyword(node, ctx);

		protected override void AfterChildren(JupyterSqlKeyword node, TContext ctx)
			=> owner.AfterChildrenSqlKeyword(node, ctx);

		protected override void EnterNode(JupyterSqlKeyword node, TContext ctx)
			=> owner.EnterNodeSqlKeyword(node, ctx);

		protected override void ExitNode(JupyterSqlKeyword node, TContext ctx)
			=> owner.ExitNodeSqlKeyword(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of text nodes, which fall back through Atom to the JSON atom
	/// handlers.
	/// </summary>
	private class TextDelegate : Zenletia.Common.Tools.AstDelegate<JupyterText, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public TextDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterText node, TContext ctx)
			=> owner.VisitText(node, ctx);

		protected override void BeforeChildren(JupyterText node, TContext ctx)
			=> owner.BeforeChildrenText(node, ctx);

		protected override void AfterChildren(JupyterText node, TContext ctx)
			=> owner.AfterChildrenText(node, ctx);

		protected override void EnterNode(JupyterText node, TContext ctx)
			=> owner.EnterNodeText(node, ctx);

		protected override void ExitNode(JupyterText node, TContext ctx)
			=> owner.ExitNodeText(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Python array elements. They climb from PythonElement to
	/// Element and then to the JSON element handlers.
	/// </summary>
	private class ArrayPythonElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterArrayPythonElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public ArrayPythonElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterArrayPythonElement node, TContext ctx)
			=> owner.VisitArrayPythonElement(node, ctx);

		protected override void BeforeChildren(JupyterArrayPythonElement node, TContext ctx)
			=> owner.BeforeChildrenArrayPythonElement(node, ctx);

		protected override void AfterChildren(JupyterArrayPythonElement node, TContext ctx)
			=> owner.AfterChildrenArrayPythonElement(node, ctx);

		protected override void EnterNode(JupyterArrayPythonElement node, TContext ctx)
			=> owner.EnterNodeArrayPythonElement(node, ctx);

		protected override void ExitNode(JupyterArrayPythonElement node, TContext ctx)
			=> owner.ExitNodeArrayPythonElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Scala array elements. They climb from ScalaElement to
	/// Element and then to the JSON element handlers.
	/// </summary>
	private class ArrayScalaElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterArrayScalaElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public ArrayScalaElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterArrayScalaElement node, TContext ctx)
			=> owner.VisitArrayScalaElement(node, ctx);

		protected override void BeforeChildren(JupyterArrayScalaElement node, TContext ctx)
			=> owner.BeforeChildrenArrayScalaElement(node, ctx);

		protected override void AfterChildren(JupyterArrayScalaElement node, TContext ctx)
			=> owner.AfterChildrenArrayScalaElement(node, ctx);

		protected override void EnterNode(JupyterArrayScalaElement node, TContext ctx)
			=> owner.EnterNodeArrayScalaElement(node, ctx);

		protected override void ExitNode(JupyterArrayScalaElement node, TContext ctx)
			=> owner.ExitNodeArrayScalaElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of SQL array elements. Unlike SQL string elements, they go
	/// through SqlElement before reaching Element.
	/// </summary>
	private class ArraySqlElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterArraySqlElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public ArraySqlElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterArraySqlElement node, TContext ctx)
			=> owner.VisitArraySqlElement(node, ctx);

		protected override void BeforeChildren(JupyterArraySqlElement node, TContext ctx)
			=> owner.BeforeChildrenArraySqlElement(node, ctx);

		protected override void AfterChildren(JupyterArraySqlElement node, TContext ctx)
			=> owner.AfterChildrenArraySqlElement(node, ctx);

		protected override void EnterNode(JupyterArraySqlElement node, TContext ctx)
			=> owner.EnterNodeArraySqlElement(node, ctx);

		protected override void ExitNode(JupyterArraySqlElement node, TContext ctx)
			=> owner.ExitNodeArraySqlElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of general magic string elements. They climb from
	/// MagicStringElement to Element.
	/// </summary>
	private class MagicStringGeneralElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicStringGeneralElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicStringGeneralElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicStringGeneralElement node, TContext ctx)
			=> owner.VisitMagicStringGeneralElement(node, ctx);

		protected override void BeforeChildren(JupyterMagicStringGeneralElement node, TContext ctx)
			=> owner.BeforeChildrenMagicStringGeneralElement(node, ctx);

		protected override void AfterChildren(JupyterMagicStringGeneralElement node, TContext ctx)
			=> owner.AfterChildrenMagicStringGeneralElement(node, ctx);

		protected override void EnterNode(JupyterMagicStringGeneralElement node, TContext ctx)
			=> owner.EnterNodeMagicStringGeneralElement(node, ctx);

		protected override void ExitNode(JupyterMagicStringGeneralElement node, TContext ctx)
			=> owner.ExitNodeMagicStringGeneralElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Python magic string elements. They use the
	/// MagicStringElement handlers and not the PythonElement ones.
	/// </summary>
	private class MagicStringPythonElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicStringPythonElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicStringPythonElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicStringPythonElement node, TContext ctx)
			=> owner.VisitMagicStringPythonElement(node, ctx);

		protected override void BeforeChildren(JupyterMagicStringPythonElement node, TContext ctx)
			=> owner.BeforeChildrenMagicStringPythonElement(node, ctx);

		protected override void AfterChildren(JupyterMagicStringPythonElement node, TContext ctx)
			=> owner.AfterChildrenMagicStringPythonElement(node, ctx);

		protected override void EnterNode(JupyterMagicStringPythonElement node, TContext ctx)
			=> owner.EnterNodeMagicStringPythonElement(node, ctx);

		protected override void ExitNode(JupyterMagicStringPythonElement node, TContext ctx)
			=> owner.ExitNodeMagicStringPythonElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Scala magic string elements. They use the
	/// MagicStringElement handlers and not the ScalaElement ones.
	/// </summary>
	private class MagicStringScalaElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicStringScalaElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicStringScalaElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicStringScalaElement node, TContext ctx)
			=> owner.VisitMagicStringScalaElement(node, ctx);

		protected override void BeforeChildren(JupyterMagicStringScalaElement node, TContext ctx)
			=> owner.BeforeChildrenMagicStringScalaElement(node, ctx);

		protected override void AfterChildren(JupyterMagicStringScalaElement node, TContext ctx)
			=> owner.AfterChildrenMagicStringScalaElement(node, ctx);

		protected override void EnterNode(JupyterMagicStringScalaElement node, TContext ctx)
			=> owner.EnterNodeMagicStringScalaElement(node, ctx);

		protected override void ExitNode(JupyterMagicStringScalaElement node, TContext ctx)
			=> owner.ExitNodeMagicStringScalaElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of SQL magic string elements. They use the MagicStringElement
	/// handlers and not the SqlElement ones.
	/// </summary>
	private class MagicStringSqlElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicStringSqlElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicStringSqlElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicStringSqlElement node, TContext ctx)
			=> owner.VisitMagicStringSqlElement(node, ctx);

		protected override void BeforeChildren(JupyterMagicStringSqlElement node, TContext ctx)
			=> owner.BeforeChildrenMagicStringSqlElement(node, ctx);

		protected override void AfterChildren(JupyterMagicStringSqlElement node, TContext ctx)
			=> owner.AfterChildrenMagicStringSqlElement(node, ctx);

		protected override void EnterNode(JupyterMagicStringSqlElement node, TContext ctx)
			=> owner.EnterNodeMagicStringSqlElement(node, ctx);

		protected override void ExitNode(JupyterMagicStringSqlElement node, TContext ctx)
			=> owner.ExitNodeMagicStringSqlElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Python string elements, which climb through PythonElement
	/// to Element.
	/// </summary>
	private class StringPythonElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterStringPythonElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public StringPythonElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterStringPythonElement node, TContext ctx)
			=> owner.VisitStringPythonElement(node, ctx);

		protected override void BeforeChildren(JupyterStringPythonElement node, TContext ctx)
			=> owner.BeforeChildrenStringPythonElement(node, ctx);

		protected override void AfterChildren(JupyterStringPythonElement node, TContext ctx)
			=> owner.AfterChildrenStringPythonElement(node, ctx);

		protected override void EnterNode(JupyterStringPythonElement node, TContext ctx)
			=> owner.EnterNodeStringPythonElement(node, ctx);

		protected override void ExitNode(JupyterStringPythonElement node, TContext ctx)
			=> owner.ExitNodeStringPythonElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Scala string elements, which climb through ScalaElement to
	/// Element.
	/// </summary>
	private class StringScalaElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterStringScalaElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public StringScalaElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterStringScalaElement node, TContext ctx)
			=> owner.VisitStringScalaElement(node, ctx);

		protected override void BeforeChildren(JupyterStringScalaElement node, TContext ctx)
			=> owner.BeforeChildrenStringScalaElement(node, ctx);

		protected override void AfterChildren(JupyterStringScalaElement node, TContext ctx)
			=> owner.AfterChildrenStringScalaElement(node, ctx);

		protected override void EnterNode(JupyterStringScalaElement node, TContext ctx)
			=> owner.EnterNodeStringScalaElement(node, ctx);

		protected override void ExitNode(JupyterStringScalaElement node, TContext ctx)
			=> owner.ExitNodeStringScalaElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of SQL string elements. Their provider methods go straight to
	/// Element and skip SqlElement.
	/// </summary>
	private class StringSqlElementDelegate : Zenletia.Common.Tools.AstDelegate<JupyterStringSqlElement, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public StringSqlElementDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterStringSqlElement node, TContext ctx)
			=> owner.VisitStringSqlElement(node, ctx);

		protected override void BeforeChildren(JupyterStringSqlElement node, TContext ctx)
			=> owner.BeforeChildrenStringSqlElement(node, ctx);

		protected override void AfterChildren(JupyterStringSqlElement node, TContext ctx)
			=> owner.AfterChildrenStringSqlElement(node, ctx);

		protected override void EnterNode(JupyterStringSqlElement node, TContext ctx)
			=> owner.EnterNodeStringSqlElement(node, ctx);

		protected override void ExitNode(JupyterStringSqlElement node, TContext ctx)
			=> owner.ExitNodeStringSqlElement(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of code cells. Their provider methods fall back to the JSON
	/// Members handlers.
	/// </summary>
	private class CodeCellDelegate : Zenletia.Common.Tools.AstDelegate<JupyterCodeCell, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public CodeCellDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterCodeCell node, TContext ctx)
			=> owner.VisitCodeCell(node, ctx);

		protected override void BeforeChildren(JupyterCodeCell node, TContext ctx)
			=> owner.BeforeChildrenCodeCell(node, ctx);

		protected override void AfterChildren(JupyterCodeCell node, TContext ctx)
			=> owner.AfterChildrenCodeCell(node, ctx);

		protected override void EnterNode(JupyterCodeCell node, TContext ctx)
			=> owner.EnterNodeCodeCell(node, ctx);

		protected override void ExitNode(JupyterCodeCell node, TContext ctx)
			=> owner.ExitNodeCodeCell(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of magic command nodes, which fall back to the Compound
	/// handlers.
	/// </summary>
	private class MagicCommandDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicCommand, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicCommandDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicCommand node, TContext ctx)
			=> owner.VisitMagicCommand(node, ctx);

		protected override void BeforeChildren(JupyterMagicCommand node, TContext ctx)
			=> owner.BeforeChildrenMagicCommand(node, ctx);

		protected override void AfterChildren(JupyterMagicCommand node, TContext ctx)
			=> owner.AfterChildrenMagicCommand(node, ctx);

		protected override void EnterNode(JupyterMagicCommand node, TContext ctx)
			=> owner.EnterNodeMagicCommand(node, ctx);

		protected override void ExitNode(JupyterMagicCommand node, TContext ctx)
			=> owner.ExitNodeMagicCommand(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Python magic commands, which fall back directly to the
	/// Compound handlers.
	/// </summary>
	private class MagicPythonCommandDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicPythonCommand, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicPythonCommandDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicPythonCommand node, TContext ctx)
			=> owner.VisitMagicPythonCommand(node, ctx);

		protected override void BeforeChildren(JupyterMagicPythonCommand node, TContext ctx)
			=> owner.BeforeChildrenMagicPythonCommand(node, ctx);

		protected override void AfterChildren(JupyterMagicPythonCommand node, TContext ctx)
			=> owner.AfterChildrenMagicPythonCommand(node, ctx);

		protected override void EnterNode(JupyterMagicPythonCommand node, TContext ctx)
			=> owner.EnterNodeMagicPythonCommand(node, ctx);

		protected override void ExitNode(JupyterMagicPythonCommand node, TContext ctx)
			=> owner.ExitNodeMagicPythonCommand(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of Scala magic commands, which fall back directly to the
	/// Compound handlers.
	/// </summary>
	private class MagicScalaCommandDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicScalaCommand, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicScalaCommandDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicScalaCommand node, TContext ctx)
			=> owner.VisitMagicScalaCommand(node, ctx);

		protected override void BeforeChildren(JupyterMagicScalaCommand node, TContext ctx)
			=> owner.BeforeChildrenMagicScalaCommand(node, ctx);

		protected override void AfterChildren(JupyterMagicScalaCommand node, TContext ctx)
			=> owner.AfterChildrenMagicScalaCommand(node, ctx);

		protected override void EnterNode(JupyterMagicScalaCommand node, TContext ctx)
			=> owner.EnterNodeMagicScalaCommand(node, ctx);

		protected override void ExitNode(JupyterMagicScalaCommand node, TContext ctx)
			=> owner.ExitNodeMagicScalaCommand(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of SQL magic commands, which fall back directly to the
	/// Compound handlers.
	/// </summary>
	private class MagicSqlCommandDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMagicSqlCommand, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MagicSqlCommandDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMagicSqlCommand node, TContext ctx)
			=> owner.VisitMagicSqlCommand(node, ctx);

		protected override void BeforeChildren(JupyterMagicSqlCommand node, TContext ctx)
			=> owner.BeforeChildrenMagicSqlCommand(node, ctx);

		protected override void AfterChildren(JupyterMagicSqlCommand node, TContext ctx)
			=> owner.AfterChildrenMagicSqlCommand(node, ctx);

		protected override void EnterNode(JupyterMagicSqlCommand node, TContext ctx)
			=> owner.EnterNodeMagicSqlCommand(node, ctx);

		protected override void ExitNode(JupyterMagicSqlCommand node, TContext ctx)
			=> owner.ExitNodeMagicSqlCommand(node, ctx);
	}

	/// <summary>
	/// This class forwards the events of markdown cells. Like code cells, their provider methods
	/// fall back to the JSON Members handlers.
	/// </summary>
	private class MarkdownCellDelegate : Zenletia.Common.Tools.AstDelegate<JupyterMarkdownCell, TContext>
	{
		private readonly JupyterDelegateProvider<TContext> owner;

		public MarkdownCellDelegate(JupyterDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(JupyterMarkdownCell node, TContext ctx)
			=> owner.VisitMarkdownCell(node, ctx);

		protected override void BeforeChildren(JupyterMarkdownCell node, TContext ctx)
			=> owner.BeforeChildrenMarkdownCell(node, ctx);

		protected override void AfterChildren(JupyterMarkdownCell node, TContext ctx)
			=> owner.AfterChildrenMarkdownCell(node, ctx);

		protected override void EnterNode(JupyterMarkdownCell node, TContext ctx)
			=> owner.EnterNodeMarkdownCell(node, ctx);

		protected override void ExitNode(JupyterMarkdownCell node, TContext ctx)
			=> owner.ExitNodeMarkdownCell(node, ctx);
	}
}
