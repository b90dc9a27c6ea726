/*
 * Recursive-descent rules of the T12 data script parser for producer operator specifications, NULL
 * casts and delimited table names. Each rule takes a Fragment<Token>, allocates its own cursor
 * from it and keeps the cursor's root index as a savepoint. On success a rule calls SyncParent and
 * builds an AST node; where it fails, it resets to the savepoint and returns default, which
 * callers detect with MatcherOps.MλIsFail. Sub-rules run on a fragment created at the current
 * position, wrapped in a Save that ends in Rollback on failure or in Sync plus Commit on success.
 * ProducerOperatorSpec is the outermost rule here, reaching down through ProducerNameOrTemplate,
 * ProducerTemplateSpec, ParenthesizedDelimitedTableName and DelimitedTableNameOrSingleAccess to
 * DelimitedTableName, with optional parts found by flag-driven backtracking.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using Miberia.AnsiSql.Parser;
using SnowFlake.Common.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        /// Ordered choice between the NULL keyword and a general value expression. NULL is tested
        /// first, so a single NULL token comes back as a TdsKeyword built by ToKeyword rather than
        /// as whatever ValueExpression would make of it. The Choice holds the keyword in its second
        /// slot or the expression in its first; default means neither alternative matched.
        /// </summary>
        private Choice<TdsTptValueExpression, TdsKeyword> NullOrValueExpression(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            // Root index recorded after allocation; Reset rewinds here before the second
            // alternative and on final failure. It stays 0 if allocation fails.
            var mλsavepoint = 0;
            Token mNull = default;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                if (cursorfragments.Cursor.MoveNext())
                {
                    // The null test keeps MλMatch from running on a missing token value.
                    if (cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._NULL, this, default(RObjectType)))
                    {
                        MλMatched(cursorfragments.Cursor.Value);
                        mNull = cursorfragments.Cursor.Value;
                        cursorfragments.Cursor.SyncParent();
                        return (Choice<TdsTptValueExpression, TdsKeyword>)ToKeyword(mNull, global::Miberia.T12Data.Script.Ast.Keyword.Null);
                    }
                    // Reports the non-NULL token and falls through to the value-expression
                    // alternative.
                    MλFailed(cursorfragments.Cursor.Value);
                }
            }
            // Rewinds past the token consumed by the NULL test so ValueExpression starts at the
            // same first token.
            cursorfragments.Cursor.Reset(mλsavepoint);
            TdsTptValueExpression r1valueexpression = default;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                // Save marks the position so that Rollback can undo whatever the sub-rule consumed
                // if it fails.
                cursorfragments.Cursor.Save();
                Fragment<Token> r1 = cursorfragments.Cursor.CreateFragment();
                r1valueexpression = ValueExpression(r1);
                if (MatcherOps.MλIsFail(r1valueexpression))
                {
                    cursorfragments.Cursor.Rollback();
                }
                else
                {
                    // Sync pulls the position reached by ValueExpression into this cursor, Commit
                    // drops the mark, and SyncParent hands the position up to the caller.
                    cursorfragments.Cursor.Sync();
                    cursorfragments.Cursor.Commit();
                    cursorfragments.Cursor.SyncParent();
                    return (Choice<TdsTptValueExpression, TdsKeyword>)r1valueexpression;
                }
            }
            cursorfragments.Cursor.Reset(mλsavepoint);
            return default;
        }
        /// <summary>
        /// Matches exactly the sequence CAST ( NULL AS data-type ), e.g. CAST(NULL AS INTEGER).
        /// Each token step only proceeds when the previous one matched, and any mismatch or running
        /// out of tokens drops to the single reset at the end, so the rule either consumes the
        /// whole sequence or nothing. The matched tokens and data type are passed in order to
        /// CreateTptCastNull.
        /// </summary>
        protected TdsTptCastNull CastNull(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            var mλsavepoint = 0;
            Token _cast = default;
            Token lPar = default;
            Token null_ = default;
            Token _as = default;
            SqlDataType dataType = default;
            SqlDataType r1dataType = default;
            Token rPar = default;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                if (cursorfragments.Cursor.MoveNext())
                {
                    if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._CAST, this, default(RObjectType))))
                    {
                        MλFailed(cursorfragments.Cursor.Value);
                    }
                    else
                    {
                        MλMatched(cursorfragments.Cursor.Value);
                        _cast = cursorfragments.Cursor.Value;
                        if (cursorfragments.Cursor.MoveNext())
                        {
                            if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                            {
                                MλFailed(cursorfragments.Cursor.Value);
                            }
                            else
                            {
                                MλMatched(cursorfragments.Cursor.Value);
                                lPar = cursorfragments.Cursor.Value;
                                if (cursorfragments.Cursor.MoveNext())
                                {
                                    if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._NULL, this, default(RObjectType))))
                                    {
                                        MλFailed(cursorfragments.Cursor.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursorfragments.Cursor.Value);
                                        null_ = cursorfragments.Cursor.Value;
                                        if (cursorfragments.Cursor.MoveNext())
                                        {
                                            if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._AS_, this, default(RObjectType))))
                                            {
                                                MλFailed(cursorfragments.Cursor.Value);
                                            }
                                            else
                                            {
                                                MλMatched(cursorfragments.Cursor.Value);
                                                _as = cursorfragments.Cursor.Value;
                                                // DataType receives the cursor by ref instead of a
                                                // fragment, so it advances this same cursor directly
                                                // and no Save, Sync or Commit is wrapped around it.
                                                dataType = DataType(ref cursorfragments.Cursor);
                                                if (!MatcherOps.MλIsFail(dataType))
                                                {
                                                    // Only this copy of the data type reaches the node.
                                                    r1dataType = dataType;
                                                    if (cursorfragments.Cursor.MoveNext())
                                                    {
                                                        if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                                                        {
                                                            MλFailed(cursorfragments.Cursor.Value);
                                                        }
                                                        else
                                                        {
                                                            MλMatched(cursorfragments.Cursor.Value);
                                                            rPar = cursorfragments.Cursor.Value;
                                                            cursorfragments.Cursor.SyncParent();
                                                            return CreateTptCastNull(_cast, lPar, null_, _as, r1dataType, rPar);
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
                }
            }
            // Shared exit for every mismatch in the sequence: rewind to the savepoint and return
            // default.
            cursorfragments.Cursor.Reset(mλsavepoint);
            return default;
        }
        /// <summary>
        /// Parses ( name-or-template [bracket count] [attribute list] ). The opening parenthesis
        /// and the name or template are required; the two optional parts are found by backtracking
        /// in this order: with brackets and attributes, brackets only, attributes only, neither.
        /// The first combination followed by ) wins. For example, with (op) both InstantCount and
        /// AttrDeclarationList fail, so only the last combination reaches the closing parenthesis
        /// and the node gets default brackets and attributes.
        /// </summary>
        protected TdsTptProducerOperatorSpec ProducerOperatorSpec(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            // Bit 0x2 is set once the pass without brackets has started; bit 0x1 is set once the
            // retry without attributes has started within the current pass.
            uint mλflags = 0U;
            var mλsavepoint = 0;
            Token l = default;
            Choice<TdsTptProducerOperatorName, TdsTptProducerTemplateSpec> r1nameOrTemplate = default;
            Choice<TdsTptProducerOperatorName, TdsTptProducerTemplateSpec> nameOrTemplate = default;
            TdsTptBracketCount r1brackets = default;
            TdsTptBracketCount brackets = default;
            TdsTptAttributeAssignmentList r1attrDecl = default;
            TdsTptAttributeAssignmentList attrDecl = default;
            Token r = default;
            // Snapshots of attrDecl and brackets used to undo a part when backtracking past it;
            // both are captured while the fields still hold default.
            TdsTptAttributeAssignmentList r500attrDecl = attrDecl;
            TdsTptBracketCount r600brackets = brackets;
            var allocated = s.MλAlloc(ref cursorfragments);
            if (allocated)
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                var prefixMatched = false;
                if (cursorfragments.Cursor.MoveNext())
                {
                    if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(cursorfragments.Cursor.Value);
                    }
                    else
                    {
                        MλMatched(cursorfragments.Cursor.Value);
                        l = cursorfragments.Cursor.Value;
                        cursorfragments.Cursor.Save();
                        Fragment<Token> r4 = cursorfragments.Cursor.CreateFragment();
                        r1nameOrTemplate = ProducerNameOrTemplate(r4);
                        if (MatcherOps.MλIsFail(r1nameOrTemplate))
                        {
                            cursorfragments.Cursor.Rollback();
                        }
                        else
                        {
                            cursorfragments.Cursor.Sync();
                            cursorfragments.Cursor.Commit();
                            nameOrTemplate = r1nameOrTemplate;
                            // A non-fail result is not enough: one of the two Choice slots must
                            // actually hold a value.
                            prefixMatched = nameOrTemplate.Value1 != null || nameOrTemplate.Value2 != null;
                        }
                    }
                }
                // Without the opening parenthesis and a name or template there is nothing to
                // backtrack over, so the rule fails at once.
                if (!prefixMatched)
                {
                    cursorfragments.Cursor.Reset(mλsavepoint);
                    return default;
                }
                // Mark for the pass without brackets: Restore returns here before that pass, and
                // the final Rollback discards it.
                cursorfragments.Cursor.Save();
                mλflags &= ~0x00000002U;
                r600brackets = brackets;
            }
            // Without an allocated cursor the rule resumes directly at the fallback without attributes.
            var skipAttempts = !allocated;
            while (true)
            {
                var bracketsFailed = false;
                // InstantCount is only tried on the first pass; the second pass runs with bit 0x2
                // set and skips it.
                if (!skipAttempts && (mλflags & 0x00000002U) == 0)
                {
                    cursorfragments.Cursor.Save();
                    Fragment<Token> r4 = cursorfragments.Cursor.CreateFragment();
                    r1brackets = InstantCount(r4);
                    if (MatcherOps.MλIsFail(r1brackets))
                    {
                        cursorfragments.Cursor.Rollback();
                        // A failed bracket count skips the attribute and ) attempts for this pass
                        // and moves straight to the pass without brackets.
                        bracketsFailed = true;
                    }
                    else
                    {
                        cursorfragments.Cursor.Sync();
                        cursorfragments.Cursor.Commit();
                        brackets = r1brackets;
                    }
                }
                if (!bracketsFailed)
                {
                    var attrParsed = false;
                    if (!skipAttempts)
                    {
                        // The first Save marks the position before attributes for the
                        // without-attributes retry and the Rollback after the inner loop; the
                        // second Save wraps the AttrDeclarationList call itself.
                        cursorfragments.Cursor.Save();
                        // Clearing bit 0x1 gives each bracket pass its own with-attributes and
                        // without-attributes attempts.
                        mλflags &= ~0x00000001U;
                        r500attrDecl = attrDecl;
                        cursorfragments.Cursor.Save();
                        Fragment<Token> r4 = cursorfragments.Cursor.CreateFragment();
                        r1attrDecl = AttrDeclarationList(r4);
                        if (MatcherOps.MλIsFail(r1attrDecl))
                        {
                            cursorfragments.Cursor.Rollback();
                        }
                        else
                        {
                            cursorfragments.Cursor.Sync();
                            cursorfragments.Cursor.Commit();
                            attrDecl = r1attrDecl;
                            attrParsed = true;
                        }
                    }
                    skipAttempts = false;
                    // ) is tried right after the attributes only if they parsed; otherwise the
                    // first inner iteration goes straight to the retry without attributes.
                    var tryRPar = attrParsed;
                    while (true)
                    {
                        if (tryRPar && cursorfragments.Cursor.MoveNext())
                        {
                            if (cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                            {
                                MλMatched(cursorfragments.Cursor.Value);
                                r = cursorfragments.Cursor.Value;
                                cursorfragments.Cursor.SyncParent();
                                return CreateTptProducerOperatorSpec(l, nameOrTemplate, brackets, attrDecl, r);
                            }
                            MλFailed(cursorfragments.Cursor.Value);
                        }
                        // Both attribute variants of this pass have failed to reach ), so the pass
                        // ends.
                        if ((mλflags & 0x00000001U) != 0)
                        {
                            break;
                        }
                        mλflags |= 0x00000001U;
                        // Rewind to before the attribute list and drop any parsed attributes, then
                        // try ) directly.
                        cursorfragments.Cursor.Restore();
                        attrDecl = r500attrDecl;
                        tryRPar = true;
                    }
                    // Discards the mark set before the attribute attempt, restoring its position.
                    cursorfragments.Cursor.Rollback();
                }
                // Both the with-brackets and without-brackets passes have failed.
                if ((mλflags & 0x00000002U) != 0)
                {
                    break;
                }
                mλflags |= 0x00000002U;
                // Rewind to just after the name or template and clear brackets; the loop reruns
                // with bit 0x2 set so InstantCount is skipped.
                cursorfragments.Cursor.Restore();
                brackets = r600brackets;
            }
            // Rollback pairs with the Save placed after the name or template, then Reset returns
            // to the rule's starting savepoint.
            cursorfragments.Cursor.Rollback();
            cursorfragments.Cursor.Reset(mλsavepoint);
            return default;
        }
        /// <summary>
        /// Ordered choice: ProducerTemplateSpec is tried first and ProducerOperatorName second,
        /// both starting at the same token. The result carries whichever alternative matched in its
        /// slot of the Choice; default when neither does.
        /// </summary>
        private Choice<TdsTptProducerOperatorName, TdsTptProducerTemplateSpec> ProducerNameOrTemplate(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            var mλsavepoint = 0;
            TdsTptProducerTemplateSpec r1templateSpec = default;
            TdsTptProducerTemplateSpec templateSpec = default;
            Fragment<Token> r1;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                cursorfragments.Cursor.Save();
                r1 = cursorfragments.Cursor.CreateFragment();
                r1templateSpec = ProducerTemplateSpec(r1);
                if (MatcherOps.MλIsFail(r1templateSpec))
                {
                    cursorfragments.Cursor.Rollback();
                }
                else
                {
                    cursorfragments.Cursor.Sync();
                    cursorfragments.Cursor.Commit();
                    templateSpec = r1templateSpec;
                    cursorfragments.Cursor.SyncParent();
                    return (Choice<TdsTptProducerOperatorName, TdsTptProducerTemplateSpec>)templateSpec;
                }
            }
            // Rewinds so the operator-name alternative sees the same first token as the template
            // attempt.
            cursorfragments.Cursor.Reset(mλsavepoint);
            TdsTptProducerOperatorName r17name = default;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                cursorfragments.Cursor.Save();
                r1 = cursorfragments.Cursor.CreateFragment();
                r17name = ProducerOperatorName(r1);
                if (MatcherOps.MλIsFail(r17name))
                {
                    cursorfragments.Cursor.Rollback();
                }
                else
                {
                    cursorfragments.Cursor.Sync();
                    cursorfragments.Cursor.Commit();
                    cursorfragments.Cursor.SyncParent();
                    return (Choice<TdsTptProducerOperatorName, TdsTptProducerTemplateSpec>)r17name;
                }
            }
            cursorfragments.Cursor.Reset(mλsavepoint);
            return default;
        }
        /// <summary>
        /// Parses a single access optionally followed by an empty pair of parentheses. For x() both
        /// parenthesis tokens are recorded; for x followed by ( y, the cursor is restored to just
        /// after x and the parentheses stay default; when nothing follows x, it returns immediately
        /// with the access alone.
        /// </summary>
        protected TdsTptProducerOperatorName ProducerOperatorName(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            var mλsavepoint = 0;
            TdsSingleAccess r1access = default;
            TdsSingleAccess access = default;
            Token lPar = default;
            Token rPar = default;
            Token savedLPar = default;
            Token savedRPar = default;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                cursorfragments.Cursor.Save();
                Fragment<Token> r4 = cursorfragments.Cursor.CreateFragment();
                r1access = SingleAccess(r4);
                // The access is required; without it the rule rewinds and fails.
                if (MatcherOps.MλIsFail(r1access))
                {
                    cursorfragments.Cursor.Rollback();
                    cursorfragments.Cursor.Reset(mλsavepoint);
                    return default;
                }
                cursorfragments.Cursor.Sync();
                cursorfragments.Cursor.Commit();
                access = r1access;
                // Marks the position after the access; Restore returns here when the empty
                // parentheses are incomplete.
                cursorfragments.Cursor.Save();
                if (!cursorfragments.Cursor.MoveNext())
                {
                    cursorfragments.Cursor.SyncParent();
                    return CreateTptProducerOperatorName(access, lPar, rPar);
                }
                // The saved copies hold default at this point, so restoring them later also clears
                // a ( that matched without a following ).
                savedRPar = rPar;
                savedLPar = lPar;
                if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                {
                    MλFailed(cursorfragments.Cursor.Value);
                }
                else
                {
                    MλMatched(cursorfragments.Cursor.Value);
                    lPar = cursorfragments.Cursor.Value;
                    if (cursorfragments.Cursor.MoveNext())
                    {
                        if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                        {
                            MλFailed(cursorfragments.Cursor.Value);
                        }
                        else
                        {
                            MλMatched(cursorfragments.Cursor.Value);
                            rPar = cursorfragments.Cursor.Value;
                            cursorfragments.Cursor.SyncParent();
                            return CreateTptProducerOperatorName(access, lPar, rPar);
                        }
                    }
                }
            }
            // Reached when ( or ) does not match or tokens run out after (; the rule still
            // succeeds with the access alone.
            cursorfragments.Cursor.Restore();
            rPar = savedRPar;
            lPar = savedLPar;
            cursorfragments.Cursor.SyncParent();
            return CreateTptProducerOperatorName(access, lPar, rPar);
        }
        /// <summary>
        /// Parses a single access followed by an optional parenthesized delimited table name. Once
        /// the access matches the rule succeeds, with delimitedTableName left default when the
        /// parenthesized part does not match; e.g. t ('x') fills both parts, while t alone fills
        /// only the access.
        /// </summary>
        protected TdsTptProducerTemplateSpec ProducerTemplateSpec(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            var mλsavepoint = 0;
            TdsSingleAccess r1access = default;
            TdsSingleAccess access = default;
            TdsTptParenthesizedDelimitedTableName r1delimitedTableName = default;
            TdsTptParenthesizedDelimitedTableName delimitedTableName = default;
            TdsTptParenthesizedDelimitedTableName r600delimitedTableName = delimitedTableName;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                cursorfragments.Cursor.Save();
                Fragment<Token> r4 = cursorfragments.Cursor.CreateFragment();
                r1access = SingleAccess(r4);
                // The access is required; its failure rewinds and returns default.
                if (MatcherOps.MλIsFail(r1access))
                {
                    cursorfragments.Cursor.Rollback();
                    cursorfragments.Cursor.Reset(mλsavepoint);
                    return default;
                }
                cursorfragments.Cursor.Sync();
                cursorfragments.Cursor.Commit();
                access = r1access;
                // The outer Save marks the position after the access for the Restore used when the
                // table name is absent; the inner Save wraps the sub-rule call.
                cursorfragments.Cursor.Save();
                // The snapshot is default, so restoring it clears the table name on the fallback
                // path.
                r600delimitedTableName = delimitedTableName;
                cursorfragments.Cursor.Save();
                r4 = cursorfragments.Cursor.CreateFragment();
                r1delimitedTableName = ParenthesizedDelimitedTableName(r4);
                if (MatcherOps.MλIsFail(r1delimitedTableName))
                {
                    cursorfragments.Cursor.Rollback();
                }
                else
                {
                    cursorfragments.Cursor.Sync();
                    cursorfragments.Cursor.Commit();
                    delimitedTableName = r1delimitedTableName;
                    cursorfragments.Cursor.SyncParent();
                    return CreateTptProducerTemplateSpec(access, delimitedTableName);
                }
            }
            // Fallback without the parenthesized table name: rewind to after the access and build
            // the node with the access alone.
            cursorfragments.Cursor.Restore();
            delimitedTableName = r600delimitedTableName;
            cursorfragments.Cursor.SyncParent();
            return CreateTptProducerTemplateSpec(access, delimitedTableName);
        }
        /// <summary>
        /// Parses ( [delimited table name or single access] ). The contents are optional: the rule
        /// first tries them followed by ), and if ) does not follow it rewinds to just after ( and
        /// tries ) there. So ('a') yields a node with contents, while () yields one with default
        /// tableOrAccess.
        /// </summary>
        protected TdsTptParenthesizedDelimitedTableName ParenthesizedDelimitedTableName(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            uint mλflags = 0U;
            var mλsavepoint = 0;
            Token lPar = default;
            TdsTptDelimitedTableOrSingleAccess r1tableOrAccess = default;
            TdsTptDelimitedTableOrSingleAccess tableOrAccess = default;
            Token rPar = default;
            TdsTptDelimitedTableOrSingleAccess r1200tableOrAccess1 = tableOrAccess;
            // Stays false unless the contents parse, so a failed contents parse goes straight to
            // the empty-contents retry.
            var tryRPar = false;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                var lParMatched = false;
                if (cursorfragments.Cursor.MoveNext())
                {
                    if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(cursorfragments.Cursor.Value);
                    }
                    else
                    {
                        MλMatched(cursorfragments.Cursor.Value);
                        lPar = cursorfragments.Cursor.Value;
                        lParMatched = true;
                    }
                }
                // The opening parenthesis is required.
                if (!lParMatched)
                {
                    cursorfragments.Cursor.Reset(mλsavepoint);
                    return default;
                }
                // Mark for the empty-contents retry and for the final Rollback.
                cursorfragments.Cursor.Save();
                r1200tableOrAccess1 = tableOrAccess;
                cursorfragments.Cursor.Save();
                Fragment<Token> r4 = cursorfragments.Cursor.CreateFragment();
                r1tableOrAccess = DelimitedTableNameOrSingleAccess(r4);
                if (MatcherOps.MλIsFail(r1tableOrAccess))
                {
                    cursorfragments.Cursor.Rollback();
                }
                else
                {
                    cursorfragments.Cursor.Sync();
                    cursorfragments.Cursor.Commit();
                    tableOrAccess = r1tableOrAccess;
                    tryRPar = true;
                }
            }
            while (true)
            {
                if (tryRPar && cursorfragments.Cursor.MoveNext())
                {
                    if (cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                    {
                        MλMatched(cursorfragments.Cursor.Value);
                        rPar = cursorfragments.Cursor.Value;
                        cursorfragments.Cursor.SyncParent();
                        return CreateTptParenthesizedDelimitedTableName(lPar, tableOrAccess, rPar);
                    }
                    MλFailed(cursorfragments.Cursor.Value);
                }
                // Bit 0x1 means the empty-contents retry has already failed, so the rule gives up.
                if ((mλflags & 0x00000001U) != 0)
                {
                    break;
                }
                mλflags |= 0x00000001U;
                // Rewind to just after ( and drop the contents before trying ) again.
                cursorfragments.Cursor.Restore();
                tableOrAccess = r1200tableOrAccess1;
                tryRPar = true;
            }
            // Rollback pairs with the Save made after (, then Reset returns to the rule's starting
            // point.
            cursorfragments.Cursor.Rollback();
            cursorfragments.Cursor.Reset(mλsavepoint);
            return default;
        }
        /// <summary>
        /// Ordered choice: a single access is tried first, a delimited table name second, both from
        /// the same starting token. The winner is wrapped in the matching slot of a Choice and
        /// passed to CreateTptDelimitedTableNameOrSingleAccess; default when neither matches.
        /// </summary>
        protected TdsTptDelimitedTableOrSingleAccess DelimitedTableNameOrSingleAccess(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            var mλsavepoint = 0;
            TdsSingleAccess r1access = default;
            TdsSingleAccess access = default;
            TdsTptDelimitedTableName r1tableName = default;
            TdsTptDelimitedTableName tableName = default;
            Fragment<Token> r1;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                cursorfragments.Cursor.Save();
                r1 = cursorfragments.Cursor.CreateFragment();
                r1access = SingleAccess(r1);
                if (MatcherOps.MλIsFail(r1access))
                {
                    cursorfragments.Cursor.Rollback();
                }
                else
                {
                    cursorfragments.Cursor.Sync();
                    cursorfragments.Cursor.Commit();
                    access = r1access;
                    cursorfragments.Cursor.SyncParent();
                    return CreateTptDelimitedTableNameOrSingleAccess((Choice<TdsTptDelimitedTableName, TdsSingleAccess>)access);
                }
            }
            // Rewinds so DelimitedTableName starts at the same token the SingleAccess attempt
            // started at.
            cursorfragments.Cursor.Reset(mλsavepoint);
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                cursorfragments.Cursor.Save();
                r1 = cursorfragments.Cursor.CreateFragment();
                r1tableName = DelimitedTableName(r1);
                if (MatcherOps.MλIsFail(r1tableName))
                {
                    cursorfragments.Cursor.Rollback();
                }
                else
                {
                    cursorfragments.Cursor.Sync();
                    cursorfragments.Cursor.Commit();
                    tableName = r1tableName;
                    cursorfragments.Cursor.SyncParent();
                    return CreateTptDelimitedTableNameOrSingleAccess((Choice<TdsTptDelimitedTableName, TdsSingleAccess>)tableName);
                }
            }
            cursorfragments.Cursor.Reset(mλsavepoint);
            return default;
        }
        /// <summary>
        /// Parses an optional DELIMITED keyword followed by a required literal. The keyword variant
        /// is tried first; if it does not lead to a literal, the literal is tried again from the
        /// starting position with the keyword cleared. For example, DELIMITED 'abc' records both,
        /// while 'abc' alone fails the keyword test and succeeds on the retry with _delimited left
        /// default.
        /// </summary>
        protected TdsTptDelimitedTableName DelimitedTableName(in Fragment<Token> s)
        {
            var cursorfragments = new CursorForFragment<Token>();
            uint mλflags = 0U;
            var mλsavepoint = 0;
            Token _delimited = default;
            TdsLiteralExpr r1nestedStr = default;
            TdsLiteralExpr nestedStr = default;
            Token r400_delimited = _delimited;
            var tryLiteral = false;
            if (s.MλAlloc(ref cursorfragments))
            {
                mλsavepoint = cursorfragments.Cursor.RootIndex;
                // Mark for the retry without the keyword and for the final Rollback.
                cursorfragments.Cursor.Save();
                // No token at all: bit 0x1 is set up front so LiteralExpr is tried only once, with
                // no retry.
                if (!cursorfragments.Cursor.MoveNext())
                {
                    mλflags |= 0x00000001U;
                    tryLiteral = true;
                }
                else
                {
                    r400_delimited = _delimited;
                    // When the first token is not DELIMITED, tryLiteral stays false and the first
                    // loop iteration goes straight to the retry from the start.
                    if (!(cursorfragments.Cursor.Value != null && cursorfragments.Cursor.Value.MλMatch(Tokens._DELIMITED, this, default(RObjectType))))
                    {
                        MλFailed(cursorfragments.Cursor.Value);
                    }
                    else
                    {
                        MλMatched(cursorfragments.Cursor.Value);
                        _delimited = cursorfragments.Cursor.Value;
                        tryLiteral = true;
                    }
                }
            }
            while (true)
            {
                if (tryLiteral)
                {
                    cursorfragments.Cursor.Save();
                    Fragment<Token> r4 = cursorfragments.Cursor.CreateFragment();
                    r1nestedStr = LiteralExpr(r4);
                    if (MatcherOps.MλIsFail(r1nestedStr))
                    {
                        cursorfragments.Cursor.Rollback();
                    }
                    else
                    {
                        cursorfragments.Cursor.Sync();
                        cursorfragments.Cursor.Commit();
                        nestedStr = r1nestedStr;
                        cursorfragments.Cursor.SyncParent();
                        return CreateTptDelimitedTableName(_delimited, nestedStr);
                    }
                }
                // Bit 0x1 set means the attempt without the keyword has already been made.
                if ((mλflags & 0x00000001U) != 0)
                {
                    break;
                }
                // Rewind to before the keyword position and clear the recorded keyword, then retry
                // the literal from there.
                cursorfragments.Cursor.Restore();
                mλflags |= 0x00000001U;
                _delimited = r400_delimited;
                tryLiteral = true;
            }
            // Rollback pairs with the initial Save, and Reset returns to the rule's savepoint
            // before signalling failure.
            cursorfragments.Cursor.Rollback();
            cursorfragments.Cursor.Reset(mλsavepoint);
            return default;
        }
    }
}
