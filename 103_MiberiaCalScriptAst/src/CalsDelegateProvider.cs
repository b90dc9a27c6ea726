using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using DelegateProviderRootAttribute = Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute;
using DelegateRequestAttribute = Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute;

namespace Miberia.Cal.Script.Ast
{
    /// <summary>
    /// This contract provides the necessary operations that makes the
    /// separations of the concerns in contextual initialization until actual
    /// use.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [DelegateProviderRootAttribute((byte)CalsLanguageExtent.Cal, 10)]
    public abstract class CalsDelegateProvider<TContext>
        : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Ensures that the provider has a link to the actual language
        /// services.
        /// </summary>
        protected CalsDelegateProvider() :
            base(CalsLanguageServices.Instance)
        { }

        /// <summary>
        /// Ensures that the provider has a link to the actual language
        /// services.
        /// </summary>
        protected CalsDelegateProvider(LanguageServices language) :
            base(language)
        { }

        #region From Cals.cs
        #region Comma
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Comma and all of
        /// its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comma, VisitorRequest.Visit)]
        protected virtual void VisitComma(CalsComma node, TContext ctx)
        {
            // Comma falls back through Punctuator and then Atom. An override of VisitPunctuator or
            // VisitAtom therefore also runs for commas, unless VisitComma itself is overridden.
            this.VisitPunctuator(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Comma and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comma, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(CalsComma node, TContext ctx)
        {
            // This is the same Punctuator-then-Atom chain as VisitComma, here for the PreChildren
            // phase. Each phase keeps its own independent chain.
            this.BeforeChildrenPunctuator(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Comma and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comma, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(CalsComma node, TContext ctx)
        {
            // PostChildren counterpart of the Comma chain. Overriding only
            // BeforeChildrenPunctuator leaves this phase on the default path.
            this.AfterChildrenPunctuator(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Comma and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comma, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(CalsComma node, TContext ctx)
        {
            // Enter phase of the Comma chain, ending in EnterNodeAtom.
            this.EnterNodePunctuator(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Comma and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comma, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(CalsComma node, TContext ctx)
        {
            // Exit phase of the Comma chain, ending in ExitNodeAtom.
            this.ExitNodePunctuator(node, ctx);
        }
        #endregion
        #region Ident
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Ident and all
        /// of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Ident, VisitorRequest.Visit)]
        protected virtual void VisitIdent(CalsIdent node, TContext ctx)
        {
            // Ident, Keyword, Literal, Operator and Punctuator all end in the Atom hooks.
            // Whitespace does not, so atom-wide handling never runs for whitespace.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Ident and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Ident, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(CalsIdent node, TContext ctx)
        {
            // PreChildren counterpart of the Ident-to-Atom fallback.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Ident and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Ident, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(CalsIdent node, TContext ctx)
        {
            // PostChildren counterpart of the Ident-to-Atom fallback.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Ident and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Ident, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(CalsIdent node, TContext ctx)
        {
            // Enter phase of the Ident-to-Atom fallback.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Ident and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Ident, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(CalsIdent node, TContext ctx)
        {
            // Exit phase of the Ident-to-Atom fallback.
            this.ExitNodeAtom(node, ctx);
        }
        #endregion
        #region Keyword
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Keyword and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Keyword, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(CalsKeyword node, TContext ctx)
        {
            // Keyword has no own behaviour by default and defers to the Atom hooks.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Keyword and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Keyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(CalsKeyword node, TContext ctx)
        {
            // PreChildren counterpart of the Keyword-to-Atom fallback.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Keyword and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Keyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(CalsKeyword node, TContext ctx)
        {
            // PostChildren counterpart of the Keyword-to-Atom fallback.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Keyword
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Keyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(CalsKeyword node, TContext ctx)
        {
            // Enter phase of the Keyword-to-Atom fallback.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Keyword and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Keyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(CalsKeyword node, TContext ctx)
        {
            // Exit phase of the Keyword-to-Atom fallback.
            this.ExitNodeAtom(node, ctx);
        }
        #endregion
        #region Literal
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Literal and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Literal, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(CalsLiteral node, TContext ctx)
        {
            // Literal defers to the Atom hooks unless overridden.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Literal and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Literal, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(CalsLiteral node, TContext ctx)
        {
            // PreChildren counterpart of the Literal-to-Atom fallback.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Literal and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Literal, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(CalsLiteral node, TContext ctx)
        {
            // PostChildren counterpart of the Literal-to-Atom fallback.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Literal
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Literal, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(CalsLiteral node, TContext ctx)
        {
            // Enter phase of the Literal-to-Atom fallback.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Literal and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Literal, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(CalsLiteral node, TContext ctx)
        {
            // Exit phase of the Literal-to-Atom fallback.
            this.ExitNodeAtom(node, ctx);
        }
        #endregion
        #region Operator
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Operator and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Operator, VisitorRequest.Visit)]
        protected virtual void VisitOperator(CalsOperator node, TContext ctx)
        {
            // Operator defers to the Atom hooks unless overridden.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Operator and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Operator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(CalsOperator node, TContext ctx)
        {
            // PreChildren counterpart of the Operator-to-Atom fallback.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Operator and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Operator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(CalsOperator node, TContext ctx)
        {
            // PostChildren counterpart of the Operator-to-Atom fallback.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Operator
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Operator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(CalsOperator node, TContext ctx)
        {
            // Enter phase of the Operator-to-Atom fallback.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Operator and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Operator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(CalsOperator node, TContext ctx)
        {
            // Exit phase of the Operator-to-Atom fallback.
            this.ExitNodeAtom(node, ctx);
        }
        #endregion
        #region Punctuator
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Punctuator
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Punctuator, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(CalsPunctuator node, TContext ctx)
        {
            // Punctuator is the middle step for Comma. A change here reaches comma nodes as well
            // as plain punctuators.
            this.VisitAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Punctuator and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Punctuator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(CalsPunctuator node, TContext ctx)
        {
            // PreChildren step shared by Comma and Punctuator on the way to Atom.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Punctuator and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Punctuator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(CalsPunctuator node, TContext ctx)
        {
            // PostChildren step shared by Comma and Punctuator on the way to Atom.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Punctuator
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Punctuator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(CalsPunctuator node, TContext ctx)
        {
            // Enter step shared by Comma and Punctuator on the way to Atom.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Punctuator
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Punctuator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(CalsPunctuator node, TContext ctx)
        {
            // Exit step shared by Comma and Punctuator on the way to Atom.
            this.ExitNodeAtom(node, ctx);
        }
        #endregion
        #region EmptyStat
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type EmptyStat and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.EmptyStat, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat(CalsEmptyStat node, TContext ctx)
        {
            // EmptyStat reaches Compound through Stat. Overrides at either level apply here, with
            // the nearer one taking precedence if it does not call down.
            this.VisitStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type EmptyStat and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.EmptyStat, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(CalsEmptyStat node, TContext ctx)
        {
            // PreChildren counterpart of the EmptyStat-to-Stat fallback.
            this.BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type EmptyStat and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.EmptyStat, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(CalsEmptyStat node, TContext ctx)
        {
            // PostChildren counterpart of the EmptyStat-to-Stat fallback.
            this.AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type EmptyStat
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.EmptyStat, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(CalsEmptyStat node, TContext ctx)
        {
            // Enter phase of the EmptyStat-to-Stat fallback.
            this.EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type EmptyStat
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.EmptyStat, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(CalsEmptyStat node, TContext ctx)
        {
            // Exit phase of the EmptyStat-to-Stat fallback.
            this.ExitNodeStat(node, ctx);
        }
        #endregion
        #region StatWithTermination
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type
        /// StatWithTermination and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.StatWithTermination, VisitorRequest.Visit)]
        protected virtual void VisitStatWithTermination(CalsStatWithTermination node, TContext ctx)
        {
            // StatWithTermination reaches Compound through Stat, the same way EmptyStat does.
            this.VisitStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type StatWithTermination and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.StatWithTermination, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatWithTermination(CalsStatWithTermination node, TContext ctx)
        {
            // PreChildren counterpart of the StatWithTermination-to-Stat fallback.
            this.BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type StatWithTermination and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.StatWithTermination, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatWithTermination(CalsStatWithTermination node, TContext ctx)
        {
            // PostChildren counterpart of the StatWithTermination-to-Stat fallback.
            this.AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type
        /// StatWithTermination and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.StatWithTermination, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatWithTermination(CalsStatWithTermination node, TContext ctx)
        {
            // Enter phase of the StatWithTermination-to-Stat fallback.
            this.EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type
        /// StatWithTermination and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.StatWithTermination, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatWithTermination(CalsStatWithTermination node, TContext ctx)
        {
            // Exit phase of the StatWithTermination-to-Stat fallback.
            this.ExitNodeStat(node, ctx);
        }
        #endregion
        #region Unit
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Unit and all
        /// of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Unit, VisitorRequest.Visit)]
        protected virtual void VisitUnit(CalsUnit node, TContext ctx)
        {
            // Unit falls back straight to Compound, skipping Stat. An override of VisitStat
            // therefore never sees a Unit node, while an override of VisitCompound does.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Unit and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Unit, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(CalsUnit node, TContext ctx)
        {
            // PreChildren counterpart of the direct Unit-to-Compound fallback. BeforeChildrenStat
            // is not involved.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Unit and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Unit, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(CalsUnit node, TContext ctx)
        {
            // PostChildren counterpart of the direct Unit-to-Compound fallback.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Unit and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Unit, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(CalsUnit node, TContext ctx)
        {
            // Enter phase of the direct Unit-to-Compound fallback.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Unit and all
        /// of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Unit, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(CalsUnit node, TContext ctx)
        {
            // Exit phase of the direct Unit-to-Compound fallback.
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region Whitespace
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Whitespace
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Whitespace, VisitorRequest.Visit)]
        protected virtual void VisitWhitespace(CalsWhitespace node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Whitespace and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Whitespace, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(CalsWhitespace node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Whitespace and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Whitespace, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(CalsWhitespace node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Whitespace
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Whitespace, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(CalsWhitespace node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Whitespace
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Whitespace, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(CalsWhitespace node, TContext ctx)
        { }
        #endregion
        #endregion
        #region From CalsAst.cs
        #region Stat
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Stat and all
        /// of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Stat, VisitorRequest.Visit)]
        protected virtual void VisitStat(CalsStat node, TContext ctx)
        {
            // Stat is the shared fallback for EmptyStat and StatWithTermination. Overriding it
            // changes both kinds at once, unless they are overridden themselves.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Stat and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Stat, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(CalsStat node, TContext ctx)
        {
            // PreChildren step shared by both statement kinds on the way to Compound.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Stat and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Stat, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(CalsStat node, TContext ctx)
        {
            // PostChildren step shared by both statement kinds on the way to Compound.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Stat and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Stat, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(CalsStat node, TContext ctx)
        {
            // Enter step shared by both statement kinds on the way to Compound.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Stat and all
        /// of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Stat, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(CalsStat node, TContext ctx)
        {
            // Exit step shared by both statement kinds on the way to Compound.
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region TextComment
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type TextComment
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.TextComment, VisitorRequest.Visit)]
        protected virtual void VisitTextComment(CalsTextComment node, TContext ctx)
        {
            // TextComment falls back to Comment, whose hooks are empty, so a text comment does
            // nothing unless one of the two is overridden.
            this.VisitComment(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type TextComment and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.TextComment, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextComment(CalsTextComment node, TContext ctx)
        {
            // PreChildren counterpart of the TextComment-to-Comment fallback.
            this.BeforeChildrenComment(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type TextComment and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.TextComment, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextComment(CalsTextComment node, TContext ctx)
        {
            // PostChildren counterpart of the TextComment-to-Comment fallback.
            this.AfterChildrenComment(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type
        /// TextComment and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.TextComment, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextComment(CalsTextComment node, TContext ctx)
        {
            // Enter phase of the TextComment-to-Comment fallback.
            this.EnterNodeComment(node, ctx);
        }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type TextComment
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.TextComment, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextComment(CalsTextComment node, TContext ctx)
        {
            // Exit phase of the TextComment-to-Comment fallback.
            this.ExitNodeComment(node, ctx);
        }
        #endregion
        #region Atom
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Atom and all
        /// of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Atom, VisitorRequest.Visit)]
        protected virtual void VisitAtom(CalsAtom node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Atom and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Atom, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(CalsAtom node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Atom and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Atom, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(CalsAtom node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Atom and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Atom, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(CalsAtom node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Atom and all
        /// of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Atom, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(CalsAtom node, TContext ctx)
        { }
        #endregion
        #region Comment
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Comment and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comment, VisitorRequest.Visit)]
        protected virtual void VisitComment(CalsComment node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Comment and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comment, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(CalsComment node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Comment and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comment, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(CalsComment node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Comment
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comment, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(CalsComment node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Comment and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Comment, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(CalsComment node, TContext ctx)
        { }
        #endregion
        #region Compound
        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// visit in phase VisitorRequest.Main for visits of type Compound and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Compound, VisitorRequest.Visit)]
        protected virtual void VisitCompound(CalsCompound node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take before
        /// children visit in phase VisitorRequest.PreChildren for visits of
        /// type Compound and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Compound, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(CalsCompound node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take after
        /// children visit in phase VisitorRequest.PostChildren for visits of
        /// type Compound and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Compound, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(CalsCompound node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// enter node phase VisitorRequest.Enter for visits of type Compound
        /// and all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Compound, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(CalsCompound node, TContext ctx)
        { }

        /// <summary>
        /// This delegate should be implemented by an action to take during
        /// exit node phase VisitorRequest.Exit for visits of type Compound and
        /// all of its super types.
        /// </summary>
        [DelegateRequestAttribute((byte)CalsLanguageExtent.Cal, (short)CalsType.Compound, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(CalsCompound node, TContext ctx)
        { }
        #endregion
        #endregion

        /// <summary>
        /// Creates an instance of the adequate wrapper class based on the
        /// language, node type, and visit request.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only the Cal extent is served here. That matches the extent given in the
            // DelegateProviderRootAttribute and in every DelegateRequestAttribute on this class.
            if (languageExtent == (int)CalsLanguageExtent.Cal)
            {
                // The int from the caller is cast back to CalsType and matched to one wrapper per
                // listed kind. Each wrapper is built for a single VisitorRequest phase, so one
                // kind can yield up to five wrapper instances, one per phase.
                switch ((CalsType)astType)
                {
                    case CalsType.Comma:
                        return new CommaDelegate(this, request);
                    case CalsType.Ident:
                        return new IdentDelegate(this, request);
                    case CalsType.Keyword:
                        return new KeywordDelegate(this, request);
                    case CalsType.Literal:
                        return new LiteralDelegate(this, request);
                    case CalsType.Operator:
                        return new OperatorDelegate(this, request);
                    case CalsType.Punctuator:
                        return new PunctuatorDelegate(this, request);
                    case CalsType.EmptyStat:
                        return new EmptyStatDelegate(this, request);
                    case CalsType.StatWithTermination:
                        return new StatWithTerminationDelegate(this, request);
                    case CalsType.Unit:
                        return new UnitDelegate(this, request);
                    case CalsType.Whitespace:
                        return new WhitespaceDelegate(this, request);
                }
            }
            // Reached for any other language extent, and also for the kinds that have hooks but no
            // wrapper case here (Stat, TextComment, Atom, Comment and Compound). Such kinds are
            // only ever handled through the fallback chain of a kind listed above.
            throw new System.InvalidOperationException();
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Comma.
        /// </summary>
        class CommaDelegate : AstDelegate<CalsComma, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Comma.
            /// </summary>
            public CommaDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                // The wrapper keeps the provider so that its phase methods can reach the
                // provider's protected virtual hooks. An override in a derived provider is
                // therefore what actually runs.
                this.owner = owner;
            }

            protected override void Visit(CalsComma node, TContext ctx)
            {
                // Forwards to the most specific hook. Any fallback to Punctuator or Atom happens
                // inside the provider, not in the wrapper.
                this.owner.VisitComma(node, ctx);
            }

            protected override void BeforeChildren(CalsComma node, TContext ctx)
            {
                // Forwards to the most specific hook. The fallback happens inside the provider.
                this.owner.BeforeChildrenComma(node, ctx);
            }

            protected override void AfterChildren(CalsComma node, TContext ctx)
            {
                // Forwards to the most specific hook. The fallback happens inside the provider.
                this.owner.AfterChildrenComma(node, ctx);
            }

            protected override void EnterNode(CalsComma node, TContext ctx)
            {
                // Forwards to the most specific hook. The fallback happens inside the provider.
                this.owner.EnterNodeComma(node, ctx);
            }

            protected override void ExitNode(CalsComma node, TContext ctx)
            {
                // Forwards to the most specific hook. The fallback happens inside the provider.
                this.owner.ExitNodeComma(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Ident.
        /// </summary>
        class IdentDelegate : AstDelegate<CalsIdent, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Ident.
            /// </summary>
            public IdentDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsIdent node, TContext ctx)
            {
                this.owner.VisitIdent(node, ctx);
            }

            protected override void BeforeChildren(CalsIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenIdent(node, ctx);
            }

            protected override void AfterChildren(CalsIdent node, TContext ctx)
            {
                this.owner.AfterChildrenIdent(node, ctx);
            }

            protected override void EnterNode(CalsIdent node, TContext ctx)
            {
                this.owner.EnterNodeIdent(node, ctx);
            }

            protected override void ExitNode(CalsIdent node, TContext ctx)
            {
                this.owner.ExitNodeIdent(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Keyword.
        /// </summary>
        class KeywordDelegate : AstDelegate<CalsKeyword, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Keyword.
            /// </summary>
            public KeywordDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsKeyword node, TContext ctx)
            {
                this.owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(CalsKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(CalsKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(CalsKeyword node, TContext ctx)
            {
                this.owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(CalsKeyword node, TContext ctx)
            {
                this.owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Literal.
        /// </summary>
        class LiteralDelegate : AstDelegate<CalsLiteral, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Literal.
            /// </summary>
            public LiteralDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsLiteral node, TContext ctx)
            {
                this.owner.VisitLiteral(node, ctx);
            }

            protected override void BeforeChildren(CalsLiteral node, TContext ctx)
            {
                this.owner.BeforeChildrenLiteral(node, ctx);
            }

            protected override void AfterChildren(CalsLiteral node, TContext ctx)
            {
                this.owner.AfterChildrenLiteral(node, ctx);
            }

            protected override void EnterNode(CalsLiteral node, TContext ctx)
            {
                this.owner.EnterNodeLiteral(node, ctx);
            }

            protected override void ExitNode(CalsLiteral node, TContext ctx)
            {
                this.owner.ExitNodeLiteral(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Operator.
        /// </summary>
        class OperatorDelegate : AstDelegate<CalsOperator, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Operator.
            /// </summary>
            public OperatorDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsOperator node, TContext ctx)
            {
                this.owner.VisitOperator(node, ctx);
            }

            protected override void BeforeChildren(CalsOperator node, TContext ctx)
            {
                this.owner.BeforeChildrenOperator(node, ctx);
            }

            protected override void AfterChildren(CalsOperator node, TContext ctx)
            {
                this.owner.AfterChildrenOperator(node, ctx);
            }

            protected override void EnterNode(CalsOperator node, TContext ctx)
            {
                this.owner.EnterNodeOperator(node, ctx);
            }

            protected override void ExitNode(CalsOperator node, TContext ctx)
            {
                this.owner.ExitNodeOperator(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Punctuator.
        /// </summary>
        class PunctuatorDelegate : AstDelegate<CalsPunctuator, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Punctuator.
            /// </summary>
            public PunctuatorDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsPunctuator node, TContext ctx)
            {
                // Called only for nodes typed exactly as Punctuator. Commas come in through
                // CommaDelegate instead, yet still reach this hook through the fallback.
                this.owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(CalsPunctuator node, TContext ctx)
            {
                this.owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(CalsPunctuator node, TContext ctx)
            {
                this.owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(CalsPunctuator node, TContext ctx)
            {
                this.owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(CalsPunctuator node, TContext ctx)
            {
                this.owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.EmptyStat.
        /// </summary>
        class EmptyStatDelegate : AstDelegate<CalsEmptyStat, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.EmptyStat.
            /// </summary>
            public EmptyStatDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsEmptyStat node, TContext ctx)
            {
                // Enters the chain that goes through the Stat hooks before reaching Compound.
                this.owner.VisitEmptyStat(node, ctx);
            }

            protected override void BeforeChildren(CalsEmptyStat node, TContext ctx)
            {
                this.owner.BeforeChildrenEmptyStat(node, ctx);
            }

            protected override void AfterChildren(CalsEmptyStat node, TContext ctx)
            {
                this.owner.AfterChildrenEmptyStat(node, ctx);
            }

            protected override void EnterNode(CalsEmptyStat node, TContext ctx)
            {
                this.owner.EnterNodeEmptyStat(node, ctx);
            }

            protected override void ExitNode(CalsEmptyStat node, TContext ctx)
            {
                this.owner.ExitNodeEmptyStat(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.StatWithTermination.
        /// </summary>
        class StatWithTerminationDelegate : AstDelegate<
            CalsStatWithTermination, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.StatWithTermination.
            /// </summary>
            public StatWithTerminationDelegate(
                CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsStatWithTermination node, TContext ctx)
            {
                // Enters the chain that goes through the Stat hooks before reaching Compound.
                this.owner.VisitStatWithTermination(node, ctx);
            }

            protected override void BeforeChildren(CalsStatWithTermination node, TContext ctx)
            {
                this.owner.BeforeChildrenStatWithTermination(node, ctx);
            }

            protected override void AfterChildren(CalsStatWithTermination node, TContext ctx)
            {
                this.owner.AfterChildrenStatWithTermination(node, ctx);
            }

            protected override void EnterNode(CalsStatWithTermination node, TContext ctx)
            {
                this.owner.EnterNodeStatWithTermination(node, ctx);
            }

            protected override void ExitNode(CalsStatWithTermination node, TContext ctx)
            {
                this.owner.ExitNodeStatWithTermination(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Unit.
        /// </summary>
        class UnitDelegate : AstDelegate<CalsUnit, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Unit.
            /// </summary>
            public UnitDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsUnit node, TContext ctx)
            {
                // Enters the Unit chain, which skips the Stat hooks.
                this.owner.VisitUnit(node, ctx);
            }

            protected override void BeforeChildren(CalsUnit node, TContext ctx)
            {
                this.owner.BeforeChildrenUnit(node, ctx);
            }

            protected override void AfterChildren(CalsUnit node, TContext ctx)
            {
                this.owner.AfterChildrenUnit(node, ctx);
            }

            protected override void EnterNode(CalsUnit node, TContext ctx)
            {
                this.owner.EnterNodeUnit(node, ctx);
            }

            protected override void ExitNode(CalsUnit node, TContext ctx)
            {
                this.owner.ExitNodeUnit(node, ctx);
            }
        }

        /// <summary>
        /// This provider's specialized wrapper for events of visiting type
        /// Miberia.Cal.Script.Ast.CalsType.Whitespace.
        /// </summary>
        class WhitespaceDelegate : AstDelegate<CalsWhitespace, TContext>
        {
            /// <summary>
            /// Provider that declares concern handling for the wrapped node type.
            /// </summary>
            readonly CalsDelegateProvider<TContext> owner;

            /// <summary>
            /// A stable wrapper for implementing link and specialization of
            /// generic handling for AST visitation of type
            /// Miberia.Cal.Script.Ast.CalsType.Whitespace.
            /// </summary>
            public WhitespaceDelegate(CalsDelegateProvider<TContext> owner, VisitorRequest request) :
                base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(CalsWhitespace node, TContext ctx)
            {
                // Lands on an empty hook with no fallback, so whitespace produces no action unless
                // this hook is overridden.
                this.owner.VisitWhitespace(node, ctx);
            }

            protected override void BeforeChildren(CalsWhitespace node, TContext ctx)
            {
                this.owner.BeforeChildrenWhitespace(node, ctx);
            }

            protected override void AfterChildren(CalsWhitespace node, TContext ctx)
            {
                this.owner.AfterChildrenWhitespace(node, ctx);
            }

            protected override void EnterNode(CalsWhitespace node, TContext ctx)
            {
                this.owner.EnterNodeWhitespace(node, ctx);
            }

            protected override void ExitNode(CalsWhitespace node, TContext ctx)
            {
                this.owner.ExitNodeWhitespace(node, ctx);
            }
        }
    }
}
