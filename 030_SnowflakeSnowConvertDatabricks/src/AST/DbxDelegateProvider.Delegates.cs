/*
 * Routes visitor requests for Databricks AST nodes to overridable per-node handlers, layered on
 * top of the JSON delegate provider. When the framework asks for a delegate with extent 1 and one
 * of sixteen node constants, CreateDelegate builds a small nested delegate that holds this
 * provider and the request kind, and that delegate's five callbacks call the matching protected
 * virtual method here. Each concrete handler forwards to a category handler: Atom,
 * MagicCommandBase then Compound, or Element. The Atom, Compound and Element handlers hand off to
 * the JSON base class. A subclass therefore customises one node kind by overriding its handler, or
 * a whole family by overriding the category handler, and requests this class does not match go to
 * the base factory.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Snowflake.SnowConvert.Json.AST;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Databricks.AST
{
    /// <summary>
    /// ExcludeFromCodeCoverage keeps this type out of coverage measurement. The root attribute's
    /// first argument is 1, the same language extent that every DelegateRequest below names and
    /// that CreateDelegate tests before its switch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(1, 16)]
    public abstract class DbxDelegateProvider<TContext> : JsonDelegateProvider<TContext>
    {
        /// <summary>
        /// Binds the provider to the shared DbxLanguageServices.Instance; a subclass that does not
        /// pass its own language services gets this one.
        /// </summary>
        protected DbxDelegateProvider() : base(DbxLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Lets a subclass supply a different LanguageServices object; it goes straight to the JSON
        /// base constructor and nothing in this class inspects it.
        /// </summary>
        protected DbxDelegateProvider(Zenletia.Common.AST.LanguageServices language) : base(language)
        {
        }
        
        /// <summary>
        /// Five handlers per node kind follow, one for each of the request kinds used here. For
        /// DbxName each calls the Atom handler of the same request kind through this, so the call
        /// is virtual. An override of VisitAtom in a subclass therefore also runs for names, unless
        /// VisitName itself is overridden without calling base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Name, VisitorRequest.Visit)]
        protected virtual void VisitName(DbxName node, TContext ctx)
        {
            // Chain for a name: NameDelegate.Visit, then VisitName, then VisitAtom, then the JSON
            // base VisitAtom. Without this call, Atom-level overrides and the JSON base would
            // never see names.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for names follows the same route; the node reaches BeforeChildrenAtom
        /// typed as a DbxAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Name, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenName(DbxName node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// AfterChildren is routed separately from BeforeChildren, so a subclass can hook one side
        /// of the children walk for names without touching the other.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Name, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenName(DbxName node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for names forwards to EnterNodeAtom. No two request kinds share a handler, so
        /// overriding one leaves the other four on their default route.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Name, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeName(DbxName node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// ExitNode for names. Like every handler here it returns nothing, and its only effect is
        /// whatever the Atom chain does with the node and ctx.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Name, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeName(DbxName node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        
        /// <summary>
        /// Punctuator handlers mirror the name handlers: each request kind goes to the Atom handler
        /// of the same kind. Override these to treat punctuators apart from names and text;
        /// override the Atom ones to treat all three alike.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Punctuator, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(DbxPunctuator node, TContext ctx)
        {
            // The DbxPunctuator is handed to VisitAtom as a DbxAtom, so an Atom-level override
            // cannot tell it from a name or text node without checking the runtime type.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for punctuators, forwarded to BeforeChildrenAtom through the virtual
        /// call.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Punctuator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(DbxPunctuator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// AfterChildren for punctuators, forwarded to AfterChildrenAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Punctuator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(DbxPunctuator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for punctuators takes the same one-step route to the Atom level.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Punctuator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(DbxPunctuator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// ExitNode for punctuators, ending in ExitNodeAtom and then the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Punctuator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(DbxPunctuator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        
        /// <summary>
        /// Text handlers complete the atom family. DbxName, DbxPunctuator and DbxText are the only
        /// node kinds in this class that forward to the Atom handlers.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Text, VisitorRequest.Visit)]
        protected virtual void VisitText(DbxText node, TContext ctx)
        {
            // Chain for text: TextDelegate.Visit, VisitText, VisitAtom, then the JSON base
            // VisitAtom.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for text goes to BeforeChildrenAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Text, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenText(DbxText node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// AfterChildren for text goes to AfterChildrenAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Text, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenText(DbxText node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for text goes to EnterNodeAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Text, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeText(DbxText node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// ExitNode for text goes to ExitNodeAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Text, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeText(DbxText node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        
        /// <summary>
        /// Magic command handlers take a two-step route. Each request kind goes to the
        /// MagicCommandBase handler of the same kind, which in turn goes to the Compound handler.
        /// An override at either level therefore covers DbxMagicCommand together with the Python,
        /// Scala and SQL command variants.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommand, VisitorRequest.Visit)]
        protected virtual void VisitMagicCommand(DbxMagicCommand node, TContext ctx)
        {
            // Chain for a generic magic command: MagicCommandDelegate.Visit, VisitMagicCommand,
            // VisitMagicCommandBase, VisitCompound, then the JSON base VisitCompound.
            this.VisitMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// A subclass override that calls base decides by where it places that call whether its own
        /// code runs before or after the MagicCommandBase and Compound levels.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommand, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicCommand(DbxMagicCommand node, TContext ctx)
        {
            this.BeforeChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// AfterChildren for magic commands, forwarded to the base-command level.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommand, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicCommand(DbxMagicCommand node, TContext ctx)
        {
            this.AfterChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// EnterNode for magic commands, forwarded to the base-command level.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommand, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicCommand(DbxMagicCommand node, TContext ctx)
        {
            this.EnterNodeMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// ExitNode for magic commands, forwarded to the base-command level.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommand, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicCommand(DbxMagicCommand node, TContext ctx)
        {
            this.ExitNodeMagicCommandBase(node, ctx);
        }
        
        /// <summary>
        /// Python magic command handlers share the MagicCommandBase route with the generic, Scala
        /// and SQL commands. Override these to single out Python commands only.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonCommand, VisitorRequest.Visit)]
        protected virtual void VisitMagicPythonCommand(DbxMagicPythonCommand node, TContext ctx)
        {
            // Worked route: a Visit request for a DbxMagicPythonCommand makes CreateDelegate
            // return a MagicPythonCommandDelegate. Its Visit calls this method, which calls
            // VisitMagicCommandBase, then VisitCompound, then base.VisitCompound.
            this.VisitMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for Python commands, passed to the shared base-command handler.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonCommand, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicPythonCommand(DbxMagicPythonCommand node, TContext ctx)
        {
            this.BeforeChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// AfterChildren for Python commands, passed to the shared base-command handler.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonCommand, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicPythonCommand(DbxMagicPythonCommand node, TContext ctx)
        {
            this.AfterChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// EnterNode for Python commands, passed to the shared base-command handler.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonCommand, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicPythonCommand(DbxMagicPythonCommand node, TContext ctx)
        {
            this.EnterNodeMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// ExitNode for Python commands, passed to the shared base-command handler.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonCommand, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicPythonCommand(DbxMagicPythonCommand node, TContext ctx)
        {
            this.ExitNodeMagicCommandBase(node, ctx);
        }
        
        /// <summary>
        /// Scala magic command handlers, routed exactly like the Python ones through
        /// MagicCommandBase to Compound.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaCommand, VisitorRequest.Visit)]
        protected virtual void VisitMagicScalaCommand(DbxMagicScalaCommand node, TContext ctx)
        {
            // An override of VisitMagicCommandBase sees Scala commands here unless this method is
            // overridden without calling base.
            this.VisitMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for Scala commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaCommand, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicScalaCommand(DbxMagicScalaCommand node, TContext ctx)
        {
            this.BeforeChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// AfterChildren for Scala commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaCommand, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicScalaCommand(DbxMagicScalaCommand node, TContext ctx)
        {
            this.AfterChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// EnterNode for Scala commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaCommand, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicScalaCommand(DbxMagicScalaCommand node, TContext ctx)
        {
            this.EnterNodeMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// ExitNode for Scala commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaCommand, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicScalaCommand(DbxMagicScalaCommand node, TContext ctx)
        {
            this.ExitNodeMagicCommandBase(node, ctx);
        }
        
        /// <summary>
        /// SQL magic command handlers, the last of the four command kinds that meet in the
        /// MagicCommandBase handlers.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlCommand, VisitorRequest.Visit)]
        protected virtual void VisitMagicSqlCommand(DbxMagicSqlCommand node, TContext ctx)
        {
            // Same three-hop route as the other commands: here, VisitMagicCommandBase,
            // VisitCompound, then the JSON base.
            this.VisitMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for SQL commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlCommand, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicSqlCommand(DbxMagicSqlCommand node, TContext ctx)
        {
            this.BeforeChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// AfterChildren for SQL commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlCommand, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicSqlCommand(DbxMagicSqlCommand node, TContext ctx)
        {
            this.AfterChildrenMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// EnterNode for SQL commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlCommand, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicSqlCommand(DbxMagicSqlCommand node, TContext ctx)
        {
            this.EnterNodeMagicCommandBase(node, ctx);
        }

        /// <summary>
        /// ExitNode for SQL commands.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlCommand, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicSqlCommand(DbxMagicSqlCommand node, TContext ctx)
        {
            this.ExitNodeMagicCommandBase(node, ctx);
        }
        
        /// <summary>
        /// Element handlers: this kind and the eight after it forward each request kind directly to
        /// the Element handler of the same kind, with no middle level like MagicCommandBase. An
        /// override of VisitElement therefore applies to all nine element kinds handled here.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicOtherElement, VisitorRequest.Visit)]
        protected virtual void VisitMagicOtherElement(DbxMagicOtherElement node, TContext ctx)
        {
            // Chain: MagicOtherElementDelegate.Visit, VisitMagicOtherElement, VisitElement, then
            // the JSON base VisitElement.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for this element kind goes straight to BeforeChildrenElement.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicOtherElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicOtherElement(DbxMagicOtherElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren goes straight to AfterChildrenElement.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicOtherElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicOtherElement(DbxMagicOtherElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode goes straight to EnterNodeElement.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicOtherElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicOtherElement(DbxMagicOtherElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode goes straight to ExitNodeElement.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicOtherElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicOtherElement(DbxMagicOtherElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// Python magic element handlers. They are separate from the Python magic command handlers
        /// above and end in the Element handlers, not in Compound, so a Compound override never
        /// sees these nodes.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonElement, VisitorRequest.Visit)]
        protected virtual void VisitMagicPythonElement(DbxMagicPythonElement node, TContext ctx)
        {
            // The node is passed on typed as a DbxElement.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for Python magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicPythonElement(DbxMagicPythonElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for Python magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicPythonElement(DbxMagicPythonElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for Python magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicPythonElement(DbxMagicPythonElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for Python magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicPythonElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicPythonElement(DbxMagicPythonElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// Scala magic element handlers, routed one step to the Element level like the other
        /// element kinds.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaElement, VisitorRequest.Visit)]
        protected virtual void VisitMagicScalaElement(DbxMagicScalaElement node, TContext ctx)
        {
            // An Element-level override reaches Scala magic elements through this virtual call.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for Scala magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicScalaElement(DbxMagicScalaElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for Scala magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicScalaElement(DbxMagicScalaElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for Scala magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicScalaElement(DbxMagicScalaElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for Scala magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicScalaElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicScalaElement(DbxMagicScalaElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// SQL magic element handlers, forwarded to the Element level.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlElement, VisitorRequest.Visit)]
        protected virtual void VisitMagicSqlElement(DbxMagicSqlElement node, TContext ctx)
        {
            // Route: MagicSqlElementDelegate.Visit, this method, VisitElement, then the JSON base.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for SQL magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicSqlElement(DbxMagicSqlElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for SQL magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicSqlElement(DbxMagicSqlElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for SQL magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicSqlElement(DbxMagicSqlElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for SQL magic elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicSqlElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicSqlElement(DbxMagicSqlElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// Python implicit imports element handlers. They use the same Element route as the magic
        /// elements, so an Element override cannot tell them apart from those without a type check.
        /// </summary>
        [DelegateRequest(1, DbxConstants._PythonImplicitImportsElement, VisitorRequest.Visit)]
        protected virtual void VisitPythonImplicitImportsElement(DbxPythonImplicitImportsElement node, TContext ctx)
        {
            // Forwarded to VisitElement through this, keeping subclass overrides in play.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for Python implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._PythonImplicitImportsElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPythonImplicitImportsElement(DbxPythonImplicitImportsElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for Python implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._PythonImplicitImportsElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPythonImplicitImportsElement(DbxPythonImplicitImportsElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for Python implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._PythonImplicitImportsElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePythonImplicitImportsElement(DbxPythonImplicitImportsElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for Python implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._PythonImplicitImportsElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePythonImplicitImportsElement(DbxPythonImplicitImportsElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// Scala implicit imports element handlers, the Scala counterpart of the group above, also
        /// ending in the Element handlers.
        /// </summary>
        [DelegateRequest(1, DbxConstants._ScalaImplicitImportsElement, VisitorRequest.Visit)]
        protected virtual void VisitScalaImplicitImportsElement(DbxScalaImplicitImportsElement node, TContext ctx)
        {
            // Forwarded to VisitElement.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for Scala implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._ScalaImplicitImportsElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScalaImplicitImportsElement(DbxScalaImplicitImportsElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for Scala implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._ScalaImplicitImportsElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScalaImplicitImportsElement(DbxScalaImplicitImportsElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for Scala implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._ScalaImplicitImportsElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScalaImplicitImportsElement(DbxScalaImplicitImportsElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for Scala implicit imports elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._ScalaImplicitImportsElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScalaImplicitImportsElement(DbxScalaImplicitImportsElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// String Python element handlers. Three string element kinds, Python, Scala and SQL,
        /// finish the nine element kinds, each forwarding to the Element level.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringPythonElement, VisitorRequest.Visit)]
        protected virtual void VisitStringPythonElement(DbxStringPythonElement node, TContext ctx)
        {
            // Route: StringPythonElementDelegate.Visit, this method, VisitElement, then the JSON
            // base VisitElement.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for string Python elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringPythonElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStringPythonElement(DbxStringPythonElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for string Python elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringPythonElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStringPythonElement(DbxStringPythonElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for string Python elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringPythonElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStringPythonElement(DbxStringPythonElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for string Python elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringPythonElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStringPythonElement(DbxStringPythonElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// String Scala element handlers, routed like the other string elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringScalaElement, VisitorRequest.Visit)]
        protected virtual void VisitStringScalaElement(DbxStringScalaElement node, TContext ctx)
        {
            // Forwarded to VisitElement.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for string Scala elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringScalaElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStringScalaElement(DbxStringScalaElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for string Scala elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringScalaElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStringScalaElement(DbxStringScalaElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for string Scala elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringScalaElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStringScalaElement(DbxStringScalaElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for string Scala elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringScalaElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStringScalaElement(DbxStringScalaElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// String SQL element handlers, the last concrete node kind before the category handlers.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringSqlElement, VisitorRequest.Visit)]
        protected virtual void VisitStringSqlElement(DbxStringSqlElement node, TContext ctx)
        {
            // Forwarded to VisitElement.
            this.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for string SQL elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringSqlElement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStringSqlElement(DbxStringSqlElement node, TContext ctx)
        {
            this.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for string SQL elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringSqlElement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStringSqlElement(DbxStringSqlElement node, TContext ctx)
        {
            this.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for string SQL elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringSqlElement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStringSqlElement(DbxStringSqlElement node, TContext ctx)
        {
            this.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for string SQL elements.
        /// </summary>
        [DelegateRequest(1, DbxConstants._StringSqlElement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStringSqlElement(DbxStringSqlElement node, TContext ctx)
        {
            this.ExitNodeElement(node, ctx);
        }
        
        /// <summary>
        /// Atom handlers are the shared landing point for names, punctuators and text. They call
        /// the JSON base through base rather than this, because inside VisitAtom a this.VisitAtom
        /// call with a DbxAtom argument would resolve to this same method and recurse without end.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Atom, VisitorRequest.Visit)]
        protected virtual void VisitAtom(DbxAtom node, TContext ctx)
        {
            // The base call is non-virtual, so the JSON implementation runs here. A subclass that
            // overrides VisitAtom and calls base.VisitAtom comes through this method and then on
            // to the JSON one.
            base.VisitAtom(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for all three atom kinds ends in the JSON base BeforeChildrenAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Atom, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(DbxAtom node, TContext ctx)
        {
            base.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// AfterChildren for all three atom kinds ends in the JSON base AfterChildrenAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Atom, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(DbxAtom node, TContext ctx)
        {
            base.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode for all three atom kinds ends in the JSON base EnterNodeAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Atom, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(DbxAtom node, TContext ctx)
        {
            base.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// ExitNode for all three atom kinds ends in the JSON base ExitNodeAtom.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Atom, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(DbxAtom node, TContext ctx)
        {
            base.ExitNodeAtom(node, ctx);
        }
        
        /// <summary>
        /// Compound handlers are reached from the MagicCommandBase handlers, so the four magic
        /// command kinds land here before the node passes to the JSON base Compound handlers. Among
        /// the handlers in this class, only the MagicCommandBase ones call these.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Compound, VisitorRequest.Visit)]
        protected virtual void VisitCompound(DbxCompound node, TContext ctx)
        {
            // As with the Atom handlers, base is needed to reach the JSON implementation without
            // re-entering this overload.
            base.VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for compounds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Compound, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(DbxCompound node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for compounds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Compound, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(DbxCompound node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for compounds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Compound, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(DbxCompound node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for compounds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Compound, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(DbxCompound node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// MagicCommandBase handlers gather the four magic command kinds and pass each request on
        /// to the Compound handler through this, so a Compound override in a subclass still
        /// applies. CreateDelegate has no case for this constant; in this class these handlers are
        /// reached from the four command handlers above.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommandBase, VisitorRequest.Visit)]
        protected virtual void VisitMagicCommandBase(DbxMagicCommandBase node, TContext ctx)
        {
            // Middle hop of the command chain; skipping it in an override cuts the Compound level
            // and the JSON base out for every magic command.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for all magic commands, forwarded to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommandBase, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicCommandBase(DbxMagicCommandBase node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for all magic commands, forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommandBase, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicCommandBase(DbxMagicCommandBase node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for all magic commands, forwarded to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommandBase, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicCommandBase(DbxMagicCommandBase node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for all magic commands, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, DbxConstants._MagicCommandBase, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicCommandBase(DbxMagicCommandBase node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Element handlers are the landing point for the nine element kinds. They pass each
        /// request to the JSON base Element handler through base, for the same reason as the Atom
        /// handlers.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Element, VisitorRequest.Visit)]
        protected virtual void VisitElement(DbxElement node, TContext ctx)
        {
            // Final Databricks hop for elements; after this the JSON provider decides what a visit
            // does.
            base.VisitElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for all element kinds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Element, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElement(DbxElement node, TContext ctx)
        {
            base.BeforeChildrenElement(node, ctx);
        }

        /// <summary>
        /// AfterChildren for all element kinds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Element, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElement(DbxElement node, TContext ctx)
        {
            base.AfterChildrenElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for all element kinds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Element, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElement(DbxElement node, TContext ctx)
        {
            base.EnterNodeElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for all element kinds, handed to the JSON base.
        /// </summary>
        [DelegateRequest(1, DbxConstants._Element, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElement(DbxElement node, TContext ctx)
        {
            base.ExitNodeElement(node, ctx);
        }

        /// <summary>
        /// Factory called with a language extent, a node-type constant and a request kind. For
        /// extent 1 and one of the sixteen Databricks node constants it returns a new nested
        /// delegate bound to this provider; all other input goes to the JSON base factory. Example:
        /// (1, DbxConstants._Text, VisitorRequest.ExitNode) yields a TextDelegate holding ExitNode,
        /// whose ExitNode override calls ExitNodeText here.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Any other extent skips the switch entirely, so a matching constant value under a
            // different extent is not treated as a Databricks node here.
            if (languageExtent == 1)
            {
                // Each case builds a fresh delegate on every call; nothing is cached in this
                // method, so any reuse is up to the caller.
                switch (astType)
                {
                    // Atom kinds: name, punctuator and text, whose handlers end in the Atom level.
                    case DbxConstants._Name:
                        return new NameDelegate(this, request);
                    case DbxConstants._Punctuator:
                        return new PunctuatorDelegate(this, request);
                    case DbxConstants._Text:
                        return new TextDelegate(this, request);
                    // Magic command kinds, whose handlers end in the Compound level through
                    // MagicCommandBase.
                    case DbxConstants._MagicCommand:
                        return new MagicCommandDelegate(this, request);
                    case DbxConstants._MagicPythonCommand:
                        return new MagicPythonCommandDelegate(this, request);
                    case DbxConstants._MagicScalaCommand:
                        return new MagicScalaCommandDelegate(this, request);
                    case DbxConstants._MagicSqlCommand:
                        return new MagicSqlCommandDelegate(this, request);
                    // Element kinds, whose handlers end in the Element level.
                    case DbxConstants._MagicOtherElement:
                        return new MagicOtherElementDelegate(this, request);
                    case DbxConstants._MagicPythonElement:
                        return new MagicPythonElementDelegate(this, request);
                    case DbxConstants._MagicScalaElement:
                        return new MagicScalaElementDelegate(this, request);
                    case DbxConstants._MagicSqlElement:
                        return new MagicSqlElementDelegate(this, request);
                    case DbxConstants._PythonImplicitImportsElement:
                        return new PythonImplicitImportsElementDelegate(this, request);
                    case DbxConstants._ScalaImplicitImportsElement:
                        return new ScalaImplicitImportsElementDelegate(this, request);
                    case DbxConstants._StringPythonElement:
                        return new StringPythonElementDelegate(this, request);
                    case DbxConstants._StringScalaElement:
                        return new StringScalaElementDelegate(this, request);
                    case DbxConstants._StringSqlElement:
                        return new StringSqlElementDelegate(this, request);
                }
            } 
            // Reached for an extent other than 1 or for an unmatched constant, including the Atom,
            // Compound, MagicCommandBase and Element constants, which have no case above; the base
            // factory decides what to return for those.
            return base.CreateDelegate(languageExtent, astType, request);
        }

        /// <summary>
        /// Adapter from the generic AstDelegate callbacks to this provider's DbxName handlers.
        /// Being nested, it may call the owner's protected methods, and because those are virtual
        /// the owner subclass's overrides are the ones that run.
        /// </summary>
        private class NameDelegate : AstDelegate<DbxName, TContext>
        {
            /// <summary>
            /// The provider that created this delegate; set once in the constructor and used by
            /// every callback.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            /// <summary>
            /// The request kind goes to the AstDelegate base; the owner is kept for forwarding.
            /// </summary>
            public NameDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each override calls the owner handler with the same request name, passing node and
            /// ctx unchanged.
            /// </summary>
            protected override void Visit(DbxName node, TContext ctx)
            {
                this.owner.VisitName(node, ctx);
            }

            protected override void BeforeChildren(DbxName node, TContext ctx)
            {
                this.owner.BeforeChildrenName(node, ctx);
            }

            protected override void AfterChildren(DbxName node, TContext ctx)
            {
                this.owner.AfterChildrenName(node, ctx);
            }

            protected override void EnterNode(DbxName node, TContext ctx)
            {
                this.owner.EnterNodeName(node, ctx);
            }

            protected override void ExitNode(DbxName node, TContext ctx)
            {
                this.owner.ExitNodeName(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxPunctuator nodes, built by CreateDelegate for the punctuator constant.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<DbxPunctuator, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public PunctuatorDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPunctuator, which continues to VisitAtom.
            /// </summary>
            protected override void Visit(DbxPunctuator node, TContext ctx)
            {
                this.owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(DbxPunctuator node, TContext ctx)
            {
                this.owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(DbxPunctuator node, TContext ctx)
            {
                this.owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(DbxPunctuator node, TContext ctx)
            {
                this.owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(DbxPunctuator node, TContext ctx)
            {
                this.owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxText nodes; same shape as the name and punctuator adapters.
        /// </summary>
        private class TextDelegate : AstDelegate<DbxText, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public TextDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitText, which continues to VisitAtom.
            /// </summary>
            protected override void Visit(DbxText node, TContext ctx)
            {
                this.owner.VisitText(node, ctx);
            }

            protected override void BeforeChildren(DbxText node, TContext ctx)
            {
                this.owner.BeforeChildrenText(node, ctx);
            }

            protected override void AfterChildren(DbxText node, TContext ctx)
            {
                this.owner.AfterChildrenText(node, ctx);
            }

            protected override void EnterNode(DbxText node, TContext ctx)
            {
                this.owner.EnterNodeText(node, ctx);
            }

            protected override void ExitNode(DbxText node, TContext ctx)
            {
                this.owner.ExitNodeText(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicCommand nodes. Its callbacks enter the three-level command chain at
        /// VisitMagicCommand and the other request handlers of that kind.
        /// </summary>
        private class MagicCommandDelegate : AstDelegate<DbxMagicCommand, TContext>
        {
            /// <summary>
            /// Owning provider for the command chain.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicCommandDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// First hop of the chain that runs through MagicCommandBase and Compound.
            /// </summary>
            protected override void Visit(DbxMagicCommand node, TContext ctx)
            {
                this.owner.VisitMagicCommand(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicCommand node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicCommand(node, ctx);
            }

            protected override void AfterChildren(DbxMagicCommand node, TContext ctx)
            {
                this.owner.AfterChildrenMagicCommand(node, ctx);
            }

            protected override void EnterNode(DbxMagicCommand node, TContext ctx)
            {
                this.owner.EnterNodeMagicCommand(node, ctx);
            }

            protected override void ExitNode(DbxMagicCommand node, TContext ctx)
            {
                this.owner.ExitNodeMagicCommand(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicPythonCommand nodes, forwarding each callback to the Python command
        /// handlers.
        /// </summary>
        private class MagicPythonCommandDelegate : AstDelegate<DbxMagicPythonCommand, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicPythonCommandDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMagicPythonCommand.
            /// </summary>
            protected override void Visit(DbxMagicPythonCommand node, TContext ctx)
            {
                this.owner.VisitMagicPythonCommand(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicPythonCommand node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicPythonCommand(node, ctx);
            }

            protected override void AfterChildren(DbxMagicPythonCommand node, TContext ctx)
            {
                this.owner.AfterChildrenMagicPythonCommand(node, ctx);
            }

            protected override void EnterNode(DbxMagicPythonCommand node, TContext ctx)
            {
                this.owner.EnterNodeMagicPythonCommand(node, ctx);
            }

            protected override void ExitNode(DbxMagicPythonCommand node, TContext ctx)
            {
                this.owner.ExitNodeMagicPythonCommand(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicScalaCommand nodes, forwarding each callback to the Scala command
        /// handlers.
        /// </summary>
        private class MagicScalaCommandDelegate : AstDelegate<DbxMagicScalaCommand, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicScalaCommandDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMagicScalaCommand.
            /// </summary>
            protected override void Visit(DbxMagicScalaCommand node, TContext ctx)
            {
                this.owner.VisitMagicScalaCommand(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicScalaCommand node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicScalaCommand(node, ctx);
            }

            protected override void AfterChildren(DbxMagicScalaCommand node, TContext ctx)
            {
                this.owner.AfterChildrenMagicScalaCommand(node, ctx);
            }

            protected override void EnterNode(DbxMagicScalaCommand node, TContext ctx)
            {
                this.owner.EnterNodeMagicScalaCommand(node, ctx);
            }

            protected override void ExitNode(DbxMagicScalaCommand node, TContext ctx)
            {
                this.owner.ExitNodeMagicScalaCommand(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicSqlCommand nodes, forwarding each callback to the SQL command
        /// handlers.
        /// </summary>
        private class MagicSqlCommandDelegate : AstDelegate<DbxMagicSqlCommand, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicSqlCommandDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMagicSqlCommand.
            /// </summary>
            protected override void Visit(DbxMagicSqlCommand node, TContext ctx)
            {
                this.owner.VisitMagicSqlCommand(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicSqlCommand node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicSqlCommand(node, ctx);
            }

            protected override void AfterChildren(DbxMagicSqlCommand node, TContext ctx)
            {
                this.owner.AfterChildrenMagicSqlCommand(node, ctx);
            }

            protected override void EnterNode(DbxMagicSqlCommand node, TContext ctx)
            {
                this.owner.EnterNodeMagicSqlCommand(node, ctx);
            }

            protected override void ExitNode(DbxMagicSqlCommand node, TContext ctx)
            {
                this.owner.ExitNodeMagicSqlCommand(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicOtherElement nodes. Its callbacks lead one step later to the Element
        /// handlers.
        /// </summary>
        private class MagicOtherElementDelegate : AstDelegate<DbxMagicOtherElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicOtherElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMagicOtherElement.
            /// </summary>
            protected override void Visit(DbxMagicOtherElement node, TContext ctx)
            {
                this.owner.VisitMagicOtherElement(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicOtherElement node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicOtherElement(node, ctx);
            }

            protected override void AfterChildren(DbxMagicOtherElement node, TContext ctx)
            {
                this.owner.AfterChildrenMagicOtherElement(node, ctx);
            }

            protected override void EnterNode(DbxMagicOtherElement node, TContext ctx)
            {
                this.owner.EnterNodeMagicOtherElement(node, ctx);
            }

            protected override void ExitNode(DbxMagicOtherElement node, TContext ctx)
            {
                this.owner.ExitNodeMagicOtherElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicPythonElement nodes, distinct from the Python command adapter above.
        /// </summary>
        private class MagicPythonElementDelegate : AstDelegate<DbxMagicPythonElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicPythonElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMagicPythonElement.
            /// </summary>
            protected override void Visit(DbxMagicPythonElement node, TContext ctx)
            {
                this.owner.VisitMagicPythonElement(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicPythonElement node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicPythonElement(node, ctx);
            }

            protected override void AfterChildren(DbxMagicPythonElement node, TContext ctx)
            {
                this.owner.AfterChildrenMagicPythonElement(node, ctx);
            }

            protected override void EnterNode(DbxMagicPythonElement node, TContext ctx)
            {
                this.owner.EnterNodeMagicPythonElement(node, ctx);
            }

            protected override void ExitNode(DbxMagicPythonElement node, TContext ctx)
            {
                this.owner.ExitNodeMagicPythonElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicScalaElement nodes.
        /// </summary>
        private class MagicScalaElementDelegate : AstDelegate<DbxMagicScalaElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicScalaElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMagicScalaElement.
            /// </summary>
            protected override void Visit(DbxMagicScalaElement node, TContext ctx)
            {
                this.owner.VisitMagicScalaElement(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicScalaElement node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicScalaElement(node, ctx);
            }

            protected override void AfterChildren(DbxMagicScalaElement node, TContext ctx)
            {
                this.owner.AfterChildrenMagicScalaElement(node, ctx);
            }

            protected override void EnterNode(DbxMagicScalaElement node, TContext ctx)
            {
                this.owner.EnterNodeMagicScalaElement(node, ctx);
            }

            protected override void ExitNode(DbxMagicScalaElement node, TContext ctx)
            {
                this.owner.ExitNodeMagicScalaElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxMagicSqlElement nodes.
        /// </summary>
        private class MagicSqlElementDelegate : AstDelegate<DbxMagicSqlElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public MagicSqlElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitMagicSqlElement.
            /// </summary>
            protected override void Visit(DbxMagicSqlElement node, TContext ctx)
            {
                this.owner.VisitMagicSqlElement(node, ctx);
            }

            protected override void BeforeChildren(DbxMagicSqlElement node, TContext ctx)
            {
                this.owner.BeforeChildrenMagicSqlElement(node, ctx);
            }

            protected override void AfterChildren(DbxMagicSqlElement node, TContext ctx)
            {
                this.owner.AfterChildrenMagicSqlElement(node, ctx);
            }

            protected override void EnterNode(DbxMagicSqlElement node, TContext ctx)
            {
                this.owner.EnterNodeMagicSqlElement(node, ctx);
            }

            protected override void ExitNode(DbxMagicSqlElement node, TContext ctx)
            {
                this.owner.ExitNodeMagicSqlElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxPythonImplicitImportsElement nodes, ending at the Element handlers like
        /// the other element adapters.
        /// </summary>
        private class PythonImplicitImportsElementDelegate : AstDelegate<DbxPythonImplicitImportsElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public PythonImplicitImportsElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPythonImplicitImportsElement.
            /// </summary>
            protected override void Visit(DbxPythonImplicitImportsElement node, TContext ctx)
            {
                this.owner.VisitPythonImplicitImportsElement(node, ctx);
            }

            protected override void BeforeChildren(DbxPythonImplicitImportsElement node, TContext ctx)
            {
                this.owner.BeforeChildrenPythonImplicitImportsElement(node, ctx);
            }

            protected override void AfterChildren(DbxPythonImplicitImportsElement node, TContext ctx)
            {
                this.owner.AfterChildrenPythonImplicitImportsElement(node, ctx);
            }

            protected override void EnterNode(DbxPythonImplicitImportsElement node, TContext ctx)
            {
                this.owner.EnterNodePythonImplicitImportsElement(node, ctx);
            }

            protected override void ExitNode(DbxPythonImplicitImportsElement node, TContext ctx)
            {
                this.owner.ExitNodePythonImplicitImportsElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxScalaImplicitImportsElement nodes.
        /// </summary>
        private class ScalaImplicitImportsElementDelegate : AstDelegate<DbxScalaImplicitImportsElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public ScalaImplicitImportsElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitScalaImplicitImportsElement.
            /// </summary>
            protected override void Visit(DbxScalaImplicitImportsElement node, TContext ctx)
            {
                this.owner.VisitScalaImplicitImportsElement(node, ctx);
            }

            protected override void BeforeChildren(DbxScalaImplicitImportsElement node, TContext ctx)
            {
                this.owner.BeforeChildrenScalaImplicitImportsElement(node, ctx);
            }

            protected override void AfterChildren(DbxScalaImplicitImportsElement node, TContext ctx)
            {
                this.owner.AfterChildrenScalaImplicitImportsElement(node, ctx);
            }

            protected override void EnterNode(DbxScalaImplicitImportsElement node, TContext ctx)
            {
                this.owner.EnterNodeScalaImplicitImportsElement(node, ctx);
            }

            protected override void ExitNode(DbxScalaImplicitImportsElement node, TContext ctx)
            {
                this.owner.ExitNodeScalaImplicitImportsElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxStringPythonElement nodes.
        /// </summary>
        private class StringPythonElementDelegate : AstDelegate<DbxStringPythonElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public StringPythonElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitStringPythonElement.
            /// </summary>
            protected override void Visit(DbxStringPythonElement node, TContext ctx)
            {
                this.owner.VisitStringPythonElement(node, ctx);
            }

            protected override void BeforeChildren(DbxStringPythonElement node, TContext ctx)
            {
                this.owner.BeforeChildrenStringPythonElement(node, ctx);
            }

            protected override void AfterChildren(DbxStringPythonElement node, TContext ctx)
            {
                this.owner.AfterChildrenStringPythonElement(node, ctx);
            }

            protected override void EnterNode(DbxStringPythonElement node, TContext ctx)
            {
                this.owner.EnterNodeStringPythonElement(node, ctx);
            }

            protected override void ExitNode(DbxStringPythonElement node, TContext ctx)
            {
                this.owner.ExitNodeStringPythonElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxStringScalaElement nodes.
        /// </summary>
        private class StringScalaElementDelegate : AstDelegate<DbxStringScalaElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public StringScalaElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitStringScalaElement.
            /// </summary>
            protected override void Visit(DbxStringScalaElement node, TContext ctx)
            {
                this.owner.VisitStringScalaElement(node, ctx);
            }

            protected override void BeforeChildren(DbxStringScalaElement node, TContext ctx)
            {
                this.owner.BeforeChildrenStringScalaElement(node, ctx);
            }

            protected override void AfterChildren(DbxStringScalaElement node, TContext ctx)
            {
                this.owner.AfterChildrenStringScalaElement(node, ctx);
            }

            protected override void EnterNode(DbxStringScalaElement node, TContext ctx)
            {
                this.owner.EnterNodeStringScalaElement(node, ctx);
            }

            protected override void ExitNode(DbxStringScalaElement node, TContext ctx)
            {
                this.owner.ExitNodeStringScalaElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DbxStringSqlElement nodes, the last of the sixteen that CreateDelegate can
        /// return.
        /// </summary>
        private class StringSqlElementDelegate : AstDelegate<DbxStringSqlElement, TContext>
        {
            /// <summary>
            /// Owning provider; every callback forwards to it.
            /// </summary>
            private readonly DbxDelegateProvider<TContext> owner;

            public StringSqlElementDelegate(DbxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitStringSqlElement, then VisitElement, then the JSON base.
            /// </summary>
            protected override void Visit(DbxStringSqlElement node, TContext ctx)
            {
                this.owner.VisitStringSqlElement(node, ctx);
            }

            protected override void BeforeChildren(DbxStringSqlElement node, TContext ctx)
            {
                this.owner.BeforeChildrenStringSqlElement(node, ctx);
            }

            protected override void AfterChildren(DbxStringSqlElement node, TContext ctx)
            {
                this.owner.AfterChildrenStringSqlElement(node, ctx);
            }

            protected override void EnterNode(DbxStringSqlElement node, TContext ctx)
            {
                this.owner.EnterNodeStringSqlElement(node, ctx);
            }

            protected override void ExitNode(DbxStringSqlElement node, TContext ctx)
            {
                this.owner.ExitNodeStringSqlElement(node, ctx);
            }
        }
    }
}
