/*
 * Creates matcher objects for syntax-tree node types, with one virtual factory method for each
 * matcher class in the MatcherProcessor namespace. Every method only calls that class's
 * constructor with its own arguments, in the order they were received, and returns the new object
 * typed as IMatcher. Nothing is cached or shared between calls. The parameter types fix three
 * kinds of argument: a plain IMatcher, an OptionMatcher, or an ISeqMatcher over the element type
 * of a list property. Methods with no parameters build matchers that receive no property matchers
 * at all. Because each method is virtual, a derived factory can override any one of them to return
 * a different matcher while callers keep the same signature.
 */
namespace Miberia.AnsiSql.AST.AMG;

public partial class ASTMatcherFactory
{
    /// <summary>
    /// Takes the same name and argument-list matchers as CreateSqlFunctionExprMatcher, plus an
    /// ISeqMatcher typed over ISqlPostFunction for the trailing post-function list. The three are
    /// forwarded unchanged and in order with no null check, so a null argument reaches the
    /// constructor as is.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCompositeFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArgumentListPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlPostFunction> PostFunctionsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCompositeFunctionMatcher(NamePropMatcher, ArgumentListPropMatcher, PostFunctionsPropMatcher);
    }
    /// <summary>
    /// Both parameters are plain IMatcher values, so swapping them at a call site would still
    /// compile. Keep NamePropMatcher first, because the constructor receives them by position.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlFunctionExprMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArgumentListPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlFunctionExprMatcher(NamePropMatcher, ArgumentListPropMatcher);
    }
    /// <summary>
    /// PassingClausePropMatcher and ReturningPropMatcher are both OptionMatcher, so passing them in
    /// the wrong order would compile silently. The XQuery expression matcher is the only plain
    /// IMatcher here and leads the list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlQueryMatcher(Zenletia.Common.Tools.Matching.IMatcher XQueryExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PassingClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturningPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlQueryMatcher(XQueryExpressionPropMatcher, PassingClausePropMatcher, ReturningPropMatcher);
    }
    /// <summary>
    /// Wraps a single column-name matcher; each call yields a separate instance, even when the same
    /// argument is passed twice.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlColumnForOrdinalityMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlColumnForOrdinalityMatcher(ColumnNamePropMatcher);
    }
    /// <summary>
    /// The column list is matched through an ISeqMatcher over SqlXmlColumnElement, so the sequence
    /// matcher's element type has to agree with that type at compile time.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlColumnsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlXmlColumnElement> ColumnListPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlColumnsMatcher(ColumnListPropMatcher);
    }
    /// <summary>
    /// Two OptionMatcher arguments come before the sequence matcher for the passing arguments. For
    /// example, a call with (by, keyword, args) produces SqlXmlPassingClauseMatcher(by, keyword,
    /// args), and the compiler would not catch an exchange of by and keyword.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlPassingClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlXmlPassingClauseExpr> ArgumentPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlPassingClauseMatcher(ByPropMatcher, KeywordPropMatcher, ArgumentPropMatcher);
    }
    /// <summary>
    /// The matcher built here is named after SqlXmlPassingClauseExpr, which is the element type of
    /// the sequence matcher taken by CreateSqlXmlPassingClauseMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlPassingClauseExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlPassingClauseExprMatcher(ExpressionPropMatcher);
    }
    /// <summary>
    /// Combines a plain column-definition matcher with a sequence matcher over
    /// SqlXmlRegularColumnDefinitionOption elements, forwarded in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlRegularColumnDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnDefinitionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlRegularColumnDefinitionMatcher(ColumnDefinitionPropMatcher, ElementPropMatcher);
    }
    /// <summary>
    /// Takes only the default-clause matcher; as with every method here, the argument is not
    /// inspected before it is handed to the constructor.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlRegularColumnDefinitionDefaultMatcher(Zenletia.Common.Tools.Matching.IMatcher DefaultClausePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlRegularColumnDefinitionDefaultMatcher(DefaultClausePropMatcher);
    }
    /// <summary>
    /// Takes one plain IMatcher for the path expression; returning the result as IMatcher hides the
    /// concrete SqlXmlRegularColumnsDefinitionPathMatcher type from callers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlRegularColumnsDefinitionPathMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlRegularColumnsDefinitionPathMatcher(ExprPropMatcher);
    }
    /// <summary>
    /// Takes four arguments in a fixed order: two OptionMatcher values, a plain expression matcher,
    /// then an ISeqMatcher over SqlXmlTableFunctionOptions. The two leading OptionMatcher
    /// parameters share a type, so their order is the one thing here the compiler cannot check.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlXmlTableFunctionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher XmlNamespacePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlXmlTableFunctionOptions> OptionsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlXmlTableFunctionMatcher(XmlNamespacePropMatcher, CommaPropMatcher, ExprPropMatcher, OptionsPropMatcher);
    }
    /// <summary>
    /// This factory, like most of the grant factories that follow, takes no arguments and just
    /// returns a new instance. Nothing in this factory configures what those matchers check.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlAlterExternalProcedureGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlAlterExternalProcedureGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlAlterFunctionGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlAlterFunctionGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlAlterProcedureGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlAlterProcedureGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateAuthorizationGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateAuthorizationGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateExternalProcedureGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateExternalProcedureGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateFunctionGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateFunctionGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateProcedureGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateProcedureGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateProfileGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateProfileGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateRoleGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateRoleGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateTableGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateTableGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateTriggerGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateTriggerGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateUserGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateUserGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCreateViewGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlCreateViewGrantMatcher();
    }
    /// <summary>
    /// Each grant factory builds a distinct class. A derived factory that overrides this
    /// delete-grant method changes that one matcher and leaves the insert, select and update grant
    /// factories untouched.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDeleteGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDeleteGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropAuthorizationGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropAuthorizationGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropFunctionGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropFunctionGrantMatcher();
    }
    /// <summary>
    /// The plain drop-grant factory stands beside the object-specific drop factories below it. They
    /// are independent methods, and replacing one in a subclass does not redirect calls made to the
    /// others.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropProcedureGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropProcedureGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropProfileGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropProfileGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropRoleGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropRoleGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropTableGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropTableGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropTriggerGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropTriggerGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropUserGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropUserGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDropViewGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDropViewGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlExecuteFunctionGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlExecuteFunctionGrantMatcher();
    }
    /// <summary>
    /// The execute, execute-function and execute-procedure grant factories are also separate
    /// methods: each returns its own new matcher with nothing passed in.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlExecuteGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlExecuteGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlExecuteProcedureGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlExecuteProcedureGrantMatcher();
    }
    /// <summary>
    /// Two OptionMatcher parameters surround the plain name-list matcher. A call (l, names, r)
    /// becomes SqlGrantedNamesMatcher(l, names, r), and because l and r share a type, exchanging
    /// them compiles without warning.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlGrantedNamesMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlGrantedNamesMatcher(LparPropMatcher, NameListPropMatcher, RparPropMatcher);
    }
    /// <summary>
    /// Unlike the parameterless grant factories, this one takes a plain matcher for the privilege
    /// itself and an OptionMatcher for the names, keeping that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlGrantedPrivilegeMatcher(Zenletia.Common.Tools.Matching.IMatcher GrantedPrivilegePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamesPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlGrantedPrivilegeMatcher(GrantedPrivilegePropMatcher, NamesPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlGrantGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlGrantGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlIndexGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlIndexGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTruncateGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlTruncateGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlProcedureGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlProcedureGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlReferencesGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlReferencesGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSelectGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlSelectGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTableGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlTableGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTriggerGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlTriggerGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlUpdateGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUserGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlUserGrantMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlViewGrantMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlViewGrantMatcher();
    }
    /// <summary>
    /// Sits next to the grouping-expression and grouping-sets factories but, unlike them, receives
    /// no property matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlEmptyGroupingSetMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlEmptyGroupingSetMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlGroupingExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlGroupingExprMatcher(ExprPropMatcher);
    }
    /// <summary>
    /// The grouping list is matched by an ISeqMatcher typed over SqlGroupingElement, forwarded
    /// unchanged.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlGroupingSetsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlGroupingElement> GroupingListPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlGroupingSetsMatcher(GroupingListPropMatcher);
    }
    /// <summary>
    /// Has the same signature as CreateSqlStartWithMatcher below, a single condition matcher; the
    /// two differ only in the class they construct.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlConnectByMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlConnectByMatcher(ConditionPropMatcher);
    }
    /// <summary>
    /// Takes an ISeqMatcher over SqlHierarchicalQueryClauseItem for the clause items. A null here
    /// is passed on untouched, since nothing in this factory checks it.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlHierarchicalQueryClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlHierarchicalQueryClauseItem> ItemsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlHierarchicalQueryClauseMatcher(ItemsPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlStartWithMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlStartWithMatcher(ConditionPropMatcher);
    }
    /// <summary>
    /// Has the same four parameters, in the same order and of the same types, as
    /// CreateSqlIfStatementMatcher. Both forward the condition, statements, else-if sequence and
    /// else option by position.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlBaseIfMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionalExpressionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlStatement> StatementsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlElseIf> ElseIfPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ElsePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlBaseIfMatcher(ConditionalExpressionPropMatcher, StatementsPropMatcher, ElseIfPropMatcher, ElsePropMatcher);
    }
    /// <summary>
    /// The statements sequence is typed over ISqlStatement, the same element type the IF factories
    /// use for their statement lists.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlElseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlStatement> StatementsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlElseMatcher(StatementsPropMatcher);
    }
    /// <summary>
    /// Takes four arguments. The else-if start and the condition are plain IMatcher values and can
    /// be swapped without a compile error; they are followed by an OptionMatcher and an ISeqMatcher
    /// over ISqlStatement.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlElseIfMatcher(Zenletia.Common.Tools.Matching.IMatcher ElseIfStartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConditionalExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ThenPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlStatement> StatementsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlElseIfMatcher(ElseIfStartPropMatcher, ConditionalExpressionPropMatcher, ThenPropMatcher, StatementsPropMatcher);
    }
    /// <summary>
    /// Parameterless, like CreateSqlElsIfStartDefinitionMatcher below. The two build different
    /// classes, and either result fits the ElseIfStartPropMatcher parameter, which is typed
    /// IMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlElseIfStartDefinitionMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlElseIfStartDefinitionMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlElsIfStartDefinitionMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlElsIfStartDefinitionMatcher();
    }
    /// <summary>
    /// Returns a separate SqlIfStatementMatcher class even though its inputs mirror
    /// CreateSqlBaseIfMatcher, so overriding one of the two does not change the other.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlIfStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher ConditionalExpressionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlStatement> StatementsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlElseIf> ElseIfPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ElsePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlIfStatementMatcher(ConditionalExpressionPropMatcher, StatementsPropMatcher, ElseIfPropMatcher, ElsePropMatcher);
    }
    /// <summary>
    /// The column list is an ISeqMatcher over SqlExpr, the same element type as the table value
    /// constructor sequence taken by CreateSqlInsertValuesConstructorMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertColumnListMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ColumnListPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertColumnListMatcher(ColumnListPropMatcher);
    }
    /// <summary>
    /// The insertion target is a plain IMatcher. The into and body matchers on either side of it
    /// are both OptionMatcher, so their positions must be kept.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertIntoBodyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InsertionTargetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher InsertBodyPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertIntoBodyMatcher(IntoPropMatcher, InsertionTargetPropMatcher, InsertBodyPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertionTargetNameMatcher(Zenletia.Common.Tools.Matching.IMatcher InsertionTargetPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertionTargetNameMatcher(InsertionTargetPropMatcher);
    }
    /// <summary>
    /// Builds a matcher that, being an IMatcher, fits the first parameter of
    /// CreateSqlInsertStatementMatcher; it receives no arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertStartKeywordMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertStartKeywordMatcher();
    }
    /// <summary>
    /// Takes two plain IMatcher arguments, the start and the body, forwarded in that order. Any
    /// IMatcher, including one from CreateSqlInsertIntoBodyMatcher, fits the body parameter by
    /// type.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher InsertStartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertStatementMatcher(InsertStartPropMatcher, BodyPropMatcher);
    }
    /// <summary>
    /// Has the longest signature here: six arguments. Only the table value constructor is a
    /// sequence matcher (over SqlExpr); the other five are OptionMatcher. Column list, override
    /// clause, both parentheses and the using clause can therefore be swapped among themselves
    /// without a compile error, so keep the order exactly as the constructor expects.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertValuesConstructorMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColumnListPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OverrideClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> TableValueConstructorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsingClausePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertValuesConstructorMatcher(ColumnListPropMatcher, OverrideClausePropMatcher, LparPropMatcher, TableValueConstructorPropMatcher, RparPropMatcher, UsingClausePropMatcher);
    }
    /// <summary>
    /// The default-values form of the insert values takes no property matchers at all.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertValuesDefaultValuesMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertValuesDefaultValuesMatcher();
    }
    /// <summary>
    /// Shares the column list, override clause and using clause OptionMatcher parameters with the
    /// constructor form. In place of the parenthesised sequence, it takes one plain IMatcher for
    /// the query expression.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertValuesSubQueryMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColumnListPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OverrideClausePropMatcher, Zenletia.Common.Tools.Matching.IMatcher QueryExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsingClausePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlInsertValuesSubQueryMatcher(ColumnListPropMatcher, OverrideClausePropMatcher, QueryExpressionPropMatcher, UsingClausePropMatcher);
    }
    /// <summary>
    /// Takes one plain matcher for the behaviour keywords and forwards it as is.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonColumnWrapperBehaviorMatcher(Zenletia.Common.Tools.Matching.IMatcher BehaviorKeywordsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonColumnWrapperBehaviorMatcher(BehaviorKeywordsPropMatcher);
    }
    /// <summary>
    /// Takes a plain keyword matcher followed by three OptionMatcher values. For (k, on, scalar,
    /// str) the result is SqlJsonQuotesBehaviorMatcher(k, on, scalar, str), and the last three are
    /// interchangeable as far as the compiler is concerned.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonQuotesBehaviorMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalarPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StringPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonQuotesBehaviorMatcher(KeywordPropMatcher, OnPropMatcher, ScalarPropMatcher, StringPropMatcher);
    }
    /// <summary>
    /// Extends the regular JSON column signature to seven arguments. The same name, data type, path
    /// and path specification matchers lead, and wrapper and quotes behaviour OptionMatchers are
    /// inserted before the ISeqMatcher over SqlJsonTableBehavior.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableFormattedColumnDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WrapperBehaviorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher QuotesBehaviorPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableFormattedColumnDefinitionMatcher(ColumnNamePropMatcher, DataTypePropMatcher, PathPropMatcher, ColumnPathSpecificationPropMatcher, WrapperBehaviorPropMatcher, QuotesBehaviorPropMatcher, OnEmptyErrorPropMatcher);
    }
    /// <summary>
    /// Takes path and nested path name as OptionMatcher, and path specification and columns clause
    /// as plain IMatcher, interleaved in that order. Any IMatcher, such as one from
    /// CreateSqlJsonTableColumnsClauseMatcher, fits the columns clause parameter by type.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableNestedColumnsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NestedPathNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnsClausePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableNestedColumnsMatcher(PathPropMatcher, PathSpecificationPropMatcher, NestedPathNamePropMatcher, ColumnsClausePropMatcher);
    }
    /// <summary>
    /// Takes a single column-name matcher, the same parameter as the XML ordinality column factory.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableOrdinalityColumnDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableOrdinalityColumnDefinitionMatcher(ColumnNamePropMatcher);
    }
    /// <summary>
    /// Takes five arguments: a plain column-name matcher, three OptionMatcher values and the
    /// ISeqMatcher over SqlJsonTableBehavior. CreateSqlJsonTableFormattedColumnDefinitionMatcher
    /// starts and ends with these same parameters.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableRegularColumnDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableRegularColumnDefinitionMatcher(ColumnNamePropMatcher, DataTypePropMatcher, PathPropMatcher, ColumnPathSpecificationPropMatcher, OnEmptyErrorPropMatcher);
    }
    /// <summary>
    /// Both parameters are OptionMatcher, so the keyword and array matchers must be kept in order.
    /// CreateSqlWithoutArrayMatcher below takes only the array one.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWithConditionalUnconditionalArrayMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ConKeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ArrayPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlWithConditionalUnconditionalArrayMatcher(ConKeywordPropMatcher, ArrayPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWithoutArrayMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ArrayPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlWithoutArrayMatcher(ArrayPropMatcher);
    }
    /// <summary>
    /// This is the only behaviour factory in this group that takes a property matcher, the
    /// value-expression matcher. The empty, empty-array, empty-object and error behaviour factories
    /// below take none.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDefaultExprBehaviorMatcher(Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlDefaultExprBehaviorMatcher(ValueExpressionPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlEmptyArrayBehaviorMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlEmptyArrayBehaviorMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlEmptyBehaviorMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlEmptyBehaviorMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlEmptyObjectBehaviorMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlEmptyObjectBehaviorMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlErrorBehaviorMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlErrorBehaviorMatcher();
    }
    /// <summary>
    /// Takes five arguments, only the first of which is a plain IMatcher. Comma, path
    /// specification, table path name and passing clause are all OptionMatcher and are forwarded
    /// strictly by position.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonAPICommonSyntaxMatcher(Zenletia.Common.Tools.Matching.IMatcher ContextItemPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher JsonPathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsJsonTablePathNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PassingClausePropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonAPICommonSyntaxMatcher(ContextItemPropMatcher, CommaPropMatcher, JsonPathSpecificationPropMatcher, AsJsonTablePathNamePropMatcher, PassingClausePropMatcher);
    }
    /// <summary>
    /// Value expression and identifier are both plain IMatcher, forwarded in that order. Swapping
    /// them still compiles, so their order must be preserved.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonArgumentMatcher(Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdentifierPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonArgumentMatcher(ValueExpressionPropMatcher, IdentifierPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonInputClauseMatcher()
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonInputClauseMatcher();
    }
    /// <summary>
    /// The arguments are matched by an ISeqMatcher typed over SqlJsonArgument.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonPassingClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonArgument> ArgumentsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonPassingClauseMatcher(ArgumentsPropMatcher);
    }
    /// <summary>
    /// The common-syntax and columns-container matchers come first as plain IMatcher values,
    /// followed by an ISeqMatcher over ISqlTableFactorOption for the options.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableMatcher(Zenletia.Common.Tools.Matching.IMatcher APICommonSyntaxPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnsContainerPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableMatcher(APICommonSyntaxPropMatcher, ColumnsContainerPropMatcher, OptionsPropMatcher);
    }
    /// <summary>
    /// Start and end keyword are both plain IMatcher, so the compiler does not check their order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableBehaviorMatcher(Zenletia.Common.Tools.Matching.IMatcher StartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher EndKeywordPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableBehaviorMatcher(StartPropMatcher, EndKeywordPropMatcher);
    }
    /// <summary>
    /// Columns are matched by an ISeqMatcher over SqlJsonTableColumnDefinition.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableColumnsClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableColumnDefinition> ColumnsDefinitionPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableColumnsClauseMatcher(ColumnsDefinitionPropMatcher);
    }
    /// <summary>
    /// Pairs a plain matcher for the columns clause with an ISeqMatcher over SqlJsonTableBehavior.
    /// That is the same element type used by the OnEmptyErrorPropMatcher parameters of the JSON
    /// column factories.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlJsonTableColumnsValueMatcher(Zenletia.Common.Tools.Matching.IMatcher TableColumnsClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlJsonTableBehavior> ErrorBehaviourPropMatcher)
    {
        return new global::Miberia.AnsiSql.AST.AMG.MatcherProcessor.SqlJsonTableColumnsValueMatcher(TableColumnsClausePropMatcher, ErrorBehaviourPropMatcher);
    }
}
