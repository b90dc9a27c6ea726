/*
 * Routes visitor callbacks for twenty InfPc AST node types to general handlers. Each node type
 * gets virtual methods tagged with DelegateRequest, one for each VisitorRequest value it handles.
 * Each method only passes its node and the TContext straight to a general handler. That handler is
 * the Compound family for most types and the BasePipelineElement family for InfPcSourceElement and
 * InfPcTarget. To change one node type for one request kind, a subclass overrides that single
 * method; every method it leaves alone keeps the general behavior. InfPcTargetLoadOrder declares
 * only a Visit method here, and nullable reference annotations are switched off for the code
 * below.
 */
#nullable disable
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public abstract partial class InfPcDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		
		#region node-handeling
		
		#region Node:InfPcScheduleOptions
		/// <summary>
		/// The five InfPcScheduleOptions hooks all carry the attribute arguments 0 and 36 and
		/// differ only in their VisitorRequest value, so that value is what tells them apart. Keep
		/// the two numbers the same across the group when editing any of them.
		/// </summary>
		[DelegateRequest(0, 36, VisitorRequest.Visit)]
		protected virtual void VisitScheduleOptions(InfPcScheduleOptions node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		/// <summary>
		/// Overriding only this hook changes what happens before an InfPcScheduleOptions node's
		/// children. The Visit, AfterChildren, EnterNode and ExitNode hooks stay on the compound
		/// path.
		/// </summary>
		[DelegateRequest(0, 36, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenScheduleOptions(InfPcScheduleOptions node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 36, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenScheduleOptions(InfPcScheduleOptions node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 36, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeScheduleOptions(InfPcScheduleOptions node, TContext ctx)
		{
		  // Unlike the three hooks above it, this one carries no inline note, but it forwards in
		  // the same way. An override that needs the generic enter step as well must still reach
		  // EnterNodeCompound, for example by calling the base method.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 36, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeScheduleOptions(InfPcScheduleOptions node, TContext ctx)
		{
		  // This is the exit counterpart of the method above. Code that an override adds around
		  // this call runs for InfPcScheduleOptions nodes only, because the parameter type limits
		  // the hook to that node class.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcScheduler
		/// <summary>
		/// InfPcScheduler uses 37 as its second attribute argument, one above InfPcScheduleOptions.
		/// Through this region the argument rises by one per node type, from 36 to 55.
		/// </summary>
		[DelegateRequest(0, 37, VisitorRequest.Visit)]
		protected virtual void VisitScheduler(InfPcScheduler node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 37, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenScheduler(InfPcScheduler node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 37, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenScheduler(InfPcScheduler node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 37, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeScheduler(InfPcScheduler node, TContext ctx)
		{
		  // The enter hook takes the node as InfPcScheduler but hands it to a handler written for
		  // compound nodes. Scheduler-specific members are therefore only reachable in an override
		  // of this method.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 37, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeScheduler(InfPcScheduler node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSeblJoin
		/// <summary>
		/// InfPcSeblJoin keeps its name as it stands. Its five hooks share the attribute arguments
		/// 0 and 38 and forward to the compound handlers like the groups above.
		/// </summary>
		[DelegateRequest(0, 38, VisitorRequest.Visit)]
		protected virtual void VisitSeblJoin(InfPcSeblJoin node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 38, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSeblJoin(InfPcSeblJoin node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 38, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSeblJoin(InfPcSeblJoin node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 38, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSeblJoin(InfPcSeblJoin node, TContext ctx)
		{
		  // An override placed here runs for InfPcSeblJoin nodes without touching InfPcSeblLink or
		  // the other compound types, which reach the same handler through their own methods.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 38, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSeblJoin(InfPcSeblJoin node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSeblLink
		/// <summary>
		/// InfPcSeblLink, with argument 39, follows the same five-method pattern. Its Visit entry
		/// sends the whole node to VisitCompound.
		/// </summary>
		[DelegateRequest(0, 39, VisitorRequest.Visit)]
		protected virtual void VisitSeblLink(InfPcSeblLink node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 39, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSeblLink(InfPcSeblLink node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 39, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSeblLink(InfPcSeblLink node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 39, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSeblLink(InfPcSeblLink node, TContext ctx)
		{
		  // This passes the node and the context along as received; nothing is read from or set on
		  // either before the call.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 39, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSeblLink(InfPcSeblLink node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSeblMvLink
		/// <summary>
		/// The InfPcSeblMvLink hooks use argument 40. The name differs from InfPcSeblLink, but the
		/// code here treats both identically.
		/// </summary>
		[DelegateRequest(0, 40, VisitorRequest.Visit)]
		protected virtual void VisitSeblMvLink(InfPcSeblMvLink node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 40, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSeblMvLink(InfPcSeblMvLink node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 40, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSeblMvLink(InfPcSeblMvLink node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 40, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSeblMvLink(InfPcSeblMvLink node, TContext ctx)
		{
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 40, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSeblMvLink(InfPcSeblMvLink node, TContext ctx)
		{
		  // A subclass that needs cleanup for InfPcSeblMvLink nodes overrides this exit hook.
		  // Leaving it alone keeps ExitNodeCompound as the only exit behavior.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSeblMvLinkRel
		/// <summary>
		/// InfPcSeblMvLinkRel takes argument 41 and, like its neighbors, has no handling of its own
		/// beyond forwarding to the compound family.
		/// </summary>
		[DelegateRequest(0, 41, VisitorRequest.Visit)]
		protected virtual void VisitSeblMvLinkRel(InfPcSeblMvLinkRel node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 41, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSeblMvLinkRel(InfPcSeblMvLinkRel node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 41, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSeblMvLinkRel(InfPcSeblMvLinkRel node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 41, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSeblMvLinkRel(InfPcSeblMvLinkRel node, TContext ctx)
		{
		  // The TContext object travels through this call as the same reference. Any state a
		  // handler records on it is visible to the hooks of other nodes that receive the same
		  // context.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 41, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSeblMvLinkRel(InfPcSeblMvLinkRel node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSeblSrcInfo
		/// <summary>
		/// The InfPcSeblSrcInfo group uses argument 42. Its five methods map one to one onto the
		/// five compound handlers.
		/// </summary>
		[DelegateRequest(0, 42, VisitorRequest.Visit)]
		protected virtual void VisitSeblSrcInfo(InfPcSeblSrcInfo node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 42, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSeblSrcInfo(InfPcSeblSrcInfo node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 42, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSeblSrcInfo(InfPcSeblSrcInfo node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 42, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSeblSrcInfo(InfPcSeblSrcInfo node, TContext ctx)
		{
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 42, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSeblSrcInfo(InfPcSeblSrcInfo node, TContext ctx)
		{
		  // Exiting an InfPcSeblSrcInfo node runs the compound exit handler and nothing else
		  // unless a subclass overrides this method.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSession
		/// <summary>
		/// InfPcSession takes argument 43. An override of any one of its five hooks affects only
		/// that request kind for session nodes.
		/// </summary>
		[DelegateRequest(0, 43, VisitorRequest.Visit)]
		protected virtual void VisitSession(InfPcSession node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 43, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSession(InfPcSession node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 43, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSession(InfPcSession node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 43, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSession(InfPcSession node, TContext ctx)
		{
		  // Entering a session node adds no session-specific step, so ExitNodeSession below is the
		  // matching point for work that must pair with this one.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 43, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSession(InfPcSession node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSessionComponent
		/// <summary>
		/// InfPcSessionComponent, argument 44, is handled exactly like InfPcSession. The two types
		/// share no code here beyond reaching the same compound handlers.
		/// </summary>
		[DelegateRequest(0, 44, VisitorRequest.Visit)]
		protected virtual void VisitSessionComponent(InfPcSessionComponent node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 44, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSessionComponent(InfPcSessionComponent node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 44, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSessionComponent(InfPcSessionComponent node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 44, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSessionComponent(InfPcSessionComponent node, TContext ctx)
		{
		  // Component-specific work on entry belongs in an override of this method rather than in
		  // EnterNodeCompound, which the other compound types here also reach.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 44, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSessionComponent(InfPcSessionComponent node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSessionExtension
		/// <summary>
		/// The InfPcSessionExtension group, argument 45, forwards to the compound handlers like the
		/// other session-related types.
		/// </summary>
		[DelegateRequest(0, 45, VisitorRequest.Visit)]
		protected virtual void VisitSessionExtension(InfPcSessionExtension node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 45, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSessionExtension(InfPcSessionExtension node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 45, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSessionExtension(InfPcSessionExtension node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 45, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSessionExtension(InfPcSessionExtension node, TContext ctx)
		{
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 45, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSessionExtension(InfPcSessionExtension node, TContext ctx)
		{
		  // Leaving this method unchanged means an InfPcSessionExtension node exits exactly like
		  // any other compound node in this region.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSessTransformationGroup
		/// <summary>
		/// InfPcSessTransformationGroup uses argument 46. The Sess prefix is kept as written in the
		/// type name.
		/// </summary>
		[DelegateRequest(0, 46, VisitorRequest.Visit)]
		protected virtual void VisitSessTransformationGroup(InfPcSessTransformationGroup node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 46, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSessTransformationGroup(InfPcSessTransformationGroup node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 46, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSessTransformationGroup(InfPcSessTransformationGroup node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 46, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSessTransformationGroup(InfPcSessTransformationGroup node, TContext ctx)
		{
		  // The group node enters through the compound handler, so any per-group setup has to be
		  // added by overriding this method.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 46, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSessTransformationGroup(InfPcSessTransformationGroup node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSessTransformationInst
		/// <summary>
		/// The InfPcSessTransformationInst hooks take argument 47, directly after the group type.
		/// They forward the same way and do not refer to the group node.
		/// </summary>
		[DelegateRequest(0, 47, VisitorRequest.Visit)]
		protected virtual void VisitSessTransformationInst(InfPcSessTransformationInst node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 47, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSessTransformationInst(InfPcSessTransformationInst node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 47, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSessTransformationInst(InfPcSessTransformationInst node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 47, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSessTransformationInst(InfPcSessTransformationInst node, TContext ctx)
		{
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 47, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSessTransformationInst(InfPcSessTransformationInst node, TContext ctx)
		{
		  // The exit hook for InfPcSessTransformationInst adds nothing before or after the
		  // compound exit call.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcShortcut
		/// <summary>
		/// InfPcShortcut, argument 48, is the last compound type before the first pipeline-element
		/// type in this region.
		/// </summary>
		[DelegateRequest(0, 48, VisitorRequest.Visit)]
		protected virtual void VisitShortcut(InfPcShortcut node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 48, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenShortcut(InfPcShortcut node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 48, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenShortcut(InfPcShortcut node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 48, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeShortcut(InfPcShortcut node, TContext ctx)
		{
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 48, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeShortcut(InfPcShortcut node, TContext ctx)
		{
		  // Like the other exit hooks, this forwards the node without inspecting it, so shortcut
		  // nodes get no special treatment on exit unless this method is overridden.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSourceElement
		/// <summary>
		/// From argument 49 on, InfPcSourceElement breaks the pattern. None of its hooks calls a
		/// Compound handler; each calls the matching BasePipelineElement handler.
		/// </summary>
		[DelegateRequest(0, 49, VisitorRequest.Visit)]
		protected virtual void VisitSourceElement(InfPcSourceElement node, TContext ctx)
		{
		  // Visiting a source element runs whatever VisitBasePipelineElement does, so by default
		  // it behaves like other pipeline elements such as InfPcTarget rather than like the
		  // compound types.
		  VisitBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 49, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSourceElement(InfPcSourceElement node, TContext ctx)
		{
		  BeforeChildrenBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 49, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSourceElement(InfPcSourceElement node, TContext ctx)
		{
		  AfterChildrenBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 49, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSourceElement(InfPcSourceElement node, TContext ctx)
		{
		  // The enter step for source elements is the pipeline-element enter step, and these
		  // methods carry no inline notes because they do not use the compound dispatch.
		  EnterNodeBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 49, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSourceElement(InfPcSourceElement node, TContext ctx)
		{
		  // Switching this call to ExitNodeCompound would make source elements exit like compound
		  // nodes while still entering through the pipeline-element handler. Keep the five calls
		  // in this group in the same family.
		  ExitNodeBasePipelineElement(node, ctx);
		}

		#endregion
		
		#region Node:InfPcSourceField
		/// <summary>
		/// InfPcSourceField, argument 50, returns to the compound handlers even though it follows
		/// InfPcSourceElement in the sequence.
		/// </summary>
		[DelegateRequest(0, 50, VisitorRequest.Visit)]
		protected virtual void VisitSourceField(InfPcSourceField node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 50, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSourceField(InfPcSourceField node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 50, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSourceField(InfPcSourceField node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 50, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSourceField(InfPcSourceField node, TContext ctx)
		{
		  // Field nodes enter through the compound handler, not the pipeline-element one used by
		  // their parent-named neighbor above.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 50, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSourceField(InfPcSourceField node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcStartOptions
		/// <summary>
		/// The InfPcStartOptions group, argument 51, mirrors InfPcScheduleOptions in shape: five
		/// compound-forwarding hooks with no extra logic.
		/// </summary>
		[DelegateRequest(0, 51, VisitorRequest.Visit)]
		protected virtual void VisitStartOptions(InfPcStartOptions node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 51, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStartOptions(InfPcStartOptions node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 51, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStartOptions(InfPcStartOptions node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 51, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStartOptions(InfPcStartOptions node, TContext ctx)
		{
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 51, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStartOptions(InfPcStartOptions node, TContext ctx)
		{
		  // Start-option nodes leave through ExitNodeCompound, the same as every other compound
		  // type in this region.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcTarget
		/// <summary>
		/// InfPcTarget, argument 52, is the second type routed to the BasePipelineElement handlers.
		/// It shares that default behavior with InfPcSourceElement.
		/// </summary>
		[DelegateRequest(0, 52, VisitorRequest.Visit)]
		protected virtual void VisitTarget(InfPcTarget node, TContext ctx)
		{
		  // A subclass that wants targets handled differently from source elements must override
		  // these InfPcTarget methods, because both types reach the same pipeline-element handlers
		  // by default.
		  VisitBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 52, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTarget(InfPcTarget node, TContext ctx)
		{
		  BeforeChildrenBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 52, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTarget(InfPcTarget node, TContext ctx)
		{
		  AfterChildrenBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 52, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTarget(InfPcTarget node, TContext ctx)
		{
		  // The enter hook keeps targets in the pipeline-element family, consistent with the
		  // Visit, BeforeChildren and AfterChildren hooks above it.
		  EnterNodeBasePipelineElement(node, ctx);
		}

		[DelegateRequest(0, 52, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTarget(InfPcTarget node, TContext ctx)
		{
		  ExitNodeBasePipelineElement(node, ctx);
		}

		#endregion
		
		#region Node:InfPcTargetField
		/// <summary>
		/// InfPcTargetField, argument 53, uses the compound handlers, unlike InfPcTarget.
		/// </summary>
		[DelegateRequest(0, 53, VisitorRequest.Visit)]
		protected virtual void VisitTargetField(InfPcTargetField node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 53, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTargetField(InfPcTargetField node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 53, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTargetField(InfPcTargetField node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 53, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTargetField(InfPcTargetField node, TContext ctx)
		{
		  // An override here can act on target fields alone. InfPcSourceField stays on its own
		  // EnterNodeSourceField path.
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 53, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTargetField(InfPcTargetField node, TContext ctx)
		{
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcTargetIndex
		/// <summary>
		/// The InfPcTargetIndex group takes argument 54 and forwards all five request kinds to the
		/// compound family.
		/// </summary>
		[DelegateRequest(0, 54, VisitorRequest.Visit)]
		protected virtual void VisitTargetIndex(InfPcTargetIndex node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 54, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTargetIndex(InfPcTargetIndex node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 54, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTargetIndex(InfPcTargetIndex node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 54, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTargetIndex(InfPcTargetIndex node, TContext ctx)
		{
		  EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 54, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTargetIndex(InfPcTargetIndex node, TContext ctx)
		{
		  // Target index nodes get only the generic compound exit.
		  ExitNodeCompound(node, ctx);
		}

		#endregion
		
		#region Node:InfPcTargetLoadOrder
		/// <summary>
		/// InfPcTargetLoadOrder, argument 55, has only this Visit method in this region, unlike the
		/// five-method groups above, and sends the node to VisitCompound.
		/// </summary>
		[DelegateRequest(0, 55, VisitorRequest.Visit)]
		protected virtual void VisitTargetLoadOrder(InfPcTargetLoadOrder node, TContext ctx)
		{
		  //compound node, will dispatch childs
		  VisitCompound(node, ctx);
		}

		#endregion
		#endregion
		
	}
}
