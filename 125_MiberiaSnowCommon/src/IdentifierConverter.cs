/*
 * Rewrites SQL identifiers into names valid for a target language. The result can be one joined
 * string, a list of parts, a JavaScript member-access expression, or an emitted atom, and the last
 * two carry a replaced-identifiers warning. Each part runs through a fixed pipeline: double-quote
 * handling, character mappings, an underscore before a leading digit, reserved keyword handling,
 * then invalid character replacement. Every step is driven by settable or overridable properties,
 * so subclasses change results by overriding them. Only the last step reports a change, and that
 * flag alone decides whether a warning is added.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.Text;
using Zenletia.JavaScript.AST;
using static Zenletia.JavaScript.AST.JSEmit;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public class IdentifierConverter
{
    /// <summary>
    /// {0} is filled with InputLanguageValidIdentCharacters. A part is then either a run of word
    /// characters and those extra characters, or one or more adjacent double-quoted runs. Dots and
    /// other separators match neither alternative, so they split parts.
    /// </summary>
    private const string SplitIdentRegex = @"[\w{0}]+|(""[^""]+"")+";
    /// <summary>
    /// {0} is filled with OutputLanguageValidIdentCharacters. Each single character outside ASCII
    /// letters, digits and those extra characters is a match, so non-ASCII letters count as invalid
    /// too.
    /// </summary>
    private const string InvalidCharacterRegex = @"[^A-Za-z\d{0}]";
    private readonly IEwiProcessor ewiProcessor;

    public string InputLanguageValidIdentCharacters { get; set; } = "$#";
    public virtual string OutputLanguageValidIdentCharacters { get; set; } = "$_";
    public string NewQualifiedNameDelimiter { get; set; } = "_";
    public virtual DoubleQuotesConversionBehavior DoubleQuotesConversion { get; set; } = DoubleQuotesConversionBehavior.PreserveQuotes;
    public virtual InvalidCharactersConversionBehaviors InvalidCharactersConversion { get; set; } = InvalidCharactersConversionBehaviors.Preserve;
    public enum DoubleQuotesConversionBehavior
    {
        RemoveCaseSensitive,
        RemoveCaseInsensitive,
        PreserveQuotes
    }

    /// <summary>
    /// Preserve is tested by equality, and GetCharacterReplacement compares the whole value. So
    /// RenameWithUtfCode, Remove and ReplaceDollarSign change characters only when set alone, while
    /// ChangeToUpperCase and AddDoubleQuotes are tested as bits.
    /// </summary>
    [Flags()]
    public enum InvalidCharactersConversionBehaviors
    {
        None = 0,
        RenameWithUtfCode = 2,
        Remove = 4,
        Preserve = 8,
        AddDoubleQuotes = 16,
        ChangeToUpperCase = 32,
        // A "$" becomes "_"; other invalid characters stay as they are.
        ReplaceDollarSign = 64
    }

    /// <summary>
    /// TransformReservedKeyword applies these in a fixed order: prefix underscore, suffix
    /// underscore, lower case, upper case, then quotes. With both case flags set, upper case wins.
    /// </summary>
    [Flags()]
    public enum ReservedKeywordConversionBehaviors
    {
        None = 0,
        AddUnderscore = 2,
        ChangeToLowerCase = 4,
        ChangeToUpperCase = 8,
        AddDoubleQuotes = 16,
        // A reserved keyword gets "_" appended (FULL becomes FULL_).
        AddSuffixToFix = 32,
        // The name is taken as reserved whatever the statement around it (this converter sees no statement).
        IgnoreKeywordContext = 64
    }

    /// <summary>
    /// ToSnowScript is true only for the SnowScript target. Language is stored for overrides such
    /// as the procedural converter's, which read it.
    /// </summary>
    public IdentifierConverter(IEwiProcessor ewiProcessor, TargetLanguages pLTargetLanguage, SourceLanguage language)
    {
        this.ewiProcessor = ewiProcessor;
        ToSnowScript = pLTargetLanguage == TargetLanguages.SnowScript;
        Language = language;
    }

    public bool ToSnowScript { get; set; }
    public SourceLanguage Language { get; set; }
    /// <summary>
    /// A null CharacterMappings skips the mapping step, and a null ReservedKeywordsInformation
    /// skips keyword handling.
    /// </summary>
    public virtual IDictionary<string, string> CharacterMappings { get; set; }
    public virtual IReservedKeywordsInformation ReservedKeywordsInformation { get; set; }
    public virtual ReservedKeywordConversionBehaviors ReservedKeywordConversion { get; set; }

    /// <summary>
    /// Chains the transformed parts as member accesses, so a.b.c becomes access of a, then .b, then
    /// .c. First() throws if the name has no parts.
    /// </summary>
    public JSExpr TransformNameToJSExprName(ISqlName name, IEwiProcessorContext ctx)
    {
        var jsEmit = JSEmit.Instance;
        var newSplittedIdents = TransformIdentifierNameSeparated(name, out var replacedIdentifiers);

        JSExpr newCall = jsEmit.SingleAccess(newSplittedIdents.First());
        foreach (var ident in newSplittedIdents.Skip(1))
        {
            newCall = jsEmit.ExprMemberAccess(newCall, ident);
        }
        if (replacedIdentifiers)
        {
            // The warning goes to the right of the finished chain and quotes the original
            // simple-qualified name.
            ewiProcessor.AddEwiDecoration(newCall, name, ctx, IssueName.ReplacedIdentifiers, CommentPos.Right, name.GetName(NameFormat.SimpleQualified));
        }
        return newCall;
    }

    /// <summary>
    /// The atom is built with no comments. When any invalid character was replaced, the warning is
    /// added above it and the returned node is the one with that comment.
    /// </summary>
    public TNode TransformNameToAtom<TNode>(ISqlName name, IEwiProcessorContext ctx, Func<string, Comments, TNode> atomToEmit) where TNode : class, IAtom
    {
        var newName = TransformIdentifierName(name, out var replacedInvalidCharacters);
        var atomResult = atomToEmit(newName, default);
        if (!replacedInvalidCharacters)
        {
            return atomResult;
        }
        var ewi = ewiProcessor.ProcessEWI(name, ctx, IssueName.ReplacedIdentifiers, name.GetName(NameFormat.SimpleQualified));
        atomResult = NodeCommentsUtils.AppendCommentAboveNode(ewi, atomResult);
        return atomResult;
    }

    public IEnumerable<string> TransformIdentifierNameSeparated(ISqlName variableName, out bool replacedInvalidCharacters)
    {
        var newName = new List<string>();
        replacedInvalidCharacters = false;
        foreach (var name in variableName.Names)
        {
            newName.Add(TransformIdentifierName(name, out var replacedInvalidCharactersNameLevel));
            // The part is transformed before || is evaluated, so every part is converted even
            // after an earlier one reported a change.
            replacedInvalidCharacters = replacedInvalidCharacters || replacedInvalidCharactersNameLevel;
        }
        return newName;
    }

    public IEnumerable<string> TransformIdentifierNameSeparated(string variableName, out bool replacedInvalidCharacters)
    {
        List<string> newName = [];
        replacedInvalidCharacters = false;
        // With the default "$#", my.#tmp yields "my" and "#tmp", and "a"."b.c" yields "a" and
        // "b.c" with their quotes, so a quoted part keeps its inner dot.
        foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(variableName, string.Format(SplitIdentRegex, InputLanguageValidIdentCharacters)))
        {
            newName.Add(TransformIdentifierName(match.Value, out var replacedInvalidCharactersNameLevel));
            replacedInvalidCharacters = replacedInvalidCharacters || replacedInvalidCharactersNameLevel;
        }
        return newName;
    }

    /// <summary>
    /// Later steps see earlier output. The keyword lookup gets the name after mappings and digit
    /// renaming, and the invalid character check runs on the final text.
    /// </summary>
    public virtual string TransformIdentifierName(string variableName, out bool replacedInvalidCharacters)
    {
        var newText = TransformDoubleQuotes(variableName);
        newText = ReplaceCharacterMappings(newText);
        newText = RenameDigitStartingIdent(newText);
        newText = RenameReservedWordIdent(newText);
        replacedInvalidCharacters = TryReplaceInvalidCharacters(newText, out newText);
        return newText;
    }

    /// <summary>
    /// Joins the converted parts with NewQualifiedNameDelimiter. With the default "_", schema.tab
    /// becomes schema_tab. The delimiter is empty before the first part.
    /// </summary>
    public virtual string TransformIdentifierName(ISqlName variableName, out bool replacedInvalidCharacters)
    {
        var newName = new StringBuilder();
        var delim = string.Empty;
        replacedInvalidCharacters = false;
        foreach (var name in variableName.Names)
        {
            newName.Append(delim);
            newName.Append(TransformIdentifierName(name, out var replacedInvalidCharactersNameLevel));
            replacedInvalidCharacters = replacedInvalidCharacters || replacedInvalidCharactersNameLevel;
            delim = NewQualifiedNameDelimiter;
        }
        return newName.ToString();
    }

    /// <summary>
    /// Virtual hook for upper-casing; string.ToUpper() uses the current culture.
    /// </summary>
    protected virtual string TransformToUpperCase(string keyword) => keyword.ToUpper();

    /// <summary>
    /// Each Replace runs on the previous result, so text produced by one mapping can be matched by
    /// a later key.
    /// </summary>
    private string ReplaceCharacterMappings(string newText)
    {
        if (CharacterMappings != null)
        {
            foreach (var keyValuePair in CharacterMappings)
            {
                newText = newText.Replace(keyValuePair.Key, keyValuePair.Value);
            }
        }
        return newText;
    }

    /// <summary>
    /// In .NET, \d also matches non-ASCII decimal digits. For example, "1col" becomes "_1col".
    /// </summary>
    private string RenameDigitStartingIdent(string newText)
    {
        if (System.Text.RegularExpressions.Regex.IsMatch(newText, @"^\d"))
            newText = "_" + newText;
        return newText;
    }

    private string RenameReservedWordIdent(string nameText)
    {
        if (!ShouldTryTransformReservedKeywordIdent(nameText))
            return nameText;
        return TransformReservedKeyword(nameText);
    }

    /// <summary>
    /// Keyword handling runs only when a behaviour is set, a keyword list is present, and the list
    /// reports the name as reserved.
    /// </summary>
    private bool ShouldTryTransformReservedKeywordIdent(string nameText)
        => ReservedKeywordConversion != ReservedKeywordConversionBehaviors.None
        && ReservedKeywordsInformation != null
        && ReservedKeywordsInformation.IsReservedKeyword(nameText);

    private string TransformDoubleQuotes(string nameText)
    {
        return DoubleQuotesConversion switch
        {
            DoubleQuotesConversionBehavior.RemoveCaseSensitive => NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(nameText),
            DoubleQuotesConversionBehavior.RemoveCaseInsensitive => LiteralEmitterUtils.SingleTrim(nameText, '\"').ToUpper(),
            _ => nameText,
        };
    }

    /// <summary>
    /// For example, with AddUnderscore and AddDoubleQuotes, FULL becomes _FULL and then "_FULL". A
    /// name that already starts and ends with a quote is not quoted again.
    /// </summary>
    private string TransformReservedKeyword(string nameText)
    {
        if ((ReservedKeywordConversion & ReservedKeywordConversionBehaviors.AddUnderscore) != 0)
            nameText = "_" + nameText;
        if ((ReservedKeywordConversion & ReservedKeywordConversionBehaviors.AddSuffixToFix) != 0)
            nameText += "_";
        if ((ReservedKeywordConversion & ReservedKeywordConversionBehaviors.ChangeToLowerCase) != 0)
            nameText = nameText.ToLower();
        if ((ReservedKeywordConversion & ReservedKeywordConversionBehaviors.ChangeToUpperCase) != 0)
            nameText = TransformToUpperCase(nameText);
        if ((ReservedKeywordConversion & ReservedKeywordConversionBehaviors.AddDoubleQuotes) != 0)
            nameText = nameText.StartsWith('\"') && nameText.EndsWith('\"') ? nameText : "\"" + nameText + "\"";
        return nameText;
    }

    /// <summary>
    /// Returns false with the name untouched when the behaviour is exactly Preserve or no invalid
    /// character is found. Otherwise upper-casing and quoting run before the per-match replacement,
    /// and true is returned even if the replacement keeps the characters.
    /// </summary>
    private bool TryReplaceInvalidCharacters(string name, out string newName)
    {
        newName = name;
        if (InvalidCharactersConversion == InvalidCharactersConversionBehaviors.Preserve)
        {
            return false;
        }
        var replaceIdentMatches = System.Text.RegularExpressions.Regex.Matches(name, string.Format(InvalidCharacterRegex, OutputLanguageValidIdentCharacters));
        if (replaceIdentMatches.Count < 1)
        {
            return false;
        }
        if ((InvalidCharactersConversion & InvalidCharactersConversionBehaviors.ChangeToUpperCase) != 0)
        {
            newName = TransformToUpperCase(newName);
        }
        // The quote check looks at the incoming name, not at the upper-cased copy.
        if ((InvalidCharactersConversion & InvalidCharactersConversionBehaviors.AddDoubleQuotes) != 0 && !CommonUtils.StartsAndEndsWithDoubleQuotes(name))
        {
            newName = "\"" + newName + "\"";
        }
        foreach (System.Text.RegularExpressions.Match match in replaceIdentMatches)
        {
            var charReplacement = GetCharacterReplacement(match);
            // string.Replace swaps every occurrence of the matched text at once, so later matches
            // of the same character find none left.
            newName = newName.Replace(match.Value, charReplacement);
        }
        return true;
    }

    private string GetCharacterReplacement(System.Text.RegularExpressions.Match match)
    {
        var replacement = InvalidCharactersConversion switch
        {
            InvalidCharactersConversionBehaviors.RenameWithUtfCode => GetUtf8Code(match),
            InvalidCharactersConversionBehaviors.Remove => string.Empty,
            InvalidCharactersConversionBehaviors.ReplaceDollarSign when match.Value == "$" => "_",
            _ => match.Value
        };
        return replacement;
    }

    /// <summary>
    /// Hex of the character's UTF-8 bytes joined by underscores. For example, a space gives _u20,
    /// and 'é' gives _uC3_A9 (C3-A9 with the dash replaced).
    /// </summary>
    private string GetUtf8Code(System.Text.RegularExpressions.Match match)
    {
        var chars = Encoding.UTF8;
        return ("_u" + BitConverter.ToString(chars.GetBytes(match.Value))).Replace("-", "_");
    }
}
