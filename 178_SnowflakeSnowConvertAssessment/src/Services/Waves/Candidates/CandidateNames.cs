using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;

internal static class CandidateNames
{
    // Words a name is made of, split at separators and case changes and lower-cased:
    // "DailyReport" gives "daily" and "report".
    public static IReadOnlyList<string> Words(string name)
    {
        var words = new List<string>();
        var current = new StringBuilder();
        void Flush()
        {
            if (current.Length > 0)
            {
                words.Add(current.ToString());
                current.Clear();
            }
        }

        for (var index = 0; index < name.Length; index++)
        {
            var character = name[index];
            if (!char.IsLetterOrDigit(character))
            {
                Flush();
                continue;
            }
            // A capital starts a word after a lower-case letter ("DailyReport"), or when it ends a
            // run of capitals and a lower-case letter follows: "XMLFeed" gives "xml" and "feed".
            var startsWord = current.Length > 0 &&
                char.IsUpper(character) &&
                (char.IsLower(name[index - 1]) || (index + 1 < name.Length && char.IsLower(name[index + 1]) && char.IsUpper(name[index - 1])));
            if (startsWord)
            {
                Flush();
            }
            current.Append(char.ToLowerInvariant(character));
        }
        Flush();
        return words;
    }

    /// <summary>
    /// Keeps only what follows the last dot and strips quoting: "[dbo].[Sales]" gives "Sales".
    /// </summary>
    public static string BareName(string displayName)
    {
        var dot = displayName.LastIndexOf('.');
        var bare = dot >= 0 ? displayName[(dot + 1)..] : displayName;
        return bare.Trim('[', ']', '"', ' ');
    }

    // The whole business vocabulary: what a report, a feed or a dataset is CALLED. Single
    // words on purpose - "pkg_payroll" and "FACT_SALES" both carry theirs, which no list of
    // fixed phrases would catch.
    private static readonly HashSet<string> BusinessWords = new(StringComparer.Ordinal)
    {
        "report", "reports", "reporting", "rpt",
        "dashboard", "kpi", "kpis", "scorecard",
        "summary", "analysis", "analytics", "cube", "mart", "datamart", "fact",
        "extract", "export", "feed",
        "forecast", "metric", "metrics", "statement",
        "reconciliation", "portfolio", "aggregation", "snapshot",
        "decision", "decisioning", "billing", "invoice", "payroll", "revenue"
    };

    /// The word that makes a name sound like a business product, or null.
    public static string? BusinessWord(string name)
    {
        return Words(name).FirstOrDefault(BusinessWords.Contains);
    }

    // Schemas a warehouse gives to what it shows to people.
    private static readonly HashSet<string> PresentationSchemas = new(StringComparer.Ordinal)
    {
        "pres", "presentation", "rpt", "report", "reports", "reporting", "bi", "mart", "dm", "analytics", "dashboard", "semantic", "publish", "output"
    };

    /// <summary>
    /// Schemas are compared after dropping quoting and lower-casing, so "[RPT]" matches "rpt".
    /// </summary>
    public static bool IsPresentationSchema(string schema) =>
        PresentationSchemas.Contains(schema.Trim('[', ']', '"').ToLowerInvariant());

    /// Whether two names open with the same words.
    public static bool SameFamily(string a, string b) =>
        SameFamily(Words(a), Words(b));

    /// Whether two names open with the same words, meaning they move together. At least two
    /// words and at least half the shorter name: "CustomerThings" and "CustomerWidgets" are
    /// similar, not a family.
    public static bool SameFamily(IReadOnlyList<string> left, IReadOnlyList<string> right)
    {
        // Counts whole words shared from the start; the first differing word stops the count.
        var shared = 0;
        while (shared < left.Count && shared < right.Count && left[shared] == right[shared])
        {
            shared++;
        }
        // Both rules must hold: for "sales daily load" and "sales daily report x", two words are
        // shared and two is at least half of three.
        return shared >= 2 && shared * 2 >= Math.Min(left.Count, right.Count);
    }

    /// Everything a family of names was named after: the longest opening every name begins
    /// with, cut at a word boundary and trimmed of separators left behind.
    public static string FamilyName(IReadOnlyList<string> names)
    {
        // Narrows a character prefix case-insensitively over every name; an empty list throws
        // here.
        var prefix = names[0];
        foreach (var name in names.Skip(1))
        {
            var shared = 0;
            while (shared < prefix.Length && shared < name.Length &&
                char.ToLowerInvariant(prefix[shared]) == char.ToLowerInvariant(name[shared]))
            {
                shared++;
            }
            prefix = prefix[..shared];
        }
        var cut = prefix.Length;
        // If a name continues with a letter or digit right where the prefix ends, the prefix ends
        // mid-word and is cut back to the last word boundary: "SalesDaily" and "SalesDay" share
        // "SalesDa", which becomes "".
        var opensMidWord = names.Any(name =>
            name.Length > cut && char.IsLetterOrDigit(name[cut]) && cut > 0 && char.IsLetterOrDigit(prefix[cut - 1]));
        if (opensMidWord)
        {
            while (cut > 0 && char.IsLetterOrDigit(prefix[cut - 1]))
            {
                cut--;
            }
        }
        var family = prefix[..cut].TrimEnd(' ', '-', '_', '.', ':');
        // When nothing is left after cutting and trimming, the first name stands for the family.
        return family.Length > 0 ? family : names[0];
    }
}
