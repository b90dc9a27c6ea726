/*
 * Routes visitor callbacks for specific node kinds to shared handlers for their broader category,
 * so one override can cover a family of nodes. Each method carries a DelegateRequest attribute
 * naming a node constant and one visitor phase: Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode. Its body makes a single call to the same phase's handler for a category: Binding,
 * ImportSelector, ImportExpr, Modifier, TemplateStat or Compound. The node and the context pass
 * through unchanged, and none of these methods reads or changes state itself. Because every method
 * is protected virtual, a subclass can override either the specific handler or the shared one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Represents a SCL delegate class.
    /// </summary>
    public abstract partial class SclDelegateProvider <TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Handlers for SclBindingUnderscore nodes, each forwarding to the Binding handler with the
        /// same phase name. The first attribute argument is 0 on every handler below, and the
        /// second is the node constant the method is tagged for.
        /// </summary>
        [DelegateRequest(0, SclConstants._BindingUnderscore, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBindingUnderscore(SclBindingUnderscore node, TContext ctx)
        {
            // Forwarding makes this node behave like other binding nodes, so an override of
            // BeforeChildrenBinding takes effect here too. That stops only if a subclass overrides
            // this method and leaves out the base call.
            BeforeChildrenBinding(node, ctx);
        }
        [DelegateRequest(0, SclConstants._BindingUnderscore, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBindingUnderscore(SclBindingUnderscore node, TContext ctx)
        {
            // The node is passed as is, so the general handler still sees the concrete
            // SclBindingUnderscore type at runtime and can test for it.
            AfterChildrenBinding(node, ctx);
        }
        [DelegateRequest(0, SclConstants._BindingUnderscore, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBindingUnderscore(SclBindingUnderscore node, TContext ctx)
        {
            EnterNodeBinding(node, ctx);
        }
        [DelegateRequest(0, SclConstants._BindingUnderscore, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBindingUnderscore(SclBindingUnderscore node, TContext ctx)
        {
            // ExitNode forwards to ExitNodeBinding, mirroring EnterNode above, so enter and exit
            // behaviour for this node both come from the shared Binding pair unless overridden
            // here.
            ExitNodeBinding(node, ctx);
        }
        /// <summary>
        /// Handlers for SclImportSelectorId, where all five phases, Visit included, forward to the
        /// ImportSelector handlers. Four node kinds here share those handlers: the Id, LambdaId,
        /// LambdaUnderscore and Underscore selectors. One override of VisitImportSelector therefore
        /// changes the behaviour for all four.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportSelectorId, VisitorRequest.Visit)]
        protected virtual void VisitImportSelectorId(SclImportSelectorId node, TContext ctx)
        {
            // The argument is typed as SclImportSelectorId, so the compiler requires it to convert
            // to the parameter type of VisitImportSelector. Narrowing that parameter type would
            // break every selector forwarder here.
            VisitImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorId, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportSelectorId(SclImportSelectorId node, TContext ctx)
        {
            BeforeChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorId, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportSelectorId(SclImportSelectorId node, TContext ctx)
        {
            AfterChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorId, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportSelectorId(SclImportSelectorId node, TContext ctx)
        {
            EnterNodeImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorId, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportSelectorId(SclImportSelectorId node, TContext ctx)
        {
            // The ExitNode phase for this selector goes to the shared ExitNodeImportSelector, like
            // the other four phases above.
            ExitNodeImportSelector(node, ctx);
        }
        /// <summary>
        /// Handlers for SclImportSelectorLambdaId, which forward like the Id selector above. To
        /// give this kind its own behaviour, override these methods rather than the shared
        /// ImportSelector ones, since those also affect the other three selector kinds.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaId, VisitorRequest.Visit)]
        protected virtual void VisitImportSelectorLambdaId(SclImportSelectorLambdaId node, TContext ctx)
        {
            // Delegates to the shared selector visit, so nothing specific to this node kind
            // happens at this level.
            VisitImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaId, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportSelectorLambdaId(SclImportSelectorLambdaId node, TContext ctx)
        {
            BeforeChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaId, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportSelectorLambdaId(SclImportSelectorLambdaId node, TContext ctx)
        {
            AfterChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaId, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportSelectorLambdaId(SclImportSelectorLambdaId node, TContext ctx)
        {
            EnterNodeImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaId, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportSelectorLambdaId(SclImportSelectorLambdaId node, TContext ctx)
        {
            ExitNodeImportSelector(node, ctx);
        }
        /// <summary>
        /// SclImportSelectorLambdaUnderscore nodes use the same five-phase forwarding to the
        /// ImportSelector handlers.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaUnderscore, VisitorRequest.Visit)]
        protected virtual void VisitImportSelectorLambdaUnderscore(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            VisitImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaUnderscore, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportSelectorLambdaUnderscore(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            // The shared handler receives the same ctx the visitor handed to this method. Nothing
            // is added or removed on the way.
            BeforeChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaUnderscore, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportSelectorLambdaUnderscore(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            AfterChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaUnderscore, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportSelectorLambdaUnderscore(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            EnterNodeImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorLambdaUnderscore, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportSelectorLambdaUnderscore(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            ExitNodeImportSelector(node, ctx);
        }
        /// <summary>
        /// SclImportSelectorUnderscore is the fourth node kind routed to the ImportSelector
        /// handlers.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportSelectorUnderscore, VisitorRequest.Visit)]
        protected virtual void VisitImportSelectorUnderscore(SclImportSelectorUnderscore node, TContext ctx)
        {
            VisitImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorUnderscore, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportSelectorUnderscore(SclImportSelectorUnderscore node, TContext ctx)
        {
            BeforeChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorUnderscore, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportSelectorUnderscore(SclImportSelectorUnderscore node, TContext ctx)
        {
            AfterChildrenImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorUnderscore, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportSelectorUnderscore(SclImportSelectorUnderscore node, TContext ctx)
        {
            EnterNodeImportSelector(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectorUnderscore, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportSelectorUnderscore(SclImportSelectorUnderscore node, TContext ctx)
        {
            // As with the other selector kinds, ExitNode ends in ExitNodeImportSelector.
            ExitNodeImportSelector(node, ctx);
        }
        /// <summary>
        /// Handlers for SclImportExprId, where each phase goes to the matching ImportExpr handler.
        /// Those handlers are shared with SclImportExprImportSelector and SclImportExprUnderscore,
        /// three node kinds in all here.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportExprId, VisitorRequest.Visit)]
        protected virtual void VisitImportExprId(SclImportExprId node, TContext ctx)
        {
            // For example, a subclass that overrides only VisitImportExpr is called for an
            // SclImportExprId node through this method, with the node still of its concrete type.
            VisitImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprId, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportExprId(SclImportExprId node, TContext ctx)
        {
            BeforeChildrenImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprId, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportExprId(SclImportExprId node, TContext ctx)
        {
            AfterChildrenImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprId, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportExprId(SclImportExprId node, TContext ctx)
        {
            EnterNodeImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprId, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportExprId(SclImportExprId node, TContext ctx)
        {
            ExitNodeImportExpr(node, ctx);
        }
        /// <summary>
        /// SclImportExprImportSelector is routed as an import expression, not as a selector: its
        /// five handlers forward to ImportExpr, never to ImportSelector.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportExprImportSelector, VisitorRequest.Visit)]
        protected virtual void VisitImportExprImportSelector(SclImportExprImportSelector node, TContext ctx)
        {
            // Overriding VisitImportSelector does not change what this method calls, because it
            // targets VisitImportExpr.
            VisitImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprImportSelector, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportExprImportSelector(SclImportExprImportSelector node, TContext ctx)
        {
            BeforeChildrenImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprImportSelector, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportExprImportSelector(SclImportExprImportSelector node, TContext ctx)
        {
            AfterChildrenImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprImportSelector, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportExprImportSelector(SclImportExprImportSelector node, TContext ctx)
        {
            EnterNodeImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprImportSelector, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportExprImportSelector(SclImportExprImportSelector node, TContext ctx)
        {
            ExitNodeImportExpr(node, ctx);
        }
        /// <summary>
        /// SclImportExprUnderscore handlers make it the third kind routed to ImportExpr.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportExprUnderscore, VisitorRequest.Visit)]
        protected virtual void VisitImportExprUnderscore(SclImportExprUnderscore node, TContext ctx)
        {
            VisitImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprUnderscore, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportExprUnderscore(SclImportExprUnderscore node, TContext ctx)
        {
            BeforeChildrenImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprUnderscore, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportExprUnderscore(SclImportExprUnderscore node, TContext ctx)
        {
            AfterChildrenImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprUnderscore, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportExprUnderscore(SclImportExprUnderscore node, TContext ctx)
        {
            EnterNodeImportExpr(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportExprUnderscore, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportExprUnderscore(SclImportExprUnderscore node, TContext ctx)
        {
            // ExitNode for this kind closes through ExitNodeImportExpr, the same target as the Id
            // and ImportSelector expression kinds.
            ExitNodeImportExpr(node, ctx);
        }
        /// <summary>
        /// SclImportSelectors goes to the Compound handlers rather than to ImportSelector. Those
        /// handlers also serve SclAnnotation, SclBindings, SclConstrAnnotation, SclImport and
        /// SclTemplateBody, six kinds in all here. Overriding a Compound handler therefore reaches
        /// well beyond imports.
        /// </summary>
        [DelegateRequest(0, SclConstants._ImportSelectors, VisitorRequest.Visit)]
        protected virtual void VisitImportSelectors(SclImportSelectors node, TContext ctx)
        {
            // This node reaches VisitCompound, not VisitImportSelector. A subclass that wants to
            // treat it specially must override this method.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectors, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportSelectors(SclImportSelectors node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectors, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportSelectors(SclImportSelectors node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectors, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImportSelectors(SclImportSelectors node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ImportSelectors, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImportSelectors(SclImportSelectors node, TContext ctx)
        {
            // ExitNode routes to ExitNodeCompound, so any shared exit logic for the six Compound
            // kinds runs here.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Handlers for SclModifierAccess forward to the Modifier handlers, which SclModifierLocal
        /// and SclModifierOverride share, three kinds in all here.
        /// </summary>
        [DelegateRequest(0, SclConstants._ModifierAccess, VisitorRequest.Visit)]
        protected virtual void VisitModifierAccess(SclModifierAccess node, TContext ctx)
        {
            // Any override of VisitModifier applies here and to the other two modifier kinds
            // alike.
            VisitModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierAccess, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifierAccess(SclModifierAccess node, TContext ctx)
        {
            BeforeChildrenModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierAccess, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifierAccess(SclModifierAccess node, TContext ctx)
        {
            AfterChildrenModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierAccess, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifierAccess(SclModifierAccess node, TContext ctx)
        {
            EnterNodeModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierAccess, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifierAccess(SclModifierAccess node, TContext ctx)
        {
            ExitNodeModifier(node, ctx);
        }
        /// <summary>
        /// SclModifierLocal follows the same Modifier forwarding.
        /// </summary>
        [DelegateRequest(0, SclConstants._ModifierLocal, VisitorRequest.Visit)]
        protected virtual void VisitModifierLocal(SclModifierLocal node, TContext ctx)
        {
            VisitModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierLocal, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifierLocal(SclModifierLocal node, TContext ctx)
        {
            BeforeChildrenModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierLocal, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifierLocal(SclModifierLocal node, TContext ctx)
        {
            AfterChildrenModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierLocal, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifierLocal(SclModifierLocal node, TContext ctx)
        {
            EnterNodeModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierLocal, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifierLocal(SclModifierLocal node, TContext ctx)
        {
            ExitNodeModifier(node, ctx);
        }
        /// <summary>
        /// SclModifierOverride is the third Modifier kind.
        /// </summary>
        [DelegateRequest(0, SclConstants._ModifierOverride, VisitorRequest.Visit)]
        protected virtual void VisitModifierOverride(SclModifierOverride node, TContext ctx)
        {
            // The name VisitModifierOverride refers to the node kind. It is an ordinary virtual
            // method, and a subclass replaces it with the C# override keyword like any other
            // handler here.
            VisitModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierOverride, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifierOverride(SclModifierOverride node, TContext ctx)
        {
            BeforeChildrenModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierOverride, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifierOverride(SclModifierOverride node, TContext ctx)
        {
            AfterChildrenModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierOverride, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifierOverride(SclModifierOverride node, TContext ctx)
        {
            EnterNodeModifier(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ModifierOverride, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifierOverride(SclModifierOverride node, TContext ctx)
        {
            ExitNodeModifier(node, ctx);
        }
        /// <summary>
        /// SclAnnotation forwards to the Compound handlers, the same ones used by
        /// SclImportSelectors above.
        /// </summary>
        [DelegateRequest(0, SclConstants._Annotation, VisitorRequest.Visit)]
        protected virtual void VisitAnnotation(SclAnnotation node, TContext ctx)
        {
            // Annotations do not get a category handler of their own here. Custom annotation
            // handling belongs in an override of this method or of VisitCompound.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Annotation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotation(SclAnnotation node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Annotation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotation(SclAnnotation node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Annotation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotation(SclAnnotation node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Annotation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotation(SclAnnotation node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SclBindings goes to Compound, while SclBindingUnderscore above goes to Binding. Changing
        /// one path leaves the other unaffected.
        /// </summary>
        [DelegateRequest(0, SclConstants._Bindings, VisitorRequest.Visit)]
        protected virtual void VisitBindings(SclBindings node, TContext ctx)
        {
            // An override of VisitBinding does not affect this call, which goes to VisitCompound.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Bindings, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBindings(SclBindings node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Bindings, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBindings(SclBindings node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Bindings, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBindings(SclBindings node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Bindings, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBindings(SclBindings node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SclConstrAnnotation is routed to Compound directly, not through the SclAnnotation
        /// handlers. Overriding VisitAnnotation therefore does not change what this method calls.
        /// </summary>
        [DelegateRequest(0, SclConstants._ConstrAnnotation, VisitorRequest.Visit)]
        protected virtual void VisitConstrAnnotation(SclConstrAnnotation node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ConstrAnnotation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstrAnnotation(SclConstrAnnotation node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ConstrAnnotation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstrAnnotation(SclConstrAnnotation node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ConstrAnnotation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstrAnnotation(SclConstrAnnotation node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._ConstrAnnotation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstrAnnotation(SclConstrAnnotation node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SclImport handlers forward to Compound, not to ImportExpr or ImportSelector, so
        /// import-specific handling for this node kind belongs in these methods.
        /// </summary>
        [DelegateRequest(0, SclConstants._Import, VisitorRequest.Visit)]
        protected virtual void VisitImport(SclImport node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Import, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImport(SclImport node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Import, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImport(SclImport node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Import, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImport(SclImport node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._Import, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImport(SclImport node, TContext ctx)
        {
            // AfterChildren for the template body runs the shared Compound handler, like the other
            // five Compound-routed kinds.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SclTemplateBody is the last of the six Compound-routed kinds.
        /// </summary>
        [DelegateRequest(0, SclConstants._TemplateBody, VisitorRequest.Visit)]
        protected virtual void VisitTemplateBody(SclTemplateBody node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateBody, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemplateBody(SclTemplateBody node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateBody, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemplateBody(SclTemplateBody node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateBody, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemplateBody(SclTemplateBody node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateBody, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemplateBody(SclTemplateBody node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Handlers for SclTemplateStatDcl forward to the TemplateStat handlers, which are shared
        /// with SclTemplateStatDef and SclTemplateStatExpr.
        /// </summary>
        [DelegateRequest(0, SclConstants._TemplateStatDcl, VisitorRequest.Visit)]
        protected virtual void VisitTemplateStatDcl(SclTemplateStatDcl node, TContext ctx)
        {
            // The declaration kind reaches VisitTemplateStat here. It can still be told apart from
            // the Def and Expr kinds there by the node's runtime type.
            VisitTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDcl, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemplateStatDcl(SclTemplateStatDcl node, TContext ctx)
        {
            BeforeChildrenTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDcl, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemplateStatDcl(SclTemplateStatDcl node, TContext ctx)
        {
            AfterChildrenTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDcl, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemplateStatDcl(SclTemplateStatDcl node, TContext ctx)
        {
            EnterNodeTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDcl, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemplateStatDcl(SclTemplateStatDcl node, TContext ctx)
        {
            ExitNodeTemplateStat(node, ctx);
        }
        /// <summary>
        /// SclTemplateStatDef uses the same TemplateStat forwarding.
        /// </summary>
        [DelegateRequest(0, SclConstants._TemplateStatDef, VisitorRequest.Visit)]
        protected virtual void VisitTemplateStatDef(SclTemplateStatDef node, TContext ctx)
        {
            VisitTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDef, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemplateStatDef(SclTemplateStatDef node, TContext ctx)
        {
            BeforeChildrenTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDef, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemplateStatDef(SclTemplateStatDef node, TContext ctx)
        {
            AfterChildrenTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDef, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemplateStatDef(SclTemplateStatDef node, TContext ctx)
        {
            EnterNodeTemplateStat(node, ctx);
        }
        [DelegateRequest(0, SclConstants._TemplateStatDef, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemplateStatDef(SclTemplateStatDef node, TContext ctx)
        {
            // ExitNode for this kind also ends in the shared ExitNodeTemplateStat.
            ExitNodeTemplateStat(node, ctx);
        }
        /// <summary>
        /// The Visit handler for SclTemplateStatExpr forwards to VisitTemplateStat, like those of
        /// the Dcl and Def kinds.
        /// </summary>
        [DelegateRequest(0, SclConstants._TemplateStatExpr, VisitorRequest.Visit)]
        protected virtual void VisitTemplateStatExpr(SclTemplateStatExpr node, TContext ctx)
        {
            // A subclass that overrides only VisitTemplateStat therefore handles all three
            // template statement kinds with one body.
            VisitTemplateStat(node, ctx);
        }
    }
}
