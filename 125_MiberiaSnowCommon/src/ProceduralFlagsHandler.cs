/*
 * Tracks flag names for nested procedural objects with a stack of sets. Push opens an empty set,
 * Add puts a flag into the innermost set and is ignored while the stack is empty, and Pop removes
 * and returns the innermost set. Pop on an empty stack throws.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Common
{
    public class ProceduralFlagsHandler
    {
        public void PushProceduralObjectFlags()
        {
            FlagsImpactingProceduralObject.Push(new HashSet<string>());
        }

        public ISet<string> PopProceduralObjectFlags()
        {
            return FlagsImpactingProceduralObject.Pop();
        }

        public void AddFlagImpactingProceduralObject(string flag)
        {
            if (FlagsImpactingProceduralObject.TryPeek(out var set))
                set.Add(flag);
        }

        private Stack<ISet<string>> FlagsImpactingProceduralObject { get; set; } = new();
    }
}
