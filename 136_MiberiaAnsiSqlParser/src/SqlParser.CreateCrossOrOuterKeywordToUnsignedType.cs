/*
 * Factory methods the generated parser calls to turn matched tokens and already-built child nodes
 * into AST nodes. They cover joins, CYCLE clauses, JSON table and argument syntax, LISTAGG
 * overflow, CREATE FUNCTION/METHOD, RETURNS clauses and several data types. Each raw token is
 * wrapped by ToAtom with the keyword or punctuator expected at that grammar position. Item lists
 * are paired with their separator tokens by ToCommaSeq or converted with ToSeq. The To...Keyword
 * helpers return null for a null token, so optional syntax stays absent. Otherwise they switch on
 * the token kind to pick an enum value and throw InvalidOperationException for any kind they do
 * not list.
 */
namespace Miberia.AnsiSql.Parser;

using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using AST;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Zenletia.Common.Tools.Parser;

using Zenletia.Parsers.Coco;


public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    /// <summary>
    /// A null token means the optional CROSS/OUTER word was not present, and the method returns
    /// null so callers can pass the result straight into a node constructor. This helper is not
    /// virtual, unlike the Create methods below.
    /// </summary>
    protected SqlCrossOuterKeyword ToCrossOrOuterKeyword(Token token)
    {
        if (token != null)
        {
            // The enum type's name is handed to the mapper together with the token; the mapper
            // resolves the token to a CrossOuter value.
            string enumName = typeof(CrossOuter).Name;

			// The original token text is kept as the keyword's spelling, and metadata built from
			// the token is passed by reference.
			return new SqlCrossOuterKeyword(token.val, mapper.GetKeyword<CrossOuter>(token, enumName), 
				ref this.CreateAtomMetadata(token));
        }

        return null;
    }

    /// <summary>
    /// Wraps the NATURAL and JOIN tokens as keyword atoms; the partitioned tables, join type, table
    /// reference and join specification are passed through as already-built nodes.
    /// </summary>
    protected virtual SqlNaturalQualifiedJoin CreateNaturalQualifiedJoin(SqlPartitionedJoinTable p, Token tknatural, SqlJoinType jt, Token tkjoin, SqlTableReference tr, SqlPartitionedJoinTable p2, SqlJoinSpecification js)
    {
        return new SqlNaturalQualifiedJoin(p, ToAtom(tknatural, Keyword.Natural), jt, ToAtom(tkjoin, Keyword.Join), tr, p2, js);
    }

    protected virtual SqlOnCondition CreateOnCondition(Token tkon, SqlExpr expr)
    {
        return new SqlOnCondition(ToAtom(tkon, Keyword.On), expr);
    }

    protected virtual SqlNamedColumnsJoin CreateNamedColumnsJoin(Token tkusing, Token lpar, SqlNameList nl, Token rpar, SqlAsCorrelationName aas)
    {
        return new SqlNamedColumnsJoin(ToAtom(tkusing, Keyword.Using), ToAtom(lpar, Punctuator.Lpar), nl, ToAtom(rpar, Punctuator.Rpar), aas);
    }

    protected virtual SqlSearchOderName CreateSearchOderName(SqlName n)
    {
        return new SqlSearchOderName(n);
    }

    protected virtual SqlCycleClause CreateCycleClause(Token cc, IList<SqlName> items, IList<Token> commas, Token st, SqlName cmc, Token t, SqlExpr cmv, Token df, SqlExpr ncmv, Token us, SqlExpr pt)
    {
        // Keyword atoms follow the clause order CYCLE columns SET mark-column TO value DEFAULT
        // value USING path. The cycle column names are joined with their comma tokens into one
        // separated sequence.
        return new SqlCycleClause(ToAtom(cc, Keyword.Cycle), ToCommaSeq(items, commas), ToAtom(st, Keyword.Set), cmc, ToAtom(t, Keyword.To), cmv, ToAtom(df, Keyword.Default), ncmv, ToAtom(us, Keyword.Using), pt);
    }

    protected virtual SqlJsonInputClause CreateJsonInputClause(Token fm, Token js)
    {
        return new SqlJsonInputClause(ToAtom(fm, Keyword.Format), ToAtom(js, Keyword.Json));
    }

    protected virtual SqlJsonValueExpression CreateJsonValueExpression(SqlExpr expr, SqlJsonInputClause js)
    {
        return new SqlJsonValueExpression(expr, js);
    }

    protected virtual SqlJsonArgument CreateJsonArgument(SqlJsonValueExpression jexpr, Token aas, SqlName nm)
    {
        // The AS token becomes a Keyword.Aas atom between the value expression and the argument
        // name.
        return new SqlJsonArgument(jexpr, ToAtom(aas, Keyword.Aas), nm);
    }

    protected virtual SqlJsonPassingClause CreateJsonPassingClause(Token ps, IList<SqlJsonArgument> items, IList<Token> commas)
    {
        return new SqlJsonPassingClause(ToAtom(ps, Keyword.Passing), ToCommaSeq(items, commas));
    }

    protected virtual SqlJsonAPICommonSyntax CreateJsonAPICommonSyntax(SqlJsonValueExpression jsonValueExpression, Token comma, SqlLiteralExpr literalExpr,
                                                                       Token aas, SqlName name, SqlJsonPassingClause jsonPassingClause)
    {
        // The AS clause is only built when the AS token was matched; otherwise Option.Empty is
        // passed and the name argument is not used. The comma goes through ToComma rather than
        // ToAtom.
        return new SqlJsonAPICommonSyntax(jsonValueExpression, ToComma(comma), literalExpr, aas != null ? CreateAsClause(aas, name) : Option.Empty, jsonPassingClause);
    }

    protected virtual SqlJsonTableColumnsClause CreateJsonTableColumnsClause(Token columns, Token lpar, IList<SqlJsonTableColumnDefinition> items, IList<Token> commas, Token rpar)
    {
        return new SqlJsonTableColumnsClause(ToAtom(columns, Keyword.Columns), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar));
    }

    protected virtual SqlJsonTable CreateJsonTable(Token jt, Token lpar, SqlJsonAPICommonSyntax jcms, SqlJsonTableColumnsContainer jtc, Token rpar, IList<ISqlTableFactorOption> options)
    {
        // The trailing table-factor options list is converted with ToSeq, while the column
        // container is passed through unchanged.
        return new SqlJsonTable(ToAtom(jt, Keyword.Json_Table), ToAtom(lpar, Punctuator.Lpar), jcms, jtc, ToAtom(rpar, Punctuator.Rpar), options.ToSeq());
    }

    protected virtual SqlJsonTableOrdinalityColumnDefinition CreateJsonTableOrdinalityColumnDefinition(SqlName nm, Token fr, Token or)
    {
        return new SqlJsonTableOrdinalityColumnDefinition(nm, ToAtom(fr, Keyword.For), ToAtom(or, Keyword.Ordinality));
    }

    protected virtual SqlJsonTableRegularColumnDefinition CreateJsonTableRegularColumnDefinition(SqlName nm, SqlDataType typ, Token path, SqlLiteralExpr exp, IList<SqlJsonTableBehavior> tcb)
    {
        // Only the PATH token is wrapped; the path expression and the column behaviours are passed
        // on, with the behaviour list converted via ToSeq.
        return new SqlJsonTableRegularColumnDefinition(nm, typ, ToAtom(path, Keyword.Path), exp, tcb.ToSeq());
    }

    protected virtual SqlJsonTableFormattedColumnDefinition CreateJSONTableFormattedColumnDefinition(SqlName nm, SqlDataType typ, Token fr, Token js, Token path, SqlLiteralExpr exp,
                                                                                                     SqlJsonColumnWrapperBehavior wb, SqlJsonQuotesBehavior qb, IList<SqlJsonTableBehavior> tcb)
    {
        return new SqlJsonTableFormattedColumnDefinition(nm, typ, ToAtom(fr, Keyword.Format), ToAtom(js, Keyword.Json),
                                                        ToAtom(path, Keyword.Path), exp, wb, qb, tcb.ToSeq());
    }

    protected virtual SqlJsonTableNestedColumns CreateJsonTableNestedColumns(Token nested, Token path, SqlExpr expr, Token aas, SqlName pathname, SqlJsonTableColumnsClause jsonTableColumnsClause)
    {
        // Unlike CreateJsonAPICommonSyntax, the AS clause is built here without first checking
        // whether the AS token is present.
        return new SqlJsonTableNestedColumns(ToAtom(nested, Keyword.Nested), ToAtom(path, Keyword.Path), expr, CreateAsClause(aas, pathname) , jsonTableColumnsClause);
    }

    protected virtual SqlKeyword CreateErrorKeyword(Token ee)
    {
        // Builds a bare ERROR keyword atom, a plain SqlKeyword that can fill the first alternative
        // of the Choice taken by CreateListaggOverflowClause.
        return ToAtom(ee, Keyword.Error);
    }

    protected virtual SqlWithOrWithoutCount CreateWithOrWithoutCount(Token wt, Token ct)
    {
        // The WITH/WITHOUT word is resolved through ToWithOrWithoutKeyword, so its enum value
        // depends on the token kind; COUNT is a fixed keyword atom.
        return new SqlWithOrWithoutCount(ToWithOrWithoutKeyword(wt), ToAtom(ct, Keyword.Count));
    }

    /// <summary>
    /// Maps a WITH token to WithOrWithout.With and a WITHOUT token to WithOrWithout.Without,
    /// keeping the token text. A null token yields null, and any other kind throws.
    /// </summary>
    protected virtual SqlWithOrWithoutKeyword ToWithOrWithoutKeyword(Token wt)
    {
        if (wt == null)
        {
            return null;
        }

        SqlWithOrWithoutKeyword keyword = null;

        switch(wt.kind)
        {
            case Tokens.WITH:
                    keyword = new SqlWithOrWithoutKeyword(wt.val, WithOrWithout.With, 
						ref this.CreateAtomMetadata(wt));
                    break;
            case Tokens.WITHOUT:
                    keyword = new SqlWithOrWithoutKeyword(wt.val, WithOrWithout.Without, 
						ref this.CreateAtomMetadata(wt));
                    break;
            default:
                    // The exception message includes the token text, so the unexpected word can be
                    // identified.
                    throw new InvalidOperationException("Invalid Token: " + wt.val);
        }

        return keyword;
    }

    protected virtual SqlListaggOverflowTruncate CreateListaggOverflowTruncate(Token truncate, SqlLiteral literal, SqlWithOrWithoutCount withOrWithoutCount)
    {
        return new SqlListaggOverflowTruncate(ToAtom(truncate, Keyword.Truncate), literal, withOrWithoutCount);
    }

    protected virtual SqlListaggOverflowClause CreateListaggOverflowClause(Token on, Token of, Choice<SqlKeyword, SqlListaggOverflowTruncate> et)
    {
        // The overflow behaviour is either a plain keyword or a TRUNCATE node, carried as a Choice
        // and passed through as is.
        return new SqlListaggOverflowClause(ToAtom(on, Keyword.On), ToAtom(of, Keyword.Of), et);
    }

    protected virtual SqlCreateFunctionStart CreateCreateFunctionStart(Token create, IList<SqlStartOption> options, Token function, SqlIfNotExists ifNotExists)
    {
        // The start options list is converted with ToSeq; the IF NOT EXISTS node may be whatever
        // the grammar supplied and is not checked here.
        return new SqlCreateFunctionStart(ToAtom(create, Keyword.Create), options.ToSeq(), ToAtom(function, Keyword.Function), ifNotExists);
    }

    protected virtual SqlCreateFunction CreateCreateFunctionDefinition(SqlFunctionDefinitionStart function, SqlName name, SqlParameterList pl, SqlReturnsClause rt, IList<ISqlRoutineCharacteristic> characteristics, SqlDispatchClause dis, SqlRoutineBody routine)
    {
        // Characteristics are converted to a sequence; all other parts arrive as built nodes and
        // are passed in order.
        return new SqlCreateFunction(function, name, pl, rt, characteristics.ToSeq(), dis, routine);
    }

    /// <summary>
    /// Three-way mapping: INSTANCE, STATIC and CONSTRUCTOR tokens become the matching
    /// InstanceStaticConstructor value. A null token returns null, so the method kind stays
    /// optional in CreateCreateMethod.
    /// </summary>
    protected virtual SqlInstanceStaticConstructorKeyword ToInstanceStaticConstructorKeyword(Token wt)
    {
        if (wt == null)
        {
            return null;
        }

        SqlInstanceStaticConstructorKeyword keyword = null;

        switch (wt.kind)
        {
            case Tokens.INSTANCE:
                keyword = new SqlInstanceStaticConstructorKeyword(wt.val, InstanceStaticConstructor.Instance, 
					ref this.CreateAtomMetadata(wt));
                break;
            case Tokens.STATIC:
                keyword = new SqlInstanceStaticConstructorKeyword(wt.val, InstanceStaticConstructor.Static, 
					ref this.CreateAtomMetadata(wt));
                break;
            case Tokens.CONSTRUCTOR:
                keyword = new SqlInstanceStaticConstructorKeyword(wt.val, InstanceStaticConstructor.Constructor, 
					ref this.CreateAtomMetadata(wt));
                break;
            default:
                throw new InvalidOperationException("Invalid Token: " + wt.val);
        }

        return keyword;
    }
    /// <summary>
    /// The NULLS token maps to ErrorStateOptions.Null and the ERROR token to
    /// ErrorStateOptions.Error. A null token returns null and any other kind throws.
    /// </summary>
    protected virtual SqlErrorStateOptionsKeyword ToErrorStateOptionsKeyword(Token wt)
    {
        if (wt == null)
        {
            return null;
        }

        SqlErrorStateOptionsKeyword keyword = null;

        switch (wt.kind)
        {
            case Tokens.NULLS:
                keyword = new SqlErrorStateOptionsKeyword(wt.val, ErrorStateOptions.Null, 
					ref this.CreateAtomMetadata(wt));
                break;
            case Tokens.ERROR:
                keyword = new SqlErrorStateOptionsKeyword(wt.val, ErrorStateOptions.Error, 
					ref this.CreateAtomMetadata(wt));
                break;
            default:
                throw new InvalidOperationException("Invalid Token: " + wt.val);
        }

        return keyword;
    }

    protected virtual SqlCreateMethod CreateCreateMethod(Token create, Token spec, Token tp, Token mt, SqlName nm, Token lp,
                                                         IList<SqlParameterDeclaration> items, IList<Token> commas, Token rp, 
                                                         SqlReturnsClause rc, Token fr, SqlName tnm, SqlRoutineBody routine)
    {
        // The optional method kind goes through ToInstanceStaticConstructorKeyword, which yields
        // null when no such token was matched. The parameter declarations are paired with their
        // commas between the parenthesis atoms.
        return new SqlCreateMethod(ToAtom(create, Keyword.Create), ToAtom(spec, Keyword.Specific), ToInstanceStaticConstructorKeyword(tp), ToAtom(mt, Keyword.Method), 
                                nm, ToAtom(lp, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rp, Punctuator.Rpar), rc, ToAtom(fr, Keyword.For), tnm, routine);
    }

    /// <summary>
    /// There is no null check here: the token's kind is read right away, so the caller must always
    /// supply a RETURN or RETURNS token.
    /// </summary>
    protected virtual SqlReturnsClause CreateReturnsClause(Token returns, SqlReturnsType tp)
    {
        SqlKeyword keyword = null;
        // Both RETURN and RETURNS spellings are accepted, and each is recorded as its own Keyword
        // value so the output can show which one was written.
        switch (returns.kind)
        {
            case Tokens.RETURN:
                keyword = ToAtom(returns, Keyword.Return);
                break;
            case Tokens.RETURNS:
                keyword = ToAtom(returns, Keyword.Returns);
                break;
            default:
                throw new InvalidOperationException("Invalid Token: " + returns);
        }
        return new SqlReturnsClause(keyword, tp);
    }


    protected virtual SqlReturnsDataType CreateReturnsDataType (SqlDataType tp, SqlLocatorIndication locator)
    {
        return new SqlReturnsDataType(tp, locator);
    }

    protected virtual SqlLocatorIndication CreateLocatorIndication(Token aas, Token loc)
    {
        // Wraps AS and LOCATOR as keyword atoms for the locator indication attached to a returned
        // data type.
        return new SqlLocatorIndication(ToAtom(aas, Keyword.Aas), ToAtom(loc, Keyword.Locator));
    }

    protected virtual SqlTableType CreateTableType(Token tb, SqlTableTypeOptions elements)
    {
        return new SqlTableType(ToAtom(tb, Keyword.Table), elements);
    }

    protected virtual SqlTimestamptzType CreateTimestamptzType(Token timestamptz, SqlDataTypeSize size)
    {
        return new SqlTimestamptzType(ToAtom(timestamptz,Keyword.Timestamptz),size);
    }

    protected virtual SqlTimetzType CreateTimetzType(Token timetz, SqlDataTypeSize size)
    {
        return new SqlTimetzType(ToAtom(timetz, Keyword.Timetz), size);
    }

    protected virtual SqlTableTypeColumnDefinition CreateTableTypeColumnDefintion(SqlTableElementList list)
    {
        return new SqlTableTypeColumnDefinition(list);
    }

    protected virtual SqlNationalCharacterLargeObjectType CreateNationalCharacterLargeObjectType(Token nat, Token tk, Token lg, Token obj, SqlDataTypeSize l)
    {
        // Each of the four words NATIONAL CHARACTER LARGE OBJECT gets its own keyword atom,
        // followed by the optional size node.
        return new SqlNationalCharacterLargeObjectType(ToAtom(nat, Keyword.National),
                                                        ToAtom(tk, Keyword.Character),
                                                        ToAtom(lg, Keyword.Large),
                                                        ToAtom(obj, Keyword.Object),
                                                        l);
    }

    protected virtual SqlNationalCharCharacterType CreateNationalCharCharacterType(Token nat, Token tk, Token varying, SqlDataTypeSize l)
    {
        // The character token goes through ToSqlTypeAlias instead of ToAtom with a fixed keyword,
        // so its node type comes from that alias conversion. The VARYING token is wrapped as a
        // keyword.
        return new SqlNationalCharCharacterType(ToAtom(nat, Keyword.National), 
                                                ToSqlTypeAlias(tk),
                                                ToAtom(varying, Keyword.Varying),
                                                l);
    }
    protected virtual SqlCharacterVaryingType CreateCharacterVaryingType(Token nc, Token va, SqlDataTypeSize l)
    {
        // As in the national variant, the first token is converted with ToSqlTypeAlias and VARYING
        // becomes a keyword atom.
        return new SqlCharacterVaryingType(ToSqlTypeAlias(nc), 
                                           ToAtom(va, Keyword.Varying), 
                                           l);
    }

    protected virtual SqlDataType CreateSimpleDataType(SqlTypeAliasKeywordBase typeAlias, SqlDataTypeSize datatypeSize) 
    {
        // The method is declared to return the base SqlDataType, so callers can treat simple types
        // the same way as wrapped ones such as unsigned types.
        return new SqlSimpleDataType(typeAlias, datatypeSize);
    }

    /// <summary>
    /// Adds a wrapper only when UNSIGNED was written. For "INT" the token is null and the INT type
    /// node comes back unchanged. For "INT UNSIGNED" the result is a SqlUnsignedDataType holding
    /// the UNSIGNED atom and that same INT node.
    /// </summary>
    protected virtual SqlDataType CreateUnsignedType(Token unsignedToken, SqlDataType type)
    {
        if (unsignedToken == null)
        {
            return type;
        }

        return new SqlUnsignedDataType(ToAtom(unsignedToken, Keyword.Unsigned), type);
    }
}
