/*
 * Turns scanned tokens and already-built subtrees into BQ-specific AST nodes for partitioning,
 * casts, literals, materialized views and ALTER TABLE actions. Most builders wrap each token with
 * ToAtom and the keyword or punctuator it must stand for, then pass the atoms and child nodes to a
 * node constructor. Several ALTER builders call the base SqlParser builder when no IF EXISTS
 * clause was parsed, and build a BQ node only when one is present. Two token helpers rework raw
 * tokens: one joins dash-separated identifier parts and splits off a trailing dot, the other hands
 * a pending dot on from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.Sql.KeywordMapping;
using Miberia.BQ.Sql.Parser;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using BQKeyword = Miberia.BQ.Sql.Ast.Keyword;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.BQ.Sql.Parser
{
    /// <summary>
    /// Parser class, overriden to return BQ concrete AST node types.
    /// </summary>
    public partial class BQParser : SqlParser
    {
        /// <summary>
        /// The first token is checked as the AS keyword, while the struct token goes through
        /// CreateStructValueKeyword rather than ToAtom.
        /// </summary>
        protected virtual BQAsStructValue CreateAsStructValue(Token token, Token structValue)
        {
            return new BQAsStructValue(ToAtom(token, Keyword.Aas), CreateStructValueKeyword(structValue));
        }

        protected virtual BQPartitionBy CreatePartitionBy(Token partitionToken, Token byToken, IBQPartitionExpr partitionExpression)
        {
            return new BQPartitionBy(ToAtom(partitionToken, Keyword.Partition), ToAtom(byToken, Keyword.By), partitionExpression);
        }

        protected virtual BQWithDifferentialPrivacyClause CreateWithDifferentialPrivacyClause(Token with, Token differentialprivacy, BQOptions optionlist)
        {
            return new BQWithDifferentialPrivacyClause(ToAtom(with, Keyword.With), ToAtom(differentialprivacy, BQKeyword.DifferentialPrivacy), optionlist);
        }

        protected virtual BQPartitionDate CreatePartitionDate(Token partitiondate)
        {
            return new BQPartitionDate(ToAtom(partitiondate, BQKeyword.Partitiondate));
        }

        protected virtual BQDatePartition CreateDatePartition(Token dateToken, Token lpar, BQPartitionBody body, Token rpar)
        {
            return new BQDatePartition(ToAtom(dateToken, Keyword.Date), ToAtom(lpar, Punctuator.Lpar), body, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual BQPartitionTime CreatePartitionTime(Token partitiontime)
        {
            return new BQPartitionTime(ToAtom(partitiontime, BQKeyword.Partitiontime));
        }

        protected virtual BQPartitionColumn CreateColumnName(SqlName columnName)
        {
            return new BQPartitionColumn(columnName);
        }

        /// <summary>
        /// The trunc and time tokens go through the keyword mappers below instead of ToAtom, so the
        /// node records which trunc option and which time unit were written, not just a fixed
        /// keyword.
        /// </summary>
        protected virtual BQTruncPartition CreateTruncPartition(Token truncToken, Token lpar, BQPartitionBody body, Token comma, Token timeToken, Token rpar)
        {
            return new BQTruncPartition(ToTruncOptionKeyword(truncToken), ToAtom(lpar, Punctuator.Lpar), body, ToAtom(comma, Punctuator.Comma), ToTimeKeyword(timeToken), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Returns null for a null token, so callers can pass an absent token unchanged. Otherwise
        /// the node keeps the token's source text, the enum value the mapper resolves for it, and
        /// the token's atom metadata. The enum type name is given to the mapper as a label for that
        /// lookup.
        /// </summary>
        protected BQTruncOptionKeyword ToTruncOptionKeyword(Token truncToken)
        {
            if (truncToken == null)
                return null;
            var tokenKeyword = typeof(BQTruncOptionKeywords).Name;
            return new BQTruncOptionKeyword(truncToken.val, mapper.GetKeyword<BQTruncOptionKeywords>(truncToken, tokenKeyword), ref CreateAtomMetadata(truncToken));
        }

        /// <summary>
        /// Same steps as ToTruncOptionKeyword, but the token is resolved against BQTimeKeywords.
        /// </summary>
        protected BQTimeKeyword ToTimeKeyword(Token timeToken)
        {
            if (timeToken == null)
                return null;
            var tokenKeyword = typeof(BQTimeKeywords).Name;
            return new BQTimeKeyword(timeToken.val, mapper.GetKeyword<BQTimeKeywords>(timeToken, tokenKeyword), ref CreateAtomMetadata(timeToken));
        }

        protected virtual BQRangeBucketPartition CreateRangeBucketPartition(Token rangeBucket, SqlParenthesizedExpr func)
        {
            return new BQRangeBucketPartition(ToAtom(rangeBucket, BQKeyword.Rangebucket), func);
        }

        /// <summary>
        /// Only tokens of kind _STRINGCON take the ToNlString path. Any other kind becomes an atom
        /// whose kind comes from ToLiteral. For example, a _MULTIPLEQUOTESLITERAL token skips
        /// ToNlString, and the ToLiteral override below marks it as LiteralKind.String.
        /// </summary>
        protected virtual SqlLiteral CreateBQLiteral(Token token)
        {
            if (token.kind != Miberia.AnsiSql.Parser.Tokens._STRINGCON)
            {
                return ToAtom(token, ToLiteral(token));
            }
            return ToNlString(token);
        }

        /// <summary>
        /// Wraps the literal in a literal expression, because the cast-with-format builders take
        /// the format argument as a SqlLiteralExpr.
        /// </summary>
        protected virtual SqlLiteralExpr CreateCastFormatString(Token token)
        {
            return CreateLiteralExpression(CreateBQLiteral(token));
        }

        protected virtual BQExceptionCondition CreateExceptionError(Token tkError)
        {
            return new BQExceptionCondition(ToAtom(tkError, Keyword.Error));
        }

        protected virtual BQMergeInsertRowBody CreateMergeInsertRowBody(Token tkRow)
        {
            return new BQMergeInsertRowBody(ToAtom(tkRow, Keyword.Row));
        }

        protected virtual BQTableCopyClause CreateCopyClause(Token tkCopy, SqlName sourceTable)
        {
            return new BQTableCopyClause(ToAtom(tkCopy, Keyword.Copy_), sourceTable);
        }

        protected virtual BQAlterViewSetOption CreateAlterViewSetOptions(Token set, BQOptions options)
        {
            return new BQAlterViewSetOption(ToAtom(set, Keyword.Set), options);
        }

        /// <summary>
        /// Forwards unchanged to the base builder. Option nodes such as the one from
        /// CreateAlterViewSetOptions reach it through the options argument.
        /// </summary>
        protected virtual SqlAlterViewStatement CreateAlterView(Token alter, Token view, SqlIfNotExists ifexists, SqlName name, ISqlAlterViewOption options)
        {
            return base.CreateAlterView(alter, view, ifexists, name, options);
        }

        protected virtual BQAlterMaterializedViewStatement CreateAlterMaterializedView(Token alter, Token materialized, Token view, SqlIfNotExists ifexists, SqlName name, ISqlAlterViewOption options)
        {
            // The view name goes through ToReferencedName before it is stored, as the table name
            // does in CreateAlterTableStatement.
            return new BQAlterMaterializedViewStatement(ToAtom(alter, Keyword.Alter), ToAtom(materialized, Keyword.Materialized), ToAtom(view, Keyword.View), ifexists, ToReferencedName(name), options);
        }

        protected virtual BQSnapshotTableScope CreateSnapshotTableScope(Token snapshot)
        {
            return new BQSnapshotTableScope(ToAtom(snapshot, BQKeyword.Snapshot));
        }

        protected virtual BQTableCloneClause CreateCloneClause(Token tkClone, SqlName sourceTable, SqlForKeywordTime forSystemTime)
        {
            return new BQTableCloneClause(ToAtom(tkClone, Keyword.Clone), sourceTable, forSystemTime);
        }

        protected virtual BQMaterializedViewPartitionBy CreateMaterializedViewPartitionBy(BQPartitionBy partitionBy)
        {
            return new BQMaterializedViewPartitionBy(partitionBy);
        }

        protected virtual BQMaterializedViewClusterBy CreateMaterializedViewClusterBy(SqlClusterBy clusterBy)
        {
            return new BQMaterializedViewClusterBy(clusterBy);
        }

        /// <summary>
        /// Leaves out a null orReplace, so the list never holds a null entry from it. The order is
        /// or-replace first, then the materialized option. For example, with no OR REPLACE the list
        /// holds one element; with it, two.
        /// </summary>
        protected virtual List<SqlStartOption> CreateMaterializedViewStart(SqlOrReplace orReplace, SqlMaterializedOption materializedOption)
        {
            if (orReplace != null)
            {
                return new List<SqlStartOption>() { orReplace, materializedOption };
            }
            return new List<SqlStartOption>() { materializedOption };
        }

        /// <summary>
        /// Reports multi-quote literals as strings and leaves every other token kind to the base
        /// mapping.
        /// </summary>
        protected override LiteralKind ToLiteral(Token tk)
        {
            if (tk.kind == Tokens._MULTIPLEQUOTESLITERAL)
            {
                return LiteralKind.String;
            }
            return base.ToLiteral(tk);
        }

        /// <summary>
        /// Non-virtual, unlike most builders here. It pairs a type keyword with its literal and
        /// adds no atoms of its own.
        /// </summary>
        BQLiteralDataTypeExpression CreateLiteralDataTypeExpression(SqlTypeAliasKeywordBase type, SqlLiteral literal)
        {
            return new BQLiteralDataTypeExpression(type, literal);
        }

        /// <summary>
        /// Only the DATETIME token is converted to an atom; the literal is stored as given.
        /// </summary>
        BQDatetimeLiteral CreateDatetimeLiteral(Token datetime, SqlLiteral literal)
        {
            return new BQDatetimeLiteral(ToAtom(datetime, Keyword.Datetime), literal);
        }

        protected virtual BQSafeCast CreateSafeCast(Token safe_cast, Token lpar, SqlCastOperand operand, Token asToken, SqlCastTarget target, Token rpar)
        {
            return new BQSafeCast(ToAtom(safe_cast, BQKeyword.Safe_Cast), ToAtom(lpar, Punctuator.Lpar), operand, ToAtom(asToken, Keyword.Aas), target, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual BQCastWithFormat CreateCastWithFormat(Token cast, Token lpar, SqlCastOperand operand, Token asToken, SqlCastTarget target, Token formatToken, SqlLiteralExpr formatString, Token rpar)
        {
            return new BQCastWithFormat(
                ToAtom(cast, BQKeyword.Cast), ToAtom(lpar, Punctuator.Lpar), operand, ToAtom(asToken, Keyword.Aas), target,
                ToAtom(formatToken, Keyword.Format), formatString, ToAtom(rpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// Builds the same node type as CreateCastWithFormat; the only difference is that the
        /// leading token is checked as SAFE_CAST instead of CAST.
        /// </summary>
        protected virtual BQCastWithFormat CreateSafeCastWithFormat(Token safe_cast, Token lpar, SqlCastOperand operand, Token asToken, SqlCastTarget target, Token formatToken, SqlLiteralExpr formatString, Token rpar)
        {
            return new BQCastWithFormat(
                ToAtom(safe_cast, BQKeyword.Safe_Cast), ToAtom(lpar, Punctuator.Lpar), operand, ToAtom(asToken, Keyword.Aas), target,
                ToAtom(formatToken, Keyword.Format), formatString, ToAtom(rpar, Punctuator.Rpar)
            );
        }

        protected virtual BQAlterTableStatement CreateAlterTableStatement(Token alter, Token table, SqlIfNotExists ifExists, SqlName tableName, IList<SqlAlterTableAction> actions, IList<Token> commas)
        {
            // The single table name is wrapped in a one-element comma sequence with no commas. The
            // actions are paired with the comma tokens that separated them in the source.
            return new BQAlterTableStatement(ToAtom(alter, Keyword.Alter), ToAtom(table, Keyword.Table), ifExists, ToCommaSeq<SqlName>(new List<SqlName> { ToReferencedName(tableName) }, null), ToCommaSeq(actions, commas));
        }

        /// <summary>
        /// Without IF EXISTS, the base ANSI node is built and the ifExists argument is dropped.
        /// Only when the clause is present does the BQ node keep it; that node also maps
        /// alterModify through ToAlterModifyKeyword.
        /// </summary>
        protected SqlAlterColumnDefinition CreateAlterColumnDefinition(Token alterModify, Token column, SqlIfNotExists ifExists, SqlName columnName, SqlAlterColumnAction action)
        {
            if (ifExists == null)
            {
                return base.CreateAlterColumnDefinition(alterModify, column, columnName, action);
            }
            return new BQAlterColumnDefinition(ToAlterModifyKeyword(alterModify), ToAtom(column, Keyword.Column), ifExists, columnName, action);
        }

        protected virtual BQAlterTableSetDefaultCollate CreateAlterTableSetDefaultCollate(Token tkSet, BQDefaultCollate defaultCollate)
        {
            return new BQAlterTableSetDefaultCollate(ToAtom(tkSet, Keyword.Set), defaultCollate);
        }

        protected virtual BQAlterTableDropPrimaryKey CreateAlterTableDropPrimaryKey(Token tkDrop, Token tkPrimary, Token tkKey, SqlIfNotExists ifExists)
        {
            return new BQAlterTableDropPrimaryKey(ToAtom(tkDrop, Keyword.Drop), ToAtom(tkPrimary, Keyword.Primary), ToAtom(tkKey, Keyword.Key), ifExists);
        }

        protected virtual BQAlterTableDropConstraint CreateAlterTableDropConstraint(Token tkDrop, Token tkConstraint, SqlIfNotExists ifExists, SqlName name)
        {
            return new BQAlterTableDropConstraint(ToAtom(tkDrop, Keyword.Drop), ToAtom(tkConstraint, Keyword.Constraint), ifExists, name);
        }

        protected virtual BQAlterTableDropColumn CreateAlterTableDropColumn(Token tkDrop, Token tkColumn, SqlIfNotExists ifExists, SqlName name)
        {
            return new BQAlterTableDropColumn(ToAtom(tkDrop, Keyword.Drop), ToAtom(tkColumn, Keyword.Column), ifExists, name);
        }

        /// <summary>
        /// Same fallback as CreateAlterColumnDefinition: the BQ node is built only when IF EXISTS
        /// was parsed.
        /// </summary>
        SqlConstraintNameDefinition CreateConstraintNameDefinition(Token tkConstraint, SqlIfNotExists ifExists, SqlName ident)
        {
            if (ifExists == null)
            {
                return base.CreateConstraintNameDefinition(tkConstraint, ident);
            }
            return new BQConstraintNameDefinition(ToAtom(tkConstraint, Keyword.Constraint), ifExists, ident);
        }

        protected virtual SqlAddTableElement CreateAddTableElementDefinition(Token tkAdd, Token tkColumn, SqlIfNotExists ifExists, SqlAddColumnElement element)
        {
            if (ifExists == null)
            {
                return base.CreateAddTableElementDefinition(tkAdd, tkColumn, element);
            }
            // The single element is wrapped in a one-element comma sequence with no commas. The
            // two Option.Empty arguments leave the remaining slots of the node empty.
            return new BQAddTableElement(ToAtom(tkAdd, Keyword.Add), ToAtom(tkColumn, Keyword.Column), ifExists, Option.Empty, ToCommaSeq<SqlAddColumnElement>(new List<SqlAddColumnElement> { element }, null), Option.Empty);
        }

        protected virtual BQAlterColumnSetOptions CreateAlterColumnSetOptions(BQSetOptions SetOptions)
        {
            return new BQAlterColumnSetOptions(SetOptions);
        }

        protected virtual BQAlterTableSetOptions CreateAlterTableSetOptions(BQSetOptions SetOptions)
        {
            return new BQAlterTableSetOptions(SetOptions);
        }

        protected virtual BQSetOptions CreateSetOptions(Token tkSet, BQOptions options)
        {
            return new BQSetOptions(ToAtom(tkSet, Keyword.Set), options);
        }

        /// <summary>
        /// Falls back to the base rename node when IF EXISTS is absent. In the BQ node, the target
        /// name is stored as a one-element comma sequence.
        /// </summary>
        protected virtual SqlAlterRename CreateAlterRename(Token tkRename, Token tk, SqlIfNotExists ifExists, SqlName sourceName, Token tkTo, SqlName targetName)
        {
            if (ifExists == null)
            {
                return base.CreateAlterRename(tkRename, tk, sourceName, tkTo, targetName);
            }
            var names = new List<SqlName> { targetName };
            return new BQAlterRename(ToAtom(tkRename, Keyword.Rename), CreateAlterRenameElementKeyword(tk), ifExists, sourceName, ToAtom(tkTo, Keyword.To), ToCommaSeq(names, null));
        }

        /// <summary>
        /// Joins part1, dash and part2 into one token of part1's kind. If part2 ends with a dot,
        /// that dot is first split off into endDot so it stays a separate token. For example, part2
        /// "table." is split at index 5 into an _IDENT "table" and a _DOT ".", and "my" "-"
        /// "table." yields "my-table" with endDot holding the dot. With no trailing dot, endDot is
        /// null.
        /// </summary>
        protected virtual Token CombineIdentDashName(Token part1, Token dash, Token part2, out Token endDot)
        {
            if (part2.val.EndsWith('.'))
            {
                (Token, Token) endTokens = Zenletia.Common.Tools.Parser.Scanner.SplitToken(part2, part2.val.Length - 1, Miberia.AnsiSql.Parser.Tokens._IDENT, Miberia.AnsiSql.Parser.Tokens._DOT);
                part2 = endTokens.Item1;
                endDot = endTokens.Item2;
            }
            else
            {
                endDot = null;
            }
            return Zenletia.Common.Tools.Parser.Scanner.Combine(Zenletia.Common.Tools.Parser.Scanner.Combine(part1, dash, part1.kind), part2, part1.kind);
        }

        /// <summary>
        /// Returns dot when it is set, and extraDot otherwise. It then stores nextDot in extraDot
        /// and clears dot, so a dot left pending by one call is used by the next. For example, with
        /// dot null, extraDot holding a split-off dot and nextDot null, it returns that dot and
        /// leaves both refs null.
        /// </summary>
        protected virtual Token ResolveDot(ref Token dot, ref Token extraDot, Token nextDot)
        {
            var result = dot ?? extraDot;
            extraDot = nextDot;
            dot = null;
            return result;
        }

        /// <summary>
        /// The name token is converted with ToAtom without an expected keyword, and the @ token is
        /// checked as the At punctuator.
        /// </summary>
        protected virtual BQNamedParameter CreateNamedParameter(Token at, Token name)
        {
            return new BQNamedParameter(ToAtom(at, Punctuator.At), ToAtom(name));
        }
    }
}
