/*
 * Routes the visitor hooks for twenty-one Python syntax node kinds to handlers for broader kinds,
 * so each specific node reuses behaviour already written for a more general one. Each method is
 * tagged with a DelegateRequest attribute that pairs a number shared by its region with a
 * VisitorRequest kind. Its body only calls the matching broader handler, passing the node and
 * context through unchanged. Both the forwarding methods and the handlers they call are protected
 * virtual, so a subclass can override either level. Overriding a broad handler such as
 * VisitCompound changes every node routed to it, while overriding a specific method here detaches
 * just that one node kind.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region PyElifStatElse

        /// <summary>
        /// The first attribute argument is 0 on every method in this part of the class. The second
        /// rises by one per region, from 177 here to 197 in the last region, and all hooks of one
        /// region share it. Within a region each VisitorRequest kind appears at most once. Only the
        /// EnterNode and ExitNode hooks are declared for this node here. Both hand it to the
        /// ElifStat handlers, and those calls compile only because their parameter type accepts a
        /// PyElifStatElse.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 177, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElifStatElse(PyElifStatElse node, TContext ctx)
          => EnterNodeElifStat(node, ctx);
        /// <summary>
        /// Because the call is virtual, a subclass that overrides ExitNodeElifStat also runs for
        /// this node unless this method is overridden as well.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 177, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElifStatElse(PyElifStatElse node, TContext ctx)
          => ExitNodeElifStat(node, ctx);

        #endregion
        #region PyElse

        /// <summary>
        /// The else block is treated as a generic compound node: each of its five hooks forwards to
        /// the Compound handler of the same request kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 178, VisitorRequest.Visit)]
        protected virtual void VisitElse(PyElse node, TContext ctx)
          => VisitCompound(node, ctx);
        /// <summary>
        /// Worked path: BeforeChildrenElse(n, c) calls BeforeChildrenCompound(n, c). If a subclass
        /// overrides BeforeChildrenCompound, that override receives the PyElse node with the same
        /// context object.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 178, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElse(PyElse node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        /// <summary>
        /// The AfterChildren hook is paired with the BeforeChildren hook above, so logic split
        /// across the two stays on the Compound level unless both are overridden here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 178, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElse(PyElse node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode for the else block also go to Compound, keeping all five request
        /// kinds of this node on one handler family.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 178, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElse(PyElse node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 178, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElse(PyElse node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyIfElif

        /// <summary>
        /// An if with elif shares the plain If handlers. Logic written once in VisitIf and its
        /// sibling hooks therefore also covers this node, and the if-with-else node below, unless
        /// these methods are overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 179, VisitorRequest.Visit)]
        protected virtual void VisitIfElif(PyIfElif node, TContext ctx)
          => VisitIf(node, ctx);
        /// <summary>
        /// BeforeChildren and AfterChildren both target the If family, so a subclass that splits
        /// work between them at the If level gets the same split here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 179, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfElif(PyIfElif node, TContext ctx)
          => BeforeChildrenIf(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 179, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfElif(PyIfElif node, TContext ctx)
          => AfterChildrenIf(node, ctx);
        /// <summary>
        /// Enter and exit forward to EnterNodeIf and ExitNodeIf. Overriding only one of them at
        /// this level would make this node's entry and exit take different paths.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 179, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIfElif(PyIfElif node, TContext ctx)
          => EnterNodeIf(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 179, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIfElif(PyIfElif node, TContext ctx)
          => ExitNodeIf(node, ctx);

        #endregion
        #region PyIfElse

        /// <summary>
        /// Same routing as the elif variant above, but under number 180. Keeping separate methods
        /// lets a subclass treat an if with else differently while the default stays the shared If
        /// logic.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 180, VisitorRequest.Visit)]
        protected virtual void VisitIfElse(PyIfElse node, TContext ctx)
          => VisitIf(node, ctx);
        /// <summary>
        /// Before and after child hooks forward to the If family just like the elif variant's
        /// hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 180, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfElse(PyIfElse node, TContext ctx)
          => BeforeChildrenIf(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 180, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfElse(PyIfElse node, TContext ctx)
          => AfterChildrenIf(node, ctx);
        /// <summary>
        /// Entry and exit also forward to the If family, so all five hooks of the if-with-else node
        /// agree by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 180, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIfElse(PyIfElse node, TContext ctx)
          => EnterNodeIf(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 180, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIfElse(PyIfElse node, TContext ctx)
          => ExitNodeIf(node, ctx);

        #endregion
        #region PyClassDef

        /// <summary>
        /// Class definitions, for loops and while loops all forward to the CompoundStat handlers.
        /// These are a separate set of methods from the Compound handlers used by the else,
        /// finally, target, annotation and parameter nodes in this part of the class.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 181, VisitorRequest.Visit)]
        protected virtual void VisitClassDef(PyClassDef node, TContext ctx)
          => VisitCompoundStat(node, ctx);
        /// <summary>
        /// Example: overriding BeforeChildrenCompoundStat once changes the before-children step for
        /// class definitions, for loops and while loops together, because all three regions call
        /// it.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 181, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassDef(PyClassDef node, TContext ctx)
          => BeforeChildrenCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 181, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassDef(PyClassDef node, TContext ctx)
          => AfterChildrenCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 181, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassDef(PyClassDef node, TContext ctx)
          => EnterNodeCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 181, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassDef(PyClassDef node, TContext ctx)
          => ExitNodeCompoundStat(node, ctx);

        #endregion
        #region PyFor

        /// <summary>
        /// The for loop routes each hook to the CompoundStat method of the same request kind,
        /// exactly as the class definition above does, under number 182.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 182, VisitorRequest.Visit)]
        protected virtual void VisitFor(PyFor node, TContext ctx)
          => VisitCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 182, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFor(PyFor node, TContext ctx)
          => BeforeChildrenCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFor(PyFor node, TContext ctx)
          => AfterChildrenCompoundStat(node, ctx);
        /// <summary>
        /// Entry and exit of the for loop reach EnterNodeCompoundStat and ExitNodeCompoundStat,
        /// shared with the class definition and while loop.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 182, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFor(PyFor node, TContext ctx)
          => EnterNodeCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 182, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFor(PyFor node, TContext ctx)
          => ExitNodeCompoundStat(node, ctx);

        #endregion
        #region PyWhile

        /// <summary>
        /// The while loop repeats the for loop's routing under number 183. The two differ by
        /// default only in the number on their attributes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 183, VisitorRequest.Visit)]
        protected virtual void VisitWhile(PyWhile node, TContext ctx)
          => VisitCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 183, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhile(PyWhile node, TContext ctx)
          => BeforeChildrenCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 183, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhile(PyWhile node, TContext ctx)
          => AfterChildrenCompoundStat(node, ctx);
        /// <summary>
        /// Entry and exit of the while loop forward exactly as the for loop's do, so a change to
        /// the shared CompoundStat handlers affects both loops.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 183, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhile(PyWhile node, TContext ctx)
          => EnterNodeCompoundStat(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 183, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhile(PyWhile node, TContext ctx)
          => ExitNodeCompoundStat(node, ctx);

        #endregion
        #region PyFinally

        /// <summary>
        /// The finally block uses the Compound family like the else block. Overriding VisitCompound
        /// therefore reaches both blocks, plus every other Compound-routed node here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 184, VisitorRequest.Visit)]
        protected virtual void VisitFinally(PyFinally node, TContext ctx)
          => VisitCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 184, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFinally(PyFinally node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 184, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFinally(PyFinally node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Entry and exit of the finally block forward to the same Compound methods as the else
        /// block's entry and exit.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 184, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFinally(PyFinally node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 184, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFinally(PyFinally node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyTryExcepts

        /// <summary>
        /// Three try forms, with except clauses, with except star and with finally, all share the
        /// Try handlers. Each keeps its own number, 185 to 187, and its own overridable methods.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 185, VisitorRequest.Visit)]
        protected virtual void VisitTryExcepts(PyTryExcepts node, TContext ctx)
          => VisitTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 185, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTryExcepts(PyTryExcepts node, TContext ctx)
          => BeforeChildrenTry(node, ctx);
        /// <summary>
        /// Example: AfterChildrenTryExcepts(n, c) calls AfterChildrenTry(n, c). A subclass override
        /// of AfterChildrenTry therefore handles this node after its children too.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 185, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTryExcepts(PyTryExcepts node, TContext ctx)
          => AfterChildrenTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 185, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTryExcepts(PyTryExcepts node, TContext ctx)
          => EnterNodeTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 185, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTryExcepts(PyTryExcepts node, TContext ctx)
          => ExitNodeTry(node, ctx);

        #endregion
        #region PyTryExceptStar

        /// <summary>
        /// The except-star form forwards exactly like the except form above. Any Try-level override
        /// applies to both unless one of them is overridden here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 186, VisitorRequest.Visit)]
        protected virtual void VisitTryExceptStar(PyTryExceptStar node, TContext ctx)
          => VisitTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 186, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTryExceptStar(PyTryExceptStar node, TContext ctx)
          => BeforeChildrenTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 186, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTryExceptStar(PyTryExceptStar node, TContext ctx)
          => AfterChildrenTry(node, ctx);
        /// <summary>
        /// Entry and exit of the except-star form reach EnterNodeTry and ExitNodeTry, the same
        /// targets as the other two try forms.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 186, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTryExceptStar(PyTryExceptStar node, TContext ctx)
          => EnterNodeTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 186, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTryExceptStar(PyTryExceptStar node, TContext ctx)
          => ExitNodeTry(node, ctx);

        #endregion
        #region PyTryFinally

        /// <summary>
        /// The try-with-finally form is the third node routed to the Try family. It is distinct
        /// from the standalone finally block, which goes to Compound instead.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 187, VisitorRequest.Visit)]
        protected virtual void VisitTryFinally(PyTryFinally node, TContext ctx)
          => VisitTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 187, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTryFinally(PyTryFinally node, TContext ctx)
          => BeforeChildrenTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 187, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTryFinally(PyTryFinally node, TContext ctx)
          => AfterChildrenTry(node, ctx);
        /// <summary>
        /// Entry and exit for try-with-finally reach EnterNodeTry and ExitNodeTry, so code shared
        /// across all try forms belongs in those two handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 187, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTryFinally(PyTryFinally node, TContext ctx)
          => EnterNodeTry(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 187, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTryFinally(PyTryFinally node, TContext ctx)
          => ExitNodeTry(node, ctx);

        #endregion
        #region PyAsStarTarget

        /// <summary>
        /// The star target after "as" is handled as a plain compound node: all five hooks forward
        /// to Compound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 188, VisitorRequest.Visit)]
        protected virtual void VisitAsStarTarget(PyAsStarTarget node, TContext ctx)
          => VisitCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 188, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsStarTarget(PyAsStarTarget node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 188, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsStarTarget(PyAsStarTarget node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Entry and exit of the star target use the same Compound methods as the else and finally
        /// blocks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 188, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsStarTarget(PyAsStarTarget node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 188, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsStarTarget(PyAsStarTarget node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyWithComma

        /// <summary>
        /// Three with forms, comma-separated, single item and parenthesised, forward to the With
        /// handlers. Shared logic therefore goes in VisitWith and its siblings, and per-form logic
        /// goes in these overrides.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 189, VisitorRequest.Visit)]
        protected virtual void VisitWithComma(PyWithComma node, TContext ctx)
          => VisitWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 189, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithComma(PyWithComma node, TContext ctx)
          => BeforeChildrenWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 189, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithComma(PyWithComma node, TContext ctx)
          => AfterChildrenWith(node, ctx);
        /// <summary>
        /// Entry and exit of the comma form forward to EnterNodeWith and ExitNodeWith.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 189, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithComma(PyWithComma node, TContext ctx)
          => EnterNodeWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 189, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithComma(PyWithComma node, TContext ctx)
          => ExitNodeWith(node, ctx);

        #endregion
        #region PyWithItem

        /// <summary>
        /// The with item follows the same five-hook routing as the comma form above, under number
        /// 190.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 190, VisitorRequest.Visit)]
        protected virtual void VisitWithItem(PyWithItem node, TContext ctx)
          => VisitWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 190, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithItem(PyWithItem node, TContext ctx)
          => BeforeChildrenWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 190, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithItem(PyWithItem node, TContext ctx)
          => AfterChildrenWith(node, ctx);
        /// <summary>
        /// Its entry and exit reach the same With handlers as the comma form's.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 190, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithItem(PyWithItem node, TContext ctx)
          => EnterNodeWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 190, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithItem(PyWithItem node, TContext ctx)
          => ExitNodeWith(node, ctx);

        #endregion
        #region PyWithPar

        /// <summary>
        /// The parenthesised with form completes the With group under number 191, with the same
        /// forwarding as the two forms above.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 191, VisitorRequest.Visit)]
        protected virtual void VisitWithPar(PyWithPar node, TContext ctx)
          => VisitWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 191, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithPar(PyWithPar node, TContext ctx)
          => BeforeChildrenWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 191, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithPar(PyWithPar node, TContext ctx)
          => AfterChildrenWith(node, ctx);
        /// <summary>
        /// Entry and exit of the parenthesised form also reach the shared With handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 191, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithPar(PyWithPar node, TContext ctx)
          => EnterNodeWith(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 191, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithPar(PyWithPar node, TContext ctx)
          => ExitNodeWith(node, ctx);

        #endregion
        #region PyAnnotation

        /// <summary>
        /// Annotations, defaults, keyword nodes, parameters and parameters with an optional default
        /// are each routed to the Compound handlers. A Compound-level override reaches all of them
        /// at once.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 192, VisitorRequest.Visit)]
        protected virtual void VisitAnnotation(PyAnnotation node, TContext ctx)
          => VisitCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 192, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotation(PyAnnotation node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 192, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotation(PyAnnotation node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Entry and exit of the annotation forward to EnterNodeCompound and ExitNodeCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 192, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotation(PyAnnotation node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 192, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotation(PyAnnotation node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyDefault

        /// <summary>
        /// The default node repeats the annotation's routing under number 193.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 193, VisitorRequest.Visit)]
        protected virtual void VisitDefault(PyDefault node, TContext ctx)
          => VisitCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 193, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefault(PyDefault node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 193, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefault(PyDefault node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Entry and exit of the default node take the same Compound path as the annotation's.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 193, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefault(PyDefault node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 193, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefault(PyDefault node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyKwds

        /// <summary>
        /// The keyword node forwards all five hooks to Compound under number 194, so it has no
        /// behaviour of its own by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 194, VisitorRequest.Visit)]
        protected virtual void VisitKwds(PyKwds node, TContext ctx)
          => VisitCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 194, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwds(PyKwds node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 194, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwds(PyKwds node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 194, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwds(PyKwds node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 194, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwds(PyKwds node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyParam

        /// <summary>
        /// The parameter node routes to Compound directly. Its own handlers are not used by the
        /// comma parameter node below, which goes through ParamMaybeDefault instead.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 195, VisitorRequest.Visit)]
        protected virtual void VisitParam(PyParam node, TContext ctx)
          => VisitCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 195, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParam(PyParam node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 195, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParam(PyParam node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Entry and exit of the parameter node forward to the Compound methods.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 195, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParam(PyParam node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 195, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParam(PyParam node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyParamMaybeDefault

        /// <summary>
        /// These five methods are the targets of the comma region below as well as of their own
        /// node. Overriding, for example, VisitParamMaybeDefault changes both node kinds, while the
        /// Compound handlers remain the final default for both.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 196, VisitorRequest.Visit)]
        protected virtual void VisitParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
          => VisitCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 196, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
          => BeforeChildrenCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 196, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
          => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Entry and exit of this node go to Compound. The comma region below declares no entry or
        /// exit hooks that would call these two.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 196, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
          => EnterNodeCompound(node, ctx);
        [DelegateProviderBase.DelegateRequest(0, 196, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
          => ExitNodeCompound(node, ctx);

        #endregion
        #region PyParamMaybeDefaultComma

        /// <summary>
        /// This node forwards one step further than the others: VisitParamMaybeDefaultComma(n, c)
        /// calls VisitParamMaybeDefault(n, c). Unless that method is overridden, it then calls
        /// VisitCompound(n, c). Only the Visit, BeforeChildren and AfterChildren hooks are declared
        /// in this region.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 197, VisitorRequest.Visit)]
        protected virtual void VisitParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
          => VisitParamMaybeDefault(node, ctx);
        /// <summary>
        /// The two-step chain applies here as well: BeforeChildrenParamMaybeDefault runs first,
        /// then by default BeforeChildrenCompound, with the node and context unchanged at each
        /// step.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 197, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
          => BeforeChildrenParamMaybeDefault(node, ctx);
        /// <summary>
        /// The after-children hook follows the same two-step chain, through
        /// AfterChildrenParamMaybeDefault and by default on to AfterChildrenCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 197, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
          => AfterChildrenParamMaybeDefault(node, ctx);

        #endregion
    }
}
