/*
 * Extends the Transact-SQL parser with Sybase behaviour: it widens which tokens may open a SQL
 * statement and which keyword tokens may stand as identifiers, merges extra reserved function
 * names at construction, and supplies the Sybase scanner. Most of the other methods are node
 * factories that grammar actions call with the raw tokens and sub-nodes of a Sybase construct.
 * They wrap tokens as keyword or punctuator atoms, either through ToAtom or through converters
 * backed by the shared mapper, and build the matching Sy AST node. Each shown converter returns
 * null for a null token, so an optional clause that was absent reaches the node as null.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Sybase.Sql.Ast;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Parser;
using ScannerTk = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Sybase.Parser
{
    public partial class SyParser : TSqlParser
    {
#region Fields

        /// <summary>
        /// Matched against the token's text, not its kind, by a default HashSet&lt;string&gt;
        /// comparer, which is ordinal and case-sensitive; text that differs only in case is left to
        /// the base check.
        /// </summary>
        private static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>
        {
            "INSERT",
            "UPDATE",
            "DELETE",
            "SELECT"
        };

        /// <summary>
        /// Shared by every instance; each keyword converter below passes it the token together with
        /// a group name string and receives the enum value for that group.
        /// </summary>
        private static SyKeywordMapper mapper;

        private static FollowSet DDLFollows;

        private static FollowSet SemicolonSet;

        private static StartSet StatementStart;

        private static readonly ExpectedTokenSetup SemicolonExpect;

        private static StartSet IfStart;

        private static RecoverySetup IfStatRecovery;
#endregion

        /// <summary>
        /// The constructor reads this virtual property and merges it into the base set once. An
        /// override therefore has to supply its values through an initializer or getter, because a
        /// subclass constructor body runs after the merge and its changes would not be picked up.
        /// </summary>
        protected virtual HashSet<int> SyReservedFunctionNames { get; set; } = new HashSet<int>
        {
            ScannerTk._FULL
        };
        /// <summary>
        /// Empty by default, so only the token-kind set above adds anything unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual HashSet<string> SyReservedFunctionNamesValues { get; set; } = new();

        public SyParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, isDynamicSqlContext)
        {
            // Runs after the base constructor, so the base sets already exist when the Sybase
            // entries are added to them.
            SetReservedFunctionNames();
        }

        public override bool IsSqlStart(Token token)
        {
            // A statement may start with one of the four data keywords even when the base parser
            // would not treat that token as a statement start.
            return SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);
        }

        private void SetReservedFunctionNames()
        {
            // UnionWith only adds; base entries stay, and a duplicate such as a kind already
            // reserved by the base is ignored.
            ReservedFunctionNames.UnionWith(SyReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(SyReservedFunctionNamesValues);
        }

        /// <summary>
        /// Token kinds, mixing ANSI scanner kinds and Sybase token kinds, that may be accepted
        /// where an identifier is expected even though the scanner reports them as keywords.
        /// </summary>
        private HashSet<int> idents = new HashSet<int>() { ScannerTk._SIMILAR, ScannerTk._REPEAT, Tokens._CLIENT, Tokens._CONSOLE, Tokens._EVENT, Tokens._INFO, 
        Tokens._LTRIM, Tokens._RTRIM, Tokens._STATUS, ScannerTk._UPDATE, Tokens._WARNING};

        protected override bool IsIdent(Token token)
        {
            // The kind check comes first; anything not listed still gets the base identifier
            // rules.
            return idents.Contains(token.kind) || base.IsIdent(token);
        }

        /// <summary>
        /// Both scanner factories return the Sybase scanner, so whichever path the base parser
        /// takes, tokens come from the same scanner type.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(
            Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// Pairs a parsed statement with its terminating semicolon atom.
        /// </summary>
        private SyStat CreateLanguageStatement(ISqlStatement statement, Token semicolon)
        {
            return new SyStat(statement, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));
        }

        protected virtual SyInDbSpace CreateInDbSpace(
            Token @in, SqlName space)
        {
            return new SyInDbSpace(ToAtom(@in, Miberia.AnsiSql.AST.Keyword.In), space);
        }

        protected virtual ISyPartitionSpecification CreateCompositePartitioningScheme(
            SyHashPartitioningScheme hashPartitioningScheme,
            Token subpartition,
            Token by,
            SyRangePartitioningScheme rangePartitioningScheme)
        {
            // Without a SUBPARTITION token the hash scheme is returned as the whole specification
            // and the range argument is ignored. For example, HASH (a, b) alone yields the hash
            // node, while HASH (a) SUBPARTITION BY RANGE (...) yields a composite that wraps both
            // schemes.
            if (subpartition == null)
            {
                return hashPartitioningScheme;
            }
            else
            {
                return new SyCompositePartitioningScheme(
                    hashPartitioningScheme,
                    ToAtom(subpartition, Miberia.Sybase.Sql.Ast.Keyword.SubPartition),
                    ToAtom(by, Miberia.AnsiSql.AST.Keyword.In),
                    rangePartitioningScheme);
            }
        }

        protected virtual SyAtLocation CreateAtLocation(
            Token at, SqlExpr location)
        {
            return new SyAtLocation(ToAtom(at, Miberia.AnsiSql.AST.Keyword.At), location);
        }

        /// <summary>
        /// The type token goes through the mapper under the "SyLockType" group and the result is
        /// cast to the lock keyword node.
        /// </summary>
        protected virtual SyLock CreateSyLock(Token lockTk, Token type)
        {
            string tokenName = "SyLockType";
            return new SyLock(
                ToAtom(lockTk, Miberia.Sybase.Sql.Ast.Keyword.Lock),
                (SyLockTypeKeyword)mapper.GetKeyword<SyLockType>(type, tokenName));
        }

        /// <summary>
        /// The enable/disable token goes through the inherited keyword converter; RLV and STORE
        /// become plain Sybase keyword atoms.
        /// </summary>
        protected virtual SyRLV CreateRLV(
            Token tk,
            Token rlv,
            Token store)
        {
            return new SyRLV(
                CreateEnableDisableKeyword(tk),
                ToAtom(rlv, Miberia.Sybase.Sql.Ast.Keyword.RLV),
                ToAtom(store, Miberia.Sybase.Sql.Ast.Keyword.Store));
        }

        protected virtual SyPartitionBy CreatePartitionBy(
            Token partition,
            Token by, ISyPartitionSpecification specification)
        {
            return new SyPartitionBy(
                ToAtom(partition, Miberia.AnsiSql.AST.Keyword.Partition),
                ToAtom(by, Miberia.AnsiSql.AST.Keyword.By),
                specification);
        }

        protected virtual SyRangePartitioningScheme CreateRangePartitioningScheme(
            Token range,
            Token lpar, SqlName columnName,
            Token rpar,
            Token lpar2,
            IList<SyRangePartitionDeclaration> rangePartitionDeclarations,
            IList<Token> commas, /*COMMA*/
            Token rpar2)
        {
            // Two parenthesis pairs are kept apart: the first encloses the partitioning column,
            // the second encloses the comma-separated partition declarations.
            return new SyRangePartitioningScheme(
                ToAtom(range, Miberia.AnsiSql.AST.Keyword.Range),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                columnName,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                ToAtom(lpar2, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(rangePartitionDeclarations, commas),
                ToAtom(rpar2, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual SyRangePartitionDeclaration CreateRangePartitionDeclaration(
            SqlName partitionName,
            Token values, Token ltEquals, Token lpar, SqlExpr constant,
            Token rpar,
            SyInDbSpace inDbSpace)
        {
            // Each declaration keeps its VALUES <= ( constant ) bound and an optional IN dbspace
            // clause.
            return new SyRangePartitionDeclaration(
                partitionName,
                ToAtom(values, Miberia.AnsiSql.AST.Keyword.Values),
                ToAtom(ltEquals, Miberia.AnsiSql.AST.Operator.LtEquals),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                constant,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                inDbSpace);
        }

        protected virtual SyHashPartitioningScheme CreateHashPartitioningScheme(
            Token hash,
            Token lpar,
            IList<SqlName> partitionKeys,
            IList<Token> commas, /*COMMA*/
            Token rpar)
        {
            // Partition keys and their separating commas are combined into one comma sequence so
            // the node keeps the separators.
            return new SyHashPartitioningScheme(
                ToAtom(hash, Miberia.AnsiSql.AST.Keyword.Hash),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(partitionKeys, commas),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual SyCurrent CreateCurrent(
            Token current, Token keyword)
        {
            // The trailing keyword may be absent; the converter then yields null and the node
            // holds only CURRENT.
            return new SyCurrent(ToAtom(current, Miberia.AnsiSql.AST.Keyword.Current),
                CreateCurrentValueKeyword(keyword));
        }

        protected virtual SyCurrentRemoteUser CreateCurrentRemoteUser(
            Token current, Token remote, Token user)
        {
            return new SyCurrentRemoteUser(ToAtom(current, Miberia.AnsiSql.AST.Keyword.Current),
                ToAtom(remote, Miberia.Transact.Sql.Ast.Keyword.Remote),
                ToAtom(user, Miberia.AnsiSql.AST.Keyword.User));
        }

        protected virtual SyLastUser CreateLastUser(
            Token last, Token user)
        {
            return new SyLastUser(ToAtom(last, Miberia.AnsiSql.AST.Keyword.Last),
                ToAtom(user, Miberia.AnsiSql.AST.Keyword.User));
        }

        protected virtual SyPartitionSubpartitionOption CreatePartitionSubpartition(
            Token partitionSubpartition, Token lpar,
            IList<SyPartitionElement> partitions, IList<Token> commas, Token rpar)
        {
            // The PARTITION or SUBPARTITION token is resolved through the mapper so the node
            // records which of the two was written.
            return new SyPartitionSubpartitionOption(
                CreatePartitionSubpartitionKeyword(partitionSubpartition),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(partitions, commas),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected SyCurrentTimestamp CreateCurrentTimestamp(
            Token current, Token utc, Token timestamp)
        {
            // The UTC token is optional; when it is null, the Sybase ToAtom overload stores a
            // default atom in its place.
            return new SyCurrentTimestamp(ToAtom(current, Miberia.AnsiSql.AST.Keyword.Current),
                ToAtom(utc, Miberia.Sybase.Sql.Ast.Keyword.Utc),
                ToAtom(timestamp, Miberia.AnsiSql.AST.Keyword.Timestamp));
        }

        protected virtual SyPartitionElement CreatePartitionElement(
            SqlName partition, SyInDbSpace space)
        {
            // Takes no tokens; it only combines the partition name with its optional dbspace
            // clause.
            return new SyPartitionElement(partition, space);
        }

        /// <summary>
        /// Same pattern as every converter below: a null token gives null, otherwise the mapper
        /// supplies the enum value and the node keeps the original token text plus metadata built
        /// by CreateAtomMetadata and passed by reference.
        /// </summary>
        private SyCurrentValueKeyword CreateCurrentValueKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            string tokenName = "CurrentValueKeyword";
            CurrentValueKeyword p = mapper.GetKeyword<CurrentValueKeyword>(token, tokenName);
            return new SyCurrentValueKeyword(token.val, p, ref CreateAtomMetadata(token));
        }

        protected virtual SyTextBcpKeyword CreateTextBcpKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            // Mapper group for this converter is "TextBcp".
            string tokenName = "TextBcp";
            TextBcp p = mapper.GetKeyword<TextBcp>(token, tokenName);
            return new SyTextBcpKeyword(token.val, p, ref CreateAtomMetadata(token));
        }

        protected virtual SyStripModeKeyword CreateStripModeKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }
            // Mapper group for this converter is "StripMode".
            string tokenName = "StripMode";
            StripMode p = mapper.GetKeyword<StripMode>(token, tokenName);
            return new SyStripModeKeyword(token.val, p, ref CreateAtomMetadata(token));
        }

        private SyPartitionSubpartitionKeyword CreatePartitionSubpartitionKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            // Called from CreatePartitionSubpartition for its leading keyword.
            string tokenName = "PartitionSubpartition";
            PartitionSubpartition p = mapper.GetKeyword<PartitionSubpartition>(token, tokenName);
            return new SyPartitionSubpartitionKeyword(token.val, p, ref CreateAtomMetadata(token));
        }

        protected virtual SyFileValueKeyword CreateFileValueKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            // Called from CreateOpenStringTableFactor for its FILE/VALUE token.
            string tokenName = "FileValue";
            FileValue p = mapper.GetKeyword<FileValue>(token, tokenName);
            return new SyFileValueKeyword(
                token.val, p, ref CreateAtomMetadata(token));
        }

        protected virtual SyObjectName CreateSyObjectName(Token token, SqlName objectName)
        {
            // The leading keyword token may be null, in which case the node holds just the object
            // name.
            return new SyObjectName(ToObjectNameKeyword(token), objectName);
        }

        protected virtual SyObjectNameKeyword ToObjectNameKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            // Mapper group for this converter is "ObjectNameKeywords".
            string tokenName = "ObjectNameKeywords";
            ObjectNameKeywords p = mapper.GetKeyword<ObjectNameKeywords>(token, tokenName);

            return new SyObjectNameKeyword(
                token.val, p, ref CreateAtomMetadata(token));
        }

        protected virtual SyIqUniqueConstraint CreateIQUniqueConstraint(Token iq, Token unique, Token lpar,
            SqlExpr size, Token rpar)
        {
            // The size expression sits between the parentheses and is passed through unchanged.
            return new SyIqUniqueConstraint(ToAtom(iq, Miberia.Sybase.Sql.Ast.Keyword.IQ),
                ToAtom(unique, Miberia.AnsiSql.AST.Keyword.Unique),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                size,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        private SyKeyword ToAtom(Token alias, Miberia.Sybase.Sql.Ast.Keyword kind)
        {
            // Sybase-keyword overload used wherever a Sybase.Sql.Ast.Keyword kind is passed. A
            // token equal to default(Token), meaning an optional token that was absent, gives a
            // default SyKeyword instead of an atom.
            return (alias != default(Token)) ? new SyKeyword(alias.val, kind, ref CreateAtomMetadata(alias)) : default;
        }

        protected virtual SyInto CreateInto(
            Token tkinto,
            Token local,
            Token temporary,
            Token table,
            IList<SqlArgumentBase> args,
            IList<Token> commas0)
        {
            // LOCAL, TEMPORARY and TABLE are optional, and absent ones are passed on as null
            // tokens; the INTO targets are combined with their commas into one sequence.
            return new SyInto(
                ToAtom(tkinto, Miberia.AnsiSql.AST.Keyword.Into),
                ToAtom(local, Miberia.AnsiSql.AST.Keyword.Local),
                ToAtom(temporary, Miberia.AnsiSql.AST.Keyword.Temporary),
                ToAtom(table, Miberia.AnsiSql.AST.Keyword.Table),
                ToCommaSeq(args, commas0));
        }

        protected virtual SyTopClause CreateTopClause(Token top, SqlExpr expression, SyStartAt syStartAt)
        {
            // The two Option.Empty slots leave the Transact-SQL TOP options unset; the Sybase
            // START AT clause goes in the last position.
            return new SyTopClause(
                ToAtom(top, Miberia.Transact.Sql.Ast.Keyword.Top), expression, Option.Empty, Option.Empty, syStartAt);
        }

        protected virtual SyStartAt CreateStartAt(Token start, Token at, SqlExpr expression)
        {
            return new SyStartAt(
                ToAtom(start, Miberia.Sybase.Sql.Ast.Keyword.Start),
                ToAtom(at, Miberia.AnsiSql.AST.Keyword.At),
                expression);
        }

        protected virtual SyFirstClause CreateFirstClause(Token first)
        {
            return new SyFirstClause(ToAtom(first, Miberia.AnsiSql.AST.Keyword.First));
        }

        protected override ISqlCreateTableStart CreateCreateTableStart(
            Token createOrDeclare,
            SqlOrReplace orReplace,
            SqlTableScope tableScope,
            Token table,
            SqlIfNotExists ifNotExists)
        {
            // A DECLARE token routes to the base declare-table builder. Calling base explicitly is
            // required here, since calling CreateCreateTableStart without base would re-enter this
            // override and recurse.
            if (createOrDeclare.kind == ScannerTk._DECLARE)
            {
                return base.CreateDeclareTableStart(createOrDeclare, orReplace, tableScope, table, ifNotExists);
            }
            // Every other leading token, normally CREATE, gets the ordinary create-table start.
            return base.CreateCreateTableStart(createOrDeclare, orReplace, tableScope, table, ifNotExists);
        }


        protected virtual TSqlDmlTableFactor CreateDmlTableFactor(TSqlDmlTableFactorSource dmlTableFactorSource, Token referencing, Token lpar, SyTableVersionName tableVersionName, Token rpar)
        {
            // The REFERENCING clause and its parenthesised version name are attached to the DML
            // table source, and the node starts with no table factor options.
            return new SyDmlTableFactor(dmlTableFactorSource,
                ToAtom(referencing, Miberia.AnsiSql.AST.Keyword.Referencing),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                tableVersionName,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                Sequence<ISqlTableFactorOption>.Empty);
        }

        protected virtual SyNoneTableVersionName CreateNoneTableVersionName(Token none)
        {
            // Wraps the NONE form of the table version name.
            return new SyNoneTableVersionName(
                ToAtom(none, Miberia.AnsiSql.AST.Keyword.None));
        }

        protected virtual SyOldFinalTableVersionName CreateOldFinalTableVersionName(Token old, SqlAsCorrelationName cr,
            Token final,
            SqlAsCorrelationName cr2)
        {
            // OLD and FINAL each carry their own correlation name.
            return new SyOldFinalTableVersionName(ToAtom(old, Miberia.AnsiSql.AST.Keyword.Old), cr,
                ToAtom(final, Miberia.AnsiSql.AST.Keyword.Final), cr2);
        }

        protected virtual SyForceIndex CreateForceIndex(Token force, Token index,
            Token lpar, SqlName name, Token rpar)
        {
            // Parenthesis tokens become Lpar and Rpar atoms around the index name.
            return new SyForceIndex(ToAtom(force, Miberia.AnsiSql.AST.Keyword.Force),
                ToAtom(index, Miberia.AnsiSql.AST.Keyword.Index),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), name,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual SyOpenStringTableFactor CreateOpenStringTableFactor(
            Token openString,
            Token lpar,
            Token fileOrValue,
            SqlExpr stringExpression,
            Token rpar,
            Token with,
            Token lpar2,
            Token table,
            SqlName tableName,
            IList<SqlColumnDefinition> columnsDefinition,
            IList<Token> commas,
            Token rpar2,
            SyScanningOption scanningOptions,
            SqlAsCorrelationName asCorrelationName)
        {
            // The FILE/VALUE token goes through the mapper-backed converter, so a null token
            // leaves that slot null. The column definitions are combined with their commas, and
            // the node starts with no table factor options.
            return new SyOpenStringTableFactor(ToAtom(openString, Miberia.Sybase.Sql.Ast.Keyword.OpenString),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                CreateFileValueKeyword(fileOrValue), stringExpression,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                ToAtom(with, Miberia.AnsiSql.AST.Keyword.With),
                ToAtom(table, Miberia.AnsiSql.AST.Keyword.Table),
                tableName, ToAtom(lpar2, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(columnsDefinition, commas),
                ToAtom(rpar2, Miberia.AnsiSql.AST.Punctuator.Rpar), scanningOptions, asCorrelationName, Sequence<ISqlTableFactorOption>.Empty);
        }
    }
}
