/*
 * Builds DB2-specific syntax tree nodes for routine options, table types, column options and
 * CREATE TABLE clauses from tokens the grammar has already matched. Most methods pair each token
 * with the keyword or punctuator it stands for through ToAtom, and pass finished subtrees such as
 * names, expressions and lists straight into the node. Lists become sequences through ToSeq, or
 * through ToCommaSeq when their separating commas are kept. A few methods choose between node
 * shapes: declared or created table start, encoding keyword or number after CCSID, the base
 * default clause or the DB2 form, and a bare or comma-wrapped sequence option. Three private
 * helpers turn a token into a keyword node through the shared mapper, and return null when the
 * token is absent.
 */
namespace Miberia.DB2.Sql.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.DB2.Sql.Ast;
    using System.Collections.Generic;

    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// The encoding token goes through CreateAsciiUnicodeKeywordAST instead of ToAtom with a
        /// fixed keyword, so the node keeps whichever encoding word was written.
        /// </summary>
        protected virtual Db2CcsidAsciiUnicode CreateCcsidAsciiUnicode(Token tkccsid, Token tk)
        {
            return new Db2CcsidAsciiUnicode(ToAtom(tkccsid, Ast.Keyword.CCSID), CreateAsciiUnicodeKeywordAST(tk));
        }
        protected virtual Db2ParallelClause CreateParallelClause(Token allowDisallow, Token parallel)
        {
            return new Db2ParallelClause(CreateAllowDisallowKeywordAST(allowDisallow), ToAtom(parallel, Miberia.AnsiSql.AST.Keyword.Parallel));
        }

        protected virtual Db2DispatchClause CreateDispatchClause(SqlDispatchClause dispatchClause)
        {
            return new Db2DispatchClause(dispatchClause);
        }

        protected virtual Db2SecuredClause CreateSecuredClause(Token not, Token secured)
        {
            return new Db2SecuredClause(ToAtom(not, Miberia.AnsiSql.AST.Keyword.Not), ToAtom(secured, Ast.Keyword.SECURED));
        }

        /// <summary>
        /// Six tokens in source order. The WITH or WITHOUT token goes through
        /// ToWithOrWithoutKeyword because either word can stand there, while the other five map to
        /// fixed keywords.
        /// </summary>
        protected virtual Db2InheritIsolation CreateInheritIsolation(Token inherit, Token isolation, Token level, Token withWithout, Token tklock, Token request)
        {
            return new Db2InheritIsolation(ToAtom(inherit, Ast.Keyword.INHERIT), ToAtom(isolation, Miberia.AnsiSql.AST.Keyword.Isolation),
                                           ToAtom(level, Miberia.AnsiSql.AST.Keyword.Level), ToWithOrWithoutKeyword(withWithout),
                                           ToAtom(tklock, Ast.Keyword.LOCK), ToAtom(request, Ast.Keyword.REQUEST));
        }
        protected virtual Db2ExpressionAs CreateExpressionAs(Token expression, Token tkas, SqlName name)
        {
            return new Db2ExpressionAs(ToAtom(expression, Miberia.AnsiSql.AST.Keyword.Expression), ToAtom(tkas, Miberia.AnsiSql.AST.Keyword.Aas),
                                       name);
        }
        protected virtual Db2DataFilter CreateDataFilter(Token filter, Token tkusing, SqlExpr expression)
        {
            return new Db2DataFilter(ToAtom(filter, Miberia.AnsiSql.AST.Keyword.Filter), ToAtom(tkusing, Miberia.AnsiSql.AST.Keyword.Using), expression);
        }
        /// <summary>
        /// The first parenthesized expression follows KEY and the second follows USE with its name,
        /// so the argument order must match the order the grammar passes them in.
        /// </summary>
        protected virtual Db2ExploitationRule CreateExploitationRule(Token tkwhen, Token key, SqlParenthesizedExpr expression, Token use, SqlName name, SqlParenthesizedExpr expression2)
        {
            return new Db2ExploitationRule(ToAtom(tkwhen, Miberia.AnsiSql.AST.Keyword.When), ToAtom(key, Miberia.AnsiSql.AST.Keyword.Key), expression, ToAtom(use, Miberia.AnsiSql.AST.Keyword.Use),
                                           name, expression2);
        }
        /// <summary>
        /// The exploitation rules collected by the grammar are turned into a sequence with ToSeq.
        /// The name is the extension name between EXTENSION and the rules.
        /// </summary>
        protected virtual Db2IndexExploitation CreateIndexExploitation(Token search, Token by, Token exact, Token index, Token extension, SqlName name,
                                                                   IList<Db2ExploitationRule> exploitationRule)
        {
            return new Db2IndexExploitation(ToAtom(search, Miberia.AnsiSql.AST.Keyword.Search), ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), ToAtom(exact, Ast.Keyword.EXACT),
                                            ToAtom(index, Miberia.AnsiSql.AST.Keyword.Index), ToAtom(extension, Ast.Keyword.EXTENSION), name, exploitationRule.ToSeq());
        }
        /// <summary>
        /// The comparison token becomes an operator node through CreateComparisonOperator. The
        /// right side is a Choice, so it holds either a literal or an EXPRESSION AS name node. The
        /// data filter options are stored as a sequence.
        /// </summary>
        protected virtual Db2PredicateSpecification CreatePredicateSpecification(Token predicates, Token when, Token comparisonToken,
                                                                              Choice<SqlLiteralExpr,Db2ExpressionAs> comparisonExpression,
                                                                              IList<Db2DataFilterOptions> dataFilter)
        {
            return new Db2PredicateSpecification(ToAtom(predicates, Ast.Keyword.PREDICATES), ToAtom(when, Miberia.AnsiSql.AST.Keyword.When),
                                                 CreateComparisonOperator(comparisonToken), comparisonExpression,
                                                 dataFilter.ToSeq());
        }

        protected virtual Db2ElementOf CreateElementOf(Token element, Token of, SqlName arrayTypeName)
        {
            return new Db2ElementOf(ToAtom(element, Miberia.AnsiSql.AST.Keyword.Element), ToAtom(of, Miberia.AnsiSql.AST.Keyword.Of), arrayTypeName);
        }

        protected virtual Db2TableTypeAnchored CreateTableTypeAnchored(Db2AnchoredDataType anchoredType)
        {
            return new Db2TableTypeAnchored(anchoredType);
        }

        protected virtual Db2TableTypeName CreateTableTypeName(SqlName name)
        {
            return new Db2TableTypeName(name);
        }

        protected virtual Db2TableTypeElementOf CreateTableTypeElementOf(Db2ElementOf elementOf)
        {
            return new Db2TableTypeElementOf(elementOf);
        }

        protected virtual Db2SecurityPolicy CreateSecurityPolicy(Token tksecurity, Token tkpolicy, SqlName name)
        {
            return new Db2SecurityPolicy(ToAtom(tksecurity, Miberia.AnsiSql.AST.Keyword.Security), ToAtom(tkpolicy, Miberia.AnsiSql.AST.Keyword.Policy), name);
        }

        /// <summary>
        /// One grammar rule serves both CREATE TABLE and DECLARE TABLE, and only the kind of the
        /// leading token decides which base builder runs. A DECLARE token yields a declared-table
        /// start; any other leading token is handled as a create.
        /// </summary>
        protected override ISqlCreateTableStart CreateCreateTableStart(Token createOrDeclare, SqlOrReplace orReplace, SqlTableScope tableScope, Token table, SqlIfNotExists ifNotExists)
        {
            if (createOrDeclare.kind == Miberia.AnsiSql.Parser.Tokens._DECLARE)
                return base.CreateDeclareTableStart(createOrDeclare, orReplace, tableScope,table, ifNotExists);
            else
                return base.CreateCreateTableStart(createOrDeclare, orReplace, tableScope, table, ifNotExists);
        }

        protected virtual Db2WithReplace CreateWithReplace(Token withToken, Token replaceToken)
        {
            return new Db2WithReplace(ToAtom(withToken, Miberia.AnsiSql.AST.Keyword.With), ToAtom(replaceToken, Miberia.AnsiSql.AST.Keyword.REPLACE));
        }

        /// <summary>
        /// ToCommaSeq combines the option elements with the commas between them, so the separators
        /// stay in the tree next to the elements they divide.
        /// </summary>
        protected virtual Db2CreateTableOptionsClause CreateCreateTableOptionsClause(Token optionsToken, Token leftParentheses,
                                                                                  IList<Db2CreateTableOptionsElement> elements, IList<Token> commas,
                                                                                  Token rightParentheses)
        {
            return new Db2CreateTableOptionsClause(ToAtom(optionsToken, Ast.Keyword.OPTIONS), ToAtom(leftParentheses, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                                   ToCommaSeq(elements, commas), ToAtom(rightParentheses, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual Db2CreateTableOptionsElement CreateCreateTableOptionsElement(Token addToken, SqlName name, SqlLiteralExpr expr)
        {
            return new Db2CreateTableOptionsElement(ToAtom(addToken, Miberia.AnsiSql.AST.Keyword.Add), name, expr);
        }

        /// <summary>
        /// The middle token can be any of the subtype words, so it is resolved through
        /// CreateStringSubtypeKeywordAST. FOR and DATA are fixed keyword atoms.
        /// </summary>
        protected virtual Db2ForStringSubtypeData CreateForStringSubtypeData(Token forToken, Token stringSubtypeToken, Token dataToken)
        {
            return new Db2ForStringSubtypeData(ToAtom(forToken, Miberia.AnsiSql.AST.Keyword.For), CreateStringSubtypeKeywordAST(stringSubtypeToken), ToAtom(dataToken, Miberia.AnsiSql.AST.Keyword.Data));
        }
        /// <summary>
        /// Returns null when no token was matched, so an absent subtype leaves no keyword node. The
        /// node keeps the raw token text, the enum value looked up by the mapper, and the token's
        /// position metadata. The enum type name is passed to GetKeyword along with the token.
        /// </summary>
        Db2StringSubtypeKeyword CreateStringSubtypeKeywordAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(StringSubtype).Name;
                return new Db2StringSubtypeKeyword(token.val, mapper.GetKeyword<StringSubtype>(token, name), ref CreateAtomMetadata(token));
            }
            return null;
        }

        /// <summary>
        /// CCSID may be followed by an encoding word or by a number. For example, "CCSID UNICODE"
        /// takes the first branch and builds a keyword node. "CCSID 1208" has neither token kind,
        /// so it falls to the second branch, where the token becomes a numeric literal with no sign
        /// token.
        /// </summary>
        protected virtual Db2CcsiClause CreateCcsiClause(Token ccsi, Token tk)
        {
            if (tk.kind == Miberia.AnsiSql.Parser.Tokens._ASCII || tk.kind == Tokens._UNICODE)
                return new Db2CcsiClause(ToAtom(ccsi, Ast.Keyword.CCSID),
                                         CreateAsciiUnicodeKeywordAST(tk));
            else
                return new Db2CcsiClause(ToAtom(ccsi, Ast.Keyword.CCSID),
                                         CreateSignedNumericLiteral(null, tk));
        }

        protected virtual Db2GraphicType CreateGraphicType(Token tk, SqlDataTypeSize size, Db2CcsiClause clause)
        {
            return new Db2GraphicType(ToAtom(tk, Ast.Keyword.GRAPHIC), size, clause);
        }
        /// <summary>
        /// Builds three atoms: two keyword atoms joined by a dot operator atom between them.
        /// </summary>
        protected virtual Db2SecurityLabelType CreateDb2SecurityLabelType(Token sysproc, Token dot, Token label)
        {
            return new Db2SecurityLabelType(ToAtom(sysproc, Ast.Keyword.DB2SECURITYLABEL), ToAtom(dot, Miberia.AnsiSql.AST.Operator.Dot), ToAtom(label, Ast.Keyword.LABEL));
        }
        protected virtual Db2RefType CreateRefType(Token @ref, Token lpar, SqlName name, Token rpar)
        {
            return new Db2RefType(ToAtom(@ref, Miberia.AnsiSql.AST.Keyword.Ref), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), name, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The time token goes through ToSystemBusinessTimeKeyword because it can be one of several
        /// period names. The begin and end columns arrive as one argument list.
        /// </summary>
        protected virtual Db2PeriodDefinition CreatePeriodDefinition(Token period, Token timeDefinition, SqlArgumentList beginEndColumnArgs)
        {
            return new Db2PeriodDefinition(ToAtom(period, Ast.Keyword.Period), ToSystemBusinessTimeKeyword(timeDefinition), beginEndColumnArgs);
        }
        protected virtual Db2TrustedKeyword CreateTrustedKeyword(Token tknot, Token tktrusted)
        {
            return new Db2TrustedKeyword(ToAtom(tknot, Miberia.AnsiSql.AST.Keyword.Not), ToAtom(tktrusted, Miberia.AnsiSql.AST.Keyword.Trusted));
        }
        /// <summary>
        /// NOT is optional here. CreateNotKeyword is called only when its token exists; otherwise
        /// the node gets null. ENFORCED is always built with ToAtom.
        /// </summary>
        protected virtual Db2EnforcedTrusted CreateEnforcedTrusted(Token nt, Token en, Db2TrustedKeyword trustedKeyword)
        {
            return new Db2EnforcedTrusted(nt == null ? null : CreateNotKeyword(nt),
                                          ToAtom(en, Miberia.AnsiSql.AST.Keyword.Enforced), trustedKeyword);
        }
        protected virtual Db2EnableDisableQueryOptimization CreateEnableDisableQueryOptimization(Token tk, Token tkquery, Token tkoptimization)
        {
            return new Db2EnableDisableQueryOptimization(CreateEnableDisableKeyword(tk), ToAtom(tkquery, Miberia.AnsiSql.AST.Keyword.Query), ToAtom(tkoptimization, Ast.Keyword.OPTIMIZATION));
        }
        /// <summary>
        /// With no WITH token and an option present, the ANSI base clause is used, as in "DEFAULT
        /// 0". Every other case builds the DB2 node. "WITH DEFAULT" gives a null option, and "WITH
        /// DEFAULT 0" keeps both WITH and the option. When both tkwith and opt are null, the DB2
        /// node is built as well.
        /// </summary>
        protected virtual SqlDefaultClause CreateDefaultClause(Token tkwith, Token dflt, SqlDefaultOption opt)
        {
            if (tkwith == null && opt != null) return base.CreateDefaultClause(dflt, opt);
            else return new Db2DefaultOption(ToAtom(tkwith, Miberia.AnsiSql.AST.Keyword.With), ToAtom(dflt, Miberia.AnsiSql.AST.Keyword.Default), opt);
        }

        protected virtual Db2DateTimeSpecialRegister CreateDateTimeSpecialRegister(Token currentToken, Token dateTimeValue)
        {
            return new Db2DateTimeSpecialRegister(ToAtom(currentToken, Miberia.AnsiSql.AST.Keyword.Current), CreateDateTimeSpecialRegisterKeywordAST(dateTimeValue));
        }
        /// <summary>
        /// Works the same way as the string subtype helper. It returns null for a missing token,
        /// and otherwise gives a keyword node carrying the token text, the mapped register value
        /// and the position metadata.
        /// </summary>
        Db2DateTimeSpecialRegisterKeyword CreateDateTimeSpecialRegisterKeywordAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(DateTimeSpecialRegister).Name;
                return new Db2DateTimeSpecialRegisterKeyword(token.val, mapper.GetKeyword<DateTimeSpecialRegister>(token, name), ref CreateAtomMetadata(token));
            }
            return null;
        }


        protected virtual Db2CurrentSpecialRegister CreateCurrentSpecialRegister(Token currentToken, Token currentSpecialRegister)
        {
            return new Db2CurrentSpecialRegister(ToAtom(currentToken, Miberia.AnsiSql.AST.Keyword.Current), CreateUserSchemaMemberKeywordAST(currentSpecialRegister));
        }
        /// <summary>
        /// Follows the same lookup pattern with the UserSchemaMember enum, so a CURRENT register
        /// word such as a user or schema name becomes a typed keyword node.
        /// </summary>
        Db2UserSchemaMemberKeyword CreateUserSchemaMemberKeywordAST(Token token)
        {
            if (token != null)
            {
                var name = typeof(UserSchemaMember).Name;
                return new Db2UserSchemaMemberKeyword(token.val, mapper.GetKeyword<UserSchemaMember>(token, name), ref CreateAtomMetadata(token));
            }
            return null;
        }

        /// <summary>
        /// Nine tokens in source order. ROW appears twice, as tkrow after EACH and tkrow2 after AS,
        /// and each gets its own atom.
        /// </summary>
        protected virtual Db2AsRowChangeTimestampClause CreateAsRowChangeTimestampClause(Token tkfor, Token tkeach, Token tkrow, Token tkon, 
                                    Token tkupdate, Token tkas, Token tkrow2, Token tkchange, Token tktimestamp)
        {
            return new Db2AsRowChangeTimestampClause(ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For), ToAtom(tkeach, Miberia.AnsiSql.AST.Keyword.Each), ToAtom(tkrow, Miberia.AnsiSql.AST.Keyword.Row), ToAtom(tkon, Miberia.AnsiSql.AST.Keyword.On),
                                ToAtom(tkupdate, Miberia.AnsiSql.AST.Keyword.Update), ToAtom(tkas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(tkrow2, Miberia.AnsiSql.AST.Keyword.Row), ToAtom(tkchange, Ast.Keyword.CHANGE), ToAtom(tktimestamp, Miberia.AnsiSql.AST.Keyword.Timestamp));
        }

        protected virtual Db2AsGeneratedExpressionClause CreateAsGeneratedExpressionClause(Token tkas, SqlParenthesizedExpr pe)
        {
            return new Db2AsGeneratedExpressionClause(ToAtom(tkas, Miberia.AnsiSql.AST.Keyword.Aas), pe);
        }

        /// <summary>
        /// Maps the four tokens of AS TRANSACTION START ID in order. ID comes from the DB2 keyword
        /// set, while the first three come from the ANSI set.
        /// </summary>
        protected virtual Db2AsRowTransactionStartIdClause CreateAsRowTransactionStartIdClause(Token tkas, Token tktransaction, Token tkstart, Token tkid)
        {
            return new Db2AsRowTransactionStartIdClause(ToAtom(tkas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(tktransaction, Miberia.AnsiSql.AST.Keyword.Transaction), ToAtom(tkstart, Miberia.AnsiSql.AST.Keyword.Startt), ToAtom(tkid, Ast.Keyword.ID));
        }

        /// <summary>
        /// Without a trailing comma, the option is returned unchanged. With a comma, the option is
        /// wrapped together with a comma atom so the separator is kept. For example, "START WITH
        /// 1," is wrapped and a final "CACHE 20" is not.
        /// </summary>
        protected virtual ISqlCommonSequenceGeneratorOption CreateSequenceGeneratorOptionsWithComma(
                            ISqlCommonSequenceGeneratorOption sequenceGeneratorOption, Token comma)
        {
            if (comma == null) return sequenceGeneratorOption;
            return new Db2SequenceGeneratorElement(sequenceGeneratorOption, ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma));
        }

        /// <summary>
        /// INLINE LENGTH followed by the literal length value, which is passed through as given.
        /// </summary>
        protected virtual Db2ColumnOptionInlineLength CreateColumnOptionInlineLength(Token tkinline, Token tklength, SqlLiteralExpr expr)
        {
            return new Db2ColumnOptionInlineLength(ToAtom(tkinline, Miberia.AnsiSql.AST.Keyword.Inline), ToAtom(tklength, Miberia.AnsiSql.AST.Keyword.Length), expr);
        }

        /// <summary>
        /// Three fixed keywords in order. COMPRESS comes from the DB2 keyword set, while SYSTEM and
        /// DEFAULT come from the ANSI set.
        /// </summary>
        protected virtual Db2ColumnOptionCompressSystem CreateColumnOptionCompressSystem(Token tkcompress, Token tksystem, Token tkdefault)
        {
            return new Db2ColumnOptionCompressSystem(ToAtom(tkcompress, Ast.Keyword.COMPRESS), ToAtom(tksystem, Miberia.AnsiSql.AST.Keyword.System), ToAtom(tkdefault, Miberia.AnsiSql.AST.Keyword.Default));
        }

        /// <summary>
        /// The security part arrives already built as a Db2SecuredWithSecurity, so only the leading
        /// column token is turned into an atom here.
        /// </summary>
        protected virtual Db2ColumnOptionSecuredWith CreateColumnOptionSecuredWith(Token tkcolumn, Db2SecuredWithSecurity secured)
        {
            return new Db2ColumnOptionSecuredWith(ToAtom(tkcolumn, Miberia.AnsiSql.AST.Keyword.Column), secured);
        }

        /// <summary>
        /// The leading token goes through CreateImplicityNotKeywordAST, which gives it its own
        /// keyword node, while HIDDEN is a fixed DB2 keyword atom.
        /// </summary>
        protected virtual Db2ColumnOptionHidden CreateColumnOptionHidden(Token tk, Token tkhidden)
        {
            return new Db2ColumnOptionHidden(CreateImplicityNotKeywordAST(tk), ToAtom(tkhidden, Ast.Keyword.HIDDEN));
        }
    }
}
