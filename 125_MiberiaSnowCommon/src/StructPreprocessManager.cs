/*
 * Keeps a stack of struct context records, one for each statement being processed.
 * InitializeStructInformation pushes a record and Current reads the top one.
 * FinalizeStructInformation pops the record and attaches it as a decoration to the statement node,
 * so nested statements each get their own context. Enter and exit calls work on the current record
 * and must pair up within it.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.Collections.Generic;
namespace Miberia.Snow.Common
{
    public class StructPreprocessManager
    {
        public StructContextInformation Current
        {
            // Peek throws InvalidOperationException when no context has been pushed.
            get { return structContextInformationStack.Peek(); }
        }
        private readonly Stack<StructContextInformation> structContextInformationStack = new();
        public int WhereClauseNestingLevel { get; set; } = -1;

        public bool WhereHasStructColumns { get; set; }

        public void EnterStructNestingLevel(int position)
        {
            // The level starts at -1, so after the first enter it is 0 and points at the position
            // just added.
            Current.NestingControl.Add(position);
            Current.CurrentNestingLevel++;
        }

        public void ExitStructNestingLevel()
        {
            // This removes the last position added, provided that enter and exit calls pair up.
            Current.NestingControl.RemoveAt(Current.CurrentNestingLevel);
            Current.CurrentNestingLevel--;
        }

        public void InitializeStructInformation(TopLevelType topLevelType, List<string> referencedObjectNames = null, List<string> referencedItems = null, bool specifiesReferencedItems = false)
        {
            // Null lists are replaced with empty ones, so later code can read them without null
            // checks.
            var structContextInformation = new StructContextInformation()
            {
                TopLevelObjectType = topLevelType,
                ReferencedObjectsNames = referencedObjectNames ?? [],
                ReferencedItems = referencedItems ?? [],
                SpecifiesReferencedItems = specifiesReferencedItems,
            };

            structContextInformationStack.Push(structContextInformation);
        }

        public void FinalizeStructInformation(ISqlCompound node, IDecorable instance)
        {
            var lastContextInformation = structContextInformationStack.Pop();
            Decorations.SetDecorationStructContextInformation(node, lastContextInformation, instance);
        }
    }
}
