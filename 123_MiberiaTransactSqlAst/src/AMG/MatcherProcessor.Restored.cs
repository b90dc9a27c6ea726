// The matcher classes that ASTMatcherFactory creates but that no file of the first commit declares (and the
// missing halves - fields, constructor, Match, MultiMatchCompound, GenerateMatchinePattern - of partial
// matcher classes whose other half is here). Written from their callers: each takes the member matchers of
// its factory method, in order, and matches the node's members of the same names the way the generated
// matchers beside it do.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>Matches TSqlCreateIndexKind nodes: the node's type, then Primary, Xml, Spatial.</summary>
        public partial class TSqlCreateIndexKindMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher field pairs a Specified flag with an inner Matcher. Match and
            /// MultiMatchCompound call the inner Matcher only when Specified is true. An
            /// unspecified option requires the node's member to be absent.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PrimaryPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher XmlPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SpatialPropMatcher;

            /// <summary>
            /// Arguments are stored by position, and members are matched and printed in the same
            /// order: Primary, Xml, Spatial. All three parameters share one type, so swapping two
            /// of them still compiles but attaches each matcher to the wrong member.
            /// </summary>
            public TSqlCreateIndexKindMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PrimaryPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher XmlPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SpatialPropMatcher)
            {
                this.PrimaryPropMatcher = PrimaryPropMatcher;
                this.XmlPropMatcher = XmlPropMatcher;
                this.SpatialPropMatcher = SpatialPropMatcher;
            }

            /// <summary>
            /// Returns the first failing sub-result as it is, with nothing from the members already
            /// matched. On success, the result is a starting success combined with each member's
            /// result in turn.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at once, before any member matcher runs.
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlCreateIndexKind typedCompound)
                    return MatchResult.Fail;
                // The seed is a plain success, so Combine always has a left operand, even when all
                // three members are absent and unspecified.
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // Each optional member follows a three-way rule. If the value is present and the
                // matcher is specified, the value is matched as an atom. If the value is absent
                // and the matcher is unspecified, the member succeeds and adds nothing. Either
                // mismatch fails. Example: Primary is absent while PrimaryPropMatcher.Specified is
                // true, so the result is Fail and Xml and Spatial are never examined.
                if (typedCompound.Primary.HasValue && PrimaryPropMatcher.Specified)
                    subres = PrimaryPropMatcher.Matcher.MatchAtom(typedCompound.Primary.Value);
                else if (!typedCompound.Primary.HasValue && !PrimaryPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                // The early return skips all later members, so member order decides which failure
                // the caller sees.
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Xml follows the same three-way rule as Primary, using its own value and its own
                // option matcher.
                if (typedCompound.Xml.HasValue && XmlPropMatcher.Specified)
                    subres = XmlPropMatcher.Matcher.MatchAtom(typedCompound.Xml.Value);
                else if (!typedCompound.Xml.HasValue && !XmlPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Spatial is the last member. If it passes, ret holds the combination of all three
                // sub-results.
                if (typedCompound.Spatial.HasValue && SpatialPropMatcher.Specified)
                    subres = SpatialPropMatcher.Matcher.MatchAtom(typedCompound.Spatial.Value);
                else if (!typedCompound.Spatial.HasValue && !SpatialPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Lazily yields every way this node can match, starting from the binding state currBs,
            /// with one stage per member. Each stage maps every state from the previous stage to
            /// zero or more new states, so the output multiplies the alternatives of the members.
            /// Example: Primary yields two states for currBs, Xml yields one for each of them, and
            /// Spatial is absent and unspecified, so two results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // A node of the wrong type yields an empty sequence rather than a failed result,
                // so the caller simply sees no matches.
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlCreateIndexKind typedCompound)
                    yield break;
                // A one-element sequence holding currBs lets the first member be chained with
                // SelectMany in the same way as every later member.
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // A present, specified member extends bs through MultiMatchAtom. An absent,
                // unspecified member passes bs through unchanged. A mismatch maps bs to
                // EmptyEnumerable, which drops only that branch and leaves the other branches
                // untouched.
                var results1 = results0.SelectMany(bs => typedCompound.Primary.HasValue && PrimaryPropMatcher.Specified ? PrimaryPropMatcher.Matcher.MultiMatchAtom(typedCompound.Primary.Value, bs, ctxt) : !typedCompound.Primary.HasValue && !PrimaryPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Xml.HasValue && XmlPropMatcher.Specified ? XmlPropMatcher.Matcher.MultiMatchAtom(typedCompound.Xml.Value, bs, ctxt) : !typedCompound.Xml.HasValue && !XmlPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.Spatial.HasValue && SpatialPropMatcher.Specified ? SpatialPropMatcher.Matcher.MultiMatchAtom(typedCompound.Spatial.Value, bs, ctxt) : !typedCompound.Spatial.HasValue && !SpatialPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // Because this method is an iterator, no member matcher runs until the caller
                // enumerates. Enumerating twice runs the whole chain twice.
                foreach (var result in results3)
                    yield return result;
            }

            /// <summary>
            /// Writes a text form of this matcher. The node type is bound to _, then each member
            /// becomes a parenthesised group that names it as @`_.Member` and is followed by that
            /// member matcher's own text. Groups are joined by &amp;, and everything is wrapped in
            /// parentheses. Groups appear in the same member order that Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCreateIndexKind _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Primary` :");
                this.PrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // An & is written only between groups, never before the first group or after the
                // last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Xml` :");
                this.XmlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Spatial` :");
                this.SpatialPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the parenthesis opened after the colon and the
                // outermost opening parenthesis.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TSqlCreateIndex nodes: the node's type, then Properties, ClusteredNonClustered, Columnstore, IndexName, IndexDefinition, IndexOption.</summary>
        public partial class TSqlCreateIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches six members in order. Properties, ClusteredNonClustered and IndexName are
            /// optional compounds, Columnstore is an optional atom, IndexDefinition is always
            /// matched, and IndexOption goes to a matcher that takes a number along with the value.
            /// The first failing member ends the match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlCreateIndex typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // Properties follows the three-way optional rule. Its value is a compound node, so
                // the inner matcher's MatchCompound is called instead of MatchAtom.
                if (typedCompound.Properties.HasValue && PropertiesPropMatcher.Specified)
                    subres = PropertiesPropMatcher.Matcher.MatchCompound(typedCompound.Properties.Value);
                else if (!typedCompound.Properties.HasValue && !PropertiesPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ClusteredNonClustered.HasValue && ClusteredNonClusteredPropMatcher.Specified)
                    subres = ClusteredNonClusteredPropMatcher.Matcher.MatchCompound(typedCompound.ClusteredNonClustered.Value);
                else if (!typedCompound.ClusteredNonClustered.HasValue && !ClusteredNonClusteredPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Columnstore is the only optional member of this node whose value is matched as
                // an atom.
                if (typedCompound.Columnstore.HasValue && ColumnstorePropMatcher.Specified)
                    subres = ColumnstorePropMatcher.Matcher.MatchAtom(typedCompound.Columnstore.Value);
                else if (!typedCompound.Columnstore.HasValue && !ColumnstorePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.IndexName.HasValue && IndexNamePropMatcher.Specified)
                    subres = IndexNamePropMatcher.Matcher.MatchCompound(typedCompound.IndexName.Value);
                else if (!typedCompound.IndexName.HasValue && !IndexNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // IndexDefinition has no presence test, so its matcher runs for every
                // TSqlCreateIndex node. The field must therefore be set, or this call throws.
                subres = IndexDefinitionPropMatcher.MatchCompound(typedCompound.IndexDefinition);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // IndexOption is passed to Match with 0 as the first argument. MultiMatch below
                // receives the same 0, so both forms see the member the same way.
                subres = IndexOptionPropMatcher.Match(0, typedCompound.IndexOption);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Chains six stages in the same member order as Match. An empty stage result ends that
            /// branch, so results6 holds only the states that survived all six members.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlCreateIndex typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Properties.HasValue && PropertiesPropMatcher.Specified ? PropertiesPropMatcher.Matcher.MultiMatchCompound(typedCompound.Properties.Value, bs, ctxt) : !typedCompound.Properties.HasValue && !PropertiesPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.ClusteredNonClustered.HasValue && ClusteredNonClusteredPropMatcher.Specified ? ClusteredNonClusteredPropMatcher.Matcher.MultiMatchCompound(typedCompound.ClusteredNonClustered.Value, bs, ctxt) : !typedCompound.ClusteredNonClustered.HasValue && !ClusteredNonClusteredPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.Columnstore.HasValue && ColumnstorePropMatcher.Specified ? ColumnstorePropMatcher.Matcher.MultiMatchAtom(typedCompound.Columnstore.Value, bs, ctxt) : !typedCompound.Columnstore.HasValue && !ColumnstorePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.IndexName.HasValue && IndexNamePropMatcher.Specified ? IndexNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.IndexName.Value, bs, ctxt) : !typedCompound.IndexName.HasValue && !IndexNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // Required members skip the presence test: every incoming state goes straight to
                // the member matcher.
                var results5 = results4.SelectMany(bs => IndexDefinitionPropMatcher.MultiMatchCompound(typedCompound.IndexDefinition, bs, ctxt));
                var results6 = results5.SelectMany(bs => IndexOptionPropMatcher.MultiMatch(0, typedCompound.IndexOption, bs, ctxt));
                foreach (var result in results6)
                    yield return result;
            }

            /// <summary>
            /// Prints the six member groups in the order Match tests them. Adding or reordering a
            /// member means changing Match, MultiMatchCompound and this method together to keep
            /// them in step.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCreateIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ClusteredNonClustered` :");
                this.ClusteredNonClusteredPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columnstore` :");
                this.ColumnstorePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexDefinition` :");
                this.IndexDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexOption` :");
                this.IndexOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TSqlIncludeColumns nodes: the node's type, then ColumnNameList.</summary>
        public partial class TSqlIncludeColumnsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ColumnNameList is required, so its matcher is a plain IMatcher with no Specified
            /// flag.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher ColumnNameListPropMatcher;

            public TSqlIncludeColumnsMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnNameListPropMatcher)
            {
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
            }

            /// <summary>
            /// With one required member, the result is either the seed success combined with the
            /// ColumnNameList result, or that result itself when it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlIncludeColumns typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // There is no presence test: the member matcher always runs on ColumnNameList.
                subres = ColumnNameListPropMatcher.MatchCompound(typedCompound.ColumnNameList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// A single stage: every state that ColumnNameListPropMatcher yields for currBs is
            /// passed on unchanged. An empty result from it means no matches for the node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlIncludeColumns typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnNameListPropMatcher.MultiMatchCompound(typedCompound.ColumnNameList, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Output is "(TSqlIncludeColumns _: ((@`_.ColumnNameList` :", then the member
            /// matcher's text, then ")))". No &amp; is written because there is only one group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlIncludeColumns _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNameList` :");
                this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TSqlIndexUsingClause nodes: the node's type, then Xml, Index, Name, For, Value, Path, Property.</summary>
        public partial class TSqlIndexUsingClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Six of the seven members are optional atoms held as OptionMatcher. Name alone is a
            /// required compound held as a plain IMatcher.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher XmlPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IndexPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ForPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PropertyPropMatcher;

            /// <summary>
            /// Arguments must come in member order: Xml, Index, Name, For, Value, Path, Property.
            /// Name, the third, is the only parameter whose type differs, so a misplaced option
            /// argument still compiles.
            /// </summary>
            public TSqlIndexUsingClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher XmlPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IndexPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ForPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PropertyPropMatcher)
            {
                this.XmlPropMatcher = XmlPropMatcher;
                this.IndexPropMatcher = IndexPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.PathPropMatcher = PathPropMatcher;
                this.PropertyPropMatcher = PropertyPropMatcher;
            }

            /// <summary>
            /// Matches seven members in order and stops at the first failure. Example: if Xml and
            /// Index pass but Name fails, Name's result is returned and For through Property are
            /// never tested.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlIndexUsingClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Xml.HasValue && XmlPropMatcher.Specified)
                    subres = XmlPropMatcher.Matcher.MatchAtom(typedCompound.Xml.Value);
                else if (!typedCompound.Xml.HasValue && !XmlPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Index.HasValue && IndexPropMatcher.Specified)
                    subres = IndexPropMatcher.Matcher.MatchAtom(typedCompound.Index.Value);
                else if (!typedCompound.Index.HasValue && !IndexPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Name sits between optional members but is required, so MatchCompound runs on it
                // with no presence test.
                subres = NamePropMatcher.MatchCompound(typedCompound.Name);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.For.HasValue && ForPropMatcher.Specified)
                    subres = ForPropMatcher.Matcher.MatchAtom(typedCompound.For.Value);
                else if (!typedCompound.For.HasValue && !ForPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // In typedCompound.Value.Value, the first Value is the node's member and the
                // second unwraps the present value.
                if (typedCompound.Value.HasValue && ValuePropMatcher.Specified)
                    subres = ValuePropMatcher.Matcher.MatchAtom(typedCompound.Value.Value);
                else if (!typedCompound.Value.HasValue && !ValuePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Path.HasValue && PathPropMatcher.Specified)
                    subres = PathPropMatcher.Matcher.MatchAtom(typedCompound.Path.Value);
                else if (!typedCompound.Path.HasValue && !PathPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Property is the last member. If it passes, ret holds the combination of all
                // seven sub-results.
                if (typedCompound.Property.HasValue && PropertyPropMatcher.Specified)
                    subres = PropertyPropMatcher.Matcher.MatchAtom(typedCompound.Property.Value);
                else if (!typedCompound.Property.HasValue && !PropertyPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Seven stages in the same member order as Match. Example: if every optional member is
            /// absent with an unspecified matcher, each of those stages passes its state through,
            /// so the result count equals what NamePropMatcher yields for currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.Transact.Sql.Ast.TSqlIndexUsingClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Xml.HasValue && XmlPropMatcher.Specified ? XmlPropMatcher.Matcher.MultiMatchAtom(typedCompound.Xml.Value, bs, ctxt) : !typedCompound.Xml.HasValue && !XmlPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Index.HasValue && IndexPropMatcher.Specified ? IndexPropMatcher.Matcher.MultiMatchAtom(typedCompound.Index.Value, bs, ctxt) : !typedCompound.Index.HasValue && !IndexPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // The Name stage has no presence test. Each state reaching it goes to
                // NamePropMatcher.MultiMatchCompound, which may widen or empty the branch.
                var results3 = results2.SelectMany(bs => NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs, ctxt));
                var results4 = results3.SelectMany(bs => typedCompound.For.HasValue && ForPropMatcher.Specified ? ForPropMatcher.Matcher.MultiMatchAtom(typedCompound.For.Value, bs, ctxt) : !typedCompound.For.HasValue && !ForPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => typedCompound.Value.HasValue && ValuePropMatcher.Specified ? ValuePropMatcher.Matcher.MultiMatchAtom(typedCompound.Value.Value, bs, ctxt) : !typedCompound.Value.HasValue && !ValuePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results6 = results5.SelectMany(bs => typedCompound.Path.HasValue && PathPropMatcher.Specified ? PathPropMatcher.Matcher.MultiMatchAtom(typedCompound.Path.Value, bs, ctxt) : !typedCompound.Path.HasValue && !PathPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results7 = results6.SelectMany(bs => typedCompound.Property.HasValue && PropertyPropMatcher.Specified ? PropertyPropMatcher.Matcher.MultiMatchAtom(typedCompound.Property.Value, bs, ctxt) : !typedCompound.Property.HasValue && !PropertyPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results7)
                    yield return result;
            }

            /// <summary>
            /// Prints seven member groups joined by &amp;, in the same order as Match and
            /// MultiMatchCompound. Name's group is printed from the plain IMatcher, and the other
            /// six come from their OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlIndexUsingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Xml` :");
                this.XmlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                this.IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.For` :");
                this.ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Path` :");
                this.PathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Property` :");
                this.PropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
