using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    /// <summary>
    /// Routine-scope variable declaration table. Declarations are owned by
    /// their enclosing routine: distinct routines own distinct declarations,
    /// so two routines may reuse a name with different types.
    ///
    /// Visibility is explicit. A name resolves for a use only when its
    /// declaration routine is the use's own enclosing routine. A use in a
    /// routine the declaration does not belong to, or a use outside every
    /// routine, fails closed -- it never borrows a foreign-routine declaration.
    ///
    /// Package members are recorded as UNOWNED declarations: a member
    /// variable belongs to no routine and is reachable from every routine.
    /// A routine-local declaration masks a package member of the same name
    /// when the local routine encloses the use; otherwise the package member
    /// is what the use sees.
    /// </summary>
    public sealed class OraPackageTypeVariableTable
    {
        /// <summary>
        /// Maps any node to its enclosing routine, or null when it sits outside every routine;
        /// ownership and visibility both depend on it.
        /// </summary>
        private readonly Func<Compound, Compound> routineOf;
        private readonly IOraPackageTypeAnchorResolver anchors;
        private readonly List<Entry> entries = new List<Entry>();
        /// <summary>
        /// Set mirror of the public list, kept so membership checks use the identifier comparer
        /// without scanning.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<string> memberVariableNames =
            new System.Collections.Generic.HashSet<string>(OraPackageTypeIdentifier.Comparer);

        /// <summary>
        /// The package member-variable names, in recording order.
        /// </summary>
        public List<string> MemberVariableNames { get; } = new List<string>();

        public OraPackageTypeVariableTable(
            Func<Compound, Compound> routineOf,
            IOraPackageTypeAnchorResolver anchors = null)
        {
            this.routineOf = routineOf;
            this.anchors = anchors;
        }

        /// <summary>
        /// Records a declaration together with its enclosing routine, or
        /// null when the declaration belongs to no routine. Package member
        /// variables are additionally remembered by name.
        /// </summary>
        public void Add(string name, Compound declaration, bool namesMember)
        {
            // The routine is captured once at recording time, so a declaration's owner never
            // changes after it is added.
            entries.Add(new Entry(name, routineOf(declaration), namesMember, declaration));
            if (namesMember)
            {
                // Duplicates are not filtered: recording the same member twice lists it twice
                // here.
                MemberVariableNames.Add(name);
                memberVariableNames.Add(name);
            }
        }

        /// <summary>
        /// True when the name is a recorded package member variable.
        /// </summary>
        public bool NamesMemberVariable(string name) =>
            name != null && memberVariableNames.Contains(name);

        /// <summary>
        /// True when the name is declared anywhere in the unit -- a
        /// routine declaration or a package member.
        /// </summary>
        public bool IsDeclaredName(string name)
        {
            if (name == null)
            {
                return false;
            }
            // Linear scan with no visibility filtering; any routine's declaration counts.
            foreach (var entry in entries)
            {
                if (OraPackageTypeIdentifier.Same(entry.Name, name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves a use to its single visible local variable declaration
        /// and classifies its data type. The routine-local declaration is
        /// preferred when one is visible; otherwise a package member is.
        /// A name with no single visible declaration is unresolved.
        /// </summary>
        public bool TryGetVisibleDeclaredDomain(Compound use, string name, out OraPackageTypeDomain domain)
        {
            // Callers get an unsupported domain on every false return, never an unset value.
            domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);
            var routine = routineOf(use);
            // A use outside every routine fails closed, even when a package member of that name
            // exists.
            if (routine is null)
            {
                return false;
            }

            var visible = Visible(name, routine);
            // Zero or several visible candidates both fail, so a name redeclared in one routine
            // stays unresolved rather than picking one.
            if (visible.Count is not 1 ||
                visible[0].Declaration is not SqlLocalVariableDeclare declaration ||
                declaration.DataType.HasValue is false)
            {
                return false;
            }

            // Classified as non-member even when the visible declaration is a package member.
            domain = OraPackageTypeDomain.Classify(
                declaration.DataType.Value,
                notNull: false,
                anchors);
            return domain.IsSupported;
        }

        /// <summary>
        /// Resolves a store expression's owner. The owner must name a member
        /// variable that is also visible from the store's own routine; a
        /// package member shadowed by a local declaration therefore cannot
        /// own. When only non-member declarations are visible the owner is
        /// foreign; a mix of both is ambiguous.
        /// </summary>
        public OraPackageTypeStoreOwner ResolveOwner(Compound store, string ownerName)
        {
            if (ownerName is null)
            {
                return OraPackageTypeStoreOwner.Ambiguous;
            }

            // Checked before routine lookup, so a name that is no member anywhere is foreign even
            // outside a routine.
            if (!NamesMemberVariable(ownerName))
            {
                return OraPackageTypeStoreOwner.Foreign;
            }

            var routine = routineOf(store);
            if (routine is null)
            {
                return OraPackageTypeStoreOwner.Ambiguous;
            }

            var visible = Visible(ownerName, routine);
            // Reached when the name is a member, but a local of another kind masks nothing and no
            // candidate matches, e.g. an owned entry in a different routine only.
            if (visible.Count is 0)
            {
                return OraPackageTypeStoreOwner.Ambiguous;
            }

            int members = 0;
            foreach (var entry in visible)
            {
                if (entry.NamesMember)
                {
                    members++;
                }
            }

            // All visible entries are members; any local among them means the member is masked.
            if (members == visible.Count)
            {
                return OraPackageTypeStoreOwner.Member;
            }

            // Visible never mixes locals and members, so in practice this yields Foreign when
            // locals mask the member.
            return members == 0
                ? OraPackageTypeStoreOwner.Foreign
                : OraPackageTypeStoreOwner.Ambiguous;
        }

        /// <summary>
        /// The declarations visible at a use inside a routine: those the
        /// use's routine owns, or -- failing any local candidate -- the
        /// unowned package members.
        /// </summary>
        private List<Entry> Visible(string name, Compound routine)
        {
            var local = new List<Entry>();
            var members = new List<Entry>();
            foreach (var entry in entries)
            {
                // Names compare through the identifier rules, not ordinal string equality.
                if (!OraPackageTypeIdentifier.Same(entry.Name, name))
                {
                    continue;
                }
                else if (entry.Routine is null)
                {
                    members.Add(entry);
                }
                else if (ReferenceEquals(entry.Routine, routine))
                {
                    local.Add(entry);
                }
            }

            // Any local candidate hides every package member; members are only the fallback.
            return local.Count > 0 ? local : members;
        }
        private readonly record struct Entry(
            string Name,
            Compound Routine,
            bool NamesMember,
            Compound Declaration);
    }
}
