/*
 * Turns tokens and already-built child nodes into Oracle-specific syntax-tree nodes for
 * materialized view clauses, refresh options, lock clauses and a few query and expression forms.
 * Each Create method does one of two things with a token: it wraps it with ToAtom and the keyword
 * expected at that spot, or it passes it to a To...Keyword helper. Those helpers ask the shared
 * keyword mapper for an enum value of a named keyword type. Children that may be absent are cast
 * to Option before reaching the node constructor. The class keeps no state of its own beyond the
 * static mapper.
 */
using System;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using A = Miberia.AnsiSql.AST;

using O = Miberia.Ora.Sql.Ast;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Zenletia.Common.AST;
using O_A = Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Static, so every OraParser instance shares the one OraKeywordMapper.Instance for all
        /// keyword lookups below.
        /// </summary>
        private static OraKeywordMapper mapper = OraKeywordMapper.Instance;

        #region Materialized views

        /// <summary>
        /// Builds a WITH or WITHOUT REDUCED PRECISION clause; only the first token goes through a
        /// mapper-style helper, while REDUCED and PRECISION are fixed keyword atoms.
        /// </summary>
        protected virtual O.OraReducedPrecisionClause CreateReducedPrecisionClause(Token withWithout, Token reduced, Token precision)
        {
            return new O.OraReducedPrecisionClause(
                ToWithOrWithoutKeyword(withWithout),
                ToAtom(reduced, O.Keyword.Reduced),
                this.ToAtom(precision, A.Keyword.Precision));
        }

        /// <summary>
        /// The reduced-precision clause is optional after ON PREBUILT TABLE, so it is cast to
        /// Option while the three fixed keywords are passed as plain atoms.
        /// </summary>
        protected virtual O.OraOnPrebuiltTableClause CreateOnPrebuiltTableClause(Token on, Token prebuilt, Token table, O.OraReducedPrecisionClause reducedPrecision)
        {
            return new O.OraOnPrebuiltTableClause(
                this.ToAtom(on, A.Keyword.On),
                ToAtom(prebuilt, O.Keyword.Prebuilt),
                this.ToAtom(table, A.Keyword.Table),
                (Option<O.OraReducedPrecisionClause>)reducedPrecision);
        }

        /// <summary>
        /// Collects the optional starting physical property, any following clauses and an optional
        /// build clause into one properties node.
        /// </summary>
        protected virtual O.OraPhysicalAndMaterializedViewProperties CreatePhysicalAndMaterializedViewProperties(O.OraStartingPhysicalProperty physicalProperties, IList<A.SqlClause> properties, O.OraBuildClause buildClause)
        {
            var startingProperty = (Option<O.OraStartingPhysicalProperty>)physicalProperties;
            // The null check on the next line covers both a null input list and a null result from
            // ToSeq, so the node always receives a sequence. For example, no properties yields an
            // empty sequence, and three properties yield a three-element sequence.
            Sequence<A.SqlClause> clauses = properties != null ? properties.ToSeq() : null;
            if (clauses == null)
            {
                clauses = (Sequence<A.SqlClause>)new List<A.SqlClause>();
            }
            return new O.OraPhysicalAndMaterializedViewProperties(startingProperty, clauses, (Option<O.OraBuildClause>)buildClause);
        }

        /// <summary>
        /// Pairs the BUILD atom with whichever of IMMEDIATE or DEFERRED the second token holds,
        /// resolved through ToInmediateOrDeferredKeyword.
        /// </summary>
        protected virtual O.OraBuildClause CreateBuildClause(Token build, Token immediateDeferred)
        {
            return new O.OraBuildClause(this.ToAtom(build, A.Keyword.Build), ToInmediateOrDeferredKeyword(immediateDeferred));
        }

        protected virtual O.OraUsingIndexClause CreateMaterializedViewUsingIndexClause(Token usingToken, Token index, IList<A.SqlClause> indexAttributes)
        {
            A.SqlKeyword usingKeyword = this.ToAtom(usingToken, A.Keyword.Using);
            A.SqlKeyword indexKeyword = this.ToAtom(index, A.Keyword.Index);
            // Stays null when the grammar supplied no index attributes, so USING INDEX with
            // nothing after it produces a node whose element is built from null.
            O.OraIndexPropertySequence indexProperties = null;
            if (indexAttributes != null)
            {
                indexProperties = new O.OraIndexPropertySequence(indexAttributes.ToSeq());
            }
            // The property sequence is first upcast to OraUsingIndexElement so its type matches
            // the element type of the Option that the constructor takes.
            return new O.OraUsingIndexClause(usingKeyword, indexKeyword, (Option<O.OraUsingIndexElement>)(O.OraUsingIndexElement)indexProperties);
        }

        protected virtual O.OraUsingNoIndexClause CreateUsingNoIndexClause(Token @using, Token no, Token index)
        {
            return new O.OraUsingNoIndexClause(
                this.ToAtom(@using, A.Keyword.Using),
                this.ToAtom(no, A.Keyword.No),
                this.ToAtom(index, A.Keyword.Index));
        }

        /// <summary>
        /// Wraps whichever of USING INDEX or USING NO INDEX the grammar matched; the Choice carries
        /// exactly one of the two.
        /// </summary>
        protected virtual O.OraMaterializedViewIndexClause CreateMaterializedViewIndexClause(Choice<O.OraUsingIndexClause, O.OraUsingNoIndexClause> usingIndexOrUsingNoIndex)
        {
            return new O.OraMaterializedViewIndexClause(usingIndexOrUsingNoIndex);
        }

        /// <summary>
        /// Unlike CreatePhysicalAndMaterializedViewProperties, this calls ToSeq on the element list
        /// directly, with no null check of its own.
        /// </summary>
        protected virtual O.OraMaterializedViewRefresh CreateMaterializedViewRefresh(Token refresh, IList<O.OraRefreshElement> refreshElements)
        {
            return new O.OraMaterializedViewRefresh(this.ToAtom(refresh, A.Keyword.Refresh), refreshElements.ToSeq());
        }

        protected virtual O.OraRefreshMethod CreateRefreshMethod(Token keyword)
        {
            return new O.OraRefreshMethod(ToRefreshMethodKeyword(keyword));
        }

        /// <summary>
        /// Gets the keyword type name from typeof(O.RefreshMethod).Name and passes it, together
        /// with the token, to the mapper. The result node keeps the token's raw text, the mapped
        /// enum value, and metadata built from the token by the base class. A null token returns
        /// null, which lets optional grammar positions pass through.
        /// </summary>
        protected virtual O.OraRefreshMethodKeyword ToRefreshMethodKeyword(Token token)
        {
            AtomMetadata metadata = default;
            if (token != null)
            {
                string keywordType = typeof(O.RefreshMethod).Name;
                return new O.OraRefreshMethodKeyword(token.val, mapper.GetKeyword<O.RefreshMethod>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        protected virtual O.OraRefreshOnOption CreateRefreshOnOption(Token on, Token option)
        {
            return new O.OraRefreshOnOption(this.ToAtom(on, A.Keyword.On), ToRefreshOnOptionKeyword(option));
        }

        /// <summary>
        /// Same lookup pattern as ToRefreshMethodKeyword, keyed on the RefreshOnOption enum.
        /// </summary>
        protected virtual O.OraRefreshOnOptionKeyword ToRefreshOnOptionKeyword(Token token)
        {
            AtomMetadata metadata = default;
            if (token != null)
            {
                string keywordType = typeof(O.RefreshOnOption).Name;
                return new O.OraRefreshOnOptionKeyword(token.val, mapper.GetKeyword<O.RefreshOnOption>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        /// <summary>
        /// Gathers the START WITH and NEXT parts, in the order the grammar collected them, into one
        /// sequence node.
        /// </summary>
        protected virtual O.OraRefreshStartWithNextClause CreateRefreshStartWithNextClause(IList<O.OraStartWithNextElement> startWithNextElements)
        {
            return new O.OraRefreshStartWithNextClause(startWithNextElements.ToSeq());
        }

        /// <summary>
        /// The date argument is any SQL expression, not only a literal.
        /// </summary>
        protected virtual O.OraRefreshStartWith CreateRefreshStartWith(Token start, Token @with, A.SqlExpr date)
        {
            return new O.OraRefreshStartWith(
                this.ToAtom(start, Miberia.AnsiSql.AST.Keyword.Startt),
                this.ToAtom(@with, A.Keyword.With),
                date);
        }

        protected virtual O.OraRefreshNext CreateRefreshNext(Token next, A.SqlExpr date)
        {
            return new O.OraRefreshNext(this.ToAtom(next, A.Keyword.Next), date);
        }

        /// <summary>
        /// The second argument holds either a primary-key node or an Oracle keyword node; the
        /// grammar decides which, and this method passes the Choice on unchanged.
        /// </summary>
        protected virtual O.OraRefreshWithClause CreateRefreshWithClause(Token @with, Choice<A.SqlPrimaryKey, O.OraKeyword> primaryKeyOrRowid)
        {
            return new O.OraRefreshWithClause(this.ToAtom(@with, A.Keyword.With), primaryKeyOrRowid);
        }

        /// <summary>
        /// DEFAULT, MASTER or LOCAL, and the segment name are all optional and are cast to Option.
        /// ROLLBACK and SEGMENT are always present.
        /// </summary>
        protected virtual O.OraRollbackSegmentItem CreateRollbackSegmentItem(Token defaultKeyword, Token masterLocal, Token rollback, Token segment, A.SqlName name)
        {
            return new O.OraRollbackSegmentItem(
                (Option<A.SqlKeyword>)this.ToAtom(defaultKeyword, A.Keyword.Default),
                (Option<O.OraMasterLocalKeyword>)ToMasterLocalKeyword(masterLocal),
                this.ToAtom(rollback, A.Keyword.Rollback),
                ToAtom(segment, O.Keyword.Segment),
                (Option<A.SqlName>)name);
        }

        protected virtual O.OraRefreshUsingRollbackSegments CreateRefreshUsingRollbackSegments(Token usingKeyword, IList<O.OraRollbackSegmentItem> rollbackSegments)
        {
            return new O.OraRefreshUsingRollbackSegments(this.ToAtom(usingKeyword, A.Keyword.Using), rollbackSegments.ToSeq());
        }

        protected virtual O.OraRefreshUsingConstraints CreateRefreshUsingConstraints(Token usingKeyword, Token enforcedTrusted, Token constraints)
        {
            return new O.OraRefreshUsingConstraints(
                this.ToAtom(usingKeyword, A.Keyword.Using),
                ToEnforcedTrustedKeyword(enforcedTrusted),
                this.ToAtom(constraints, A.Keyword.Constraints));
        }

        /// <summary>
        /// Same null-returning lookup pattern as the other keyword helpers, keyed on the
        /// EnforcedTrusted enum.
        /// </summary>
        protected virtual O.OraEnforcedTrustedKeyword ToEnforcedTrustedKeyword(Token token)
        {
            AtomMetadata metadata = default;
            if (token != null)
            {
                string keywordType = typeof(O.EnforcedTrusted).Name;
                return new O.OraEnforcedTrustedKeyword(token.val, mapper.GetKeyword<O.EnforcedTrusted>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        #endregion

        #region Keyword lookups

        /// <summary>
        /// Checks for null first and returns early. The result is the same as the helpers above,
        /// which declare the metadata local before the check.
        /// </summary>
        protected virtual O.OraLockModeKeyword ToLockModeKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = typeof(O.LockModeKeywords).Name;
            AtomMetadata metadata = default;
            return new O.OraLockModeKeyword(token.val, mapper.GetKeyword<O.LockModeKeywords>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraComparisonOperator ToComparisonOperator(Token token)
        {
            if (token == null)
            {
                return null;
            }
            // The type name is written as a literal here, whereas ToLockModeKeyword uses
            // typeof(...).Name. Each literal in this region spells the enum's name exactly, and a
            // rename of the enum would not update the literal.
            string keywordType = "ComparisonOperators";
            AtomMetadata metadata = default;
            return new O.OraComparisonOperator(token.val, mapper.GetKeyword<O.ComparisonOperators>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraReferencingOptionKeyword ToReferencingOptionKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "ReferencingOption";
            AtomMetadata metadata = default;
            return new O.OraReferencingOptionKeyword(token.val, mapper.GetKeyword<O.ReferencingOption>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraForwardReverseKeyword ToForwardReverseKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "ForwardReverse";
            AtomMetadata metadata = default;
            return new O.OraForwardReverseKeyword(token.val, mapper.GetKeyword<O.ForwardReverse>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraForceValidateKeyword ToForceValidateKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "ForceValidate";
            AtomMetadata metadata = default;
            return new O.OraForceValidateKeyword(token.val, mapper.GetKeyword<O.ForceValidate>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraFollowsPrecedesKeyword ToFollowsPrecedesKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "FollowsPrecedes";
            AtomMetadata metadata = default;
            return new O.OraFollowsPrecedesKeyword(token.val, mapper.GetKeyword<O.FollowsPrecedes>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        /// <summary>
        /// Follows the same token-to-mapped-keyword pattern as the other helpers in this region; a
        /// null token gives null.
        /// </summary>
        protected virtual O.OraAssociateDisassociateKeyword toAssociateDisassociateKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "AssociateDisassociate";
            AtomMetadata metadata = default;
            return new O.OraAssociateDisassociateKeyword(token.val, mapper.GetKeyword<O.AssociateDisassociate>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraEnableDisableForceKeyword toEnableDisableForceKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "EnableDisableForce";
            AtomMetadata metadata = default;
            return new O.OraEnableDisableForceKeyword(token.val, mapper.GetKeyword<O.EnableDisableForce>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraDmlDdlQueryKeyword toDmlDdlQueryKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "DmlDdlQuery";
            AtomMetadata metadata = default;
            return new O.OraDmlDdlQueryKeyword(token.val, mapper.GetKeyword<O.DmlDdlQuery>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraDdlEventKeyword toDdlEventKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "DdlEvents";
            AtomMetadata metadata = default;
            return new O.OraDdlEventKeyword(token.val, mapper.GetKeyword<O.DdlEvents>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        protected virtual O.OraDatabaseEventKeyword toDatabaseEventKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keywordType = "DatabaseEvents";
            AtomMetadata metadata = default;
            return new O.OraDatabaseEventKeyword(token.val, mapper.GetKeyword<O.DatabaseEvents>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        /// <summary>
        /// Used by CreateRollbackSegmentItem, where its null result for a missing MASTER or LOCAL
        /// token is then cast to Option.
        /// </summary>
        protected virtual O.OraMasterLocalKeyword ToMasterLocalKeyword(Token token)
        {
            AtomMetadata metadata = default;
            if (token != null)
            {
                string keywordType = typeof(O.MasterLocal).Name;
                return new O.OraMasterLocalKeyword(token.val, mapper.GetKeyword<O.MasterLocal>(token, keywordType), ref base.CreateAtomMetadata(token, ref metadata, false));
            }
            return null;
        }

        #endregion

        #region Materialized view options

        /// <summary>
        /// Builds NEVER REFRESH from two fixed keyword atoms.
        /// </summary>
        protected virtual O.OraNeverRefresh CreateNeverRefresh(Token never, Token refresh)
        {
            return new O.OraNeverRefresh(this.ToAtom(never, A.Keyword.Never), this.ToAtom(refresh, A.Keyword.Refresh));
        }

        protected virtual O.OraMaterializedViewForUpdateClause CreateMaterializedViewForUpdateClause(Token forToken, Token update)
        {
            return new O.OraMaterializedViewForUpdateClause(this.ToAtom(forToken, A.Keyword.For), this.ToAtom(update, A.Keyword.Update));
        }

        /// <summary>
        /// The ENABLE or DISABLE token is resolved by the base class, not by this class's mapper.
        /// </summary>
        protected virtual O.OraOnQueryComputationClause CreateOnQueryComputationClause(Token enableDisable, Token on, Token query, Token computation)
        {
            return new O.OraOnQueryComputationClause(
                base.CreateEnableDisableKeyword(enableDisable),
                this.ToAtom(on, A.Keyword.On),
                this.ToAtom(query, A.Keyword.Query),
                ToAtom(computation, O.Keyword.Computation));
        }

        /// <summary>
        /// Same ENABLE or DISABLE handling as CreateOnQueryComputationClause, followed by QUERY and
        /// REWRITE atoms.
        /// </summary>
        protected virtual O.OraQueryRewriteClause CreateOraQueryRewriteClause(Token enableDisable, Token query, Token rewrite)
        {
            return new O.OraQueryRewriteClause(
                base.CreateEnableDisableKeyword(enableDisable),
                this.ToAtom(query, A.Keyword.Query),
                ToAtom(rewrite, O.Keyword.Rewrite));
        }

        /// <summary>
        /// Labels and statements are turned into separate sequences, so the node holds a list of
        /// label tags alongside the labeled statements.
        /// </summary>
        protected virtual O.OraLabeledStat CreateLabeledStat(IList<A.SqlLabelTagged> labels, IList<A.ISqlStatement> statement)
        {
            return new O.OraLabeledStat(labels.ToSeq(), statement.ToSeq());
        }

        /// <summary>
        /// Wraps an ANSI insert column list unchanged in its Oracle node type.
        /// </summary>
        protected virtual O.OraInsertColumnList CreateOraInsertColumnList(A.SqlInsertColumnList columnsList)
        {
            return new O.OraInsertColumnList(columnsList);
        }

        #endregion

        /// <summary>
        /// Reads op.kind without a null check, so op must not be null. Only the CONNECT_BY_ROOT
        /// token kind gets an Oracle node; every other operator falls through to the ANSI handling.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlExpr ToUnaryOperation(Token op, Miberia.AnsiSql.AST.SqlExpr expr)
        {
            if (op.kind == Tokens._CONNECT_BY_ROOT)
            {
                return new O.OraConnectByRoot(ToAtom(op, O.Keyword.Connect_By_Root), expr);
            }
            else
            {
                return base.ToUnaryOperation(op, expr); 
            }
        }
        /// <summary>
        /// Not virtual, unlike the other builders, so subclasses cannot override it. It joins two
        /// literals with a double-dot punctuator, as in a range 1..10.
        /// </summary>
        protected O.OraFieldRangeCondition CreateRangeCondition(A.SqlLiteral start, Token tk, A.SqlLiteral end)
        {
            return new O_A.OraFieldRangeCondition(start, this.ToAtom(tk, Miberia.AnsiSql.AST.Punctuator.DoubleDot), end);
        }

        /// <summary>
        /// Returns a parenthesized query with optional ORDER BY, result offset and FETCH FIRST
        /// parts. The declared return type is the ANSI SqlSetQuery, so callers see the node through
        /// that base type.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSetQuery CreateOraNestedQuery(Token lpar, Miberia.AnsiSql.AST.ISqlQuery select, Token rpar, Miberia.AnsiSql.AST.SqlOrderBy or, Miberia.AnsiSql.AST.SqlResultOffsetClause ro, Miberia.AnsiSql.AST.SqlFetchFirstClause fft) 
        {
            return new O.OraNestedQuery(this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                select,
               this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                (Option<A.SqlOrderBy>)or,
                (Option<A.SqlResultOffsetClause>)ro,
                (Option<A.SqlFetchFirstClause>)fft);
        }



        /// <summary>
        /// The single token is resolved by ToUsableUnusableKeyword into a USABLE or UNUSABLE
        /// keyword node.
        /// </summary>
        protected virtual O.OraUsableUnusableOption CreateUsableUnusableOption(Token tk) 
        {
            return new O.OraUsableUnusableOption(ToUsableUnusableKeyword(tk));
        }

        /// <summary>
        /// ONLINE and the invalidation clause are both optional and cast to Option; the usable or
        /// unusable keyword is always resolved.
        /// </summary>
        protected virtual O.OraAlterUsableUnusableOption CreateAlterUsableUnusableOption(Token tk, Token online, O.OraDeferredImmediateInvalidation invalidation)
        {
            return new O.OraAlterUsableUnusableOption(ToUsableUnusableKeyword(tk), (Option<O.OraKeyword>)ToAtom(online, O.Keyword.Online), (Option<O.OraDeferredImmediateInvalidation>)invalidation);
        }

        #region Locks
        /// <summary>
        /// Builds an EXCLUSIVE lock mode node from one fixed keyword atom.
        /// </summary>
        protected virtual O.OraLockExclusiveClause CreateLockExclusiveClause(Token exclusive)
        {
            return new O.OraLockExclusiveClause(ToAtom(exclusive, O.Keyword.Exclusive));
        }

        /// <summary>
        /// Here the lock mode keyword is passed directly rather than as an Option, as in ROW SHARE
        /// or ROW EXCLUSIVE.
        /// </summary>
        protected virtual O.OraLockRowClause CreateLockRowClause(Token row, Token lockModeKeyword)
        {
            return new O.OraLockRowClause(
                this.ToAtom(row, A.Keyword.Row),
                ToLockModeKeyword(lockModeKeyword)
                );
        }

        /// <summary>
        /// Covers the SHARE forms. For plain SHARE both trailing tokens are null, and
        /// ToLockModeKeyword returns null for its part. For SHARE ROW EXCLUSIVE the middle token
        /// maps through the lock mode keywords and the last becomes an EXCLUSIVE atom.
        /// </summary>
        protected virtual O.OraLockShareClause CreateLockShareClause(Token share, Token lockModeKeyword, Token exclusive)
        {
            return new O.OraLockShareClause(ToAtom(share, O.Keyword.Share),
                (Option<O.OraLockModeKeyword>)ToLockModeKeyword(lockModeKeyword), (Option<O.OraKeyword>)ToAtom(exclusive, O.Keyword.Exclusive));
        }

        protected virtual O.OraArrobaDblinkOrPartition CreateArrobaDblinkOrPartition(Choice<O.OraArrobaDblink, O.OraPartitionExtensionClause> dblinkOrPartition) 
        {
            return new O.OraArrobaDblinkOrPartition(dblinkOrPartition);
        }

        /// <summary>
        /// The table name is required; the dblink or partition suffix is optional and cast to
        /// Option.
        /// </summary>
        protected virtual O.OraLockTableName CreateLockTableName(A.SqlName name, O.OraArrobaDblinkOrPartition dblinkOrPartition) 
        {
            return new O.OraLockTableName(name, (Option<O.OraArrobaDblinkOrPartition>)dblinkOrPartition);
        }
        #endregion
    }
}
