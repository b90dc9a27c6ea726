/*
 * Two independent services support nested routine conversion. OraNestedRoutineHelper recognizes
 * embedded routine nodes by their runtime type name. It treats a nested routine as converted when
 * decorations mark it as a lifted nested function or as a valid nested procedure.
 * OraNestedRoutineTracker holds mutable state for one walk: callers bracket each nested routine
 * with IncrementRoutineNestingLevel and DecrementRoutineNestingLevel, and ResetNestingLevels
 * clears the recorded state only once the walk is back at level zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export(typeof(IOraNestedRoutineHelper))]
    public class OraNestedRoutineHelper : IOraNestedRoutineHelper
    {

        /// <summary>
        /// Matching is by simple type name, so a subclass of these types does not match, while any
        /// type that shares one of these names does.
        /// </summary>
        private readonly HashSet<string> embeddedRoutineTypes = new()
        {
            typeof(OraPlFunctionDeclaration).Name,
            typeof(OraPlFunctionDefinition).Name,
            typeof(OraPlProcedureDeclaration).Name,
            typeof(OraPlProcedureDefinition).Name
        };

        public bool IsEmbeddedRoutineType(ISqlCompound node)
        {
            return embeddedRoutineTypes.Contains(node.GetType().Name);
        }

        public bool IsConvertedNestedRoutine(ISqlCompound node, IDecorable instance)
        {
            // A converted nested routine is either a lifted nested function
            // or a nested procedure marked as a valid nested procedure.
            if (OraDecorations.IsLiftedNestedFunction(node, instance))
            {
                return true;
            }

            return node is ISqlNestedProcedureDefinition nestedProcedure
                && Miberia.Snow.Common.Decorations.IsValidNestedProcedure(nestedProcedure, instance);
        }
    }

    public class OraNestedRoutineTracker : IOraNestedRoutineTracker
    {
        private int highestRoutineNestingLevel = 0;
        private int currentRoutineNestingLevel = 0;
        private bool unconvertibleNestedRoutineSeen = false;

        /// <summary>
        /// Example: one increment followed by one decrement leaves the highest level at 1 and the
        /// current level at 0, so this is true; while the walk is still inside that routine it is
        /// false.
        /// </summary>
        public bool HasNestedRoutines => highestRoutineNestingLevel > 0 && currentRoutineNestingLevel == 0;

        // True once a nested routine has been reported as unconvertible, until
        // the next reset.
        public bool HasUnconvertibleNestedRoutines => unconvertibleNestedRoutineSeen;

        public bool IsCurrentRoutineEmbedded => currentRoutineNestingLevel > 0 || ParentRoutineType != null;

        public string ParentRoutineType { get; private set; }

        public void InitializeTracking(string parentRoutineType)
        {
            // Only the first non-null parent type is kept; later calls leave it alone until
            // ResetNestingLevels clears it.
            ParentRoutineType ??= parentRoutineType;
        }

        public void IncrementRoutineNestingLevel(int incrementValue = 1)
        {
            currentRoutineNestingLevel += incrementValue;
            // Holds the level after the latest increment rather than a running maximum; with
            // positive increments it stays above zero until a reset.
            highestRoutineNestingLevel = currentRoutineNestingLevel;
        }

        public void DecrementRoutineNestingLevel(int decrementValue = 1)
        {
            currentRoutineNestingLevel -= decrementValue;
        }

        public void ReportUnconvertibleNestedRoutine()
        {
            unconvertibleNestedRoutineSeen = true;
        }

        public void ResetNestingLevels()
        {
            // A reset requested while still inside a nested routine is ignored, so the parent
            // type, the highest level and the unconvertible flag are all kept.
            if (currentRoutineNestingLevel != 0)
            {
                return;
            }

            ParentRoutineType = null;
            highestRoutineNestingLevel = 0;
            unconvertibleNestedRoutineSeen = false;
        }
    }

}
