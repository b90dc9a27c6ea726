/*
 * Extends the generic SQL parser with an Oracle dialect layer. The constructor merges
 * Oracle-specific reserved function names into the base sets and removes others. Token
 * classification and scanning are overridden, so tokens with kinds in a local set count as
 * identifiers and lexing uses the Oracle scanner. Entry points for expressions and wrappable
 * statements turn any exception into a null result. The remaining factory methods build Oracle AST
 * nodes by pairing each token with the keyword, operator or punctuator it must represent, through
 * ToAtom and keyword converters.
 */
using System;
using sc = System.Collections;
using scg = System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using TokenSequence = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Zenletia.Common.AST;
using System.Threading;
using SqlKeyword = Miberia.AnsiSql.AST.Keyword;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using SqlOperator = Miberia.AnsiSql.AST.Operator;
using Punctuators = Miberia.AnsiSql.AST.Punctuator;

using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Ora.Parser{

	public partial class OraParser: SqlParser{

        /// <summary>
        /// Matched against the raw token text with the default, case-sensitive string comparer, so
        /// only a token whose value is exactly "CREATE" counts as a DDL start in IsDdlSentence.
        /// </summary>
        protected static readonly scg::HashSet<string> SqlDataStartTokens = new scg::HashSet<string> { "CREATE" };
        /// <summary>
        /// Token kinds that IsIdent accepts as identifiers before deferring to the base rules;
        /// being static, it is shared by every parser instance.
        /// </summary>
        private static scg::HashSet<int> idents;
        private static scg::HashSet<int> NamesValidation;
        private static scg::HashSet<int> UsageQueueNamesValidation;
        private static scg::HashSet<int> NotParsePartition;
        private static scg::HashSet<int> NotParseAllow;
        private static scg::HashSet<int> NotParseVarray;
        private static scg::HashSet<int> NotParseAllowStore;
        private static scg::HashSet<int> NotParseElsIf;
        private static scg::HashSet<int> NotParseInvalidProcedureCalls;
        private static scg::HashSet<int> InvalidTableAndColumnNames;
        private static scg::HashSet<int> InvalidTypeNames;
        private static scg::HashSet<int> ValidLobSegnames;
        /// <summary>
        /// Instance field initializers run before the base constructor, so both sets are already
        /// populated when the constructor body calls SetReservedFunctionNames and unions them into
        /// the base sets.
        /// </summary>
        public scg::HashSet<int> OraReservedFunctionNames = new scg::HashSet<int> { Miberia.AnsiSql.Parser.Tokens._JSON_TABLE, Tokens._JSON_VALUE };
        /// <summary>
        /// String counterpart used when reserved function names are looked up by token text rather
        /// than by token kind.
        /// </summary>
        public scg::HashSet<string> OraReservedFunctionNamesValues = new scg::HashSet<string> { "JSON_TABLE" };
        /// <summary>
        /// Lookup tables from a token kind to the enum member that kind stands for; shared
        /// statically across instances.
        /// </summary>
        private static scg::Dictionary<int, OraCriticalHighLowMediumNone> criticalHighLowMediumNoneKeywordMap;
        private static scg::Dictionary<int, LeadLagFunctionName> oraLeadLagFunctionNameMap;
        private static scg::Dictionary<int, HierFunctionName> hierFunctionNameMap;
        private static scg::Dictionary<int, DnfsSkipDateCacheReadsize> dnfsSkipDateCacheReadsizeKeywordMap;
        private static scg::Dictionary<int, TrimSpec> trimSpecKeywordMap;
        private static scg::Dictionary<int, AggregateFuncKeywords> aggregateFuncKeywordMap;
        private static scg::Dictionary<int, CollectionMethodNoParam> collectionMethodNoParamKeywordMap;
        private static scg::Dictionary<int, CDeclarationProperty> cDeclarationPropertyKeywordMap;
        /// <summary>
        /// Static start, follow and recovery sets shared by every instance; the grammar rules named
        /// in each field refer to them for resynchronising after a syntax error.
        /// </summary>
        private static StartSet StatementStart, TableOptionsStart, TableElementStart,
			PackageItemDeclarationStart, WithStart, ConstraintStart, CursorStart, TypePlStart, PragmaStart, FunctionStart, ProcedureStart, CreateStart;
        private static StartSet ItemMemberStart;
        private static FollowSet EndFollow, StatementFollow, TableOptionsFollow,
            IfStatFollow, ItemMemberFollow, ParameterDeclarationFollow, ColumnFieldDefinitionRecoveryFollow,
            TableElementFollow, ArgumentListFollow, WithFollow, ConstraintFollow, CreateIndexFollow, DDLFollows, EndBlockFollow, ElseStatFollow;
        private static readonly ExpectedTokenSetup EndExpect, SemicolonExpect;
        private static RecoverySetup StatRecovery;

        private static StartSet IfStart, WhileStart, LoopStart, ForStart, CaseStart;
        private static RecoverySetup IfStatRecovery;
        private static NestingPairs OraWhileStatNesting, OraForLoopStatNesting;
        private static RecoverySetup WhileStatRecovery;
        private static NestingPairs OraLoopStatNesting;
        private static RecoverySetup LoopStatRecovery, ForLoopStatRecovery, CaseStatRecovery, TableOptionsRecovery, WithRecovery,
            ConstraintRecovery, ColumnFieldDefinitionRecovery, PartitionDefinitionRecovery;
        private static RecoverySetup PackageItemDeclarationRecovery;
        private static RecoverySetup ArgumentRecovery, CreatePackageRecovery, CreatePackageBodyRecovery, CreateTableRecovery,
            CreateSynonymRecovery, CreateProcedureRecovery, CreateFunctionRecovery,
            CreateLinkRecovery, CreateIndexRecovery, CreateMaterializedViewRecovery;
        private static RecoverySetup PlCursorRecovery, PlConstantRecovery, PlTypeRecovery, PlPragmaRecovery,
            PlProcedureDefinitionRecovery, PlProcedureDeclarationRecovery, PlFunctionDefinitionRecovery, PlFunctionDeclarationRecovery;
        private static RecoverySetup StatRecovery2, ItemMemberRecovery, CreateStatementRecovery;



        /// <summary>
        /// Passes the Oracle enum value helper to the base parser, then adjusts the inherited
        /// reserved-name sets. Both parameters are optional, so `new OraParser()` gives a parser
        /// with no message customizer outside a dynamic SQL context.
        /// </summary>
        public OraParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, OraEnumValuesUtils.Instance, isDynamicSqlContext)
        {
            SetReservedFunctionNames();
        }

        /// <summary>
        /// True when the base parser sees a SQL statement start or the token text is exactly
        /// "CREATE", so a DDL statement is recognised even if the base check rejects it.
        /// </summary>
        public bool IsSqlSentenceStart(Token tk) => IsSqlStart(tk) || IsDdlSentence(tk);

        /// <summary>
        /// The union must come before the removals: a name present in both the Oracle set and the
        /// removal list ends up not reserved. Each removal drops the token kind and its text
        /// together, so lookups by kind and by value give the same answer for these names.
        /// </summary>
        private void SetReservedFunctionNames()
        {
            ReservedFunctionNames.UnionWith(OraReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(OraReservedFunctionNamesValues);

            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._FIRST_VALUE);
            ReservedFunctionNamesValues.Remove("FIRST_VALUE");
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._LAG);
            ReservedFunctionNamesValues.Remove("LAG");
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._PERIOD);
            ReservedFunctionNamesValues.Remove("PERIOD");
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._POSITION);
            ReservedFunctionNamesValues.Remove("POSITION");
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._CONVERT);
            ReservedFunctionNamesValues.Remove("CONVERT");
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._LAST_VALUE);
            ReservedFunctionNamesValues.Remove("LAST_VALUE");
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._LEAD);
            ReservedFunctionNamesValues.Remove("LEAD");

            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._ROLLUP);
            ReservedFunctionNamesValues.Remove("ROLLUP");
            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._CUBE);
            ReservedFunctionNamesValues.Remove("CUBE");

            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._LOWER);
            ReservedFunctionNamesValues.Remove("LOWER");

            ReservedFunctionNames.Remove(Miberia.AnsiSql.Parser.Tokens._TRANSLATE);
            ReservedFunctionNamesValues.Remove("TRANSLATE");
        }


		/// <summary>
		/// Tokens whose kind is in idents are accepted without consulting the base rules; every
		/// other token gets the base decision unchanged.
		/// </summary>
		protected override bool IsIdent(Token token)
		{
            if (idents.Contains(token.kind))
            {
                return true;
            }
			return base.IsIdent(token);
		}

        /// <summary>
        /// Any exception thrown while parsing is swallowed and reported as null, so callers must
        /// treat null as "could not parse" and will get no error detail.
        /// </summary>
        public virtual OraCreateWrappedElement ParseWrappableStatementPart(in TokenSequence tokens, CancellationToken cancellationToken)
        {
            try
            {
                return WrappableStatement(tokens);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same contract as ParseWrappableStatementPart: a failed parse yields null instead of
        /// propagating the exception.
        /// </summary>
        public virtual SqlExpr ParseSqlExpr(in TokenSequence tokens, CancellationToken cancellationToken)
        {
            try
            {
                return Expression(in tokens);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Both scanner factories return the Oracle scanner, so whichever path the base parser uses
        /// to create a scanner, lexing follows the Oracle token rules.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer)
        {
            return new Miberia.Ora.Parser.Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            return new Miberia.Ora.Parser.Scanner(buffer);
        }

        private bool IsDdlSentence(Token tk) => SqlDataStartTokens.Contains(tk.val);

        /// <summary>
        /// Wraps the INTO token as an atom tagged with the Into keyword and attaches the target
        /// table name.
        /// </summary>
        protected virtual OraInto CreateOraInto(Token intoKeyword,
                                                    SqlName tableName)
        {
            return new OraInto(ToAtom(intoKeyword, SqlKeyword.Into),
                                tableName);
        }

        /// <summary>
        /// Builds the SET STATEMENT_ID = value node; each token is converted to an atom carrying
        /// its expected keyword, and the operator and literal are passed through as already parsed.
        /// </summary>
        protected virtual OraSetStatementId CreateOraSetStatementId(Token setKeyword,
                                                                    Token statementIdKeyword,
                                                                    SqlAssignOperator assignOperator,
                                                                    SqlLiteralExpr idValue)
        {
            return new OraSetStatementId(ToAtom(setKeyword, SqlKeyword.Set),
                                            ToAtom(statementIdKeyword, OraKeyword.Statement_id),
                                            assignOperator,
                                            idValue);
        }

        protected virtual OraExplainPlan CreateOraExplainPlan(Token explainKeyword,
                                                                Token planKeyword,
                                                                scg::IList<IOraExplainPlanCharacteristic> characteristics,
                                                                Token forKeyword,
                                                                ISqlStatement statement)
        {
            // The characteristics list is turned into the AST's sequence type before it is stored,
            // and the wrapped statement follows the FOR keyword.
            return new OraExplainPlan(ToAtom(explainKeyword, SqlKeyword.Explain),
                                        ToAtom(planKeyword, OraKeyword.Plan),
                                        characteristics.ToSeq(),
                                        ToAtom(forKeyword, SqlKeyword.For),
                                        statement);
        }

        /// <summary>
        /// PRIVATE TEMPORARY scope: the first token is tagged Private and the second Temporary.
        /// </summary>
        protected virtual OraPrivateTableScope CreatePrivateScope(Token pr, Token tp)
        {
            return new OraPrivateTableScope(ToAtom(pr, OraKeyword.Private), ToAtom(tp, SqlKeyword.Temporary));
        }

        protected virtual OraTableScope CreateOraTableScope(Token tkn)
        {
            return new OraTableScope(ToTableScopeKeyword(tkn));
        }

        protected virtual OraTableSharing CreateTableSharing(Token sh, Token tke, OraSharingOption shv)
        {
            // The token between SHARING and the option value is recorded as the Equals operator,
            // so `SHARING = METADATA` keeps its equals sign as an atom.
            return new OraTableSharing(ToAtom(sh, OraKeyword.Sharing), ToAtom(tke, SqlOperator.Equals), shv);
        }

        protected virtual OraSharingExtendedData CreateSharingOptionExtendedData(Token ext, Token dt)
        {
            return new OraSharingExtendedData(ToAtom(ext, OraKeyword.Extended), ToAtom(dt, SqlKeyword.Data));
        }

        protected virtual OraSharingValue CreateSharingOptionValue(Token tkn)
        {
            return new OraSharingValue(ToDataNoneMetadataKeyword(tkn));
        }

        /// <summary>
        /// MEMOPTIMIZE FOR READ or WRITE: the last token goes through ToReadWriteKeyword to pick
        /// the matching keyword, not a fixed one.
        /// </summary>
        protected virtual OraTableMemoptimize CreateTableMemoptimize(Token mo, Token fr, Token rw)
        {
            return new OraTableMemoptimize(ToAtom(mo, OraKeyword.Memoptimize), ToAtom(fr, SqlKeyword.For), ToReadWriteKeyword(rw));
        }

        protected virtual OraTableParent CreateParentTable(Token pr, SqlName tn)
        {
            return new OraTableParent(ToAtom(pr, OraKeyword.Parent), tn);
        }

        protected virtual OraSetQuantifierUnique CreateSetQuantifierUnique(Token unique)
        {
            return new OraSetQuantifierUnique(ToAtom(unique, SqlKeyword.Unique));
        }

        protected virtual OraRelationalTable CreateRelationalTable(Token lpar, scg::IList<ISqlTableElement> items, scg::IList<Token> commas,
            Token rpar, OraBlockchainTableClause bc, OraRelationalTableDefaultCollation dcn, OraTableOnCommitDefinition cd,
            OraTableOnCommitRows cr, OraUsageQueue uq, OraPhysicalAndTableProperties tp)
        {
            // ToCommaSeq pairs the table elements with the commas that separate them, so the
            // parentheses, items and separators all remain in the node.
            return new OraRelationalTable(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(items, commas),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), bc, dcn, cd, cr, uq, tp);
        }

        protected virtual SqlAsSubqueryClause CreateAsSubqueryClause(SqlColumnNameList columnNameList,
            OraBlockchainTableClause blockchainClause, OraRelationalTableDefaultCollation defaultCollation,
            OraTableOnCommitDefinition onCommitDefinition, OraTableOnCommitRows onCommitRows,
            OraUsageQueue usageQueue, OraPhysicalAndTableProperties physicalAndTableProperties,
            Token tkAs, SqlSubQuery subQuery, SqlDataFillingOption dataFillingOption)
        {
            // Only when every Oracle-specific clause is absent and no column name carries inline
            // constraints does it fall back to the base overload. For example, `CREATE TABLE t AS
            // SELECT ...` with plain names gives a generic clause, while one column with an inline
            // constraint, or any table property, gives an OraAsSubqueryClause.
            if (blockchainClause == null && defaultCollation == null && onCommitDefinition == null
                && onCommitRows == null && usageQueue == null && physicalAndTableProperties == null
                && !HasCtasColumnNames(columnNameList))
            {
                return CreateAsSubqueryClause(columnNameList, tkAs, subQuery, dataFillingOption);
            }

            // The AS token is tagged with the Aas keyword value as it stands.
            return new OraAsSubqueryClause(columnNameList, blockchainClause, defaultCollation, onCommitDefinition,
                onCommitRows, usageQueue, physicalAndTableProperties, ToAtom(tkAs, SqlKeyword.Aas), subQuery, dataFillingOption);
        }

        protected virtual SqlName CreateCtasColumnName(SqlName name, scg::IList<OraColumnConstraintSequence> inlineConstraints)
        {
            // Without inline constraints the name is returned unchanged, which keeps
            // HasCtasColumnNames false for that column and lets a plain CTAS keep the generic
            // node.
            if (inlineConstraints == null || inlineConstraints.Count == 0)
                return name;

            return new OraCtasColumnName(name, inlineConstraints.ToSeq());
        }

        private static bool HasCtasColumnNames(SqlColumnNameList columnNameList)
        {
            // The null-conditional yields null for a missing list, and comparing with true turns
            // that null into false.
            return columnNameList?.ColumnNames.Any(name => name is OraCtasColumnName) == true;
        }

        protected virtual OraTableOnCommitDefinition CreateOnCommitDefinition(Token on, Token cm, Token dp, Token def)
        {
            // ToDropPreserveKeyword chooses the keyword from the third token, covering both ON
            // COMMIT DROP DEFINITION and ON COMMIT PRESERVE DEFINITION.
            return new OraTableOnCommitDefinition(ToAtom(on, SqlKeyword.On), ToAtom(cm, SqlKeyword.Commit),
                ToDropPreserveKeyword(dp), ToAtom(def, SqlKeyword.Definition));
        }

        protected virtual OraTableOnCommitRows CreateOnCommitRows(Token on, Token cm, Token dp, Token rs)
        {
            // Same shape as the definition variant, but the choice here is between DELETE and
            // PRESERVE, followed by ROWS.
            return new OraTableOnCommitRows(ToAtom(on, SqlKeyword.On), ToAtom(cm, SqlKeyword.Commit),
                ToDeletePreserveKeyword(dp), ToAtom(rs, SqlKeyword.Rows));
        }

        protected virtual OraDeferredSegmentCreation CreateDeferedSegmentCreation(Token segment, Token creation, Token inmediateordeferred)
        {
            // The third token is resolved by ToInmediateOrDeferredKeyword, so one factory serves
            // both SEGMENT CREATION IMMEDIATE and SEGMENT CREATION DEFERRED.
            return new OraDeferredSegmentCreation(ToAtom(segment, OraKeyword.Segment), ToAtom(creation, OraKeyword.Creation),
                ToInmediateOrDeferredKeyword(inmediateordeferred));
        }

        protected virtual OraPhysicalAttributeWithType CreatePhysicalAttributeWithType(Token keyword, Token number)
        {
            // The keyword token selects which physical attribute is set, and the number token
            // becomes a literal value.
            return new OraPhysicalAttributeWithType(ToPhysicalAttributeTypeKeyword(keyword), CreateLiteral(number));
        }


        protected virtual OraComputeStatistics CreateComputeStatistics(Token compute, Token system, 
            Token statistics, OraForClause forClause)
        {
            // COMPUTE, SYSTEM and STATISTICS are each bound to a fixed keyword; the FOR clause
            // node is attached as given.
            return new OraComputeStatistics(ToAtom(compute, SqlKeyword.Compute), ToAtom(system, SqlKeyword.System), ToAtom(statistics, SqlKeyword.Statistics), forClause);
        }

        /// <summary>
        /// Target-typed construction: the token is converted by ToLoggingClauseKeyword, so a null
        /// token produces a clause holding the default keyword value.
        /// </summary>
        protected virtual OraLoggingClause CreateLoggingClause(Token tk) => new(ToLoggingClauseKeyword(tk));
        /// <summary>
        /// Resolves the token through the shared mapper, using the LoggingClauseKeyword type name
        /// as the lookup class name. The atom metadata is filled in place through a ref local and
        /// then handed to the keyword constructor by reference.
        /// </summary>
        protected virtual OraLoggingClauseKeyword ToLoggingClauseKeyword(Token token)
        {
            // A missing token yields the default value, so callers can pass an absent optional
            // keyword without checking it first.
            if (token is null)
                return default;

            var tokenClassName = typeof(LoggingClauseKeyword).Name;
            var atomMetadata = default(AtomMetadata);
            return new OraLoggingClauseKeyword(token.val,
                                               mapper.GetKeyword<LoggingClauseKeyword>(token, tokenClassName),
                                               ref CreateAtomMetadata(token, ref atomMetadata));
        }

        protected virtual OraTablespaceClause CreateTablespaceClause(Token tablespace, Token set, SqlName id)
        {
            // TABLESPACE, optionally followed by SET, then the tablespace name, which is passed
            // through as already parsed.
            return new OraTablespaceClause(ToAtom(tablespace, SqlKeyword.Tablespace), ToAtom(set, SqlKeyword.Set), id);
        }

        protected virtual OraSegmentAttributesClause CreateSegmentAttributesClause(scg::IList<SqlClause> items)
        {
            // Collects the parsed segment attribute clauses into the AST sequence type in the
            // order they appeared.
            return new OraSegmentAttributesClause(items.ToSeq());
        }
   }
}
