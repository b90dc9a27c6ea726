using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Decides whether a value expression exactly reproduces a fork column -- case 2 (GROUP BY / ORDER BY 2 / UNION) and the VALUES-local case 3 -- governed by the dialect's value mappings, straight or via join/semijoin correspondence, plus the case 3.5 join-key safety condition.
/// Evaluates a classified value or predicate expression (literal, column, arithmetic, comparison, BETWEEN, IN, LIKE, logical operators, or a bare NULL), chaining through relations built from SELECT ... INTO targets over valued sources; otherwise Unclassifiable (function-valued) or Unbound (column origin not bound to the queue's table instance).
/// </summary>
    /// <remarks>
    /// Every value expression in the statement is classified at once: exactly one literal followed by column, arithmetic, reference, or existence tests is Literal; exactly one column reference followed by arithmetic or reference tests is Column; otherwise it is a combination or otherwise non-literal expression. A standalone NULL reads as no found literal to class Literal instead. Function-valued expressions (RAND(), CURRENT_TIMESTAMP, UDF calls) and column origins not bound to the queue's table instance are carved out to Unclassifiable and Unbound rather than pinned as Column. Only Literal groups are recorded as candidate columns.
    /// </remarks>
public interface IValueExpressionClassifier
{
    /// <summary>
    /// Classifies a set of co-referenced value expressions -- one statement's cells together -- with no chained relations.
    /// </summary>
    ClassifiedValue Classify(IReadOnlyList<SqlExpr> values, PreConversionAssessmentContext ctx);

    /// <summary>
    /// Classifies a target assignment's source expression, chaining through the statement's slice-function quarantines (a genuine literal → Literal; an unaccepted density-1 slice-idiom source → Column; otherwise, a non-literal expression, function-valued expression, or column origin not bound to the queue's table instance).
    /// </summary>
    ClassifiedValue ClassifyAssigned(SqlExpr value, bool readsQuery, PreConversionAssessmentContext ctx);

    /// <summary>
    /// Classifies a fork branch's valued sub-statement single-cell target (SELECT ... INTO target) for relation-forward chaining: a literal → Literal; an unaccepted density-1 slice idiom over a single relation column → Column; otherwise (function-valued, escaped column, aggregate, set operation) → Unclassifiable / Unbound.
    /// </summary>
    ClassifiedValue ClassifyForEvaluation(SqlExpr value, PreConversionAssessmentContext ctx);

    /// <summary>
    /// True for a bare NULL literal -- recorded as a null operand for testbed seeding and constraint mining.
    /// </summary>
    bool IsLiteral(SqlExpr value);

    /// <summary>
    /// True for function-valued expressions (RAND(), CURRENT_TIMESTAMP, niladic standards, UDF calls) that IsLiteral carves as non-literal -- present-but-unvaluable operands feed the incidence denominator and the statement's virtual tautology, never the vocabulary.
    /// </summary>
    bool IsFunctionValued(SqlExpr value);

    /// <summary>
    /// Builds the operand list for a branch outcome predicate, mirroring the case-2 virtual-predicate shapes: straight columns, mapped string functions via substitution patterns, and join-correspondent columns read through their correspondent tables keep one-table form; everything else falls back to full OriginPredicate nodes -- so the branch predicate's operand count IS the testbed instances it needs.
    /// </summary>
    IReadOnlyList<ValueNode> BuildOperands(IReadOnlyList<SqlExpr> operands, PreConversionAssessmentContext ctx);
}
