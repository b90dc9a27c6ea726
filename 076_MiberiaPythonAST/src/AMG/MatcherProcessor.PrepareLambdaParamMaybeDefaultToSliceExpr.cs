using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;

namespace Miberia.Python.AST.AMG
{
    /// <summary>
    /// Automatically generated class file with Abstract %Matcher Constructors definitions.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaParamMaybeDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast throws InvalidCastException for any other node kind, so only
            // PyLambdaParamMaybeDefault nodes may reach this method. The cast at the top of every
            // method below carries the same precondition for its own node kind.
            PyLambdaParamMaybeDefault __val = (PyLambdaParamMaybeDefault)xP;
            // Both optional children follow one pattern. When HasValue is false, null goes to
            // PrepareOptionTypeMatcher in place of a child matcher. The conditional operator
            // evaluates only one branch, so the inner Prepare call is skipped entirely for an
            // absent child. Default is prepared as a compound and passed with true. Comma is
            // prepared as an atom and passed with false. Every optional child in this class keeps
            // that pairing, so a new optional child should copy it according to whether its value
            // is a compound or a token.
            return Factory.CreatePyLambdaParamMaybeDefaultMatcher(PrepareTypeMatcher(__val.Name, ctxt), PrepareOptionTypeMatcher(true, __val.Default.HasValue? PrepareTypeMatcher((ICompound)__val.Default.Value, ctxt):null), PrepareOptionTypeMatcher(false, __val.Comma.HasValue? PrepareAtomValueMatcher((Atom)__val.Comma.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaParamNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaParamNoDefault __val = (PyLambdaParamNoDefault)xP;
            // This matches the with-default variant without the Default child. Name is required,
            // and the optional Comma token is prepared as an atom with false.
            return Factory.CreatePyLambdaParamNoDefaultMatcher(PrepareTypeMatcher(__val.Name, ctxt), PrepareOptionTypeMatcher(false, __val.Comma.HasValue? PrepareAtomValueMatcher((Atom)__val.Comma.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaParamsStarEtcMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaParamsStarEtc __val = (PyLambdaParamsStarEtc)xP;
            // The single required compound child is wrapped directly, with no option or sequence
            // handling.
            return Factory.CreatePyLambdaParamsStarEtcMatcher(PrepareTypeMatcher(__val.LambdaStarEtc, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaParamWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaParamWithDefault __val = (PyLambdaParamWithDefault)xP;
            // Here Default is a required child and goes straight to PrepareTypeMatcher. In the
            // maybe-default variant it is wrapped in an option matcher. Only the trailing Comma is
            // optional, and it is flagged false because it is prepared as an atom.
            return Factory.CreatePyLambdaParamWithDefaultMatcher(PrepareTypeMatcher(__val.Name, ctxt), PrepareTypeMatcher(__val.Default, ctxt), PrepareOptionTypeMatcher(false, __val.Comma.HasValue? PrepareAtomValueMatcher((Atom)__val.Comma.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaSlashNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaSlashNoDefault __val = (PyLambdaSlashNoDefault)xP;
            // LambdaParamNoDefaults is handled as a sequence, and SlashCommaOrSlash is a single
            // required compound. The factory takes them in this order.
            return Factory.CreatePyLambdaSlashNoDefaultMatcher(PrepareCompoundSequenceTypeMatcher(__val.LambdaParamNoDefaults, ctxt), PrepareTypeMatcher(__val.SlashCommaOrSlash, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaSlashWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaSlashWithDefault __val = (PyLambdaSlashWithDefault)xP;
            // Two sequences precede the required SlashCommaOrSlash child. Both are compound
            // sequences, and swapping them would still compile while binding each to the other's
            // factory position.
            return Factory.CreatePyLambdaSlashWithDefaultMatcher(PrepareCompoundSequenceTypeMatcher(__val.LambdaParamNoDefaults, ctxt), PrepareCompoundSequenceTypeMatcher(__val.LambdaParamWithDefaults, ctxt), PrepareTypeMatcher(__val.SlashCommaOrSlash, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaStarEtcKwdsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaStarEtcKwds __val = (PyLambdaStarEtcKwds)xP;
            // LambdaKwds is required here, unlike in the star variants where it is optional.
            return Factory.CreatePyLambdaStarEtcKwdsMatcher(PrepareTypeMatcher(__val.LambdaKwds, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaStarEtcStarMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaStarEtcStar __val = (PyLambdaStarEtcStar)xP;
            // LambdaParamNoDefault is required. LambdaParamMaybeDefaults is handled as a sequence.
            // LambdaKwds is an optional compound, so its cast is to ICompound and its flag is
            // true.
            return Factory.CreatePyLambdaStarEtcStarMatcher(PrepareTypeMatcher(__val.LambdaParamNoDefault, ctxt), PrepareCompoundSequenceTypeMatcher(__val.LambdaParamMaybeDefaults, ctxt), PrepareOptionTypeMatcher(true, __val.LambdaKwds.HasValue? PrepareTypeMatcher((ICompound)__val.LambdaKwds.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareLambdaStarEtcStarCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyLambdaStarEtcStarComma __val = (PyLambdaStarEtcStarComma)xP;
            // This differs from the star variant only in having no LambdaParamNoDefault child. The
            // sequence and the optional LambdaKwds are prepared exactly as there, so both methods
            // should be kept in step when either changes.
            return Factory.CreatePyLambdaStarEtcStarCommaMatcher(PrepareCompoundSequenceTypeMatcher(__val.LambdaParamMaybeDefaults, ctxt), PrepareOptionTypeMatcher(true, __val.LambdaKwds.HasValue? PrepareTypeMatcher((ICompound)__val.LambdaKwds.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareForIfClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyForIfClause __val = (PyForIfClause)xP;
            // C# evaluates arguments left to right, so the children are prepared against ctxt in
            // the order Async, AtomElem, Disjunction, Disjunctions. Reordering the arguments
            // changes both the factory positions they land in and the order of those calls on the
            // shared context. Async is the only optional child here, and it is a token, so it goes
            // through PrepareAtomValueMatcher with false.
            return Factory.CreatePyForIfClauseMatcher(PrepareOptionTypeMatcher(false, __val.Async.HasValue? PrepareAtomValueMatcher((Atom)__val.Async.Value, ctxt):null), PrepareTypeMatcher(__val.AtomElem, ctxt), PrepareTypeMatcher(__val.Disjunction, ctxt), PrepareCompoundSequenceTypeMatcher(__val.Disjunctions, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareForIfClausesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyForIfClauses __val = (PyForIfClauses)xP;
            // The ForIfClause property is passed to PrepareCompoundSequenceTypeMatcher, so it is
            // handled as a sequence like the plural-named children elsewhere.
            return Factory.CreatePyForIfClausesMatcher(PrepareCompoundSequenceTypeMatcher(__val.ForIfClause, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareGenExpMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyGenExp __val = (PyGenExp)xP;
            // The expression child comes first and ForIfClauses second. Both are required
            // compounds, so the two calls are interchangeable at compile time but not in meaning.
            return Factory.CreatePyGenExpMatcher(PrepareTypeMatcher(__val.NamedExpr, ctxt), PrepareTypeMatcher(__val.ForIfClauses, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareNamedExprExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyNamedExprExpr __val = (PyNamedExprExpr)xP;
            return Factory.CreatePyNamedExprExprMatcher(PrepareTypeMatcher(__val.Expr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareNamedExprNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyNamedExprName __val = (PyNamedExprName)xP;
            // Name is an Atom and goes through PrepareAtomValueMatcher, while Expr is a compound.
            // The two prepare calls are not interchangeable, and the factory takes them in this
            // order.
            return Factory.CreatePyNamedExprNameMatcher(PrepareAtomValueMatcher(__val.Name, ctxt), PrepareTypeMatcher(__val.Expr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAtomDictMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAtomDict __val = (PyAtomDict)xP;
            // Each atom wrapper in this group passes its one required compound child straight to
            // PrepareTypeMatcher.
            return Factory.CreatePyAtomDictMatcher(PrepareTypeMatcher(__val.Dict, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAtomDictCompMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAtomDictComp __val = (PyAtomDictComp)xP;
            return Factory.CreatePyAtomDictCompMatcher(PrepareTypeMatcher(__val.DictComp, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAtomListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAtomList __val = (PyAtomList)xP;
            return Factory.CreatePyAtomListMatcher(PrepareTypeMatcher(__val.List, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAtomListCompMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAtomListComp __val = (PyAtomListComp)xP;
            return Factory.CreatePyAtomListCompMatcher(PrepareTypeMatcher(__val.ListComp, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAtomSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAtomSet __val = (PyAtomSet)xP;
            return Factory.CreatePyAtomSetMatcher(PrepareTypeMatcher(__val.Set, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAtomSetCompMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAtomSetComp __val = (PyAtomSetComp)xP;
            return Factory.CreatePyAtomSetCompMatcher(PrepareTypeMatcher(__val.SetComp, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAtomTupleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAtomTuple __val = (PyAtomTuple)xP;
            return Factory.CreatePyAtomTupleMatcher(PrepareTypeMatcher(__val.Tuple, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareEmbededExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyEmbededExpr __val = (PyEmbededExpr)xP;
            return Factory.CreatePyEmbededExprMatcher(PrepareTypeMatcher(__val.Comp, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareExprsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyExprs __val = (PyExprs)xP;
            // Exprs is handled as a sequence, prepared through PrepareCompoundSequenceTypeMatcher.
            return Factory.CreatePyExprsMatcher(PrepareCompoundSequenceTypeMatcher(__val.Exprs, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareStarBitwiseOrMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyStarBitwiseOr __val = (PyStarBitwiseOr)xP;
            return Factory.CreatePyStarBitwiseOrMatcher(PrepareTypeMatcher(__val.BitwiseOr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareUnsupportedExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyUnsupportedExpr __val = (PyUnsupportedExpr)xP;
            // The factory receives no child matchers. Nothing below this node takes part in the
            // matcher, only the node kind enforced by the cast above.
            return Factory.CreatePyUnsupportedExprMatcher();
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareStarExprExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyStarExprExpr __val = (PyStarExprExpr)xP;
            // Expr is a single required compound child.
            return Factory.CreatePyStarExprExprMatcher(PrepareTypeMatcher(__val.Expr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareStarExprStarMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyStarExprStar __val = (PyStarExprStar)xP;
            // StarBitwiseOr is a single required compound child, as in
            // PrepareStarNameExprStarMatcher.
            return Factory.CreatePyStarExprStarMatcher(PrepareTypeMatcher(__val.StarBitwiseOr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareStarNamedExprsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyStarNamedExprs __val = (PyStarNamedExprs)xP;
            // StarNamedExpr is handled as a sequence. The trailing Comma is an optional token,
            // prepared as an atom with false.
            return Factory.CreatePyStarNamedExprsMatcher(PrepareCompoundSequenceTypeMatcher(__val.StarNamedExpr, ctxt), PrepareOptionTypeMatcher(false, __val.Comma.HasValue? PrepareAtomValueMatcher((Atom)__val.Comma.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareStarNameExprNamedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyStarNameExprNamed __val = (PyStarNameExprNamed)xP;
            return Factory.CreatePyStarNameExprNamedMatcher(PrepareTypeMatcher(__val.NamedExpr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareStarNameExprStarMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyStarNameExprStar __val = (PyStarNameExprStar)xP;
            return Factory.CreatePyStarNameExprStarMatcher(PrepareTypeMatcher(__val.StarBitwiseOr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareArgumentListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyArgumentList __val = (PyArgumentList)xP;
            // Arguments is handled as a sequence, prepared through
            // PrepareCompoundSequenceTypeMatcher.
            return Factory.CreatePyArgumentListMatcher(PrepareCompoundSequenceTypeMatcher(__val.Arguments, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareMemberAccessExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyMemberAccessExpr __val = (PyMemberAccessExpr)xP;
            // Only the Member atom is turned into a child matcher. It goes through
            // PrepareAtomValueMatcher because the property is an Atom, not a compound.
            return Factory.CreatePyMemberAccessExprMatcher(PrepareAtomValueMatcher(__val.Member, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareSubscriptExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PySubscriptExpr __val = (PySubscriptExpr)xP;
            // Subscripts is prepared as one compound child with PrepareTypeMatcher, not as a
            // sequence.
            return Factory.CreatePySubscriptExprMatcher(PrepareTypeMatcher(__val.Subscripts, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareTrailerExprSeqMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyTrailerExprSeq __val = (PyTrailerExprSeq)xP;
            // Trailers is handled as a sequence, prepared through
            // PrepareCompoundSequenceTypeMatcher.
            return Factory.CreatePyTrailerExprSeqMatcher(PrepareCompoundSequenceTypeMatcher(__val.Trailers, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareYieldExprFromMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyYieldExprFrom __val = (PyYieldExprFrom)xP;
            return Factory.CreatePyYieldExprFromMatcher(PrepareTypeMatcher(__val.Expr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareYieldExprStarMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyYieldExprStar __val = (PyYieldExprStar)xP;
            // StarExprs is optional and a compound, so it is cast to ICompound and flagged true.
            // With no value, no inner matcher is prepared.
            return Factory.CreatePyYieldExprStarMatcher(PrepareOptionTypeMatcher(true, __val.StarExprs.HasValue? PrepareTypeMatcher((ICompound)__val.StarExprs.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareDictCompMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyDictComp __val = (PyDictComp)xP;
            // Kvpair and ForIfClauses are both required compounds, taken by the factory in this
            // order.
            return Factory.CreatePyDictCompMatcher(PrepareTypeMatcher(__val.Kvpair, ctxt), PrepareTypeMatcher(__val.ForIfClauses, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareListCompMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyListComp __val = (PyListComp)xP;
            // NamedExpr and ForIfClauses are required compounds. The same shape is used by the
            // generator and set comprehension methods.
            return Factory.CreatePyListCompMatcher(PrepareTypeMatcher(__val.NamedExpr, ctxt), PrepareTypeMatcher(__val.ForIfClauses, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareSetCompMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PySetComp __val = (PySetComp)xP;
            // NamedExpr and ForIfClauses are required compounds, in the same order as in
            // PrepareListCompMatcher.
            return Factory.CreatePySetCompMatcher(PrepareTypeMatcher(__val.NamedExpr, ctxt), PrepareTypeMatcher(__val.ForIfClauses, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyList __val = (PyList)xP;
            // StarNamedExprs is optional, so a list node without it still yields a matcher, with
            // null passed for the missing part.
            return Factory.CreatePyListMatcher(PrepareOptionTypeMatcher(true, __val.StarNamedExprs.HasValue? PrepareTypeMatcher((ICompound)__val.StarNamedExprs.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PySet __val = (PySet)xP;
            // Unlike PrepareListMatcher, StarNamedExprs is required here. It is passed straight to
            // PrepareTypeMatcher rather than wrapped in an option matcher.
            return Factory.CreatePySetMatcher(PrepareTypeMatcher(__val.StarNamedExprs, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareTupleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyTuple __val = (PyTuple)xP;
            // TupleExprSeq is optional. When it is absent, null reaches PrepareOptionTypeMatcher
            // and no inner matcher is prepared.
            return Factory.CreatePyTupleMatcher(PrepareOptionTypeMatcher(true, __val.TupleExprSeq.HasValue? PrepareTypeMatcher((ICompound)__val.TupleExprSeq.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareTupleExprSeqMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyTupleExprSeq __val = (PyTupleExprSeq)xP;
            // The first StarNamedExpr is required, and the following StarNamedExprs group is an
            // optional compound. For a node without that group only one child matcher is built,
            // plus an option matcher given null.
            return Factory.CreatePyTupleExprSeqMatcher(PrepareTypeMatcher(__val.StarNamedExpr, ctxt), PrepareOptionTypeMatcher(true, __val.StarNamedExprs.HasValue? PrepareTypeMatcher((ICompound)__val.StarNamedExprs.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareDefParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyDefParameter __val = (PyDefParameter)xP;
            // Param is a compound child, unlike the Atom Name in PyParameter. Expr is optional and
            // follows the compound pattern with true.
            return Factory.CreatePyDefParameterMatcher(PrepareTypeMatcher(__val.Param, ctxt), PrepareOptionTypeMatcher(true, __val.Expr.HasValue? PrepareTypeMatcher((ICompound)__val.Expr.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyParameter __val = (PyParameter)xP;
            // Name is an Atom here, whereas PyDefParameter holds a compound Param. The optional
            // Expr is a compound, flagged true, and null when absent.
            return Factory.CreatePyParameterMatcher(PrepareAtomValueMatcher(__val.Name, ctxt), PrepareOptionTypeMatcher(true, __val.Expr.HasValue? PrepareTypeMatcher((ICompound)__val.Expr.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareParameterListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyParameterList __val = (PyParameterList)xP;
            // Parameters is handled as a sequence, prepared through
            // PrepareCompoundSequenceTypeMatcher.
            return Factory.CreatePyParameterListMatcher(PrepareCompoundSequenceTypeMatcher(__val.Parameters, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareAssignExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyAssignExpr __val = (PyAssignExpr)xP;
            return Factory.CreatePyAssignExprMatcher(PrepareTypeMatcher(__val.Expr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareBlockMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyBlock __val = (PyBlock)xP;
            // Stats is handled as a sequence, in the same way as in PrepareProgramMatcher.
            return Factory.CreatePyBlockMatcher(PrepareCompoundSequenceTypeMatcher(__val.Stats, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareColonExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyColonExpr __val = (PyColonExpr)xP;
            // Expr is the only child and is optional. The matcher is still built when it is
            // absent, with null passed for it.
            return Factory.CreatePyColonExprMatcher(PrepareOptionTypeMatcher(true, __val.Expr.HasValue? PrepareTypeMatcher((ICompound)__val.Expr.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareDecoratorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyDecorator __val = (PyDecorator)xP;
            return Factory.CreatePyDecoratorMatcher(PrepareTypeMatcher(__val.NamedExpr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareDecoratorsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyDecorators __val = (PyDecorators)xP;
            // The Decorator property is handled as a sequence through
            // PrepareCompoundSequenceTypeMatcher.
            return Factory.CreatePyDecoratorsMatcher(PrepareCompoundSequenceTypeMatcher(__val.Decorator, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareExprSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyExprSequence __val = (PyExprSequence)xP;
            // Exprs is handled as a sequence, in the same way as in PrepareExprsMatcher.
            return Factory.CreatePyExprSequenceMatcher(PrepareCompoundSequenceTypeMatcher(__val.Exprs, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareNegateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyNegate __val = (PyNegate)xP;
            // Expr is a single required compound child, as in PrepareNotMatcher.
            return Factory.CreatePyNegateMatcher(PrepareTypeMatcher(__val.Expr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareNotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyNot __val = (PyNot)xP;
            return Factory.CreatePyNotMatcher(PrepareTypeMatcher(__val.Expr, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareProgramMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PyProgram __val = (PyProgram)xP;
            // Stats is handled as a sequence, in the same way as in PrepareBlockMatcher.
            return Factory.CreatePyProgramMatcher(PrepareCompoundSequenceTypeMatcher(__val.Stats, ctxt));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareSliceColonMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PySliceColon __val = (PySliceColon)xP;
            // Each of the three slice parts is optional on its own, so any combination can occur.
            // For a node with none of them present, all three calls receive null, and the factory
            // still gets exactly three arguments in fixed positions. Swapping Expr1 and Expr2
            // would compile unchanged but bind each part to the other's position.
            return Factory.CreatePySliceColonMatcher(PrepareOptionTypeMatcher(true, __val.Expr1.HasValue? PrepareTypeMatcher((ICompound)__val.Expr1.Value, ctxt):null), PrepareOptionTypeMatcher(true, __val.Expr2.HasValue? PrepareTypeMatcher((ICompound)__val.Expr2.Value, ctxt):null), PrepareOptionTypeMatcher(true, __val.ColonExpr.HasValue? PrepareTypeMatcher((ICompound)__val.ColonExpr.Value, ctxt):null));
        }
        /// <summary>
        /// Creates a %Matcher for the given AST subtree or root node.
        /// </summary>
        /// <param name="xP">The AST subtree or node being %matched.</param>
        /// <param name="ctxt">%Prepare Context that contains the state of the %Match process.</param>
        /// <returns>The new %Matcher instance.</returns>
        public virtual IMatcher PrepareSliceExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PySliceExpr __val = (PySliceExpr)xP;
            // Expr is a single required compound child, with no optional parts, unlike
            // PrepareSliceColonMatcher.
            return Factory.CreatePySliceExprMatcher(PrepareTypeMatcher(__val.Expr, ctxt));
        }
    }
}
