/*
 * Builds dialect-specific syntax tree nodes from tokens and subtrees that are already parsed, for
 * window specifications, user-defined and windowed functions, PIVOT/UNPIVOT items, moving, rank,
 * quantile and hash functions, and DROP, HELP, SHOW and ALTER statements. Each builder wraps every
 * raw token with ToAtom, tagged with the keyword, operator or punctuator expected at that spot, so
 * nodes hold typed atoms rather than bare tokens. Element lists and their separator tokens are
 * joined into one sequence by ToCommaSeq. Apart from the window, UDF and hash builders, each
 * method is a direct constructor call with no branching, and none keeps state between calls.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;
using TdOperator = Miberia.T12Data.Sql.Ast.Operator;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{

    /// <summary>
    /// Only a WITH TIES clause needs the dialect node. When wt is null the call goes to the
    /// six-argument overload without wt, so any override of that overload also shapes plain window
    /// specifications.
    /// </summary>
    protected virtual SqlWindowSpecification CreateWindowSpecification(
        Token lpar,
        SqlName id,
        ISqlWindowPartitioning wpc,
        ISqlWindowOrdering ob,
        SqlWithTies wt,
        SqlWindowFrameClause wfc,
        Token rpar)
    {
        // Partitioning and ordering are wrapped with Option.NewNullable because either can be
        // absent, while id and wfc are passed through as they are.
        return wt != null
                ? new TdWindowSpecification(
                    ToAtom(lpar, Punctuator.Lpar),
                    id,
                    Option.NewNullable(wpc),
                    Option.NewNullable(ob),
                    wt,
                    wfc,
                    ToAtom(rpar, Punctuator.Rpar))
                : CreateWindowSpecification(lpar, id, wpc, ob, wfc, rpar);
    }

    /// <summary>
    /// The two RETURNS forms exclude each other: a non-null retStyle wins and ret is then dropped,
    /// even if it is also non-null. When retStyle is null, ret is used whether or not it is null.
    /// </summary>
    protected SqlExpr CreateUDF(SqlFunctionExpr fe, TdReturnsStyleClause retStyle, SqlReturnsClause ret)
    {
        if (retStyle == null)
        {
            return new TdUDF(fe, ret);
        }
        else
        {
            return new TdUDF(fe, retStyle);
        }
    }

    /// <summary>
    /// Wraps an ordinary function call with an OVER atom and a window name or inline specification
    /// into one windowed UDF node.
    /// </summary>
    protected SqlExpr CreateWindowUDF(SqlFunctionExpr func,
        Token over,
        SqlWindowNameOrSpecification nameOrSpec)
    {
        return new TdWindowUDF(func, ToAtom(over, Keyword.Over), nameOrSpec);
    }

    /// <summary>
    /// Pairs the RETURNS and STYLE keywords with the name that follows them. CreateUDF uses the
    /// result in place of a plain RETURNS clause.
    /// </summary>
    protected TdReturnsStyleClause CreateReturnsStyleClause(
        Token ret,
        Token st,
        SqlName name)
    {

        return new TdReturnsStyleClause(ToAtom(ret, Keyword.Returns),
            ToAtom(st, Keyword.Style), name);
    }

    /// <summary>
    /// Turns a name followed by a parenthesized list of bare tokens into an ordinary function call.
    /// Each token becomes a literal argument, so a call like f('a','b') ends up as two unnamed
    /// literal arguments.
    /// </summary>
    protected SqlFunctionExpr CreateIdentifierStringlist(
        SqlExpr id,
        Token lpar,
        IList<Token> stList,
        IList<Token> commas,
        Token rpar
        )
    {
        // The commas list is not used for the conversion itself. It is handed to
        // CreateArgumentList together with the parentheses, so the separator tokens are kept in
        // the node.
        var stk = this.TokenToArgumentList(stList);
        var args = CreateArgumentList(lpar, stk, commas, rpar);
        return CreateFunctionExpr(id, args);
    }

    /// <summary>
    /// Order is preserved one to one, so the n-th token becomes the n-th argument. An empty stList
    /// yields an empty list.
    /// </summary>
    protected List<SqlArgumentBase> TokenToArgumentList(IList<Token> stList)
    {
        // Any exception thrown while converting a token is passed on to the caller instead of
        // returning a partial list.
        try
        {
            List<SqlArgumentBase> l = new List<SqlArgumentBase>();
            foreach (var item in stList)
            {
                // The null first argument makes each argument positional. ToLiteral chooses the
                // literal kind from the token, and ToAtom keeps the token as that literal atom.
                l.Add(CreateArgument(null, CreateLiteralExpression(ToAtom(item, ToLiteral(item)))));
            }
            return l;
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// A PIVOT IN item is an expression sequence with an optional alias clause, passed through
    /// unchanged.
    /// </summary>
    protected virtual TdPivotInItem CreateTdPivotInItem(
        TdExpressionSequence sequence,
        SqlAsClause asClause)
    {
        return new TdPivotInItem(sequence,
            asClause);
    }

    /// <summary>
    /// The Choice lets an UNPIVOT IN item name either one column or a column list. The alias part
    /// is built by CreateUnPivotInAsLiteral.
    /// </summary>
    protected virtual TdUnpivotInItem CreateUnPivotInItem(
        Choice<SqlName, SqlColumnNameList> names,
        TdUnPivotInAsLiteral uial)
    {
        return new TdUnpivotInItem(names,
            uial);
    }

    /// <summary>
    /// Unlike the PIVOT alias, the UNPIVOT alias is a literal after AS, not a name.
    /// </summary>
    protected virtual TdUnPivotInAsLiteral CreateUnPivotInAsLiteral(
        Token aas,
        SqlLiteral le)
    {
        return new TdUnPivotInAsLiteral(ToAtom(aas, Keyword.Aas),
            le);
    }
    /// <summary>
    /// The not token goes through CreateNotKeyword, so a single builder covers both MEETS and NOT
    /// MEETS.
    /// </summary>
    protected virtual SqlExpr CreateMeetsExpression(
        SqlExpr expr1,
        Token not,
        Token meets,
        SqlExpr expr2)
    {
        return new TdMeetsExpression(
            expr1,
            CreateNotKeyword(not),
            ToAtom(meets, TdOperator.Meets),
            expr2);
    }

    protected virtual SqlTimeZoneSpecifier CreateTimeZoneExpression(SqlExpr expr)
    {
        return new TdTimeZoneExpression(expr);
    }

    /// <summary>
    /// sysfn carries the optional library prefix built by CreateSysfnlib. The column list after
    /// RETURNS is joined with its separator tokens by ToCommaSeq, which expects them to match
    /// element for element.
    /// </summary>
    protected virtual TdSplitToTable CreateSplitToTable(
        TdSysfnlib sysfn,
        Token tkstr,
        SqlExpr expr,
        Token tkr,
        Token lpar,
        IList<TdReturnsElements> re,
        IList<Token> commas,
        Token rpar)
    {

        return new TdSplitToTable(sysfn,
            ToAtom(tkstr, global::Miberia.T12Data.Sql.Ast.Keyword.Strtok_split_to_table),
            expr,
            ToAtom(tkr, Keyword.Returns),
            ToAtom(lpar, Punctuator.Lpar),
            ToCommaSeq(re, commas),
            ToAtom(rpar, Punctuator.Rpar));
    }

    /// <summary>
    /// One output column of the split function: its name, data type and an extra data-type
    /// attribute.
    /// </summary>
    protected virtual TdReturnsElements CreateReturnsElements(
        SqlName tkv,
            SqlDataType type,
            TdDataTypeAttribute dta)
    {
        return new TdReturnsElements(tkv, type, dta);
    }

    /// <summary>
    /// Joins the library name atom and the dot atom that separates it from the function name.
    /// </summary>
    protected virtual TdSysfnlib CreateSysfnlib(Token tkt, Token tkdot)
    {
        return new TdSysfnlib(ToAtom(tkt, TdKeyword.Td_sysfnlib),
                        ToAtom(tkdot, Operator.Dot));
    }

    protected virtual TdWithError CreateWithError(
        Token tkw,
        Token tke)
    {
        return new TdWithError(ToAtom(tkw, Keyword.With),
            ToAtom(tke, Keyword.Error));
    }

    /// <summary>
    /// The function name has no fixed keyword: ToAtom is called without a tag and the result is
    /// turned into a simple name, so the token text itself names the moving function. The value and
    /// width arguments are each followed by their own comma atom before the sort list.
    /// </summary>
    protected virtual SqlExpr CreateMovingFunction(
        Token name,
        Token lpar,
        SqlExpr value,
        Token cm1,
        SqlExpr width,
        Token cm2,
        IList<SqlOrderDirection> sort,
        IList<Token> commas,
        Token rpar)
    {
        return new TdMovingFunction(SqlEmit.Instance.SimpleName(ToAtom(name)),
            ToAtom(lpar, Punctuator.Lpar),
            value,
            ToAtom(cm1, Punctuator.Comma),
            width,
            ToAtom(cm2, Punctuator.Comma),

            ToCommaSeq<SqlOrderDirection>(sort, commas),
            ToAtom(rpar, Punctuator.Rpar));
    }

    /// <summary>
    /// Attaches a null-treatment clause to an expression that is already built, with no check on
    /// what kind of expression it is.
    /// </summary>
    protected SqlExpr CreateExprWithNullTreatment(SqlExpr expr, SqlNullTreatment nullTreatment)
    {
        return new TdExprWithNullTreatment(expr, nullTreatment);
    }

    /// <summary>
    /// Here the ordering items are the arguments of RANK itself, not an OVER clause, joined with
    /// ToCommaSeq.
    /// </summary>
    protected virtual SqlExpr CreateRankFunction(
        Token tkr,
        Token lpar,
        IList<SqlOrderDirection> od,
        IList<Token> commas,
        Token rpar)
    {
        return new TdRankFunction(
            ToAtom(tkr, Keyword.Rank),
            ToAtom(lpar, Punctuator.Lpar),
            ToCommaSeq(od, commas),
            ToAtom(rpar, Punctuator.Rpar));
    }

    /// <summary>
    /// The quantile count comes first, then a comma, then the ordering list, so the node stores the
    /// first separator apart from the list's own commas.
    /// </summary>
    protected virtual SqlExpr CreateQuantileFunction(
        Token tkq,
        Token lpar,
        SqlExpr ql,
        Token tkc,
        IList<SqlOrderDirection> od,
        IList<Token> commas,
        Token rpar)
    {
        return new TdQuantileFunction(ToAtom(tkq, TdKeyword.Quantile),
            ToAtom(lpar, Punctuator.Lpar),
            ql,
            ToAtom(tkc, Punctuator.Comma),
            ToCommaSeq(od, commas),
            ToAtom(rpar, Punctuator.Rpar));
    }

    /// <summary>
    /// Builds the same node type and argument layout as CreateQuantileFunction, with the CSUM
    /// keyword as its leading atom.
    /// </summary>
    protected virtual SqlExpr CreateCSumFunction(
        Token tkc,
        Token lpar,
        SqlExpr ql,
        Token comma1,
        IList<SqlOrderDirection> od,
        IList<Token> commas,
        Token rpar)
    {
        return new TdQuantileFunction(ToAtom(tkc, TdKeyword.Csum),
            ToAtom(lpar, Punctuator.Lpar),
            ql,
            ToAtom(comma1, Punctuator.Comma),
            ToCommaSeq(od, commas),
            ToAtom(rpar, Punctuator.Rpar));
    }

    /// <summary>
    /// The node type is chosen by the token kind: only a Hashbakamp token gives the Hashbakamp
    /// node, and any other kind is tagged as Hashamp. For example, a token whose kind is the
    /// Hashamp value takes the second branch.
    /// </summary>
    protected virtual TdBaseHashFunction CreateHashampFunction(
        Token hashBakamp,
        Token lpar,
        SqlExpr expr,
        TdMapOption mapOption,
        Token rpar)
    {
        return hashBakamp.kind == (int)TdKeyword.Hashbakamp ?
            new TdHashbakampFunction(ToAtom(hashBakamp, TdKeyword.Hashbakamp),
                ToAtom(lpar, Punctuator.Lpar),
                expr,
                mapOption,
                ToAtom(rpar, Punctuator.Rpar)) :
            new TdHashampFunction(ToAtom(hashBakamp, TdKeyword.Hashamp),
                ToAtom(lpar, Punctuator.Lpar),
                expr,
                mapOption,
                ToAtom(rpar, Punctuator.Rpar));
    }

    protected TdDropMap CreateDropMap(Token init, Token mp, SqlName name)
    {
        return new TdDropMap(ToAtom(init, Keyword.Drop), ToAtom(mp, Keyword.Map), name);
    }

    protected TdDropErrorTable CreateDropErrorTable(
        Token drop,
        Token error,
        Token table,
        Token forToken,
        SqlName name
        )
    {
        return new TdDropErrorTable(
            ToAtom(drop, Keyword.Drop),
            ToAtom(error, Keyword.Error),
            ToAtom(table, Keyword.Table),
            ToAtom(forToken, Keyword.For),
            name
            );
    }

    /// <summary>
    /// The name is passed through ToReferencedName, as in the DROP JOIN INDEX and ALTER builders,
    /// while the HELP builders keep the plain name. The TEMPORARY and ALL tokens become atoms in
    /// this one node.
    /// </summary>
    protected TdDropTable CreateDropTable(
        Token drop,
        Token temporary,
        Token table,
        SqlName name,
        Token all)
    {
        return new TdDropTable(
            ToAtom(drop, Keyword.Drop),
            ToAtom(temporary, Keyword.Temporary),
            ToAtom(table, Keyword.Table),
             ToReferencedName(name),
             ToAtom(all, Keyword.All));
    }

    protected TdHelpTable CreateHelpTable(Token help, Token table, SqlName name)
    {
        return new TdHelpTable(ToAtom(help, TdKeyword.Help),
            ToAtom(table, Keyword.Table),
            name);
    }

    protected TdHelpErrorTable CreateHelpErrorTable(Token help,
        Token error,
        Token table,
        Token _for,
        SqlName name
        )
    {
        return new TdHelpErrorTable(
            ToAtom(help, TdKeyword.Help),
            ToAtom(error, Keyword.Error),
            ToAtom(table, Keyword.Table),
             ToAtom(_for, Keyword.For),
             name);
    }

    protected TdHelpVolatileTable CreateHelpVolatileTable(
        Token help,
        Token _volatile,
        Token table,
        SqlName name)
    {
        return new TdHelpVolatileTable(
            ToAtom(help, TdKeyword.Help),
            ToAtom(_volatile, Keyword.Volatile),
            ToAtom(table, Keyword.Table),
            name);
    }

    protected TdHelpConstraint CreateHelpConstraint(
        Token help,
        Token constraint,
        SqlName name)
    {
        return new TdHelpConstraint(
            ToAtom(help, TdKeyword.Help),
            ToAtom(constraint, Keyword.Constraint),
            name
            );
    }

    /// <summary>
    /// The temporary marker and column list are nodes built earlier, passed in as they are, next to
    /// the HELP and INDEX atoms.
    /// </summary>
    protected TdHelpIndex CreateHelpIndex(
        Token help,
        Token index,
        TdTemporary temporary,
        SqlName name,
        TdMultipleColumns columns)
    {
        return new TdHelpIndex(
            ToAtom(help, TdKeyword.Help),
            ToAtom(index, Keyword.Index),
            temporary,
            name,
            columns);
    }

    protected TdDropJoinIndex CreateDropJoinIndex(
        Token drop,
        Token join,
        Token index,
        SqlName name)
    {
        return new TdDropJoinIndex(
            ToAtom(drop, Keyword.Drop),
            ToAtom(join, Keyword.Join),
            ToAtom(index, Keyword.Index),
            ToReferencedName(name)
        );
    }

    protected TdShowTable CreateShowTable(
        Token show,
        TdInXmlOption inXml,
        Token temp,
        Token table,
        SqlName Name)
    {
        // The IN XML option is wrapped with Option.NewNullable so SHOW TABLE parses with or
        // without it. CreateShowMap does the same.
        return new TdShowTable(
            ToAtom(show, Keyword.Show),
            Option.NewNullable(inXml),
            ToAtom(temp, Keyword.Temporary),
            ToAtom(table, Keyword.Table),
            Name);
    }

    /// <summary>
    /// The object keyword is not fixed here. CreateTdShowObjectKeyword derives it from the token,
    /// so this one builder serves every object kind it accepts.
    /// </summary>
    protected TdShowStatement CreateShowStatement(Token show, Token showObject, SqlName viewName)
    {
        return new TdShowStatement(
            ToAtom(show, Keyword.Show),
            CreateTdShowObjectKeyword(showObject),
            viewName);
    }

    protected TdShowMap CreateShowMap(
        Token show,
        TdInXmlOption inXml,
        Token map,
        SqlName mapName)
    {
        return new TdShowMap(
            ToAtom(show, Keyword.Show),
            Option.NewNullable(inXml),
            ToAtom(map, Keyword.Map),
            mapName
            );
    }

    protected TdInXmlOption CreateInXmlOption(Token @in, Token xml)
    {
        return new TdInXmlOption(ToAtom(@in, Keyword.In),
            ToAtom(xml, Keyword.Xml));
    }

    /// <summary>
    /// The comma ahead of the map option goes through ToComma, not ToAtom with an explicit tag.
    /// CreateAlterTableMapColocation does the same.
    /// </summary>
    protected TdAlterJoinIndex CreateAlterJoinIndex(
        Token alter,
        Token join,
        Token index,
        SqlName name,
        Token comma,
        TdMapOption mapOption)
    {
        return new TdAlterJoinIndex(ToAtom(alter, Keyword.Alter),
            ToAtom(join, Keyword.Join),
            ToAtom(index, Keyword.Index),
            ToReferencedName(name),
            ToComma(comma),
            mapOption);
    }

    protected TdAlterTableMapColocation CreateAlterTableMapColocation(
        Token alter,
        Token table,
        SqlName name,
        Token comma,
        TdMapOption mapOption)
    {
        return new TdAlterTableMapColocation(ToAtom(alter, Keyword.Alter),
            ToAtom(table, Keyword.Table), ToReferencedName(name), ToComma(comma), mapOption);
    }

    /// <summary>
    /// The declared return type is the base type while a TdAlterTableWithInsert is built. INTO is
    /// wrapped with Option.NewNullable, so the node is built whether or not INTO is present.
    /// </summary>
    protected TdAlterTableToCurrentWithValue CreateToCurrentWithInsert(Token insert, Token into, SqlName name)
    {
        return new TdAlterTableWithInsert(
            ToAtom(insert, Keyword.Insert),
            Option.NewNullable(ToAtom(into, Keyword.Into)), name);
    }
}
