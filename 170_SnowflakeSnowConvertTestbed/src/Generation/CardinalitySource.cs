using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The size clauses each branch carries, re-keyed by the table they constrain. A filtered VIEW whose filter columns all name one relation becomes an AtLeast clause on that relation;
/// every other branch contributes its comparisons of a COUNT against an integer literal.
/// </summary>
internal sealed class CardinalitySource
{
    private readonly double _viewFilterRowShare;
    private readonly Dictionary<string,List<(IReadOnlyList<string> Path, TableCardinalityPlan Plan)>> _byTableKey=new(StringComparer.OrdinalIgnoreCase);

    public CardinalitySource(TestbedState state,ParameterValueResolver parameters,double viewFilterRowShare=0.7)
    {
        _viewFilterRowShare=viewFilterRowShare;
        var wheres=new List<(ExprState Tree,string Text,string BranchId)>();
        // View filters are lifted first and only the remaining predicates are scanned for COUNT
        // comparisons afterwards, so a branch contributes through one route or the other, never
        // both.
        foreach (var source in state.GetObjects().OfType<ITestbedBranchSource>())
            foreach (var branch in source.Branches)
                if (branch.Predicate is {} tree)
                {
                    var branchId=source.BranchGlobalId(branch.BranchId);
                    if (!TryCollectViewFilter(source,branch,tree,branchId,parameters))
                        wheres.Add((tree,branch.PredicateText,branchId));
                }
        foreach (var (tree,text,branchId) in wheres)
            Collect(tree,text,branchId,parameters);
    }

    /// <summary>Size clauses that constrain <paramref name="table"/>, keyed by the table's last part and matched on the qualified name's suffix.</summary>
    public IReadOnlyList<TableCardinalityPlan> ForTable(TestbedTableState table)
    {
        // Plans are stored by last part only, so `a.t` and `b.t` share a bucket; the suffix match
        // below keeps only the paths that agree with the table's qualified name.
        if (!_byTableKey.TryGetValue(BranchAtomBinder.LastSegment(table.Object),out var plans))
            return Array.Empty<TableCardinalityPlan>();
        var tableParts=IdentifierNormalizer.SplitQualifiedName(table.Object);
        return [..plans.Where(p =>IdentifierNormalizer.SameTableBySuffix(p.Path,tableParts)).Select(p =>p.Plan)];
    }

