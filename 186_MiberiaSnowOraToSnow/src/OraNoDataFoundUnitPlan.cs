/*
 * Collects NO_DATA_FOUND work for each compile unit on a stack while the tree is walked, then
 * turns a closed unit's plan into decorations. Adding a row check, raising or suppressing reaches
 * only the innermost unit, and only while that unit's SkipDepth is zero. StepSkipDepth shifts
 * every open unit at once, and Close pops only the innermost unit and returns the plan that Apply
 * decorates.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// One compile unit of Oracle NO_DATA_FOUND analysis, recorded while the tree
/// is walked and applied as decorations afterwards.
/// </summary>
public sealed class OraNoDataFoundUnitPlan
{
    public OraNoDataFoundUnitPlan(ICompound unit)
    {
        Unit = unit;
    }

    public ICompound Unit { get; }
    public List<OraStat> RowCheckSites { get; } = new();

    public bool RaisesNoDataFound { get; set; }

    public bool Suppressed { get; set; }

    public int SkipDepth { get; set; }

    /// <summary>
    /// Does nothing when the plan is suppressed or the unit already declares the exception.
    /// Otherwise it marks each row-check site and declares the exception on the unit if any site
    /// exists or a raise was recorded; zero sites and no raise leave the unit undecorated.
    /// </summary>
    public void Apply(IDecorable instance)
    {
        if (Suppressed || OraNoDataFoundSourceRules.DeclaresNoDataFound(Unit))
        {
            return;
        }

        foreach (var statement in RowCheckSites)
        {
            OraDecorations.SetNoDataFoundRowCheck(statement, instance);
        }

        if (RowCheckSites.Count > 0 || RaisesNoDataFound)
        {
            OraDecorations.SetNoDataFoundDeclaration(Unit, instance);
        }
    }
}

public sealed class OraNoDataFoundUnitStack
{
    public void Open(ICompound unit) =>
        units.Push(new OraNoDataFoundUnitPlan(unit));

    public void AddRowCheck(OraStat statement)
    {
        var current = Recording;
        current?.RowCheckSites.Add(statement);
    }

    public void RaiseNoDataFound()
    {
        var current = Recording;
        if (current is not null)
        {
            current.RaisesNoDataFound = true;
        }
    }

    public void Suppress()
    {
        var current = Recording;
        if (current is not null)
        {
            current.Suppressed = true;
        }
    }

    public void StepSkipDepth(int step)
    {
        foreach (var item in units)
        {
            item.SkipDepth += step;
        }
    }

    public OraNoDataFoundUnitPlan Close(ICompound unit)
    {
        // Returns null without popping when the stack is empty or the innermost unit is a
        // different object, so a mismatched close leaves the stack unchanged.
        if (units.Count == 0 || !ReferenceEquals(units.Peek().Unit, unit))
        {
            return null;
        }

        return units.Pop();
    }

    /// <summary>
    /// The innermost open unit, when it is itself recording; a skipped unit
    /// (non-zero SkipDepth) contributes nothing.
    /// </summary>
    private OraNoDataFoundUnitPlan Recording
    {
        get
        {
            if (units.Count == 0)
            {
                return null;
            }

            var current = units.Peek();
            return current.SkipDepth == 0 ? current : null;
        }
    }

    private readonly Stack<OraNoDataFoundUnitPlan> units = new();
}
