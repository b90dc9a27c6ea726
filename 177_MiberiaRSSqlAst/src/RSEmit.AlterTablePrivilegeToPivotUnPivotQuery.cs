/*
 * Factory methods on the partial RSEmit class build syntax-tree nodes for privileges, collation,
 * IAM role clauses, auto refresh options and pivot/unpivot queries. Each public method creates the
 * node's fixed keyword and punctuator tokens from one of three emitters: SqlEmit.Instance for ANSI
 * keywords, the class's own Instance for RS keywords, or PgEmit.Instance for Pg keywords. It
 * passes the same comments value to every token it creates and replaces null optional arguments
 * with empty defaults. It then hands off to an internal Create method, which only calls the node's
 * constructor with the arguments in token order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast;

public partial class RSEmit : Emit
{
    /// <summary>
    /// Builds ALTER then TABLE; the one comments argument is given to both Keyword calls, so each
    /// token is created with the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAlterTablePrivilege AlterTablePrivilege(Comments comments = default) => CreateAlterTablePrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table,comments));
    /// <summary>
    /// The internal Create form takes tokens that are already built, so a caller holding its own
    /// keyword instances can skip the public overload, which always makes fresh ones.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSAlterTablePrivilege CreateAlterTablePrivilege(SqlKeyword alter, SqlKeyword table)=> new RSAlterTablePrivilege(alter, table); 
    /// <summary>
    /// Same two-token shape as the table form, with the ANSI User keyword in second place.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAlterUserPrivilege AlterUserPrivilege(Comments comments = default) => CreateAlterUserPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User,comments));
    [ExcludeFromCodeCoverage]
    internal RSAlterUserPrivilege CreateAlterUserPrivilege(SqlKeyword alter, SqlKeyword user)=> new RSAlterUserPrivilege(alter, user); 
    /// <summary>
    /// A single-token privilege; the comments value reaches only the ANALYZE keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAnalyzePrivilege AnalyzePrivilege(Comments comments = default) => CreateAnalyzePrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Analyze,comments));
    [ExcludeFromCodeCoverage]
    internal RSAnalyzePrivilege CreateAnalyzePrivilege(SqlKeyword analyze)=> new RSAnalyzePrivilege(analyze); 
    /// <summary>
    /// CANCEL comes from the RS keyword enum through this class's Instance, which yields the
    /// RSKeyword type that CreateCancelPrivilege requires rather than a SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCancelPrivilege CancelPrivilege(Comments comments = default) => CreateCancelPrivilege( 
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Cancel,comments));
    [ExcludeFromCodeCoverage]
    internal RSCancelPrivilege CreateCancelPrivilege(RSKeyword cancel)=> new RSCancelPrivilege(cancel); 
    /// <summary>
    /// Takes no comments and creates no tokens itself. allOrSelect is either an all-privileges node
    /// or a single keyword. A null columnList is replaced by ColumnNameList() called with no
    /// arguments, so the constructor is never handed null for that slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSColumnPrivileges ColumnPrivileges(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnList =null) => CreateColumnPrivileges( 
        allOrSelect,
        columnList ?? SqlEmit.Instance.ColumnNameList());
    [ExcludeFromCodeCoverage]
    internal RSColumnPrivileges CreateColumnPrivileges(Choice<SqlAllPrivileges, SqlKeyword> allOrSelect, SqlColumnNameList columnList)=> new RSColumnPrivileges(allOrSelect, columnList); 
    /// <summary>
    /// Mixes dialects: CREATE comes from the ANSI emitter and DATASHARE from the RS one, matching
    /// the SqlKeyword/RSKeyword parameter types of the Create method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateDataSharePrivilege CreateDataSharePrivilege(Comments comments = default) => CreateCreateDataSharePrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.DataShare,comments));
    [ExcludeFromCodeCoverage]
    internal RSCreateDataSharePrivilege CreateCreateDataSharePrivilege(SqlKeyword create, RSKeyword dataShare)=> new RSCreateDataSharePrivilege(create, dataShare); 
    /// <summary>
    /// Five ANSI tokens in the order CREATE, OR, REPLACE, EXTERNAL, FUNCTION. The OR REPLACE pair
    /// is always emitted, since there is no parameter to leave it out.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateExternalFunctionPrivilege CreateExternalFunctionPrivilege(Comments comments = default) => CreateCreateExternalFunctionPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Or,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function,comments));
    /// <summary>
    /// The parameter named rEPLACE carries the REPLACE keyword; the constructor receives the five
    /// tokens in the same order as the public overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCreateExternalFunctionPrivilege CreateCreateExternalFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword external, SqlKeyword function)=> new RSCreateExternalFunctionPrivilege(create, or, rEPLACE, external, function); 
    /// <summary>
    /// Same as the external form minus the EXTERNAL token: CREATE OR REPLACE FUNCTION, four ANSI
    /// keywords sharing one comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateFunctionPrivilege CreateFunctionPrivilege(Comments comments = default) => CreateCreateFunctionPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Or,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function,comments));
    [ExcludeFromCodeCoverage]
    internal RSCreateFunctionPrivilege CreateCreateFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword function)=> new RSCreateFunctionPrivilege(create, or, rEPLACE, function); 
    /// <summary>
    /// LIBRARY is taken from the Pg keyword set through PgEmit.Instance, so the second constructor
    /// argument is a PgKeyword while CREATE stays an ANSI SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateLibraryPrivilege CreateLibraryPrivilege(Comments comments = default) => CreateCreateLibraryPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        Miberia.Pg.Sql.Ast.PgEmit.Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Library,comments));
    [ExcludeFromCodeCoverage]
    internal RSCreateLibraryPrivilege CreateCreateLibraryPrivilege(SqlKeyword create, Miberia.Pg.Sql.Ast.PgKeyword library)=> new RSCreateLibraryPrivilege(create, library); 
    /// <summary>
    /// CREATE is ANSI and MODEL is an RS keyword; the pair feeds CreateCreateModelPrivilege in that
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateModelPrivilege CreateModelPrivilege(Comments comments = default) => CreateCreateModelPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Model,comments));
    [ExcludeFromCodeCoverage]
    internal RSCreateModelPrivilege CreateCreateModelPrivilege(SqlKeyword create, RSKeyword model)=> new RSCreateModelPrivilege(create, model); 
    /// <summary>
    /// CREATE OR REPLACE PROCEDURE, built from four ANSI keywords in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateProcedurePrivilege CreateProcedurePrivilege(Comments comments = default) => CreateCreateProcedurePrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Or,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure,comments));
    [ExcludeFromCodeCoverage]
    internal RSCreateProcedurePrivilege CreateCreateProcedurePrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword procedure)=> new RSCreateProcedurePrivilege(create, or, rEPLACE, procedure); 
    /// <summary>
    /// Two ANSI tokens, CREATE and SCHEMA, each created with the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateSchemaPrivilege CreateSchemaPrivilege(Comments comments = default) => CreateCreateSchemaPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema,comments));
    [ExcludeFromCodeCoverage]
    internal RSCreateSchemaPrivilege CreateCreateSchemaPrivilege(SqlKeyword create, SqlKeyword schema)=> new RSCreateSchemaPrivilege(create, schema); 
    /// <summary>
    /// CREATE OR REPLACE VIEW follows the same four-token pattern as the function and procedure
    /// privileges.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateViewPrivilege CreateViewPrivilege(Comments comments = default) => CreateCreateViewPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Or,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View,comments));
    [ExcludeFromCodeCoverage]
    internal RSCreateViewPrivilege CreateCreateViewPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword view)=> new RSCreateViewPrivilege(create, or, rEPLACE, view); 
    /// <summary>
    /// DROP is ANSI and DATASHARE is RS; this mirrors CreateDataSharePrivilege with DROP in place
    /// of CREATE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDropDataSharePrivilege DropDataSharePrivilege(Comments comments = default) => CreateDropDataSharePrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.DataShare,comments));
    [ExcludeFromCodeCoverage]
    internal RSDropDataSharePrivilege CreateDropDataSharePrivilege(SqlKeyword drop, RSKeyword dataShare)=> new RSDropDataSharePrivilege(drop, dataShare); 
    /// <summary>
    /// DROP is ANSI while LIBRARY again comes from the Pg emitter, giving the PgKeyword parameter
    /// of the Create method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDropLibraryPrivilege DropLibraryPrivilege(Comments comments = default) => CreateDropLibraryPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
        Miberia.Pg.Sql.Ast.PgEmit.Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Library,comments));
    [ExcludeFromCodeCoverage]
    internal RSDropLibraryPrivilege CreateDropLibraryPrivilege(SqlKeyword drop, Miberia.Pg.Sql.Ast.PgKeyword library)=> new RSDropLibraryPrivilege(drop, library); 
    /// <summary>
    /// DROP is ANSI and MODEL is RS, mirroring CreateModelPrivilege.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDropModelPrivilege DropModelPrivilege(Comments comments = default) => CreateDropModelPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Model,comments));
    [ExcludeFromCodeCoverage]
    internal RSDropModelPrivilege CreateDropModelPrivilege(SqlKeyword drop, RSKeyword model)=> new RSDropModelPrivilege(drop, model); 
    /// <summary>
    /// Both tokens, DROP and SCHEMA, are ANSI keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDropSchemaPrivilege DropSchemaPrivilege(Comments comments = default) => CreateDropSchemaPrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema,comments));
    [ExcludeFromCodeCoverage]
    internal RSDropSchemaPrivilege CreateDropSchemaPrivilege(SqlKeyword drop, SqlKeyword schema)=> new RSDropSchemaPrivilege(drop, schema); 
    /// <summary>
    /// TRUNCATE then TABLE, both ANSI, both given the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSTruncateTablePrivilege TruncateTablePrivilege(Comments comments = default) => CreateTruncateTablePrivilege( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Truncate,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table,comments));
    [ExcludeFromCodeCoverage]
    internal RSTruncateTablePrivilege CreateTruncateTablePrivilege(SqlKeyword truncate, SqlKeyword table)=> new RSTruncateTablePrivilege(truncate, table); 
    /// <summary>
    /// The only token, VACUUM, comes from the Pg keyword set, so the node holds a PgKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSVacuumPrivilege VacuumPrivilege(Comments comments = default) => CreateVacuumPrivilege( 
        Miberia.Pg.Sql.Ast.PgEmit.Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Vacuum,comments));
    [ExcludeFromCodeCoverage]
    internal RSVacuumPrivilege CreateVacuumPrivilege(Miberia.Pg.Sql.Ast.PgKeyword vacuum)=> new RSVacuumPrivilege(vacuum); 
    /// <summary>
    /// A null sequence is replaced by Sequence.Empty before the Create method is called, so
    /// CreatePrivileges always receives a non-null sequence whose IsEmpty can be read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSPrivileges Privileges(Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode=  null) => CreatePrivileges( 
        privilegesNode == null? Sequence<ISqlObjectPrivileges,SqlComma>.Empty : privilegesNode);
    /// <summary>
    /// Chooses between two RSPrivileges constructors by whether the comma-separated privilege
    /// sequence has any items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSPrivileges CreatePrivileges(Sequence<ISqlObjectPrivileges, SqlComma> privilegesNode)
    {
        // For an empty sequence, a default-constructed LocationInfo is passed by ref to the
        // location-taking overload. A non-empty sequence goes to the overload without a location.
        if(privilegesNode.IsEmpty && privilegesNode.IsEmpty)
        {
            			var loc = new LocationInfo();

            return new RSPrivileges(privilegesNode,ref loc);        
        }
        return new RSPrivileges(privilegesNode);
    }
    [ExcludeFromCodeCoverage]
    public RSRLSPrivilege RLSPrivilege(RSExplainOrIgnoreKeyword explainOrIgnore, Comments comments = default) => CreateRLSPrivilege( 
        explainOrIgnore,
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Rls,comments));
    [ExcludeFromCodeCoverage]
    internal RSRLSPrivilege CreateRLSPrivilege(RSExplainOrIgnoreKeyword explainOrIgnore, RSKeyword rls)=> new RSRLSPrivilege(explainOrIgnore, rls); 
    /// <summary>
    /// A null roles argument becomes Sequence.Empty, so passing nothing yields a role list with
    /// zero object privileges and no commas.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSRoleListPrivilege RoleListPrivilege(Sequence<RSObjectPrivilege, SqlComma> roles=  null) => CreateRoleListPrivilege( 
        roles == null? Sequence<RSObjectPrivilege,SqlComma>.Empty : roles);
    /// <summary>
    /// Same branching as CreatePrivileges: an empty roles sequence gets a new LocationInfo passed
    /// by ref, and a non-empty one uses the plain constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSRoleListPrivilege CreateRoleListPrivilege(Sequence<RSObjectPrivilege, SqlComma> roles)
    {
        if(roles.IsEmpty && roles.IsEmpty)
        {
            			var loc = new LocationInfo();

            return new RSRoleListPrivilege(roles,ref loc);        
        }
        return new RSRoleListPrivilege(roles);
    }
    /// <summary>
    /// Unlike the sequence parameters, nameList is not replaced by an empty value; it is handed as
    /// is to Option.New, and the node stores the resulting Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSActionKeywordValue ActionKeywordValue(RSActionKeyword keyword, SqlParenthesizedNameList nameList= null) => CreateActionKeywordValue( 
        keyword,
        Option.New(nameList));
    [ExcludeFromCodeCoverage]
    internal RSActionKeywordValue CreateActionKeywordValue(RSActionKeyword keyword, Option<SqlParenthesizedNameList> nameList)=> new RSActionKeywordValue(keyword, nameList); 
    /// <summary>
    /// Creates no tokens: the keyword and a value that is either a literal expression or a name
    /// list are forwarded unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSObjectPrivilege ObjectPrivilege(RSObjectPrivilegeKeyword keyword, Choice<SqlLiteralExpr, SqlNameList> value) => CreateObjectPrivilege( 
        keyword,
        value);
    [ExcludeFromCodeCoverage]
    internal RSObjectPrivilege CreateObjectPrivilege(RSObjectPrivilegeKeyword keyword, Choice<SqlLiteralExpr, SqlNameList> value)=> new RSObjectPrivilege(keyword, value); 
    /// <summary>
    /// Only COLLATE is built here, and the comments value reaches only that token. The
    /// case-sensitivity keyword comes from the caller and keeps whatever comments it already
    /// carries.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCollateAttribute CollateAttribute(RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive, Comments comments = default) => CreateCollateAttribute( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Collate,comments),
        casesensitiveOrInsensetive);
    [ExcludeFromCodeCoverage]
    internal RSCollateAttribute CreateCollateAttribute(SqlKeyword collate, RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive)=> new RSCollateAttribute(collate, casesensitiveOrInsensetive); 
    /// <summary>
    /// The IAM_ROLE token is an RS keyword. The expression is whichever of a keyword, a literal or
    /// a name the caller chose, and it is passed through untouched.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSIamRoleClause IamRoleClause(Choice<SqlKeyword, SqlLiteral, SqlName> expression, Comments comments = default) => CreateIamRoleClause( 
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.IamRole,comments),
        expression);
    [ExcludeFromCodeCoverage]
    internal RSIamRoleClause CreateIamRoleClause(RSKeyword iamRole, Choice<SqlKeyword, SqlLiteral, SqlName> expression)=> new RSIamRoleClause(iamRole, expression); 
    /// <summary>
    /// AUTO is an RS keyword and REFRESH an ANSI one, both created here with the same comments. The
    /// yes-or-no keyword is supplied by the caller and placed third.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAutoRefreshMaterializedOption AutoRefreshMaterializedOption(RSYesOrNoKeyword yesOrNo, Comments comments = default) => CreateAutoRefreshMaterializedOption( 
        Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Auto,comments),
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Refresh,comments),
        yesOrNo);
    [ExcludeFromCodeCoverage]
    internal RSAutoRefreshMaterializedOption CreateAutoRefreshMaterializedOption(RSKeyword auto, SqlKeyword refresh, RSYesOrNoKeyword yesOrNo)=> new RSAutoRefreshMaterializedOption(auto, refresh, yesOrNo); 
    /// <summary>
    /// Builds FOR followed by the caller's column name; the parameter is named for_ in the Create
    /// method because for is a reserved word.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSPivotingForClause PivotingForClause(SqlName column, Comments comments = default) => CreatePivotingForClause( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For,comments),
        column);
    [ExcludeFromCodeCoverage]
    internal RSPivotingForClause CreatePivotingForClause(SqlKeyword for_, SqlName column)=> new RSPivotingForClause(for_, column); 
    /// <summary>
    /// Produces IN, a left parenthesis, the body and a right parenthesis, all three tokens sharing
    /// one comments value. With no arguments the body becomes Sequence.Empty, giving an IN clause
    /// with empty parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSPivotingInClause PivotingInClause(Sequence<SqlExpr, SqlComma> pivotBody= null, Comments comments = default) => CreatePivotingInClause( 
        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In,comments),
        SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments),
        pivotBody == null? Sequence<SqlExpr,SqlComma>.Empty : pivotBody,
        SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments));
    [ExcludeFromCodeCoverage]
    internal RSPivotingInClause CreatePivotingInClause(SqlKeyword in_, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> pivotBody, SqlPunctuator rpar)=> new RSPivotingInClause(in_, lpar, pivotBody, rpar); 
    /// <summary>
    /// Wraps the alias expression, FOR clause and IN clause in a pair of parentheses. When inClause
    /// is null, Instance.PivotingInClause() is called with no arguments, so that default IN clause
    /// is built with default comments; the comments given here reach only the outer two
    /// parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSPivotUnpivotBody PivotUnpivotBody(SqlExpr expressionAlias, RSPivotingForClause forClause, RSPivotingInClause inClause=  null, Comments comments = default) => CreatePivotUnpivotBody( 
        SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments),
        expressionAlias,
        forClause,
        inClause ?? Instance.PivotingInClause(),
        SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments));
    /// <summary>
    /// Argument order matches the tokens: left parenthesis, expression alias, FOR clause, IN
    /// clause, right parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSPivotUnpivotBody CreatePivotUnpivotBody(SqlPunctuator lpar, SqlExpr expressionAlias, RSPivotingForClause forClause, RSPivotingInClause inClause, SqlPunctuator rpar)=> new RSPivotUnpivotBody(lpar, expressionAlias, forClause, inClause, rpar); 
    /// <summary>
    /// Creates no tokens of its own. nullInclusion is wrapped with Option.New, while a null options
    /// sequence becomes Sequence.Empty. This sequence type has no separator parameter, unlike the
    /// comma-separated sequences above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSPivotUnPivotQuery PivotUnPivotQuery(SqlTableReference tableOrQuery, SqlPivotUnpivotKeyword pivotUnpivotkeyword, SqlIncludeExcludeNulls nullInclusion= null, Sequence<ISqlTableFactorOption> options= null) => CreatePivotUnPivotQuery( 
        tableOrQuery,
        pivotUnpivotkeyword,
        Option.New(nullInclusion),
        options == null? Sequence<ISqlTableFactorOption>.Empty : options);
    /// <summary>
    /// Forwards the table reference, pivot-or-unpivot keyword, optional null handling and
    /// table-factor options to the constructor in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSPivotUnPivotQuery CreatePivotUnPivotQuery(SqlTableReference tableOrQuery, SqlPivotUnpivotKeyword pivotUnpivotkeyword, Option<SqlIncludeExcludeNulls> nullInclusion, Sequence<ISqlTableFactorOption> options)=> new RSPivotUnPivotQuery(tableOrQuery, pivotUnpivotkeyword, nullInclusion, options); 
}
