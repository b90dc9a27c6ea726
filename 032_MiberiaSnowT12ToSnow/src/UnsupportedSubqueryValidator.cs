/*
 * Decides whether a subquery is unsupported, which is the case when it sits in the ON condition of
 * an outer join and is not known to be uncorrelated. The parent chain settles the join part, and
 * the subquery's decorations on the item settle correlation.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

public partial class UnsupportedSubqueryValidator
{
    private readonly SqlSubQuery subquery;
    private readonly ArrayList<Compound>.Array parents;
    private readonly IDecorable itemInstance;

    public UnsupportedSubqueryValidator(SqlSubQuery subquery, ArrayList<Compound>.Array parents, IDecorable itemInstance)
    {
        this.subquery = subquery;
        this.parents = parents;
        this.itemInstance = itemInstance;
    }

    public bool IsUnsupported()
    {
        return IsUnderOrOfOuterJoinOnPredicate() && !IsCorrelationRuledOut();
    }
    
    private bool IsCorrelationRuledOut()
    {
        // With no item to read decorations from, correlation cannot be ruled out, so the subquery
        // stays a candidate.
        if (itemInstance == null)
        {
            return false;
        }

        var subqueryType = Decorations.GetDecorationSubQueryType(subquery, itemInstance);
        switch (subqueryType)
        {
            case SubQueryTypes.UncorrelatedNonScalar:
            case SubQueryTypes.UncorrelatedScalar:
                return !Decorations.GetDecorationSubqueryScopeUnresolved(subquery, itemInstance);
        }
        return false;
    }

    private bool IsUnderOrOfOuterJoinOnPredicate()
    {
        // Parents run from the nearest outward: an ON condition whose join is an outer join.
        var underOnCondition = false;
        // underOnCondition is reset at each parent, so a join counts only when it is the parent
        // just outside the ON condition; for [ON, outer join] the result is true, and for [ON,
        // expression, join] the loop keeps going.
        foreach (var parent in parents)
        {
            if (underOnCondition && parent is SqlNaturalQualifiedJoin join)
            {
                return IsOuterJoin(join);
            }
            underOnCondition = parent is SqlOnCondition;
        }
        return false;
    }

    private static bool IsOuterJoin(SqlNaturalQualifiedJoin join)
    {
        return join.Type.Value is SqlJoinTypeOuter;
    }
}
