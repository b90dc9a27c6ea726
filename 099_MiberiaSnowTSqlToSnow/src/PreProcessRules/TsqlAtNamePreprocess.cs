/*
 * Tags each T-SQL @name reference, in priority order, as a table variable, a table-valued
 * parameter or a user-defined type variable, using the preprocessing context's lookups. For a
 * table-valued parameter read as a plain table factor, it walks up the ancestor chain to the
 * enclosing select body and any natural-qualified or cross joins in between. It then feeds the
 * join conditions, select list and non-FROM clauses through a collector that keeps columns
 * qualified by the factor's correlation name or, when the factor is the only source, unqualified
 * ones. The resulting names are stored on the reference and merged into the matching procedure or
 * function parameter, unless a flag or scope check rules the inference out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Marks <c>@name</c> references as table variables, table-valued parameters or user-defined
/// type variables. For a table-valued parameter read as a table factor, the columns the
/// enclosing query attributes to it are collected and recorded on the reference and on the
/// declaring parameter (see <see cref="TSqlDecorations.GetTableValuedParameterInferredColumnNames"/>).
/// A star expansion, a column qualified by the parameter name, or a column that cannot be
/// attributed leaves the inference out.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TsqlAtNamePreprocess : BaseSearchAstDelegate<TSqlAtName, TSqlPreProcessContext>
{
    /// <summary>
    /// Collects the column names a query attributes to one table-valued parameter reference and
    /// notes what makes that attribution unreliable.
    /// </summary>
    private sealed class InferredColumnCollector
    {
        private readonly string? alias;
        private readonly string canonicalParameterName;
        private readonly string canonicalBracketedParameterName;
        /// <summary>
        /// True when the body reads from more than one source or through joins; it makes a
        /// qualified asterisk count as a star only if its qualifier points at this parameter.
        /// </summary>
        private readonly bool besideOtherSources;

        /// <summary>
        /// Attributed column names in first-seen order; AddColumnName skips case-insensitive
        /// repeats.
        /// </summary>
        public List<string> Names { get; } = new();

        public InferredColumnCollector(string? alias, string parameterName, bool besideOtherSources)
        {
            this.alias = alias;
            canonicalParameterName = NameComparer.Canonicalize(parameterName);
            canonicalBracketedParameterName = NameComparer.Canonicalize("[" + parameterName + "]");
            this.besideOtherSources = besideOtherSources;
        }

        public bool HasStar { get; private set; }

        /// <summary>
        /// Set when a bare column was accepted because the parameter was the only source; the
        /// caller then checks whether an outer scope could claim it instead.
        /// </summary>
        public bool HasUnqualifiedColumnName { get; private set; }

        /// <summary>
        /// Set when a bare column appears where several sources exist, so the column cannot be tied
        /// to this parameter.
        /// </summary>
        public bool HasUnattributedName { get; private set; }

        public bool HasParameterNameQualifier { get; private set; }

        /// <summary>
        /// Stops at the first star so that no further names are gathered once HasStar makes the
        /// result unusable.
        /// </summary>
        public void CollectFromSelectList(SqlSelectBody body, bool requireQualifier)
        {
            foreach (var column in body.Columns)
            {
                if (IsStar(column))
                {
                    HasStar = true;
                    return;
                }
                CollectFromExpression(column, requireQualifier);
            }
        }

        public void CollectFromBodyClauses(SqlSelectBody body, bool requireQualifier)
        {
            foreach (var clause in body.SelectBodyClauses)
            {
                // The FROM clause holds table sources, including the parameter factor itself, not
                // column references, so it is not scanned.
                if (clause is SqlFromClause)
                {
                    continue;
                }
                CollectFromAst(clause, requireQualifier);
            }
        }

        /// <summary>
        /// Aliased expressions are unwrapped so only the underlying expression is read, and
        /// functions contribute only their arguments, so a function's own name never becomes a
        /// column. Any other expression is walked child by child.
        /// </summary>
        public void CollectFromExpression(SqlExpr? expr, bool requireQualifier)
        {
            if (expr is null)
            {
                return;
            }
            if (expr is SqlExprAliasBase aliased)
            {
                CollectFromExpression(aliased.Expr, requireQualifier);
                return;
            }
            if (expr is SqlFunctionExpr fn)
            {
                CollectFromAst(fn.ArgumentList, requireQualifier);
                return;
            }
            if (expr is SqlExprName name)
            {
                AddColumnName(name, requireQualifier);
                return;
            }
            CollectFromAst(expr, requireQualifier);
        }

        private void CollectFromAst(SqlCompound? node, bool requireQualifier)
        {
            if (node is null)
            {
                return;
            }
            foreach (var child in node.Children(false))
            {
                if (child is SqlExpr expr)
                {
                    CollectFromExpression(expr, requireQualifier);
                }
                else if (child is SqlCompound compound)
                {
                    CollectFromAst(compound, requireQualifier);
                }
            }
        }

        /// <summary>
        /// Splits on the last dot: for o.dbo.x, qualifier is o.dbo and column is x. Names with no
        /// dot are either variables, which are ignored, or bare columns, which are handled
        /// according to requireQualifier.
        /// </summary>
        private void AddColumnName(SqlExprName name, bool requireQualifier)
        {
            var full = name.GetName(NameFormat.WithoutDelimiters);
            if (string.IsNullOrEmpty(full) || full == "*")
            {
                return;
            }
            var dot = full.LastIndexOf('.');
            if (dot < 0)
            {
                // A dotless @name is a variable, not a column of the parameter.
                if (name is TSqlAtNameExpr || full.StartsWith('@'))
                {
                    return;
                }
                // With several sources a bare column cannot be assigned, so it is flagged instead
                // of collected.
                if (requireQualifier)
                {
                    HasUnattributedName = true;
                    return;
                }
                HasUnqualifiedColumnName = true;
                if (!ContainsName(Names, full))
                {
                    Names.Add(full);
                }
                return;
            }
            var qualifier = full[..dot];
            var columnName = full[(dot + 1)..];
            // A column written as @TVP.Col is flagged rather than collected, and the caller then
            // drops the whole inference.
            if (NamesParameter(qualifier))
            {
                HasParameterNameQualifier = true;
                return;
            }
            // A qualifier naming another source, such as o.Id when the alias is t, is skipped
            // without setting any flag.
            if (MatchesQualifier(qualifier) && !ContainsName(Names, columnName))
            {
                Names.Add(columnName);
            }
        }

        /// <summary>
        /// Whether the qualifier is the correlation name given to the reference, or the
        /// parameter name itself (plain or bracketed).
        /// </summary>
        private bool MatchesQualifier(string qualifier)
        {
            if (alias is not null)
            {
                var canonicalQualifier = NameComparer.Canonicalize(qualifier);
                if (canonicalQualifier is { Length: > 0 } && string.Equals(canonicalQualifier, NameComparer.Canonicalize(alias), StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return NamesParameter(qualifier);
        }

        private bool NamesParameter(string qualifier)
        {
            // An empty canonical qualifier never matches, so an empty canonical parameter name
            // cannot produce a match.
            var canonicalQualifier = NameComparer.Canonicalize(qualifier);
            return canonicalQualifier.Length > 0
                && (string.Equals(canonicalQualifier, canonicalParameterName, StringComparison.Ordinal)
                    || string.Equals(canonicalQualifier, canonicalBracketedParameterName, StringComparison.Ordinal));
        }

        /// <summary>
        /// Looks through a column alias before testing for a qualified asterisk, a bare * name, or
        /// a node reporting HasAsterisk.
        /// </summary>
        private bool IsStar(SqlExpr column)
        {
            SqlExpr target = column;
            if (column is SqlExprAliasBase aliased)
            {
                target = aliased.Expr;
            }
            if (target is SqlQualifiedAsterisk qualifiedAsterisk)
            {
                var qualifier = AsteriskQualifier(qualifiedAsterisk);
                // A qualified asterisk counts as a star when its qualifier is missing, when the
                // parameter is the sole source, or when it names this parameter. In FROM Orders o
                // JOIN @TVP t, o.* is not a star, but t.* is.
                return string.IsNullOrEmpty(qualifier) || !besideOtherSources || MatchesQualifier(qualifier);
            }
            if (target is SqlExprName bare && bare.GetName(NameFormat.WithoutDelimiters) == "*")
            {
                return true;
            }
            if (target is ISqlSelectAllColumns all && all.HasAsterisk)
            {
                return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Checks are tried in order, so a reference that the context reports as a table variable is
    /// never also marked as a table-valued parameter.
    /// </summary>
    protected override void Visit(TSqlAtName node, TSqlPreProcessContext ctx)
    {
        if (ctx.IsTableVariableReference(node))
        {
            TSqlDecorations.MarkAsTableVariableReference(node, ctx);
        }
        else if (ctx.IsTableValuedParameterReference(node))
        {
            TSqlDecorations.MarkAsTableValuedParameterReference(node, ctx.ItemInstance);
            if (ctx.TryGetTableValuedParameterDeclaredType(node, out var typeName))
            {
                TSqlDecorations.SetTableValuedParameterDeclaredTypeName(node, ctx.ItemInstance, typeName);
            }
            RecordInferredColumnsFromTableFactor(node, ctx);
        }
        else if (ctx.IsUserDefinedTypeVariableReference(node))
        {
            TSqlDecorations.MarkAsUserDefinedTypeVariableReference(node, ctx);
        }
        base.Visit(node, ctx);
    }

    /// <summary>
    /// When the reference is a table factor without arguments (<c>FROM @TVP [AS] name</c>),
    /// collect the columns the enclosing select body and its join conditions attribute to it
    /// through its correlation name (or its own name) - unless the body expands a star, names
    /// the parameter itself as a qualifier, or yields no attributable column.
    /// </summary>
    private void RecordInferredColumnsFromTableFactor(TSqlAtName node, TSqlPreProcessContext ctx)
    {
        TSqlVariableFactor? factor = null;
        SqlSelectBody? enclosingBody = null;
        List<SqlJoinedTable> conditionJoins = new();
        List<Compound> joinLinks = new();
        bool hasOutsideScope = true;
        // The nearest parent must be the variable factor; otherwise the reference is not being
        // read as a table and nothing is inferred.
        foreach (var ancestor in ctx.GetParents())
        {
            if (factor is null)
            {
                if (ancestor is not TSqlVariableFactor variableFactor)
                {
                    return;
                }
                factor = variableFactor;
                continue;
            }
            // Ancestors above the enclosing select body are kept for the later outer-scope check.
            if (enclosingBody is not null)
            {
                joinLinks.Add(ancestor);
                continue;
            }
            switch (ancestor)
            {
                case SqlSelectBody body:
                    enclosingBody = body;
                    break;
                case SqlJoinedTable join:
                    conditionJoins.Add(join);
                    break;
                case SqlJoinElement:
                case SqlFromClause:
                    break;
                // Any other node between the factor and the body shows an unexpected shape, which
                // later blocks an empty result from being accepted.
                default:
                    hasOutsideScope = false;
                    break;
            }
        }

        // A factor with arguments is treated as a call rather than a table read, and any join kind
        // other than natural-qualified or cross join ends the inference.
        if (factor is null || factor.ArgumentList.HasValue || !AreConditionJoins(conditionJoins))
        {
            return;
        }

        // FROM @TVP t alone gives false; FROM @TVP t JOIN Orders o ON ..., or FROM @TVP t, Orders
        // o, gives true, so bare columns then count as unattributed.
        var multipartSource = conditionJoins.Count > 0 || (enclosingBody?.FromClause?.Tables?.Count ?? 0) > 1;
        var collector = new InferredColumnCollector(CorrelationName(factor), node.GetName(NameFormat.WithDelimitersIfNeeded), multipartSource);
        foreach (var join in conditionJoins)
        {
            // Join conditions always require a qualifier, because they compare at least two
            // sources.
            collector.CollectFromExpression(join.GetJoinCondition(), requireQualifier: true);
        }
        if (enclosingBody is not null)
        {
            collector.CollectFromSelectList(enclosingBody, requireQualifier: multipartSource);
            collector.CollectFromBodyClauses(enclosingBody, requireQualifier: multipartSource);
        }
        // True whenever the collector found no names; this is accepted only when a body was
        // reached through expected nodes.
        var noFromClause = collector.Names.Count == 0;
        // Inference is dropped on a star, on a column qualified by the parameter name, on a name
        // that could not be attributed, on an empty result when the structure is unexpected, or
        // when an unqualified column might bind to a table of an enclosing scope.
        if (collector.HasStar
            || collector.HasParameterNameQualifier
            || collector.HasUnattributedName
            || (noFromClause && (enclosingBody is null || !hasOutsideScope))
            || (collector.HasUnqualifiedColumnName && enclosingBody is not null && CanSeeEnclosingTableSources(enclosingBody, joinLinks)))
        {
            return;
        }
        // Example: SELECT t.Id, t.Name FROM @TVP AS t records [Id, Name] on the reference.
        var names = collector.Names;
        Deduplicate(names);
        TSqlDecorations.SetTableValuedParameterInferredColumnNames(node, ctx.ItemInstance, names);
        // The parameter lookup is by name, so a reference outside any CREATE PROCEDURE or FUNCTION
        // still keeps its own decoration.
        var parameter = FindParameter(node, ctx);
        if (parameter is not null)
        {
            MergeInferredColumnNames(parameter, ctx.ItemInstance, names);
        }
    }

    /// <summary>
    /// Whether an unqualified column of <paramref name="readBody"/> could resolve against a table
    /// source of an enclosing scope: an enclosing select body whose <c>FROM</c> clause lists
    /// tables, an unshielded join, or a DML statement other than an insert.
    /// </summary>
    private static bool CanSeeEnclosingTableSources(SqlSelectBody readBody, List<Compound> ancestors)
    {
        // scopes holds the nodes already climbed through, so an outer body or join can tell
        // whether the read body sits inside its FROM clause or its operands.
        var scopes = new List<Compound>(1) { readBody };
        foreach (var ancestor in ancestors)
        {
            switch (ancestor)
            {
                case SqlSelectBody body:
                    // Reached through this body's FROM clause, as a derived table, so sibling
                    // sources are out of reach and the walk continues outward.
                    if (Contains(scopes, body.FromClause))
                    {
                        scopes.Add(body);
                        break;
                    }
                    // Reached through another clause, such as WHERE or the select list, so a bare
                    // column may bind to any table this body lists.
                    var declared = body.FromClause;
                    if (declared is not null && declared.Tables is not null && declared.Tables.Count > 0)
                    {
                        return true;
                    }
                    scopes.Add(body);
                    break;
                case SqlJoinedTable joined:
                    // Reached through a join operand rather than its condition. Any other path,
                    // such as a subquery in ON, can see both operands.
                    if (IsShieldedJoinOperand(joined, scopes))
                    {
                        scopes.Add(joined);
                        break;
                    }
                    return true;
                case ISqlQuery:
                    scopes.Add(ancestor);
                    break;
                case SqlStat stat:
                    // The walk stops at the first statement. An update or delete can expose its
                    // target to bare columns, while an insert is treated as not doing so.
                    return stat is ISqlDml and not SqlInsertStatement;
                default:
                    scopes.Add(ancestor);
                    break;
            }
        }
        return false;
    }

    private static bool AreConditionJoins(List<SqlJoinedTable> joins)
    {
        foreach (var join in joins)
        {
            // An empty list passes, so a factor with no joins between it and the body is accepted.
            if (join.Join is not (SqlNaturalQualifiedJoin or SqlCrossJoin))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Whether one of the join's operands is among the nodes already walked in <paramref name="below"/>.
    /// </summary>
    private static bool IsShieldedJoinOperand(SqlJoinedTable joined, List<Compound> below)
    {
        if (Contains(below, joined.TableReference))
        {
            return true;
        }
        // The second operand counts only for the two join kinds that carry one.
        return joined.Join is SqlNaturalQualifiedJoin or SqlCrossJoin && joined.Join.TableReference2.HasValue && Contains(below, joined.Join.TableReference2.Value);
    }

    private static bool Contains(List<Compound> nodes, ICompound? candidate)
    {
        if (candidate is null)
        {
            return false;
        }
        foreach (var node in nodes)
        {
            // Identity comparison: the test asks whether this exact node lies on the walked path,
            // not whether it is an equal node.
            if (ReferenceEquals(node, candidate))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks outward and returns the first CREATE PROCEDURE or CREATE FUNCTION parameter whose
    /// undelimited name matches case-insensitively, so the nearest declaring routine wins.
    /// </summary>
    private static TSqlProcedureParameter? FindParameter(TSqlAtName node, TSqlPreProcessContext ctx)
    {
        var reference = node.GetName(NameFormat.WithoutDelimiters);
        foreach (var ancestor in ctx.GetParents())
        {
            var parameters = ancestor switch
            {
                SqlCreateProcedure { ParameterList.HasValue: true } procedure => procedure.ParameterList.Value,
                SqlCreateFunction { ParameterList.HasValue: true } function => function.ParameterList.Value,
                _ => null,
            };
            if (parameters is not null)
            {
                foreach (var declared in parameters.ParametersDeclarionList)
                {
                    if (declared is TSqlProcedureParameter procedureParameter
                        && declared.Name.HasValue
                        && string.Equals(declared.Name.Value.GetName(NameFormat.WithoutDelimiters), reference, StringComparison.OrdinalIgnoreCase))
                    {
                        return procedureParameter;
                    }
                }
            }
        }
        return null;
    }

    private static void MergeInferredColumnNames(TSqlProcedureParameter parameter, IDecorable instance, List<string> names)
    {
        var existing = TSqlDecorations.GetTableValuedParameterInferredColumnNames(parameter, instance);
        if (existing is null)
        {
            // A copy is stored so that later merges into the parameter do not change the list
            // already set on this reference.
            TSqlDecorations.SetTableValuedParameterInferredColumnNames(parameter, instance, names.ToList());
            return;
        }
        // Each additional reference adds only names not yet present, so the parameter ends up with
        // the union across its reads.
        foreach (var name in names)
        {
            if (!ContainsName(existing, name))
            {
                existing.Add(name);
            }
        }
    }

    private static string? AsteriskQualifier(SqlQualifiedAsterisk asterisk)
    {
        // Returns null when neither form gives a name, and IsStar then treats the asterisk as
        // unqualified.
        if (asterisk.QualifiedAsterisk.HasValue1)
        {
            return asterisk.ReferencedTable;
        }
        if (asterisk.QualifiedAsterisk.HasValue2 && asterisk.QualifiedAsterisk.Value2.ValueExpressionPrimary is SqlExprName qualifierNode)
        {
            return qualifierNode.GetName(NameFormat.WithoutDelimiters);
        }
        return null;
    }

    /// <summary>
    /// The correlation name (<c>FROM @TVP [AS] alias</c>) the parser recorded for the table
    /// factor, if it gave one.
    /// </summary>
    private static string? CorrelationName(TSqlVariableFactor factor)
    {
        if (factor.GetOption<SqlAsCorrelationName>() is { CorrelationName: { HasValue: true } correlationName })
        {
            return correlationName.Value.GetName(NameFormat.WithDelimitersIfNeeded);
        }
        return null;
    }

    /// <summary>
    /// Compares identifiers through their canonical form.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

    /// <summary>
    /// Removes names that repeat case-insensitively, keeping the first occurrence.
    /// </summary>
    private static void Deduplicate(List<string> names)
    {
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Walking from the end, a later copy enters the set first and the earlier repeats are
        // removed; [Id, Name, ID] becomes [Name, ID].
        for (var i = names.Count - 1; i >= 0; i--)
        {
            if (!seen.Add(names[i]))
            {
                names.RemoveAt(i);
            }
        }
    }

    private static bool ContainsName(List<string> names, string candidate)
    {
        foreach (var name in names)
        {
            if (string.Equals(name, candidate, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }
}
