/*
 * Walks every syntax tree of a Script Task once with a shared walker that records string
 * assignments, file writes, directory searches, HTTP client use, Basic authorization literals, an
 * OAuth2 grant type and JSON deserialization. After all trees are walked, each collected
 * expression is broken into ordered terms by following assigned names through the finished
 * assignment table. The assignment table is shared across all trees, so a name assigned in two
 * places resolves to whichever was visited last. Bulk copies go to the injected reader, which is
 * handed the same term resolver so its expressions resolve against the same table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>Reads a Script Task's C# for the files it writes, the folders it searches, the literals and package variables its strings are built from, and its use of HTTP, Basic authentication, OAuth2 grant types and JSON deserialization.</summary>
[Export(typeof(ISsisScriptReader))]
public sealed class SsisScriptReader : ISsisScriptReader
{
    /// <summary>How many passes an assigned name is followed through, guarding a chain that names itself.</summary>
    private const int InlineDepth = 4;

    /// <summary>The literal a Basic authorization header is built with.</summary>
    private const string BasicLiteral = "\"Basic \"";

    /// <summary>The name of a string constant holding an OAuth2 grant type.</summary>
    private const string GrantTypeConstant = "grantType";

    /// <summary>JSON.NET's deserializer.</summary>
    private const string DeserializeCall = "DeserializeObject";

    /// <summary>The file calls whose first argument is the file they write.</summary>
    private static readonly HashSet<string> WriteCalls = new(StringComparer.Ordinal)
    {
        nameof(File.CreateText),
        nameof(File.WriteAllText),
        nameof(File.WriteAllBytes),
        nameof(File.AppendAllText)
    };

    /// <summary>The clients that put a request on the wire.</summary>
    private static readonly HashSet<string> HttpClients = new(StringComparer.Ordinal)
    {
        nameof(System.Net.Http.HttpClient),
        nameof(System.Net.WebClient)
    };

    /// <summary>
    /// Modifiers a field may carry and still be recorded as an assignment; a field with any other
    /// modifier, such as volatile, is passed over.
    /// </summary>
    private static readonly HashSet<string> FieldModifiers = new(StringComparer.Ordinal)
    {
        "public",
        "private",
        "protected",
        "internal",
        "static",
        "readonly",
        "const"
    };

    /// <summary>A grant type in form text, unquoted.</summary>
    private static readonly Regex GrantTypeLiteral = new(
        @"grant_type\s*=\s*(?<grant>[A-Za-z_]+)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>A quoted grant type, receiving an assignment.</summary>
    private static readonly Regex GrantTypeValue = new(
        @"^""(?<grant>[A-Za-z_]+)""$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private static readonly Regex Identifier = new(
        @"^[A-Za-z_][A-Za-z0-9_]*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The bulk-copy reader, called once per Read with the trees and a resolver bound to this
    /// read's assignment table.
    /// </summary>
    private readonly ISsisScriptBulkCopyReader bulkCopies;

    [ImportingConstructor]
    public SsisScriptReader(ISsisScriptBulkCopyReader bulkCopies)
        => this.bulkCopies = bulkCopies;

    /// <summary>
    /// Walks first and resolves afterwards, because a name used before its assignment in source
    /// order can only resolve once the whole table is built.
    /// </summary>
    public SsisScriptSource Read(SsisScriptTrees trees)
    {
        var walker = new Walker();
        for (var source = 0; source < trees.Roots.Count; source++)
        {
            // Set before each visit so a grant type found in this tree is ordered by tree index
            // first, then by position.
            walker.File = source;
            walker.Visit(trees.Roots[source]);
        }

        // The raw expressions stay unresolved here; each consumer below resolves them on demand to
        // the same depth.
        var raw = walker.Assignments;
        // Each recorded name keeps its source text beside its resolved terms.
        var assignments = raw.ToDictionary(
            pair => pair.Key,
            pair => new SsisScriptValue(pair.Value.ToString(), Terms(pair.Value, raw, InlineDepth)),
            StringComparer.Ordinal);
        // A write keeps the first argument as written, its terms, and the encoding read from its
        // later arguments.
        var writes = new List<SsisScriptWrite>();
        writes.AddRange(walker.Writes.Select(
            write => new SsisScriptWrite(
                write.Argument.ToString(),
                Terms(write.Argument.Expression, raw, InlineDepth),
                write.Encoding)));
        // For a search inside a directory loop, Folder is already the outer loop's directory, so
        // the terms and text describe that directory.
        var listings = new List<SsisScriptListing>();
        listings.AddRange(walker.Listings.Select(
            listing => new SsisScriptListing(
                Terms(listing.Folder, raw, InlineDepth),
                listing.Pattern,
                listing.Folder.ToString(),
                listing.Loop,
                listing.Skipped)));

        return new SsisScriptSource(
            assignments,
            writes,
            listings,
            walker.MakesHttpCalls,
            walker.GrantType,
            walker.UsesBasicAuth,
            bulkCopies.Read(trees, expression => Terms(expression, raw, InlineDepth)),
            walker.DeserializesJson);
    }

    /// <summary>The concatenation of an expression as ordered literal and expression terms. An identifier assigned elsewhere in the script is followed through its assignment.</summary>
    public static IReadOnlyList<SsisScriptTerm> Terms(
        ExpressionSyntax expression,
        IReadOnlyDictionary<string, ExpressionSyntax> raw,
        int depth)
    {
        // Each operand of the concatenation contributes one term, or the terms of an assignment it
        // is followed into.
        var terms = new List<SsisScriptTerm>();
        foreach (var operand in Concatenated(expression))
        {
            var text = operand.ToString();
            var literal = SsisCSharpSyntax.StringValue(operand);
            // Literals are tested first, so a quoted string is never looked up as a name.
            if (literal is not null)
            {
                terms.Add(SsisScriptTerm.Literal(literal));
                continue;
            }

            var variable = VariableRead(operand);
            if (variable is not null)
            {
                terms.Add(SsisScriptTerm.Variable(variable));
                continue;
            }

            // Any operand whose text starts with DateTime.Now or DateTime.Today, including a
            // formatted call on it, becomes one timestamp term holding the full text.
            if (text.StartsWith("DateTime.Now", StringComparison.Ordinal)
                || text.StartsWith("DateTime.Today", StringComparison.Ordinal))
            {
                terms.Add(SsisScriptTerm.Timestamp(text));
                continue;
            }

            // Only a bare name with a recorded assignment is followed, and each hop spends one
            // unit of depth. With a = b and b = a at depth 4 the chain goes a, b, a, b, a and
            // stops at depth 0, giving one unresolved term "a".
            if (operand is IdentifierNameSyntax &&
                Identifier.IsMatch(text) &&
                depth > 0 &&
                raw.TryGetValue(text, out var assignment))
            {
                var agreed = Terms(assignment, raw, depth - 1);
                if (agreed.Count > 0)
                {
                    terms.AddRange(agreed);
                    continue;
                }
            }

            // The operand's own source text is kept so the caller can still show what was not
            // resolved.
            terms.Add(SsisScriptTerm.Unresolved(text));
        }

        return terms;
    }

    /// <summary>
    /// Flattens a chain of + into operands in left-to-right order. "x" + y + "z" parses as ("x" +
    /// y) + "z"; pushing Right before Left pops "x", then y, then "z". Any addition is split this
    /// way, while a parenthesized sum stays one operand.
    /// </summary>
    private static List<ExpressionSyntax> Concatenated(ExpressionSyntax expression)
    {
        var operands = new List<ExpressionSyntax>();
        var stack = new Stack<ExpressionSyntax>();
        stack.Push(expression);
        while (stack.TryPop(out var candidate))
        {
            if (candidate is BinaryExpressionSyntax binary && binary.IsKind(SyntaxKind.AddExpression))
            {
                stack.Push(binary.Right);
                stack.Push(binary.Left);
            }
            else
            {
                operands.Add(candidate);
            }
        }

        return operands;
    }

    /// <summary>The variable an expression reads, when it reads one: <c>Dts.Variables["Name"].Value</c>, read bare, read as a conversion, or read through a cast — the drop reads package variables in each of those shapes.</summary>
    public static string? VariableRead(ExpressionSyntax expression)
    {
        // Only one layer of parentheses is removed.
        var node = expression;
        if (node is ParenthesizedExpressionSyntax parenthesized)
        {
            node = parenthesized.Expression;
        }

        // Only a cast to string is stripped; it is checked after the parentheses, so a
        // parenthesized operand inside the cast is not unwrapped again.
        if (node is CastExpressionSyntax { Type: PredefinedTypeSyntax cast } castExpression &&
            cast.Keyword.IsKind(SyntaxKind.StringKeyword))
        {
            node = castExpression.Expression;
        }

        // A parameterless .ToString() on the value is stripped.
        if (node is InvocationExpressionSyntax
            {
                Expression: MemberAccessExpressionSyntax
                {
                    Name.Identifier.Text: nameof(ToString)
                } conversion,
                ArgumentList.Arguments.Count: 0
            } &&
            conversion.IsKind(SyntaxKind.SimpleMemberAccessExpression))
        {
            node = conversion.Expression;
        }
        else if (node is ConditionalAccessExpressionSyntax
            {
                WhenNotNull: InvocationExpressionSyntax
                {
                    Expression: MemberBindingExpressionSyntax
                    {
                        Name.Identifier.Text: nameof(ToString)
                    },
                    ArgumentList.Arguments.Count: 0
                }
            } conditional)
        {
            node = conditional.Expression;
        }

        // Matches Dts.Variables["Name"].Value with one positional, non-ref argument that is a
        // regular string literal of at least one character, with no quote inside. A literal
        // starting with @ fails the leading-quote test.
        if (node is MemberAccessExpressionSyntax
            {
                Name.Identifier.Text: "Value",
                Expression: ElementAccessExpressionSyntax
                {
                    Expression: MemberAccessExpressionSyntax
                    {
                        Expression: IdentifierNameSyntax { Identifier.Text: "Dts" },
                        Name.Identifier.Text: "Variables"
                    },
                    ArgumentList.Arguments: [{ NameColon: null } argument]
                }
            } value &&
            value.IsKind(SyntaxKind.SimpleMemberAccessExpression) &&
            argument.RefKindKeyword.IsKind(SyntaxKind.None) &&
            argument.Expression is LiteralExpressionSyntax
            {
                Token.Text.Length: >= 3
            } literal &&
            literal.Token.IsKind(SyntaxKind.StringLiteralToken) &&
            literal.Token.Text.StartsWith('"') &&
            !literal.Token.Text.Substring(1, literal.Token.Text.Length - 2).Contains('"', StringComparison.Ordinal))
        {
            // The name is cut from the token text between the quotes, so escape sequences come
            // back as written, not decoded. For (string)Dts.Variables["User::Path"].Value this
            // returns User::Path.
            return literal.Token.Text.Substring(1, literal.Token.Text.Length - 2);
        }

        return null;
    }

    /// <summary>
    /// Walks in source order; the state below accumulates across every tree visited with the same
    /// instance and is never reset.
    /// </summary>
    private sealed class Walker : CSharpSyntaxWalker
    {
        /// <summary>Where the grant type first appears, in source order.</summary>
        private (int File, int Position)? grantAt;

        /// <summary>The loops containing the cursor, innermost first: a listing is checked against the loop that names its directory.</summary>
        private readonly Stack<ForEachStatementSyntax> loops = new();

        /// <summary>
        /// Token depth makes VisitToken see every token, which the string-literal checks rely on.
        /// </summary>
        public Walker()
            : base(SyntaxWalkerDepth.Token)
        {
        }

        /// <summary>
        /// Keyed by name alone, without scope, so the last assignment visited wins.
        /// </summary>
        public Dictionary<string, ExpressionSyntax> Assignments { get; } =
            new(StringComparer.Ordinal);

        public List<(ArgumentSyntax Argument, TestbedHttpEncoding Encoding)> Writes { get; } = [];

        /// <summary>
        /// Loop is the foreach that enumerates this search directly; Skipped is set only for a
        /// search under a directory loop.
        /// </summary>
        public List<(ExpressionSyntax Folder, string Pattern, ForEachStatementSyntax? Loop, IReadOnlyList<string>? Skipped)> Listings { get; } = [];

        /// <summary>The tree the traversal is in, so a grant type's origin can be ordered across the drop's files.</summary>
        public int File { get; set; }

        /// <summary>
        /// These flags only ever turn on.
        /// </summary>
        public bool MakesHttpCalls { get; private set; }

        public string? GrantType { get; private set; }

        public bool UsesBasicAuth { get; private set; }

        public bool DeserializesJson { get; private set; }

        public override void VisitExpressionStatement(ExpressionStatementSyntax node)
        {
            // A call or a new-expression in statement position is an effect; an assignment occupies a statement of its own.
            if (IsStatementLevel(node) &&
                node.Expression is AssignmentExpressionSyntax
                {
                    // Only a plain name on the left of =; compound assignments and member targets
                    // are not recorded.
                    Left: IdentifierNameSyntax name
                } assignment &&
                assignment.IsKind(SyntaxKind.SimpleAssignmentExpression) &&
                Identifier.IsMatch(name.Identifier.Text))
            {
                Assignments[name.Identifier.Text] = assignment.Right;
            }

            base.VisitExpressionStatement(node);
        }

        /// <summary>
        /// using and await using declarations are left out, as are declarations not directly in a
        /// block or switch section.
        /// </summary>
        public override void VisitLocalDeclarationStatement(LocalDeclarationStatementSyntax node)
        {
            if (IsStatementLevel(node) && node.UsingKeyword.IsKind(SyntaxKind.None) && node.AwaitKeyword.IsKind(SyntaxKind.None))
            {
                Declare(node.Declaration, node.Modifiers);
            }

            base.VisitLocalDeclarationStatement(node);
        }

        /// <summary>
        /// Fields with attributes are skipped.
        /// </summary>
        public override void VisitFieldDeclaration(FieldDeclarationSyntax node)
        {
            if (node.AttributeLists.Count is 0 &&
                node.Modifiers.All(modifier => FieldModifiers.Contains(modifier.Text)))
            {
                Declare(node.Declaration, node.Modifiers);
            }

            base.VisitFieldDeclaration(node);
        }

        /// <summary>
        /// Push and pop bracket the base visit, so any nested search sees its enclosing loops with
        /// the innermost on top.
        /// </summary>
        public override void VisitForEachStatement(ForEachStatementSyntax node)
        {
            loops.Push(node);
            base.VisitForEachStatement(node);
            loops.Pop();
        }

        public override void VisitInvocationExpression(InvocationExpressionSyntax node)
        {
            // The receiver is judged by its rightmost name, so a fully qualified File or Directory
            // matches too.
            if (node.Expression is MemberAccessExpressionSyntax { Name: IdentifierNameSyntax name } member)
            {
                var arguments = node.ArgumentList.Arguments;
                var receiver = SsisCSharpSyntax.RightmostName(member.Expression);
                if (WriteCalls.Contains(name.Identifier.Text) &&
                    receiver == "File" &&
                    arguments.Count > 0)
                {
                    // The first argument is taken as the path written.
                    Writes.Add((arguments[0], EncodingOf(arguments)));
                }
                else if (name.Identifier.Text == "GetFiles" &&
                    receiver == "Directory" &&
                    arguments.Count >= 2 &&
                    SsisCSharpSyntax.StringValue(arguments[1]) is { } pattern)
                {
                    // A search is recorded only when its second argument is a string literal; the
                    // pattern is that literal's value.
                    Listings.Add(Listing(node, arguments[0].Expression, pattern));
                }
            }

            // Any call whose rightmost name is DeserializeObject counts, whatever its receiver.
            if (SsisCSharpSyntax.RightmostName(node.Expression) == DeserializeCall)
            {
                DeserializesJson = true;
            }

            base.VisitInvocationExpression(node);
        }

        public override void VisitObjectCreationExpression(ObjectCreationExpressionSyntax node)
        {
            if (node.Type is IdentifierNameSyntax name)
            {
                // Only an unqualified StreamWriter type name is matched; its first argument is
                // taken as the path.
                if (name.Identifier.Text == "StreamWriter" && node.ArgumentList?.Arguments is [{ } first, ..])
                {
                    Writes.Add((first, EncodingOf(node.ArgumentList.Arguments)));
                }

                if (HttpClients.Contains(name.Identifier.Text))
                {
                    MakesHttpCalls = true;
                }
            }

            base.VisitObjectCreationExpression(node);
        }

        public override void VisitMemberAccessExpression(MemberAccessExpressionSyntax node)
        {
            // WebRequest.Create is matched as a member access, so it is seen whether or not it is
            // invoked.
            if (node.Name.Identifier.Text == nameof(System.Net.WebRequest.Create) &&
                SsisCSharpSyntax.RightmostName(node.Expression) == nameof(System.Net.WebRequest))
            {
                MakesHttpCalls = true;
            }

            base.VisitMemberAccessExpression(node);
        }

        public override void VisitToken(SyntaxToken token)
        {
            // Regular string literals and the text parts of interpolated strings are scanned.
            if (token.IsKind(SyntaxKind.StringLiteralToken) ||
                token.IsKind(SyntaxKind.InterpolatedStringTextToken))
            {
                // BasicLiteral carries its own quotes, so it can match only a token spelled with
                // those quotes around "Basic ", not interpolated text.
                if (token.Text.Contains(BasicLiteral, StringComparison.Ordinal))
                {
                    UsesBasicAuth = true;
                }

                // In form text such as grant_type=client_credentials&scope=x this yields
                // client_credentials; the position is the match's offset in the file, so it is
                // ordered against const declarations.
                if (GrantTypeLiteral.Match(token.Text) is { Success: true } match &&
                    match.Groups["grant"].Value is { Length: > 0 } unquoted)
                {
                    Grant(token.SpanStart + match.Index, unquoted);
                }
            }

            base.VisitToken(token);
        }

        /// <summary>A directory search, with the loop that enumerates its results and, for a search inside a directory loop, the folder that loop lists and the names it passes over.</summary>
        private (ExpressionSyntax Folder, string Pattern, ForEachStatementSyntax? Loop, IReadOnlyList<string>? Skipped) Listing(
            InvocationExpressionSyntax call,
            ExpressionSyntax folder,
            string pattern)
        {
            // The loop is kept only when this call is the foreach's collection expression itself.
            ForEachStatementSyntax? loop = null;
            if (call.Parent is ForEachStatementSyntax each && each.Expression == call)
            {
                loop = each;
            }

            // A directory searching a directory, the processed scheme's shape: the extensions belong to what the outer loop finds, and are checked there in that loop's own terms.
            if (folder is IdentifierNameSyntax subfolder &&
                loops.FirstOrDefault(each => each.Identifier.ValueText == subfolder.Identifier.ValueText) is { } outer &&
                outer.Expression is InvocationExpressionSyntax
                {
                    Expression: MemberAccessExpressionSyntax
                    {
                        Name.Identifier.Text: nameof(Directory.GetDirectories),
                        Expression: var enumerated
                    },
                    ArgumentList.Arguments: [{ Expression: var directory }, ..]
                } &&
                SsisCSharpSyntax.RightmostName(enumerated) == nameof(Directory))
            {
                return (directory, pattern, loop, Skipped(outer));
            }

            // Any other folder expression is kept as written.
            return (folder, pattern, loop, null);
        }

        /// <summary>The directory names a directory loop's body outright never searches, for the drop's own idiom of passing over its processed folders first.</summary>
        private static IReadOnlyList<string> Skipped(ForEachStatementSyntax directories)
        {
            // A loop whose body is a single statement without braces skips nothing.
            if (directories.Statement is not BlockSyntax body)
            {
                return [];
            }

            var variable = directories.Identifier.ValueText;
            // Only top-level if statements with no else and a body that is just continue are used;
            // their condition must mention the loop variable, and its string literals,
            // deduplicated, are the skipped names.
            return body.Statements
                .OfType<IfStatementSyntax>()
                .Where(test => test.Else is null && IsContinue(test.Statement))
                .Select(test => SsisSyntaxIndex.Of(test.Condition))
                .Where(condition => condition.Identifiers
                    .Any(name => name.Identifier.ValueText == variable))
                .SelectMany(condition => condition.Literals)
                .Select(literal => SsisCSharpSyntax.StringValue(literal))
                .OfType<string>()
                .Distinct(StringComparer.Ordinal)
                .ToList();
        }

        /// <summary>
        /// Accepts a bare continue or a block holding nothing but one.
        /// </summary>
        private static bool IsContinue(StatementSyntax statement) => statement switch
        {
            ContinueStatementSyntax => true,
            BlockSyntax { Statements: [ContinueStatementSyntax] } => true,
            _ => false
        };

        /// <summary>Unicode when an argument after the first names a Unicode encoding.</summary>
        private static TestbedHttpEncoding EncodingOf(SeparatedSyntaxList<ArgumentSyntax> arguments)
        {
            // The check is textual over arguments after the first; any other encoding, or none,
            // gives UTF-8.
            return arguments
                    .Skip(1)
                    .Any(argument => argument.ToString().Contains("Encoding.Unicode", StringComparison.Ordinal) ||
                                     argument.ToString().Contains("UnicodeEncoding", StringComparison.Ordinal))
                ? TestbedHttpEncoding.Utf16
                : TestbedHttpEncoding.Utf8;
        }

        private void Declare(
            VariableDeclarationSyntax declaration,
            SyntaxTokenList modifiers)
        {
            // A const string named grantType whose initializer is a single quoted word records
            // that word, positioned at the const keyword.
            if (declaration.Type is PredefinedTypeSyntax predefined &&
                predefined.Keyword.IsKind(SyntaxKind.StringKeyword) &&
                modifiers.Any(SyntaxKind.ConstKeyword))
            {
                foreach (var variable in declaration.Variables.Where(variable => variable.Identifier.Text == GrantTypeConstant))
                {
                    if (variable.Initializer?.Value is LiteralExpressionSyntax literal &&
                        GrantTypeValue.Match(literal.Token.Text) is { Success: true } match)
                    {
                        Grant(modifiers.First(modifier => modifier.IsKind(SyntaxKind.ConstKeyword)).SpanStart, match.Groups["grant"].Value);
                    }
                }
            }

            // Only string, String or var declarations are recorded as assignments.
            if (!IsStringType(declaration.Type))
            {
                return;
            }

            // Each declarator with an initializer and a plain name is recorded, so string a = "x",
            // b = a; records both.
            foreach (var declarator in declaration.Variables)
            {
                if (declarator.Initializer is not { Value: var value } ||
                    !Identifier.IsMatch(declarator.Identifier.Text))
                {
                    continue;
                }

                Assignments[declarator.Identifier.Text] = value;
            }
        }

        /// <summary><c>var</c> is taken as a string here too: the drop's own locals are built by concatenation, which the reader evaluates all the same.</summary>
        private static bool IsStringType(TypeSyntax type) => type switch
        {
            PredefinedTypeSyntax predefined => predefined.Keyword.IsKind(SyntaxKind.StringKeyword),
            IdentifierNameSyntax { Identifier.Text: "var" or "String" } => true,
            _ => false
        };

        private void Grant(int position, string grant)
        {
            // Tuples compare File first, then position, so the earliest occurrence across all
            // trees is kept; an equal or earlier recorded one wins.
            if (grantAt is { } recorded && recorded.CompareTo((File, position)) <= 0)
            {
                return;
            }

            grantAt = (File, position);
            GrantType = grant;
        }

        /// <summary>
        /// Statements directly in a block or switch section count; the single statement of a
        /// braceless if, loop or label does not.
        /// </summary>
        private static bool IsStatementLevel(StatementSyntax statement) => statement.Parent switch
        {
            BlockSyntax => true,
            SwitchSectionSyntax section => section.Statements.IndexOf(statement) >= 0,
            _ => false
        };
    }
}
