namespace Miberia.AnsiSql.Parser;

using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using AST;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Zenletia.Common.Tools.Parser;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Utils;
using MethodAttribute = Zenletia.Common.AST.MethodAttribute;


public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    protected SqlCrossOuterKeyword ToCrossOrOuterKeyword(Token token)
    {
        // A null token yields a null keyword, so an absent CROSS/OUTER word stays absent in the
        // node.
        if (token != null)
        {
            // The enum's type name is passed to the mapper along with the token, so the keyword
            // lookup is scoped to CrossOuter values.
            string enumName = typeof(CrossOuter).Name;

			// The node keeps the token's original text next to the mapped enum value, so the
			// source spelling survives into the tree.
			return new SqlCrossOuterKeyword(token.val, mapper.GetKeyword<CrossOuter>(token, enumName), 
				ref this.CreateAtomMetadata<SqlCrossOuterKeyword>(token));
        }

        return null;
    }

    protected virtual SqlNaturalQualifiedJoin CreateNaturalQualifiedJoin(SqlPartitionedJoinTable p, Token tknatural, SqlJoinType jt, Token tkjoin, SqlTableReference tr, SqlPartitionedJoinTable p2, SqlJoinSpecification js)
    {
        return new SqlNaturalQualifiedJoin(p, ToAtom(tknatural, Keyword.NATURAL), jt, ToAtom(tkjoin, Keyword.JOIN), tr, p2, js);
    }

    protected virtual SqlOnCondition CreateOnCondition(Token tkon, SqlExpr expr)
    {
        return new SqlOnCondition(ToAtom(tkon, Keyword.ON), expr);
    }

    protected virtual SqlNamedColumnsJoin CreateNamedColumnsJoin(Token tkusing, Token lpar, SqlNameList nl, Token rpar, SqlAsCorrelationName aas)
    {
        return new SqlNamedColumnsJoin(ToAtom(tkusing, Keyword.USING), ToAtom(lpar, Punctuator.OPEN_PARENTHESIS), nl, ToAtom(rpar, Punctuator.CLOSE_PARENTHESIS), aas);
    }

    protected virtual SqlSearchOderName CreateSearchOderName(SqlName n)
    {
        return new SqlSearchOderName(n);
    }

    protected virtual SqlCycleClause CreateCycleClause(Token cc, IList<SqlName> items, IList<Token> commas, Token st, SqlName cmc, Token t, SqlExpr cmv, Token df, SqlExpr ncmv, Token us, SqlExpr pt)
    {
        // Column names and their separating commas are joined into one comma sequence, so commas
        // holds the separators found between the items.
        return new SqlCycleClause(ToAtom(cc, Keyword.CYCLE), ToCommaSeq(items, commas), ToAtom(st, Keyword.SET), cmc, ToAtom(t, Keyword.TO), cmv, ToAtom(df, Keyword.DEFAULT), ncmv, ToAtom(us, Keyword.USING), pt);
    }

    protected virtual SqlJsonInputClause CreateJsonInputClause(Token fm, Token js)
    {
        return new SqlJsonInputClause(ToAtom(fm, Keyword.FORMAT), ToAtom(js, Keyword.JSON));
    }

    protected virtual SqlJsonValueExpression CreateJsonValueExpression(SqlExpr expr, SqlJsonInputClause js)
    {
        return new SqlJsonValueExpression(expr, js);
    }

    protected virtual SqlJsonArgument CreateJsonArgument(SqlJsonValueExpression jexpr, Token aas, SqlName nm)
    {
        return new SqlJsonArgument(jexpr, ToAtom(aas, Keyword.AS), nm);
    }

    protected virtual SqlJsonPassingClause CreateJsonPassingClause(Token ps, IList<SqlJsonArgument> items, IList<Token> commas)
    {
        return new SqlJsonPassingClause(ToAtom(ps, Keyword.PASSING), ToCommaSeq(items, commas));
    }

    protected virtual SqlJsonAPICommonSyntax CreateJsonAPICommonSyntax(SqlJsonValueExpression jsonValueExpression, Token comma, SqlLiteralExpr literalExpr,
                                                                       Token aas, SqlName name, SqlJsonPassingClause jsonPassingClause)
    {
        // The AS clause is built only when the AS token is present; otherwise the node gets an
        // empty option instead of a clause with null parts.
        return new SqlJsonAPICommonSyntax(jsonValueExpression, ToComma(comma), literalExpr, aas != null ? CreateAsClause(aas, name) : Option.Empty, jsonPassingClause);
    }

    protected virtual SqlJsonTableColumnsClause CreateJsonTableColumnsClause(Token columns, Token lpar, IList<SqlJsonTableColumnDefinition> items, IList<Token> commas, Token rpar)
    {
        return new SqlJsonTableColumnsClause(ToAtom(columns, Keyword.COLUMNS), ToAtom(lpar, Punctuator.OPEN_PARENTHESIS), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.CLOSE_PARENTHESIS));
    }

    protected virtual SqlJsonTable CreateJsonTable(Token jt, Token lpar, SqlJsonAPICommonSyntax jcms, SqlJsonTableColumnsContainer jtc, Token rpar, IList<ISqlTableFactorOption> options)
    {
        // Options are turned into a sequence, so the list must be non-null even when no
        // table-factor options follow.
        return new SqlJsonTable(ToAtom(jt, Keyword.JSON_TABLE), ToAtom(lpar, Punctuator.OPEN_PARENTHESIS), jcms, jtc, ToAtom(rpar, Punctuator.CLOSE_PARENTHESIS), options.ToSeq());
    }

    protected virtual SqlJsonTableOrdinalityColumnDefinition CreateJsonTableOrdinalityColumnDefinition(SqlName nm, Token fr, Token or)
    {
        return new SqlJsonTableOrdinalityColumnDefinition(nm, ToAtom(fr, Keyword.FOR), ToAtom(or, Keyword.ORDINALITY));
    }

    protected virtual SqlJsonTableRegularColumnDefinition CreateJsonTableRegularColumnDefinition(SqlName nm, SqlDataType typ, Token path, SqlLiteralExpr exp, IList<SqlJsonTableBehavior> tcb)
    {
        // The behavior list is turned into a sequence and must be non-null; an empty list gives an
        // empty sequence.
        return new SqlJsonTableRegularColumnDefinition(nm, typ, ToAtom(path, Keyword.PATH), exp, tcb.ToSeq());
    }

    protected virtual SqlJsonTableFormattedColumnDefinition CreateJSONTableFormattedColumnDefinition(SqlName nm, SqlDataType typ, Token fr, Token js, Token path, SqlLiteralExpr exp,
                                                                                                     SqlJsonColumnWrapperBehavior wb, SqlJsonQuotesBehavior qb, IList<SqlJsonTableBehavior> tcb)
    {
        return new SqlJsonTableFormattedColumnDefinition(nm, typ, ToAtom(fr, Keyword.FORMAT), ToAtom(js, Keyword.JSON),
                                                        ToAtom(path, Keyword.PATH), exp, wb, qb, tcb.ToSeq());
    }

    protected virtual SqlJsonTableNestedColumns CreateJsonTableNestedColumns(Token nested, Token path, SqlExpr expr, Token aas, SqlName pathname, SqlJsonTableColumnsClause jsonTableColumnsClause)
    {
        // CreateAsClause is called here even when the AS token is absent; whatever it returns for
        // a null token becomes the node's AS part.
        return new SqlJsonTableNestedColumns(ToAtom(nested, Keyword.NESTED), ToAtom(path, Keyword.PATH), expr, CreateAsClause(aas, pathname) , jsonTableColumnsClause);
    }

    protected virtual SqlKeyword CreateErrorKeyword(Token ee)
    {
        return ToAtom(ee, Keyword.ERROR);
    }

    protected virtual SqlWithOrWithoutCount CreateWithOrWithoutCount(Token wt, Token ct)
    {
        return new SqlWithOrWithoutCount(ToWithOrWithoutKeyword(wt), ToAtom(ct, Keyword.COUNT));
    }

    protected virtual SqlWithOrWithoutKeyword ToWithOrWithoutKeyword(Token wt)
    {
        // Returns null for a missing token so callers can pass an optional WITH/WITHOUT straight
        // through, as CreateWithOrWithoutCount does.
        if (wt == null)
        {
            return null;
        }

        SqlWithOrWithoutKeyword keyword = null;

        // Only WITH and WITHOUT token kinds are accepted; any other kind is a grammar mismatch and
        // throws instead of building a wrong keyword.
        switch(wt.kind)
        {
            case (int)Token.WITH:
                    keyword = new SqlWithOrWithoutKeyword(wt.val, WithOrWithout.WITH, 
						ref this.CreateAtomMetadata<SqlWithOrWithoutKeyword>(wt));
                    break;
            case (int)Token.WITHOUT:
                    keyword = new SqlWithOrWithoutKeyword(wt.val, WithOrWithout.WITHOUT, 
						ref this.CreateAtomMetadata<SqlWithOrWithoutKeyword>(wt));
                    break;
            default:
                    throw new InvalidOperationException("Invalid Token: " + wt.val);
        }

        return keyword;
    }

    protected virtual SqlListaggOverflowTruncate CreateListaggOverflowTruncate(Token truncate, SqlLiteral literal, SqlWithOrWithoutCount withOrWithoutCount)
    {
        return new SqlListaggOverflowTruncate(ToAtom(truncate, Keyword.TRUNCATE), literal, withOrWithoutCount);
    }

    protected virtual SqlListaggOverflowClause CreateListaggOverflowClause(Token on, Token of, Choice<SqlKeyword, SqlListaggOverflowTruncate> et)
    {
        return new SqlListaggOverflowClause(ToAtom(on, Keyword.ON), ToAtom(of, Keyword.OF), et);
    }

    protected virtual SqlCreateFunctionStart CreateCreateFunctionStart(Token create, IList<SqlStartOption> options, Token function, SqlIfNotExists ifNotExists)
    {
        return new SqlCreateFunctionStart(ToAtom(create, Keyword.CREATE), options.ToSeq(), ToAtom(function, Keyword.FUNCTION), ifNotExists);
    }

    protected virtual SqlCreateFunction CreateCreateFunctionDefinition(SqlFunctionDefinitionStart function, SqlName name, SqlParameterList pl, SqlReturnsClause rt, IList<ISqlRoutineCharacteristic> characteristics, SqlDispatchClause dis, SqlRoutineBody routine)
    {
        return new SqlCreateFunction(function, name, pl, rt, characteristics.ToSeq(), dis, routine);
    }

    protected virtual SqlInstanceStaticConstructorKeyword ToInstanceStaticConstructorKeyword(Token wt)
    {
        // A null token means no INSTANCE, STATIC or CONSTRUCTOR prefix was written, and the method
        // node gets null for that slot.
        if (wt == null)
        {
            return null;
        }

        SqlInstanceStaticConstructorKeyword keyword = null;

        // Each accepted token kind maps one-to-one onto an InstanceStaticConstructor value; other
        // kinds throw.
        switch (wt.kind)
        {
            case (int)Token.INSTANCE:
                keyword = new SqlInstanceStaticConstructorKeyword(wt.val, InstanceStaticConstructor.INSTANCE, 
					ref this.CreateAtomMetadata<SqlInstanceStaticConstructorKeyword>(wt));
                break;
            case (int)Token.STATIC:
                keyword = new SqlInstanceStaticConstructorKeyword(wt.val, InstanceStaticConstructor.STATIC, 
					ref this.CreateAtomMetadata<SqlInstanceStaticConstructorKeyword>(wt));
                break;
            case (int)Token.CONSTRUCTOR:
                keyword = new SqlInstanceStaticConstructorKeyword(wt.val, InstanceStaticConstructor.CONSTRUCTOR, 
					ref this.CreateAtomMetadata<SqlInstanceStaticConstructorKeyword>(wt));
                break;
            default:
                throw new InvalidOperationException("Invalid Token: " + wt.val);
        }

        return keyword;
    }
    protected virtual SqlErrorStateOptionsKeyword ToErrorStateOptionsKeyword(Token wt)
    {
        // Null in, null out, so an optional error-state word can be forwarded without a check at
        // the call site.
        if (wt == null)
        {
            return null;
        }

        SqlErrorStateOptionsKeyword keyword = null;

        switch (wt.kind)
        {
            // The NULLS token kind maps to ErrorStateOptions.NULL, so the enum value differs from
            // the token kind's name.
            case (int)Token.NULLS:
                keyword = new SqlErrorStateOptionsKeyword(wt.val, ErrorStateOptions.NULL, 
					ref this.CreateAtomMetadata<SqlErrorStateOptionsKeyword>(wt));
                break;
            // This token kind maps to ErrorStateOptions.ERROR; only these two kinds are accepted
            // and any other throws.
            case (int)Token.TWO_WORD_AMPERSAND_ERROR_ONE_WORD_AMPERSAND:
                keyword = new SqlErrorStateOptionsKeyword(wt.val, ErrorStateOptions.ERROR, 
					ref this.CreateAtomMetadata<SqlErrorStateOptionsKeyword>(wt));
                break;
            default:
                throw new InvalidOperationException("Invalid Token: " + wt.val);
        }

        return keyword;
    }

    /// <summary>
    /// tp may be null when no INSTANCE, STATIC or CONSTRUCTOR word is given; the helper then
    /// returns null rather than throwing.
    /// </summary>
    protected virtual SqlCreateMethod CreateCreateMethod(Token create, Token spec, Token tp, Token mt, SqlName nm, Token lp,
                                                         IList<SqlParameterDeclaration> items, IList<Token> commas, Token rp, 
                                                         SqlReturnsClause rc, Token fr, SqlName tnm, SqlRoutineBody routine)
    {
        return new SqlCreateMethod(ToAtom(create, Keyword.CREATE), ToAtom(spec, Keyword.SPECIFIC), ToInstanceStaticConstructorKeyword(tp), ToAtom(mt, Keyword.METHOD), 
                                nm, ToAtom(lp, Punctuator.OPEN_PARENTHESIS), ToCommaSeq(items, commas), ToAtom(rp, Punctuator.CLOSE_PARENTHESIS), rc, ToAtom(fr, Keyword.FOR), tnm, routine);
    }

    protected virtual SqlReturnsClause CreateReturnsClause(Token returns, SqlReturnsType tp)
    {
        SqlKeyword keyword = null;
        // One rule covers both RETURN and RETURNS, so the token kind decides which keyword the
        // clause records. Unlike the To...Keyword helpers, there is no null check, and a null
        // token fails here on the kind access.
        switch (returns.kind)
        {
            case (int)Token.RETURN:
                keyword = ToAtom(returns, Keyword.RETURN);
                break;
            case (int)Token.RETURNS:
                keyword = ToAtom(returns, Keyword.RETURNS);
                break;
            default:
                // The message is built from the token object, not from its val as in the other
                // switches.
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
        return new SqlLocatorIndication(ToAtom(aas, Keyword.AS), ToAtom(loc, Keyword.LOCATOR));
    }

    protected virtual SqlTableType CreateTableType(Token tb, SqlTableTypeOptions elements)
    {
        return new SqlTableType(ToAtom(tb, Keyword.TABLE), elements);
    }

    protected virtual SqlTimestamptzType CreateTimestamptzType(Token timestamptz, SqlDataTypeSize size)
    {
        return new SqlTimestamptzType(ToAtom(timestamptz,Keyword.TIMESTAMPTZ),size);
    }

    protected virtual SqlTimetzType CreateTimetzType(Token timetz, SqlDataTypeSize size)
    {
        return new SqlTimetzType(ToAtom(timetz, Keyword.TIMETZ), size);
    }

    protected virtual SqlTableTypeColumnDefinition CreateTableTypeColumnDefintion(SqlTableElementList list)
    {
        return new SqlTableTypeColumnDefinition(list);
    }

    protected virtual SqlNationalCharacterLargeObjectType CreateNationalCharacterLargeObjectType(Token nat, Token tk, Token lg, Token obj, SqlDataTypeSize l)
    {
        return new SqlNationalCharacterLargeObjectType(ToAtom(nat, Keyword.NATIONAL),
                                                        ToAtom(tk, Keyword.CHARACTER),
                                                        ToAtom(lg, Keyword.LARGE),
                                                        ToAtom(obj, Keyword.OBJECT),
                                                        l);
    }

    protected virtual SqlNationalCharCharacterType CreateNationalCharCharacterType(Token nat, Token tk, Token varying, SqlDataTypeSize l)
    {
        // The character token becomes a type alias, not a fixed keyword, so spellings the alias
        // accepts share this node type.
        return new SqlNationalCharCharacterType(ToAtom(nat, Keyword.NATIONAL), 
                                                ToSqlTypeAlias(tk),
                                                ToAtom(varying, Keyword.VARYING),
                                                l);
    }
    protected virtual SqlCharacterVaryingType CreateCharacterVaryingType(Token nc, Token va, SqlDataTypeSize l)
    {
        return new SqlCharacterVaryingType(ToSqlTypeAlias(nc), 
                                           ToAtom(va, Keyword.VARYING), 
                                           l);
    }

    protected virtual SqlDataType CreateSimpleDataType(SqlTypeAliasKeywordBase typeAlias, SqlDataTypeSize datatypeSize) 
    {
        return new SqlSimpleDataType(typeAlias, datatypeSize);
    }

    protected virtual SqlDataType CreateUnsignedType(Token unsignedToken, SqlDataType type)
    {
        // Without an UNSIGNED token the inner type is returned unchanged, so no wrapper node
        // appears for signed types.
        if (unsignedToken == null)
        {
            return type;
        }

        // UNSIGNED wraps the already-built type, e.g. an integer type with a size, rather than
        // replacing it.
        return new SqlUnsignedDataType(ToAtom(unsignedToken, Keyword.UNSIGNED), type);
    }
}
