/*
 * Reads the precedence constraints under one container element and turns each into a
 * PrecedenceConstraint linking two tasks from a supplied list by RefID. The caller must pass the
 * tasks already parsed for that container; a constraint whose From or To matches none of them is
 * dropped with a message rather than kept half resolved. Parse never throws: null inputs and
 * per-constraint or loop failures are recorded in ErrorMessages, and the constraints found so far
 * are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers;

public class PrecedenceConstraintParser : BaseParser
{
    public List<PrecedenceConstraint> Parse(XElement executableElement, List<Task> tasks)
    {
        if (executableElement == null)
        {
            var errorMessage = "Executable element cannot be null";
            ErrorMessages.Add(errorMessage);
            return new List<PrecedenceConstraint>();
        }

        if (tasks == null)
        {
            var errorMessage = "Tasks list cannot be null";
            ErrorMessages.Add(errorMessage);
            return new List<PrecedenceConstraint>();
        }

        var constraints = new List<PrecedenceConstraint>();
        try
        {
            var constraintsElement = executableElement.Element(dts + "PrecedenceConstraints");
            if (constraintsElement == null) return constraints;

            GetAttributeValue(executableElement, "ObjectName", dts);
            // The container's DTSID is stamped on every constraint as ParentContainer.
            var containerDTSID = GetAttributeValue(executableElement, "DTSID", dts);

            foreach (var constraint in constraintsElement.Elements(dts + "PrecedenceConstraint"))
            {
                try
                {
                    // A null result means an end did not resolve; its message was already added
                    // inside ParseConstraint.
                    var parsedConstraint = ParseConstraint(constraint, tasks, containerDTSID);
                    if (parsedConstraint != null)
                        constraints.Add(parsedConstraint);
                }
                catch (Exception ex)
                {
                    var constraintId = GetAttributeValue(constraint, "refId", dts);
                    var errorMessage = $"Error parsing precedence constraint {constraintId}: {ex.Message}";
                    ErrorMessages.Add(errorMessage);
                    // Continue processing other constraints
                }
            }
        }
        catch (Exception ex)
        {
            var errorMessage = $"Error parsing precedence constraints: {ex.Message}";
            ErrorMessages.Add(errorMessage);
        }

        return constraints;
    }

    private PrecedenceConstraint ParseConstraint(XElement constraint, List<Task> tasks, string containerDTSID)
    {
        if (constraint == null) return null;

        var fromId = GetAttributeValue(constraint, "From", dts);
        var toId = GetAttributeValue(constraint, "To", dts);
        var constraintId = GetAttributeValue(constraint, "refId", dts);

        // Matching is by exact RefID and takes the first task when several share one. With From
        // T1, To T2 and both tasks present, a T1 to T2 constraint is returned; with T2 missing, a
        // Could not resolve message naming both ids is added and null is returned.
        var fromTask = tasks.FirstOrDefault(t => t.RefID == fromId);
        var toTask = tasks.FirstOrDefault(t => t.RefID == toId);

        if (fromTask != null && toTask != null)
        {
            return new PrecedenceConstraint
            {
                ParentContainer = containerDTSID,
                SourceTask = fromTask.RefID,
                DestinationTask = toTask.RefID,
                RefID = constraintId
            };
        }

        ErrorMessages.Add($"Could not resolve tasks for precedence constraint {constraintId} (from: {fromId}, to: {toId})");
        return null;
    }
}
