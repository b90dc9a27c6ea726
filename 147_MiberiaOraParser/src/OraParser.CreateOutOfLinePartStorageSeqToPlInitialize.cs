/*
 * Builds Oracle syntax tree nodes from scanner tokens and already-built child nodes. It covers
 * column, constraint, LOB and varray alteration clauses and PL/SQL constant declarations, function
 * clauses and initialize sections. Each factory turns raw tokens into typed atoms with ToAtom,
 * pairing every token with the keyword or punctuator expected at that position. Positions that can
 * hold one of several keywords go through dedicated converters instead. Atoms and child nodes are
 * then passed to the node constructor in source order. Every factory is protected virtual, so a
 * derived parser can change how any single node is built.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraSqlKeyword = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {

        /// <summary>
        /// ToCommaSeq merges the item list with the separate comma-token list, so the node keeps
        /// the separators between storage items as well as the items themselves.
        /// </summary>
        protected virtual OraParenthesizeOutOfLinePartStorageSeq CreateParenthesizeOutOfLinePartStorageSeq(Token lpar, IList<OraOutOfLinePartStorage> cols, IList<Token> commas, Token rpar)
        {
            return new OraParenthesizeOutOfLinePartStorageSeq(ToAtom(lpar, Punctuator.Lpar), ToCommaSeq<OraOutOfLinePartStorage>(cols, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The visibility token is not given a fixed keyword; ToVisibleOrInvisibleKeyword decides
        /// which keyword the token stands for.
        /// </summary>
        protected virtual OraModifyColVisibility CreateModifyColVisibility(SqlName nm, Token tk)
        {
            return new OraModifyColVisibility(nm, ToVisibleOrInvisibleKeyword(tk));
        }

        /// <summary>
        /// The constructor arguments follow source order: four keyword atoms, the opening
        /// parenthesis, the ONLY atom, the data type node, then the closing parenthesis.
        /// </summary>
        protected virtual OraIsOfType CreateIsOfType(Token ele, Token iss, Token of, Token type, Token lpar, Token only, SqlDataType dt, Token rpar)
        {
            return new OraIsOfType(ToAtom(ele, Keyword.Element), ToAtom(iss, Keyword.Is), ToAtom(of, Keyword.Of), ToAtom(type, Keyword.Type), ToAtom(lpar, Punctuator.Lpar), ToAtom(only, Keyword.Only), dt, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The condition is a Choice between an IS OF TYPE test and a SUBSTITUTABLE AT ALL LEVELS
        /// form, stored as given; this clause adds no tokens of its own.
        /// </summary>
        protected virtual OraSubstitutableColumnClause CreateSubstitutableColumnClause(Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition)
        {
            return new OraSubstitutableColumnClause(condition);
        }

        protected virtual OraSubstitutableAtAllLevels CreateSubstitutableAtAllLevels(Token nt, Token sub, Token at, Token all, Token lvls)
        {
            return new OraSubstitutableAtAllLevels(ToAtom(nt, Keyword.Not), ToAtom(sub, OraSqlKeyword.Substitutable), ToAtom(at, Keyword.At), ToAtom(all, Keyword.All), ToAtom(lvls, OraSqlKeyword.Levels));
        }

        /// <summary>
        /// Keywords specific to Oracle, such as Substitutable, Levels and Force, come from
        /// OraSqlKeyword, while shared words like Not, At and All come from the ANSI Keyword set.
        /// </summary>
        protected virtual OraModifyColSubstituable CreateModifyColSubstitutable(Token mod, Token column, SqlName nm, Token nt, Token sub, Token at, Token all, Token levels, Token fr)
        {
            return new OraModifyColSubstituable(ToAtom(mod, Keyword.Modify), ToAtom(column, Keyword.Column), nm, ToAtom(nt, Keyword.Not), ToAtom(sub, OraSqlKeyword.Substitutable), ToAtom(at, Keyword.At), ToAtom(all, Keyword.All), ToAtom(levels, OraSqlKeyword.Levels), ToAtom(fr,OraSqlKeyword.Force));
        }

        protected virtual OraParentheziseColVisiblitySeq CreateColVisibilySeq(Token mod, Token lpar, IList<OraModifyColVisibility> items, IList<Token> commas, Token rpar)
        {
            return new OraParentheziseColVisiblitySeq(ToAtom(mod, Keyword.Modify), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq<OraModifyColVisibility>(items, commas), ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual OraDropPeriodClause CreateDropPeriodClause(Token drop, Token lPar, SqlTablePeriodDefinition periodDefinition, Token rPar)
        {
            return new OraDropPeriodClause(ToAtom(drop, Keyword.Drop), ToAtom(lPar, Punctuator.Lpar), periodDefinition, ToAtom(rPar, Punctuator.Rpar));
        }

        protected virtual OraRenameColumnClause CreateRenameColumnClause(Token ren, Token col, SqlName nm, Token to, SqlName newname)
        {
            return new OraRenameColumnClause(ToAtom(ren, Keyword.Rename), ToAtom(col, Keyword.Column), nm, ToAtom(to, Keyword.To), newname);
        }

        /// <summary>
        /// The final token can be either of two keywords, so ToLocatorOrValueKeyword resolves it
        /// instead of ToAtom.
        /// </summary>
        protected virtual OraModifyCollectionRetrieval CreateModifyCollectionRetrieval(Token mod, Token nested, Token table, SqlName nm, Token ret, Token aas, Token tk)
        {
            return new OraModifyCollectionRetrieval(ToAtom(mod, Keyword.Modify), ToAtom(nested, Keyword.Nested), ToAtom(table, Keyword.Table), nm, ToAtom(ret, Keyword.Return), ToAtom(aas, Keyword.Aas), ToLocatorOrValueKeyword(tk));
        }



        protected virtual OraModifyLOBStorageClause CreateModifyLOBStorageClause(Token mod, Token lob, Token lpar, SqlName nm, Token rpar, OraModifyLOBParameters parms)
        {
            return new OraModifyLOBStorageClause(ToAtom(mod, Keyword.Modify), ToAtom(lob, OraSqlKeyword.Lob), ToAtom(lpar, Punctuator.Lpar), nm, ToAtom(rpar, Punctuator.Rpar), parms);
        }

        /// <summary>
        /// Here the items become a sequence through ToSeq alone, so no separator tokens are
        /// recorded, unlike the ToCommaSeq lists elsewhere in this class.
        /// </summary>
        protected virtual OraModifyLOBParameters CreateModifyLOBParameters(Token lpar, IList<OraModifyLOBParameterItem> items, Token rpar)
        {
            return new OraModifyLOBParameters(ToAtom(lpar, Punctuator.Lpar), items.ToSeq(), ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The parameter node is the one CreateModifyLOBParameters produces, shared with
        /// CreateModifyLOBStorageClause.
        /// </summary>
        protected virtual OraAlterVarrayColProperties CreateAlterVarrayColProperties(Token mod, Token varray, SqlName nm, OraModifyLOBParameters prms)
        {
            return new OraAlterVarrayColProperties(ToAtom(mod, Keyword.Modify), ToAtom(varray, OraSqlKeyword.Varray), nm, prms);
        }

        /// <summary>
        /// The constraint target is a three-way Choice of primary key, named constraint or UNIQUE
        /// column list, the same Choice type CreateModifyConstraint accepts.
        /// </summary>
        protected virtual OraDropConstraintClause CreateDropConstraintClause(Token drop, Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList> ch, Token cas, OraKeepDropIndex nd, Token onl)
        {
            return new OraDropConstraintClause(ToAtom(drop, Keyword.Drop), ch,ToAtom( cas, Keyword.Cascade), nd, ToAtom(onl, OraSqlKeyword.Online));
        }

        /// <summary>
        /// ToKeepDropKeyword decides which of the two keywords the first token is; the second token
        /// is always treated as INDEX.
        /// </summary>
        protected virtual OraKeepDropIndex CreateKeepDropIndex(Token tk, Token ind)
        {
            return new OraKeepDropIndex(ToKeepDropKeyword( tk), ToAtom(ind, Keyword.Index));
        }

        protected virtual OraUniqueWithNameList CreateUniqueWithNameList(Token unique, Token lpar, SqlNameList nms, Token rpar)
        {
            return new OraUniqueWithNameList(ToAtom(unique, Keyword.Unique), ToAtom(lpar,Punctuator.Lpar), nms, ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual OraRenameConstraint CreateRenameConstraint(Token rn, Token cs, SqlName nm, Token to, SqlName nw)
        {
            return new OraRenameConstraint(ToAtom(rn, Keyword.Rename), ToAtom(cs, Keyword.Constraint), nm, ToAtom(to, Keyword.To), nw);
        }

        protected virtual OraModifyConstraintClause CreateModifyConstraint(Token md, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> ch, OraConstraintState st, Token cs)
        {
            return new OraModifyConstraintClause(ToAtom(md, Keyword.Modify), ch, st, ToAtom(cs, Keyword.Cascade));
        }

        protected virtual OraAddConstraint CreateAddConstraint(Token add, Choice<OraOutOfLineRefConstraint, OraOutofLineConstraintSequence> ch)
        {
            return new OraAddConstraint(ToAtom(add, Keyword.Add), ch);
        }
        /// <summary>
        /// The second token is mapped to the TO keyword, so the node holds RENAME, TO and the new
        /// table name.
        /// </summary>
        protected virtual OraRenameTable CreateRenameTable(Token rn, Token t, SqlName nm)
        {
            return new OraRenameTable(ToAtom(rn, Keyword.Rename), ToAtom(t, Keyword.To), nm);
        }

        protected virtual OraPlConstantDeclaration CreatePlConstantDeclaration(SqlName constantName, Token tkconst, SqlTypeAttribute dt, OraPlDefaultExprAssign defaultExpression)
        {
            return new OraPlConstantDeclaration(constantName, ToAtom(tkconst,OraSqlKeyword.Constant), dt, defaultExpression);
        }

        /// <summary>
        /// The default marker token may be one of two forms, so ToOraDefaultColonAssignKeyword
        /// converts it. NOT and NULL are mapped with ToAtom like any fixed keyword.
        /// </summary>
        protected virtual OraPlDefaultExprAssign CreateDefaultExprAssign(Token not, Token nullToken, Token DefaultColonAssignKeyword, SqlExpr expr)
        {
            return new OraPlDefaultExprAssign(ToAtom(not, Keyword.Not), ToAtom(nullToken,Keyword.Null), ToOraDefaultColonAssignKeyword(DefaultColonAssignKeyword), expr);
        }

        protected virtual OraPlDeterministicClause CreatePlDeterministicClause(Token tk)
        {
            return new OraPlDeterministicClause(ToAtom(tk,Keyword.Deterministic));
        }

        protected virtual OraPlParallelEnableClause CreatePlParallelEnableClause(Token tkp, Token lpar, OraPlPartitionArgumentBy p, Token rpar)
        {
            return new OraPlParallelEnableClause(ToAtom(tkp, OraSqlKeyword.Parallel_enable), ToAtom(lpar, Punctuator.Lpar), p, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The by-value part is an OraPlPartitionArgumentByValue node, which the VALUE-column,
        /// hash/range and ANY factories below produce.
        /// </summary>
        protected virtual OraPlPartitionArgumentBy CreatePlPartitionArgumentBy(Token tkp, SqlExpr arg, Token tkb, OraPlPartitionArgumentByValue av)
        {
            return new OraPlPartitionArgumentBy(ToAtom(tkp, Keyword.Partition), arg, ToAtom(tkb,Keyword.By), av);
        }

        protected virtual OraPlPartitionArgumentByValueColumn CreatePlPartitionArgumentByValueColumn(Token tkv, Token lpar, SqlExpr expr, Token rpar)
        {
            return new OraPlPartitionArgumentByValueColumn(ToAtom(tkv,Keyword.Value), ToAtom(lpar,Punctuator.Lpar), expr, ToAtom(rpar,Punctuator.Rpar));
        }

        /// <summary>
        /// ToHashListRangeKeyword chooses among the partitioning keywords. The expressions and
        /// their commas are merged by ToCommaSeq, and the streaming clause is attached unchanged.
        /// </summary>
        protected virtual OraPlPartitionArgumentByHashRange CreatePlPartitionArgumentByHashRange(Token tk, Token lpar, IList<SqlExpr> exprL, IList<Token> commas, Token rpar, OraPlStreamingClause sc)
        {
            return new OraPlPartitionArgumentByHashRange(ToHashListRangeKeyword( tk), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq<SqlExpr>(exprL,commas), ToAtom(rpar, Punctuator.Rpar), sc);
        }

        /// <summary>
        /// Returns null when the token is null, so callers can pass an absent ordering token
        /// straight through. Otherwise the keyword keeps the token's val text and the enum value
        /// that mapper.GetKeyword looks up under the name "OrderCluster". It also carries metadata
        /// from CreateAtomMetadata, which is passed by reference.
        /// </summary>
        protected virtual OraOrderClusterKeyword ToOraOrderClusterKeyword(Token token)
        {
            if (token != null)
            {
                var name = nameof(OrderCluster);
                return new OraOrderClusterKeyword(token.val, mapper.GetKeyword<OrderCluster>(token, name), ref CreateAtomMetadata(token));
            }

            return null;
        }

        /// <summary>
        /// The leading token goes through ToOraOrderClusterKeyword rather than ToAtom, because it
        /// may be either of two keywords or missing. The BY list is merged with its commas by
        /// ToCommaSeq.
        /// </summary>
        protected virtual OraPlStreamingClause CreatePlStreamingClause(Token tk, SqlExpr expr, Token tkby, Token lpar,IList<SqlExpr> exprL, IList<Token> commas, Token rpar)
        {
            return new OraPlStreamingClause(ToOraOrderClusterKeyword(tk), expr, ToAtom(tkby, Keyword.By), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq<SqlExpr>(exprL, commas), ToAtom(rpar, Punctuator.Rpar));
        }


        protected virtual OraPlPartitionArgumentByAny CreatePlPartitionArgumentByAny(Token tk)
        {
            return new OraPlPartitionArgumentByAny(ToAtom(tk, Keyword.Any));
        }

        /// <summary>
        /// Follows the same pattern as ToOraOrderClusterKeyword: null for a null token, otherwise
        /// the token text plus the RowTable value mapper finds under the name "RowTable".
        /// </summary>
        protected virtual OraRowTableKeyword ToOraRowTableKeyword(Token token)
        {
            if (token != null)
            {
                var name = nameof(RowTable);
                return new OraRowTableKeyword(token.val, mapper.GetKeyword<RowTable>(token, name), ref CreateAtomMetadata(token));
            }

            return null;
        }

        /// <summary>
        /// The first token is resolved by ToOraRowTableKeyword, so it can be either keyword or
        /// null, while the second is fixed as POLYMORPHIC.
        /// </summary>
        protected virtual OraPlRowTablePolymorphic CreatePlRowTablePolymorphic(Token tk, Token tkp)
        {
            return new OraPlRowTablePolymorphic(ToOraRowTableKeyword(tk), ToAtom(tkp, OraSqlKeyword.Polymorphic));
        }



        protected virtual OraPlUsingSchemaImplementation CreatePlUsingSchemaImplementation(Token tkusing, SqlName n)
        {
            return new OraPlUsingSchemaImplementation(ToAtom(tkusing, Keyword.Using), n);
        }

        /// <summary>
        /// Combines the PIPELINED atom with the row/table polymorphic node and the USING
        /// implementation node built by the two factories above.
        /// </summary>
        protected virtual OraPlPipelinedClause CreatePlPipelinedClause(Token tkp, OraPlRowTablePolymorphic rtp, OraPlUsingSchemaImplementation usi)
        {
            return new OraPlPipelinedClause(ToAtom(tkp, OraSqlKeyword.Pipelined), rtp, usi);
        }

        /// <summary>
        /// The statement list is turned into a sequence with ToSeq, and the exception handler
        /// section is stored as passed.
        /// </summary>
        protected virtual OraPlInitializeSection CreatePlInitializeSection(Token tkbegin, IList<ISqlStatement> stat, SqlExceptionHandlerSection ehc)
        {
            return new OraPlInitializeSection(ToAtom(tkbegin,Keyword.Begin), stat.ToSeq(), ehc);
        }

    }
}
