/*
 * Turns T-SQL that runs commands on a linked server, either `EXEC (...) AT [server]` or a
 * four-part procedure call, into Snowflake Scripting text. It is guided by a notes file that sits
 * beside each source. TryCreateContext reads the source and its notes, blanks comments and string
 * literals so that the patterns see only code, and folds what it finds into one
 * TSqlLinkedServerMigrationContext. That context holds the approved endpoint, whether external
 * execution must be kept, and the name mappings parsed from "maps exactly to / only to canonical"
 * sentences. The public Build and Rewrite methods are then called with the source, notes or
 * mappings to emit one specific procedure or script shape. Each falls back to the unchanged text,
 * null or a deferred stub when its pattern does not match. Apart from TryReadInput, every helper
 * is static and works on strings through regular expressions; the injected services are read only
 * while the context is created.
 */
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlLinkedServerMigrationSqlFactory))]
public partial class TSqlLinkedServerMigrationSqlFactory : ITSqlLinkedServerMigrationSqlFactory
{
    private const string RemoteIssueCode = "EWI-0021";
    /// <summary>
    /// Shared by RemoteMarker and the EXECUTE AS USER/LOGIN marker in BuildDeferredProcedure, so
    /// both diagnostics start with the same text.
    /// </summary>
    private const string RemoteMarkerPrefix = "/*** SSC-EWI-0021 - ";
    /// <summary>
    /// RewriteMixedEndpointRendered searches for this exact text with an ordinal comparison, and
    /// LinkedServerDiagnosticLineRegex spells it out again, so a change here must be made there as
    /// well.
    /// </summary>
    private const string RemoteMarker =
        $"{RemoteMarkerPrefix}EXECUTE AT LINKED SERVER CONNECTION NOT SUPPORTED IN SNOWFLAKE ***/";
    private const string ApprovedEndpointDisposition = "is approved as migrated-local";
    /// <summary>
    /// These phrases and the ones below are matched as case-insensitive substrings anywhere in the
    /// notes. For example, any note containing "maps one-to-one" sets the one-to-one flag in
    /// TryCreateContext.
    /// </summary>
    private const string SelfContainedDisposition = "self-contained";
    private const string OneToOneMappingDisposition = "maps one-to-one";
    private const string CanonicalMappingDisposition = "maps only to canonical";
    private const string CanonicalLowercaseDisposition = "canonical lowercase";
    private const string ExternalEndpointDisposition = "remains an external";
    private const string SupplementaryCharacterBoundaryDisposition = "bisects a supplementary character";
    private const string RuntimeDataDisposition = "runtime data, not command text";
    private const string CompleteOrderedResultDisposition = "complete ordered result set";
    /// <summary>
    /// Used bare in TryCreateContext, and in angle brackets as "&lt;runtime-name&gt;" inside the
    /// disposition sentence that BuildTopLevelRuntimeIdentifierDrop requires.
    /// </summary>
    private const string RuntimeNamePlaceholder = "runtime-name";
    /// <summary>
    /// Paired by position with Windows1252BestFitTargetCharacters in the generated TRANSLATE call:
    /// the character at position n here becomes the character at position n there. Editing one list
    /// without the other shifts every later pair.
    /// </summary>
    private const string Windows1252BestFitSourceCharacters =
        "ĀāĂăĄąĆćĈĉĊċČčĎďĐđĒēĔĕĖėĘęĚěĜĝĞğĠġĢģĤĥĦħĨĩĪīĬĭĮįİıĴĵĶķĹĺĻļĽľŁłŃńŅņŇňŌōŎŏŐőŔŕŖŗŘřŚśŜŝŞşŢţŤťŦŧŨũŪūŬŭŮůŰűŲųŴŵŶŷŹźŻżƀƉƑƗƚƟƠơƫƮƯưƶǀǃ" +
        "ǍǎǏǐǑǒǓǔǕǖǗǘǙǚǛǜǞǟǤǥǦǧǨǩǪǫǬǭǰɡʹʺʼ˄ˈˉˊˋˍ˚̧̱̲̀́̂̃̄̅̈̊̎;ΓΘΣΦΩαβδεμπστφһ։٪\u2000\u2001\u2002\u2003\u2004\u2005\u2006‐‑‗․′‵⁄⁰⁴⁵⁶⁷⁸ⁿ" +
        "₀₁₂₃₄₅₆₇₈₉₡₤₧ℂℇℊℋℌℍℎℐℑℒℓℕ℘ℙℚℛℜℝℤℨKÅℬℭ℮ℯℰℱℳℴ∅−∓∕∖∗∘∙√∞∣∩∶∼≈≡≤≥≪≫⋅⌂⌃⌐⌠⌡" +
        "〈〉─│┌┐└┘├┤┬┴┼═║╒╓╔╕╖╗╘╙╚╛╜╝╞╟╠╡╢╣╤╥╦╧╨╩╪╫╬▀▄█▌▐░▒▓■☼❘\u3000〈〉《》〚〛・！＂＃＄％＆＇（）＊＋，－．／０１２３４５６７８９：；＜＝＞？＠ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺ" +
        "［＼］＾＿｀ａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ｛｜｝～";
    private const string Windows1252BestFitTargetCharacters =
        "AaAaAaCcCcCcCcDdÐdEeEeEeEeEeGgGgGgGgHhHhIiIiIiIiIiJjKkLlLlLlLlNnNnNnOoOoOoRrRrRrSsSsSsTtTtTtUuUuUuUuUuUuWwYyZzZzbÐƒIlOOotTUuz" +
        "|!AaIiOoUuUuUuUuUuAaGgGgKkOoOojg'\"'^'¯´`_°`´^~¯¯¨°\"¸__;GTSFOaßdeµpstfh:%       --=·'`/°45678n0123456789¢£PCEgHHHhIILlNPPQRRRZZKÅBCeeEFMoØ-±/" +
        "\\*°·v8|n:~˜===«»·¦^¬()<>-¦+++++¦--+-¦++++++++++++¦¦¦¦¦¦------+++¯_¦¦¦¦¦¦¦¤| <>«»[]·!\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOP" +
        "QRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";
    /// <summary>
    /// In the generated drop script, a character is kept only if it is listed here, has a code
    /// point up to 127, or is one of the few code points listed in the script. Any other character
    /// becomes '?', or '??' above U+FFFF.
    /// </summary>
    private const string Windows1252ExtendedCharacters =
        "\u00A0¡¢£¤¥¦§¨©ª«¬\u00AD®¯°±²³´µ¶·¸¹º»¼½¾¿ÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖ×ØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõö÷øùúûüýþÿŒœŠšŸŽžƒˆ˜–—‘’‚“”„†‡•…‰‹›€™";
    /// <summary>
    /// Used by NamePartsEndWith so that identifier parts are compared with the symbol table's
    /// identifier rules rather than plain string equality.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer =
        new(TSqlSymbolKeyFactory.Instance);
    /// <summary>
    /// Only a sentence of this form approves an endpoint in TryCreateContext. A bare "linked server
    /// [X]" mention only passes the NamesLinkedServerDisposition check.
    /// </summary>
    private static readonly Regex ApprovedEndpointRegex = new(
        @"linked server\s+\[(?<server>[^\]]+)\]\s+is approved as migrated-local",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private readonly IFileSystem fileSystem;
    private readonly IMigrationDataService migrationDataService;

    /// <summary>
    /// Both services are read only by TryCreateContext and TryReadInput; every Build and Rewrite
    /// method works from its arguments alone.
    /// </summary>
    [ImportingConstructor]
    public TSqlLinkedServerMigrationSqlFactory(IFileSystem fileSystem,
        IMigrationDataService migrationDataService)
    {
        this.fileSystem = fileSystem;
        this.migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Captures the server name in `AT [server]`. TryCreateContext runs it on blanked code, so an
    /// AT inside a string or comment is neither the endpoint nor counted as a second remote
    /// execution.
    /// </summary>
    [GeneratedRegex(@"\bAT\s*\[(?<server>[^\]]+)\]", RegexOptions.IgnoreCase)]
    private static partial Regex RemoteExecutionRegex();

    /// <summary>
    /// Bracketed identifiers (with `]]` escapes), double-quoted identifiers, line comments, block
    /// comments and single-quoted strings are matched in one left-to-right pass. This stops a quote
    /// inside a comment, or a `--` inside a string or identifier, from starting the wrong token.
    /// </summary>
    [GeneratedRegex(@"\[(?:\]\]|[^\]])*\]|""(?:""""|[^""])*""|--[^\r\n]*|/\*.*?\*/|'(?:''|[^'])*'",
        RegexOptions.Singleline)]
    private static partial Regex CommentOrLiteralRegex();

    [GeneratedRegex(@"linked server\s+\[(?<server>[^\]]+)\]",
        RegexOptions.IgnoreCase)]
    private static partial Regex LinkedServerDispositionRegex();

    /// <summary>
    /// The lazy capture grows until a `)` is followed by `AT [server]`, so parentheses inside the
    /// command text are kept as long as none of them is directly followed by AT.
    /// </summary>
    [GeneratedRegex(@"\bEXEC(?:UTE)?\s*\((?<arguments>.*?)\)\s*AT\s*\[[^\]]+\]",
        RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex ExecuteArgumentsRegex();

    /// <summary>
    /// Needs a four-part bracketed name whose first part is the server. The arguments run up to the
    /// next semicolon, so a call without a terminating `;` does not match.
    /// </summary>
    [GeneratedRegex(
        @"\bEXEC(?:UTE)?\s+(?<name>\[(?<server>[^\]]+)\](?:\.\[[^\]]+\]){3})\s*(?<arguments>[^;]*);",
        RegexOptions.IgnoreCase)]
    private static partial Regex DirectRemoteProcedureRegex();

    /// <summary>
    /// Finds an EXEC of a three-part bracketed name right after a quote, that is, inside a string
    /// literal. It is run on the raw source because blanking would erase it.
    /// </summary>
    [GeneratedRegex(@"['""]EXEC(?:UTE)?\s+(?:\[[^\]]+\]\.){2}\[[^\]]+\]",
        RegexOptions.IgnoreCase)]
    private static partial Regex DynamicRemoteProcedureRegex();

    /// <summary>
    /// Recognises only CREATE OR ALTER PROCEDURE bodies opened with `AS BEGIN`. The parameter text
    /// is taken lazily up to the first such `AS BEGIN`.
    /// </summary>
    [GeneratedRegex(
        @"CREATE\s+OR\s+ALTER\s+PROCEDURE\s+(?<name>[^\s(]+)\s*(?<parameters>.*?)\s+AS\s+BEGIN",
        RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex ProcedureRegex();

    /// <summary>
    /// Only BIT, INT, VARCHAR and NVARCHAR parameters are picked up; the width is optional and
    /// captured raw, so `MAX` or `200` pass through as text. It is also run over the notes in
    /// BuildTopLevelRuntimeIdentifierDrop.
    /// </summary>
    [GeneratedRegex(
        @"@(?<name>[A-Za-z_][A-Za-z0-9_]*)\s+(?<type>BIT|INT|N?VARCHAR)(?:\s*\(\s*(?<width>[^)]*?)\s*\))?",
        RegexOptions.IgnoreCase)]
    private static partial Regex ParameterRegex();

    [GeneratedRegex(@"^\s*@(?<name>[A-Za-z_][A-Za-z0-9_]*)\s*$", RegexOptions.IgnoreCase)]
    private static partial Regex ProcedureParameterReferenceRegex();

    /// <summary>
    /// Finds a parameter passed as the first argument of REPLACE, which is how
    /// BuildInterpolatedValueProcedure finds the value spliced into the command.
    /// </summary>
    [GeneratedRegex(@"REPLACE\s*\(\s*@(?<name>[A-Za-z_][A-Za-z0-9_]*)\s*,", RegexOptions.IgnoreCase)]
    private static partial Regex InterpolatedValueReferenceRegex();

    /// <summary>
    /// Finds a variable concatenated between two `+` signs, the runtime object name that
    /// BuildRuntimeIdentifierProcedure bounds and checks.
    /// </summary>
    [GeneratedRegex(@"\+\s*@(?<name>[A-Za-z_][A-Za-z0-9_]*)\s*\+", RegexOptions.IgnoreCase)]
    private static partial Regex RuntimeIdentifierReferenceRegex();

    /// <summary>
    /// Anchored at both ends without Multiline, so the whole source must be this single DROP
    /// statement. Any extra statement makes BuildTopLevelRuntimeIdentifierDrop return null.
    /// </summary>
    [GeneratedRegex(
        @"^\s*EXEC(?:UTE)?\s*\(\s*'DROP\s+TABLE\s+IF\s+EXISTS\s+\[(?<database>[^\]]+)\]\.\[(?<schema>[^\]]+)\]\.\['\s*\+\s*@(?<name>[A-Za-z_][A-Za-z0-9_]*)\s*\+\s*'\]'\s*\)\s*AT\s*\[(?<server>[^\]]+)\]\s*;\s*$",
        RegexOptions.IgnoreCase)]
    private static partial Regex TopLevelRuntimeIdentifierDropRegex();

    /// <summary>
    /// Only a VARCHAR declaration with a literal initializer matches; the value keeps doubled
    /// quotes, and the caller undoubles them.
    /// </summary>
    [GeneratedRegex(
        @"DECLARE\s+@(?<name>[A-Za-z_][A-Za-z0-9_]*)\s+VARCHAR\s*\(\s*(?<width>[^)]*?)\s*\)\s*=\s*'(?<value>(?:''|[^'])*)'",
        RegexOptions.IgnoreCase)]
    private static partial Regex RuntimeIdentifierInitializerRegex();

    /// <summary>
    /// The N prefix is optional and the captured body still has doubled quotes;
    /// EvaluateStringExpression turns `''` into `'`.
    /// </summary>
    [GeneratedRegex(@"N?'(?<value>(?:''|[^'])*)'", RegexOptions.IgnoreCase)]
    private static partial Regex StringLiteralRegex();

    /// <summary>
    /// Multiline lets `^` match at every line start, so each rendered `EXECUTE IMMEDIATE
    /// :external_sql;` line is found, not only the first.
    /// </summary>
    [GeneratedRegex(@"^\s*EXECUTE IMMEDIATE\s+:external_sql\s*;",
        RegexOptions.IgnoreCase | RegexOptions.Multiline)]
    private static partial Regex ExternalExecutionRegex();

    /// <summary>
    /// Captures the statements after the first `) AT [..];` up to a final END at the end of the
    /// text. TranslateTail then reuses them after the result set is filled.
    /// </summary>
    [GeneratedRegex(@"\)\s*AT\s*\[[^\]]+\]\s*;(?<tail>.*?)\bEND\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex ProcedureTailRegex();

    /// <summary>
    /// Captures a `[database].[schema].` prefix; BuildRuntimeIdentifierProcedure uses the last such
    /// prefix in the notes as the drop target.
    /// </summary>
    [GeneratedRegex(@"\[(?<database>[^\]]+)\]\.\[(?<schema>[^\]]+)\]\.", RegexOptions.IgnoreCase)]
    private static partial Regex NamespaceMappingRegex();

    /// <summary>
    /// Reads the quoted object name after "canonical" or "canonical lowercase" and a bracketed
    /// database and schema, e.g. `canonical [Db].[dbo]."orders"` yields `orders`.
    /// </summary>
    [GeneratedRegex(
        "canonical(?: lowercase)?\\s+\\[[^\\]]+\\]\\.\\[[^\\]]+\\]\\.\\\"(?<name>[^\\\"]+)\\\"",
        RegexOptions.IgnoreCase)]
    private static partial Regex CanonicalNameRegex();

    /// <summary>
    /// Matches the whole marker line, optionally wrapped in `!!!RESOLVE EWI!!!` and a trailing
    /// `!!!`, together with its line break, so removing it leaves no blank line behind.
    /// </summary>
    [GeneratedRegex(
        @"(?m)^[^\S\r\n]*(?:!!!RESOLVE EWI!!![^\S\r\n]*)?/\*\*\* SSC-EWI-0021 - EXECUTE AT LINKED SERVER CONNECTION NOT SUPPORTED IN SNOWFLAKE \*\*\*/(?:[^\S\r\n]*!!!)?[^\S\r\n]*(?:\r?\n|$)")]
    private static partial Regex LinkedServerDiagnosticLineRegex();

    /// <summary>
    /// Used by AddRuntimeBindings to leave rendered text alone when it already has a `USING (`
    /// clause.
    /// </summary>
    [GeneratedRegex("EXECUTE IMMEDIATE[^;]+\\s+USING\\s*\\(", RegexOptions.IgnoreCase)]
    private static partial Regex ExecuteImmediateWithBindingsRegex();

    [GeneratedRegex(@"EXECUTE IMMEDIATE (?<command>[^;]+);", RegexOptions.IgnoreCase)]
    private static partial Regex ExecuteImmediateCommandRegex();

    /// <summary>
    /// Accepts three or four bracketed parts, i.e. a two- or three-part prefix before the procedure
    /// name.
    /// </summary>
    [GeneratedRegex(@"^\s*EXEC(?:UTE)?\s+(?<name>(?:\[[^\]]+\]\.){2,3}\[[^\]]+\])",
        RegexOptions.IgnoreCase)]
    private static partial Regex ProcedureCallRegex();

    [GeneratedRegex(@"\s+")]
    private static partial Regex WhitespaceRegex();

    /// <summary>
    /// Source is three or four bracketed parts and target is three parts whose last part is
    /// bracketed or double-quoted. The "dependency" word and either phrasing are accepted.
    /// </summary>
    [GeneratedRegex(
        @"(?<source>(?:\[[^\]\r\n]+\]\.){2,3}\[[^\]\r\n]+\])(?:\s+dependency)?\s+maps\s+(?:exactly\s+to\s+Snowflake|only\s+to\s+canonical(?:\s+lowercase)?)\s+(?<target>\[[^\]]+\]\.\[[^\]]+\]\.(?:\[[^\]]+\]|""[^""]+""))",
        RegexOptions.IgnoreCase)]
    private static partial Regex NameMappingRegex();

    /// <summary>
    /// The value may contain quoted strings with semicolons in them; outside quotes it stops at the
    /// first semicolon.
    /// </summary>
    [GeneratedRegex(@"DECLARE\s+(?<name>@[A-Za-z_][A-Za-z0-9_]*)\s+[^=]+=(?<value>(?:'(?:''|[^'])*'|[^';])*);",
        RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex VariableAssignmentRegex();

    /// <summary>
    /// Group 1 holds a bracketed part and group 2 a double-quoted part; GetIdentifierPart picks
    /// whichever matched.
    /// </summary>
    [GeneratedRegex(@"\[([^\]]+)\]|""([^""]+)""")]
    private static partial Regex IdentifierPartRegex();

    [GeneratedRegex(@"\[([^\]]+)\]")]
    private static partial Regex BracketedIdentifierPartRegex();

    /// <summary>
    /// Name is kept as written in the source; TargetParameters is the comma-joined list of
    /// Snowflake declarations, in source order.
    /// </summary>
    private sealed record ProcedureInfo(string Name, string TargetParameters,
        IReadOnlyList<ProcedureParameter> Parameters);

    /// <summary>
    /// Name is upper-cased without the `@`, SourceType is the upper-cased T-SQL type, and
    /// SourceWidth is the trimmed text in parentheses, or empty.
    /// </summary>
    private sealed record ProcedureParameter(string Name, string SourceType, string SourceWidth,
        string TargetDeclaration);

    /// <summary>
    /// Returns false unless the source language is Transact, both files are read, and the code has
    /// either a direct four-part remote call or an AT naming a server that the notes mention.
    /// </summary>
    public bool TryCreateContext(string sourceName, string rendered,
        out TSqlLinkedServerMigrationContext migrationContext)
    {
        // Assigned first so the out value is defined on every false return.
        migrationContext = TSqlLinkedServerMigrationContext.Empty;

        if (!string.Equals(migrationDataService.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase) ||
            !TryReadInput(sourceName, out var source, out var context))
        {
            return false;
        }

        // From here on, patterns see only code: literals become `''`, comments become a space, and
        // bracketed identifiers stay.
        var code = BlankCommentsAndStringLiterals(source);
        var directRemoteProcedure = DirectRemoteProcedureRegex().IsMatch(code);
        if (!directRemoteProcedure &&
            !NamesLinkedServerDisposition(code, context))
        {
            return false;
        }

        // The endpoint is the first `AT [server]` in the code; if there is none, it is the server
        // of the first four-part call.
        var endpoint = GetEndpoint(code);
        // Approved only when an approval sentence names the same server, ignoring case. For
        // example, `AT [Sales]` with the note "linked server [SALES] is approved as
        // migrated-local" gives true.
        var endpointApproved = !string.IsNullOrEmpty(endpoint) &&
            ApprovedEndpointRegex.Matches(context).Cast<Match>().Any(match =>
                string.Equals(match.Groups["server"].Value, endpoint,
                    StringComparison.OrdinalIgnoreCase));
        var mappings = GetMappings(context);
        var selfContained = context.Contains(SelfContainedDisposition, StringComparison.OrdinalIgnoreCase);
        var oneToOne = context.Contains(OneToOneMappingDisposition,
            StringComparison.OrdinalIgnoreCase);
        var canonicalOnly = context.Contains(CanonicalMappingDisposition,
            StringComparison.OrdinalIgnoreCase) ||
            context.Contains(CanonicalLowercaseDisposition,
                StringComparison.OrdinalIgnoreCase);
        // Any of these three phrases marks the endpoint opaque, which on its own forces external
        // execution to be kept.
        var endpointOpaque = context.Contains(" is opaque", StringComparison.OrdinalIgnoreCase) ||
            context.Contains("opaque at conversion time", StringComparison.OrdinalIgnoreCase) ||
            context.Contains("opaque @", StringComparison.OrdinalIgnoreCase);
        // External execution is kept if any of these holds: the endpoint is unapproved, the notes
        // say it remains external, it is opaque, the code uses EXECUTE AS USER/LOGIN, or no
        // mapping phrase or parsed mapping exists. For example, an approved endpoint, a
        // "self-contained" note and no AS USER give false.
        var preserveExternalExecution =
            (!endpointApproved ||
             context.Contains(ExternalEndpointDisposition, StringComparison.OrdinalIgnoreCase)) ||
            endpointOpaque ||
            IsAsUserOrLoginExecute(source) ||
            (!selfContained && !oneToOne && !canonicalOnly && mappings.Count == 0);

        // The multi-remote count uses blanked code. The runtime-name and dynamic-procedure checks
        // use the raw source, because what they look for sits inside string literals.
        migrationContext = new TSqlLinkedServerMigrationContext(
            source,
            context,
            rendered,
            mappings,
            endpointApproved,
            preserveExternalExecution,
            RemoteExecutionRegex().Matches(code).Count > 1,
            context.Contains(SupplementaryCharacterBoundaryDisposition,
                StringComparison.OrdinalIgnoreCase),
            source.Contains("<runtime-name", StringComparison.OrdinalIgnoreCase) ||
                context.Contains(RuntimeNamePlaceholder, StringComparison.OrdinalIgnoreCase),
            context.Contains(RuntimeDataDisposition,
                StringComparison.OrdinalIgnoreCase),
            directRemoteProcedure,
            source.Contains("CREATE OR ALTER PROCEDURE",
                StringComparison.OrdinalIgnoreCase),
            context.Contains(CompleteOrderedResultDisposition,
                StringComparison.OrdinalIgnoreCase),
            DynamicRemoteProcedureRegex().IsMatch(source));
        return true;
    }

    /// <summary>
    /// Reads the source file and its migration notes, the text file beside it named as the source
    /// with ".md" added (dbo.sync.sql has its notes in dbo.sync.sql.md). A relative source name is
    /// read under the input path. False when either file is missing or the notes are empty.
    /// </summary>
    private bool TryReadInput(string sourceName, out string source, out string context)
    {
        source = string.Empty;
        context = string.Empty;
        if (string.IsNullOrWhiteSpace(sourceName))
        {
            return false;
        }

        // A rooted name, or an empty input path, is used as given.
        var path = fileSystem.Path.IsPathRooted(sourceName) || string.IsNullOrEmpty(migrationDataService.InputPath)
            ? sourceName
            : fileSystem.Path.Combine(migrationDataService.InputPath, sourceName);
        var notesPath = path + ".md";
        if (!fileSystem.File.Exists(path) || !fileSystem.File.Exists(notesPath))
        {
            return false;
        }

        source = fileSystem.File.ReadAllText(path);
        context = fileSystem.File.ReadAllText(notesPath);
        // The out values stay filled even when this returns false because the notes are blank.
        return !string.IsNullOrWhiteSpace(context);
    }

    /// <summary>
    /// Emits a stub procedure that keeps the signature and returns 'deferred'. When the source is
    /// not a recognised procedure, only the marker and a `NULL;` statement are returned.
    /// </summary>
    public string BuildDeferredProcedure(string source)
    {
        var procedure = ParseProcedure(source);
        if (procedure is null)
        {
            return $"{RemoteMarker}\nNULL;\n";
        }

        var marker = RemoteMarker;
        // EXECUTE AS USER/LOGIN takes precedence over the linked-server wording in the stub's
        // marker.
        if (IsAsUserOrLoginExecute(source))
        {
            marker = $"{RemoteMarkerPrefix}EXECUTE AS USER/LOGIN NOT SUPPORTED IN SNOWFLAKE ***/";
        }

        return $"CREATE OR REPLACE PROCEDURE {procedure.Name}({procedure.TargetParameters})\n" +
            "RETURNS VARCHAR\n" +
            "LANGUAGE SQL\n" +
            "EXECUTE AS CALLER\n" +
            "AS\n" +
            "$$\n" +
            $"BEGIN\n  {marker}\n  NULL;\n  RETURN 'deferred';\nEND;\n" +
            "$$;";
    }

    /// <summary>
    /// Returns the source unchanged when there is no `EXEC (...) AT [server]`. Otherwise the first
    /// argument is the command, and any further arguments become bind values.
    /// </summary>
    public string? BuildTopLevelExecution(string source,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var execute = ExecuteArgumentsRegex().Match(source);
        if (!execute.Success)
        {
            return source;
        }

        var arguments = SplitArguments(execute.Groups["arguments"].Value);
        // The command is the concatenation of the string literals in the first argument. If that
        // argument is a variable, its DECLARE value is used instead, and an undeclared variable
        // yields an empty command.
        var command = EvaluateStringExpression(arguments[0]);
        if (arguments[0].TrimStart().StartsWith("@", StringComparison.Ordinal))
        {
            command = EvaluateAssignedVariable(source, arguments[0]);
        }

        // A command that is itself an EXEC becomes a CALL, with the remaining arguments passed
        // through BuildCall.
        if (Regex.IsMatch(command, @"^\s*EXEC(?:UTE)?\s", RegexOptions.IgnoreCase))
        {
            return $"{BuildCall(command, arguments.Skip(1), mappings)}\n";
        }

        // Replaces ISNULL( with NVL(, applies the mappings and collapses whitespace before the
        // command is embedded as a literal.
        command = RewriteCommand(command, mappings);
        if (arguments.Count == 1)
        {
            return $"EXECUTE IMMEDIATE '{EscapeLiteral(command)}';\n";
        }

        var declarations = new StringBuilder();
        var bindings = new List<string>();
        // Starts at 1 because argument 0 is the command. For example, `EXEC('SELECT ?', 5) AT [S]`
        // gives `BIND_1 NUMBER DEFAULT 5` and `USING (BIND_1)`.
        for (var index = 1; index < arguments.Count; index++)
        {
            var binding = $"BIND_{index}";
            bindings.Add(binding);
            declarations.AppendLine($"  {binding} NUMBER DEFAULT {arguments[index].Trim()};");
        }

        return
            "EXECUTE IMMEDIATE $$\n" +
            "DECLARE\n" +
            $"  SQL_TEXT VARCHAR DEFAULT '{EscapeLiteral(command)}';\n" +
            $"{declarations}" +
            "  QUERY_RESULT RESULTSET;\n" +
            "BEGIN\n" +
            $"  QUERY_RESULT := (EXECUTE IMMEDIATE :SQL_TEXT USING ({string.Join(", ", bindings)}));\n" +
            "  RETURN TABLE(QUERY_RESULT);\n" +
            "END;\n" +
            "$$;";
    }

    /// <summary>
    /// Returns null unless the source is exactly one runtime-named DROP on the linked server. The
    /// notes must also contain the one-to-one runtime-name sentence for that database and schema
    /// and declare the variable as VARCHAR(128).
    /// </summary>
    public string? BuildTopLevelRuntimeIdentifierDrop(string source, string context)
    {
        var drop = TopLevelRuntimeIdentifierDropRegex().Match(source);
        if (!drop.Success)
        {
            return null;
        }

        var database = drop.Groups["database"].Value;
        var schema = drop.Groups["schema"].Value;
        var variableName = drop.Groups["name"].Value;
        // For database Sales and schema dbo, this is `[Sales].[dbo].[<runtime-name>] maps
        // one-to-one to CURRENT_DATABASE().CURRENT_SCHEMA()."<same-runtime-name>"`, and it must
        // appear verbatim, ignoring case.
        var canonicalRuntimeNameDisposition =
            $"[{database}].[{schema}].[<{RuntimeNamePlaceholder}>] {OneToOneMappingDisposition} to " +
            "CURRENT_DATABASE().CURRENT_SCHEMA().\"<same-runtime-name>\"";
        var approvedDisposition = context.Contains(canonicalRuntimeNameDisposition,
            StringComparison.OrdinalIgnoreCase);
        // The declaration is looked up in the notes, because the source holds only the DROP
        // statement.
        var variableDeclaration = ParameterRegex().Matches(context).Cast<Match>().Any(declaration =>
            string.Equals(declaration.Groups["name"].Value, variableName,
                StringComparison.OrdinalIgnoreCase) &&
            string.Equals(declaration.Groups["type"].Value, "VARCHAR",
                StringComparison.OrdinalIgnoreCase) &&
            string.Equals(declaration.Groups["width"].Value.Trim(), "128",
                StringComparison.Ordinal));
        if (!approvedDisposition || !variableDeclaration)
        {
            return null;
        }

        // The script translates characters with the paired lists, keeps or replaces each
        // character, and cuts the name to 128 characters. It rejects any lone `]` and undoubles
        // `]]`. It then drops the table in the current database and schema, doubling `"` in each
        // quoted part. Example: `a]]b` passes as `a]b`, while `a]b` raises
        // INVALID_SOURCE_IDENTIFIER.
        return
            "DECLARE\n" +
            "  INVALID_SOURCE_IDENTIFIER EXCEPTION (-20002, 'Runtime identifier is invalid or has no approved canonical local mapping');\n" +
            "  BEST_FIT_OBJECT_NAME VARCHAR := TRANSLATE(\n" +
            $"    {variableName.ToUpperInvariant()},\n" +
            $"    '{EscapeLiteral(Windows1252BestFitSourceCharacters)}',\n" +
            $"    '{EscapeLiteral(Windows1252BestFitTargetCharacters)}');\n" +
            "  SOURCE_CODEPAGE_OBJECT_NAME VARCHAR DEFAULT '';\n" +
            "  BOUND_OBJECT_NAME VARCHAR;\n" +
            "  LOGICAL_OBJECT_NAME VARCHAR;\n" +
            "  CHARACTER_VALUE VARCHAR;\n" +
            "  CODE_POINT INTEGER;\n" +
            "BEGIN\n" +
            "  IF (BEST_FIT_OBJECT_NAME IS NULL) THEN\n" +
            "    SOURCE_CODEPAGE_OBJECT_NAME := NULL;\n" +
            "  ELSEIF (LENGTH(BEST_FIT_OBJECT_NAME) > 0) THEN\n" +
            "    FOR INDEX_VALUE IN 1 TO LENGTH(BEST_FIT_OBJECT_NAME) DO\n" +
            "      CHARACTER_VALUE := SUBSTR(BEST_FIT_OBJECT_NAME, INDEX_VALUE, 1);\n" +
            "      CODE_POINT := UNICODE(CHARACTER_VALUE);\n" +
            "      IF (CODE_POINT <= 127\n" +
            "          OR CODE_POINT IN (129, 141, 143, 144, 157)\n" +
            $"          OR POSITION(CHARACTER_VALUE IN '{EscapeLiteral(Windows1252ExtendedCharacters)}') > 0) THEN\n" +
            "        SOURCE_CODEPAGE_OBJECT_NAME := SOURCE_CODEPAGE_OBJECT_NAME || CHARACTER_VALUE;\n" +
            "      ELSE\n" +
            "        SOURCE_CODEPAGE_OBJECT_NAME := SOURCE_CODEPAGE_OBJECT_NAME\n" +
            "          || IFF(CODE_POINT > 65535, '??', '?');\n" +
            "      END IF;\n" +
            "    END FOR;\n" +
            "  END IF;\n" +
            "  BOUND_OBJECT_NAME := LEFT(SOURCE_CODEPAGE_OBJECT_NAME, 128);\n" +
            "  IF (POSITION(']' IN REPLACE(BOUND_OBJECT_NAME, ']]', '')) > 0) THEN\n" +
            "    RAISE INVALID_SOURCE_IDENTIFIER;\n" +
            "  END IF;\n" +
            "  LOGICAL_OBJECT_NAME := REPLACE(BOUND_OBJECT_NAME, ']]', ']');\n" +
            "  EXECUTE IMMEDIATE 'DROP TABLE IF EXISTS \"' || REPLACE(CURRENT_DATABASE(), '\"', '\"\"') || '\".\"' || REPLACE(CURRENT_SCHEMA(), '\"', '\"\"') || '\".\"' || REPLACE(:LOGICAL_OBJECT_NAME, '\"', '\"\"') || '\"';\n" +
            "END;";
    }

    public string? BuildDirectProcedureCall(string source,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var execute = DirectRemoteProcedureRegex().Match(source);
        if (!execute.Success)
        {
            return source;
        }

        var sourceName = NormalizeName(execute.Groups["name"].Value);
        // Matches by name suffix in either direction. For example, `[Srv].[Db].[dbo].[P]`
        // normalises to `Srv.Db.dbo.P`, which ends with the parts of a mapping source
        // `[Db].[dbo].[P]`.
        var mapping = mappings.FirstOrDefault(candidate =>
            NamesEndWith(candidate.Source, sourceName));
        if (mapping is null)
        {
            return source;
        }

        return $"CALL {mapping.Target}({string.Join(", ", SplitArguments(execute.Groups["arguments"].Value))})\n";
    }

    /// <summary>
    /// The command comes only from string literals, with no variable lookup. If it is not an EXEC
    /// of a bracketed name, BuildCall returns the command text itself, and that text is wrapped in
    /// the result assignment.
    /// </summary>
    public string? BuildDynamicProcedureCall(string source,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var procedure = ParseProcedure(source);
        var execute = ExecuteArgumentsRegex().Match(source);
        if (procedure is null || !execute.Success)
        {
            return source;
        }

        var arguments = SplitArguments(execute.Groups["arguments"].Value);
        var command = EvaluateStringExpression(arguments[0]);
        var call = BuildCall(command, arguments.Skip(1), mappings);
        return
            $"CREATE OR REPLACE PROCEDURE {procedure.Name}({procedure.TargetParameters})\n" +
            "RETURNS TABLE (probe_value NUMBER)\n" +
            "LANGUAGE SQL\n" +
            "EXECUTE AS CALLER\n" +
            "AS\n" +
            "$$\n" +
            "DECLARE\n" +
            "  QUERY_RESULT RESULTSET;\n" +
            "BEGIN\n" +
            $"  QUERY_RESULT := ({call});\n" +
            "  RETURN TABLE(QUERY_RESULT);\n" +
            "END;\n" +
            "$$;";
    }

    /// <summary>
    /// Wraps the remote command as an EXECUTE IMMEDIATE result set, then appends the translated
    /// statements that followed the remote call.
    /// </summary>
    public string? BuildResultProcedure(string source,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var procedure = ParseProcedure(source);
        var execute = ExecuteArgumentsRegex().Match(source);
        if (procedure is null || !execute.Success)
        {
            return source;
        }

        var commandArgument = SplitArguments(execute.Groups["arguments"].Value)[0];
        var command = EvaluateStringExpression(commandArgument);
        if (commandArgument.TrimStart().StartsWith("@", StringComparison.Ordinal))
        {
            command = EvaluateAssignedVariable(source, commandArgument);
        }

        command = RewriteCommand(command, mappings);
        // Runs after the mappings, so the ORDER BY rewriter sees the target names.
        command = TSqlOrderByNullOrderingRewriter.Rewrite(command);
        var tail = ProcedureTailRegex().Match(source);
        var renderedTail = string.Empty;
        if (tail.Success)
        {
            renderedTail = TranslateTail(tail.Groups["tail"].Value);
        }

        return
            $"CREATE OR REPLACE PROCEDURE {procedure.Name}({procedure.TargetParameters})\n" +
            "RETURNS TABLE (probe_value NUMBER)\n" +
            "LANGUAGE SQL\n" +
            "EXECUTE AS CALLER\n" +
            "AS\n" +
            "$$\n" +
            "DECLARE\n" +
            "  QUERY_RESULT RESULTSET;\n" +
            "BEGIN\n" +
            $"  QUERY_RESULT := (EXECUTE IMMEDIATE '{EscapeLiteral(command)}');\n" +
            $"{renderedTail}" +
            "  RETURN TABLE(QUERY_RESULT);\n" +
            "END;\n" +
            "$$;";
    }

    /// <summary>
    /// Each unmet requirement falls back to the deferred stub: a parsed procedure, a namespace in
    /// the notes, a concatenated identifier, and a VARCHAR(128) initializer or parameter for it.
    /// </summary>
    public string? BuildRuntimeIdentifierProcedure(string source, string context)
    {
        var procedure = ParseProcedure(source);
        if (procedure is null)
        {
            return BuildDeferredProcedure(source);
        }

        // When the notes list several prefixes, the last one decides where the table is dropped.
        var schemaMapping = NamespaceMappingRegex().Matches(context).Cast<Match>().LastOrDefault();
        if (schemaMapping is null)
        {
            return BuildDeferredProcedure(source);
        }

        var database = schemaMapping.Groups["database"].Value;
        var schema = schemaMapping.Groups["schema"].Value;
        var identifierReference = RuntimeIdentifierReferenceRegex().Match(source);
        if (!identifierReference.Success)
        {
            return BuildDeferredProcedure(source);
        }

        // Only the first DECLARE with a literal is checked; it is used only when it declares the
        // concatenated variable with width 128, otherwise a procedure parameter is required.
        var initializer = RuntimeIdentifierInitializerRegex().Match(source);
        string boundedExpression;
        if (initializer.Success &&
            string.Equals(initializer.Groups["name"].Value, identifierReference.Groups["name"].Value,
                StringComparison.OrdinalIgnoreCase) &&
            string.Equals(initializer.Groups["width"].Value.Trim(), "128", StringComparison.Ordinal))
        {
            // The literal is undoubled and then re-escaped, e.g. `'O''Brien'` becomes O'Brien and
            // is emitted again as `'O''Brien'`.
            boundedExpression =
                "LEFT('" + EscapeLiteral(initializer.Groups["value"].Value.Replace("''", "'", StringComparison.Ordinal))
                    + "', 128)";
        }
        else
        {
            var parameter = FindProcedureParameter(procedure, identifierReference);
            if (parameter is null || parameter.SourceType != "VARCHAR" ||
                parameter.SourceWidth != "128")
            {
                return BuildDeferredProcedure(source);
            }

            boundedExpression = $"LEFT({parameter.Name}, 128)";
        }

        // A canonical name written as a placeholder (starting with `<`) is ignored, so the runtime
        // value is used.
        var canonicalMatch = CanonicalNameRegex().Match(context);
        var canonicalName = string.Empty;
        if (canonicalMatch.Success)
        {
            canonicalName = canonicalMatch.Groups["name"].Value;
            if (canonicalName.StartsWith("<", StringComparison.Ordinal))
            {
                canonicalName = string.Empty;
            }
        }

        // Precedence is a fixed canonical name first, then a lowercased runtime name, then the
        // runtime name as bound.
        var logicalExpression = "REPLACE(BOUND_OBJECT_NAME, ']]', ']')";
        if (context.Contains(CanonicalLowercaseDisposition,
                StringComparison.OrdinalIgnoreCase))
        {
            logicalExpression = "LOWER(REPLACE(BOUND_OBJECT_NAME, ']]', ']'))";
        }

        if (!string.IsNullOrEmpty(canonicalName))
        {
            logicalExpression = "'" + canonicalName.Replace("'", "''", StringComparison.Ordinal) + "'";
        }

        return
            $"CREATE OR REPLACE PROCEDURE {procedure.Name}({procedure.TargetParameters})\n" +
            "RETURNS VARCHAR\n" +
            "LANGUAGE SQL\n" +
            "EXECUTE AS CALLER\n" +
            "AS\n" +
            "$$\n" +
            "DECLARE\n" +
            "  INVALID_SOURCE_IDENTIFIER EXCEPTION (-20002, 'Runtime identifier is invalid or has no approved canonical local mapping');\n" +
            $"  BOUND_OBJECT_NAME VARCHAR := {boundedExpression};\n" +
            "  LOGICAL_OBJECT_NAME VARCHAR;\n" +
            "BEGIN\n" +
            "  IF (POSITION(']' IN REPLACE(BOUND_OBJECT_NAME, ']]', '')) > 0) THEN\n" +
            "    RAISE INVALID_SOURCE_IDENTIFIER;\n" +
            "  END IF;\n" +
            $"  LOGICAL_OBJECT_NAME := {logicalExpression};\n" +
            $"  EXECUTE IMMEDIATE 'DROP TABLE IF EXISTS \"{database.Replace("\"", "\"\"", StringComparison.Ordinal)}\".\"{schema.Replace("\"", "\"\"", StringComparison.Ordinal)}\".\"' || REPLACE(:LOGICAL_OBJECT_NAME, '\"', '\"\"') || '\"';\n" +
            "  RETURN 'done';\n" +
            "END;\n" +
            "$$;";
    }

    /// <summary>
    /// Needs at least one mapping, whose first entry is the insert target, and an NVARCHAR(200)
    /// parameter spliced through REPLACE; otherwise it returns the deferred stub.
    /// </summary>
    public string? BuildInterpolatedValueProcedure(string source,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var procedure = ParseProcedure(source);
        if (procedure is null || mappings.Count == 0)
        {
            return BuildDeferredProcedure(source);
        }

        var parameterReference = InterpolatedValueReferenceRegex().Match(source);
        var parameter = FindProcedureParameter(procedure, parameterReference);
        if (parameter is null || parameter.SourceType != "NVARCHAR" ||
            parameter.SourceWidth != "200")
        {
            return BuildDeferredProcedure(source);
        }

        // The generated code counts UTF-16 units and stops at 200. If a supplementary character
        // crosses that limit, only its high surrogate is appended as three bytes. For U+1F600:
        // (128512-65536)/1024 floors to 61, plus 55296 gives 55357, which is emitted as ED A0 BD.
        // A NULL parameter raises NULL_COMMAND.
        return
            $"CREATE OR REPLACE PROCEDURE {procedure.Name}({procedure.TargetParameters})\n" +
            "RETURNS VARCHAR\n" +
            "LANGUAGE SQL\n" +
            "EXECUTE AS CALLER\n" +
            "AS\n" +
            "$$\n" +
            "DECLARE\n" +
            "  NULL_COMMAND EXCEPTION (-20001, 'NULL dynamic command');\n" +
            "  UTF16_UNITS INTEGER DEFAULT 0;\n" +
            "  CHARACTER_VALUE VARCHAR;\n" +
            "  CODE_POINT INTEGER;\n" +
            "  HIGH_SURROGATE INTEGER;\n" +
            "  BOUNDED_BINARY BINARY DEFAULT TO_BINARY('', 'UTF-8');\n" +
            $"  SQL_TEXT VARCHAR := 'INSERT INTO {mappings[0].Target}(txt) SELECT TO_VARCHAR(" +
            $"CAST(? AS BINARY), ''UTF-8'')';\n" +
            "BEGIN\n" +
            $"  IF ({parameter.Name} IS NULL) THEN\n" +
            "    RAISE NULL_COMMAND;\n" +
            "  END IF;\n" +
            $"  IF (LENGTH({parameter.Name}) > 0) THEN\n" +
            $"    FOR INDEX_VALUE IN 1 TO LENGTH({parameter.Name}) DO\n" +
            $"      CHARACTER_VALUE := SUBSTR({parameter.Name}, INDEX_VALUE, 1);\n" +
            "      CODE_POINT := UNICODE(CHARACTER_VALUE);\n" +
            "      UTF16_UNITS := UTF16_UNITS + IFF(CODE_POINT > 65535, 2, 1);\n" +
            "      IF (UTF16_UNITS > 200) THEN\n" +
            "        IF (CODE_POINT > 65535 AND UTF16_UNITS = 201) THEN\n" +
            "          HIGH_SURROGATE := FLOOR((CODE_POINT - 65536) / 1024) + 55296;\n" +
            "          BOUNDED_BINARY := BOUNDED_BINARY || TO_BINARY(\n" +
            "            'ED' ||\n" +
            "            TO_CHAR(160 + FLOOR((HIGH_SURROGATE - 55296) / 64), 'XX') ||\n" +
            "            TO_CHAR(128 + MOD(HIGH_SURROGATE, 64), 'XX'),\n" +
            "            'HEX');\n" +
            "        END IF;\n" +
            "        BREAK;\n" +
            "      END IF;\n" +
            "      BOUNDED_BINARY := BOUNDED_BINARY || TO_BINARY(CHARACTER_VALUE, 'UTF-8');\n" +
            "    END FOR;\n" +
            "  END IF;\n" +
            "  EXECUTE IMMEDIATE :SQL_TEXT USING (BOUNDED_BINARY);\n" +
            "  RETURN 'done';\n" +
            "END;\n" +
            "$$;";
    }

    /// <summary>
    /// The second EXEC argument must be exactly an NVARCHAR(200) parameter. The generated loop
    /// keeps NULL as NULL and cuts at 200 UTF-16 units, but raises UNREPRESENTABLE_SPLIT when a
    /// supplementary character would be split. For example, 199 ordinary characters followed by an
    /// emoji reach 201 units and raise.
    /// </summary>
    public string? BuildBoundStringProcedure(string source, bool includeMarker)
    {
        var procedure = ParseProcedure(source);
        if (procedure is null)
        {
            return BuildDeferredProcedure(source);
        }

        var execute = ExecuteArgumentsRegex().Match(source);
        if (!execute.Success)
        {
            return BuildDeferredProcedure(source);
        }

        var arguments = SplitArguments(execute.Groups["arguments"].Value);
        if (arguments.Count < 2)
        {
            return BuildDeferredProcedure(source);
        }

        var parameter = FindProcedureParameter(procedure,
            ProcedureParameterReferenceRegex().Match(arguments[1]));
        if (parameter is null || parameter.SourceType != "NVARCHAR" ||
            parameter.SourceWidth != "200")
        {
            return BuildDeferredProcedure(source);
        }

        var marker = string.Empty;
        if (includeMarker)
        {
            // Adds the marker plus a plain line comment only when the caller asks for it; the
            // procedure body is otherwise the same.
            marker = "  " + RemoteMarker + "\n" +
                "  -- EXECUTE AT LINKED SERVER CONNECTION NOT SUPPORTED IN SNOWFLAKE\n";
        }

        return
            $"CREATE OR REPLACE PROCEDURE {procedure.Name}({procedure.TargetParameters})\n" +
            "RETURNS TABLE (probe_value VARCHAR)\n" +
            "LANGUAGE SQL\n" +
            "EXECUTE AS CALLER\n" +
            "AS\n" +
            "$$\n" +
            "DECLARE\n" +
            "  QUERY_RESULT RESULTSET;\n" +
            "  UNREPRESENTABLE_SPLIT EXCEPTION (-20002, 'NVARCHAR boundary bisects a supplementary character');\n" +
            "  UTF16_UNITS INTEGER DEFAULT 0;\n" +
            "  CHARACTER_VALUE VARCHAR;\n" +
            "  CODE_POINT INTEGER;\n" +
            "  BOUNDED_VALUE VARCHAR DEFAULT '';\n" +
            "BEGIN\n" +
            $"  IF ({parameter.Name} IS NULL) THEN\n" +
            "    BOUNDED_VALUE := NULL;\n" +
            $"  ELSEIF (LENGTH({parameter.Name}) > 0) THEN\n" +
            $"    FOR INDEX_VALUE IN 1 TO LENGTH({parameter.Name}) DO\n" +
            $"      CHARACTER_VALUE := SUBSTR({parameter.Name}, INDEX_VALUE, 1);\n" +
            "      CODE_POINT := UNICODE(CHARACTER_VALUE);\n" +
            "      UTF16_UNITS := UTF16_UNITS + IFF(CODE_POINT > 65535, 2, 1);\n" +
            "      IF (UTF16_UNITS > 200) THEN\n" +
            "        IF (CODE_POINT > 65535 AND UTF16_UNITS = 201) THEN\n" +
            "          RAISE UNREPRESENTABLE_SPLIT;\n" +
            "        END IF;\n" +
            "        BREAK;\n" +
            "      END IF;\n" +
            "      BOUNDED_VALUE := BOUNDED_VALUE || CHARACTER_VALUE;\n" +
            "    END FOR;\n" +
            "  END IF;\n" +
            $"{marker}" +
            "  QUERY_RESULT := (EXECUTE IMMEDIATE 'SELECT ? AS probe_value' USING (BOUNDED_VALUE));\n" +
            "  RETURN TABLE(QUERY_RESULT);\n" +
            "END;\n" +
            "$$;";
    }

    /// <summary>
    /// Applies the name mappings and then deletes every marker line, together with its line break.
    /// </summary>
    public string RewriteApprovedRendered(string rendered,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var updated = ApplyMappings(rendered, mappings);

        return LinkedServerDiagnosticLineRegex().Replace(updated, string.Empty);
    }

    public string RewriteMixedEndpointRendered(string rendered,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var externalExecution = ExternalExecutionRegex();
        // Rendered text that has the marker but no external-execution line is returned untouched.
        if (rendered.Contains(RemoteMarker, StringComparison.Ordinal) &&
            !externalExecution.IsMatch(rendered))
        {
            return rendered;
        }

        // After the mappings are applied and the marker lines removed, each external-execution
        // line is replaced by the marker and a `NULL;` statement.
        var updated = RewriteApprovedRendered(rendered, mappings);
        return externalExecution.Replace(updated,
            $"    {RemoteMarker}\n    NULL;");
    }

    public string AddRuntimeBindings(string source, string rendered)
    {
        if (ExecuteImmediateWithBindingsRegex().IsMatch(rendered))
        {
            return rendered;
        }

        var execute = ExecuteArgumentsRegex().Match(source);
        if (!execute.Success)
        {
            return rendered;
        }

        var bindings = SplitArguments(execute.Groups["arguments"].Value).Skip(1)
            .Where(argument => argument.TrimStart().StartsWith("@", StringComparison.Ordinal))
            .Select(argument => argument.Trim().TrimStart('@').ToUpperInvariant()).ToList();
        if (bindings.Count == 0)
        {
            return rendered;
        }

        // The doubled braces yield `${command}`, the regex substitution for the captured command.
        // Every EXECUTE IMMEDIATE statement in the text receives the same USING list.
        return ExecuteImmediateCommandRegex().Replace(rendered,
            $"EXECUTE IMMEDIATE ${{command}} USING ({string.Join(", ", bindings)});");
    }

    /// <summary>
    /// Returns the command unchanged if it is not an EXEC of a bracketed three- or four-part name.
    /// An unmapped name is emitted in dotted, unquoted form.
    /// </summary>
    private static string BuildCall(string command, IEnumerable<string> arguments,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var match = ProcedureCallRegex().Match(command);
        if (!match.Success)
        {
            return command;
        }

        var sourceName = NormalizeName(match.Groups["name"].Value);
        var mapping = mappings.FirstOrDefault(candidate =>
            NamesEndWith(candidate.Source, sourceName));
        var target = sourceName;
        if (mapping is not null)
        {
            target = mapping.Target;
        }

        var renderedArguments = string.Join(", ",
            arguments.Select(argument => argument.Trim()).Select(argument => argument.StartsWith("@", StringComparison.Ordinal)
                ? argument.TrimStart('@').ToUpperInvariant()
                : argument));
        return $"CALL {target}({renderedArguments})";
    }

    private static string RewriteCommand(string command,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        // The ISNULL( replacement is a plain case-insensitive text swap across the whole command.
        var rewritten = command.Replace("ISNULL(", "NVL(", StringComparison.OrdinalIgnoreCase);
        rewritten = ApplyMappings(rewritten, mappings);
        return WhitespaceRegex().Replace(rewritten, " ").Trim();
    }

    /// <summary>
    /// Each mapping is tried in bracketed and in dotted form. Mappings run in list order, so a
    /// later mapping sees the output of earlier ones.
    /// </summary>
    private static string ApplyMappings(string text,
        IReadOnlyList<TSqlLinkedServerNameMapping> mappings)
    {
        var rewritten = text;

        foreach (var mapping in mappings)
        {
            rewritten = ReplaceName(rewritten, mapping.Source, mapping.Target);
            rewritten = ReplaceName(rewritten, NormalizeName(mapping.Source), mapping.Target);
        }

        return rewritten;
    }

    private static string ReplaceName(string text, string name, string replacement)
    {
        // The lookahead stops a match on the prefix of a longer name; for example, `Db.dbo.T` does
        // not match inside `Db.dbo.Table`. The lambda makes the target literal, so a `$` in it is
        // not read as a substitution.
        return Regex.Replace(text, Regex.Escape(name) + @"(?![\w@$#])", _ => replacement,
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }

    private static bool IsAsUserOrLoginExecute(string source)
    {
        // Checks blanked code, so `AS USER =` inside a comment or string does not count.
        return Regex.IsMatch(BlankCommentsAndStringLiterals(source), @"\bAS\s+(?:USER|LOGIN)\s*=",
            RegexOptions.IgnoreCase);
    }

    private static IReadOnlyList<TSqlLinkedServerNameMapping> GetMappings(string context)
    {
        var mappings = new List<TSqlLinkedServerNameMapping>();
        foreach (Match match in NameMappingRegex().Matches(context))
        {
            // Targets are rewritten with double-quoted parts so they can be emitted directly into
            // Snowflake SQL.
            mappings.Add(new TSqlLinkedServerNameMapping(
                match.Groups["source"].Value,
                QuoteName(match.Groups["target"].Value)));
        }

        return mappings;
    }

    private static ProcedureInfo? ParseProcedure(string source)
    {
        var match = ProcedureRegex().Match(source);
        if (!match.Success)
        {
            return null;
        }

        var parameters = new List<ProcedureParameter>();
        foreach (Match parameter in ParameterRegex().Matches(match.Groups["parameters"].Value))
        {
            var name = parameter.Groups["name"].Value.ToUpperInvariant();
            var type = parameter.Groups["type"].Value.ToUpperInvariant();
            // BIT maps to BOOLEAN and INT to NUMBER; VARCHAR and NVARCHAR both become VARCHAR, and
            // the width is kept only for the checks made by callers.
            var snowflakeType = type switch
            {
                "BIT" => "BOOLEAN",
                "INT" => "NUMBER",
                _ => "VARCHAR"
            };
            parameters.Add(new ProcedureParameter(name, type,
                parameter.Groups["width"].Value.Trim(), $"{name} {snowflakeType}"));
        }

        return new ProcedureInfo(
            match.Groups["name"].Value,
            string.Join(", ", parameters.Select(parameter => parameter.TargetDeclaration)),
            parameters);
    }

    /// <summary>
    /// Returns null when the reference did not match or names no parameter; names are compared
    /// ignoring case and without `@`.
    /// </summary>
    private static ProcedureParameter? FindProcedureParameter(ProcedureInfo procedure, Match reference)
    {
        if (!reference.Success)
        {
            return null;
        }

        var name = reference.Groups["name"].Value;
        return procedure.Parameters.FirstOrDefault(parameter =>
            string.Equals(parameter.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    private static string EvaluateAssignedVariable(string source, string variable)
    {
        var name = variable.Trim();
        // Uses the first DECLARE of that variable and evaluates only its string literals.
        var assignment = VariableAssignmentRegex().Matches(source).Cast<Match>().FirstOrDefault(candidate =>
            string.Equals(candidate.Groups["name"].Value, name, StringComparison.OrdinalIgnoreCase));
        return assignment is null
            ? string.Empty
            : EvaluateStringExpression(assignment.Groups["value"].Value);
    }

    private static string EvaluateStringExpression(string expression)
    {
        var value = new StringBuilder();
        foreach (Match literal in StringLiteralRegex().Matches(expression))
        {
            value.Append(literal.Groups["value"].Value.Replace("''", "'", StringComparison.Ordinal));
        }

        return value.ToString();
    }

    /// <summary>
    /// Splits on commas outside single quotes and treats `''` inside a string as an escaped quote.
    /// Parentheses are not tracked, so a comma in a function call outside a string also splits.
    /// Empty input gives one empty element.
    /// </summary>
    private static List<string> SplitArguments(string arguments)
    {
        var values = new List<string>();
        var start = 0;
        var inString = false;
        for (var index = 0; index < arguments.Length; index++)
        {
            if (arguments[index] == '\'')
            {
                if (inString && index + 1 < arguments.Length && arguments[index + 1] == '\'')
                {
                    index++;
                }
                else
                {
                    inString = !inString;
                }
            }
            else if (arguments[index] == ',' && !inString)
            {
                values.Add(arguments[start..index].Trim());
                start = index + 1;
            }
        }

        values.Add(arguments[start..].Trim());
        return values;
    }

    private static string BlankCommentsAndStringLiterals(string source)
    {
        // Strings shrink to `''` so the statement shape stays intact, comments become one space so
        // adjoining tokens stay apart, and identifiers are returned as they are.
        return CommentOrLiteralRegex().Replace(source,
            match => match.Value[0] switch
            {
                '\'' => "''",
                '-' or '/' => " ",
                _ => match.Value
            });
    }

    private static bool NamesLinkedServerDisposition(string code, string context)
    {
        // A server counts only when it is both named in the notes and the target of an AT in the
        // code, ignoring case.
        var dispositionServers = LinkedServerDispositionRegex().Matches(context)
            .Select(match => match.Groups["server"].Value)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        return dispositionServers.Count > 0 &&
            RemoteExecutionRegex().Matches(code).Any(match =>
                dispositionServers.Contains(match.Groups["server"].Value));
    }

    /// <summary>
    /// Returns an empty string when neither form appears, which makes TryCreateContext treat the
    /// endpoint as unapproved.
    /// </summary>
    private static string GetEndpoint(string source)
    {
        var execute = RemoteExecutionRegex().Match(source);

        if (execute.Success)
        {
            return execute.Groups["server"].Value;
        }

        var procedure = DirectRemoteProcedureRegex().Match(source);
        if (procedure.Success)
        {
            return procedure.Groups["server"].Value;
        }

        return string.Empty;
    }

    /// <summary>
    /// For example, `[Db].[dbo]."t"` becomes `"Db"."dbo"."t"`, with any `"` inside a part doubled.
    /// </summary>
    private static string QuoteName(string name)
    {
        var parts = IdentifierPartRegex().Matches(name)
            .Select(GetIdentifierPart)
            .Select(part => $"\"{part.Replace("\"", "\"\"", StringComparison.Ordinal)}\"");
        return string.Join(".", parts);
    }

    /// <summary>
    /// Keeps only bracketed parts, e.g. `[A].[B]` becomes `A.B`; a quoted part is dropped.
    /// </summary>
    private static string NormalizeName(string name)
    {
        return string.Join(".", BracketedIdentifierPartRegex().Matches(name).Select(match => match.Groups[1].Value));
    }

    /// <summary>
    /// Symmetric suffix test: `a.b.c` and `b.c` match either way round, while `a.c` and `b.c` do
    /// not.
    /// </summary>
    private static bool NamesEndWith(string left, string right)
    {
        var leftParts = GetNameParts(left);
        var rightParts = GetNameParts(right);

        return NamePartsEndWith(leftParts, rightParts) || NamePartsEndWith(rightParts, leftParts);
    }

    private static IReadOnlyList<string> GetNameParts(string name)
    {
        var parts = IdentifierPartRegex().Matches(name).Select(GetIdentifierPart).ToList();
        // Falls back to splitting on dots for names with no brackets or quotes, such as the output
        // of NormalizeName.
        return parts.Count > 0 ? parts : name.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    private static bool NamePartsEndWith(IReadOnlyList<string> name, IReadOnlyList<string> suffix)
    {
        // An empty suffix never matches, and neither does one longer than the name.
        if (suffix.Count == 0 || suffix.Count > name.Count)
        {
            return false;
        }

        var offset = name.Count - suffix.Count;
        for (var index = 0; index < suffix.Count; index++)
        {
            if (!NameComparer.Equals(name[offset + index], suffix[index]))
            {
                return false;
            }
        }

        return true;
    }

    private static string EscapeLiteral(string value)
    {
        // Backslashes are doubled too, because a backslash starts an escape in a Snowflake
        // single-quoted string.
        return value.Replace(@"\", @"\\", StringComparison.Ordinal).Replace("'", "''", StringComparison.Ordinal);
    }

    private static string GetIdentifierPart(Match match)
    {
        return match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
    }

    private static string TranslateTail(string tail)
    {
        var normalized = tail.Trim();
        if (string.IsNullOrEmpty(normalized))
        {
            return string.Empty;
        }

        return
            "  " +
            Regex.Replace(normalized, @"'(?:''|[^'])*'|@@\w*|@",
                    match => match.Value == "@" ? ":" : match.Value)
                .Replace("\n", "\n  ", StringComparison.Ordinal) +
            "\n";
    }
}
