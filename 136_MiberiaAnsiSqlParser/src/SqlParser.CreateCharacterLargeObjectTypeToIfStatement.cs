/*
 * Factory methods for one partial part of the SQL parser, each turning a construct's scanned
 * tokens and already-built child nodes into an AST node. Keyword and punctuation tokens go through
 * ToAtom, tagged with the keyword or punctuator expected at that position. Optional children are
 * passed through Option.New. Repeated children go through ToSeq, or through ToCommaSeq when the
 * separating commas are kept alongside the items. Three token-to-keyword helpers choose an enum
 * value from the token's numeric kind and are reused by the JSON behavior factories. Every method
 * is protected virtual, so a subclass can replace how any single node is built.
 */
namespace Miberia.AnsiSql.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Parsers.Coco;
    using AST;
    using System;
    using System.Collections.Generic;
    using Token = Zenletia.Parsers.Coco.Token;

    public partial class SqlParser
    {
        /// <summary>
        /// The first token becomes a type alias through ToSqlTypeAlias rather than a plain atom,
        /// the next two are tagged as the LARGE and OBJECT keywords, and dataTypeSize is handed
        /// over unchanged.
        /// </summary>
        protected virtual SqlLargeObjectType CreateCharacterLargeObjectType(Token character, Token large, Token Object,
            SqlDataTypeSize dataTypeSize)
        {
            return new SqlLargeObjectType(ToSqlTypeAlias(character), ToAtom(large, Keyword.Large), ToAtom(Object, Keyword.Object),
                dataTypeSize);
        }

        /// <summary>
        /// Builds the same node as CreateCharacterLargeObjectType, with identical argument order:
        /// alias, LARGE atom, OBJECT atom, size.
        /// </summary>
        protected virtual SqlLargeObjectType CreateCharCharacterLargeObjectType(Token ch, Token v, Token ob, SqlDataTypeSize l)
        {
            return new SqlLargeObjectType(ToSqlTypeAlias(ch),
                                              ToAtom(v, Keyword.Large),
                                              ToAtom(ob, Keyword.Object),
                                              l);
        }

        /// <summary>
        /// Same alias-first pattern as the large object factories, but with a VARYING keyword and
        /// no OBJECT part.
        /// </summary>
        protected virtual SqlCharacterVaryingType CreateCharCharacterVaryingType(Token ch, Token v, SqlDataTypeSize l)
        {
            return new SqlCharacterVaryingType(ToSqlTypeAlias(ch),
                                               ToAtom(v, Keyword.Varying),
                                               l);
        }

        /// <summary>
        /// A null token yields null, so a missing keyword produces no node instead of an error.
        /// Kind 186 maps to Empty and kind 191 maps to Error. Any other kind throws
        /// InvalidOperationException naming the token text, so a mismatched token fails here
        /// instead of producing a wrong node.
        /// </summary>
        protected virtual SqlEmptyErrorKeyword ToEmptyErrorKeyword(Token wt)
        {
            if (wt == null)
                return null;
            else
            {
                EmptyErrorKeyword eek;
                switch (wt.kind)
                {
                    case 186: eek = EmptyErrorKeyword.Empty; break;
                    case 191: eek = EmptyErrorKeyword.Error; break;
                    default: throw new InvalidOperationException("Invalid Token: " + wt.val);
                }
                // The node keeps wt.val, so the source spelling is preserved next to the enum
                // value. The ref argument requires CreateAtomMetadata to return by reference, and
                // the metadata comes from the same token.
                return new SqlEmptyErrorKeyword(wt.val, eek, ref CreateAtomMetadata(wt));
            }
        }

        /// <summary>
        /// The start part arrives already built. Only the trailing token is classified, through
        /// ToEmptyErrorKeyword, so a trailing token of any other kind throws at this point.
        /// </summary>
        protected virtual SqlJsonTableBehavior CreateJsonTableBehavior(SqlJsonTableBehaviorStart tkstart, Token tkon, Token tkend)
        {
            return new SqlJsonTableBehavior(
                tkstart,
                ToAtom(tkon, Keyword.On),
                ToEmptyErrorKeyword(tkend));
        }

        protected virtual SqlErrorBehavior CreateErrorBehavior(Token tkerror)
        {
            return new SqlErrorBehavior(ToAtom(tkerror, Keyword.Error));
        }

        protected virtual SqlNullBehavior CreateNullBehavior(Token tk)
        {
            return new SqlNullBehavior(ToAtom(tk, Keyword.Null));
        }

        /// <summary>
        /// Pairs the DEFAULT keyword with the expression the parser has already read for it.
        /// </summary>
        protected virtual SqlDefaultExprBehavior CreateDefaultExprBehavior(Token tk, SqlExpr ve)
        {
            return new SqlDefaultExprBehavior(ToAtom(tk, Keyword.Default), ve);
        }

        protected virtual SqlEmptyBehavior CreateEmptyBehavior(Token tkempty)
        {
            return new SqlEmptyBehavior(ToAtom(tkempty, Keyword.Empty));
        }

        /// <summary>
        /// The wrapper behavior node is built before this call. This method only adds the WRAPPER
        /// keyword after it.
        /// </summary>
        protected virtual SqlJsonColumnWrapperBehavior CreateJsonColumnWrapperBehavior(SqlWrapperBehavior wb, Token tkw)
        {
            return new SqlJsonColumnWrapperBehavior(wb, ToAtom(tkw, Keyword.Wrapper));
        }

        protected virtual SqlWithoutArray CreateWithoutArray(Token tkwt, Token tkarray)
        {
            return new SqlWithoutArray(
                ToAtom(tkwt, Keyword.Without),
                ToAtom(tkarray, Keyword.Array));
        }

        /// <summary>
        /// Follows the same rules as ToEmptyErrorKeyword: null in, null out. Kind 104 maps to
        /// Conditional, kind 583 maps to Unconditional, and any other kind throws.
        /// </summary>
        protected virtual SqlConditionalUnconditionalKeyword ToConditionalUnconditionalKeyword(Token wt)
        {
            if (wt == null)
                return null;
            else
            {
                ConditionalUnconditionalKeyword cu;
                switch (wt.kind)
                {
                    case 104: cu = ConditionalUnconditionalKeyword.Conditional; break;
                    case 583: cu = ConditionalUnconditionalKeyword.Unconditional; break;
                    default: throw new InvalidOperationException("Invalid Token: " + wt.val);
                }
                return new SqlConditionalUnconditionalKeyword(wt.val, cu, ref CreateAtomMetadata(wt));
            }
        }

        /// <summary>
        /// Kind 279 maps to Keep and kind 377 maps to Omit. A null token returns null, and any
        /// other kind throws with the token text.
        /// </summary>
        protected virtual SqlKeepOmitKeyword ToKeepOmitKeyword(Token wt)
        {
            if (wt == null)
                return null;
            else
            {
                KeepOmitKeyword eek;
                switch (wt.kind)
                {
                    case 279: eek = KeepOmitKeyword.Keep; break;
                    case 377: eek = KeepOmitKeyword.Omit; break;
                    default: throw new InvalidOperationException("Invalid Token: " + wt.val);
                }
                return new SqlKeepOmitKeyword(wt.val, eek, ref CreateAtomMetadata(wt));
            }
        }

        /// <summary>
        /// The middle token is classified rather than tagged. When tkc is null,
        /// ToConditionalUnconditionalKeyword returns null and the node gets null in that position.
        /// </summary>
        protected virtual SqlWithConditionalUnconditionalArray CreateWithConditionalUnconditionalArray(Token tkwt, Token tkc, Token tkar)
        {
            return new SqlWithConditionalUnconditionalArray(
                ToAtom(tkwt, Keyword.With),
                ToConditionalUnconditionalKeyword(tkc),
                ToAtom(tkar, Keyword.Array));
        }

        /// <summary>
        /// The five tokens are consumed in order. Only the first is classified, as KEEP or OMIT.
        /// The remaining four are tagged as QUOTES, ON, SCALAR and STRING.
        /// </summary>
        protected virtual SqlJsonQuotesBehavior CreateJsonQuotesBehavior(Token tk, Token tkq, Token tkon, Token tks, Token tkstr)
        {
            return new SqlJsonQuotesBehavior(
                ToKeepOmitKeyword(tk),
                ToAtom(tkq, Keyword.Quotes),
                ToAtom(tkon, Keyword.On),
                ToAtom(tks, Keyword.Scalar),
                ToAtom(tkstr, Keyword.String));
        }

        protected virtual SqlEmptyArrayBehavior CreateEmptyArrayBehavior(Token tke, Token tka)
        {
            return new SqlEmptyArrayBehavior(
                ToAtom(tke, Keyword.Empty),
                ToAtom(tka, Keyword.Array));
        }

        protected virtual SqlEmptyObjectBehavior CreateEmptyObject(Token tke, Token tko)
        {
            return new SqlEmptyObjectBehavior(
                ToAtom(tke, Keyword.Empty),
                ToAtom(tko, Keyword.Object));
        }

        /// <summary>
        /// The behavior list is converted to a sequence after the columns clause is passed through
        /// as is.
        /// </summary>
        protected virtual SqlJsonTableColumnsValue CreateJsonTableColumnsValue(SqlJsonTableColumnsClause clms,
            IList<SqlJsonTableBehavior> jteb) => new(clms, jteb.ToSeq());

        protected virtual SqlCloseStatementName CreateCloseStatementName(SqlName n) => new(n);

        protected virtual SqlCloseStatement CreateCloseStatement(Token cs, SqlCloseStatementValue csv) => new(ToAtom(cs, Keyword.Close), csv);
        protected virtual SqlFetchStatementInto CreateFetchStatementInto(SqlInto into) => new(into);

        /// <summary>
        /// The returned value is wrapped with Option.New, so the return node holds it as an
        /// optional part.
        /// </summary>
        protected virtual SqlReturnStatement CreateReturnStatement(Token tkr, ISqlReturnValue rv)
            => new(ToAtom(tkr, Keyword.Return), Option.New(rv));

        /// <summary>
        /// Items and their separators come in as two lists and are merged by ToCommaSeq. For input
        /// (a, b, c), the items list holds three declarations and the commas list holds the two
        /// separators between them.
        /// </summary>
        protected virtual SqlParameterList CreateParameterList(Token tklpar, IList<SqlParameterDeclaration> items, IList<Token> commas, Token tkrpar)
        {
            return new SqlParameterList(
                ToAtom(tklpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(tkrpar, Punctuator.Rpar));
        }

        /// <summary>
        /// The identifier token gets ToAtom with no expected kind and is wrapped in a SqlSimpleName
        /// before becoming the member name.
        /// </summary>
        protected virtual SqlMemberAccessExpr CreateMemberAccess(SqlExpr expr, Token dot, Token ident) =>
            new(expr, ToAtom(dot, Operator.Dot), new SqlSimpleName(ToAtom(ident)));

        /// <summary>
        /// The middle token is tagged as the named-argument operator between the parameter name and
        /// its value expression.
        /// </summary>
        protected virtual SqlNamedArgument CreateNamedArgument(SqlName pn, Token tknd, SqlExpr e) =>
            new(pn, ToAtom(tknd, Operator.NamedAnnotation), e);

        /// <summary>
        /// A call made through a dot: the receiver expression, the dot atom, the member name, then
        /// the argument list.
        /// </summary>
        protected virtual SqlDirectInvocation CreateDirectInvocation(SqlExpr left, Token tkdot, SqlName mn, SqlArgumentList ag) =>
        new(left, ToAtom(tkdot, Operator.Dot), mn, ag);

        protected virtual SqlInsertValuesDefaultValues CreateInsertValuesDefaultValues(Token tkd, Token tkv) =>
        new(ToAtom(tkd, Keyword.Default), ToAtom(tkv, Keyword.Values));

        protected virtual SqlInsertColumnList CreateInsertColumnList(Token tklpar, IList<SqlExpr> columnNames,
            IList<Token> commas, Token tkrpar)
            => new(ToAtom(tklpar, Punctuator.Lpar),
                ToCommaSeq(columnNames, commas),
                ToAtom(tkrpar, Punctuator.Rpar));

        /// <summary>
        /// The column list, override clause and USING part are each wrapped with Option.New. The
        /// VALUES expressions become a comma sequence between the two parenthesis atoms.
        /// </summary>
        protected virtual SqlInsertValuesConstructor CreateInsertValuesConstructor(SqlInsertColumnList cl,
            SqlOverrideClause oc,
            Token tkv, Token lpar, IList<SqlExpr> exprL, IList<Token> commas, Token rpar, SqlUsing us)
            => new(Option.New(cl), Option.New(oc),
                    ToAtom(tkv, Keyword.Values),
                    ToAtom(lpar, Punctuator.Lpar),
                    ToCommaSeq(exprL, commas),
                    ToAtom(rpar, Punctuator.Rpar),
                    Option.New(us));

        /// <summary>
        /// Takes the same optional column list, override clause and USING part as the VALUES form,
        /// but a query expression replaces the parenthesized values.
        /// </summary>
        protected virtual SqlInsertValuesSubQuery CreateInsertValuesSubQuery(SqlInsertColumnList cl, SqlOverrideClause oc,
            ISqlQuery qe, SqlUsing uc) => new(Option.New(cl), Option.New(oc), qe, Option.New(uc));

        protected virtual SqlInsertStatement CreateInsertStatement(SqlInsertStatementStart ss, SqlInsertStatementBody b)
            => new(ss, b);

        /// <summary>
        /// The view name goes through ToReferencedName rather than being stored directly. The
        /// clause typed SqlIfNotExists is wrapped as optional.
        /// </summary>
        protected virtual SqlAlterViewStatement CreateAlterView(Token alter, Token view, SqlIfNotExists ifexists,
           SqlName name, ISqlAlterViewOption options)
            => new(ToAtom(alter, Keyword.Alter),
                ToAtom(view, Keyword.View),
               Option.New(ifexists),
               ToReferencedName(name),
               options);

        /// <summary>
        /// Both the INTO atom and the values part are wrapped with Option.New.
        /// </summary>
        protected virtual SqlInsertIntoBody CreateInsertIntoBody(Token tkinto, SqlInsertionTarget tn, SqlInsertIntoValues ib)
            => new(Option.New(ToAtom(tkinto, Keyword.Into)), tn, Option.New(ib));

        /// <summary>
        /// Declared to return the base start type but builds the keyword-based start.
        /// </summary>
        protected virtual SqlInsertStatementStart CreateInsertStartKeyword(Token tkinsert)
            => new SqlInsertStartKeyword(ToAtom(tkinsert, Keyword.Insert));

        protected virtual SqlInsertionTargetName CreateInsertionTargetName(SqlName n) => new(n);

        /// <summary>
        /// The AS token is tagged with Keyword.Aas.
        /// </summary>
        protected virtual SqlSequenceGeneratorDataTypeOption CreateSequenceGeneratorDataTypeOption(Token tkas, SqlDataType t)
            => new SqlSequenceGeneratorDataTypeOption(ToAtom(tkas, Keyword.Aas), t);

        /// <summary>
        /// This overload and the next share a name and differ only by the first parameter's type. A
        /// SqlName argument picks this one and a SqlExpr argument picks the expression node, based
        /// on the argument's static type.
        /// </summary>
        protected virtual SqlTableOrQueryFactor CreateTableOrQueryFactor(SqlName name, IList<ISqlTableFactorOption> options)
            => new(name, options.ToSeq());

        protected virtual SqlTableOrQueryFactorExpression CreateTableOrQueryFactor(SqlExpr name, IList<ISqlTableFactorOption> options)
            => new(name, options.ToSeq());

        /// <summary>
        /// A null token gives null instead of a node, so an absent NOT leaves that position empty.
        /// </summary>
        protected virtual SqlNotKeywordBase CreateNotKeyword(Token not) => not is not null ? new SqlNotKeyword(ToAtom(not, Keyword.Not)) : null;

        protected virtual SqlReferentialActionNoAction CreateReferentialActionNoAction(Token tkno, Token tkac)
            => new(ToAtom(tkno, Keyword.No), ToAtom(tkac, Keyword.Action));

        /// <summary>
        /// The sort-direction token is classified by ToAscDescKeyword. The result is exposed as the
        /// base column element type.
        /// </summary>
        protected virtual SqlColumnNameElement CreateIndexColumnItem(SqlName name, Token AscDescKeyword)
        {
            return new SqlAscOrDescIndexColumnItem(
                name,
                ToAscDescKeyword(AscDescKeyword));

        }

        protected virtual SqlTableIndexDefinition CreateTableIndexDefinition(SqlName tableName, Token Lpar, IList<SqlIndexElement> elements, IList<Token> commas, Token Rpar)
        {
            return new SqlTableIndexDefinition(
                tableName,
                ToAtom(Lpar, Punctuator.Lpar),
                ToCommaSeq(elements, commas),
                ToAtom(Rpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// The properties and index name are wrapped with Option.New. The option list becomes a
        /// sequence after the index definition.
        /// </summary>
        protected virtual SqlCreateIndex CreateCreateIndex(Token tkc, SqlCreateIndexProperties properties,
            Token index, SqlName indexName, Token tkon, SqlIndexDefinition indexDef, IList<ISqlCreateIndexOption> indexOption)
        {
            return new SqlCreateIndex(
                ToAtom(tkc, Keyword.Create),
                Option.New(properties),
                ToAtom(index, Keyword.Index),
                Option.New(indexName),
                ToAtom(tkon, Keyword.On),
                indexDef,
                indexOption.ToSeq()
                );
        }

        /// <summary>
        /// Builds the properties node from a single token tagged as UNIQUE.
        /// </summary>
        protected virtual SqlCreateIndexProperties CreateCreateIndexOption(Token tku)
        {
            return new SqlIndexOption(ToAtom(tku, Keyword.Unique));
        }

        /// <summary>
        /// The TABLE keyword is stored as optional. The table names and their commas are merged by
        /// ToCommaSeq before the options sequence.
        /// </summary>
        protected virtual SqlTruncateTableStatement CreateTruncateTableStatement(Token truncate, Token table, IList<SqlName> names, IList<Token> commas, IList<ISqlTruncateTableOption> options)
        {
            return new SqlTruncateTableStatement(
                ToAtom(truncate, Keyword.Truncate),
                Option.New(ToAtom(table, Keyword.Table)),
                ToCommaSeq(names, commas),
                options.ToSeq());
        }

        /// <summary>
        /// The leading token is classified by ToContinueRestartKeyword, and the second is tagged as
        /// IDENTITY.
        /// </summary>
        protected virtual SqlIdentityColumnRestartOption CreateIdentityColumnRestartOption(Token keyw, Token ident)
        {
            return new SqlIdentityColumnRestartOption(
                ToContinueRestartKeyword(keyw),
                ToAtom(ident, Keyword.Identity));
        }

        /// <summary>
        /// ELSEIF and ELSIF, in the next method, are kept as separate node types, each tagged with
        /// its own keyword.
        /// </summary>
        protected virtual SqlElseIfStartDefinition CreateElseIfStartDefinition(Token elseif)
        => new SqlElseIfStartDefinition(ToAtom(elseif, Keyword.ElseIf));

        protected virtual SqlElsIfStartDefinition CreateElsIfStartDefinition(Token elsif)
          => new SqlElsIfStartDefinition(ToAtom(elsif, Keyword.ElsIf));

        /// <summary>
        /// THEN is stored as optional. The branch statements become a sequence.
        /// </summary>
        protected virtual SqlElseIf CreateElseIf(ISqlElseIfStart elseIfStart, SqlExpr conditionalExpr, Token then,
            IList<ISqlStatement> stats) => new SqlElseIf(elseIfStart, conditionalExpr, Option.New(ToAtom(then, Keyword.Then)), stats.ToSeq());

        /// <summary>
        /// The IF node keeps the condition, the statement sequence and the else-if sequence in
        /// order, followed by an optional ELSE.
        /// </summary>
        protected virtual SqlBaseIf CreateIfStatement(Token if_, SqlExpr ce, IList<ISqlStatement> stats,
            IList<SqlElseIf> elseIf, SqlElse else_) => new(ToAtom(if_, Keyword.If), ce, stats.ToSeq(), elseIf.ToSeq(), Option.New(else_));
    }
}
