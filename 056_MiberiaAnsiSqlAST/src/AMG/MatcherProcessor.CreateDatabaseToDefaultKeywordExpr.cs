/*
 * Matches SQL syntax-tree nodes against structural patterns, with one matcher class for each of
 * the database, role and schema creation nodes, the current-of reference, the cycle clause and the
 * data-type attribute, plus a matcher for the default keyword expression that takes no property
 * matchers. Each matcher first checks the node's runtime type, then tests its properties in a
 * fixed order using matchers supplied to its constructor. Match returns either the first failing
 * property result or the combination of all property results. MultiMatchCompound lazily enumerates
 * every combined result by nesting one loop per property and passing the running result from each
 * loop into the next. GenerateMatchinePattern writes the same structure out as text, in the same
 * property order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        ///<summary>
        ///AST Matcher implementation for <see cref="Miberia.AnsiSql.AST.SqlCreateDatabase "/>.
        ///</summary>
        public partial class SqlCreateDatabaseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns a single result. A node that is not a SqlCreateDatabase gives
            /// MatchResult.Fail. Otherwise the properties are tested in the order IfNotExists,
            /// Name, Options, and the first failing result is returned as it is, so later
            /// properties are never evaluated. When all three succeed, the result is their
            /// combination folded onto a plain success.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                // Accumulator that collects the successful property results; it is returned only
                // when every property has matched.
                IMatchResult bs;
                // The type test comes first, so a node of any other type fails without any
                // property matcher being called.
                if (compound is SqlCreateDatabase)
                {
                    // The cast cannot fail after the is-check; the variable named _ is the node
                    // whose properties are read below.
                    SqlCreateDatabase _ = ((SqlCreateDatabase)(@compound));
                    // Seeds the accumulator with a plain success so that each property result can
                    // be folded in with Combine.
                    bs = new MatchResult(true);
                    IMatchResult temp_IfNotExists;
                    // IfNotExists is nullable and its matcher may be unspecified, and the two must
                    // agree. A present value with a specified matcher is handed to the inner
                    // matcher. Both absent counts as a match that adds nothing. One without the
                    // other fails, so a node lacking IfNotExists checked against a pattern that
                    // specifies it gives MatchResult.Fail.
                    if ((_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = IfNotExistsPropMatcher.Matcher.MatchCompound(_.IfNotExists.Value);
                    else if ((!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = new MatchResult(true);
                    else
                        temp_IfNotExists = MatchResult.Fail;
                    // A failing result is returned unchanged, not replaced by MatchResult.Fail, so
                    // whatever the sub-matcher reported reaches the caller.
                    if ((!temp_IfNotExists.Success))
                        return temp_IfNotExists;
                    else
                        bs = bs.Combine(temp_IfNotExists);
                    IMatchResult temp_Name;
                    // Name has no presence check; its matcher is applied directly to the value.
                    temp_Name = NamePropMatcher.MatchCompound(_.Name);
                    if ((!temp_Name.Success))
                        return temp_Name;
                    else
                        bs = bs.Combine(temp_Name);
                    IMatchResult temp_Options;
                    // Options is matched as a sequence starting at index 0, so the sequence
                    // matcher sees the list from its first element.
                    temp_Options = OptionsPropMatcher.Match(0, _.Options);
                    if ((!temp_Options.Success))
                        return temp_Options;
                    else
                        bs = bs.Combine(temp_Options);
                }
                else
                    bs = MatchResult.Fail;
                // Reached only after every property has succeeded or after the type test has
                // failed; each failing property has already returned above.
                return bs;
            }
            
            /// <summary>
            /// Enumerates every way the node can match, starting from the result the caller has
            /// accumulated so far in currBs. Each property matcher yields zero or more extended
            /// results, and the next property is matched from each of them, so the output holds
            /// every consistent path through IfNotExists, Name and Options in that order. Nothing
            /// runs until the sequence is enumerated.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult @currBs, IMatchContext @ctxt)
            {
                // Running result that is handed to each property matcher; it is overwritten at
                // every loop level.
                IMatchResult bs = currBs;
                // A node of another type skips the whole block and reaches the end of the
                // iterator, which gives an empty sequence rather than a Fail result.
                if (compound is SqlCreateDatabase)
                {
                    SqlCreateDatabase _ = ((SqlCreateDatabase)(@compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> temp_IfNotExists;
                    // Follows the same agreement rule as Match. When both are absent, currBs
                    // passes through as a one-element sequence. A disagreement ends the
                    // enumeration before anything is yielded.
                    if ((_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(_.IfNotExists.Value, bs, ctxt);
                    else if ((!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    // One iteration runs for each way IfNotExists can match; an empty sequence
                    // here prunes every later property.
                    foreach (var IfNotExists_ctx in temp_IfNotExists)
                    {
                        // bs is reassigned from the loop variable before the next sequence is
                        // built, so the Name matcher extends exactly the IfNotExists alternative
                        // it is paired with.
                        bs = IfNotExists_ctx;
                        System.Collections.Generic.IEnumerable<IMatchResult> temp_Name;
                        // Built inside the loop, once for each IfNotExists alternative, because
                        // its sequence depends on the current bs.
                        temp_Name = NamePropMatcher.MultiMatchCompound(_.Name, bs, ctxt);
                        foreach (var Name_ctx in temp_Name)
                        {
                            // A later outer iteration assigns bs again before it is used, so a
                            // value left over from an inner loop never leaks into the next
                            // alternative.
                            bs = Name_ctx;
                            System.Collections.Generic.IEnumerable<IMatchResult> temp_Options;
                            // Options is matched from index 0 of the list for every Name
                            // alternative.
                            temp_Options = OptionsPropMatcher.MultiMatch(0, _.Options, bs, ctxt);
                            foreach (var Options_ctx in temp_Options)
                            {
                                bs = Options_ctx;
                                // Every result that reaches this point has passed all three
                                // properties. For example, two IfNotExists alternatives, one Name
                                // alternative each and two Options alternatives each give four
                                // results.
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Appends the pattern as text to builder: '(SqlCreateDatabase _: ((@`_.IfNotExists` :'
            /// followed by that matcher's fragment, then ')&amp;(@`_.Name` :' with the Name
            /// fragment, then ')&amp;(@`_.Options` :' with the Options fragment, and finally ')))'.
            /// The property order is the same as in Match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder @builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateDatabase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                // Each property matcher writes its own fragment into the same builder, so nested
                // patterns appear inline.
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The '&' joins property clauses that must all hold, as Match requires.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group opened by ': ('; the next append closes the
                // parenthesis opened before the type name.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///<summary>
        ///AST Matcher implementation for <see cref="Miberia.AnsiSql.AST.SqlCreateRole "/>.
        ///</summary>
        public class SqlCreateRoleMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for RoleName, which is always applied; the role node has no optional
            /// properties.
            /// </summary>
            private IMatcher RoleNamePropMatcher;
            /// <summary>
            /// Sequence matcher for the role's options list, applied from index 0.
            /// </summary>
            private ISeqMatcher<ISqlCreateRoleOption> OptionsPropMatcher;
            
            /// <summary>
            /// Instantiates a <see cref="SqlCreateRoleMatcher"/>.
            /// </summary>
            public SqlCreateRoleMatcher(IMatcher RoleNamePropMatcher, ISeqMatcher<ISqlCreateRoleOption> OptionsPropMatcher) : base()
            {
                // The supplied matchers are stored as given and are first used when a match runs.
                this.RoleNamePropMatcher = RoleNamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Tests RoleName and then Options. It returns the first failing sub-result unchanged,
            /// or the combined success; a node of any other type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                IMatchResult bs;
                if (compound is SqlCreateRole)
                {
                    SqlCreateRole _ = ((SqlCreateRole)(@compound));
                    bs = new MatchResult(true);
                    IMatchResult temp_RoleName;
                    temp_RoleName = RoleNamePropMatcher.MatchCompound(_.RoleName);
                    if ((!temp_RoleName.Success))
                        return temp_RoleName;
                    else
                        bs = bs.Combine(temp_RoleName);
                    IMatchResult temp_Options;
                    temp_Options = OptionsPropMatcher.Match(0, _.Options);
                    if ((!temp_Options.Success))
                        return temp_Options;
                    else
                        bs = bs.Combine(temp_Options);
                }
                else
                    bs = MatchResult.Fail;
                return bs;
            }
            
            /// <summary>
            /// Yields every pairing of a RoleName result with an Options result extended from it.
            /// Because neither property is optional, there is no early yield break; an empty
            /// sequence from either matcher simply means nothing is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult @currBs, IMatchContext @ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SqlCreateRole)
                {
                    SqlCreateRole _ = ((SqlCreateRole)(@compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> temp_RoleName;
                    // Built once from the incoming currBs; the Options sequence is rebuilt for
                    // each RoleName result.
                    temp_RoleName = RoleNamePropMatcher.MultiMatchCompound(_.RoleName, bs, ctxt);
                    foreach (var RoleName_ctx in temp_RoleName)
                    {
                        bs = RoleName_ctx;
                        System.Collections.Generic.IEnumerable<IMatchResult> temp_Options;
                        temp_Options = OptionsPropMatcher.MultiMatch(0, _.Options, bs, ctxt);
                        foreach (var Options_ctx in temp_Options)
                        {
                            bs = Options_ctx;
                            // With two RoleName alternatives and three Options alternatives for
                            // each, six results are yielded.
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces '(SqlCreateRole _: ((@`_.RoleName` :', the RoleName fragment,
            /// ')&amp;(@`_.Options` :', the Options fragment and ')))'.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder @builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateRole _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoleName` :");
                RoleNamePropMatcher.GenerateMatchinePattern(builder);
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
        
        ///<summary>
        ///AST Matcher implementation for <see cref="Miberia.AnsiSql.AST.SqlCreateSchema "/>.
        ///</summary>
        public class SqlCreateSchemaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher whose Specified flag tells whether the pattern expects IfNotExists
            /// to be present; its Matcher is used only in that case.
            /// </summary>
            private OptionMatcher IfNotExistsPropMatcher;
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Matches the schema's ISqlDdlOption list.
            /// </summary>
            private ISeqMatcher<ISqlDdlOption> OptionsPropMatcher;
            
            /// <summary>
            /// Instantiates a <see cref="SqlCreateSchemaMatcher"/>.
            /// </summary>
            public SqlCreateSchemaMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher) : base()
            {
                // The three matchers are stored as given and are used in this order by all three
                // methods.
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Uses the same logic as the database matcher. IfNotExists is checked by presence
            /// agreement, then Name and Options are checked, and each failure is returned
            /// immediately.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                IMatchResult bs;
                if (compound is SqlCreateSchema)
                {
                    SqlCreateSchema _ = ((SqlCreateSchema)(@compound));
                    bs = new MatchResult(true);
                    IMatchResult temp_IfNotExists;
                    // A present value with a specified matcher calls the inner matcher on the
                    // unwrapped value. Absent and unspecified counts as success. Any other
                    // combination fails.
                    if ((_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = IfNotExistsPropMatcher.Matcher.MatchCompound(_.IfNotExists.Value);
                    else if ((!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = new MatchResult(true);
                    else
                        temp_IfNotExists = MatchResult.Fail;
                    if ((!temp_IfNotExists.Success))
                        return temp_IfNotExists;
                    else
                        bs = bs.Combine(temp_IfNotExists);
                    IMatchResult temp_Name;
                    temp_Name = NamePropMatcher.MatchCompound(_.Name);
                    if ((!temp_Name.Success))
                        return temp_Name;
                    else
                        bs = bs.Combine(temp_Name);
                    IMatchResult temp_Options;
                    temp_Options = OptionsPropMatcher.Match(0, _.Options);
                    if ((!temp_Options.Success))
                        return temp_Options;
                    else
                        bs = bs.Combine(temp_Options);
                }
                else
                    bs = MatchResult.Fail;
                return bs;
            }
            
            /// <summary>
            /// Nested enumeration over the IfNotExists, Name and Options alternatives, with each
            /// level extending the result produced by the level above.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult @currBs, IMatchContext @ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SqlCreateSchema)
                {
                    SqlCreateSchema _ = ((SqlCreateSchema)(@compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> temp_IfNotExists;
                    // A presence mismatch ends the whole sequence before any result is yielded.
                    if ((_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(_.IfNotExists.Value, bs, ctxt);
                    else if ((!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified))
                        temp_IfNotExists = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var IfNotExists_ctx in temp_IfNotExists)
                    {
                        // The current IfNotExists alternative becomes the starting point for
                        // matching Name.
                        bs = IfNotExists_ctx;
                        System.Collections.Generic.IEnumerable<IMatchResult> temp_Name;
                        temp_Name = NamePropMatcher.MultiMatchCompound(_.Name, bs, ctxt);
                        foreach (var Name_ctx in temp_Name)
                        {
                            bs = Name_ctx;
                            System.Collections.Generic.IEnumerable<IMatchResult> temp_Options;
                            temp_Options = OptionsPropMatcher.MultiMatch(0, _.Options, bs, ctxt);
                            foreach (var Options_ctx in temp_Options)
                            {
                                bs = Options_ctx;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes '(SqlCreateSchema _: (' followed by the IfNotExists, Name and Options clauses
            /// joined by '&amp;', and then '))'.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder @builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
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
        
        ///<summary>
        ///AST Matcher implementation for <see cref="Miberia.AnsiSql.AST.SqlCurrentOf "/>.
        ///</summary>
        public class SqlCurrentOfMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single Expr property.
            /// </summary>
            private IMatcher ExprPropMatcher;
            
            /// <summary>
            /// Instantiates a <see cref="SqlCurrentOfMatcher"/>.
            /// </summary>
            public SqlCurrentOfMatcher(IMatcher ExprPropMatcher) : base()
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// With one property, a match is the Expr result combined onto a plain success, and a
            /// failure is the Expr result itself.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                IMatchResult bs;
                if (compound is SqlCurrentOf)
                {
                    SqlCurrentOf _ = ((SqlCurrentOf)(@compound));
                    bs = new MatchResult(true);
                    IMatchResult temp_Expr;
                    temp_Expr = ExprPropMatcher.MatchCompound(_.Expr);
                    if ((!temp_Expr.Success))
                        return temp_Expr;
                    else
                        bs = bs.Combine(temp_Expr);
                }
                else
                    bs = MatchResult.Fail;
                return bs;
            }
            
            /// <summary>
            /// Yields each result the Expr matcher produces when started from currBs, so the count
            /// of results equals the count it produces.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult @currBs, IMatchContext @ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SqlCurrentOf)
                {
                    SqlCurrentOf _ = ((SqlCurrentOf)(@compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> temp_Expr;
                    temp_Expr = ExprPropMatcher.MultiMatchCompound(_.Expr, bs, ctxt);
                    foreach (var Expr_ctx in temp_Expr)
                    {
                        bs = Expr_ctx;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Example output: '(SqlCurrentOf _: ((@`_.Expr` :', then the Expr fragment, then
            /// ')))'.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder @builder)
            {
                builder.Append("(");
                builder.Append("SqlCurrentOf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///<summary>
        ///AST Matcher implementation for <see cref="Miberia.AnsiSql.AST.SqlCycleClause "/>.
        ///</summary>
        public class SqlCycleClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ColumnNames is the only sequence property and CycleMarkColumn is the only other
            /// required one; the six OptionMatcher fields cover nullable properties that may be
            /// absent.
            /// </summary>
            private ISeqMatcher<SqlName> ColumnNamesPropMatcher;
            private IMatcher CycleMarkColumnPropMatcher;
            /// <summary>
            /// To, Default and Using are matched through MatchAtom and MultiMatchAtom, while
            /// CycleMarkValue, NonCycleMarkValue and PathColumn go through the compound calls.
            /// </summary>
            private OptionMatcher ToPropMatcher;
            private OptionMatcher CycleMarkValuePropMatcher;
            private OptionMatcher DefaultPropMatcher;
            private OptionMatcher NonCycleMarkValuePropMatcher;
            private OptionMatcher UsingPropMatcher;
            private OptionMatcher PathColumnPropMatcher;
            
            /// <summary>
            /// Instantiates a <see cref="SqlCycleClauseMatcher"/>.
            /// </summary>
            public SqlCycleClauseMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher, IMatcher CycleMarkColumnPropMatcher, OptionMatcher ToPropMatcher, OptionMatcher CycleMarkValuePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher NonCycleMarkValuePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher PathColumnPropMatcher) : base()
            {
                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
                this.CycleMarkColumnPropMatcher = CycleMarkColumnPropMatcher;
                this.ToPropMatcher = ToPropMatcher;
                this.CycleMarkValuePropMatcher = CycleMarkValuePropMatcher;
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.NonCycleMarkValuePropMatcher = NonCycleMarkValuePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
                this.PathColumnPropMatcher = PathColumnPropMatcher;
            }
            /// <summary>
            /// Tests eight properties in the order ColumnNames, CycleMarkColumn, To,
            /// CycleMarkValue, Default, NonCycleMarkValue, Using, PathColumn. The first failure
            /// ends the method with its own result. An optional property whose presence disagrees
            /// with its matcher's Specified flag fails even when everything before it matched.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                IMatchResult bs;
                if (compound is SqlCycleClause)
                {
                    SqlCycleClause _ = ((SqlCycleClause)(@compound));
                    bs = new MatchResult(true);
                    IMatchResult temp_ColumnNames;
                    // ColumnNames is matched as a sequence from its first element.
                    temp_ColumnNames = ColumnNamesPropMatcher.Match(0, _.ColumnNames);
                    if ((!temp_ColumnNames.Success))
                        return temp_ColumnNames;
                    else
                        bs = bs.Combine(temp_ColumnNames);
                    IMatchResult temp_CycleMarkColumn;
                    // CycleMarkColumn is required, so it is matched without a presence check.
                    temp_CycleMarkColumn = CycleMarkColumnPropMatcher.MatchCompound(_.CycleMarkColumn);
                    if ((!temp_CycleMarkColumn.Success))
                        return temp_CycleMarkColumn;
                    else
                        bs = bs.Combine(temp_CycleMarkColumn);
                    IMatchResult temp_To;
                    // To holds an atomic value, so the inner matcher is called with MatchAtom
                    // rather than MatchCompound.
                    if ((_.To.HasValue && ToPropMatcher.Specified))
                        temp_To = ToPropMatcher.Matcher.MatchAtom(_.To.Value);
                    else if ((!_.To.HasValue && !ToPropMatcher.Specified))
                        temp_To = new MatchResult(true);
                    else
                        temp_To = MatchResult.Fail;
                    if ((!temp_To.Success))
                        return temp_To;
                    else
                        bs = bs.Combine(temp_To);
                    IMatchResult temp_CycleMarkValue;
                    // CycleMarkValue is a compound value and goes through MatchCompound.
                    if ((_.CycleMarkValue.HasValue && CycleMarkValuePropMatcher.Specified))
                        temp_CycleMarkValue = CycleMarkValuePropMatcher.Matcher.MatchCompound(_.CycleMarkValue.Value);
                    else if ((!_.CycleMarkValue.HasValue && !CycleMarkValuePropMatcher.Specified))
                        temp_CycleMarkValue = new MatchResult(true);
                    else
                        temp_CycleMarkValue = MatchResult.Fail;
                    if ((!temp_CycleMarkValue.Success))
                        return temp_CycleMarkValue;
                    else
                        bs = bs.Combine(temp_CycleMarkValue);
                    IMatchResult temp_Default;
                    // Default, like To, is matched as an atom.
                    if ((_.Default.HasValue && DefaultPropMatcher.Specified))
                        temp_Default = DefaultPropMatcher.Matcher.MatchAtom(_.Default.Value);
                    else if ((!_.Default.HasValue && !DefaultPropMatcher.Specified))
                        temp_Default = new MatchResult(true);
                    else
                        temp_Default = MatchResult.Fail;
                    if ((!temp_Default.Success))
                        return temp_Default;
                    else
                        bs = bs.Combine(temp_Default);
                    IMatchResult temp_NonCycleMarkValue;
                    if ((_.NonCycleMarkValue.HasValue && NonCycleMarkValuePropMatcher.Specified))
                        temp_NonCycleMarkValue = NonCycleMarkValuePropMatcher.Matcher.MatchCompound(_.NonCycleMarkValue.Value);
                    else if ((!_.NonCycleMarkValue.HasValue && !NonCycleMarkValuePropMatcher.Specified))
                        temp_NonCycleMarkValue = new MatchResult(true);
                    else
                        temp_NonCycleMarkValue = MatchResult.Fail;
                    if ((!temp_NonCycleMarkValue.Success))
                        return temp_NonCycleMarkValue;
                    else
                        bs = bs.Combine(temp_NonCycleMarkValue);
                    IMatchResult temp_Using;
                    // Using is also matched as an atom.
                    if ((_.Using.HasValue && UsingPropMatcher.Specified))
                        temp_Using = UsingPropMatcher.Matcher.MatchAtom(_.Using.Value);
                    else if ((!_.Using.HasValue && !UsingPropMatcher.Specified))
                        temp_Using = new MatchResult(true);
                    else
                        temp_Using = MatchResult.Fail;
                    if ((!temp_Using.Success))
                        return temp_Using;
                    else
                        bs = bs.Combine(temp_Using);
                    IMatchResult temp_PathColumn;
                    // PathColumn is the last check; passing it means all eight properties have
                    // been folded into bs.
                    if ((_.PathColumn.HasValue && PathColumnPropMatcher.Specified))
                        temp_PathColumn = PathColumnPropMatcher.Matcher.MatchCompound(_.PathColumn.Value);
                    else if ((!_.PathColumn.HasValue && !PathColumnPropMatcher.Specified))
                        temp_PathColumn = new MatchResult(true);
                    else
                        temp_PathColumn = MatchResult.Fail;
                    if ((!temp_PathColumn.Success))
                        return temp_PathColumn;
                    else
                        bs = bs.Combine(temp_PathColumn);
                }
                else
                    bs = MatchResult.Fail;
                return bs;
            }
            
            /// <summary>
            /// Eight nested loops, one per property, run in the same order as Match. Each level
            /// builds its sequence from the bs left by the level above, so the output is every
            /// consistent combination of alternatives. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult @currBs, IMatchContext @ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SqlCycleClause)
                {
                    SqlCycleClause _ = ((SqlCycleClause)(@compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> temp_ColumnNames;
                    temp_ColumnNames = ColumnNamesPropMatcher.MultiMatch(0, _.ColumnNames, bs, ctxt);
                    foreach (var ColumnNames_ctx in temp_ColumnNames)
                    {
                        bs = ColumnNames_ctx;
                        System.Collections.Generic.IEnumerable<IMatchResult> temp_CycleMarkColumn;
                        temp_CycleMarkColumn = CycleMarkColumnPropMatcher.MultiMatchCompound(_.CycleMarkColumn, bs, ctxt);
                        foreach (var CycleMarkColumn_ctx in temp_CycleMarkColumn)
                        {
                            bs = CycleMarkColumn_ctx;
                            System.Collections.Generic.IEnumerable<IMatchResult> temp_To;
                            // A presence mismatch exits through yield break, which ends the whole
                            // enumeration and not just this loop. The check does not depend on bs,
                            // so it is first reached before anything is yielded and would fail the
                            // same way for every outer alternative; the method therefore yields
                            // nothing in that case.
                            if ((_.To.HasValue && ToPropMatcher.Specified))
                                temp_To = ToPropMatcher.Matcher.MultiMatchAtom(_.To.Value, bs, ctxt);
                            else if ((!_.To.HasValue && !ToPropMatcher.Specified))
                                temp_To = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;
                            foreach (var To_ctx in temp_To)
                            {
                                // bs is reset from the loop variable at each level before the next
                                // sequence is built.
                                bs = To_ctx;
                                System.Collections.Generic.IEnumerable<IMatchResult> temp_CycleMarkValue;
                                if ((_.CycleMarkValue.HasValue && CycleMarkValuePropMatcher.Specified))
                                    temp_CycleMarkValue = CycleMarkValuePropMatcher.Matcher.MultiMatchCompound(_.CycleMarkValue.Value, bs, ctxt);
                                else if ((!_.CycleMarkValue.HasValue && !CycleMarkValuePropMatcher.Specified))
                                    temp_CycleMarkValue = MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;
                                // Each CycleMarkValue alternative starts a fresh Default match; a
                                // level that yields nothing prunes only its own branch.
                                foreach (var CycleMarkValue_ctx in temp_CycleMarkValue)
                                {
                                    bs = CycleMarkValue_ctx;
                                    System.Collections.Generic.IEnumerable<IMatchResult> temp_Default;
                                    if ((_.Default.HasValue && DefaultPropMatcher.Specified))
                                        temp_Default = DefaultPropMatcher.Matcher.MultiMatchAtom(_.Default.Value, bs, ctxt);
                                    else if ((!_.Default.HasValue && !DefaultPropMatcher.Specified))
                                        temp_Default = MatchResult.SingleElementSequence(bs);
                                    else
                                        yield break;
                                    foreach (var Default_ctx in temp_Default)
                                    {
                                        bs = Default_ctx;
                                        System.Collections.Generic.IEnumerable<IMatchResult> temp_NonCycleMarkValue;
                                        if ((_.NonCycleMarkValue.HasValue && NonCycleMarkValuePropMatcher.Specified))
                                            temp_NonCycleMarkValue = NonCycleMarkValuePropMatcher.Matcher.MultiMatchCompound(_.NonCycleMarkValue.Value, bs, ctxt);
                                        else if ((!_.NonCycleMarkValue.HasValue && !NonCycleMarkValuePropMatcher.Specified))
                                            temp_NonCycleMarkValue = MatchResult.SingleElementSequence(bs);
                                        else
                                            yield break;
                                        foreach (var NonCycleMarkValue_ctx in temp_NonCycleMarkValue)
                                        {
                                            bs = NonCycleMarkValue_ctx;
                                            System.Collections.Generic.IEnumerable<IMatchResult> temp_Using;
                                            if ((_.Using.HasValue && UsingPropMatcher.Specified))
                                                temp_Using = UsingPropMatcher.Matcher.MultiMatchAtom(_.Using.Value, bs, ctxt);
                                            else if ((!_.Using.HasValue && !UsingPropMatcher.Specified))
                                                temp_Using = MatchResult.SingleElementSequence(bs);
                                            else
                                                yield break;
                                            foreach (var Using_ctx in temp_Using)
                                            {
                                                bs = Using_ctx;
                                                System.Collections.Generic.IEnumerable<IMatchResult> temp_PathColumn;
                                                // PathColumn is the innermost level; its sequence
                                                // decides how many results this branch contributes.
                                                if ((_.PathColumn.HasValue && PathColumnPropMatcher.Specified))
                                                    temp_PathColumn = PathColumnPropMatcher.Matcher.MultiMatchCompound(_.PathColumn.Value, bs, ctxt);
                                                else if ((!_.PathColumn.HasValue && !PathColumnPropMatcher.Specified))
                                                    temp_PathColumn = MatchResult.SingleElementSequence(bs);
                                                else
                                                    yield break;
                                                foreach (var PathColumn_ctx in temp_PathColumn)
                                                {
                                                    bs = PathColumn_ctx;
                                                    // Example: two ColumnNames alternatives with one
                                                    // alternative for each later property give two
                                                    // results.
                                                    yield return bs;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes all eight property clauses joined by '&amp;' in matching order, and each
            /// optional clause uses its OptionMatcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder @builder)
            {
                builder.Append("(");
                builder.Append("SqlCycleClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNames` :");
                ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CycleMarkColumn` :");
                CycleMarkColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The label names the property the following fragment applies to, in the same
                // '@`_.Name` :' form used for every clause.
                builder.Append("@`_.To` :");
                ToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CycleMarkValue` :");
                CycleMarkValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NonCycleMarkValue` :");
                NonCycleMarkValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PathColumn` :");
                PathColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group; the next append closes the parenthesis opened before
                // the type name.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///<summary>
        ///AST Matcher implementation for <see cref="Miberia.AnsiSql.AST.SqlDataTypeAttribute "/>.
        ///</summary>
        public class SqlDataTypeAttributeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single DataType property.
            /// </summary>
            private IMatcher DataTypePropMatcher;
            
            /// <summary>
            /// Instantiates a <see cref="SqlDataTypeAttributeMatcher"/>.
            /// </summary>
            public SqlDataTypeAttributeMatcher(IMatcher DataTypePropMatcher) : base()
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }
            /// <summary>
            /// Gives MatchResult.Fail for other node types. Otherwise it returns the DataType
            /// result combined onto a plain success, or that result itself when it fails.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                IMatchResult bs;
                if (compound is SqlDataTypeAttribute)
                {
                    SqlDataTypeAttribute _ = ((SqlDataTypeAttribute)(@compound));
                    bs = new MatchResult(true);
                    IMatchResult temp_DataType;
                    temp_DataType = DataTypePropMatcher.MatchCompound(_.DataType);
                    if ((!temp_DataType.Success))
                        return temp_DataType;
                    else
                        bs = bs.Combine(temp_DataType);
                }
                else
                    bs = MatchResult.Fail;
                return bs;
            }
            
            /// <summary>
            /// Passes currBs to the DataType matcher and yields each result it produces.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult @currBs, IMatchContext @ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SqlDataTypeAttribute)
                {
                    SqlDataTypeAttribute _ = ((SqlDataTypeAttribute)(@compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> temp_DataType;
                    temp_DataType = DataTypePropMatcher.MultiMatchCompound(_.DataType, bs, ctxt);
                    foreach (var DataType_ctx in temp_DataType)
                    {
                        bs = DataType_ctx;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Writes '(SqlDataTypeAttribute _: ((@`_.DataType` :', the DataType fragment and
            /// ')))'.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder @builder)
            {
                builder.Append("(");
                builder.Append("SqlDataTypeAttribute _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///<summary>
        ///AST Matcher implementation for <see cref="Miberia.AnsiSql.AST.SqlDefaultKeywordExpr "/>.
        ///</summary>
        public partial class SqlDefaultKeywordExprMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Instantiates a <see cref="SqlDefaultKeywordExprMatcher"/>.
            /// </summary>
            public SqlDefaultKeywordExprMatcher() : base()
            {
            }
        }
    }
}
