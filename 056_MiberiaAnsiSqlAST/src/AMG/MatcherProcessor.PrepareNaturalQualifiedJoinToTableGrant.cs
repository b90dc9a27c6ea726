/*
 * Turns parsed SQL syntax-tree nodes for joins, table factors, function calls, XML tables and
 * privilege grants into matcher objects built by this.Factory. Each Prepare method casts the
 * incoming ICompound to its concrete node type and prepares one child matcher per field through
 * the inherited helpers: PrepareTypeMatcher, PrepareAtomValueMatcher, PrepareOptionTypeMatcher and
 * the two sequence helpers. It then passes those children to the matching Factory create method.
 * The same IPrepareContext is passed unchanged into every helper call, and C# evaluates arguments
 * left to right, so child matchers are prepared in field order. Keyword-only grant nodes read no
 * fields and get argument-free matchers.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor
        : BaseMatcherProcessor
    {


        #region Interface Processors

        /// <summary>
        /// Builds the join matcher from six optional parts and prepares only the parts that are
        /// present. For example, a join with only Type and Specification set prepares those two and
        /// hands null to PrepareOptionTypeMatcher for PartitionBy, Natural, TableReference2 and
        /// PartitionBy2.
        /// </summary>
        public virtual IMatcher PrepareNaturalQualifiedJoinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast throws InvalidCastException when xP is another node type, and a null xP
            // fails with NullReferenceException at the first member read.
            var x = (SqlNaturalQualifiedJoin) xP;
            // The flag given to PrepareOptionTypeMatcher is true for parts prepared with
            // PrepareTypeMatcher and false for the Natural keyword, which is prepared with
            // PrepareAtomValueMatcher; every option call in this partial keeps that pairing. The
            // arguments are positional, so reordering them would hand parts to the wrong Factory
            // parameters.
            return this.Factory.CreateSqlNaturalQualifiedJoinMatcher(this.PrepareOptionTypeMatcher(true, x.PartitionBy.HasValue ? PrepareTypeMatcher(x.PartitionBy.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, x.Natural.HasValue ? PrepareAtomValueMatcher(x.Natural.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Type.HasValue ? PrepareTypeMatcher(x.Type.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.TableReference2.HasValue ? PrepareTypeMatcher(x.TableReference2.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.PartitionBy2.HasValue ? PrepareTypeMatcher(x.PartitionBy2.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Specification.HasValue ? PrepareTypeMatcher(x.Specification.Value, ctxt) : null));
        }

        

        /// <summary>
        /// Condition is a single required child, so it is prepared directly rather than through the
        /// option helper, and the matcher has exactly one child.
        /// </summary>
        public virtual IMatcher PrepareOnConditionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlOnCondition) xP;
            return this.Factory.CreateSqlOnConditionMatcher(this.PrepareTypeMatcher(x.Condition, ctxt));
        }

        

        /// <summary>
        /// Both the leading keyword and the table-or-query name are required here: the keyword
        /// becomes an atom matcher and the name becomes a type matcher, passed in that order.
        /// </summary>
        public virtual IMatcher PrepareOnlyOuterSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlOnlyOuterSpec) xP;
            return this.Factory.CreateSqlOnlyOuterSpecMatcher(this.PrepareAtomValueMatcher(x.Keyword, ctxt), this.PrepareTypeMatcher(x.TableOrQueryName, ctxt));
        }

        

        /// <summary>
        /// The trailing Options list goes through PrepareCompoundSequenceTypeMatcher and becomes
        /// one sequence matcher, passed after the matcher for OnlySpec.
        /// </summary>
        public virtual IMatcher PrepareOnlyOuterSpecFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlOnlyOuterSpecFactor) xP;
            return this.Factory.CreateSqlOnlyOuterSpecFactorMatcher(this.PrepareTypeMatcher(x.OnlySpec, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        

        /// <summary>
        /// Shape shared by the table-factor methods below: one required child, here Element,
        /// followed by the Options list as a compound sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedJoinedTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlParenthesizedJoinedTable) xP;
            return this.Factory.CreateSqlParenthesizedJoinedTableMatcher(this.PrepareTypeMatcher(x.Element, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        

        /// <summary>
        /// Only Columns is read from the partitioned join node, so the resulting matcher has a
        /// single child.
        /// </summary>
        public virtual IMatcher PreparePartitionedJoinTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlPartitionedJoinTable) xP;
            return this.Factory.CreateSqlPartitionedJoinTableMatcher(this.PrepareTypeMatcher(x.Columns, ctxt));
        }

        

        /// <summary>
        /// Same element-plus-Options shape, with TableArguments as the required child.
        /// </summary>
        public virtual IMatcher PrepareTableFunctionFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlTableFunctionFactor) xP;
            return this.Factory.CreateSqlTableFunctionFactorMatcher(this.PrepareTypeMatcher(x.TableArguments, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        

        /// <summary>
        /// Reads TableOrQuery and Options exactly as the expression variant below; the two differ
        /// only in node type and Factory method.
        /// </summary>
        public virtual IMatcher PrepareTableOrQueryFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlTableOrQueryFactor) xP;
            return this.Factory.CreateSqlTableOrQueryFactorMatcher(this.PrepareTypeMatcher(x.TableOrQuery, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        

        public virtual IMatcher PrepareTableOrQueryFactorExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlTableOrQueryFactorExpression) xP;
            return this.Factory.CreateSqlTableOrQueryFactorExpressionMatcher(this.PrepareTypeMatcher(x.TableOrQuery, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        

        /// <summary>
        /// The XML table function is prepared as an ordinary type child, followed by the Options
        /// sequence.
        /// </summary>
        public virtual IMatcher PrepareXmlTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlTableFactor) xP;
            return this.Factory.CreateSqlXmlTableFactorMatcher(this.PrepareTypeMatcher(x.Function, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        

        /// <summary>
        /// Post-argument nodes each wrap one required child; here it is Name, prepared as a type
        /// node.
        /// </summary>
        public virtual IMatcher PrepareAsNamePostArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlAsNamePostArgument) xP;
            return this.Factory.CreateSqlAsNamePostArgumentMatcher(this.PrepareTypeMatcher(x.Name, ctxt));
        }

        

        /// <summary>
        /// Wraps the single Expr child; the matcher for the FROM variant below is built in the same
        /// way.
        /// </summary>
        public virtual IMatcher PrepareForExprPostArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlForExprPostArgument) xP;
            return this.Factory.CreateSqlForExprPostArgumentMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        

        public virtual IMatcher PrepareFromExprPostArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlFromExprPostArgument) xP;
            return this.Factory.CreateSqlFromExprPostArgumentMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        

        /// <summary>
        /// A composite argument is an optional central Argument with lists before and after it.
        /// PreArguments and PostArguments use PrepareSequenceTypeMatcher rather than the compound
        /// variant used for Options elsewhere.
        /// </summary>
        public virtual IMatcher PrepareCompositeArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCompositeArgument) xP;
            // With no Argument, the middle matcher comes from PrepareOptionTypeMatcher(true,
            // null), so the three-child layout stays the same either way.
            return this.Factory.CreateSqlCompositeArgumentMatcher(this.PrepareSequenceTypeMatcher(x.PreArguments, ctxt), this.PrepareOptionTypeMatcher(true, x.Argument.HasValue ? PrepareTypeMatcher(x.Argument.Value, ctxt) : null), this.PrepareSequenceTypeMatcher(x.PostArguments, ctxt));
        }

        

        /// <summary>
        /// Name and ArgumentList are required; PostFunctions follows them as a plain sequence
        /// matcher, giving the Factory three children.
        /// </summary>
        public virtual IMatcher PrepareCompositeFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCompositeFunction) xP;
            return this.Factory.CreateSqlCompositeFunctionMatcher(this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareTypeMatcher(x.ArgumentList, ctxt), this.PrepareSequenceTypeMatcher(x.PostFunctions, ctxt));
        }

        

        /// <summary>
        /// Same as the composite function but without post-functions, so the Factory receives only
        /// the name and argument-list matchers.
        /// </summary>
        public virtual IMatcher PrepareFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlFunctionExpr) xP;
            return this.Factory.CreateSqlFunctionExprMatcher(this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareTypeMatcher(x.ArgumentList, ctxt));
        }

        

        /// <summary>
        /// XQueryExpression is required, while PassingClause and Returning are optional type
        /// children checked independently. For example, a query with a passing clause but no
        /// returning part prepares the clause and passes null for Returning.
        /// </summary>
        public virtual IMatcher PrepareXmlQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlQuery) xP;
            return this.Factory.CreateSqlXmlQueryMatcher(this.PrepareTypeMatcher(x.XQueryExpression, ctxt), this.PrepareOptionTypeMatcher(true, x.PassingClause.HasValue ? PrepareTypeMatcher(x.PassingClause.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Returning.HasValue ? PrepareTypeMatcher(x.Returning.Value, ctxt) : null));
        }

        

        /// <summary>
        /// The ordinality column carries only its ColumnName, prepared as a type node.
        /// </summary>
        public virtual IMatcher PrepareXmlColumnForOrdinalityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlColumnForOrdinality) xP;
            return this.Factory.CreateSqlXmlColumnForOrdinalityMatcher(this.PrepareTypeMatcher(x.ColumnName, ctxt));
        }

        

        /// <summary>
        /// ColumnList is the only field, and it becomes a single compound sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareXmlColumnsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlColumns) xP;
            return this.Factory.CreateSqlXmlColumnsMatcher(this.PrepareCompoundSequenceTypeMatcher(x.ColumnList, ctxt));
        }

        

        /// <summary>
        /// By and Keyword are optional atoms, so their flag is false, and they are followed by the
        /// required Argument list. Each option is checked on its own, so either may appear without
        /// the other.
        /// </summary>
        public virtual IMatcher PrepareXmlPassingClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlPassingClause) xP;
            return this.Factory.CreateSqlXmlPassingClauseMatcher(this.PrepareOptionTypeMatcher(false, x.By.HasValue ? PrepareAtomValueMatcher(x.By.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, x.Keyword.HasValue ? PrepareAtomValueMatcher(x.Keyword.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(x.Argument, ctxt));
        }

        

        /// <summary>
        /// A passing-clause expression wraps one required Expression child.
        /// </summary>
        public virtual IMatcher PrepareXmlPassingClauseExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlPassingClauseExpr) xP;
            return this.Factory.CreateSqlXmlPassingClauseExprMatcher(this.PrepareTypeMatcher(x.Expression, ctxt));
        }

        

        /// <summary>
        /// ColumnDefinition is required and Element is a compound sequence, passed second.
        /// </summary>
        public virtual IMatcher PrepareXmlRegularColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlRegularColumnDefinition) xP;
            return this.Factory.CreateSqlXmlRegularColumnDefinitionMatcher(this.PrepareTypeMatcher(x.ColumnDefinition, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Element, ctxt));
        }

        

        /// <summary>
        /// Wraps only DefaultClause, so this matcher has one child.
        /// </summary>
        public virtual IMatcher PrepareXmlRegularColumnDefinitionDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlRegularColumnDefinitionDefault) xP;
            return this.Factory.CreateSqlXmlRegularColumnDefinitionDefaultMatcher(this.PrepareTypeMatcher(x.DefaultClause, ctxt));
        }

        

        /// <summary>
        /// The path definition wraps one Expr child, prepared as a type node.
        /// </summary>
        public virtual IMatcher PrepareXmlRegularColumnsDefinitionPathMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlRegularColumnsDefinitionPath) xP;
            return this.Factory.CreateSqlXmlRegularColumnsDefinitionPathMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        

        /// <summary>
        /// Mixes all the helper kinds: an optional namespace type child, an optional Comma atom,
        /// the required Expr and the Options list. The Factory gets these four matchers in that
        /// order.
        /// </summary>
        public virtual IMatcher PrepareXmlTableFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlXmlTableFunction) xP;
            return this.Factory.CreateSqlXmlTableFunctionMatcher(this.PrepareOptionTypeMatcher(true, x.XmlNamespace.HasValue ? PrepareTypeMatcher(x.XmlNamespace.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, x.Comma.HasValue ? PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null), this.PrepareTypeMatcher(x.Expr, ctxt), this.PrepareCompoundSequenceTypeMatcher(x.Options, ctxt));
        }

        

        /// <summary>
        /// From here on, most grant nodes are keyword privileges: the node is cast, no field is
        /// read, and ctxt is never consulted, so the Factory returns a matcher with no child
        /// matchers.
        /// </summary>
        public virtual IMatcher PrepareAlterExternalProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A node of a different type still throws InvalidCastException here, even though no
            // field of x is read afterwards.
            var x = (SqlAlterExternalProcedureGrant) xP;
            return this.Factory.CreateSqlAlterExternalProcedureGrantMatcher();
        }

        public virtual IMatcher PrepareAlterFunctionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlAlterFunctionGrant) xP;
            return this.Factory.CreateSqlAlterFunctionGrantMatcher();
        }

        public virtual IMatcher PrepareAlterProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlAlterProcedureGrant) xP;
            return this.Factory.CreateSqlAlterProcedureGrantMatcher();
        }

        /// <summary>
        /// Authorization grants follow the same argument-free pattern as the other create and drop
        /// grants around it.
        /// </summary>
        public virtual IMatcher PrepareCreateAuthorizationGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateAuthorizationGrant) xP;
            return this.Factory.CreateSqlCreateAuthorizationGrantMatcher();
        }

        public virtual IMatcher PrepareCreateExternalProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateExternalProcedureGrant) xP;
            return this.Factory.CreateSqlCreateExternalProcedureGrantMatcher();
        }

        public virtual IMatcher PrepareCreateFunctionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateFunctionGrant) xP;
            return this.Factory.CreateSqlCreateFunctionGrantMatcher();
        }

        public virtual IMatcher PrepareCreateProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateProcedureGrant) xP;
            return this.Factory.CreateSqlCreateProcedureGrantMatcher();
        }

        public virtual IMatcher PrepareCreateProfileGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateProfileGrant) xP;
            return this.Factory.CreateSqlCreateProfileGrantMatcher();
        }

        public virtual IMatcher PrepareCreateRoleGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateRoleGrant) xP;
            return this.Factory.CreateSqlCreateRoleGrantMatcher();
        }

        public virtual IMatcher PrepareCreateTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateTableGrant) xP;
            return this.Factory.CreateSqlCreateTableGrantMatcher();
        }

        public virtual IMatcher PrepareCreateTriggerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateTriggerGrant) xP;
            return this.Factory.CreateSqlCreateTriggerGrantMatcher();
        }

        public virtual IMatcher PrepareCreateUserGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateUserGrant) xP;
            return this.Factory.CreateSqlCreateUserGrantMatcher();
        }

        public virtual IMatcher PrepareCreateViewGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateViewGrant) xP;
            return this.Factory.CreateSqlCreateViewGrantMatcher();
        }

        /// <summary>
        /// The delete privilege, like the other keyword grants, yields a matcher that has nothing
        /// to compare below the node itself.
        /// </summary>
        public virtual IMatcher PrepareDeleteGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDeleteGrant) xP;
            return this.Factory.CreateSqlDeleteGrantMatcher();
        }

        public virtual IMatcher PrepareDropAuthorizationGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropAuthorizationGrant) xP;
            return this.Factory.CreateSqlDropAuthorizationGrantMatcher();
        }

        public virtual IMatcher PrepareDropFunctionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropFunctionGrant) xP;
            return this.Factory.CreateSqlDropFunctionGrantMatcher();
        }

        public virtual IMatcher PrepareDropGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropGrant) xP;
            return this.Factory.CreateSqlDropGrantMatcher();
        }

        public virtual IMatcher PrepareDropProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropProcedureGrant) xP;
            return this.Factory.CreateSqlDropProcedureGrantMatcher();
        }

        public virtual IMatcher PrepareDropProfileGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropProfileGrant) xP;
            return this.Factory.CreateSqlDropProfileGrantMatcher();
        }

        public virtual IMatcher PrepareDropRoleGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropRoleGrant) xP;
            return this.Factory.CreateSqlDropRoleGrantMatcher();
        }

        public virtual IMatcher PrepareDropTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropTableGrant) xP;
            return this.Factory.CreateSqlDropTableGrantMatcher();
        }

        public virtual IMatcher PrepareDropTriggerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropTriggerGrant) xP;
            return this.Factory.CreateSqlDropTriggerGrantMatcher();
        }

        public virtual IMatcher PrepareDropUserGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropUserGrant) xP;
            return this.Factory.CreateSqlDropUserGrantMatcher();
        }

        public virtual IMatcher PrepareDropViewGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDropViewGrant) xP;
            return this.Factory.CreateSqlDropViewGrantMatcher();
        }

        public virtual IMatcher PrepareExecuteFunctionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlExecuteFunctionGrant) xP;
            return this.Factory.CreateSqlExecuteFunctionGrantMatcher();
        }

        /// <summary>
        /// The plain execute grant is prepared separately from the function and procedure execute
        /// grants, with its own Factory method.
        /// </summary>
        public virtual IMatcher PrepareExecuteGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlExecuteGrant) xP;
            return this.Factory.CreateSqlExecuteGrantMatcher();
        }

        public virtual IMatcher PrepareExecuteProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlExecuteProcedureGrant) xP;
            return this.Factory.CreateSqlExecuteProcedureGrantMatcher();
        }

        /// <summary>
        /// Optional parenthesis atoms sit around a required NameList. Lpar and Rpar are checked
        /// separately, so a tree holding only one of them still gets a matcher, with null passed
        /// for the other.
        /// </summary>
        public virtual IMatcher PrepareGrantedNamesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGrantedNames) xP;
            // Both parenthesis options use flag false because they are atoms, and NameList sits
            // between them in the Factory call.
            return this.Factory.CreateSqlGrantedNamesMatcher(this.PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null), this.PrepareTypeMatcher(x.NameList, ctxt), this.PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null));
        }

        

        /// <summary>
        /// Unlike the keyword grants, this node has children: a required GrantedPrivilege type
        /// child and an optional Names child, prepared only when present.
        /// </summary>
        public virtual IMatcher PrepareGrantedPrivilegeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGrantedPrivilege) xP;
            return this.Factory.CreateSqlGrantedPrivilegeMatcher(this.PrepareTypeMatcher(x.GrantedPrivilege, ctxt), this.PrepareOptionTypeMatcher(true, x.Names.HasValue ? PrepareTypeMatcher(x.Names.Value, ctxt) : null));
        }

        /// <summary>
        /// This node is handled like the other keyword grants: it has no children and makes no use
        /// of ctxt.
        /// </summary>
        public virtual IMatcher PrepareGrantGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGrantGrant) xP;
            return this.Factory.CreateSqlGrantGrantMatcher();
        }

        public virtual IMatcher PrepareIndexGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIndexGrant) xP;
            return this.Factory.CreateSqlIndexGrantMatcher();
        }

        public virtual IMatcher PrepareInsertGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInsertGrant) xP;
            return this.Factory.CreateSqlInsertGrantMatcher();
        }

        public virtual IMatcher PrepareTruncateGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlTruncateGrant) xP;
            return this.Factory.CreateSqlTruncateGrantMatcher();
        }

        public virtual IMatcher PrepareProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlProcedureGrant) xP;
            return this.Factory.CreateSqlProcedureGrantMatcher();
        }

        public virtual IMatcher PrepareReferencesGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlReferencesGrant) xP;
            return this.Factory.CreateSqlReferencesGrantMatcher();
        }

        public virtual IMatcher PrepareSelectGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlSelectGrant) xP;
            return this.Factory.CreateSqlSelectGrantMatcher();
        }

        

        /// <summary>
        /// These methods are virtual, so a derived processor can replace the preparation of a
        /// single node type without touching the rest; this one returns the Factory's table-grant
        /// matcher with no children.
        /// </summary>
        public virtual IMatcher PrepareTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlTableGrant) xP;
            return this.Factory.CreateSqlTableGrantMatcher();
        }


        #endregion //Interface Processors
    }
}
