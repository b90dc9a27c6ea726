/*
 * Matches T-SQL syntax tree nodes for bulk insert, assembly, database snapshot, external data
 * source and external file format statements against patterns built from per-property
 * sub-matchers. The type matchers check the node's runtime type, then hand each property, in a
 * fixed order, to the sub-matcher they were built with, so a pattern is a tree of matchers that
 * mirrors the tree of nodes. Match returns one merged result and stops at the first property that
 * fails. MultiMatchCompound lazily enumerates every way the properties can match, passing the
 * running result from one property into the next through nested loops. GenerateMatchinePattern
 * writes a text form of the same pattern by recursing into the sub-matchers in that same property
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Types matchers

        public partial class TSqlBulkInsertMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields one result per combination of alternatives: each ObjectName result
            /// seeds the DataFile matcher, and each DataFile result seeds the With step. So 2
            /// ObjectName results with 3 DataFile results each, and one With result per DataFile
            /// result, give up to 6 results. A node of another type yields nothing, and the context
            /// is passed unchanged to every sub-matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlBulkInsert)
                {
                    var compoundElem = (TSqlBulkInsert)compound;
                    foreach (var bsPropObjectName in ObjectNamePropMatcher.MultiMatchCompound(compoundElem.ObjectName, result, ctxt))
                    {
                        // Reset to the outer candidate on each pass, so values assigned while
                        // working on an earlier candidate do not carry into the start of the next
                        // one.
                        result = bsPropObjectName;
                        foreach (var bsPropDataFile in DataFilePropMatcher.MultiMatchCompound(compoundElem.DataFile, result, ctxt))
                        {
                            result = bsPropDataFile;

                            IEnumerable<IMatchResult> bsPropWith = null;
                            // With is optional. If the node has a value and the pattern specifies
                            // one, the value is matched. If neither has it, the current result
                            // passes through as a one-element sequence. If only one side has it,
                            // the whole sequence ends here. For example, a pattern that specifies
                            // With never matches a node whose With has no value.
                            if (compoundElem.With.HasValue && WithPropMatcher.Specified)
                                bsPropWith = WithPropMatcher.Matcher.MultiMatchCompound(compoundElem.With.Value, result, ctxt);
                            else if ((!compoundElem.With.HasValue) && (!WithPropMatcher.Specified))
                                bsPropWith = MatchResult.SingleElementSequence(result);
                            else
                                yield break;
                            // Each With result completes one full combination and is yielded at
                            // once, so a caller that stops early never runs the remaining
                            // alternatives.
                            foreach (var tmpResult in bsPropWith)
                            {
                                result = tmpResult;

                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the node type labelled _, then an &amp;-joined list of its properties, each
            /// as @`_.Property` followed by its sub-matcher's text. With sub-matcher texts A, B and
            /// C this builds (TSqlBulkInsert _: ((@`_.ObjectName` :A)&amp;(@`_.DataFile`
            /// :B)&amp;(@`_.With` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlBulkInsert _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataFile` :");
                DataFilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                // The optional-property wrapper is asked for its text whether or not it is
                // specified, so it produces the text for both cases itself.
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches the WITH part of a bulk insert by applying one sequence matcher to its list of
        /// bulk options.
        /// </summary>
        public class TSqlBulkWithMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the whole Options list, stored once by the constructor and used by
            /// all three methods.
            /// </summary>
            private ISeqMatcher<TSqlBulkOption> OptionsPropMatcher;
            public TSqlBulkWithMatcher(ISeqMatcher<TSqlBulkOption> OptionsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Starts from a successful empty result and merges in the options match. On failure
            /// the failed partial result itself is returned rather than MatchResult.Fail, so
            /// anything it carries reaches the caller. A node of another type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlBulkWith)
                {
                    var compoundElem = (TSqlBulkWith)compound;
                    var result = new MatchResult(true);
                    // Index 0 makes the sequence matcher start at the first option, so the pattern
                    // is checked against the list from its beginning.
                    var partialResult = OptionsPropMatcher.Match(0, compoundElem.Options);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields each result the options sequence matcher produces from the incoming result.
            /// If that matcher produces none, this produces none. A node of another type yields
            /// nothing.
            /// </summary>
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlBulkWith)
                {
                    var compoundElem = (TSqlBulkWith)compound;
                    foreach (var tmpResult in OptionsPropMatcher.MultiMatch(0, compoundElem.Options, result, ctxt))
                    {
                        result = tmpResult;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// With an options matcher that writes X, this builds (TSqlBulkWith _: ((@`_.Options`
            /// :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlBulkWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a bulk option that holds a single Value by handing that value to one
        /// sub-matcher.
        /// </summary>
        public class TSqlNameExprBulkOptionMatcher : BaseTypeMatcher
        {
            private IMatcher ValuePropMatcher;
            public TSqlNameExprBulkOptionMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            /// <summary>
            /// Same shape as the WITH matcher's Match, but with a single-node sub-matcher: the
            /// value's result is merged into a fresh success, and a failed value result is returned
            /// as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlNameExprBulkOption)
                {
                    var compoundElem = (TSqlNameExprBulkOption)compound;
                    var result = new MatchResult(true);
                    var partialResult = ValuePropMatcher.MatchCompound(compoundElem.Value);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Passes the incoming result to the value matcher and yields each of its results in
            /// turn. Other node types yield nothing.
            /// </summary>
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlNameExprBulkOption)
                {
                    var compoundElem = (TSqlNameExprBulkOption)compound;
                    foreach (var tmpResult in ValuePropMatcher.MultiMatchCompound(compoundElem.Value, result, ctxt))
                    {
                        result = tmpResult;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// With a value matcher that writes V, this builds (TSqlNameExprBulkOption _:
            /// ((@`_.Value` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlNameExprBulkOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an ORDER bulk option by applying a sequence matcher to its list of column name
        /// elements, starting at index 0.
        /// </summary>
        public class TSqlOrderBulkOptionMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SqlColumnNameElement> OptionsPropMatcher;
            public TSqlOrderBulkOptionMatcher(ISeqMatcher<SqlColumnNameElement> OptionsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// A failed sequence match is returned as it is. Otherwise it is merged into a fresh
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlOrderBulkOption)
                {
                    var compoundElem = (TSqlOrderBulkOption)compound;
                    var result = new MatchResult(true);
                    var partialResult = OptionsPropMatcher.Match(0, compoundElem.Options);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields every result of the column sequence matcher, seeded with the incoming result.
            /// Zero results there means zero here.
            /// </summary>
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlOrderBulkOption)
                {
                    var compoundElem = (TSqlOrderBulkOption)compound;
                    foreach (var tmpResult in OptionsPropMatcher.MultiMatch(0, compoundElem.Options, result, ctxt))
                    {
                        result = tmpResult;
                        yield return result;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlOrderBulkOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an assembly permission set by handing its Level to one sub-matcher.
        /// </summary>
        public class TSqlAssemblyPermissionSetMatcher : BaseTypeMatcher
        {
            private IMatcher LevelPropMatcher;
            public TSqlAssemblyPermissionSetMatcher(IMatcher LevelPropMatcher)
            {
                this.LevelPropMatcher = LevelPropMatcher;
            }
            /// <summary>
            /// Succeeds exactly when the Level sub-matcher succeeds on a node of this type, with
            /// that result merged into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlAssemblyPermissionSet)
                {
                    var compoundElem = (TSqlAssemblyPermissionSet)compound;
                    var result = new MatchResult(true);
                    var partialResult = LevelPropMatcher.MatchCompound(compoundElem.Level);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlAssemblyPermissionSet)
                {
                    var compoundElem = (TSqlAssemblyPermissionSet)compound;
                    foreach (var tmpResult in LevelPropMatcher.MultiMatchCompound(compoundElem.Level, result, ctxt))
                    {
                        result = tmpResult;
                        yield return result;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAssemblyPermissionSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Level` :");
                LevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches CREATE ASSEMBLY nodes on four properties. Authorization and PermissionSet are
        /// optional and go through OptionMatcher wrappers that record whether the pattern specifies
        /// them.
        /// </summary>
        public class TSqlCreateAssemblyMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Specified tells whether the pattern requires Authorization, and the wrapped Matcher
            /// is only consulted when both the pattern and the node have it.
            /// </summary>
            private OptionMatcher AuthorizationPropMatcher;
            private ISeqMatcher<SqlExpr> SourcesPropMatcher;
            private OptionMatcher PermissionSetPropMatcher;
            public TSqlCreateAssemblyMatcher(IMatcher NamePropMatcher, OptionMatcher AuthorizationPropMatcher, ISeqMatcher<SqlExpr> SourcesPropMatcher, OptionMatcher PermissionSetPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.AuthorizationPropMatcher = AuthorizationPropMatcher;
                this.SourcesPropMatcher = SourcesPropMatcher;
                this.PermissionSetPropMatcher = PermissionSetPropMatcher;
            }
            /// <summary>
            /// Checks Name, Authorization, Sources and PermissionSet in that order, merging each
            /// success into the running result. It returns at the first failure, so properties
            /// after a failing one are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlCreateAssembly)
                {
                    var compoundElem = (TSqlCreateAssembly)compound;
                    var result = new MatchResult(true);
                    var partialResult = NamePropMatcher.MatchCompound(compoundElem.Name);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    // An optional property counts as matched when both sides have it, in which
                    // case its value is matched, or when neither does. If only one side has it,
                    // the result is MatchResult.Fail. For instance, a node whose Authorization has
                    // no value fails here against a pattern that specifies one.
                    if (compoundElem.Authorization.HasValue && AuthorizationPropMatcher.Specified)
                        partialResult = AuthorizationPropMatcher.Matcher.MatchCompound(compoundElem.Authorization.Value);
                    else if ((!compoundElem.Authorization.HasValue) && (!AuthorizationPropMatcher.Specified))
                        partialResult = new MatchResult(true);
                    else
                        partialResult = MatchResult.Fail;
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    // Sources is a list and is matched by the sequence matcher from index 0.
                    partialResult = SourcesPropMatcher.Match(0, compoundElem.Sources);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    if (compoundElem.PermissionSet.HasValue && PermissionSetPropMatcher.Specified)
                        partialResult = PermissionSetPropMatcher.Matcher.MatchCompound(compoundElem.PermissionSet.Value);
                    else if ((!compoundElem.PermissionSet.HasValue) && (!PermissionSetPropMatcher.Specified))
                        partialResult = new MatchResult(true);
                    else
                        partialResult = MatchResult.Fail;
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates results through four nested levels in property order, each level seeded
            /// by the result of the level before it. The two optional properties follow the same
            /// both-or-neither rule as Match, with a one-element pass-through sequence when both
            /// sides lack the property.
            /// </summary>
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlCreateAssembly)
                {
                    var compoundElem = (TSqlCreateAssembly)compound;
                    foreach (var bsPropName in NamePropMatcher.MultiMatchCompound(compoundElem.Name, result, ctxt))
                    {
                        result = bsPropName;

                        IEnumerable<IMatchResult> bsPropAuthorization = null;
                        // The break leaves the loop over Name results, and nothing follows that
                        // loop, so the sequence ends. The mismatch does not depend on the Name
                        // result, so ending at once skips no combination that could have matched.
                        if (compoundElem.Authorization.HasValue && AuthorizationPropMatcher.Specified)
                            bsPropAuthorization = AuthorizationPropMatcher.Matcher.MultiMatchCompound(compoundElem.Authorization.Value, result, ctxt);
                        else if ((!compoundElem.Authorization.HasValue) && (!AuthorizationPropMatcher.Specified))
                            bsPropAuthorization = MatchResult.SingleElementSequence(result);
                        else
                            break;
                        foreach (var bsAut in bsPropAuthorization)
                        {
                            result = bsAut;
                            foreach (var bsPropSources in SourcesPropMatcher.MultiMatch(0, compoundElem.Sources, result, ctxt))
                            {
                                result = bsPropSources;

                                IEnumerable<IMatchResult> bsPropPermissionSet = null;
                                // PermissionSet is decided inside the Sources loop. A one-sided
                                // presence ends the whole sequence through yield break, and any
                                // results already yielded remain with the caller.
                                if (compoundElem.PermissionSet.HasValue && PermissionSetPropMatcher.Specified)
                                    bsPropPermissionSet = PermissionSetPropMatcher.Matcher.MultiMatchCompound(compoundElem.PermissionSet.Value, result, ctxt);
                                else if ((!compoundElem.PermissionSet.HasValue) && (!PermissionSetPropMatcher.Specified))
                                    bsPropPermissionSet = MatchResult.SingleElementSequence(result);
                                else
                                    yield break;
                                foreach (var tmpResult in bsPropPermissionSet)
                                {
                                    result = tmpResult;

                                    // A combination is yielded only after all four properties have
                                    // matched along this path.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes all four properties joined by &amp;. The two optional ones are written by
            /// their OptionMatcher wrappers whatever their Specified state.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCreateAssembly _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Authorization` :");
                AuthorizationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sources` :");
                SourcesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PermissionSet` :");
                PermissionSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a database file specification on its logical file name and then its operating
        /// system file name.
        /// </summary>
        public class TSqlDatabaseFileSpecMatcher : BaseTypeMatcher
        {
            private IMatcher LogicalFileNamePropMatcher;
            private IMatcher OsFileNamePropMatcher;
            public TSqlDatabaseFileSpecMatcher(IMatcher LogicalFileNamePropMatcher, IMatcher OsFileNamePropMatcher)
            {
                this.LogicalFileNamePropMatcher = LogicalFileNamePropMatcher;
                this.OsFileNamePropMatcher = OsFileNamePropMatcher;
            }
            /// <summary>
            /// Both names must match. The first failing partial result is returned as it is, and on
            /// success the two results are merged in order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlDatabaseFileSpec)
                {
                    var compoundElem = (TSqlDatabaseFileSpec)compound;
                    var result = new MatchResult(true);
                    var partialResult = LogicalFileNamePropMatcher.MatchCompound(compoundElem.LogicalFileName);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    partialResult = OsFileNamePropMatcher.MatchCompound(compoundElem.OsFileName);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// For every logical-name result, this yields each OS-name result computed from it, so
            /// 2 and 2 alternatives give up to 4 results.
            /// </summary>
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlDatabaseFileSpec)
                {
                    var compoundElem = (TSqlDatabaseFileSpec)compound;
                    foreach (var bsPropLogicalFileName in LogicalFileNamePropMatcher.MultiMatchCompound(compoundElem.LogicalFileName, result, ctxt))
                    {
                        result = bsPropLogicalFileName;
                        foreach (var tmpResult in OsFileNamePropMatcher.MultiMatchCompound(compoundElem.OsFileName, result, ctxt))
                        {
                            result = tmpResult;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// From sub-matcher texts A and B, this builds (TSqlDatabaseFileSpec _:
            /// ((@`_.LogicalFileName` :A)&amp;(@`_.OsFileName` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDatabaseFileSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LogicalFileName` :");
                LogicalFileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OsFileName` :");
                OsFileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a database snapshot clause: first its list of file specifications through a
        /// sequence matcher, then its source database through a single-node matcher.
        /// </summary>
        public class TSqlDatabaseSnapshotClauseMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<TSqlDatabaseFileSpec> FileSpecsPropMatcher;
            private IMatcher SourceDatabasePropMatcher;
            public TSqlDatabaseSnapshotClauseMatcher(ISeqMatcher<TSqlDatabaseFileSpec> FileSpecsPropMatcher, IMatcher SourceDatabasePropMatcher)
            {
                this.FileSpecsPropMatcher = FileSpecsPropMatcher;
                this.SourceDatabasePropMatcher = SourceDatabasePropMatcher;
            }
            /// <summary>
            /// The file specifications are checked first, so a mismatch there returns before the
            /// source database is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlDatabaseSnapshotClause)
                {
                    var compoundElem = (TSqlDatabaseSnapshotClause)compound;
                    var result = new MatchResult(true);
                    var partialResult = FileSpecsPropMatcher.Match(0, compoundElem.FileSpecs);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    partialResult = SourceDatabasePropMatcher.MatchCompound(compoundElem.SourceDatabase);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Nested like the file-spec matcher: each file-specs result seeds the source database
            /// matcher, and each of its results is yielded.
            /// </summary>
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlDatabaseSnapshotClause)
                {
                    var compoundElem = (TSqlDatabaseSnapshotClause)compound;
                    foreach (var bsPropFileSpecs in FileSpecsPropMatcher.MultiMatch(0, compoundElem.FileSpecs, result, ctxt))
                    {
                        result = bsPropFileSpecs;
                        foreach (var tmpResult in SourceDatabasePropMatcher.MultiMatchCompound(compoundElem.SourceDatabase, result, ctxt))
                        {
                            result = tmpResult;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the file-specs pattern before the source database pattern, the same order in
            /// which the two matching methods visit them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDatabaseSnapshotClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FileSpecs` :");
                FileSpecsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SourceDatabase` :");
                SourceDatabasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches CREATE EXTERNAL DATA SOURCE nodes on their name and their list of options.
        /// </summary>
        public class TSqlCreateExternalDataSourceMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private ISeqMatcher<ITSqlExternalDataSourceOption> OptionsPropMatcher;
            public TSqlCreateExternalDataSourceMatcher(IMatcher NamePropMatcher, ISeqMatcher<ITSqlExternalDataSourceOption> OptionsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Name is checked before Options. A failure in either is returned as it is, and
            /// success merges both into one result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlCreateExternalDataSource)
                {
                    var compoundElem = (TSqlCreateExternalDataSource)compound;
                    var result = new MatchResult(true);
                    var partialResult = NamePropMatcher.MatchCompound(compoundElem.Name);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    partialResult = OptionsPropMatcher.Match(0, compoundElem.Options);
                    if (!partialResult.Success) return partialResult;
                    result = result.Combine(partialResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Each name result seeds the options sequence matcher from index 0, and every options
            /// result it produces is yielded.
            /// </summary>
            public override  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlCreateExternalDataSource)
                {
                    var compoundElem = (TSqlCreateExternalDataSource)compound;
                    foreach (var bsPropName in NamePropMatcher.MultiMatchCompound(compoundElem.Name, result, ctxt))
                    {
                        result = bsPropName;
                        foreach (var tmpResult in OptionsPropMatcher.MultiMatch(0, compoundElem.Options, result, ctxt))
                        {
                            result = tmpResult;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Same layout as the other patterns: the name first, then the options list, joined by
            /// &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCreateExternalDataSource _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TSqlCreateExternalFileFormatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Name property, stored once by the constructor.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Sequence matcher for the Options list, whose elements are create-table options
            /// rather than a type of their own.
            /// </summary>
            private ISeqMatcher<ISqlCreateTableOption> OptionsPropMatcher;
            public TSqlCreateExternalFileFormatMatcher(IMatcher NamePropMatcher, ISeqMatcher<ISqlCreateTableOption> OptionsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
        }
        #endregion
    }
}
