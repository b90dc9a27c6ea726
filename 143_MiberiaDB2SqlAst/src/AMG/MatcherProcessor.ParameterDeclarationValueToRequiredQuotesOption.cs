/*
 * Matchers for a group of DB2 SQL syntax-tree node types, one nested class per node type, all
 * sharing one pattern. Each matcher first checks the node's runtime type, then hands each property
 * to a child matcher it holds. Match returns one combined result and stops at the first property
 * that fails. MultiMatchCompound is an iterator that nests one loop per property and passes the
 * running result from level to level, so later properties are matched against what earlier ones
 * produced; it yields one result per full combination. GenerateMatchinePattern writes a text
 * pattern for the node by wrapping the patterns that each child matcher appends for its property.
 */
#pragma warning disable RS0016 // Add public types and members to the declared API
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast.AMG;



#region MatcherProcessor
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    #region Db2ParameterDeclarationValueMatcher
    public partial class Db2ParameterDeclarationValueMatcher : BaseTypeMatcher
    {
        #region Methods
        /// <summary>
        /// Checks the properties in a fixed order: ParameterMode, Name, ColumnType, DefaultClause.
        /// The first failing check's own result is returned as is, and later properties are not
        /// examined. A node of any other type gets MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2ParameterDeclarationValue)
            {
                Db2ParameterDeclarationValue element = ((Db2ParameterDeclarationValue)compound);

                // Starts from a successful result so that each property's result can be combined
                // into it in turn.
                rslt = new MatchResult(true);

                IMatchResult localRslt;

                // Optional property rule: when the value is present and a matcher is specified,
                // the child decides; when exactly one of the two is present, matching fails; when
                // both are absent, it succeeds. For example, a node with no ParameterMode matched
                // by a matcher whose ParameterModePropMatcher is not Specified passes this step. A
                // node that has a mode passes only if that matcher is Specified and accepts the
                // mode.
                if (element.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
                    localRslt = ParameterModePropMatcher.Matcher.MatchCompound(element.ParameterMode.Value);
                else if (element.ParameterMode.HasValue || ParameterModePropMatcher.Specified)
                    localRslt = MatchResult.Fail;
                else
                    localRslt = new MatchResult(true);

                // Returns right away on failure, so a failing result never gets combined into
                // rslt.
                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);


                // Name follows the same presence rule as ParameterMode.
                if (element.Name.HasValue && NamePropMatcher.Specified)
                    localRslt = NamePropMatcher.Matcher.MatchCompound(element.Name.Value);
                else if (element.Name.HasValue || NamePropMatcher.Specified)
                    localRslt = MatchResult.Fail;
                else
                    localRslt = new MatchResult(true);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);


                // ColumnType gets no HasValue or Specified check, so it is always handed to its
                // child matcher. The cast here gives the same object as element.
                localRslt = ColumnTypePropMatcher.MatchCompound(((Db2ParameterDeclarationValue)(compound)).ColumnType);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);


                // DefaultClause follows the same presence rule as ParameterMode and Name.
                if (element.DefaultClause.HasValue && DefaultClausePropMatcher.Specified)
                    localRslt = DefaultClausePropMatcher.Matcher.MatchCompound(element.DefaultClause.Value);
                else if (element.DefaultClause.HasValue || DefaultClausePropMatcher.Specified)
                    localRslt = MatchResult.Fail;
                else
                    localRslt = new MatchResult(true);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            // When the type matched, this is the combination of all four property results.
            return rslt;
        }

        /// <summary>
        /// Builds results lazily, with one nested loop per property in the same order as Match.
        /// Each loop starts from the result produced one level up, so every result that comes out
        /// carries the effects of all four properties for one combination of choices.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // rslt holds the result passed down to the next level. It is overwritten at each level
            // before the deeper call uses it.
            IMatchResult rslt = currBs;

            if (compound is Db2ParameterDeclarationValue)
            {
                Db2ParameterDeclarationValue element = ((Db2ParameterDeclarationValue)compound);

                IEnumerable<IMatchResult> lastRes;

                // Both present: the child matcher can produce several alternative results for the
                // mode, and each one is tried below.
                if (element.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
                    lastRes = ParameterModePropMatcher.Matcher.MultiMatchCompound(element.ParameterMode.Value, rslt, ctxt);
                else
                {
                    // Both absent: a sequence built from the current result is used, so the next
                    // level runs once. Exactly one present: the iterator ends and yields nothing,
                    // which matches the Fail that Match gives in this case.
                    if (!element.ParameterMode.HasValue && !ParameterModePropMatcher.Specified)
                        lastRes = MatchResult.SingleElementSequence(rslt);
                    else
                        yield break;
                }

                // lastRes is reassigned inside this loop. This foreach already holds the
                // enumerator of the earlier sequence, so the reassignment does not change what
                // this loop walks.
                foreach (IMatchResult localRslt in lastRes)
                {
                    rslt = localRslt;

                    // Name alternatives are taken from the ParameterMode result picked in this
                    // pass of the loop.
                    if (element.Name.HasValue && NamePropMatcher.Specified)
                        lastRes = NamePropMatcher.Matcher.MultiMatchCompound(element.Name.Value, rslt, ctxt);
                    else
                    {
                        // The presence check does not depend on the loop variable. If it fails
                        // here, it would fail in every pass, so ending the whole iterator loses no
                        // result.
                        if (!element.Name.HasValue && !NamePropMatcher.Specified)
                            lastRes = MatchResult.SingleElementSequence(rslt);
                        else
                            yield break;
                    }

                    foreach (IMatchResult localRslt2 in lastRes)
                    {
                        rslt = localRslt2;
                        // ColumnType is always delegated, with no presence check. Every one of its
                        // alternatives is carried on to the DefaultClause level.
                        foreach (IMatchResult localRslt3 in ColumnTypePropMatcher.MultiMatchCompound(((Db2ParameterDeclarationValue)(compound)).ColumnType, rslt, ctxt))
                        {
                            rslt = localRslt3;

                            if (element.DefaultClause.HasValue && DefaultClausePropMatcher.Specified)
                                lastRes = DefaultClausePropMatcher.Matcher.MultiMatchCompound(element.DefaultClause.Value, rslt, ctxt);
                            else
                            {
                                // Same presence rule again. Ending here also ends every outer
                                // loop.
                                if (!element.DefaultClause.HasValue && !DefaultClausePropMatcher.Specified)
                                    lastRes = MatchResult.SingleElementSequence(rslt);
                                else
                                    yield break;
                            }

                            foreach (IMatchResult localRslt4 in lastRes)
                            {
                                rslt = localRslt4;

                                // Each innermost pass yields one complete combination. For
                                // example, 2 mode results, 1 name result, 3 column-type results
                                // and 1 default result give 2 × 1 × 3 × 1 = 6 yielded results.
                                yield return rslt;
                            }
                        }
                    }
                }
            }
            else
                yield break;
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// Writes "(Db2ParameterDeclarationValue _: (" and then four property groups joined by
        /// "&amp;", each written as "(@`_.Prop` :" followed by that child's pattern and ")".
        /// Children append directly into the same builder, so the order of the calls is the order
        /// in the text.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            // The "_" placeholder names the node itself, so the property paths in the groups, such
            // as @`_.Name`, refer to it.
            builder.Append("Db2ParameterDeclarationValue _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.ParameterMode` :");
            // The child matcher writes its own pattern here, whether or not it is Specified.
            ParameterModePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ColumnType` :");
            ColumnTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DefaultClause` :");
            DefaultClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            // Closes the group opened by ": (".
            builder.Append(")");

            // Closes the group opened first, so the parentheses stay balanced.
            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2PartitionListMatcher
    /// <summary>
    /// Matches a Db2PartitionList by its single Items property, which is a sequence of SqlExpr
    /// values.
    /// </summary>
    public class Db2PartitionListMatcher : BaseTypeMatcher
    {
        #region ItemsPropMatcher
        /// <summary>
        /// A sequence matcher instead of a plain IMatcher, because Items is matched as a list of
        /// SqlExpr rather than as a single node.
        /// </summary>
        private ISeqMatcher<SqlExpr> ItemsPropMatcher;
        #endregion
        public Db2PartitionListMatcher(ISeqMatcher<SqlExpr> ItemsPropMatcher)
        {
            this.ItemsPropMatcher = ItemsPropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2PartitionList)
            {
                Db2PartitionList element = ((Db2PartitionList)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // Matches Items starting at position 0. Whether the whole list must be covered
                // depends on the sequence matcher.
                localRslt = ItemsPropMatcher.Match(0, ((Db2PartitionList)(compound)).Items);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2PartitionList)
            {
                Db2PartitionList element = ((Db2PartitionList)compound);

                // Yields each alternative that the sequence matcher produces for Items, starting
                // from position 0 and the incoming result.
                foreach (IMatchResult localRslt in ItemsPropMatcher.MultiMatch(0, ((Db2PartitionList)(compound)).Items, rslt, ctxt))
                {
                    rslt = localRslt;

                    yield return rslt;
                }
            }
            else
                yield break;
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// For a child pattern P the output is "(Db2PartitionList _: ((@`_.Items` :P)))", with no
        /// "&amp;" because there is only one property.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2PartitionList _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Items` :");
            ItemsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2PartitionOptionMatcher
    /// <summary>
    /// Matches a Db2PartitionOption by delegating its Argument property to a single child matcher.
    /// </summary>
    public class Db2PartitionOptionMatcher : BaseTypeMatcher
    {
        #region ArgumentPropMatcher
        private IMatcher ArgumentPropMatcher;
        #endregion
        public Db2PartitionOptionMatcher(IMatcher ArgumentPropMatcher)
        {
            this.ArgumentPropMatcher = ArgumentPropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2PartitionOption)
            {
                Db2PartitionOption element = ((Db2PartitionOption)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // Argument is matched as a compound node, so the child result decides the outcome.
                localRslt = ArgumentPropMatcher.MatchCompound(((Db2PartitionOption)(compound)).Argument);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2PartitionOption)
            {
                Db2PartitionOption element = ((Db2PartitionOption)compound);

                // Yields every result the Argument matcher produces, each built on the incoming
                // result.
                foreach (IMatchResult localRslt in ArgumentPropMatcher.MultiMatchCompound(((Db2PartitionOption)(compound)).Argument, rslt, ctxt))
                {
                    rslt = localRslt;

                    yield return rslt;
                }
            }
            else
                yield break;
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// For a child pattern P the output is "(Db2PartitionOption _: ((@`_.Argument` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2PartitionOption _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Argument` :");
            ArgumentPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2ProcedureBodyMatcher
    /// <summary>
    /// Matches a Db2ProcedureBody by delegating its Stat property to a single child matcher.
    /// </summary>
    public class Db2ProcedureBodyMatcher : BaseTypeMatcher
    {
        #region StatPropMatcher
        private IMatcher StatPropMatcher;
        #endregion
        public Db2ProcedureBodyMatcher(IMatcher StatPropMatcher)
        {
            this.StatPropMatcher = StatPropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2ProcedureBody)
            {
                Db2ProcedureBody element = ((Db2ProcedureBody)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // Stat is matched as a compound node.
                localRslt = StatPropMatcher.MatchCompound(((Db2ProcedureBody)(compound)).Stat);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2ProcedureBody)
            {
                Db2ProcedureBody element = ((Db2ProcedureBody)compound);

                // Passes the Stat matcher's alternatives through one by one.
                foreach (IMatchResult localRslt in StatPropMatcher.MultiMatchCompound(((Db2ProcedureBody)(compound)).Stat, rslt, ctxt))
                {
                    rslt = localRslt;

                    yield return rslt;
                }
            }
            else
                yield break;
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// For a child pattern P the output is "(Db2ProcedureBody _: ((@`_.Stat` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2ProcedureBody _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Stat` :");
            StatPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2ProcedureDeclarationMatcher
    /// <summary>
    /// Matches a Db2ProcedureDeclaration through three required compound properties, with no
    /// presence checks: ProcedureName, ParameterList and ProcedureBody.
    /// </summary>
    public class Db2ProcedureDeclarationMatcher : BaseTypeMatcher
    {
        #region ProcedureNamePropMatcher
        private IMatcher ProcedureNamePropMatcher;
        #endregion

        #region ParameterListPropMatcher
        private IMatcher ParameterListPropMatcher;
        #endregion

        #region ProcedureBodyPropMatcher
        private IMatcher ProcedureBodyPropMatcher;
        #endregion
        public Db2ProcedureDeclarationMatcher(IMatcher ProcedureNamePropMatcher, IMatcher ParameterListPropMatcher, IMatcher ProcedureBodyPropMatcher)
        {
            this.ProcedureNamePropMatcher = ProcedureNamePropMatcher;
            this.ParameterListPropMatcher = ParameterListPropMatcher;
            this.ProcedureBodyPropMatcher = ProcedureBodyPropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2ProcedureDeclaration)
            {
                Db2ProcedureDeclaration element = ((Db2ProcedureDeclaration)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // Order is name, then parameter list, then body. A failure at any step returns
                // that step's result.
                localRslt = ProcedureNamePropMatcher.MatchCompound(((Db2ProcedureDeclaration)(compound)).ProcedureName);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

                localRslt = ParameterListPropMatcher.MatchCompound(((Db2ProcedureDeclaration)(compound)).ParameterList);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

                localRslt = ProcedureBodyPropMatcher.MatchCompound(((Db2ProcedureDeclaration)(compound)).ProcedureBody);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        /// <summary>
        /// Unlike most matchers here, there is no else branch. A node of another type still yields
        /// nothing, because the iterator simply reaches its end.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2ProcedureDeclaration)
            {
                Db2ProcedureDeclaration element = ((Db2ProcedureDeclaration)compound);

                foreach (IMatchResult localRslt in ProcedureNamePropMatcher.MultiMatchCompound(((Db2ProcedureDeclaration)(compound)).ProcedureName, rslt, ctxt))
                {
                    rslt = localRslt;

                    foreach (IMatchResult localRslt2 in ParameterListPropMatcher.MultiMatchCompound(((Db2ProcedureDeclaration)(compound)).ParameterList, rslt, ctxt))
                    {
                        rslt = localRslt2;

                        // Body alternatives are matched from the result of the current
                        // ParameterList alternative, so bindings flow from name to list to body.
                        foreach (IMatchResult localRslt3 in ProcedureBodyPropMatcher.MultiMatchCompound(((Db2ProcedureDeclaration)(compound)).ProcedureBody, rslt, ctxt))
                        {
                            rslt = localRslt3;

                            // The number of results is the product of the alternatives at each
                            // level. For example, 1 × 2 × 2 gives 4.
                            yield return rslt;
                        }
                    }
                }
            }
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// Writes three property groups joined by "&amp;", in the same order the Match method
        /// checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2ProcedureDeclaration _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.ProcedureName` :");
            ProcedureNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ParameterList` :");
            ParameterListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ProcedureBody` :");
            ProcedureBodyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2QuotedNullOptionMatcher
    /// <summary>
    /// Matches a Db2QuotedNullOption by its Mode property, which is treated as an atomic value and
    /// not as a child node.
    /// </summary>
    public class Db2QuotedNullOptionMatcher : BaseTypeMatcher
    {
        #region ModePropMatcher
        private IMatcher ModePropMatcher;
        #endregion
        public Db2QuotedNullOptionMatcher(IMatcher ModePropMatcher)
        {
            this.ModePropMatcher = ModePropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2QuotedNullOption)
            {
                Db2QuotedNullOption element = ((Db2QuotedNullOption)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // MatchAtom is used because Mode is an atomic value.
                localRslt = ModePropMatcher.MatchAtom(((Db2QuotedNullOption)(compound)).Mode);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2QuotedNullOption)
            {
                Db2QuotedNullOption element = ((Db2QuotedNullOption)compound);

                // Each atom-match alternative for Mode is yielded on top of the incoming result.
                foreach (IMatchResult localRslt in ModePropMatcher.MultiMatchAtom(((Db2QuotedNullOption)(compound)).Mode, rslt, ctxt))
                {
                    rslt = localRslt;

                    yield return rslt;
                }
            }
            else
                yield break;
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// For a child pattern P the output is "(Db2QuotedNullOption _: ((@`_.Mode` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2QuotedNullOption _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Mode` :");
            ModePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2QuotedValueStringDelimiterOptionMatcher
    /// <summary>
    /// Matches a Db2QuotedValueStringDelimiterOption by two atomic properties, Keyword and then
    /// Value.
    /// </summary>
    public class Db2QuotedValueStringDelimiterOptionMatcher : BaseTypeMatcher
    {
        #region KeywordPropMatcher
        private IMatcher KeywordPropMatcher;
        #endregion

        #region ValuePropMatcher
        private IMatcher ValuePropMatcher;
        #endregion
        public Db2QuotedValueStringDelimiterOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2QuotedValueStringDelimiterOption)
            {
                Db2QuotedValueStringDelimiterOption element = ((Db2QuotedValueStringDelimiterOption)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // Keyword is checked before Value. If the Keyword check fails, Value is never
                // matched.
                localRslt = KeywordPropMatcher.MatchAtom(((Db2QuotedValueStringDelimiterOption)(compound)).Keyword);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

                localRslt = ValuePropMatcher.MatchAtom(((Db2QuotedValueStringDelimiterOption)(compound)).Value);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2QuotedValueStringDelimiterOption)
            {
                Db2QuotedValueStringDelimiterOption element = ((Db2QuotedValueStringDelimiterOption)compound);

                foreach (IMatchResult localRslt in KeywordPropMatcher.MultiMatchAtom(((Db2QuotedValueStringDelimiterOption)(compound)).Keyword, rslt, ctxt))
                {
                    rslt = localRslt;

                    // Value alternatives start from each Keyword alternative, giving one yielded
                    // result per pair.
                    foreach (IMatchResult localRslt2 in ValuePropMatcher.MultiMatchAtom(((Db2QuotedValueStringDelimiterOption)(compound)).Value, rslt, ctxt))
                    {
                        rslt = localRslt2;

                        yield return rslt;
                    }
                }
            }
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// Two groups joined by "&amp;": Keyword first, then Value.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2QuotedValueStringDelimiterOption _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2RecordDelimOptionMatcher
    /// <summary>
    /// Matches a Db2RecordDelimOption, where Keyword is an atomic value but Value is a compound
    /// node, so the two use different match calls.
    /// </summary>
    public class Db2RecordDelimOptionMatcher : BaseTypeMatcher
    {
        #region KeywordPropMatcher
        private IMatcher KeywordPropMatcher;
        #endregion

        #region ValuePropMatcher
        private IMatcher ValuePropMatcher;
        #endregion
        public Db2RecordDelimOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2RecordDelimOption)
            {
                Db2RecordDelimOption element = ((Db2RecordDelimOption)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // Keyword is matched as an atom.
                localRslt = KeywordPropMatcher.MatchAtom(((Db2RecordDelimOption)(compound)).Keyword);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

                // Value is matched as a compound node.
                localRslt = ValuePropMatcher.MatchCompound(((Db2RecordDelimOption)(compound)).Value);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2RecordDelimOption)
            {
                Db2RecordDelimOption element = ((Db2RecordDelimOption)compound);

                foreach (IMatchResult localRslt in KeywordPropMatcher.MultiMatchAtom(((Db2RecordDelimOption)(compound)).Keyword, rslt, ctxt))
                {
                    rslt = localRslt;

                    // For each Keyword alternative, yields every compound-match alternative for
                    // Value.
                    foreach (IMatchResult localRslt2 in ValuePropMatcher.MultiMatchCompound(((Db2RecordDelimOption)(compound)).Value, rslt, ctxt))
                    {
                        rslt = localRslt2;

                        yield return rslt;
                    }
                }
            }
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// Same two-group layout as the other Keyword/Value matcher. Only the type name written at
        /// the start differs.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2RecordDelimOption _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2RemoteSourceOptionMatcher
    /// <summary>
    /// Matches a Db2RemoteSourceOption by its atomic Mode property. Its structure is the same as
    /// the quoted-null matcher, with a different node type.
    /// </summary>
    public class Db2RemoteSourceOptionMatcher : BaseTypeMatcher
    {
        #region ModePropMatcher
        private IMatcher ModePropMatcher;
        #endregion
        public Db2RemoteSourceOptionMatcher(IMatcher ModePropMatcher)
        {
            this.ModePropMatcher = ModePropMatcher;
        }

        #region Methods
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is Db2RemoteSourceOption)
            {
                Db2RemoteSourceOption element = ((Db2RemoteSourceOption)compound);

                rslt = new MatchResult(true);

                IMatchResult localRslt;
                // Mode is matched as an atom. Its result is returned as is on failure.
                localRslt = ModePropMatcher.MatchAtom(((Db2RemoteSourceOption)(compound)).Mode);

                if (!localRslt.Success)
                    return localRslt;
                else
                    rslt = rslt.Combine(localRslt);

            }
            else
                rslt = MatchResult.Fail;

            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult rslt = currBs;

            if (compound is Db2RemoteSourceOption)
            {
                Db2RemoteSourceOption element = ((Db2RemoteSourceOption)compound);

                // Yields each alternative for Mode, each built on the incoming result.
                foreach (IMatchResult localRslt in ModePropMatcher.MultiMatchAtom(((Db2RemoteSourceOption)(compound)).Mode, rslt, ctxt))
                {
                    rslt = localRslt;

                    yield return rslt;
                }
            }
            else
                yield break;
        }
        #endregion

        #region GenerateMatchinePattern
        /// <summary>
        /// For a child pattern P the output is "(Db2RemoteSourceOption _: ((@`_.Mode` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");

            builder.Append("Db2RemoteSourceOption _");

            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Mode` :");
            ModePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");

            builder.Append(")");

        }
        #endregion
    }
    #endregion

    #region Db2RequiredQuotesOptionMatcher
    public partial class Db2RequiredQuotesOptionMatcher : BaseTypeMatcher
    {
        #region ModePropMatcher
        /// <summary>
        /// The field is private, so only members of this partial class can read or assign it.
        /// </summary>
        private IMatcher ModePropMatcher;
        #endregion

    }
    #endregion
}
#endregion
