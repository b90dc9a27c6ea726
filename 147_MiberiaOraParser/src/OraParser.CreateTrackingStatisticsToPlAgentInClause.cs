/*
 * Turns tokens and already-built sub-nodes from the Oracle grammar into syntax-tree nodes for
 * tracking statistics, bitmap join, domain and XML index clauses, RATIO_TO_REPORT, view and column
 * options, COMMIT, materialized view logs, storage clauses and PL/SQL call specifications. Each
 * Create method converts its fixed words and punctuation with ToAtom, converts words that can be
 * one of several choices with a To...Keyword helper, joins comma-separated lists with ToCommaSeq,
 * and hands everything to a single node constructor. Sub-nodes made by earlier Create calls arrive
 * as arguments, so nested clauses are built inner part first. The To...Keyword helpers share one
 * pattern: a null token gives null, and any other token gives a typed keyword node holding its
 * text, an enum value looked up through mapper, and its atom metadata.
 */
#pragma warning disable RULE_MumboJumboApp_MethodBody
#pragma warning restore RULE_MumboJumboApp_MethodBody
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;


namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {

        #region Create Protected Methods

        /// <summary>
        /// The fixed words AFTER, OF and NO become atoms tagged with their ANSI Keyword values,
        /// while the unit word and the access/creation/modification word go through the two helpers
        /// below, which return null when their token is null; the literal is passed on unchanged.
        /// </summary>
        protected virtual OraTrackingStatisticsClause CreateTrackingStatisticsClause(Token after, SqlLiteral literal, Token daysMonthsYearsKeyword, Token of, Token no, Token accessCreationModificationKeyword)
          /*#CreateFunctionContent_Start 8d3e5b359b4ac301d5b4fb5a8446a662ad358177ff83c048caf7cdb7b3032b70 */
        {
            return new OraTrackingStatisticsClause(
                this.ToAtom(after, Keyword.After), literal, ToDaysMonthsYearsKeyword(daysMonthsYearsKeyword), 
                this.ToAtom(of, Keyword.Of), this.ToAtom(no, Keyword.No), ToAccessCreationModificationKeyword(accessCreationModificationKeyword));
        }
          /*#CreateFunctionContent_End 8d3e5b359b4ac301d5b4fb5a8446a662ad358177ff83c048caf7cdb7b3032b70 */

        protected virtual OraDaysMonthsYearsKeyword ToDaysMonthsYearsKeyword(Token token)
          /*#CreateFunctionContent_Start 0f4a8f81412a30f707ddf759abc03562f29acf44b149b6e271d50d2e2aa59569 */
        {
            // The null check comes first so that mapper and CreateAtomMetadata are only reached
            // for a token that was actually parsed; an absent word leaves a null slot in the
            // clause.
            if (token != null)
            {
                const string typeName = nameof(DaysMonthsYears);
                // The node keeps the raw token.val text next to the enum value that mapper finds
                // for it, with nameof giving the string "DaysMonthsYears" as the type name;
                // CreateAtomMetadata returns by reference, which is why its result is passed with
                // ref.
                return new OraDaysMonthsYearsKeyword(token.val, mapper.GetKeyword<DaysMonthsYears>(token, typeName), ref CreateAtomMetadata(token));
            }

            return null;
        }
          /*#CreateFunctionContent_End 0f4a8f81412a30f707ddf759abc03562f29acf44b149b6e271d50d2e2aa59569 */

        protected virtual OraAccessCreationModificationKeyword ToAccessCreationModificationKeyword(Token token)
          /*#CreateFunctionContent_Start fc41099e740daa5a7f3274a4e7c57793fbd8867ad79d6d83a405b892597509bd */
        {
            // Follows the same pattern as ToDaysMonthsYearsKeyword, but maps into the
            // AccessCreationModification enum and passes that name as the type name.
            if (token != null)
            {
                const string typeName = nameof(AccessCreationModification);
                return new OraAccessCreationModificationKeyword(token.val, mapper.GetKeyword<AccessCreationModification>(token, typeName), ref CreateAtomMetadata(token));
            }

            return null;
        }
          /*#CreateFunctionContent_End fc41099e740daa5a7f3274a4e7c57793fbd8867ad79d6d83a405b892597509bd */

        protected virtual OraBitmapJoinIndexClause CreateBitmapJoinIndexClause(SqlName tableName, Token lpar, IList<OraNameOrAliasWithIndexExpr> nmeAlsIndxExpr,  IList<Token> comma, Token rpar, Token from, IList<OraNameWithAlias> nmeWthAls, IList<Token> comma2, SqlWhereClause whereCond, OraLocalPartitionedIndex lclPartIndx, IList<SqlClause> indxAttr)
          /*#CreateFunctionContent_Start e00186db09877fd1f6eacd0eacaf8cd4230b694d68510748b4e1972fa386096f */
        {
            // The indexed-column list and the joined-table list each go to ToCommaSeq with their
            // own comma tokens. When indxAttr is null, meaning no index attributes were supplied,
            // a new empty Sequence takes its place, so the node always gets a sequence; for
            // example, a null indxAttr yields a Sequence<SqlClause> with no items. The WHERE
            // clause and local partitioned index node are passed through as given.
            return new OraBitmapJoinIndexClause(tableName, 
                this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                this.ToCommaSeq(nmeAlsIndxExpr, comma),
                this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), 
                this.ToAtom(from, Keyword.From), 
                this.ToCommaSeq(nmeWthAls, comma2), 
                whereCond, lclPartIndx, 
                indxAttr?.ToSeq() ?? new Sequence<SqlClause>()
               );
        }
          /*#CreateFunctionContent_End e00186db09877fd1f6eacd0eacaf8cd4230b694d68510748b4e1972fa386096f */

        protected virtual OraNameOrAliasWithIndexExpr CreateNameOrAliasWithIndexExpr(SqlAsCorrelationName asCorrelationName,SqlColumnNameElement columnNameElement)
          /*#CreateFunctionContent_Start cf6abacee2b1ada60c0c819a08cf5d91dde34a078bbdb33e7d63272b3cfad343 */
        {
            // Both parts are already built, so this factory only pairs them; overriding it is the
            // hook for substituting a different node.
            return new OraNameOrAliasWithIndexExpr(asCorrelationName, columnNameElement);
        }
          /*#CreateFunctionContent_End cf6abacee2b1ada60c0c819a08cf5d91dde34a078bbdb33e7d63272b3cfad343 */

        protected virtual OraNameWithAlias CreateNameWithAlias(SqlName tableName, SqlAsCorrelationName tableAlias)
          /*#CreateFunctionContent_Start e5c3bb25d4a27b9654f35dfb85af3a07317d58f5bcb05a2db6dda3c2b346ae57 */
        {
            // Pairs a table name with its optional correlation alias, passing both through without
            // any conversion.
            return new OraNameWithAlias(tableName, tableAlias);
        }
          /*#CreateFunctionContent_End e5c3bb25d4a27b9654f35dfb85af3a07317d58f5bcb05a2db6dda3c2b346ae57 */

        protected virtual OraDomainIndexClause CreateDomainIndexClause(SqlName name, OraLocalDomainIndexClause localDomainIndexClause, OraParallelClause parallelClause, OraODCIParameters odciParameters)
          /*#CreateFunctionContent_Start 5b06042061ba969c0b86fb88fb996ad754aed6bc8bd31e7acaa5924fa14c466e */
        {
            // All four parts come in fully built, so the domain index node is assembled without
            // converting any tokens.
            return new OraDomainIndexClause(name, localDomainIndexClause, parallelClause, odciParameters);
        }
          /*#CreateFunctionContent_End 5b06042061ba969c0b86fb88fb996ad754aed6bc8bd31e7acaa5924fa14c466e */

        protected virtual OraODCIParameters CreateODCIParameters(Token param, Token lpar, SqlLiteral odciParams, Token rpar)
          /*#CreateFunctionContent_Start f07971f355d8c044c18e8efb6b9257a110bf95b5e8057f080f2401ceb9a9ce2a */
        {
            // The PARAMETERS keyword and both parentheses become atoms, while the parameter text
            // between them stays the SqlLiteral the parser produced.
            return new OraODCIParameters(this.ToAtom(param, Keyword.Parameters), this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), odciParams, this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
          /*#CreateFunctionContent_End f07971f355d8c044c18e8efb6b9257a110bf95b5e8057f080f2401ceb9a9ce2a */

        protected virtual OraPartitionODCIParameters CreatePartitionODCIParameters(Token partition, SqlName partitionName, OraODCIParameters odciParameters)
          /*#CreateFunctionContent_Start 91bea10a46ef4e13f02d91f2f61ae5c69a9465c7fe94267aa68c52c3391af890 */
        {
            // The partition word is tagged with OraKeyword.Partition from the Oracle keyword set,
            // not the ANSI Keyword type that the Keyword alias points to.
            return new OraPartitionODCIParameters(this.ToAtom(partition,OraKeyword.Partition), partitionName, odciParameters);
        }
          /*#CreateFunctionContent_End 91bea10a46ef4e13f02d91f2f61ae5c69a9465c7fe94267aa68c52c3391af890 */

        protected virtual OraPartitionODCIParametersSeq CreatePartitionODCIParametersSeq(IList<OraPartitionODCIParameters> partODICParams, IList<Token> commas)
          /*#CreateFunctionContent_Start 3ccd0194eb4002df2a163ee5204f34942095a05d695566c0fd24ad80e60870db */
        {
            // Each entry built by CreatePartitionODCIParameters is joined with the commas that
            // separated it from the next, and the resulting comma sequence is wrapped in the list
            // node that CreateLocalDomainIndexClause consumes.
            return new OraPartitionODCIParametersSeq(this.ToCommaSeq(partODICParams, commas));
        }
          /*#CreateFunctionContent_End 3ccd0194eb4002df2a163ee5204f34942095a05d695566c0fd24ad80e60870db */

        protected virtual OraLocalDomainIndexClause CreateLocalDomainIndexClause(Token local, Token lpar, OraPartitionODCIParametersSeq partitionOdciParametersSeq, Token rpar)
          /*#CreateFunctionContent_Start 2d76760ce78fb174eef1193841d1487797497eefbc6f02af4c20fccf40f43495 */
        {
            // Wraps the partition parameter list from CreatePartitionODCIParametersSeq in LOCAL
            // and a pair of parentheses.
            return new OraLocalDomainIndexClause(this.ToAtom(local, Keyword.Local), 
                this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                partitionOdciParametersSeq,
                this.ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
          /*#CreateFunctionContent_End 2d76760ce78fb174eef1193841d1487797497eefbc6f02af4c20fccf40f43495 */

        protected virtual OraXMLIndexClause CreateOraXMLIndexClause(Token xdb, Token dot, Token xmlIndex, OraLocalXMLIndexClause localXmlIndexClause, OraParallelClause parallelClause, OraXMLIndexParameterClause xmlIndexParameterClause)
          /*#CreateFunctionContent_Start 6f3054cf85f836dd75927970f45d275f87e9c9ed193afc05744a83a1ab18b48c */
        {
            // The dot between XDB and XMLINDEX is tagged as the ANSI Operator.Dot rather than as a
            // punctuator; the local, parallel and parameter clauses are passed through as built.
            return new OraXMLIndexClause(this.ToAtom(xdb, OraKeyword.Xdb), this.ToAtom(dot, Miberia.AnsiSql.AST.Operator.Dot), this.ToAtom(xmlIndex, OraKeyword.XMLIndex), localXmlIndexClause, parallelClause, xmlIndexParameterClause);
        }
          /*#CreateFunctionContent_End 6f3054cf85f836dd75927970f45d275f87e9c9ed193afc05744a83a1ab18b48c */

        protected virtual OraPartitionXMLIndexParametersClause CreatePartitionXMLIndexParamatersClause(Token partition, SqlName name, OraXMLIndexParameterClause xmlIndexParameterClause)
          /*#CreateFunctionContent_Start 185770f2577ccdf64ec05e98f5c92f17ad79c109ac157cd198c04c86bf01689f */
        {
            // Mirrors CreatePartitionODCIParameters, but carries an XML index parameter clause
            // instead of ODCI parameters.
            return new OraPartitionXMLIndexParametersClause(this.ToAtom(partition,OraKeyword.Partition), name, xmlIndexParameterClause);
        }
          /*#CreateFunctionContent_End 185770f2577ccdf64ec05e98f5c92f17ad79c109ac157cd198c04c86bf01689f */

        protected virtual OraPartitionXMLIndexParametersClauseSeq CreatePartitionODCIParametersSeq(IList<OraPartitionXMLIndexParametersClause> partXmlIndxParamsCl, IList<Token> commas)
          /*#CreateFunctionContent_Start b4e66bd38932766f48370a7e9e868faba1b3043f4e6c555a817c69a52e1b4600 */
        {
            // This method shares its name with the ODCI overload above; C# picks this one when the
            // list holds OraPartitionXMLIndexParametersClause items, so each call site selects its
            // overload by the list's element type.
            return new OraPartitionXMLIndexParametersClauseSeq(this.ToCommaSeq(partXmlIndxParamsCl, commas));
        }
          /*#CreateFunctionContent_End b4e66bd38932766f48370a7e9e868faba1b3043f4e6c555a817c69a52e1b4600 */

        protected virtual OraLocalXMLIndexClause CrateLocalXMLIndexClause(Token local, Token lpar, OraPartitionXMLIndexParametersClauseSeq partitionXmlIndexParametersClauseSeq, Token rpar)
          /*#CreateFunctionContent_Start ee3aaad26d3be22419d9863faea5940d57b69849c2a25c1182bea35bb7950615 */
        {
            // Wraps the XML index partition list in LOCAL and parentheses, in the same shape as
            // CreateLocalDomainIndexClause.
            return new OraLocalXMLIndexClause(this.ToAtom(local, Keyword.Local), 
                 this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), 
                 partitionXmlIndexParametersClauseSeq,
                 this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
          /*#CreateFunctionContent_End ee3aaad26d3be22419d9863faea5940d57b69849c2a25c1182bea35bb7950615 */

        protected virtual OraRatioToReportFunction CreateRatioToReportFunction(Token rt, Token lp, SqlExpr expr, Token rp, OraOverAnalyticClause ov)
          /*#CreateFunctionContent_Start b5ffb89a7bcd9a797c652ed1261f3ad0131b37c779e92005a4d65f38ed92ddb9 */
        {
            // The function keyword and the parentheses around the argument become atoms; the
            // argument expression and the analytic OVER clause arrive already built.
            return new OraRatioToReportFunction(this.ToAtom(rt, OraKeyword.Ratio_to_report), this.ToAtom(lp, Miberia.AnsiSql.AST.Punctuator.Lpar), expr, this.ToAtom(rp, Miberia.AnsiSql.AST.Punctuator.Rpar), ov);
        }
          /*#CreateFunctionContent_End b5ffb89a7bcd9a797c652ed1261f3ad0131b37c779e92005a4d65f38ed92ddb9 */

        protected virtual OraNoForce CreateNoForce(Token no, Token force)
          /*#CreateFunctionContent_Start e984c618d4a41f89aa5a6879f242f9595b72cff1aa906f585b6b2e0e65566650 */
        {
            // Both words become atoms with ANSI Keyword values, No and Force.
            return new OraNoForce(
                this.ToAtom(no, Keyword.No), 
                this.ToAtom(force,Keyword.Force));
        }
          /*#CreateFunctionContent_End e984c618d4a41f89aa5a6879f242f9595b72cff1aa906f585b6b2e0e65566650 */

        protected virtual SqlViewSpecification CreateViewSpecification(OraTableSharing tableSharing, OraViewXmlObjectOrConstraints viewXmlObjectOrConstraints, OraDefaultCollationClause defaultCollationClause, OraBequeath bequeath)
          /*#CreateFunctionContent_Start f5737ad14b019af9b66479d07c10a8d940e1b5698f09e6cfc38e58591df8d936 */
        {
            // The declared return type is the ANSI SqlViewSpecification, but an
            // OraViewSpecification is created, so callers typed against the base parser receive
            // the Oracle node.
            return new OraViewSpecification(tableSharing, viewXmlObjectOrConstraints, defaultCollationClause, bequeath);
        }
          /*#CreateFunctionContent_End f5737ad14b019af9b66479d07c10a8d940e1b5698f09e6cfc38e58591df8d936 */

        protected virtual SqlViewOption CreateViewOptions(OraSubQueryRestrictionClause subQueryRestrictionClause, Token containerKeyword)
          /*#CreateFunctionContent_Start b763e7f0e036a8c3df5828ccabf07f966259012dbcc2378d4518d52bc7886690 */
        {
            // Returns the Oracle options node under the base SqlViewOption type; the container
            // word is converted by ToContainerKeyword instead of ToAtom because it can be one of
            // several words.
            return new OraViewOptions(subQueryRestrictionClause, this.ToContainerKeyword(containerKeyword));
        }
          /*#CreateFunctionContent_End b763e7f0e036a8c3df5828ccabf07f966259012dbcc2378d4518d52bc7886690 */

        protected virtual OraSortColumnOption CreateSortColumnOption(Token tksort)
          /*#CreateFunctionContent_Start eaa16ebec52f61de903f02a8c5eb9dd08cf603e4615acfd6e9e465f189a0d2d7 */
        {
            // Wraps the single SORT token as an Oracle keyword atom.
            return new OraSortColumnOption(this.ToAtom(tksort, OraKeyword.Sort));
        }
          /*#CreateFunctionContent_End eaa16ebec52f61de903f02a8c5eb9dd08cf603e4615acfd6e9e465f189a0d2d7 */

        protected virtual OraVisibleOrInvisibleColumnOption CreateVisibleOrInvisibleColumnOption(Token tk)
          /*#CreateFunctionContent_Start b4228bedd6a310353860d7c16d48a8cfd2667ac6be5c06f06b988eabc9508d8c */
        {
            // Uses a keyword helper rather than ToAtom because the one token can be either VISIBLE
            // or INVISIBLE.
            return new OraVisibleOrInvisibleColumnOption(this.ToVisibleOrInvisibleKeyword(tk));
        }
          /*#CreateFunctionContent_End b4228bedd6a310353860d7c16d48a8cfd2667ac6be5c06f06b988eabc9508d8c */

        protected virtual OraVirtualColumnOption CreateVirtualColumnOption(Token tkvirtual)
          /*#CreateFunctionContent_Start f3293c15d96172370015c8bce29f1a0ed5b62b096cdb8c7c834a6d2540567077 */
        {
            // Wraps the single VIRTUAL token as an Oracle keyword atom.
            return new OraVirtualColumnOption(this.ToAtom(tkvirtual, OraKeyword.Virtual));
        }
          /*#CreateFunctionContent_End f3293c15d96172370015c8bce29f1a0ed5b62b096cdb8c7c834a6d2540567077 */

        protected virtual OraAsExpressionColumnOption CreateAsExpressionColumnOption(Token tkas, Token lpar, SqlExpr expr, Token rpar)
          /*#CreateFunctionContent_Start cbe00d6f241b4abc382ce44be183a61d7dbda46fb7e98e7fcfccb823ce5fb169 */
        {
            // The AS token is tagged with Keyword.Aas, and the parentheses around the column
            // expression become punctuator atoms.
            return new OraAsExpressionColumnOption(this.ToAtom(tkas, Keyword.Aas), this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), expr, this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
          /*#CreateFunctionContent_End cbe00d6f241b4abc382ce44be183a61d7dbda46fb7e98e7fcfccb823ce5fb169 */

        protected virtual OraCommit CreateCommit(Token tkc, Token tkw, OraCommitBody body)
          /*#CreateFunctionContent_Start d1785ebd276bc5fe8080c1f8e6ccdeb37cb2ba2916be1de583eb8e68b27969ff */
        {
            // The third constructor argument is always Option.Empty regardless of the input; the
            // optional word after COMMIT goes through ToWorkTransactionKeyword.
            return new OraCommit(this.ToAtom(tkc, Keyword.Commit), this.ToWorkTransactionKeyword(tkw), Option.Empty, body);
        }
          /*#CreateFunctionContent_End d1785ebd276bc5fe8080c1f8e6ccdeb37cb2ba2916be1de583eb8e68b27969ff */

        protected virtual OraCommitBody CreateCommitBody(Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause)
          /*#CreateFunctionContent_Start 87b99e81856557ce389b3179c40647e8a7f2f39f7637ae176afcd0872bf33976 */
        {
            // The Choice holds exactly one alternative, either the comment/write form or the FORCE
            // form, and it is stored as given.
            return new OraCommitBody(clause);
        }
          /*#CreateFunctionContent_End 87b99e81856557ce389b3179c40647e8a7f2f39f7637ae176afcd0872bf33976 */

        protected virtual OraCommitCommentWriteClause CreateCommitCommentWriteClause(OraCommentClause cc, OraWriteClause wc)
          /*#CreateFunctionContent_Start 7caee30b7036ef610222bffe08c2d537c60928f0122edf9beaae9851c91f0ba3 */
        {
            // Pairs the COMMENT clause and the WRITE clause exactly as they were passed in.
            return new OraCommitCommentWriteClause(cc, wc);
        }
          /*#CreateFunctionContent_End 7caee30b7036ef610222bffe08c2d537c60928f0122edf9beaae9851c91f0ba3 */

        protected virtual OraCommitWriteOptionKeyword ToCommitWriteOptionKeyword(Token token)
          /*#CreateFunctionContent_Start 1fd0e375984d52fd60cc411f1d28c0f4ee1aa9f075d20984a167660df51d1905 */
        {
            // Follows the same pattern as the other keyword helpers, mapping into the
            // CommitWriteOption enum.
            if (token != null)
            {
                const string typeName = nameof(CommitWriteOption);
                return new OraCommitWriteOptionKeyword(token.val, mapper.GetKeyword<CommitWriteOption>(token, typeName), ref CreateAtomMetadata(token));
            }

            return null;
        }
          /*#CreateFunctionContent_End 1fd0e375984d52fd60cc411f1d28c0f4ee1aa9f075d20984a167660df51d1905 */

        protected virtual OraWriteClause CreateWriteClause(Token tkw, Token tkwnw, Token tkib)
          /*#CreateFunctionContent_Start 0b5eb7977d81de4042b994c22b35828e8b59164408a4e435a154d776e5e4f5cc */
        {
            // Both option tokens go through the same helper, so each one becomes a
            // CommitWriteOption keyword node, or null when it is absent; for example, WRITE
            // followed by a single option gives a null third argument.
            return new OraWriteClause(this.ToAtom(tkw, Keyword.Write), this.ToCommitWriteOptionKeyword(tkwnw), this.ToCommitWriteOptionKeyword(tkib));
        }
          /*#CreateFunctionContent_End 0b5eb7977d81de4042b994c22b35828e8b59164408a4e435a154d776e5e4f5cc */

        protected virtual OraCommitForceClause CreateCommitForceClause(Token tkf, SqlLiteral str, SqlIntervalFractionalPrecision intg)
          /*#CreateFunctionContent_Start dc601cca6e5c4e8c3f363b93c2e5e03942f13a9e96f784352b2c65ade491c26c */
        {
            // The FORCE word becomes an atom, while the string literal and the integer node, typed
            // as SqlIntervalFractionalPrecision, are passed through unchanged.
            return new OraCommitForceClause(this.ToAtom(tkf, Keyword.Force), str, intg);
        }
          /*#CreateFunctionContent_End dc601cca6e5c4e8c3f363b93c2e5e03942f13a9e96f784352b2c65ade491c26c */

        protected virtual OraCommentClause CreateCommentClause(Token tkc, SqlLiteral le)
          /*#CreateFunctionContent_Start 0c84a5dda92dd96c2e1e08b666dcd35b13c318d19407f4c1b233106e3ebc556b */
        {
            // COMMENT is tagged with the Oracle keyword set, and its literal text is kept as
            // parsed.
            return new OraCommentClause(this.ToAtom(tkc, OraKeyword.Comment), le);
        }
          /*#CreateFunctionContent_End 0c84a5dda92dd96c2e1e08b666dcd35b13c318d19407f4c1b233106e3ebc556b */

        protected virtual OraMaterializedViewLog CreateMaterializedViewLog(Token keyw, Token materialized, Token view, Token log)
          /*#CreateFunctionContent_Start e833155d9f4d2d27d35a316f821bcc9ad842e6f879018d83f245c7a0bc44c29c */
        {
            // The leading word is optional and is mapped by ToPreservePurgeKeyword, which gives
            // null when it is missing; MATERIALIZED, VIEW and LOG become ANSI keyword atoms.
            return new OraMaterializedViewLog(this.ToPreservePurgeKeyword(keyw), this.ToAtom(materialized, Keyword.Materialized), this.ToAtom(view, Keyword.View), this.ToAtom(log, Keyword.Log));
        }
          /*#CreateFunctionContent_End e833155d9f4d2d27d35a316f821bcc9ad842e6f879018d83f245c7a0bc44c29c */

        protected virtual OraPreservePurgeKeyword ToPreservePurgeKeyword(Token token)
          /*#CreateFunctionContent_Start 326a6c16c85a44ed44d4ecda350370cdc89dc61dcdf3a40cba7aa3675d69e977 */
        {
            // Follows the same pattern as the other keyword helpers, mapping into the
            // PreservePurge enum.
            if (token != null)
            {
                const string typeName = nameof(PreservePurge);
                return new OraPreservePurgeKeyword(token.val, mapper.GetKeyword<PreservePurge>(token, typeName), ref CreateAtomMetadata(token));
            }

            return null;
        }
          /*#CreateFunctionContent_End 326a6c16c85a44ed44d4ecda350370cdc89dc61dcdf3a40cba7aa3675d69e977 */

        protected virtual OraDropAll CreateDropAll(Token drop, Token all)
          /*#CreateFunctionContent_Start 16adfc1f14c2acd82b1a741ee8a7d9084f0310bb1baa1b8d79c7fcd846bd0ccf */
        {
            // Builds the two-word node that CreateDropAllOrReuseStorage accepts as one side of its
            // Choice.
            return new OraDropAll(this.ToAtom(drop, Keyword.Drop), this.ToAtom(all, Keyword.All));
        }
          /*#CreateFunctionContent_End 16adfc1f14c2acd82b1a741ee8a7d9084f0310bb1baa1b8d79c7fcd846bd0ccf */

        protected virtual OraDropAllOrReuseStorage CreateDropAllOrReuseStorage(Choice<OraDropAll, Miberia.Ora.Sql.Ast.OraKeyword> dropAllOrReuse, Token storage)
          /*#CreateFunctionContent_Start 61f8d1da346cd0fa9f049347b44950f3001c9959be9ba9f65a9f08fb1c0e6d1f */
        {
            // The Choice carries either the OraDropAll node from CreateDropAll or a single Oracle
            // keyword node, and the STORAGE word that follows becomes an atom.
            return new OraDropAllOrReuseStorage(dropAllOrReuse, this.ToAtom(storage, OraKeyword.Storage));
        }
          /*#CreateFunctionContent_End 61f8d1da346cd0fa9f049347b44950f3001c9959be9ba9f65a9f08fb1c0e6d1f */

        protected virtual OraPlCallSpecification CreatePlJavaDeclaration(Token tkl, Token tkj, Token tkn, SqlLiteral st)
          /*#CreateFunctionContent_Start bc7900f842fae3b3e6d5ab0ced3dbe939524c7ef5e74cd5465e06207a05684fa */
        {
            // Returns the Java form under the shared OraPlCallSpecification type, so callers can
            // hold either this or the C form built below.
            return new OraPlJavaDeclaration(this.ToAtom(tkl, Keyword.Language), this.ToAtom(tkj, OraKeyword.Java), this.ToAtom(tkn, Keyword.Name), st);
        }
          /*#CreateFunctionContent_End bc7900f842fae3b3e6d5ab0ced3dbe939524c7ef5e74cd5465e06207a05684fa */

        protected virtual OraPlCallSpecification CreatePlCDeclaration(Choice<SqlLanguageClause, SqlKeyword> sc, OraNameClause nc, OraLibraryClause lc, OraNameClause nc2, SqlLanguageClause lang1, SqlLanguageClause lang2, OraPlCDeclarationAgentInClause ai, OraWithContext wc, OraPlCDeclarationParametersClause pc)
          /*#CreateFunctionContent_Start 90c2b9b7fa580ab64c027a49857db23dc2350825f3e2ddcefd06845d73f5dc0d */
        {
            // The language clause can come from either of two positions, and lang1 wins when both
            // are set; for example, if lang1 is null and lang2 is set, lang2 is stored, and if
            // both are null the slot is null.
            SqlLanguageClause lang = lang1 ?? lang2;
            // The node has only one language slot, which is why the two candidates were merged
            // into one value first.
            return new OraPlCDeclaration(sc, nc, lc, nc2, lang, ai, wc, pc);
        }
          /*#CreateFunctionContent_End 90c2b9b7fa580ab64c027a49857db23dc2350825f3e2ddcefd06845d73f5dc0d */

        protected virtual OraLibraryClause CreateLibraryClause(Token tkl, SqlName na)
          /*#CreateFunctionContent_Start 12fb6b97aa3509fb267ebe45e23ab1219d0aa4f9df4c54d1529ae2bec3d7baa6 */
        {
            // Wraps LIBRARY as an Oracle keyword atom followed by the already parsed library name.
            return new OraLibraryClause(this.ToAtom(tkl, OraKeyword.Library), na);
        }
          /*#CreateFunctionContent_End 12fb6b97aa3509fb267ebe45e23ab1219d0aa4f9df4c54d1529ae2bec3d7baa6 */

        protected virtual OraPlCDeclarationAgentInClause CreatePlAgentInClause(Token tka, Token tki, SqlArgumentList args)
          /*#CreateFunctionContent_Start 97663b7e06061fa91e3b5afbfff6a097f5970de248779576b3199a70b4e84a31 */
        {
            // AGENT and IN become atoms, taken from the Oracle and ANSI keyword sets respectively,
            // and the argument list is kept exactly as parsed.
            return new OraPlCDeclarationAgentInClause(this.ToAtom(tka, OraKeyword.Agent), this.ToAtom(tki, Keyword.In), args);
        }
          /*#CreateFunctionContent_End 97663b7e06061fa91e3b5afbfff6a097f5970de248779576b3199a70b4e84a31 */

        #endregion
    }
}
