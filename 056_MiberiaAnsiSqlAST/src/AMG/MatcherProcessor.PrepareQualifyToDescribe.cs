/*
 * Turns parsed SQL syntax-tree nodes into matcher objects, with one virtual method per node kind,
 * from qualify clauses through describe statements. Each method casts the incoming compound to its
 * concrete node type, prepares a matcher for every child field in declaration order, and passes
 * those matchers positionally to the matching factory method on Factory. Required compound
 * children go through PrepareTypeMatcher, lists go through PrepareCompoundSequenceTypeMatcher, and
 * keyword tokens go through PrepareAtomValueMatcher. Optional children are wrapped by
 * PrepareOptionTypeMatcher, with null given when the child is absent. The same prepare context is
 * passed unchanged into every nested call, and all child matchers are built before the parent's
 * factory call runs because they are its arguments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Atom = Zenletia.Common.AST.Atom;

namespace Miberia.AnsiSql.AST.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Because the cast is direct rather than through 'as', a node of any other type throws
        /// InvalidCastException instead of yielding a matcher, and every method below follows the
        /// same rule. The boolean expression is the only child and is required, so its matcher
        /// comes straight from PrepareTypeMatcher with no option wrapper.
        /// </summary>
        public virtual IMatcher PrepareQualifyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlQualify theExprTarget = (SqlQualify)xP;

            return Factory.CreateSqlQualifyMatcher(
                PrepareTypeMatcher(theExprTarget.BooleanExpression, ctxt)
                );
        }


        /// <summary>
        /// Only the select body is required. ORDER BY, the result offset and the fetch-first clause
        /// are each tested with HasValue, and an absent one sends null into
        /// PrepareOptionTypeMatcher. The factory therefore always receives four arguments in fixed
        /// positions, whichever clauses are present.
        /// </summary>
        public virtual IMatcher PrepareSelectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSelect theExprTarget = (SqlSelect)xP;

            return Factory.CreateSqlSelectMatcher(
                PrepareTypeMatcher(theExprTarget.SelectBody, ctxt)
                , PrepareOptionTypeMatcher(true, theExprTarget.OrderBy.HasValue ? PrepareTypeMatcher(theExprTarget.OrderBy.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.ResultOffset.HasValue ? PrepareTypeMatcher(theExprTarget.ResultOffset.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.FetchFirstClause.HasValue ? PrepareTypeMatcher(theExprTarget.FetchFirstClause.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// Start options, columns and body clauses are three separate lists, and each is handed
        /// whole to PrepareCompoundSequenceTypeMatcher. The body matcher always gets three sequence
        /// matchers in this order, even when one of the lists has no items.
        /// </summary>
        public virtual IMatcher PrepareSelectBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSelectBody theExprTarget = (SqlSelectBody)xP;

            return Factory.CreateSqlSelectBodyMatcher(
                PrepareCompoundSequenceTypeMatcher(theExprTarget.StartOptions, ctxt)
                , PrepareCompoundSequenceTypeMatcher(theExprTarget.Columns, ctxt)
                , PrepareCompoundSequenceTypeMatcher(theExprTarget.SelectBodyClauses, ctxt)
                );
        }


        /// <summary>
        /// A select used in expression position has one required child, the select itself, which is
        /// prepared by the same path as any other compound.
        /// </summary>
        public virtual IMatcher PrepareSelectExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSelectExpr theExprTarget = (SqlSelectExpr)xP;

            return Factory.CreateSqlSelectExprMatcher(
                PrepareTypeMatcher(theExprTarget.Select, ctxt)
                );
        }


        /// <summary>
        /// There are no child fields to prepare, so the factory call takes no arguments. The cast
        /// still runs first and rejects a node of the wrong type.
        /// </summary>
        public virtual IMatcher PrepareSetQuantifierAllMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSetQuantifierAll theExprTarget = (SqlSetQuantifierAll)xP;

            return Factory.CreateSqlSetQuantifierAllMatcher(
                );
        }


        /// <summary>
        /// As with the ALL quantifier, the only per-node work is the type check done by the cast.
        /// </summary>
        public virtual IMatcher PrepareSetQuantifierDistinctMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSetQuantifierDistinct theExprTarget = (SqlSetQuantifierDistinct)xP;

            return Factory.CreateSqlSetQuantifierDistinctMatcher(
                );
        }


        /// <summary>
        /// Both parenthesis tokens are optional atoms, while the query expression between them is
        /// required. A node with neither parenthesis still yields a three-argument call, with
        /// option matchers over null in the first and third slots.
        /// </summary>
        public virtual IMatcher PrepareSubQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlSubQuery theExprTarget = (SqlSubQuery)xP;

            return Factory.CreateSqlSubQueryMatcher(
                PrepareOptionTypeMatcher(false, theExprTarget.Lpar.HasValue ? PrepareAtomValueMatcher(theExprTarget.Lpar.Value, ctxt) : null)
                , PrepareTypeMatcher(theExprTarget.QueryExpression, ctxt)
                , PrepareOptionTypeMatcher(false, theExprTarget.Rpar.HasValue ? PrepareAtomValueMatcher(theExprTarget.Rpar.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// The condition is required, so a WHERE clause node always produces exactly one child
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareWhereClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlWhereClause theExprTarget = (SqlWhereClause)xP;

            return Factory.CreateSqlWhereClauseMatcher(
                PrepareTypeMatcher(theExprTarget.Condition, ctxt)
                );
        }


        /// <summary>
        /// The primary expression is required and the AS column list is optional. When the AS part
        /// is absent, the second argument is an option matcher over null rather than a missing
        /// argument.
        /// </summary>
        public virtual IMatcher PrepareAllFieldsReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAllFieldsReference theExprTarget = (SqlAllFieldsReference)xP;

            return Factory.CreateSqlAllFieldsReferenceMatcher(
                PrepareTypeMatcher(theExprTarget.ValueExpressionPrimary, ctxt)
                , PrepareOptionTypeMatcher(true, theExprTarget.AsAllFieldColumn.HasValue ? PrepareTypeMatcher(theExprTarget.AsAllFieldColumn.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// Role name and body are both required, and they are prepared left to right, so the
        /// factory sees them in the node's field order.
        /// </summary>
        public virtual IMatcher PrepareAlterRoleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterRole theExprTarget = (SqlAlterRole)xP;

            return Factory.CreateSqlAlterRoleMatcher(
                PrepareTypeMatcher(theExprTarget.RoleName, ctxt)
                , PrepareTypeMatcher(theExprTarget.Body, ctxt)
                );
        }


        /// <summary>
        /// Both parts are optional: With is a keyword atom (flag false), while RestartValue is a
        /// compound (flag true). A node with neither present still yields two option matchers, each
        /// wrapping null.
        /// </summary>
        public virtual IMatcher PrepareAlterSequenceGeneratorRestartOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAlterSequenceGeneratorRestartOption theExprTarget = (SqlAlterSequenceGeneratorRestartOption)xP;

            return Factory.CreateSqlAlterSequenceGeneratorRestartOptionMatcher(
                PrepareOptionTypeMatcher(false, theExprTarget.With.HasValue ? PrepareAtomValueMatcher(theExprTarget.With.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.RestartValue.HasValue ? PrepareTypeMatcher(theExprTarget.RestartValue.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// The colon is an optional token and the expression is required, so only the first
        /// argument can carry a null inner matcher.
        /// </summary>
        public virtual IMatcher PrepareArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlArgument theExprTarget = (SqlArgument)xP;

            return Factory.CreateSqlArgumentMatcher(
                PrepareOptionTypeMatcher(false, theExprTarget.Colon.HasValue ? PrepareAtomValueMatcher(theExprTarget.Colon.Value, ctxt) : null)
                , PrepareTypeMatcher(theExprTarget.Expr, ctxt)
                );
        }


        /// <summary>
        /// The argument list is a single sequence, and its matcher covers every argument in the
        /// order stored on the node.
        /// </summary>
        public virtual IMatcher PrepareArgumentListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlArgumentList theExprTarget = (SqlArgumentList)xP;

            return Factory.CreateSqlArgumentListMatcher(
                PrepareCompoundSequenceTypeMatcher(theExprTarget.Arguments, ctxt)
                );
        }


        /// <summary>
        /// The target expression and the dimension expression are both required. They stay in that
        /// order, so the factory can tell the accessed value from its index part.
        /// </summary>
        public virtual IMatcher PrepareArrayAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlArrayAccess theExprTarget = (SqlArrayAccess)xP;

            return Factory.CreateSqlArrayAccessMatcher(
                PrepareTypeMatcher(theExprTarget.Expr, ctxt)
                , PrepareTypeMatcher(theExprTarget.DimsExpr, ctxt)
                );
        }


        /// <summary>
        /// The aggregated expression is required, and an ORDER BY inside the aggregate is optional,
        /// following the same HasValue-or-null pattern as the select statement.
        /// </summary>
        public virtual IMatcher PrepareArrayAggMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlArrayAgg theExprTarget = (SqlArrayAgg)xP;

            return Factory.CreateSqlArrayAggMatcher(
                PrepareTypeMatcher(theExprTarget.Expr, ctxt)
                , PrepareOptionTypeMatcher(true, theExprTarget.OrderBy.HasValue ? PrepareTypeMatcher(theExprTarget.OrderBy.Value, ctxt) : null)
                );
        }


        public virtual IMatcher PrepareAsAllFieldColumnNameListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAsAllFieldColumnNameList theExprTarget = (SqlAsAllFieldColumnNameList)xP;

            return Factory.CreateSqlAsAllFieldColumnNameListMatcher(
                PrepareTypeMatcher(theExprTarget.ColumnNameList, ctxt)
                );
        }


        /// <summary>
        /// Direction is a required token, so it goes to PrepareAtomValueMatcher directly rather
        /// than through an option wrapper.
        /// </summary>
        public virtual IMatcher PrepareAscDescDirectionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAscDescDirection theExprTarget = (SqlAscDescDirection)xP;

            return Factory.CreateSqlAscDescDirectionMatcher(
                PrepareAtomValueMatcher(theExprTarget.Direction, ctxt)
                );
        }


        /// <summary>
        /// The AS keyword is optional and the name is required, so the presence or absence of the
        /// keyword only changes the inner value of the first option matcher.
        /// </summary>
        public virtual IMatcher PrepareAsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAsClause theExprTarget = (SqlAsClause)xP;

            return Factory.CreateSqlAsClauseMatcher(
                PrepareOptionTypeMatcher(false, theExprTarget.Aas.HasValue ? PrepareAtomValueMatcher(theExprTarget.Aas.Value, ctxt) : null)
                , PrepareTypeMatcher(theExprTarget.Name, ctxt)
                );
        }


        /// <summary>
        /// Unlike the AS clause above, both the keyword and the correlation name are optional here.
        /// They are wrapped with different flags because one is an atom and the other a compound.
        /// </summary>
        public virtual IMatcher PrepareAsCorrelationNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAsCorrelationName theExprTarget = (SqlAsCorrelationName)xP;

            return Factory.CreateSqlAsCorrelationNameMatcher(
                PrepareOptionTypeMatcher(false, theExprTarget.Aas.HasValue ? PrepareAtomValueMatcher(theExprTarget.Aas.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.CorrelationName.HasValue ? PrepareTypeMatcher(theExprTarget.CorrelationName.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// The identifier is a single required token, so its matcher is an atom-value matcher.
        /// </summary>
        public virtual IMatcher PrepareAsteriskedIdentifierMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAsteriskedIdentifier theExprTarget = (SqlAsteriskedIdentifier)xP;

            return Factory.CreateSqlAsteriskedIdentifierMatcher(
                PrepareAtomValueMatcher(theExprTarget.Ident, ctxt)
                );
        }


        /// <summary>
        /// The chain is its first asterisked identifier plus a sequence of further period-separated
        /// parts. Any additional links beyond the first come only through the sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareAsteriskedIdentifierChainMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlAsteriskedIdentifierChain theExprTarget = (SqlAsteriskedIdentifierChain)xP;

            return Factory.CreateSqlAsteriskedIdentifierChainMatcher(
                PrepareTypeMatcher(theExprTarget.AsteristkedIdentifier, ctxt)
                , PrepareCompoundSequenceTypeMatcher(theExprTarget.PeriodAsterisked, ctxt)
                );
        }


        /// <summary>
        /// The starting token is a required atom and the transaction modes are a list, so the
        /// factory receives one atom matcher followed by one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareBeginTransactionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlBeginTransaction theExprTarget = (SqlBeginTransaction)xP;

            return Factory.CreateSqlBeginTransactionMatcher(
                PrepareAtomValueMatcher(theExprTarget.BeginStart, ctxt)
                , PrepareCompoundSequenceTypeMatcher(theExprTarget.TransactionModes, ctxt)
                );
        }


        /// <summary>
        /// This node has no children, so the cast is the whole of the per-node work before the
        /// factory call.
        /// </summary>
        public virtual IMatcher PrepareByDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlByDefault theExprTarget = (SqlByDefault)xP;

            return Factory.CreateSqlByDefaultMatcher(
                );
        }


        /// <summary>
        /// The operand is a two-way choice. Its Kind, cast to int, is passed as the choice index,
        /// together with a matcher for only the branch that Kind selects.
        /// </summary>
        public virtual IMatcher PrepareCastOperandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCastOperand theExprTarget = (SqlCastOperand)xP;

            return Factory.CreateSqlCastOperandMatcher(
                PrepareChoiceTypeMatcher((int)theExprTarget.Operand.Kind
                    , ((int)theExprTarget.Operand.Kind == 1 ? PrepareTypeMatcher(theExprTarget.Operand.Value1, ctxt) : PrepareTypeMatcher(theExprTarget.Operand.Value2, ctxt))
                    )

                );
        }


        /// <summary>
        /// Each of the next few nodes has one required child, prepared directly with
        /// PrepareTypeMatcher and passed as the factory's only argument.
        /// </summary>
        public virtual IMatcher PrepareCastTargetDomainNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCastTargetDomainName theExprTarget = (SqlCastTargetDomainName)xP;

            return Factory.CreateSqlCastTargetDomainNameMatcher(
                PrepareTypeMatcher(theExprTarget.DomainName, ctxt)
                );
        }


        public virtual IMatcher PrepareCastTargetExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCastTargetExpr theExprTarget = (SqlCastTargetExpr)xP;

            return Factory.CreateSqlCastTargetExprMatcher(
                PrepareTypeMatcher(theExprTarget.Target, ctxt)
                );
        }


        public virtual IMatcher PrepareCastTargetTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCastTargetType theExprTarget = (SqlCastTargetType)xP;

            return Factory.CreateSqlCastTargetTypeMatcher(
                PrepareTypeMatcher(theExprTarget.TypeTarget, ctxt)
                );
        }


        public virtual IMatcher PrepareCharacterSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCharacterSet theExprTarget = (SqlCharacterSet)xP;

            return Factory.CreateSqlCharacterSetMatcher(
                PrepareTypeMatcher(theExprTarget.Name, ctxt)
                );
        }


        /// <summary>
        /// The search condition is required, so a check body always has exactly one child matcher.
        /// </summary>
        public virtual IMatcher PrepareCheckBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCheckBody theExprTarget = (SqlCheckBody)xP;

            return Factory.CreateSqlCheckBodyMatcher(
                PrepareTypeMatcher(theExprTarget.SeachCondition, ctxt)
                );
        }


        /// <summary>
        /// The close statement wraps a single required value. Its name form, below, is a separate
        /// node with its own method.
        /// </summary>
        public virtual IMatcher PrepareCloseStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCloseStatement theExprTarget = (SqlCloseStatement)xP;

            return Factory.CreateSqlCloseStatementMatcher(
                PrepareTypeMatcher(theExprTarget.Value, ctxt)
                );
        }


        public virtual IMatcher PrepareCloseStatementNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCloseStatementName theExprTarget = (SqlCloseStatementName)xP;

            return Factory.CreateSqlCloseStatementNameMatcher(
                PrepareTypeMatcher(theExprTarget.Name, ctxt)
                );
        }


        public virtual IMatcher PrepareCollateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCollate theExprTarget = (SqlCollate)xP;

            return Factory.CreateSqlCollateMatcher(
                PrepareTypeMatcher(theExprTarget.CollationName, ctxt)
                );
        }


        /// <summary>
        /// The column name is required, while the data type is optional. A column listed without a
        /// type yields an option matcher over null in the second slot.
        /// </summary>
        public virtual IMatcher PrepareColumnNameDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlColumnNameDataType theExprTarget = (SqlColumnNameDataType)xP;

            return Factory.CreateSqlColumnNameDataTypeMatcher(
                PrepareTypeMatcher(theExprTarget.ColumnName, ctxt)
                , PrepareOptionTypeMatcher(true, theExprTarget.DataType.HasValue ? PrepareTypeMatcher(theExprTarget.DataType.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// All column names are matched through one sequence matcher, in the order they appear on
        /// the node.
        /// </summary>
        public virtual IMatcher PrepareColumnNameListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlColumnNameList theExprTarget = (SqlColumnNameList)xP;

            return Factory.CreateSqlColumnNameListMatcher(
                PrepareCompoundSequenceTypeMatcher(theExprTarget.ColumnNames, ctxt)
                );
        }


        /// <summary>
        /// Seven arguments are passed in field order: Recursive, QueryName, WithColumnNameList,
        /// Aas, Query, Search and Cycle. For a node with only QueryName, Aas and Query set, slots
        /// 1, 3, 6 and 7 are option matchers over null, slots 2 and 5 are required type matchers,
        /// and slot 4 is an option matcher over an atom matcher.
        /// </summary>
        public virtual IMatcher PrepareCommonTableExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCommonTableExpression theExprTarget = (SqlCommonTableExpression)xP;

            return Factory.CreateSqlCommonTableExpressionMatcher(
                PrepareOptionTypeMatcher(false, theExprTarget.Recursive.HasValue ? PrepareAtomValueMatcher(theExprTarget.Recursive.Value, ctxt) : null)
                , PrepareTypeMatcher(theExprTarget.QueryName, ctxt)
                , PrepareOptionTypeMatcher(true, theExprTarget.WithColumnNameList.HasValue ? PrepareTypeMatcher(theExprTarget.WithColumnNameList.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(false, theExprTarget.Aas.HasValue ? PrepareAtomValueMatcher(theExprTarget.Aas.Value, ctxt) : null)
                , PrepareTypeMatcher(theExprTarget.Query, ctxt)
                , PrepareOptionTypeMatcher(true, theExprTarget.Search.HasValue ? PrepareTypeMatcher(theExprTarget.Search.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.Cycle.HasValue ? PrepareTypeMatcher(theExprTarget.Cycle.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// The statements are matched as a single sequence, so the unit's matcher depends on the
        /// order of statements as stored.
        /// </summary>
        public virtual IMatcher PrepareCompilationUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCompilationUnit theExprTarget = (SqlCompilationUnit)xP;

            return Factory.CreateSqlCompilationUnitMatcher(
                PrepareCompoundSequenceTypeMatcher(theExprTarget.Statements, ctxt)
                );
        }


        /// <summary>
        /// Both the connection target and the USING part are optional compounds, so a node with
        /// neither yields two option matchers over null.
        /// </summary>
        public virtual IMatcher PrepareConnectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlConnect theExprTarget = (SqlConnect)xP;

            return Factory.CreateSqlConnectMatcher(
                PrepareOptionTypeMatcher(true, theExprTarget.ToConectionTarget.HasValue ? PrepareTypeMatcher(theExprTarget.ToConectionTarget.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.Using.HasValue ? PrepareTypeMatcher(theExprTarget.Using.Value, ctxt) : null)
                );
        }


        public virtual IMatcher PrepareConnectToAliasMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlConnectToAlias theExprTarget = (SqlConnectToAlias)xP;

            return Factory.CreateSqlConnectToAliasMatcher(
                PrepareTypeMatcher(theExprTarget.Expr, ctxt)
                );
        }


        /// <summary>
        /// The server name is required, while the alias and the user are optional. Their positions
        /// in the factory call stay fixed whether or not they are present.
        /// </summary>
        public virtual IMatcher PrepareConnectToServerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlConnectToServer theExprTarget = (SqlConnectToServer)xP;

            return Factory.CreateSqlConnectToServerMatcher(
                PrepareTypeMatcher(theExprTarget.ServerName, ctxt)
                , PrepareOptionTypeMatcher(true, theExprTarget.Alias.HasValue ? PrepareTypeMatcher(theExprTarget.Alias.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.User.HasValue ? PrepareTypeMatcher(theExprTarget.User.Value, ctxt) : null)
                );
        }


        public virtual IMatcher PrepareConnectToUserMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlConnectToUser theExprTarget = (SqlConnectToUser)xP;

            return Factory.CreateSqlConnectToUserMatcher(
                PrepareTypeMatcher(theExprTarget.Expr, ctxt)
                );
        }


        /// <summary>
        /// The token that distinguishes the variants is one required atom, so no option wrapper is
        /// used.
        /// </summary>
        public virtual IMatcher PrepareContainsOrNoSQLMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlContainsOrNoSQL theExprTarget = (SqlContainsOrNoSQL)xP;

            return Factory.CreateSqlContainsOrNoSQLMatcher(
                PrepareAtomValueMatcher(theExprTarget.NoOrContains, ctxt)
                );
        }


        /// <summary>
        /// IfNotExists is optional and the name is required. The options list is always passed as a
        /// sequence matcher, whether it holds items or not.
        /// </summary>
        public virtual IMatcher PrepareCreateDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCreateDatabase theExprTarget = (SqlCreateDatabase)xP;

            return Factory.CreateSqlCreateDatabaseMatcher(
                PrepareOptionTypeMatcher(true, theExprTarget.IfNotExists.HasValue ? PrepareTypeMatcher(theExprTarget.IfNotExists.Value, ctxt) : null)
                , PrepareTypeMatcher(theExprTarget.Name, ctxt)
                , PrepareCompoundSequenceTypeMatcher(theExprTarget.Options, ctxt)
                );
        }


        /// <summary>
        /// A role name plus an options list; both are always passed, so the factory receives two
        /// arguments.
        /// </summary>
        public virtual IMatcher PrepareCreateRoleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCreateRole theExprTarget = (SqlCreateRole)xP;

            return Factory.CreateSqlCreateRoleMatcher(
                PrepareTypeMatcher(theExprTarget.RoleName, ctxt)
                , PrepareCompoundSequenceTypeMatcher(theExprTarget.Options, ctxt)
                );
        }


        /// <summary>
        /// This has the same three-part shape as the database creation above, with an optional
        /// IfNotExists, a required name and an options sequence.
        /// </summary>
        public virtual IMatcher PrepareCreateSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCreateSchema theExprTarget = (SqlCreateSchema)xP;

            return Factory.CreateSqlCreateSchemaMatcher(
                PrepareOptionTypeMatcher(true, theExprTarget.IfNotExists.HasValue ? PrepareTypeMatcher(theExprTarget.IfNotExists.Value, ctxt) : null)
                , PrepareTypeMatcher(theExprTarget.Name, ctxt)
                , PrepareCompoundSequenceTypeMatcher(theExprTarget.Options, ctxt)
                );
        }


        public virtual IMatcher PrepareCurrentOfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCurrentOf theExprTarget = (SqlCurrentOf)xP;

            return Factory.CreateSqlCurrentOfMatcher(
                PrepareTypeMatcher(theExprTarget.Expr, ctxt)
                );
        }


        /// <summary>
        /// Eight arguments: the column-name sequence and the cycle mark column are always prepared,
        /// and the remaining six are optional and alternate between keyword atoms (flag false) and
        /// compounds (flag true). For a node carrying only ColumnNames, CycleMarkColumn and
        /// PathColumn, slots 3 to 7 are option matchers over null and slot 8 wraps a type matcher.
        /// </summary>
        public virtual IMatcher PrepareCycleClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlCycleClause theExprTarget = (SqlCycleClause)xP;

            return Factory.CreateSqlCycleClauseMatcher(
                PrepareCompoundSequenceTypeMatcher(theExprTarget.ColumnNames, ctxt)
                , PrepareTypeMatcher(theExprTarget.CycleMarkColumn, ctxt)
                , PrepareOptionTypeMatcher(false, theExprTarget.To.HasValue ? PrepareAtomValueMatcher(theExprTarget.To.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.CycleMarkValue.HasValue ? PrepareTypeMatcher(theExprTarget.CycleMarkValue.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(false, theExprTarget.Default.HasValue ? PrepareAtomValueMatcher(theExprTarget.Default.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.NonCycleMarkValue.HasValue ? PrepareTypeMatcher(theExprTarget.NonCycleMarkValue.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(false, theExprTarget.Using.HasValue ? PrepareAtomValueMatcher(theExprTarget.Using.Value, ctxt) : null)
                , PrepareOptionTypeMatcher(true, theExprTarget.PathColumn.HasValue ? PrepareTypeMatcher(theExprTarget.PathColumn.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// The data type is the single required child of the attribute.
        /// </summary>
        public virtual IMatcher PrepareDataTypeAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDataTypeAttribute theExprTarget = (SqlDataTypeAttribute)xP;

            return Factory.CreateSqlDataTypeAttributeMatcher(
                PrepareTypeMatcher(theExprTarget.DataType, ctxt)
                );
        }


        /// <summary>
        /// Like the other childless nodes in this file, only the type check from the cast happens
        /// before the factory call.
        /// </summary>
        public virtual IMatcher PrepareDefaultKeywordExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDefaultKeywordExpr theExprTarget = (SqlDefaultKeywordExpr)xP;

            return Factory.CreateSqlDefaultKeywordExprMatcher(
                );
        }


        /// <summary>
        /// Not is wrapped with the flag true because it is a compound node prepared with
        /// PrepareTypeMatcher, not a keyword atom.
        /// </summary>
        public virtual IMatcher PrepareDeferrableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDeferrable theExprTarget = (SqlDeferrable)xP;

            return Factory.CreateSqlDeferrableMatcher(
                PrepareOptionTypeMatcher(true, theExprTarget.Not.HasValue ? PrepareTypeMatcher(theExprTarget.Not.Value, ctxt) : null)
                );
        }


        /// <summary>
        /// No child fields exist, so the factory call takes no arguments once the cast has
        /// succeeded.
        /// </summary>
        public virtual IMatcher PrepareDeleteCommitActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDeleteCommitAction theExprTarget = (SqlDeleteCommitAction)xP;

            return Factory.CreateSqlDeleteCommitActionMatcher(
                );
        }


        /// <summary>
        /// Both names are required and are prepared in order, Name0 then Name1, so the factory
        /// receives them in that order.
        /// </summary>
        public virtual IMatcher PrepareDescribeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            SqlDescribe theExprTarget = (SqlDescribe)xP;

            return Factory.CreateSqlDescribeMatcher(
                PrepareTypeMatcher(theExprTarget.Name0, ctxt)
                , PrepareTypeMatcher(theExprTarget.Name1, ctxt)
                );
        }
    }
}
