/*
 * Declares the Databricks SQL dialect: sentinel enums that mark where this language's node types,
 * aliases, keywords, operators and punctuators sit, the VersionOrTimestamp keyword enum, and
 * DbxLanguageServices, which registers the dialect on top of Spark. The static constructor builds
 * the single service instance and then runs Init once. CreateLanguageSetup bundles the dialect's
 * tag tables into a LanguageSetup whose Parent is the Spark language. Pretty-printing goes through
 * DbxPrettyPrinter: the template is read lazily on first request and cached, and the printer is
 * reset whenever the language set is updated.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.Common.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Databricks.Sql.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Spark.Sql.Ast;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast
{
    /// <summary>
    /// List of node types in language DbxConstants
    /// </summary>
    public enum DbxType
    {
        /// <summary>For internal use only.</summary>
        FIRST = 700,
    }

    /// <summary>
    /// List of alias for node types in language DbxConstants
    /// </summary>
    public enum DbxTypeAlias
    {
        /// <summary>For internal use only.</summary>
        FIRST = 700,
    }

    /// <summary>
    /// List of keywords in language DbxConstants
    /// </summary>
    public enum Keyword
    {
        /// <summary>For internal use only.</summary>
        LAST = 700,
    }

    /// <summary>
    /// List of operators in language DbxConstants
    /// </summary>
    public enum Operator
    {
        /// <summary>For internal use only.</summary>
        LAST = 70,
    }

    /// <summary>
    /// List of punctuators in language DbxConstants
    /// </summary>
    public enum Punctuator
    {
        /// <summary>For internal use only.</summary>
        LAST = 1,
    }

    /// <summary>
    /// List of VersionOrTimestamp in language DbxConstants
    /// </summary>
    public enum VersionOrTimestamp
    {

        /// <summary> TIMESTAMP keyword </summary>
        Timestamp = 560,
        /// <summary> VERSION keyword </summary>
        Version = 620,
    }

    /// <summary>
    /// Language declaration for Databricks
    /// </summary>
    public class DbxLanguageServices : LanguageServices
    {
        /// <summary>
        /// Shared instance of the Databricks language services, assigned once by the static
        /// constructor.
        /// </summary>
        public static DbxLanguageServices Instance;
        /// <summary>
        /// Holds Init's result only so that Init can run from the static constructor. Type
        /// initialization therefore happens once, on first use of the class.
        /// </summary>
        internal static Nil InitToken;

        /// <summary>
        /// Runs the steps in order: Instance is created first, and only then does Init run.
        /// </summary>
        static DbxLanguageServices()
        {
            Instance = new DbxLanguageServices();
            InitToken = Init();
        }

        /// <inheritdoc />
        protected override string InitName => "Databricks";

        /// <inheritdoc />
        protected override ImmutableArray<string> InitLineCommentMarks()
            => ImmutableArray.Create("--");

        /// <inheritdoc />
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
            => ImmutableArray.Create(
            ("/*", "*/"));
        /// <inheritdoc />
        protected override (string,string,string) InitCommentedAstMarks()
            => ("--", "--", null);
        /// <inheritdoc />
        protected override EolFinder CreateEolFinder()
            => new EolFinder(true, true, '\r', '\n', '\u0085', '\u2028', '\u2029');


        /// <summary>
        /// For internal use only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([System.Diagnostics.CodeAnalysis.UnscopedRef] out LanguageSetup setup)
        {
            // One tag set per entry, in this order: Stat and DeltaTableReference alone, then each
            // atom category alone, then Operator and Punctuator combined, then an empty set.
            var compundSetsSetup = new int[][] {
                new int[] { DbxTaggedConstants.Stat },
                new int[] { DbxTaggedConstants.DeltaTableReference },
                new int[] { DbxTaggedConstants.Operator },
                new int[] { DbxTaggedConstants.Punctuator },
                new int[] { DbxTaggedConstants.TypeAliasKeyword },
                new int[] { DbxTaggedConstants.VersionOrTimestampKeyword },
                new int[] { DbxTaggedConstants.Keyword },
                new int[] { DbxTaggedConstants.Operator, DbxTaggedConstants.Punctuator },
                Array.Empty<int>(),
            };
            // Flat records of the form base tag, count, then that many Databricks tags. For
            // example, "SqlTaggedConstants.Atom, 2, TypeAliasKeyword, Keyword" lists two
            // descendants. Each count must equal the number of tags after it, or every later
            // record is read out of step.
            var descendantsInfoSetup = new int[] {
                SqlTaggedConstants.TypeAliasKeywordBase, 1, DbxTaggedConstants.TypeAliasKeyword,
                SqlTaggedConstants.Keyword, 1, DbxTaggedConstants.TypeAliasKeyword,
                SqlTaggedConstants.Atom, 2, DbxTaggedConstants.TypeAliasKeyword, DbxTaggedConstants.Keyword,
                SparkTaggedConstants.Stat, 1, DbxTaggedConstants.Stat,
                HvTaggedConstants.Stat, 1, DbxTaggedConstants.Stat,
                SqlTaggedConstants.Stat, 1, DbxTaggedConstants.Stat,
                SqlTaggedConstants.Compound, 2, DbxTaggedConstants.Stat, DbxTaggedConstants.Compound,
                SqlTaggedConstants.TableOrQueryFactor, 1, DbxTaggedConstants.DeltaTableReference,
                SqlTaggedConstants.TableOrQueryFactorBase, 1, DbxTaggedConstants.DeltaTableReference,
                SqlTaggedConstants.TableFactor, 1, DbxTaggedConstants.DeltaTableReference,
                SqlTaggedConstants.TableReference, 1, DbxTaggedConstants.DeltaTableReference,
                SqlTaggedConstants.FromElement, 1, DbxTaggedConstants.DeltaTableReference,
                SqlTaggedConstants.Compound, 1, DbxTaggedConstants.DeltaTableReference,
                SparkTaggedConstants.Atom, 1, DbxTaggedConstants.Atom,
                HvTaggedConstants.Atom, 1, DbxTaggedConstants.Atom,
                SqlTaggedConstants.Atom, 1, DbxTaggedConstants.Atom,
                SparkTaggedConstants.Compound, 1, DbxTaggedConstants.Compound,
                HvTaggedConstants.Compound, 1, DbxTaggedConstants.Compound,
            };

            // Compound names, listed in the same order as their indices in compoundMapSetup.
            var compoundNamesSetup = new string[] {
                "Stat", "DeltaTableReference",
            };

            // Maps each name in compoundNamesSetup to its position there. Stat is 0 and
            // DeltaTableReference is 1, so the two tables must change together.
            var compoundMapSetup = new Dictionary<string, int> {
                { "Stat", 0 }, { "DeltaTableReference", 1 },
            };

            // Spark is the parent language, so Spark, Hv and ANSI SQL tags map down to Databricks
            // ones through DescendantsInfo. The "Dbx" prefix matches the node type names DbxStat
            // and DbxDeltaTableReference.
            setup = new LanguageSetup
            {
                Parent          = SparkLanguageServices.Instance,
                Extent          = 3,
                LastNodeType    = 6,
                CompoundSets    = compundSetsSetup,
                DescendantsInfo = descendantsInfoSetup,
                CompoundNames   = compoundNamesSetup,
                CompoundMap     = compoundMapSetup,
                Prefix          = "Dbx",
            };

            // Returns a reference to the out parameter itself, which the UnscopedRef attribute on
            // setup permits.
            return ref setup;
        }


        /// <summary>
        /// Initializes this Dbx language.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static Nil Init()
        {
            // Registers the dialect's non-compound count with the base LanguageServices before the
            // type finishes initializing.
            RegisterNonCompoundCount(5);
            // The Nil result carries no data and exists only so the call can initialize InitToken.
            return default;
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new DbxTemplateReader();

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() => template ??= ReadTemplate<DbxPrettyPrinter>("DbxTemplate.pp");

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => DbxPrettyPrinter.Reset();

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => DbxPrettyPrinter.Instance;
    }
}
