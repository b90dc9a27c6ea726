/*
 * Describes two file kinds for assessment. TPT files are matched by a .tpt extension, and TPump
 * files by .tp or .tpump, with extension comparison ignoring case.
 */
using Miberia.Snow.Assessment;
using System;
using System.Collections.Immutable;

namespace Miberia.Snow.T12ToSnow;

public class TptFileLanguage : FileLanguage
{
   public override FileExtensions Kind => FileExtensions.TPT;

   /// <summary>
   /// Each access builds a new set.
   /// </summary>
   public override ImmutableHashSet<string> Extensions => ImmutableHashSet
      .Create(StringComparer.OrdinalIgnoreCase, ".tpt");

   public override string SearchPattern => "*.tpt";
}

public class TPumpFileLanguage : FileLanguage
{
   public override FileExtensions Kind => FileExtensions.TPump;

   public override ImmutableHashSet<string> Extensions => ImmutableHashSet
      .Create(StringComparer.OrdinalIgnoreCase, [".tp", ".tpump"]);

   public override string SearchPattern => "*.tp***";
}
