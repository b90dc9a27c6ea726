/*
 * Describes .hql files, matching extensions without regard to case, so ".HQL" and ".Hql" count as
 * ".hql".
 */
using System;
using System.Collections.Immutable;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.HvToSnow
{
    public class HqlFileLanguage :FileLanguage
    {
        public override FileExtensions Kind => FileExtensions.Hql;
        public override ImmutableHashSet<string> Extensions => ImmutableHashSet.Create<string>(StringComparer.OrdinalIgnoreCase, ".hql");

        public override string SearchPattern =>  "*.hql***";
    }
}
