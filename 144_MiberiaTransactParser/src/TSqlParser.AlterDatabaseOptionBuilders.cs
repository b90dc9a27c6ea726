/*
 * Builds typed syntax-tree nodes for database options, such as snapshots, rollback terminations,
 * change tracking and query store, plus OVER and NEXT VALUE FOR expressions. Each Create method
 * wraps raw tokens with ToAtom, tagging each with the keyword, operator or punctuator it stands
 * for, and places already-built child nodes beside them in source order. Callers must build inner
 * nodes first and pass them in, for example the WITH termination before the SET option, or the
 * OVER clause before NEXT VALUE FOR. The To...Keyword methods resolve a token through the shared
 * mapper, naming the keyword category by an enum type's name. The ToLiteral override classifies
 * two token shapes itself and leaves the rest to the base parser.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;


namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// The MODIFY, NAME and equals tokens each become an atom with a fixed tag, and the new
        /// database name arrives already built as a SqlName.
        /// </summary>
        Miberia.Transact.Sql.Ast.TSqlModifyDatabaseName CreateModifyDatabaseName(Token modify, Token name, Token equal, SqlName databaseName)
        {
            return new Miberia.Transact.Sql.Ast.TSqlModifyDatabaseName(
                  ToAtom(modify, Miberia.AnsiSql.AST.Keyword.Modify),
                  ToAtom(name, Miberia.AnsiSql.AST.Keyword.Name),
                  ToAtom(equal, Miberia.AnsiSql.AST.Operator.Equal),
                  databaseName
                  );
        }



        /// <summary>
        /// The file specs and the commas between them arrive as two separate lists, as the grammar
        /// collected them, and ToCommaSeq merges them into one sequence node. The source database
        /// name is an already-built SqlName placed after the ON, AS, SNAPSHOT and OF atoms.
        /// </summary>
        TSqlDatabaseSnapshotClause CreateDatabaseSnapshotClause(Token onToken, IList<TSqlDatabaseFileSpec> fileSpecs,
            IList<Token> commas, Token asToken, Token snapshotToken, Token ofToken, SqlName sourceDatabase)
        {
            return new TSqlDatabaseSnapshotClause(
                ToAtom(onToken, Miberia.AnsiSql.AST.Keyword.On),
                ToCommaSeq(fileSpecs, commas),
                ToAtom(asToken, Miberia.AnsiSql.AST.Keyword.Aas),
                ToAtom(snapshotToken, Miberia.Transact.Sql.Ast.Keyword.Snapshot),
                ToAtom(ofToken, Miberia.AnsiSql.AST.Keyword.Of),
                sourceDatabase
                );
        }


        /// <summary>
        /// Every token of the parenthesised spec is kept, including the comma between the NAME and
        /// FILENAME parts. Each value is an expression that sits after its own keyword and equals
        /// atoms, in source order.
        /// </summary>
        TSqlDatabaseFileSpec CreateDatabaseFileSpec(Token lparToken, Token nameToken, Token nameEqualToken, SqlExpr logicalFileName, Token commaToken, Token filenameToken, Token filenameEqualToken, SqlExpr osFileName, Token rparToken)
        {
            return new TSqlDatabaseFileSpec(ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToAtom(nameToken, Miberia.AnsiSql.AST.Keyword.Name),
                ToAtom(nameEqualToken, Miberia.AnsiSql.AST.Operator.Equal),
                logicalFileName,
                ToAtom(commaToken, Miberia.AnsiSql.AST.Punctuator.Comma),
                ToAtom(filenameToken, Miberia.Transact.Sql.Ast.Keyword.Filename),
                ToAtom(filenameEqualToken, Miberia.AnsiSql.AST.Operator.Equal),
                osFileName,
                ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }


        /// <summary>
        /// Wraps a collate clause that is already parsed and adds no token of its own.
        /// </summary>
        TSqlAlterDatabaseCollateName CreateAlterDatabaseCollateName(SqlCollate collate)
        {
            return new TSqlAlterDatabaseCollateName(collate);
        }

        /// <summary>
        /// The number token is used twice: once as the atom's text, and once through ToLiteral to
        /// choose its literal kind. For "10" the base class decides the kind, while "0x0A" would be
        /// tagged Blob by the override in this class.
        /// </summary>
        TSqlRollbackAfterValue CreateRollbackAfterValue(Token rollback, Token after, Token number, Token seconds)
        {
            return new TSqlRollbackAfterValue(ToAtom(rollback, Miberia.AnsiSql.AST.Keyword.Rollback),
                ToAtom(after, Miberia.AnsiSql.AST.Keyword.After),
                ToAtom(number, ToLiteral(number)),
                ToAtom(seconds, Miberia.Transact.Sql.Ast.Keyword.Seconds)
                );
        }

        /// <summary>
        /// Unlike the timed form above, this node holds only the ROLLBACK and IMMEDIATE atoms and
        /// has no number.
        /// </summary>
        TSqlRollbackImmediate CreateRollbackImmediate(Token rollback, Token immediate)
        {
            return new TSqlRollbackImmediate(ToAtom(rollback, Miberia.AnsiSql.AST.Keyword.Rollback),
                ToAtom(immediate, Miberia.AnsiSql.AST.Keyword.Immediate)
                );
        }


        /// <summary>
        /// The single token is tagged with the Transact keyword Nowait directly; it is not resolved
        /// through the mapper.
        /// </summary>
        TSqlNoWait CreateNoWaitTermination(Token noWait)
        {
            return new TSqlNoWait(ToAtom(noWait, Miberia.Transact.Sql.Ast.Keyword.Nowait));
        }

        /// <summary>
        /// The keyword kind is not fixed here. ToDbUserAccessKeyword resolves it through the
        /// mapper, and for a null token it returns null, which is passed straight to the node
        /// constructor.
        /// </summary>
        TSqlDbUserAccessOption CreateDbUserAccessOption(Token dbUserKeyword)
        {
            return new TSqlDbUserAccessOption(ToDbUserAccessKeyword(dbUserKeyword));
        }

        /// <summary>
        /// The termination node is built beforehand and passed in whole, and the WITH token is
        /// placed before it as an atom.
        /// </summary>
        TSqlWithTermination CreateWithTermination(Token with, ITSqlTermination termination)
        {
            return new TSqlWithTermination(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With),
                                            termination
                                            );
        }

        /// <summary>
        /// ToCommaSeq merges the option specs and their commas. The termination comes from
        /// CreateWithTermination and follows the list.
        /// </summary>
        TSqlSetOptionSpecWithTermination CreateSetOptionWithTermination(Token set, IList<ITSqlOptionSpec> optionSpecs, IList<Token> commas, TSqlWithTermination withTermination)
        {
            return new TSqlSetOptionSpecWithTermination(
                ToAtom(set, Miberia.AnsiSql.AST.Keyword.Set),
                ToCommaSeq(optionSpecs, commas),
                withTermination);
        }


        /// <summary>
        /// A missing token gives null, so an optional FOR or FROM can be passed straight through.
        /// Most To...Keyword methods below have no such check and read tk.val at once, so they need
        /// a non-null token.
        /// </summary>
        TSqlForOrFromKeyword ToForOrFromKeyword(Token token)
        {
            if (token == null) return null;
            // The enum type's name, here "TSqlForOrFrom", goes to the mapper with the token as the
            // category under which the keyword is resolved.
            var categoryName = typeof(TSqlForOrFrom).Name;
            // CreateAtomMetadata fills this local through its out parameter and returns a
            // reference that the constructor takes by ref, so the local must be declared before
            // the call.
            AtomMetadata metaData;
            return new TSqlForOrFromKeyword(token.val, mapper.GetKeyword<TSqlForOrFrom>(token, categoryName), ref CreateAtomMetadata(token, out metaData));
        }


        /// <summary>
        /// Follows the same pattern as ToForOrFromKeyword, including the null check, with
        /// TSqlDbUserAccess as the category.
        /// </summary>
        TSqlDbUserAccessKeyword ToDbUserAccessKeyword(Token token)
        {
            if (token == null) return null;
            var categoryName = typeof(TSqlDbUserAccess).Name;
            AtomMetadata metaData;
            return new TSqlDbUserAccessKeyword(token.val, mapper.GetKeyword<TSqlDbUserAccess>(token, categoryName), ref CreateAtomMetadata(token, out metaData));
        }


        #region SqlCoverExp
        /// <summary>
        /// The ORDER BY is parsed first and placed between the parenthesis atoms. The method is
        /// virtual, so a derived parser can build a different node.
        /// </summary>
        protected virtual TSqlOverClause CreateOverClause(Token over, Token lPar, SqlOrderBy orderBy, Token rPar)
        {
            return new TSqlOverClause(
                  ToAtom(over, Miberia.AnsiSql.AST.Keyword.Over),
                  ToAtom(lPar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                  orderBy,
                  ToAtom(rPar, Miberia.AnsiSql.AST.Punctuator.Rpar)
                  );
        }

        /// <summary>
        /// The OVER clause comes from CreateOverClause. The sequence name is a SqlName placed after
        /// the NEXT, VALUE and FOR atoms.
        /// </summary>
        protected virtual TSqlNextValueExpr CreateNextValueForExpr(Token next, Token value, Token for_, SqlName name, TSqlOverClause overClause)
        {
            return new TSqlNextValueExpr(
                  ToAtom(next, Miberia.AnsiSql.AST.Keyword.Next),
                  ToAtom(value, Miberia.AnsiSql.AST.Keyword.Value),
                  ToAtom(for_, Miberia.AnsiSql.AST.Keyword.For),
                  name,
                  overClause
                  );
        }
        #endregion

        #region SqlConfiguration
        /// <summary>
        /// Only two cases are decided here, and each is checked in turn. Every other token falls
        /// through to the base classification.
        /// </summary>
        protected override LiteralKind ToLiteral(Token tk)
        {
            // A _NSTRING token is reported as a plain String literal, and this check happens
            // before the hex test.
            if (tk.kind == Tokens._NSTRING)
            {
                return LiteralKind.String;
            }
            // A binary constant (0x1A2B) comes from the scanner as a number token.
            if (tk.kind == Tokens._INTCON && tk.val.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase))
            {
                return LiteralKind.Blob;
            }
            // A token such as "42" has no hex prefix and reaches this call. A token such as "0X1F"
            // is caught by the check above, because the prefix test ignores case.
            return base.ToLiteral(tk);
        }

        /// <summary>
        /// The persistent version store part comes from CreatePersistentVersion and follows the
        /// ON/OFF keyword.
        /// </summary>
        protected virtual TSqlAcceleratedRecovery CreateAcceleratedRecovery(Token tk, Token tkeq, SqlOnOffKeyword onOff, TSqlPersistentVersion persistentVersion)
        {
            return new TSqlAcceleratedRecovery(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Accelerated_Database_Recovery),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                onOff,
                persistentVersion
            );
        }
        /// <summary>
        /// The filegroup name arrives as a SqlName. Both parenthesis tokens are kept as atoms
        /// around the keyword, the equals sign and the name.
        /// </summary>
        protected virtual TSqlPersistentVersion CreatePersistentVersion(Token tklpar, Token tk, Token tkeq, SqlName name, Token tkrpar)
        {
            return new TSqlPersistentVersion(ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Persistent_Version_Store_Filegroup),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                name,
                ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The incremental part comes from CreateIncrementalOnOff and follows the ON/OFF keyword.
        /// </summary>
        protected virtual TSqlAutoCreateStatistics CreateAutoCreateStatistics(Token keyword, SqlOnOffKeyword onOff, TSqlIncrementalOnOff incremental)
        {
            return new TSqlAutoCreateStatistics(ToAtom(keyword, Miberia.Transact.Sql.Ast.Keyword.Auto_Create_Statistics),
                onOff,
                incremental
            );
        }

        protected virtual TSqlIncrementalOnOff CreateIncrementalOnOff(Token tklpar, Token tk, Token tkeq, SqlOnOffKeyword onOff, Token tkrpar)
        {
            return new TSqlIncrementalOnOff(ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Incremental),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                onOff,
                ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The value is a Choice between a plain SqlKeyword, such as the DEFAULT atom built by
        /// ToDefaultKeyword, and an ON/OFF keyword. It is kept as given between the equals and
        /// closing parenthesis atoms.
        /// </summary>
        protected virtual TSqlAutomaticTuning CreateAutomaticTuning(Token tkauto, Token tklpar, Token tkforce, Token tkeq, Choice<SqlKeyword, SqlOnOffKeyword> keyword, Token tkrpar)
        {
            return new TSqlAutomaticTuning(ToAtom(tkauto, Miberia.Transact.Sql.Ast.Keyword.Automatic_Tuning),
                ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToAtom(tkforce, Miberia.Transact.Sql.Ast.Keyword.Force_Last_Good_Plan),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                keyword,
                ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual SqlKeyword ToDefaultKeyword(Token tk)
        {
            return ToAtom(tk, Miberia.AnsiSql.AST.Keyword.Default);
        }

        /// <summary>
        /// Resolves the token in the TSqlRetentionPeriodEnum category. The result is the unit taken
        /// by CreateChangeRetention and CreateQueryCapturePolicyOptionList.
        /// </summary>
        protected virtual TSqlRetentionPeriodKeyword ToRetentionPeriodKeyword(Token tk)
        {
            var categoryName = typeof(TSqlRetentionPeriodEnum).Name;
            AtomMetadata metaData;
            return new TSqlRetentionPeriodKeyword(tk.val, mapper.GetKeyword<TSqlRetentionPeriodEnum>(tk, categoryName), ref CreateAtomMetadata(tk, out metaData));
        }

        protected virtual TSqlAutoCleanup CreateAutoCleanup(Token tk, Token tkeq, SqlOnOffKeyword onOff)
        {
            return new TSqlAutoCleanup(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Auto_Cleanup),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                onOff
            );
        }

        /// <summary>
        /// The value is an already-built literal, and the unit keyword from
        /// ToRetentionPeriodKeyword follows it.
        /// </summary>
        protected virtual TSqlChangeRetention CreateChangeRetention(Token tk, Token tkeq, SqlLiteralExpr exp, TSqlRetentionPeriodKeyword retentionKeyword)
        {
            return new TSqlChangeRetention(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Change_Retention),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                exp,
                retentionKeyword
            );
        }

        /// <summary>
        /// The elements and their separating commas arrive as two lists. ToCommaSeq is given the
        /// element interface explicitly as its type argument.
        /// </summary>
        protected virtual TSqlChangeTrackingOptionList CreateChangeTrackingOptionList(IList<ITSqlChangeTrackingOptionList> elements, IList<Token> commas)
        {
            return new TSqlChangeTrackingOptionList(
                ToCommaSeq<ITSqlChangeTrackingOptionList>(elements, commas)
            );
        }
        /// <summary>
        /// The option list comes from CreateChangeTrackingOptionList and follows the ON/OFF
        /// keyword.
        /// </summary>
        protected virtual TSqlChangeTrackingOnOff CreateChangeTrackingOnOff(Token tkeq, SqlOnOffKeyword onOff, TSqlChangeTrackingOptionList list)
        {
            return new TSqlChangeTrackingOnOff(ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                onOff,
                list
            );
        }
        /// <summary>
        /// Change_Tracking is taken from the AnsiSql keyword enum, while most builders here use
        /// Transact keywords.
        /// </summary>
        protected virtual TSqlChangeTracking CreateChangeTracking(Token tk, ITSqlChangeTrackingOption option)
        {
            return new  TSqlChangeTracking(ToAtom(tk, Miberia.AnsiSql.AST.Keyword.Change_Tracking),
                option
            );
        }

        /// <summary>
        /// Resolves the token in the TSqlNonePartial category; the result is the value given to
        /// CreateContainment.
        /// </summary>
        protected virtual TSqlNonePartialKeyword ToNonePartialKeyword(Token tk)
        {
            var categoryName = typeof(TSqlNonePartial).Name;
            AtomMetadata metaData;
            return new TSqlNonePartialKeyword(tk.val, mapper.GetKeyword<TSqlNonePartial>(tk, categoryName), ref CreateAtomMetadata(tk, out metaData));
        }

        protected virtual TSqlContainment CreateContainment(Token tk, Token tkeq, TSqlNonePartialKeyword keyword)
        {
            return new TSqlContainment(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Containment),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                keyword
            );
        }

        /// <summary>
        /// The AnsiSql Cursor value is cast to the Transact keyword enum. The atom therefore
        /// carries a Transact keyword with the same underlying number, and the Transact overload of
        /// ToAtom is chosen.
        /// </summary>
        protected virtual TSqlCursorDefault CreateCursorDefault(Token tk, SqlScopeOptionKeyword keyword)
        {
            return new TSqlCursorDefault(ToAtom(tk, (Miberia.Transact.Sql.Ast.Keyword)Miberia.AnsiSql.AST.Keyword.Cursor),
                keyword
            );
        }

        /// <summary>
        /// Pairs an option name, kept as a SqlName, with its ON/OFF keyword; no token is wrapped
        /// here.
        /// </summary>
        protected virtual TSqlSetKeywordOnOff CreateSetKeywordOnOff(SqlName keyword, SqlOnOffKeyword onOff)
        {
            return new TSqlSetKeywordOnOff(keyword,
                onOff
           );
        }

        /// <summary>
        /// Resolves the token in the TSqlEncryptionOptionEnum category; the result is passed to
        /// CreateSetEncryptionOption.
        /// </summary>
        protected virtual TSqlEncryptionOptionKeyword ToEncryptionOptionKeyword(Token tk)
        {
            var categoryName = typeof(TSqlEncryptionOptionEnum).Name;
            AtomMetadata metaData;
            return new TSqlEncryptionOptionKeyword(tk.val, mapper.GetKeyword<TSqlEncryptionOptionEnum>(tk, categoryName), ref CreateAtomMetadata(tk, out metaData));
        }

        protected virtual TSqlSetEncryptionOption CreateSetEncryptionOption(Token tkencryption, TSqlEncryptionOptionKeyword keyword)
        {
            return new TSqlSetEncryptionOption(ToAtom(tkencryption, Miberia.Transact.Sql.Ast.Keyword.Encryption),
                keyword
            );
        }

        protected virtual TSqlSetKeywordOption CreateSetKeywordOption(SqlName keyword)
        {
            return new TSqlSetKeywordOption(keyword);
        }

        /// <summary>
        /// Resolves the token in the TSqlDelayedDurabilityEnum category; the result is passed to
        /// CreateDelayedDurability.
        /// </summary>
        protected virtual TSqlDelayedDurabilityKeyword ToDelayedDurabilityKeyword(Token tk)
        {
            var categoryName = typeof(TSqlDelayedDurabilityEnum).Name;
            AtomMetadata metaData;
            return new TSqlDelayedDurabilityKeyword(tk.val, mapper.GetKeyword<TSqlDelayedDurabilityEnum>(tk, categoryName), ref CreateAtomMetadata(tk, out metaData));
        }

        protected virtual TSqlDelayedDurability CreateDelayedDurability(Token tkdelayed, Token tkeq, TSqlDelayedDurabilityKeyword keyword)
        {
            return new TSqlDelayedDurability(ToAtom(tkdelayed, Miberia.Transact.Sql.Ast.Keyword.Delayed_Durability),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                keyword
            );
        }

        /// <summary>
        /// Resolves the token in the TSqlDefaultLanguageEnum category; the result leads the node
        /// built by CreateDefaultLanguageOption.
        /// </summary>
        protected virtual TSqlDefaultLanguageKeyword ToDefaultLanguageKeyword(Token tk)
        {
            var categoryName = typeof(TSqlDefaultLanguageEnum).Name;
            AtomMetadata metaData;
            return new TSqlDefaultLanguageKeyword(tk.val, mapper.GetKeyword<TSqlDefaultLanguageEnum>(tk, categoryName), ref CreateAtomMetadata(tk, out metaData));
        }

        /// <summary>
        /// The value after the equals sign is a Choice of either a literal or a name, and it is
        /// kept as given.
        /// </summary>
        protected virtual TSqlDefaultLanguageOption CreateDefaultLanguageOption(TSqlDefaultLanguageKeyword keyword, Token tk, Choice<SqlLiteralExpr, SqlName> v)
        {
            return new TSqlDefaultLanguageOption(keyword,
                ToAtom(tk, Miberia.AnsiSql.AST.Operator.Equal),
                v
            );
        }

        /// <summary>
        /// The list elements are expressions merged with their commas by ToCommaSeq, placed after
        /// the keyword and equals atoms.
        /// </summary>
        protected virtual TSqlTwoDigitYear CreateTwoDigitYear(Token tk, Token tkeq, IList<SqlExpr> listElements, IList<Token> commas)
        {
            return new TSqlTwoDigitYear(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Two_Digit_Year_Cutoff),
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                ToCommaSeq<SqlExpr>(listElements, commas)
            );
        }

        /// <summary>
        /// Resolves the token in the TSqlSimpleForcedEnum category; the result is passed to
        /// CreateParameterizationOption.
        /// </summary>
        protected virtual TSqlSimpleForcedKeyword ToSimpleForcedKeyword(Token tk)
        {
            var categoryName = typeof(TSqlSimpleForcedEnum).Name;
            AtomMetadata metaData;
            return new TSqlSimpleForcedKeyword(tk.val, mapper.GetKeyword<TSqlSimpleForcedEnum>(tk, categoryName), ref CreateAtomMetadata(tk, out metaData));
        }

        protected virtual TSqlParameterizationOption CreateParameterizationOption(Token tk, TSqlSimpleForcedKeyword keyword)
        {
            return new TSqlParameterizationOption(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Parameterization),
                keyword
            );
        }

        /// <summary>
        /// Combines a keyword-equals-number node from CreateKeywordEqualNumber with the unit
        /// keyword from ToRetentionPeriodKeyword.
        /// </summary>
        protected virtual TSqlQueryCapturePolicyOptionList CreateQueryCapturePolicyOptionList(TSqlKeywordEqualNumber keyword, TSqlRetentionPeriodKeyword hoursDays)
        {
            return new TSqlQueryCapturePolicyOptionList(keyword, hoursDays);
        }

        protected virtual TSqlKeywordEqualNumber CreateKeywordEqualNumber(SqlName keyword, Token tkeq, SqlLiteralExpr numberValue)
        {
            return new TSqlKeywordEqualNumber(keyword,
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                numberValue
            );
        }
        /// <summary>
        /// Checks the name's full form against listValid using LINQ's comparer overload, so the
        /// match ignores case whatever comparer the set was built with. For example, a set holding
        /// "AUTO" accepts a name written "auto".
        /// </summary>
        protected bool ValidateNameWithList(SqlName name, HashSet<string> listValid)
        {
            return listValid.Contains(name.GetName(NameFormat.Fullname), StringComparer.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Resolves the token in the TSqlQueryStoreEnum category; the result is the second keyword
        /// taken by CreateQueryStoreKeywordEqual.
        /// </summary>
        protected virtual TSqlQueryStoreKeyword ToQueryStoreKeyword(Token tk)
        {
            var categoryName = typeof(TSqlQueryStoreEnum).Name;
            AtomMetadata metaData;
            return new TSqlQueryStoreKeyword(tk.val, mapper.GetKeyword<TSqlQueryStoreEnum>(tk, categoryName), ref CreateAtomMetadata(tk, out metaData));
        }

        /// <summary>
        /// The first keyword is a SqlName and the second comes from ToQueryStoreKeyword, with the
        /// equals sign between them as an atom.
        /// </summary>
        protected virtual TSqlQueryStoreKeywordEqual CreateQueryStoreKeywordEqual(SqlName keyword, Token tkeq, TSqlQueryStoreKeyword secondKeyword)
        {
            return new TSqlQueryStoreKeywordEqual(keyword,
                ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),
                secondKeyword
            );
        }
        #endregion
    }
}
