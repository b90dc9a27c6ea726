using System;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Allocates cursor record variable names for a single routine. A generated
    /// name never collides with another generated name or with a source name
    /// visible in the routine.
    /// </summary>
    public class TSqlCursorKeyNameAllocator
    {
        private const string RecordSuffix = "_rec";
        private const string SuffixSeparator = "_";
        private readonly Lazy<HashSet<string>> takenNames;

        public TSqlCursorKeyNameAllocator(Compound routine)
        {
            // Names are gathered on the first Allocate call, and the routine is walked only once.
            takenNames = new Lazy<HashSet<string>>(() => CollectTakenNames(routine));
        }

        /// <summary>
        /// Returns the allocator for the enclosing procedure, or null when the node
        /// is not inside a procedure. The allocator is cached on the routine and
        /// reused across calls.
        /// </summary>
        public static TSqlCursorKeyNameAllocator ForEnclosingRoutine(TSqlPreProcessContext ctx)
        {
            Compound routine = ctx.GetParents()
                .FirstOfType<SqlCreateProcedure>(ctx);
            if (routine == null)
            {
                return null;
            }
            // Reusing one allocator per procedure keeps every fetch in it on the same taken set; a
            // fresh allocator would hand out duplicate names.
            if (!ctx.CursorKeyNameAllocators.TryGetValue(routine, out var allocator))
            {
                allocator = new TSqlCursorKeyNameAllocator(routine);
                ctx.CursorKeyNameAllocators[routine] = allocator;
            }
            return allocator;
        }

        public string Allocate(string baseName)
        {
            HashSet<string> taken = takenNames.Value;
            string name = baseName;
            int counter = 0;
            // A candidate ending in the record suffix is always disambiguated with a counter.
            while (name.EndsWith(RecordSuffix, StringComparison.OrdinalIgnoreCase)
                   || !taken.Add(name))
            {
                counter++;
                // Always built from baseName rather than the previous candidate, so "x_rec"
                // becomes "x_rec_1", not a growing chain.
                name = $"{baseName}{SuffixSeparator}{counter}";
            }
            return name;
        }

        /// <summary>
        /// Collects the normalized name of every named node in the routine.
        /// A leading '@', brackets and double quotes are stripped.
        /// </summary>
        private static HashSet<string> CollectTakenNames(Compound routine)
        {
            // Case-insensitive, so "Cur" and "cur" count as one name.
            var taken = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (ISqlName name in routine.Descendants(false).OfType<ISqlName>())
            {
                AddName(taken, name.GetName(NameFormat.NoBrackets));
            }
            return taken;
        }

        private static void AddName(HashSet<string> names, string fullName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                return;
            }
            // Stripping these lets "@x", "[x]" and "x" block each other.
            string n = fullName.TrimStart('@');
            CommonUtils.RemoveBrackets(ref n);
            names.Add(n.Replace("\"", string.Empty, StringComparison.Ordinal));
        }
    }
}
