/*
 * Routes visitor callbacks for the script syntax tree to overridable hook methods, with the
 * context type chosen by the subclass. For each of eighteen node kinds, numbered 0 to 17, a
 * private nested adapter passes five callbacks (Visit, BeforeChildren, AfterChildren, EnterNode
 * and ExitNode) to the provider's matching virtual methods. CreateDelegate builds such an adapter
 * from language extent 0 and a node number. By default the hooks chain upward: most token kinds
 * fall through to the Atom hooks, statement kinds to Stat and then Compound, and text comments to
 * Comment. The hooks at the end of each chain are empty, so a subclass overrides only what it
 * needs.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.SnowFlake.Script.Ast
{
    /// <summary>
    /// Abstract and generic in TContext, so each subclass picks the object passed to every hook as
    /// ctx; nothing in this class reads or changes ctx, it only hands it on. The class is excluded
    /// from code coverage tools. The root attribute carries extent 0 and the number 18. 18 is also
    /// the number on the Atom hooks and the lowest node number for which CreateDelegate has no
    /// case.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [DelegateProviderRoot(0, 18)]
    public abstract class SfsDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The parameterless form passes SfsLanguageServices.Instance to the base constructor, so a
        /// subclass built this way does not have to supply language services itself.
        /// </summary>
        protected SfsDelegateProvider() 
            : base(SfsLanguageServices.Instance)
        {}

        /// <summary>
        /// Lets a subclass supply its own LanguageServices instead of SfsLanguageServices.Instance.
        /// The argument goes straight to the base constructor and is not checked here, so null
        /// handling is left entirely to the base.
        /// </summary>
        protected SfsDelegateProvider(LanguageServices language) 
            : base(language)
        {}
    
    
        #region Ident delegate
    
        /// <summary>
        /// Identifier hooks are tagged with extent 0 and node number 12, the same pair that
        /// CreateDelegate maps to IdentDelegate. Each of the five defaults hands the node to the
        /// Atom hook of the same request. As a result, a subclass that overrides only VisitAtom
        /// still sees identifiers, unless it also overrides VisitIdent and does not call base.
        /// </summary>
        [DelegateRequest(0, 12, VisitorRequest.Visit)]
        protected virtual void VisitIdent(SfsIdent node, TContext ctx)
        {
            // The node is passed on unchanged as an SfsAtom. An override of VisitIdent that skips
            // base.VisitIdent stops identifiers from reaching VisitAtom and any override of it.
            VisitAtom(node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren goes to BeforeChildrenAtom and never to another request's hook. The
        /// pairing by request name holds for every forwarding method in this class.
        /// </summary>
        [DelegateRequest(0, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(SfsIdent node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(SfsIdent node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }
        
        /// <summary>
        /// Overriding EnterNodeIdent alone changes nothing for the other four requests on
        /// identifiers, because each request has its own chain.
        /// </summary>
        [DelegateRequest(0, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(SfsIdent node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }
        
        /// <summary>
        /// With no overrides, ExitNodeIdent runs ExitNodeAtom, which is empty, so the call has no
        /// effect.
        /// </summary>
        [DelegateRequest(0, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(SfsIdent node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }
    
        #endregion
        
        
        #region Keyword delegate
    
        /// <summary>
        /// Keyword hooks use node number 13, which is the KeywordDelegate case in CreateDelegate.
        /// Like identifiers, they fall through to the Atom hooks. By default identifiers, keywords,
        /// punctuators, statement terminations and text arguments all meet in VisitAtom and its
        /// sibling Atom hooks.
        /// </summary>
        [DelegateRequest(0, 13, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(SfsKeyword node, TContext ctx)
        {
            // Calling base here keeps keywords flowing into VisitAtom; leaving base out makes this
            // the last hook that keywords reach.
            VisitAtom(node, ctx);
        }
        
        [DelegateRequest(0, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(SfsKeyword node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(SfsKeyword node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(SfsKeyword node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }
        
        [DelegateRequest(0, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(SfsKeyword node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }
    
        #endregion
        
        
        #region Punctuator delegate
    
        /// <summary>
        /// Punctuator hooks use node number 14. Every default forwards to the Atom hook of the same
        /// request; for example, AfterChildrenPunctuator calls AfterChildrenAtom.
        /// </summary>
        [DelegateRequest(0, 14, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(SfsPunctuator node, TContext ctx)
        {
            // Passes the punctuator on as an SfsAtom, so an Atom-level override cannot tell it
            // apart from other tokens by the parameter type alone.
            VisitAtom(node, ctx);
        }
        
        [DelegateRequest(0, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(SfsPunctuator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(SfsPunctuator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(SfsPunctuator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }
        
        [DelegateRequest(0, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(SfsPunctuator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }
    
        #endregion
        
        
        #region StatementTermination delegate
    
        /// <summary>
        /// Statement termination hooks use node number 15. These hooks chain to Atom, not to Stat,
        /// so this node kind is handled like a token; overriding VisitStat or VisitCompound leaves
        /// it untouched.
        /// </summary>
        [DelegateRequest(0, 15, VisitorRequest.Visit)]
        protected virtual void VisitStatementTermination(SfsStatementTermination node, TContext ctx)
        {
            // Ends in VisitAtom, which is empty by default.
            VisitAtom(node, ctx);
        }
        
        [DelegateRequest(0, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementTermination(SfsStatementTermination node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementTermination(SfsStatementTermination node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementTermination(SfsStatementTermination node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }
        
        [DelegateRequest(0, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementTermination(SfsStatementTermination node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }
    
        #endregion
        
        
        #region TextArgument delegate
    
        /// <summary>
        /// Text argument hooks use node number 16, the last of the kinds whose defaults reach the
        /// Atom hooks.
        /// </summary>
        [DelegateRequest(0, 16, VisitorRequest.Visit)]
        protected virtual void VisitTextArgument(SfsTextArgument node, TContext ctx)
        {
            // Same Atom fallthrough as for identifiers, keywords, punctuators and statement
            // terminations.
            VisitAtom(node, ctx);
        }
        
        [DelegateRequest(0, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextArgument(SfsTextArgument node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextArgument(SfsTextArgument node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }
        
        [DelegateRequest(0, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextArgument(SfsTextArgument node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }
        
        [DelegateRequest(0, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextArgument(SfsTextArgument node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }
    
        #endregion
        
        
        #region Whitespace delegate
    
        /// <summary>
        /// Whitespace hooks use node number 17. Unlike the other token kinds, the five whitespace
        /// hooks have empty bodies and do not call the Atom hooks. An override of VisitAtom
        /// therefore never receives whitespace nodes; a subclass that wants them must override
        /// these hooks directly.
        /// </summary>
        [DelegateRequest(0, 17, VisitorRequest.Visit)]
        protected virtual void VisitWhitespace(SfsWhitespace node, TContext ctx)
        {
        }
        
        /// <summary>
        /// Does nothing unless overridden. The same holds for the three whitespace hooks below, and
        /// none of them passes the node on anywhere.
        /// </summary>
        [DelegateRequest(0, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(SfsWhitespace node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(SfsWhitespace node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(SfsWhitespace node, TContext ctx)
        {
        }
        
        /// <summary>
        /// Even with every Atom hook overridden, a whitespace exit goes nowhere unless this hook is
        /// overridden too.
        /// </summary>
        [DelegateRequest(0, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(SfsWhitespace node, TContext ctx)
        {
        }
    
        #endregion
        
        
        #region EmptyStat delegate
    
        /// <summary>
        /// Empty statement hooks use node number 0, the first statement case in CreateDelegate.
        /// They chain to the Stat hooks, which in turn chain to Compound. So VisitEmptyStat, by
        /// default, ends in VisitCompound after passing through VisitStat.
        /// </summary>
        [DelegateRequest(0, 0, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat(SfsEmptyStat node, TContext ctx)
        {
            // Two-step fallthrough: VisitStat, then VisitCompound, both with the same node and
            // ctx.
            VisitStat(node, ctx);
        }
        
        [DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(SfsEmptyStat node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(SfsEmptyStat node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequest(0, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(SfsEmptyStat node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequest(0, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(SfsEmptyStat node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
    
        #endregion
        
        
        #region StatWithTermination delegate
    
        /// <summary>
        /// Hooks for statements with termination use node number 1 and take the same route as empty
        /// statements, through Stat to Compound, for every request kind.
        /// </summary>
        [DelegateRequest(0, 1, VisitorRequest.Visit)]
        protected virtual void VisitStatWithTermination(SfsStatWithTermination node, TContext ctx)
        {
            // Overriding VisitStat covers this kind and the empty statement kind in one place.
            VisitStat(node, ctx);
        }
        
        [DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatWithTermination(SfsStatWithTermination node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatWithTermination(SfsStatWithTermination node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequest(0, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatWithTermination(SfsStatWithTermination node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequest(0, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatWithTermination(SfsStatWithTermination node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
    
        #endregion
        
        
        #region Unit delegate
    
        /// <summary>
        /// Unit hooks use node number 2. They go straight to the Compound hooks and skip Stat, so
        /// an override of VisitStat does not see units, while an override of VisitCompound does.
        /// </summary>
        [DelegateRequest(0, 2, VisitorRequest.Visit)]
        protected virtual void VisitUnit(SfsUnit node, TContext ctx)
        {
            // Direct call to VisitCompound; there is no Stat step in this chain.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(SfsUnit node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(SfsUnit node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(SfsUnit node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(SfsUnit node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
    
        #endregion
        
        
        #region AssignmentStatement delegate
    
        /// <summary>
        /// Assignment statement hooks use node number 3. They also forward directly to Compound and
        /// bypass Stat, so the Stat hooks never receive assignment statements by default.
        /// </summary>
        [DelegateRequest(0, 3, VisitorRequest.Visit)]
        protected virtual void VisitAssignmentStatement(SfsAssignmentStatement node, TContext ctx)
        {
            // To handle assignments with other statements, override a Compound hook or this hook
            // itself, not a Stat hook.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignmentStatement(SfsAssignmentStatement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignmentStatement(SfsAssignmentStatement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignmentStatement(SfsAssignmentStatement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignmentStatement(SfsAssignmentStatement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
    
        #endregion
        
        
        #region Define delegate
    
        /// <summary>
        /// Define hooks use node number 4. Define is the first of seven kinds (Define, Load,
        /// Options, Print, Set, Spool and System) whose defaults call the ScriptStatement hooks.
        /// From there the chain continues to Stat and then Compound, four levels in all.
        /// </summary>
        [DelegateRequest(0, 4, VisitorRequest.Visit)]
        protected virtual void VisitDefine(SfsDefine node, TContext ctx)
        {
            // Example with no overrides: visiting a define node runs VisitDefine, then
            // VisitScriptStatement, then VisitStat, then VisitCompound, which does nothing.
            VisitScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefine(SfsDefine node, TContext ctx)
        {
            BeforeChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefine(SfsDefine node, TContext ctx)
        {
            AfterChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefine(SfsDefine node, TContext ctx)
        {
            EnterNodeScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefine(SfsDefine node, TContext ctx)
        {
            ExitNodeScriptStatement(node, ctx);
        }
    
        #endregion
        
        
        #region Load delegate
    
        /// <summary>
        /// Load hooks use node number 5 and forward to ScriptStatement like the other script
        /// statement kinds, so an override of VisitScriptStatement also covers load nodes.
        /// </summary>
        [DelegateRequest(0, 5, VisitorRequest.Visit)]
        protected virtual void VisitLoad(SfsLoad node, TContext ctx)
        {
            VisitScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoad(SfsLoad node, TContext ctx)
        {
            BeforeChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoad(SfsLoad node, TContext ctx)
        {
            AfterChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoad(SfsLoad node, TContext ctx)
        {
            EnterNodeScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoad(SfsLoad node, TContext ctx)
        {
            ExitNodeScriptStatement(node, ctx);
        }
    
        #endregion
        
        
        #region Options delegate
    
        /// <summary>
        /// Options hooks use node number 6, with the same ScriptStatement fallthrough.
        /// </summary>
        [DelegateRequest(0, 6, VisitorRequest.Visit)]
        protected virtual void VisitOptions(SfsOptions node, TContext ctx)
        {
            VisitScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptions(SfsOptions node, TContext ctx)
        {
            BeforeChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptions(SfsOptions node, TContext ctx)
        {
            AfterChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptions(SfsOptions node, TContext ctx)
        {
            EnterNodeScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptions(SfsOptions node, TContext ctx)
        {
            ExitNodeScriptStatement(node, ctx);
        }
    
        #endregion
        
        
        #region Print delegate
    
        /// <summary>
        /// Print hooks use node number 7. An override of VisitPrint that calls base keeps the
        /// ScriptStatement, Stat and Compound hooks running after it. An override that does not
        /// call base cuts the chain at this level.
        /// </summary>
        [DelegateRequest(0, 7, VisitorRequest.Visit)]
        protected virtual void VisitPrint(SfsPrint node, TContext ctx)
        {
            VisitScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrint(SfsPrint node, TContext ctx)
        {
            BeforeChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrint(SfsPrint node, TContext ctx)
        {
            AfterChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrint(SfsPrint node, TContext ctx)
        {
            EnterNodeScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrint(SfsPrint node, TContext ctx)
        {
            ExitNodeScriptStatement(node, ctx);
        }
    
        #endregion
        
        
        #region ScriptStatement delegate
    
        /// <summary>
        /// ScriptStatement hooks use node number 8. They are the target of the seven script
        /// statement kinds and also a kind in their own right, because case 8 in CreateDelegate
        /// builds a ScriptStatementDelegate that calls them directly. Each default passes the node
        /// to the Stat hook of the same request.
        /// </summary>
        [DelegateRequest(0, 8, VisitorRequest.Visit)]
        protected virtual void VisitScriptStatement(SfsScriptStatement node, TContext ctx)
        {
            // Reached either straight from a number 8 adapter or from one of the seven script
            // statement kinds, and in both cases it continues to VisitStat.
            VisitStat(node, ctx);
        }
        
        [DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScriptStatement(SfsScriptStatement node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScriptStatement(SfsScriptStatement node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequest(0, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScriptStatement(SfsScriptStatement node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequest(0, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScriptStatement(SfsScriptStatement node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
    
        #endregion
        
        
        #region Set delegate
    
        /// <summary>
        /// Set hooks use node number 9, which follows ScriptStatement's 8 in the numbering. The
        /// defaults forward to ScriptStatement.
        /// </summary>
        [DelegateRequest(0, 9, VisitorRequest.Visit)]
        protected virtual void VisitSet(SfsSet node, TContext ctx)
        {
            VisitScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSet(SfsSet node, TContext ctx)
        {
            BeforeChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSet(SfsSet node, TContext ctx)
        {
            AfterChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSet(SfsSet node, TContext ctx)
        {
            EnterNodeScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSet(SfsSet node, TContext ctx)
        {
            ExitNodeScriptStatement(node, ctx);
        }
    
        #endregion
        
        
        #region Spool delegate
    
        /// <summary>
        /// Spool hooks use node number 10 and forward to ScriptStatement.
        /// </summary>
        [DelegateRequest(0, 10, VisitorRequest.Visit)]
        protected virtual void VisitSpool(SfsSpool node, TContext ctx)
        {
            VisitScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSpool(SfsSpool node, TContext ctx)
        {
            BeforeChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSpool(SfsSpool node, TContext ctx)
        {
            AfterChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSpool(SfsSpool node, TContext ctx)
        {
            EnterNodeScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSpool(SfsSpool node, TContext ctx)
        {
            ExitNodeScriptStatement(node, ctx);
        }
    
        #endregion
        
        
        #region System delegate
    
        /// <summary>
        /// System hooks use node number 11, the last statement kind; the token kinds start at 12.
        /// SfsSystem is a node class of this language, and the name is unrelated to the System
        /// namespace imported above.
        /// </summary>
        [DelegateRequest(0, 11, VisitorRequest.Visit)]
        protected virtual void VisitSystem(SfsSystem node, TContext ctx)
        {
            VisitScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSystem(SfsSystem node, TContext ctx)
        {
            BeforeChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSystem(SfsSystem node, TContext ctx)
        {
            AfterChildrenScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSystem(SfsSystem node, TContext ctx)
        {
            EnterNodeScriptStatement(node, ctx);
        }
        
        [DelegateRequest(0, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSystem(SfsSystem node, TContext ctx)
        {
            ExitNodeScriptStatement(node, ctx);
        }
    
        #endregion
        
        
        
        
        #region Atom abstract delegate

        /// <summary>
        /// Atom hooks use node number 18. They open the five kinds numbered 18 to 22 that have
        /// hooks but no nested adapter and no case in CreateDelegate, so asking CreateDelegate for
        /// any of these numbers throws. The Atom hooks receive identifiers, keywords, punctuators,
        /// statement terminations and text arguments, and they do nothing by default.
        /// </summary>
        [DelegateRequest(0, 18, VisitorRequest.Visit)]
        protected virtual void VisitAtom(SfsAtom node, TContext ctx)
        {
        }
        
        /// <summary>
        /// Empty, like the other four Atom hooks, so a token visit with no overrides has no
        /// observable effect.
        /// </summary>
        [DelegateRequest(0, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(SfsAtom node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(SfsAtom node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(SfsAtom node, TContext ctx)
        {
        }
        
        /// <summary>
        /// End of the exit chain for tokens: with nothing overridden, ExitNodeIdent through
        /// ExitNodeTextArgument all stop here, but ExitNodeWhitespace does not.
        /// </summary>
        [DelegateRequest(0, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(SfsAtom node, TContext ctx)
        {
        }
    
        #endregion
        
        
        #region TextComment abstract delegate

        /// <summary>
        /// Text comment hooks use node number 19 and forward to the Comment hooks. No nested
        /// adapter calls them and CreateDelegate has no case 19, so they run only when some other
        /// caller invokes them.
        /// </summary>
        [DelegateRequest(0, 19, VisitorRequest.Visit)]
        protected virtual void VisitTextComment(SfsTextComment node, TContext ctx)
        {
            // Passes the text comment on as an SfsComment to the empty VisitComment.
            VisitComment(node, ctx);
        }
        
        [DelegateRequest(0, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextComment(SfsTextComment node, TContext ctx)
        {
            BeforeChildrenComment(node, ctx);
        }
        
        [DelegateRequest(0, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextComment(SfsTextComment node, TContext ctx)
        {
            AfterChildrenComment(node, ctx);
        }
        
        [DelegateRequest(0, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextComment(SfsTextComment node, TContext ctx)
        {
            EnterNodeComment(node, ctx);
        }
        
        [DelegateRequest(0, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextComment(SfsTextComment node, TContext ctx)
        {
            ExitNodeComment(node, ctx);
        }
    
        #endregion
        
        
        #region Comment abstract delegate

        /// <summary>
        /// Comment hooks use node number 20. These empty defaults end the TextComment chain.
        /// </summary>
        [DelegateRequest(0, 20, VisitorRequest.Visit)]
        protected virtual void VisitComment(SfsComment node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(SfsComment node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(SfsComment node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(SfsComment node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(SfsComment node, TContext ctx)
        {
        }
    
        #endregion
        
        
        #region Compound abstract delegate

        /// <summary>
        /// Compound hooks use node number 21. They are the last stop for every statement chain:
        /// Unit and AssignmentStatement reach them directly, and the other statement kinds reach
        /// them through Stat. All five are empty, so by default a statement visit has no effect.
        /// </summary>
        [DelegateRequest(0, 21, VisitorRequest.Visit)]
        protected virtual void VisitCompound(SfsCompound node, TContext ctx)
        {
        }
        
        /// <summary>
        /// Overriding a Compound hook acts on units and every statement kind at once. A more
        /// specific override that skips base hides its kind from this level.
        /// </summary>
        [DelegateRequest(0, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(SfsCompound node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(SfsCompound node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(SfsCompound node, TContext ctx)
        {
        }
        
        [DelegateRequest(0, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(SfsCompound node, TContext ctx)
        {
        }
    
        #endregion
        
        
        #region Stat abstract delegate

        /// <summary>
        /// Stat hooks use node number 22, the highest number tagged in this class. They collect
        /// EmptyStat, StatWithTermination and ScriptStatement, and through ScriptStatement the
        /// seven script statement kinds, then pass each node to the Compound hook of the same
        /// request.
        /// </summary>
        [DelegateRequest(0, 22, VisitorRequest.Visit)]
        protected virtual void VisitStat(SfsStat node, TContext ctx)
        {
            // Final step before the empty VisitCompound; Unit and AssignmentStatement never pass
            // through here.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(0, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(SfsStat node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(SfsStat node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(0, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(SfsStat node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(0, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(SfsStat node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
    
        #endregion
        
        
        
        #region Delegate factory methods
        
        /// <summary>
        /// IdentDelegate is the adapter built for case 12. It is an AstDelegate typed to SfsIdent,
        /// and each of its five overrides calls the provider hook for the same request. Because
        /// those hooks are virtual, calls through owner reach any subclass override. Every adapter
        /// class below has this same shape, with its own node type and hook names.
        /// </summary>
        private class IdentDelegate : AstDelegate<SfsIdent, TContext>
        {
            /// <summary>
            /// The provider that callbacks are forwarded to. It is assigned once in the constructor
            /// and, being readonly, cannot be replaced afterwards.
            /// </summary>
            private readonly SfsDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base constructor and is not stored here. All
            /// five forwarding overrides exist whichever request the adapter was created for.
            /// </summary>
            public IdentDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calling the protected VisitIdent is allowed because a nested class may use the
            /// protected members of its enclosing class through a reference of that class's type.
            /// </summary>
            protected override void Visit(SfsIdent node, TContext ctx)
            {
                owner.VisitIdent(node, ctx);
            }

            protected override void BeforeChildren(SfsIdent node, TContext ctx)
            {
                owner.BeforeChildrenIdent(node, ctx);
            }

            protected override void AfterChildren(SfsIdent node, TContext ctx)
            {
                owner.AfterChildrenIdent(node, ctx);
            }

            protected override void EnterNode(SfsIdent node, TContext ctx)
            {
                owner.EnterNodeIdent(node, ctx);
            }

            protected override void ExitNode(SfsIdent node, TContext ctx)
            {
                owner.ExitNodeIdent(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 13; forwards SfsKeyword callbacks to the Keyword hooks in the same way.
        /// </summary>
        private class KeywordDelegate : AstDelegate<SfsKeyword, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public KeywordDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(SfsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(SfsKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(SfsKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(SfsKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 14; its calls land in the Punctuator hooks and from there in the Atom
        /// hooks.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<SfsPunctuator, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public PunctuatorDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(SfsPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(SfsPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(SfsPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(SfsPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 15; its calls land in the StatementTermination hooks, which chain to
        /// Atom rather than Stat.
        /// </summary>
        private class StatementTerminationDelegate : AstDelegate<SfsStatementTermination, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public StatementTerminationDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsStatementTermination node, TContext ctx)
            {
                owner.VisitStatementTermination(node, ctx);
            }

            protected override void BeforeChildren(SfsStatementTermination node, TContext ctx)
            {
                owner.BeforeChildrenStatementTermination(node, ctx);
            }

            protected override void AfterChildren(SfsStatementTermination node, TContext ctx)
            {
                owner.AfterChildrenStatementTermination(node, ctx);
            }

            protected override void EnterNode(SfsStatementTermination node, TContext ctx)
            {
                owner.EnterNodeStatementTermination(node, ctx);
            }

            protected override void ExitNode(SfsStatementTermination node, TContext ctx)
            {
                owner.ExitNodeStatementTermination(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 16, for text arguments.
        /// </summary>
        private class TextArgumentDelegate : AstDelegate<SfsTextArgument, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public TextArgumentDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsTextArgument node, TContext ctx)
            {
                owner.VisitTextArgument(node, ctx);
            }

            protected override void BeforeChildren(SfsTextArgument node, TContext ctx)
            {
                owner.BeforeChildrenTextArgument(node, ctx);
            }

            protected override void AfterChildren(SfsTextArgument node, TContext ctx)
            {
                owner.AfterChildrenTextArgument(node, ctx);
            }

            protected override void EnterNode(SfsTextArgument node, TContext ctx)
            {
                owner.EnterNodeTextArgument(node, ctx);
            }

            protected override void ExitNode(SfsTextArgument node, TContext ctx)
            {
                owner.ExitNodeTextArgument(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 17; its calls land in the whitespace hooks, which are empty by default
        /// and never reach Atom.
        /// </summary>
        private class WhitespaceDelegate : AstDelegate<SfsWhitespace, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public WhitespaceDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsWhitespace node, TContext ctx)
            {
                owner.VisitWhitespace(node, ctx);
            }

            protected override void BeforeChildren(SfsWhitespace node, TContext ctx)
            {
                owner.BeforeChildrenWhitespace(node, ctx);
            }

            protected override void AfterChildren(SfsWhitespace node, TContext ctx)
            {
                owner.AfterChildrenWhitespace(node, ctx);
            }

            protected override void EnterNode(SfsWhitespace node, TContext ctx)
            {
                owner.EnterNodeWhitespace(node, ctx);
            }

            protected override void ExitNode(SfsWhitespace node, TContext ctx)
            {
                owner.ExitNodeWhitespace(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 0, for empty statements; it enters the chain that runs through Stat to
        /// Compound.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<SfsEmptyStat, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public EmptyStatDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsEmptyStat node, TContext ctx)
            {
                owner.VisitEmptyStat(node, ctx);
            }

            protected override void BeforeChildren(SfsEmptyStat node, TContext ctx)
            {
                owner.BeforeChildrenEmptyStat(node, ctx);
            }

            protected override void AfterChildren(SfsEmptyStat node, TContext ctx)
            {
                owner.AfterChildrenEmptyStat(node, ctx);
            }

            protected override void EnterNode(SfsEmptyStat node, TContext ctx)
            {
                owner.EnterNodeEmptyStat(node, ctx);
            }

            protected override void ExitNode(SfsEmptyStat node, TContext ctx)
            {
                owner.ExitNodeEmptyStat(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 1; it enters the same Stat and then Compound chain as the empty
        /// statement adapter.
        /// </summary>
        private class StatWithTerminationDelegate : AstDelegate<SfsStatWithTermination, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public StatWithTerminationDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsStatWithTermination node, TContext ctx)
            {
                owner.VisitStatWithTermination(node, ctx);
            }

            protected override void BeforeChildren(SfsStatWithTermination node, TContext ctx)
            {
                owner.BeforeChildrenStatWithTermination(node, ctx);
            }

            protected override void AfterChildren(SfsStatWithTermination node, TContext ctx)
            {
                owner.AfterChildrenStatWithTermination(node, ctx);
            }

            protected override void EnterNode(SfsStatWithTermination node, TContext ctx)
            {
                owner.EnterNodeStatWithTermination(node, ctx);
            }

            protected override void ExitNode(SfsStatWithTermination node, TContext ctx)
            {
                owner.ExitNodeStatWithTermination(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 2; unit hooks lead straight to Compound.
        /// </summary>
        private class UnitDelegate : AstDelegate<SfsUnit, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public UnitDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsUnit node, TContext ctx)
            {
                owner.VisitUnit(node, ctx);
            }

            protected override void BeforeChildren(SfsUnit node, TContext ctx)
            {
                owner.BeforeChildrenUnit(node, ctx);
            }

            protected override void AfterChildren(SfsUnit node, TContext ctx)
            {
                owner.AfterChildrenUnit(node, ctx);
            }

            protected override void EnterNode(SfsUnit node, TContext ctx)
            {
                owner.EnterNodeUnit(node, ctx);
            }

            protected override void ExitNode(SfsUnit node, TContext ctx)
            {
                owner.ExitNodeUnit(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 3; assignment hooks also lead straight to Compound.
        /// </summary>
        private class AssignmentStatementDelegate : AstDelegate<SfsAssignmentStatement, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public AssignmentStatementDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsAssignmentStatement node, TContext ctx)
            {
                owner.VisitAssignmentStatement(node, ctx);
            }

            protected override void BeforeChildren(SfsAssignmentStatement node, TContext ctx)
            {
                owner.BeforeChildrenAssignmentStatement(node, ctx);
            }

            protected override void AfterChildren(SfsAssignmentStatement node, TContext ctx)
            {
                owner.AfterChildrenAssignmentStatement(node, ctx);
            }

            protected override void EnterNode(SfsAssignmentStatement node, TContext ctx)
            {
                owner.EnterNodeAssignmentStatement(node, ctx);
            }

            protected override void ExitNode(SfsAssignmentStatement node, TContext ctx)
            {
                owner.ExitNodeAssignmentStatement(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 4, the first of the script statement adapters; each of these enters its
        /// own hooks and then the ScriptStatement chain.
        /// </summary>
        private class DefineDelegate : AstDelegate<SfsDefine, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public DefineDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsDefine node, TContext ctx)
            {
                owner.VisitDefine(node, ctx);
            }

            protected override void BeforeChildren(SfsDefine node, TContext ctx)
            {
                owner.BeforeChildrenDefine(node, ctx);
            }

            protected override void AfterChildren(SfsDefine node, TContext ctx)
            {
                owner.AfterChildrenDefine(node, ctx);
            }

            protected override void EnterNode(SfsDefine node, TContext ctx)
            {
                owner.EnterNodeDefine(node, ctx);
            }

            protected override void ExitNode(SfsDefine node, TContext ctx)
            {
                owner.ExitNodeDefine(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 5, for load nodes.
        /// </summary>
        private class LoadDelegate : AstDelegate<SfsLoad, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public LoadDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsLoad node, TContext ctx)
            {
                owner.VisitLoad(node, ctx);
            }

            protected override void BeforeChildren(SfsLoad node, TContext ctx)
            {
                owner.BeforeChildrenLoad(node, ctx);
            }

            protected override void AfterChildren(SfsLoad node, TContext ctx)
            {
                owner.AfterChildrenLoad(node, ctx);
            }

            protected override void EnterNode(SfsLoad node, TContext ctx)
            {
                owner.EnterNodeLoad(node, ctx);
            }

            protected override void ExitNode(SfsLoad node, TContext ctx)
            {
                owner.ExitNodeLoad(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 6, for options nodes.
        /// </summary>
        private class OptionsDelegate : AstDelegate<SfsOptions, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public OptionsDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsOptions node, TContext ctx)
            {
                owner.VisitOptions(node, ctx);
            }

            protected override void BeforeChildren(SfsOptions node, TContext ctx)
            {
                owner.BeforeChildrenOptions(node, ctx);
            }

            protected override void AfterChildren(SfsOptions node, TContext ctx)
            {
                owner.AfterChildrenOptions(node, ctx);
            }

            protected override void EnterNode(SfsOptions node, TContext ctx)
            {
                owner.EnterNodeOptions(node, ctx);
            }

            protected override void ExitNode(SfsOptions node, TContext ctx)
            {
                owner.ExitNodeOptions(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 7, for print nodes.
        /// </summary>
        private class PrintDelegate : AstDelegate<SfsPrint, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public PrintDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsPrint node, TContext ctx)
            {
                owner.VisitPrint(node, ctx);
            }

            protected override void BeforeChildren(SfsPrint node, TContext ctx)
            {
                owner.BeforeChildrenPrint(node, ctx);
            }

            protected override void AfterChildren(SfsPrint node, TContext ctx)
            {
                owner.AfterChildrenPrint(node, ctx);
            }

            protected override void EnterNode(SfsPrint node, TContext ctx)
            {
                owner.EnterNodePrint(node, ctx);
            }

            protected override void ExitNode(SfsPrint node, TContext ctx)
            {
                owner.ExitNodePrint(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 8. It calls the ScriptStatement hooks directly, so a node dispatched as
        /// number 8 passes through none of the Define-to-System hooks.
        /// </summary>
        private class ScriptStatementDelegate : AstDelegate<SfsScriptStatement, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public ScriptStatementDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsScriptStatement node, TContext ctx)
            {
                owner.VisitScriptStatement(node, ctx);
            }

            protected override void BeforeChildren(SfsScriptStatement node, TContext ctx)
            {
                owner.BeforeChildrenScriptStatement(node, ctx);
            }

            protected override void AfterChildren(SfsScriptStatement node, TContext ctx)
            {
                owner.AfterChildrenScriptStatement(node, ctx);
            }

            protected override void EnterNode(SfsScriptStatement node, TContext ctx)
            {
                owner.EnterNodeScriptStatement(node, ctx);
            }

            protected override void ExitNode(SfsScriptStatement node, TContext ctx)
            {
                owner.ExitNodeScriptStatement(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 9, for set nodes.
        /// </summary>
        private class SetDelegate : AstDelegate<SfsSet, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public SetDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsSet node, TContext ctx)
            {
                owner.VisitSet(node, ctx);
            }

            protected override void BeforeChildren(SfsSet node, TContext ctx)
            {
                owner.BeforeChildrenSet(node, ctx);
            }

            protected override void AfterChildren(SfsSet node, TContext ctx)
            {
                owner.AfterChildrenSet(node, ctx);
            }

            protected override void EnterNode(SfsSet node, TContext ctx)
            {
                owner.EnterNodeSet(node, ctx);
            }

            protected override void ExitNode(SfsSet node, TContext ctx)
            {
                owner.ExitNodeSet(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 10, for spool nodes.
        /// </summary>
        private class SpoolDelegate : AstDelegate<SfsSpool, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public SpoolDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsSpool node, TContext ctx)
            {
                owner.VisitSpool(node, ctx);
            }

            protected override void BeforeChildren(SfsSpool node, TContext ctx)
            {
                owner.BeforeChildrenSpool(node, ctx);
            }

            protected override void AfterChildren(SfsSpool node, TContext ctx)
            {
                owner.AfterChildrenSpool(node, ctx);
            }

            protected override void EnterNode(SfsSpool node, TContext ctx)
            {
                owner.EnterNodeSpool(node, ctx);
            }

            protected override void ExitNode(SfsSpool node, TContext ctx)
            {
                owner.ExitNodeSpool(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for case 11, for system nodes; it completes the set of eighteen adapters.
        /// </summary>
        private class SystemDelegate : AstDelegate<SfsSystem, TContext>
        {
            private readonly SfsDelegateProvider<TContext> owner;
            public SystemDelegate(SfsDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfsSystem node, TContext ctx)
            {
                owner.VisitSystem(node, ctx);
            }

            protected override void BeforeChildren(SfsSystem node, TContext ctx)
            {
                owner.BeforeChildrenSystem(node, ctx);
            }

            protected override void AfterChildren(SfsSystem node, TContext ctx)
            {
                owner.AfterChildrenSystem(node, ctx);
            }

            protected override void EnterNode(SfsSystem node, TContext ctx)
            {
                owner.EnterNodeSystem(node, ctx);
            }

            protected override void ExitNode(SfsSystem node, TContext ctx)
            {
                owner.ExitNodeSystem(node, ctx);
            }
        }
    
        #endregion
        
        /// <summary>
        /// Maps a language extent and node number to a new adapter bound to this provider and the
        /// given request. Only extent 0 with numbers 0 to 17 is accepted, and every call allocates
        /// a new adapter because nothing here caches them. The return type is nullable, but each
        /// path either returns an adapter or throws. Example: (0, 4, VisitorRequest.Visit) yields a
        /// DefineDelegate whose Visit leads to VisitDefine, then ScriptStatement, Stat and
        /// Compound.
        /// </summary>
        protected override IAstDelegate<TContext>? CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Any extent other than 0 skips the switch and falls through to the throw below.
            if (languageExtent == 0)
            {
                // The cases list the token numbers 12 to 17 before the statement numbers 0 to 11,
                // but order does not matter in a switch. Each number appears once and matches the
                // number on the hooks its adapter calls.
                switch (astType)
                {
                    case 12:
                        return new IdentDelegate(this, request);
                    case 13:
                        return new KeywordDelegate(this, request);
                    case 14:
                        return new PunctuatorDelegate(this, request);
                    case 15:
                        return new StatementTerminationDelegate(this, request);
                    case 16:
                        return new TextArgumentDelegate(this, request);
                    case 17:
                        return new WhitespaceDelegate(this, request);
                    // The statement numbering starts here at 0 with empty statements.
                    case 0:
                        return new EmptyStatDelegate(this, request);
                    case 1:
                        return new StatWithTerminationDelegate(this, request);
                    case 2:
                        return new UnitDelegate(this, request);
                    case 3:
                        return new AssignmentStatementDelegate(this, request);
                    case 4:
                        return new DefineDelegate(this, request);
                    case 5:
                        return new LoadDelegate(this, request);
                    case 6:
                        return new OptionsDelegate(this, request);
                    case 7:
                        return new PrintDelegate(this, request);
                    // Number 8 gets its own adapter even though seven other kinds also forward to
                    // its hooks.
                    case 8:
                        return new ScriptStatementDelegate(this, request);
                    case 9:
                        return new SetDelegate(this, request);
                    case 10:
                        return new SpoolDelegate(this, request);
                    case 11:
                        return new SystemDelegate(this, request);
                    // Unknown numbers break out and reach the throw. These include 18 to 22, used
                    // by the Atom, TextComment, Comment, Compound and Stat hooks, any negative
                    // value, and anything above 22.
                    default:
                        break;
                }
            }
            // Thrown without a message for an unsupported extent or node number. A new node kind
            // needs a hook region, an adapter class and a case here, all with the same number.
            throw new InvalidOperationException();
        }
    }
}
