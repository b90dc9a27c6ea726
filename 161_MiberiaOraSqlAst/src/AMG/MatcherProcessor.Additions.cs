/*
 * Matches Oracle view, XML-index and XML-schema syntax-tree nodes against sub-matchers, one
 * matcher class per node type. Each Match tests the node's type, then checks its properties in
 * declaration order with the property matchers given to the constructor, and returns on the first
 * failure. MultiMatchCompound threads a binding result through nested loops over each property's
 * results, so every combination of alternatives is yielded. GenerateMatchinePattern writes the
 * same structure as text: the type name and `_`, then one `@`_.Prop` :` clause per property,
 * joined by `&`.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    #region XmlObjectOrConstraint Matchers

    public partial class OraViewSpecificationMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Every property clause gets the same wrapper: open parenthesis, the `@`_.Name` :` label,
        /// then the property matcher's own pattern text, then a closing parenthesis.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            // The `_` names the node so each clause can refer to it as `_.Property`. The `: (`
            // opened here is closed by the second-to-last Append.
            builder.Append("OraViewSpecification _"); builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Sharing` :"); SharingPropMatcher.GenerateMatchinePattern(builder);
            // `&` goes only between clauses, so the last clause (Bequeath) is closed without one.
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ViewContraintOrViewType` :"); ViewContraintOrViewTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Collation` :"); CollationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Bequeath` :"); BequeathPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The two closing parentheses close the `: (` group and then the outer group, which
            // keeps the brackets balanced around the four clauses.
            builder.Append(")");
            builder.Append(")");
            
        }

        
    }
    /// <summary>
    /// Matches a node whose single property is a two-way choice and passes the chosen branch to the
    /// choice matcher's inner matcher.
    /// </summary>
    public class  OraViewXmlObjectOrConstraintsMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// The node's choice must have the same Kind as this matcher, and the same inner Matcher
        /// handles both Value1 and Value2.
        /// </summary>
        private ChoiceMatcher XmlObjectOrConstraintPropMatcher;
        public OraViewXmlObjectOrConstraintsMatcher(ChoiceMatcher XmlObjectOrConstraintPropMatcher)
        { this.XmlObjectOrConstraintPropMatcher = XmlObjectOrConstraintPropMatcher; }
        /// <summary>
        /// Returns MatchResult.Fail for any other node type, for a Kind that differs from the
        /// matcher's Kind, and for a Kind other than 1 or 2.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is OraViewXmlObjectOrConstraints _n)
            {
                // Starts from a successful empty result so that Combine can add the branch's
                // result to it.
                IMatchResult matchResult = new MatchResult(true);
                // The last `else return MatchResult.Fail` belongs to this Kind comparison, because
                // the inner if/else-if chain already ends with its own else.
                if (_n.XmlObjectOrConstraint.Kind == XmlObjectOrConstraintPropMatcher.Kind)
                    if (_n.XmlObjectOrConstraint.Kind == 1)
                    { IMatchResult _matchResult = XmlObjectOrConstraintPropMatcher.Matcher.MatchCompound(_n.XmlObjectOrConstraint.Value1); if (!_matchResult.Success) return _matchResult; matchResult = matchResult.Combine(_matchResult); }
                    else if (_n.XmlObjectOrConstraint.Kind == 2)
                    { IMatchResult _matchResult = XmlObjectOrConstraintPropMatcher.Matcher.MatchCompound(_n.XmlObjectOrConstraint.Value2); if (!_matchResult.Success) return _matchResult; matchResult = matchResult.Combine(_matchResult); }
                    else return MatchResult.Fail;
                else return MatchResult.Fail;
                // Reached only after the chosen branch has matched.
                return matchResult;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// The lazy, multi-result form of Match: each result yielded by the inner matcher for the
        /// chosen branch is yielded again, starting from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            // When the type or the Kind does not fit, nothing is yielded. An empty sequence plays
            // the part of the Fail that Match returns.
            if (compound is OraViewXmlObjectOrConstraints _n)
                if (_n.XmlObjectOrConstraint.Kind == XmlObjectOrConstraintPropMatcher.Kind)
                    if (_n.XmlObjectOrConstraint.Kind == 1)
                        foreach (IMatchResult _bs in XmlObjectOrConstraintPropMatcher.Matcher.MultiMatchCompound(_n.XmlObjectOrConstraint.Value1, bs, ctxt))
                        { bs = _bs; yield return bs; }
                    else if (_n.XmlObjectOrConstraint.Kind == 2)
                        foreach (IMatchResult _bs in XmlObjectOrConstraintPropMatcher.Matcher.MultiMatchCompound(_n.XmlObjectOrConstraint.Value2, bs, ctxt))
                        { bs = _bs; yield return bs; }
        }
        /// <summary>
        /// Produces `(OraViewXmlObjectOrConstraints _: ((@`_.XmlObjectOrConstraint` :P)))`, where P
        /// is the choice matcher's own pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraViewXmlObjectOrConstraints _"); builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.XmlObjectOrConstraint` :"); XmlObjectOrConstraintPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            
        }
    }
/// <summary>
/// Matches a node with an optional XMLSchemaSpec, an Id atom and a DefaultOrExpr choice, checked in
/// that order.
/// </summary>
public class OraViewXmlTypeMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Each OptionMatcher says whether the pattern expects the property (Specified) and, if so,
        /// the Matcher to use for it.
        /// </summary>
        private OptionMatcher XMLSchemaSpecPropMatcher;
        private IMatcher IdPropMatcher;
        /// <summary>
        /// Choice branch 1 is matched as an atom and branch 2 as a compound.
        /// </summary>
        private ChoiceMatcher DefaultOrExprPropMatcher;
        public OraViewXmlTypeMatcher(OptionMatcher XMLSchemaSpecPropMatcher, IMatcher IdPropMatcher, ChoiceMatcher DefaultOrExprPropMatcher)
        {
            this.XMLSchemaSpecPropMatcher = XMLSchemaSpecPropMatcher;
            this.IdPropMatcher = IdPropMatcher;
            this.DefaultOrExprPropMatcher = DefaultOrExprPropMatcher;
        }
        /// <summary>
        /// Each step combines its result into matchResult and stops at the first failure. The
        /// returned result is the combination of all three property matches.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is OraViewXmlType _n)
            {
                IMatchResult matchResult = new MatchResult(true);
                IMatchResult _matchResult;
                // The option rule is that the node's value and the pattern must agree on whether
                // it is present. If both have it, the sub-matcher decides. If neither has it, the
                // step succeeds. If only one has it, for example the node has a schema spec but
                // the pattern leaves it unspecified, the step fails.
                if(_n.XMLSchemaSpec.HasValue && XMLSchemaSpecPropMatcher.Specified)
                    _matchResult = XMLSchemaSpecPropMatcher.Matcher.MatchCompound(_n.XMLSchemaSpec.Value);
                else if (!_n.XMLSchemaSpec.HasValue && !XMLSchemaSpecPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                // Only the return is conditional. The Combine on the same line runs whenever the
                // step succeeded.
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // Id is always present on the node, so it is matched directly as an atom, with no
                // option check.
                _matchResult = IdPropMatcher.MatchAtom(_n.Id);
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // The same dangling-else pairing as in the choice matcher above applies: the final
                // else answers a Kind mismatch, and the one before it answers a Kind other than 1
                // or 2.
                if (_n.DefaultOrExpr.Kind == DefaultOrExprPropMatcher.Kind)
                if (_n.DefaultOrExpr.Kind == 1)
                        _matchResult = DefaultOrExprPropMatcher.Matcher.MatchAtom(_n.DefaultOrExpr.Value1);
                    else if (_n.DefaultOrExpr.Kind == 2)
                        _matchResult = DefaultOrExprPropMatcher.Matcher.MatchCompound(_n.DefaultOrExpr.Value2);
                    else return MatchResult.Fail;
                else return MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                return matchResult;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Each level of nesting takes one result from the previous property and feeds it as the
        /// starting bindings to the next. Each full path through the loops yields one result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is OraViewXmlType _n)
            {
                IEnumerable<IMatchResult> _e;
                // With no schema spec on either side, the single current binding passes through
                // unchanged, so the later loops still run once.
                if(_n.XMLSchemaSpec.HasValue && XMLSchemaSpecPropMatcher.Specified)
                	_e = XMLSchemaSpecPropMatcher.Matcher.MultiMatchCompound(_n.XMLSchemaSpec.Value, bs, ctxt);
				else if (!_n.XMLSchemaSpec.HasValue && !XMLSchemaSpecPropMatcher.Specified)
                	_e = MatchResult.SingleElementSequence(bs);
                else
                	yield break;
                // bs is overwritten with each outer result before the inner matchers run. A later
                // outer iteration therefore starts from its own binding and not from the last
                // inner one.
                foreach(IMatchResult _bs in _e)
                	{bs = _bs;
                // _e is reused for the next property's sequence. Each nested foreach has already
                // taken its own enumerator from the previous value, so the reassignment does not
                // disturb the loop that is running.
                _e = IdPropMatcher.MultiMatchAtom(_n.Id, bs, ctxt);
                
                    foreach(IMatchResult __bs in _e)
                	{bs = __bs;
                // The node's choice Kind is the same on every pass, so a mismatch stops the whole
                // sequence on the first pass, before any result has been yielded.
                if (_n.DefaultOrExpr.Kind == DefaultOrExprPropMatcher.Kind)
                if (_n.DefaultOrExpr.Kind == 1)
                        _e = DefaultOrExprPropMatcher.Matcher.MultiMatchAtom(_n.DefaultOrExpr.Value1, bs, ctxt);
                    else if (_n.DefaultOrExpr.Kind == 2)
                        _e = DefaultOrExprPropMatcher.Matcher.MultiMatchCompound(_n.DefaultOrExpr.Value2, bs, ctxt);
                    else yield break;
                else yield break;
                foreach(IMatchResult ___bs in _e)
                	{bs = ___bs;
                // Results multiply: if the schema spec yields 2 bindings, Id yields 1 for each and
                // DefaultOrExpr yields 3 for each, then 2 × 1 × 3 = 6 results are yielded.
                yield return bs;
            }
            }
}}
        }
        /// <summary>
        /// Writes three `&amp;`-joined clauses in the same order that Match checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraViewXmlType _"); builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.XMLSchemaSpec` :"); XMLSchemaSpecPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Id` :"); IdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DefaultOrExpr` :"); DefaultOrExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            
        }
    }
    /// <summary>
    /// Matches an XML index clause node whose five properties are all optional. Xdb and Dot are
    /// atoms, and the three clause properties are compounds.
    /// </summary>
    public class OraXMLIndexClauseMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Each field is used with the present/absent rule: the node's HasValue must equal the
        /// OptionMatcher's Specified.
        /// </summary>
        private OptionMatcher XdbPropMatcher;  private OptionMatcher DotPropMatcher;
        private OptionMatcher LocalXMLIndexClausePropMatcher;  private OptionMatcher ParallelClausePropMatcher;
        private OptionMatcher XMLIndexParameterClausePropMatcher;
        public OraXMLIndexClauseMatcher(OptionMatcher XdbPropMatcher, OptionMatcher DotPropMatcher, OptionMatcher LocalXMLIndexClausePropMatcher, OptionMatcher ParallelClausePropMatcher, OptionMatcher XMLIndexParameterClausePropMatcher)
        {
            this.XdbPropMatcher = XdbPropMatcher;
            this.DotPropMatcher = DotPropMatcher;
            this.LocalXMLIndexClausePropMatcher = LocalXMLIndexClausePropMatcher;
            this.ParallelClausePropMatcher = ParallelClausePropMatcher;
            this.XMLIndexParameterClausePropMatcher = XMLIndexParameterClausePropMatcher;
        }
        /// <summary>
        /// The five option checks run in sequence, and the first one that fails is returned as the
        /// result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is OraXMLIndexClause _n)
            {
                IMatchResult matchResult = new MatchResult(true);
                IMatchResult _matchResult;
                // Example: with Xdb absent on the node but specified in the pattern, this step
                // produces Fail and the method returns at once, without checking Dot or the later
                // properties.
                if(_n.Xdb.HasValue && XdbPropMatcher.Specified)
                    _matchResult = XdbPropMatcher.Matcher.MatchAtom(_n.Xdb.Value);
                else if (!_n.Xdb.HasValue && !XdbPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // Dot is an atom, so it goes through MatchAtom.
                if(_n.Dot.HasValue && DotPropMatcher.Specified)
                    _matchResult = DotPropMatcher.Matcher.MatchAtom(_n.Dot.Value);
                else if (!_n.Dot.HasValue && !DotPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // LocalXMLIndexClause, ParallelClause and XMLIndexParameterClause are compounds
                // and go through MatchCompound.
                if(_n.LocalXMLIndexClause.HasValue && LocalXMLIndexClausePropMatcher.Specified)
                    _matchResult = LocalXMLIndexClausePropMatcher.Matcher.MatchCompound(_n.LocalXMLIndexClause.Value);
                else if (!_n.LocalXMLIndexClause.HasValue && !LocalXMLIndexClausePropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                if(_n.ParallelClause.HasValue && ParallelClausePropMatcher.Specified)
                    _matchResult = ParallelClausePropMatcher.Matcher.MatchCompound(_n.ParallelClause.Value);
                else if (!_n.ParallelClause.HasValue && !ParallelClausePropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                if(_n.XMLIndexParameterClause.HasValue && XMLIndexParameterClausePropMatcher.Specified)
                    _matchResult = XMLIndexParameterClausePropMatcher.Matcher.MatchCompound(_n.XMLIndexParameterClause.Value);
                else if (!_n.XMLIndexParameterClause.HasValue && !XMLIndexParameterClausePropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // Reached only after all five properties have passed. The result holds every
                // step's contribution through Combine.
                return matchResult;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Five nested loops, one per property in the same order as Match. An
        /// absent-and-unspecified property contributes one pass-through binding through
        /// MatchResult.SingleElementSequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is OraXMLIndexClause _n)
            {
                IEnumerable<IMatchResult> _e;
                // A present/absent mismatch on the first property ends the sequence with nothing
                // yielded.
                if(_n.Xdb.HasValue && XdbPropMatcher.Specified)
                	_e = XdbPropMatcher.Matcher.MultiMatchAtom(_n.Xdb.Value, bs, ctxt);
				else if (!_n.Xdb.HasValue && !XdbPropMatcher.Specified)
                	_e = MatchResult.SingleElementSequence(bs);
                else
                	yield break;
                foreach(IMatchResult _bs in _e)
                	{bs = _bs;
                if(_n.Dot.HasValue && DotPropMatcher.Specified)
                	_e = DotPropMatcher.Matcher.MultiMatchAtom(_n.Dot.Value, bs, ctxt);
                else if (!_n.Dot.HasValue && !DotPropMatcher.Specified)
                	_e = MatchResult.SingleElementSequence(bs);
                else break;
                // Each deeper loop starts from the binding produced by the loop that encloses it.
                foreach(IMatchResult __bs in _e)
                	{bs = __bs;
                if(_n.LocalXMLIndexClause.HasValue && LocalXMLIndexClausePropMatcher.Specified)
                	_e = LocalXMLIndexClausePropMatcher.Matcher.MultiMatchCompound(_n.LocalXMLIndexClause.Value, bs, ctxt);
				else if (!_n.LocalXMLIndexClause.HasValue && !LocalXMLIndexClausePropMatcher.Specified)
                	_e = MatchResult.SingleElementSequence(bs);
                else
                	yield break;
                foreach(IMatchResult ___bs in _e)
                	{bs = ___bs;
                if(_n.ParallelClause.HasValue && ParallelClausePropMatcher.Specified)
                	_e = ParallelClausePropMatcher.Matcher.MultiMatchCompound(_n.ParallelClause.Value, bs, ctxt);
				else if (!_n.ParallelClause.HasValue && !ParallelClausePropMatcher.Specified)
                	_e = MatchResult.SingleElementSequence(bs);
                else
                	yield break;
                foreach(IMatchResult ____bs in _e)
                	{bs = ____bs;
                if(_n.XMLIndexParameterClause.HasValue && XMLIndexParameterClausePropMatcher.Specified)
                	_e = XMLIndexParameterClausePropMatcher.Matcher.MultiMatchCompound(_n.XMLIndexParameterClause.Value, bs, ctxt);
				else if (!_n.XMLIndexParameterClause.HasValue && !XMLIndexParameterClausePropMatcher.Specified)
                	_e = MatchResult.SingleElementSequence(bs);
                else
                	yield break;
                foreach(IMatchResult _____bs in _e)
                	{bs = _____bs;
                // One result is yielded for each combination of alternatives across all five
                // properties.
                yield return bs;
            }
            }
            }
            }
}}
        }
        /// <summary>
        /// The five clauses are written in the same order as the checks in Match.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraXMLIndexClause _"); builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Xdb` :"); XdbPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Dot` :"); DotPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LocalXMLIndexClause` :"); LocalXMLIndexClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ParallelClause` :"); ParallelClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")"); builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.XMLIndexParameterClause` :"); XMLIndexParameterClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            
        }
    }

    #endregion XmlObjectOrConstraint Matchers


    #region XMLSchemaSpec Matchers

    /// <summary>
    /// Matches a schema node by its one required XmlSchemaURL property.
    /// </summary>
    public class OraXmlSchemaMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// The URL is passed to MatchCompound, so it is matched as a compound.
        /// </summary>
        private IMatcher XmlSchemaURLPropMatcher;
        public OraXmlSchemaMatcher(IMatcher XmlSchemaURLPropMatcher)
        {
            this.XmlSchemaURLPropMatcher = XmlSchemaURLPropMatcher;
        }
        /// <summary>
        /// Fails on any other node type. Otherwise it returns the URL match, combined into a
        /// successful starting result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is OraXmlSchema _n)
            {
                IMatchResult matchResult = new MatchResult(true);
                IMatchResult _matchResult;
                // There is no option check because the property is not optional.
                _matchResult = XmlSchemaURLPropMatcher.MatchCompound(_n.XmlSchemaURL);
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                return matchResult;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Yields each result of the URL matcher, starting from currBs. If the node is of another
        /// type, nothing is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is OraXmlSchema _n)
            {
                // The assignment to bs before the yield keeps the same threading shape as the
                // multi-property matchers, even though there is only one property here.
                foreach(IMatchResult _bs in XmlSchemaURLPropMatcher.MultiMatchCompound(_n.XmlSchemaURL, bs, ctxt))
                	{bs = _bs;
                yield return bs;
            }
            }
        }
        /// <summary>
        /// Produces `(OraXmlSchema _: ((@`_.XmlSchemaURL` :P)))`, with no `&amp;` because there is
        /// only one clause.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraXmlSchema _"); builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.XmlSchemaURL` :"); XmlSchemaURLPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            
        }
    }
    public partial class OraXMLSchemaSpecMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Seven optional properties, each paired with an OptionMatcher. Element is matched as an
        /// atom and the rest as compounds.
        /// </summary>
        private OptionMatcher XMLSchemaPropMatcher;  private OptionMatcher ElementPropMatcher;
        private OptionMatcher ElementItemPropMatcher;  private OptionMatcher StoreAllPropMatcher;
        private OptionMatcher NonSchemaPropMatcher;  private OptionMatcher AnySchemaPropMatcher;
        private OptionMatcher IdPropMatcher;
        public OraXMLSchemaSpecMatcher(OptionMatcher XMLSchemaPropMatcher, OptionMatcher ElementPropMatcher, OptionMatcher ElementItemPropMatcher, OptionMatcher StoreAllPropMatcher, OptionMatcher NonSchemaPropMatcher, OptionMatcher AnySchemaPropMatcher, OptionMatcher IdPropMatcher)
        {
            this.XMLSchemaPropMatcher = XMLSchemaPropMatcher;
            this.ElementPropMatcher = ElementPropMatcher;
            this.ElementItemPropMatcher = ElementItemPropMatcher;
            this.StoreAllPropMatcher = StoreAllPropMatcher;
            this.NonSchemaPropMatcher = NonSchemaPropMatcher;
            this.AnySchemaPropMatcher = AnySchemaPropMatcher;
            this.IdPropMatcher = IdPropMatcher;
        }
        /// <summary>
        /// Checks the seven properties in constructor order with the present/absent rule and
        /// returns the first failure.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is OraXMLSchemaSpec _n)
            {
                IMatchResult matchResult = new MatchResult(true);
                IMatchResult _matchResult;
                // If the node has a schema but the pattern does not specify one, or the other way
                // round, this step fails before any other property is looked at.
                if(_n.XMLSchema.HasValue && XMLSchemaPropMatcher.Specified)
                    _matchResult = XMLSchemaPropMatcher.Matcher.MatchCompound(_n.XMLSchema.Value);
                else if (!_n.XMLSchema.HasValue && !XMLSchemaPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // Element is the only atom among the seven properties.
                if(_n.Element.HasValue && ElementPropMatcher.Specified)
                    _matchResult = ElementPropMatcher.Matcher.MatchAtom(_n.Element.Value);
                else if (!_n.Element.HasValue && !ElementPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                if(_n.ElementItem.HasValue && ElementItemPropMatcher.Specified)
                    _matchResult = ElementItemPropMatcher.Matcher.MatchCompound(_n.ElementItem.Value);
                else if (!_n.ElementItem.HasValue && !ElementItemPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                if(_n.StoreAll.HasValue && StoreAllPropMatcher.Specified)
                    _matchResult = StoreAllPropMatcher.Matcher.MatchCompound(_n.StoreAll.Value);
                else if (!_n.StoreAll.HasValue && !StoreAllPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                if(_n.NonSchema.HasValue && NonSchemaPropMatcher.Specified)
                    _matchResult = NonSchemaPropMatcher.Matcher.MatchCompound(_n.NonSchema.Value);
                else if (!_n.NonSchema.HasValue && !NonSchemaPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                if(_n.AnySchema.HasValue && AnySchemaPropMatcher.Specified)
                    _matchResult = AnySchemaPropMatcher.Matcher.MatchCompound(_n.AnySchema.Value);
                else if (!_n.AnySchema.HasValue && !AnySchemaPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // Id is optional here. In the view XML type matcher above, Id is a required atom.
                if(_n.Id.HasValue && IdPropMatcher.Specified)
                    _matchResult = IdPropMatcher.Matcher.MatchCompound(_n.Id.Value);
                else if (!_n.Id.HasValue && !IdPropMatcher.Specified)
                    _matchResult = new MatchResult(true);
                else
                    _matchResult = MatchResult.Fail;
                if (!_matchResult.Success)
                    return _matchResult; matchResult = matchResult.Combine(_matchResult);
                // Success needs all seven steps to pass. For example, a node with only StoreAll
                // present matches only a pattern whose StoreAll is the only Specified option and
                // whose StoreAll sub-matcher accepts the value.
                return matchResult;
            }
            // Any other node type fails at once, without any property being checked.
            return MatchResult.Fail;
        }
    }

    #endregion XMLSchemaSpec Matchers
}
