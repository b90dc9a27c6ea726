/*
 * Holds two static sets of AST node type names that the assessment counts as functionally
 * equivalent, one for SQL and AnsiSql nodes and one for script nodes. The names come from nameof,
 * so each entry is the short class name with no namespace. PgAssessmentConfig.IsNodeSupported
 * looks up a node's runtime type name in both sets, so any type with a matching short name counts,
 * whatever its namespace.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public class PgFunctionalEquivalentNodes
{
    /// <summary>
    /// Queried with Contains by PgAssessmentConfig.IsNodeSupported before it asks the base
    /// configuration or the translation rules. Adding a nameof entry here marks that node type as
    /// supported.
    /// </summary>
    public static ISet<string> PgToSql = new HashSet<string>() {
        nameof(Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint),
        nameof(Miberia.Pg.Sql.Ast.PgAlterTableActionElement),
        nameof(Miberia.Pg.Sql.Ast.PgAlterTableStatement),
        nameof(Miberia.Pg.Sql.Ast.PgColumnConstraintDeferrable),
        nameof(Miberia.Pg.Sql.Ast.PgColumnConstraintInitially),
        nameof(Miberia.Pg.Sql.Ast.PgCommentOnObject),
        nameof(Miberia.Pg.Sql.Ast.PgCompoundStat),
        nameof(Miberia.Pg.Sql.Ast.PgDelete),
        nameof(Miberia.Pg.Sql.Ast.PgIncludeParameter),
        nameof(Miberia.Pg.Sql.Ast.PgLikePredicate),
        nameof(Miberia.AnsiSql.AST.SqlMod),
        nameof(Miberia.Pg.Sql.Ast.PgNotValid),
        nameof(Miberia.Pg.Sql.Ast.PgOnExpression),
        nameof(Miberia.Pg.Sql.Ast.PgParameterDeclarationValue),
        nameof(Miberia.Pg.Sql.Ast.PgRaiseStat),
        nameof(Miberia.Pg.Sql.Ast.PgReference),
        nameof(Miberia.Pg.Sql.Ast.PgSetClause),
        nameof(Miberia.Pg.Sql.Ast.PgSetQuantifierDistinct),
        nameof(Miberia.Pg.Sql.Ast.PgSimpleDataType),
        nameof(Miberia.Pg.Sql.Ast.PgStat),
        nameof(Miberia.Pg.Sql.Ast.PgTimestampLiteral),
        nameof(Miberia.Pg.Sql.Ast.PgUsingParameter),
        nameof(Miberia.Pg.Sql.Ast.PgValuesQuery),
        nameof(Miberia.Pg.Sql.Ast.PgWithParameter),
        nameof(Miberia.AnsiSql.AST.SqlAbsoluteReference),
        nameof(Miberia.AnsiSql.AST.SqlFetchAll),
        nameof(Miberia.AnsiSql.AST.SqlFetchFirst),
        nameof(Miberia.AnsiSql.AST.SqlFetchLast),
        nameof(Miberia.AnsiSql.AST.SqlFetchNext),
        nameof(Miberia.AnsiSql.AST.SqlFetchPrior),
        nameof(Miberia.AnsiSql.AST.SqlFetchReference),
        nameof(Miberia.AnsiSql.AST.SqlOutParameterMode),
        nameof(Miberia.AnsiSql.AST.SqlRelativeReference),
        nameof(Miberia.AnsiSql.AST.SqlSequenceGeneratorStartWithOption),
        nameof(Miberia.AnsiSql.AST.SqlSimpleValueSpecificationKeyword),
        nameof(Miberia.AnsiSql.AST.SqlSimpleValueSpecificationLiteral),
        nameof(Miberia.AnsiSql.AST.SqlUserDefinedType),
};
}

public class PgsFunctionalEquivalentNodes
{
    /// <summary>
    /// Script-level node names, checked alongside PgToSql. A node counts as supported if its name
    /// is in either set.
    /// </summary>
    public static ISet<string> PgsToSql = new HashSet<string>() {
        nameof(Miberia.Pg.Script.Ast.PgsEmtpyStat),
        nameof(Miberia.Pg.Script.Ast.PgsStatWithTermination),
        nameof(Miberia.Pg.Script.Ast.PgsUnit),
};
}
