/*
 * Matches DB2 ALTER NICKNAME syntax-tree nodes against patterns, with one matcher class per node
 * type and one sub-matcher per checked property. Match tests the node's runtime type and runs the
 * property matchers in a fixed order. It folds each success into an accumulated result with
 * Combine and returns the first failing result as soon as one appears. MultiMatchCompound instead
 * lazily enumerates every way the properties can match, passing the binding state from each
 * property matcher into the next through nested loops. GenerateMatchinePattern writes the same
 * structure as pattern text, listing the properties in the same order that matching uses.
 */
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2AlterNicknameLocalNameClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Single-result match: succeeds only when the node is a
            /// Db2AlterNicknameLocalNameClause and its AlterNicknameName property matches, and
            /// returns whatever Combine builds from that one sub-result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type falls through to MatchResult.Fail. So does null,
                // because the is test is false for null.
                if (compound is Db2AlterNicknameLocalNameClause)
                {
                    var  m = (Db2AlterNicknameLocalNameClause) compound;
                    // Starts from an empty successful result so that Combine has a base to fold
                    // the property result into.
                    IMatchResult Bs = new MatchResult(true);
                    var tempInvar = AlterNicknameNamePropMatcher.MatchCompound(m.AlterNicknameName);
                    // On failure the sub-matcher's own result is returned rather than
                    // MatchResult.Fail, so whatever that result carries reaches the caller
                    // unchanged.
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    // Type mismatch is the only path that produces MatchResult.Fail directly in
                    // this method.
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily yields one result for each way the property can match, each built on currBs.
            /// A node of the wrong type yields an empty sequence rather than a failed result, so
            /// callers read "no elements" as "no match".
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNicknameLocalNameClause)
                {
                    var  m = (Db2AlterNicknameLocalNameClause) compound;
                    // currBs is handed to the sub-matcher, so every state it yields already
                    // includes the caller's earlier bindings.
                    foreach (var tempInvar in AlterNicknameNamePropMatcher.MultiMatchCompound(m.AlterNicknameName, Bs, ctxt))
                    {
                        Bs = tempInvar;
                        yield return Bs;
                    }
                }
            }
            
            /// <summary>
            /// Appends text of the form (Type _: ((@`_.Prop` :sub))). The opening "(" and ": (" are
            /// closed by the two final ")" appends, so a new property group must go between them.
            /// If the sub-matcher writes X, the output is (Db2AlterNicknameLocalNameClause _:
            /// ((@`_.AlterNicknameName` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterNicknameLocalNameClause _");
                builder.Append(": (");

            	builder.Append("(");
                builder.Append("@`_.AlterNicknameName` :");
                AlterNicknameNamePropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");

            	
                builder.Append(")");
                builder.Append(")");
            }
        }
            
        /// <summary>
        /// Same scheme as the local name clause, with DataType as the only checked child.
        /// </summary>
        public class Db2AlterNicknameLocalTypeClauseMatcher : BaseTypeMatcher
        {

	            /// <summary>
	            /// The property matcher is stored without checks. A null argument therefore
	            /// surfaces as a NullReferenceException on the first Match, MultiMatchCompound or
	            /// GenerateMatchinePattern call.
	            /// </summary>
	            public Db2AlterNicknameLocalTypeClauseMatcher(IMatcher DataTypePropMatcher)
            {
            	this.DataTypePropMatcher = DataTypePropMatcher;

            }

        	private IMatcher DataTypePropMatcher;
        	
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterNicknameLocalTypeClause)
                {
                    var  m = (Db2AlterNicknameLocalTypeClause) compound;
                    IMatchResult Bs = new MatchResult(true);
                    // DataType is matched as a child node through MatchCompound. AllowDisallow
                    // further down goes through MatchAtom instead.
                    var tempInvar = DataTypePropMatcher.MatchCompound(m.DataType);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNicknameLocalTypeClause)
                {
                    var  m = (Db2AlterNicknameLocalTypeClause) compound;
                    foreach (var tempInvar in DataTypePropMatcher.MultiMatchCompound(m.DataType, Bs, ctxt))
                    {
                        Bs = tempInvar;
                        yield return Bs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterNicknameLocalTypeClause _");
                builder.Append(": (");

            	builder.Append("(");
                builder.Append("@`_.DataType` :");
                // The sub-matcher appends its own pattern text directly after the property label,
                // with no separator added here.
                DataTypePropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");

            	
                builder.Append(")");
                builder.Append(")");
            }
        }
            
        /// <summary>
        /// ConstraintStatements is handed whole to a plain IMatcher rather than to a sequence
        /// matcher, so it is matched as a single child node.
        /// </summary>
        public class Db2AlterNicknameAddConstraintMatcher : BaseTypeMatcher
        {

	            public Db2AlterNicknameAddConstraintMatcher(IMatcher ConstraintStatementsPropMatcher)
            {
            	this.ConstraintStatementsPropMatcher = ConstraintStatementsPropMatcher;

            }

        	private IMatcher ConstraintStatementsPropMatcher;
        	
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterNicknameAddConstraint)
                {
                    var  m = (Db2AlterNicknameAddConstraint) compound;
                    IMatchResult Bs = new MatchResult(true);
                    // A failure here is returned as the sub-matcher produced it, exactly as in the
                    // other single-property matchers.
                    var tempInvar = ConstraintStatementsPropMatcher.MatchCompound(m.ConstraintStatements);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNicknameAddConstraint)
                {
                    var  m = (Db2AlterNicknameAddConstraint) compound;
                    foreach (var tempInvar in ConstraintStatementsPropMatcher.MultiMatchCompound(m.ConstraintStatements, Bs, ctxt))
                    {
                        Bs = tempInvar;
                        yield return Bs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterNicknameAddConstraint _");
                builder.Append(": (");

            	builder.Append("(");
                builder.Append("@`_.ConstraintStatements` :");
                ConstraintStatementsPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");

            	
                builder.Append(")");
                builder.Append(")");
            }
        }
            
        /// <summary>
        /// AllowDisallow is matched as an atom, through MatchAtom and MultiMatchAtom, rather than
        /// as a child node.
        /// </summary>
        public class Db2AlterNicknameAllowDisallowCachingMatcher : BaseTypeMatcher
        {

	            public Db2AlterNicknameAllowDisallowCachingMatcher(IMatcher AllowDisallowPropMatcher)
            {
            	this.AllowDisallowPropMatcher = AllowDisallowPropMatcher;

            }

        	private IMatcher AllowDisallowPropMatcher;
        	
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterNicknameAllowDisallowCaching)
                {
                    var  m = (Db2AlterNicknameAllowDisallowCaching) compound;
                    IMatchResult Bs = new MatchResult(true);
                    // MatchAtom is used because AllowDisallow is a value, not a compound node.
                    var tempInvar = AllowDisallowPropMatcher.MatchAtom(m.AllowDisallow);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNicknameAllowDisallowCaching)
                {
                    var  m = (Db2AlterNicknameAllowDisallowCaching) compound;
                    // The atom variant of multi-matching still threads Bs and ctxt the same way
                    // the compound variant does.
                    foreach (var tempInvar in AllowDisallowPropMatcher.MultiMatchAtom(m.AllowDisallow, Bs, ctxt))
                    {
                        Bs = tempInvar;
                        yield return Bs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterNicknameAllowDisallowCaching _");
                builder.Append(": (");

            	builder.Append("(");
                builder.Append("@`_.AllowDisallow` :");
                AllowDisallowPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");

            	
                builder.Append(")");
                builder.Append(")");
            }
        }
            
        /// <summary>
        /// Checks four properties in the order Column, ColumnName, ColumnActions, OptionActions.
        /// Column and OptionActions are optional values paired with OptionMatcher, and
        /// ColumnActions is a sequence handled by an ISeqMatcher.
        /// </summary>
        public class Db2AlterNicknameAlterColumnMatcher : BaseTypeMatcher
        {

	            /// <summary>
	            /// All four matchers are stored as given. Match, MultiMatchCompound and
	            /// GenerateMatchinePattern each use them in the same property order.
	            /// </summary>
	            public Db2AlterNicknameAlterColumnMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, ISeqMatcher<Db2AlterNicknameColumnActions> ColumnActionsPropMatcher, OptionMatcher OptionActionsPropMatcher)
            {
            	this.ColumnPropMatcher = ColumnPropMatcher;
            	this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            	this.ColumnActionsPropMatcher = ColumnActionsPropMatcher;
            	this.OptionActionsPropMatcher = OptionActionsPropMatcher;

            }

        	/// <summary>
        	/// Specified tells whether the pattern expects the optional Column to be present. Its
        	/// Matcher is consulted only when the node has a value and the pattern expects one.
        	/// </summary>
        	private OptionMatcher ColumnPropMatcher;
        	private IMatcher ColumnNamePropMatcher;
        	private ISeqMatcher<Db2AlterNicknameColumnActions> ColumnActionsPropMatcher;
        	private OptionMatcher OptionActionsPropMatcher;
        	
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterNicknameAlterColumn)
                {
                    var  m = (Db2AlterNicknameAlterColumn) compound;
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult tempInvar;
                    // Optional properties follow a four-way table. If the value is present and the
                    // pattern is specified, the inner matcher runs. If both are absent, the step
                    // succeeds without bindings. Any other combination fails. For example, a node
                    // with Column set, checked against a pattern that leaves Column unspecified,
                    // fails here before ColumnName is looked at.
                    if (m.Column.HasValue && ColumnPropMatcher.Specified)
                    {
                        // The Column value is an atom, so it goes through MatchAtom on the inner
                        // matcher rather than through the OptionMatcher itself.
                        tempInvar = ColumnPropMatcher.Matcher.MatchAtom(m.Column.Value);
                    }
                    else if (!m.Column.HasValue && !ColumnPropMatcher.Specified)
                    {
                        tempInvar = new MatchResult(true);
                    }
                    else
                    {
                        tempInvar = MatchResult.Fail;
                    }
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
					// Reached only after Column has succeeded. Each later step runs only if every
					// earlier one succeeded, so the order of these blocks decides which failure is
					// reported.
					tempInvar = ColumnNamePropMatcher.MatchCompound(m.ColumnName);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
					// The sequence matcher is started at position 0 of ColumnActions. How much of
					// the sequence it must cover is decided inside the ISeqMatcher.
					tempInvar = ColumnActionsPropMatcher.Match(0, m.ColumnActions);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
                    // OptionActions uses the same presence table as Column, except that its value
                    // is a compound and goes through MatchCompound.
                    if (m.OptionActions.HasValue && OptionActionsPropMatcher.Specified)
                    {
                        tempInvar = OptionActionsPropMatcher.Matcher.MatchCompound(m.OptionActions.Value);
                    }
                    else if (!m.OptionActions.HasValue && !OptionActionsPropMatcher.Specified)
                    {
                        tempInvar = new MatchResult(true);
                    }
                    else
                    {
                        tempInvar = MatchResult.Fail;
                    }
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields the cross product of alternatives. For each Column result, it tries each
            /// ColumnName result built on it, then each ColumnActions result built on that, then
            /// each OptionActions result built on that. For example, 1 Column way, 2 ColumnName
            /// ways, 3 ColumnActions ways and 1 OptionActions way yield 6 results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNicknameAlterColumn)
                {
                    var  m = (Db2AlterNicknameAlterColumn) compound;
                    System.Collections.Generic.IEnumerable<IMatchResult> tempInput1;
                    if (m.Column.HasValue && ColumnPropMatcher.Specified)
                    {
                        tempInput1 = ColumnPropMatcher.Matcher.MultiMatchAtom(m.Column.Value, Bs, ctxt);
                    }
                    else if (m.Column.HasValue || ColumnPropMatcher.Specified)
                    {
                        yield break;
                    }
                    else
                    {
                    	// When both are absent, a one-element sequence holding the current state
                    	// lets the loop below run once without adding bindings.
                    	tempInput1 = MatchResult.SingleElementSequence(Bs);
                    }
                    foreach (var tempInvar1 in tempInput1)
                    {
                        // Bs is reassigned at every level, so each inner matcher receives the
                        // state produced by the enclosing alternative, not the original currBs.
                        Bs = tempInvar1;
                        System.Collections.Generic.IEnumerable<IMatchResult> tempInput2;
                        foreach (var tempInvar2 in ColumnNamePropMatcher.MultiMatchCompound(m.ColumnName, Bs, ctxt))
                        {
                            Bs = tempInvar2;
                            foreach (var tempInvar3 in ColumnActionsPropMatcher.MultiMatch(0, m.ColumnActions, Bs, ctxt))
                            {
                                Bs = tempInvar3;
                                // This presence test depends only on the node and the matcher,
                                // never on Bs. When it fails, it fails on the first pass, before
                                // anything has been yielded, so yield break discards no valid
                                // alternative.
                                if (m.OptionActions.HasValue && OptionActionsPropMatcher.Specified)
                                {
                                    tempInput2 = OptionActionsPropMatcher.Matcher.MultiMatchCompound(m.OptionActions.Value, Bs, ctxt);
                                }
                                else if (!m.OptionActions.HasValue && !OptionActionsPropMatcher.Specified)
                                {
                                	// Passes the ColumnActions state through unchanged when the
                                	// node and the pattern both omit OptionActions.
                                	tempInput2 = MatchResult.SingleElementSequence(Bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var tempInvar4 in tempInput2)
                                {
                                    Bs = tempInvar4;
                                    yield return Bs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Property groups are joined with &amp; inside the outer group, in the same order
            /// Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterNicknameAlterColumn _");
                builder.Append(": (");

            	builder.Append("(");
                builder.Append("@`_.Column` :");
                // The optional properties call GenerateMatchinePattern on the OptionMatcher itself
                // rather than on its inner Matcher.
                ColumnPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");
            	builder.Append("&");
            	builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");
            	builder.Append("&");
            	builder.Append("(");
                builder.Append("@`_.ColumnActions` :");
                // The sequence property delegates its text to the ISeqMatcher, which writes its
                // own element patterns.
                ColumnActionsPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");
            	builder.Append("&");
            	builder.Append("(");
                builder.Append("@`_.OptionActions` :");
                OptionActionsPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");

            	
                builder.Append(")");
                builder.Append(")");
            }
        }
            
        /// <summary>
        /// Checks three required properties in order: KeywordSpecification and ConstraintName as
        /// compounds, and ConstraintAlteration as a sequence of constraint characteristics.
        /// </summary>
        public class Db2AlterNickNameAlterConstraintMatcher : BaseTypeMatcher
        {

	            /// <summary>
	            /// The sequence matcher's type parameter fixes its element type to
	            /// ISqlConstraintCharacteristics, matching the ConstraintAlteration property.
	            /// </summary>
	            public Db2AlterNickNameAlterConstraintMatcher(IMatcher KeywordSpecificationPropMatcher, IMatcher ConstraintNamePropMatcher, ISeqMatcher<ISqlConstraintCharacteristics> ConstraintAlterationPropMatcher)
            {
            	this.KeywordSpecificationPropMatcher = KeywordSpecificationPropMatcher;
            	this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
            	this.ConstraintAlterationPropMatcher = ConstraintAlterationPropMatcher;

            }

        	private IMatcher KeywordSpecificationPropMatcher;
        	private IMatcher ConstraintNamePropMatcher;
        	private ISeqMatcher<ISqlConstraintCharacteristics> ConstraintAlterationPropMatcher;
        	
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterNickNameAlterConstraint)
                {
                    var  m = (Db2AlterNickNameAlterConstraint) compound;
                    IMatchResult Bs = new MatchResult(true);
                    // KeywordSpecification is checked first, so a keyword mismatch is reported
                    // before the constraint name is examined.
                    var tempInvar = KeywordSpecificationPropMatcher.MatchCompound(m.KeywordSpecification);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
					tempInvar = ConstraintNamePropMatcher.MatchCompound(m.ConstraintName);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
					// ConstraintAlteration is matched from position 0 of the sequence, as in the
					// other sequence properties of this file.
					tempInvar = ConstraintAlterationPropMatcher.Match(0, m.ConstraintAlteration);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Three nested loops yield one result for each combination of keyword, name and
            /// alteration alternatives. Each inner matcher is seeded with the state chosen by the
            /// loop around it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNickNameAlterConstraint)
                {
                    var  m = (Db2AlterNickNameAlterConstraint) compound;
                    foreach (var tempInvar1 in KeywordSpecificationPropMatcher.MultiMatchCompound(m.KeywordSpecification, Bs, ctxt))
                    {
                        Bs = tempInvar1;
                        foreach (var tempInvar2 in ConstraintNamePropMatcher.MultiMatchCompound(m.ConstraintName, Bs, ctxt))
                        {
                            Bs = tempInvar2;
                            foreach (var tempInvar3 in ConstraintAlterationPropMatcher.MultiMatch(0, m.ConstraintAlteration, Bs, ctxt))
                            {
                                Bs = tempInvar3;
                                // Only combinations in which all three properties matched reach
                                // this point. A property with no alternatives empties the whole
                                // enumeration.
                                yield return Bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// The three groups are written in the same order in which Match and MultiMatchCompound
            /// check them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterNickNameAlterConstraint _");
                builder.Append(": (");

            	builder.Append("(");
                builder.Append("@`_.KeywordSpecification` :");
                KeywordSpecificationPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");
            	builder.Append("&");
            	builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");
            	builder.Append("&");
            	builder.Append("(");
                builder.Append("@`_.ConstraintAlteration` :");
                ConstraintAlterationPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");

            	
                builder.Append(")");
                builder.Append(")");
            }
        }
            
        /// <summary>
        /// KeySpecification is required, while ConstraintName is optional and uses the same
        /// presence table as the other OptionMatcher properties.
        /// </summary>
        public class Db2AlterNicknameDropMatcher : BaseTypeMatcher
        {

	            /// <summary>
	            /// The second parameter is an OptionMatcher, so the pattern itself states whether
	            /// ConstraintName is expected.
	            /// </summary>
	            public Db2AlterNicknameDropMatcher(IMatcher KeySpecificationPropMatcher, OptionMatcher ConstraintNamePropMatcher)
            {
            	this.KeySpecificationPropMatcher = KeySpecificationPropMatcher;
            	this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;

            }

        	private IMatcher KeySpecificationPropMatcher;
        	private OptionMatcher ConstraintNamePropMatcher;
        	
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterNicknameDrop)
                {
                    var  m = (Db2AlterNicknameDrop) compound;
                    IMatchResult Bs = new MatchResult(true);
                    var tempInvar = KeySpecificationPropMatcher.MatchCompound(m.KeySpecification);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
                    // A DROP node without a constraint name matches only a pattern that also
                    // leaves ConstraintName unspecified, and the reverse holds as well.
                    if (m.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                    {
                        tempInvar = ConstraintNamePropMatcher.Matcher.MatchCompound(m.ConstraintName.Value);
                    }
                    else if (!m.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                    {
                        tempInvar = new MatchResult(true);
                    }
                    else
                    {
                        tempInvar = MatchResult.Fail;
                    }
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNicknameDrop)
                {
                    var  m = (Db2AlterNicknameDrop) compound;
                    // Each KeySpecification alternative is extended by the ConstraintName step
                    // inside this loop.
                    foreach (var tempInvar1 in KeySpecificationPropMatcher.MultiMatchCompound(m.KeySpecification, Bs, ctxt))
                    {
                        Bs = tempInvar1;
                        System.Collections.Generic.IEnumerable<IMatchResult> tempInput1;
                        if (m.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                        {
                            tempInput1 = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(m.ConstraintName.Value, Bs, ctxt);
                        }
                        else if (!m.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                        {
                        	tempInput1 = MatchResult.SingleElementSequence(Bs);
                        }
                        else
                        {
                            // The outcome here is fixed by the node and the pattern, so this exit
                            // happens on the first KeySpecification alternative, before any yield.
                            yield break;
                        }
                        foreach (var tempInvar2 in tempInput1)
                        {
                            Bs = tempInvar2;
                            yield return Bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// ConstraintName is written through the OptionMatcher, so its pattern text covers the
            /// unspecified case as well.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterNicknameDrop _");
                builder.Append(": (");

            	builder.Append("(");
                builder.Append("@`_.KeySpecification` :");
                KeySpecificationPropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");
            	builder.Append("&");
            	builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
            	builder.Append(")");

            	
                builder.Append(")");
                builder.Append(")");
            }
        }
            
        public partial class Db2AlterNicknameStatementMatcher : BaseTypeMatcher
        {

	            /// <summary>
	            /// Takes the required name matcher, the optional OptionActions matcher and the
	            /// sequence matcher for RequiredStatements, in the order Match uses them.
	            /// </summary>
	            public Db2AlterNicknameStatementMatcher(IMatcher NamePropMatcher, OptionMatcher OptionActionsPropMatcher, ISeqMatcher<Db2AlterNicknameRequiredStatements> RequiredStatementsPropMatcher)
            {
            	this.NamePropMatcher = NamePropMatcher;
            	this.OptionActionsPropMatcher = OptionActionsPropMatcher;
            	this.RequiredStatementsPropMatcher = RequiredStatementsPropMatcher;

            }

        	private IMatcher NamePropMatcher;
        	private OptionMatcher OptionActionsPropMatcher;
        	private ISeqMatcher<Db2AlterNicknameRequiredStatements> RequiredStatementsPropMatcher;
        	
            /// <summary>
            /// Checks Name, then the optional OptionActions, then RequiredStatements from position
            /// 0. A failure at any step skips the remaining matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterNicknameStatement)
                {
                    var  m = (Db2AlterNicknameStatement) compound;
                    IMatchResult Bs = new MatchResult(true);
                    var tempInvar = NamePropMatcher.MatchCompound(m.Name);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
                    // Same presence table as the other optional properties: only
                    // value-present-and-specified runs the inner matcher.
                    if (m.OptionActions.HasValue && OptionActionsPropMatcher.Specified)
                    {
                        tempInvar = OptionActionsPropMatcher.Matcher.MatchCompound(m.OptionActions.Value);
                    }
                    else if (!m.OptionActions.HasValue && !OptionActionsPropMatcher.Specified)
                    {
                        tempInvar = new MatchResult(true);
                    }
                    else
                    {
                        tempInvar = MatchResult.Fail;
                    }
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);
					// RequiredStatements is checked last, so its sequence matcher runs only for
					// nodes whose name and options already matched.
					tempInvar = RequiredStatementsPropMatcher.Match(0, m.RequiredStatements);
                    if (!tempInvar.Success)
                    {
                        return tempInvar;
                    }
                    Bs = Bs.Combine(tempInvar);

                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields every combination of Name, OptionActions and RequiredStatements alternatives,
            /// each built on the state of the step before it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Bs = currBs;
                if (compound is Db2AlterNicknameStatement)
                {
                    var  m = (Db2AlterNicknameStatement) compound;
                    foreach (var tempInvar1 in NamePropMatcher.MultiMatchCompound(m.Name, Bs, ctxt))
                    {
                        Bs = tempInvar1;
                        System.Collections.Generic.IEnumerable<IMatchResult> tempInput1;
                        if (m.OptionActions.HasValue && OptionActionsPropMatcher.Specified)
                        {
                            tempInput1 = OptionActionsPropMatcher.Matcher.MultiMatchCompound(m.OptionActions.Value, Bs, ctxt);
                        }
                        else if (!m.OptionActions.HasValue && !OptionActionsPropMatcher.Specified)
                        {
                        	// When OptionActions is absent on both sides, the current state passes
                        	// straight through to the RequiredStatements loop.
                        	tempInput1 = MatchResult.SingleElementSequence(Bs);
                        }
                        else
                        {
                            // Reached when only one side has OptionActions. The test ignores Bs,
                            // so it ends the enumeration before the first result.
                            yield break;
                        }
                        foreach (var tempInvar2 in tempInput1)
                        {
                            Bs = tempInvar2;
                            // Each state from the OptionActions step seeds a separate enumeration
                            // of RequiredStatements matches from position 0.
                            foreach (var tempInvar3 in RequiredStatementsPropMatcher.MultiMatch(0, m.RequiredStatements, Bs, ctxt))
                            {
                                Bs = tempInvar3;
                                yield return Bs;
                            }
                        }
                    }
                }
            }
        }
    }
}