    /// Literals of the plain equality/IN filters on a table's Zero clauses, by column.
    public IReadOnlyDictionary<string,IReadOnlyList<string>> ZeroGateLiterals(TestbedTableState table)
    {
        var gates=new Dictionary<string,List<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var plan in ForTable(table))
        {
            // Only Zero clauses whose filter is a single comparison are considered; and/or filters
            // and unfiltered Zero clauses yield no gate literals.
            if (plan.Mode!=CardinalityMode.Zero||plan.Filter is not {} filter||filter.GetCategory()!=ExprCategory.Comparison)
                continue;
            var atom=ExprAtoms.View(filter);
            // Only a one-column equality or IN on literals names exact values to keep out of the
            // table; ranges and parameter-bound atoms are skipped.
            if (!atom.IsPlain||atom.Columns.Count!=1||atom.Values.Count==0||atom.Parameters.Count>0||atom.Operator is not ("="or"=="or"IN"))
                continue;
            if (!gates.TryGetValue(atom.Columns[0],out var literals))
                gates[atom.Columns[0]]=literals=new List<string>();
            literals.AddRange(atom.Values);
        }
        return gates.ToDictionary(entry =>entry.Key,entry =>(IReadOnlyList<string>)entry.Value,StringComparer.OrdinalIgnoreCase);
    }

    /// A filtered VIEW whose filter columns all name one relation: the resolved filter becomes an AtLeast clause keyed by that relation and carrying the view's row share.
    private bool TryCollectViewFilter(ITestbedBranchSource source,ProcedureBranchState branch,ExprState predicate,string branchId,ParameterValueResolver parameters)
    {
        // A non-positive row share disables view lifting, so every VIEW filter then falls through
        // to the COUNT scan below.
        if (_viewFilterRowShare<=0||!string.Equals(source.ObjectType,"VIEW",StringComparison.OrdinalIgnoreCase)||!string.Equals(branch.ConstructKind,"WHERE_FILTER",StringComparison.OrdinalIgnoreCase))
            return false;
        var columnTables=branch.Columns.Select(column =>BranchAtomBinder.LastSegment(column.Table)).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        // Clauses whose filter columns name no relation or several relations, or whose filter does
        // not fully resolve, are not lifted and fall back to the COUNT scan.
        if (columnTables is not [ {Length: >0} viewName]||ResolveFilter(predicate,parameters) is not {} filter)
            return false;
        // The most fully qualified reference to the relation is the path the plan binds by.
        var bases=branch.Columns.Select(column =>IdentifierNormalizer.SplitQualifiedName(column.Table)).ToList();
        // MaxBy keeps the first path with the most parts, so `db.s.t` wins over `t` when both
        // reference the relation.
        if (bases.MaxBy(parts =>parts.Count) is not {} table)
            return false;
        PlansFor(viewName).Add(new(table,new TableCardinalityPlan(CardinalityMode.AtLeast,1,filter,branch.PredicateText,branchId,_viewFilterRowShare,source.Object)));
        return true;
    }

    private void Collect(ExprState node,string predicateText,string branchId,ParameterValueResolver parameters)
    {
        // Both arms of an and/or are walked, so every COUNT comparison anywhere in the predicate
        // yields a clause, even under an OR where only one arm must hold.
        if (node.Op is "and"or"or")
        {
            foreach (var arm in node.Args ?? Array.Empty<ExprState>())
                Collect(arm,predicateText,branchId,parameters);
            return;
        }
        if (!TryReadCardinality(node,out var count,out var op,out var operand)
            || count.Table is not {Length: >0} table
            || !TryMode(op,operand,out var mode,out var requiredRows))
            return;
        // A GROUP BY makes COUNT(*) count groups of a derived
        // relation, not rows of the table (`EXISTS (SELECT 1 FROM t GROUP BY c
        // HAVING COUNT(*) = 1)` counts distinct c values), so an
        // emptiness clause over it is not kept.
        IReadOnlyList<string>? groupBy=count.GroupBy is {Count:>0}
            ?[..count.GroupBy.Select(BranchAtomBinder.LastSegment)]
            :null;
        if (groupBy is not null&&mode==CardinalityMode.Zero)
            return;
        var args=count.Args;
        ExprState? filter;
        // A COUNT with one argument carries a filter; if that filter cannot be resolved, the
        // clause is dropped rather than applied to all rows.
        if (args is {Count:1}&&args[0] is {} raw)
        {
            if (ResolveFilter(raw,parameters) is not {} resolved)
                return;
            filter=resolved;
        }
        else if (mode==CardinalityMode.Zero)
            filter=null;
        else
            return;
        PlansFor(table).Add(new(
            IdentifierNormalizer.SplitQualifiedName(table),
            new(mode,requiredRows,filter,predicateText,branchId,GroupBy:groupBy)));
    }

    private List<(IReadOnlyList<string> Path,TableCardinalityPlan Plan)> PlansFor(string table)
    {
        var key=BranchAtomBinder.LastSegment(table);
        if (!_byTableKey.TryGetValue(key,out var plans))
            _byTableKey[key]=plans=new();
        return plans;
    }

    /// <summary>Reads a comparison of a COUNT against an integer literal, oriented so that the count stands on the left of <paramref name="op"/>.</summary>
    private static bool TryReadCardinality(ExprState node,out ExprState count,out string op,out long operand)
    {
        count=node;
        op=string.Empty;
        operand=0;
        // Only binary comparisons of a COUNT against a literal that parses as a long are read;
        // COUNT against a column or a parameter yields nothing.
        if (node.GetCategory()!=ExprCategory.Comparison||node.Args is not {Count:2} args||args[0] is not {} left||args[1] is not {} right)
            return false;
        if (left.Op=="count"&&right.Op=="lit"&&long.TryParse(right.Literal,out operand))
        {
            count=left;
            op=PredicateOperators.Normalize(node.Op);
            return true;
        }
        if (right.Op=="count"&&left.Op=="lit"&&long.TryParse(left.Literal,out operand))
        {
            count=right;
            // The literal stood on the left, so the operator is mirrored: `5 < COUNT(*)` is read
            // as `COUNT(*) > 5`.
            op=Flip(PredicateOperators.Normalize(node.Op));
            return true;
        }
        return false;
    }

    /// <returns>`false` when the comparison sets no row bound the generator can realize.</returns>
    private static bool TryMode(string op,long operand,out CardinalityMode mode,out int requiredRows)
    {
        mode=CardinalityMode.AtLeast;
        requiredRows=0;
        switch (op)
        {
            case ">":
                // `COUNT > 2` needs 3 rows; a negative operand such as `COUNT > -4` still asks for
                // at least 1.
                requiredRows=(int)Math.Max(1,operand+1); return true;
            case ">=":
                if (operand<1) return false; //count>=0 is a tautology, no constraint
                requiredRows=(int)operand; return true;
            case "==" or "=":
                if (operand==0) { mode=CardinalityMode.Zero; return true; }
                // `COUNT = 3` becomes AtLeast 3, so the exact count is not enforced as an upper
                // bound.
                requiredRows=(int)operand; return true;
            case "<>" or "!=":
                // Only `COUNT <> 0` maps to a row bound (at least 1); `COUNT <> 5` cannot be met
                // by a lower bound alone.
                if (operand!=0) return false;
                requiredRows=1; return true;
            // `COUNT < 1` and `COUNT <= 0` are met only by an empty set; larger upper bounds are
            // not realized.
            case "<" when operand<=1:
            case "<=" when operand==0:
                mode=CardinalityMode.Zero;
                return true;
        }
        return false;
    }

    /// A filter with its columns reduced to their last part and its parameters to their resolved literals; null when any argument is something else or a parameter does not resolve.
    private static ExprState? ResolveFilter(ExprState node,ParameterValueResolver parameters)
    {
        if (node.Op is "and"or"or")
        {
            var arms=new List<ExprState>();
            foreach (var arm in node.Args ?? Array.Empty<ExprState>())
            {
                if (ResolveFilter(arm,parameters) is not {} resolved)
                    return null;
                arms.Add(resolved);
            }
            // Each arm is resolved recursively, and one unresolvable arm rejects the whole filter.
            return node with{Args=arms};
        }
        if (node.GetCategory()!=ExprCategory.Comparison)
            return null;
        var args=new List<ExprState>();
        foreach (var arm in node.Args ?? Array.Empty<ExprState>())
        {
            switch (arm.Op)
            {
                case "col" when arm.Column is not null:
                    args.Add(new(){Op="col",Column=BranchAtomBinder.LastSegment(arm.Column)});
                    continue;
                case "lit":
                    args.Add(arm);
                    continue;
                // A parameter that does not resolve, or resolves to null, rejects the filter
                // rather than leaving an unbound value.
                case "param" when arm.Parameter is not null
                    &&parameters.TryResolve(arm.Parameter,out var value)
                    &&value is not null:
                    args.Add(new(){Op="lit",Literal=value});
                    continue;
            }
            return null;
        }
        return node with{Args=args};
    }

    private static string Flip(string op)=>op switch
    {
        ">"=>"<",
        ">="=>"<=",
        "<"=>">",
        "<="=>">=",
        _=>op,
    };
}
