// Replaces Zenletia.Common.Tools.PrettyPrinter (PrettyPrinter, IPrettyPrinter, PrettyPrinterContext,
// PrettyPrinterOptions, PrintOp, AstTemplate, CompoundTemplate, Template, SingleLanguageTemplate, TemplateReader) of the
// maker's framework (not in the first commit): writes a tree back as source text. The per-language
// layout templates (*.pp resources) are not in the first commit either; without a template, a node is
// printed token by token: comments around their tokens as the language's comment templates say,
// tokens separated by one space except where punctuation hugs its neighbour, and a line ended after
// each statement's ';' (a language that keeps its written layout keeps its lines instead).
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.PrettyPrinter;

/// <summary>Layout operations between printed items.</summary>
public enum PrintOp
{
    /// <summary>A space, unless the neighbours need none.</summary>
    OptSpace,
    /// <summary>A line end, unless one was just written.</summary>
    OptNewLine,
    NewLine,
    IncIndent,
    DecIndent,
    DisableNewLines,
    EnableNewLines,
}

/// <summary>
/// The layout of a list slot (e.g. the comments above a token): operations before the list, before
/// each item, after each item, between items, before the last item, after the list, and when the list
/// is empty.
/// </summary>
public class AstTemplate
{
    internal PrintOp[] Before, BeforeItem, AfterItem, Between, BeforeLast, After, IfEmpty;
}

/// <summary>The template of a list slot, as <see cref="Template.NewSlot"/> makes it (callers cast to it).</summary>
public class BaseSlotTemplate : AstTemplate
{
}

/// <summary>The layout of one compound node: operations before and after it, and a slot template per slot (by index).</summary>
public class CompoundTemplate : AstTemplate
{
    internal PrintOp[] OnBefore, OnAfter;
    internal AstTemplate[] Slots;
}

/// <summary>Creates templates.</summary>
public static class Template
{
    public static AstTemplate NewSlot(PrintOp[] before = null, PrintOp[] beforeItem = null, PrintOp[] afterItem = null, PrintOp[] between = null,
        PrintOp[] beforeLast = null, PrintOp[] after = null, PrintOp[] ifEmpty = null)
        => new BaseSlotTemplate
        {
            Before = before,
            BeforeItem = beforeItem,
            AfterItem = afterItem,
            Between = between,
            BeforeLast = beforeLast,
            After = after,
            IfEmpty = ifEmpty,
        };

    /// <summary>The layout of a compound node (set on a node with <see cref="PrettyPrinter.SetTemplate"/>): one slot template per slot.</summary>
    public static CompoundTemplate New(PrintOp[] onBefore, PrintOp[] onAfter, params AstTemplate[] slots)
        => new CompoundTemplate { OnBefore = onBefore, OnAfter = onAfter, Slots = slots };
}

/// <summary>A language's printing templates, as read by its <see cref="TemplateReader"/>.</summary>
public class SingleLanguageTemplate
{
    public SingleLanguageTemplate(string text, IReadOnlyDictionary<string, int[]> groups)
    {
        Text = text;
        Groups = groups;
    }

    public string Text { get; }

    /// <summary>The node kinds of each group name the templates refer to.</summary>
    public IReadOnlyDictionary<string, int[]> Groups { get; }
}

/// <summary>Reads a language's templates; a language names its node-kind groups in <see cref="Setup"/>.</summary>
public class TemplateReader
{
    /// <summary>The node kinds of each group name.</summary>
    protected virtual Dictionary<string, int[]> Setup() => new Dictionary<string, int[]>();

    public SingleLanguageTemplate Read(string text, LanguageServices language) => new SingleLanguageTemplate(text, Setup());
}

/// <summary>How to print.</summary>
public class PrettyPrinterOptions
{
    public int IndentSize { get; private set; } = 4;
    public int ContinuationIndentSize { get; private set; } = 4;
    public bool UseTabs { get; private set; }
    public bool ForcePrettying { get; private set; }
    public int MaxLineLength { get; private set; } = -1;

    /// <summary>Indents with spaces.</summary>
    public static PrettyPrinterOptions Spaced(int numIndentSpaces = 4, int numContinuationIndentSpaces = 4, object eol = null,
        bool forcePrettying = false, object unused = null, int maxLineLength = -1, object unused2 = null, object unused3 = null)
        => new PrettyPrinterOptions
        {
            IndentSize = numIndentSpaces,
            ContinuationIndentSize = numContinuationIndentSpaces,
            ForcePrettying = forcePrettying,
            MaxLineLength = maxLineLength,
        };

    /// <summary>Tab width, for layouts that count tabs (4 by default).</summary>
    public int TabSize { get; private set; } = 4;

    /// <summary>Whether printing to a file drops the lines that hold only white space.</summary>
    public bool EliminateEmptyLines { get; private set; }

    /// <summary>A line written first when printing to a file (null: none).</summary>
    public string WaterMarkMessage { get; private set; }

    /// <summary>Indents with spaces; the form the output writers call (file printing, see <see cref="PrettyPrinterFileExtensions"/>).</summary>
    public static PrettyPrinterOptions Spaced(int indentSizeTab, int tabSize, string waterMarkMessage, bool eliminateEmptyLines)
        => new PrettyPrinterOptions
        {
            IndentSize = indentSizeTab,
            ContinuationIndentSize = indentSizeTab,
            TabSize = tabSize,
            WaterMarkMessage = waterMarkMessage,
            EliminateEmptyLines = eliminateEmptyLines,
        };

    /// <summary>Indents with tabs.</summary>
    public static PrettyPrinterOptions Tabbed(int tabSize = 4, object eol = null, bool forcePrettying = false)
        => new PrettyPrinterOptions { IndentSize = tabSize, UseTabs = true, ForcePrettying = forcePrettying };
}

/// <summary>The state of one printing: the writer and the comment templates.</summary>
public class PrettyPrinterContext
{
    private readonly TextWriter writer;
    private bool atLineStart = true;
    private bool pendingSpace;
    private bool pendingNewLine;
    private string last = string.Empty;
    private int noNewLines, indent;
    private int lastLine, lastColumn; // where the last token read from the source ended there
    private bool lastWasRead;

    public PrettyPrinterContext(TextWriter writer, PrettyPrinterOptions options)
    {
        this.writer = writer;
        Options = options ?? PrettyPrinterOptions.Spaced();
    }

    public PrettyPrinterOptions Options { get; }

    /// <summary>The decorations of the printed node's source, when the caller gave them.</summary>
    public IDecorated Decorations { get; init; }

    /// <summary>The token naming the printed node's source, when the caller gave it.</summary>
    public AstLocatorToken Locator { get; init; }

    /// <summary>Whether tokens read from the source keep their lines and columns (see <see cref="PrettyPrinter.KeepsLayout"/>).</summary>
    internal bool AsWritten { get; init; }

    /// <summary>When <see cref="AsWritten"/>: whether a node starts a line (see <see cref="PrettyPrinter.StartsLine"/>).</summary>
    internal Func<ICompound, bool> LineStarter { get; init; }

    /// <summary>When <see cref="AsWritten"/>: whether a node's children are indented a level (see <see cref="PrettyPrinter.IndentsChildren"/>).</summary>
    internal Func<ICompound, bool> Indenter { get; init; }

    /// <summary>The indentation of the last line-starting node read from the source: a converter's node that starts a line takes it.</summary>
    internal int LineIndent { private get; set; }

    /// <summary>How many parentheses the tokens written so far left open.</summary>
    internal int Parentheses { get; set; }

    /// <summary>Whether the last token written ended its line (the line break waits for the next token).</summary>
    internal bool PendingNewLine => pendingNewLine;

    /// <summary>Whether the next token is written right after the last one (a host parameter's name after its ':').</summary>
    internal bool Hug { private get; set; }

    /// <summary>The token whose comments above and left were already written before the comment its node is printed in.</summary>
    internal Atom AboveWritten { get; init; }

    public AstTemplate AboveCommentsTemplate { get; set; }
    public AstTemplate LeftCommentsTemplate { get; set; }
    public AstTemplate RightCommentsTemplate { get; set; }
    public AstTemplate BelowCommentsTemplate { get; set; }

    internal void Apply(PrintOp[] ops)
    {
        if (ops == null) return;
        foreach (var op in ops)
        {
            switch (op)
            {
                case PrintOp.OptSpace: pendingSpace = true; break;
                case PrintOp.OptNewLine: if (!atLineStart && noNewLines == 0) pendingNewLine = true; break;
                case PrintOp.NewLine: if (noNewLines == 0) pendingNewLine = true; break;
                case PrintOp.DisableNewLines: noNewLines++; break;
                case PrintOp.EnableNewLines: if (noNewLines > 0) noNewLines--; break;
                case PrintOp.IncIndent: indent++; break;
                case PrintOp.DecIndent: if (indent > 0) indent--; break;
            }
        }
    }

    /// <summary>
    /// Writes a token, with a space before it unless it or the previous token hugs. In a language that keeps its
    /// layout (<see cref="AsWritten"/>) and unless prettying is forced, a token read from the source
    /// (<paramref name="at"/>) keeps the lines and columns it was written at after the last one written.
    /// </summary>
    internal void WriteToken(string text, LocationInfo at = default)
    {
        if (string.IsNullOrEmpty(text)) return;
        bool asWritten = AsWritten && !Options.ForcePrettying && at.StartLine > 0 && (lastLine > 0 || !atLineStart);
        if (asWritten && string.IsNullOrWhiteSpace(text)) return; // a line break read as a token (Scala's): the lines say it
        if (asWritten && at.StartLine > lastLine)
        {
            for (int i = lastLine > 0 ? lastLine : at.StartLine - 1; i < at.StartLine; i++)
                writer.WriteLine();
            writer.Write(new string(' ', Math.Max(0, at.StartColumn - 1)));
        }
        else if (pendingNewLine)
        {
            writer.WriteLine();
            writer.Write(asWritten ? new string(' ', Math.Max(0, at.StartColumn - 1))
                : Options.UseTabs ? new string('\t', indent) : new string(' ', indent * Options.IndentSize + LineIndent));
            atLineStart = true;
        }
        else if (asWritten && at.StartLine == lastLine && lastWasRead && at.StartColumn >= lastColumn)
        {
            writer.Write(new string(' ', at.StartColumn - lastColumn));
        }
        else if (!atLineStart && !Hug && (pendingSpace || NeedsSpace(last, text)))
        {
            writer.Write(' ');
        }
        pendingSpace = pendingNewLine = Hug = false;
        writer.Write(text);
        if (text == "(")
            Parentheses++;
        else if (text == ")" && Parentheses > 0)
            Parentheses--;
        atLineStart = false;
        last = text;
        if (lastWasRead = at.StartLine > 0)
            (lastLine, lastColumn) = (at.EndLine, at.EndColumn);
    }

    /// <summary>
    /// In a language that keeps its layout: goes to the line and column a token read from the source was written at,
    /// so that the comments above it stand on its line, before it, and the token follows them on a line of its own.
    /// </summary>
    internal void GoToLineOf(LocationInfo at)
    {
        if (!AsWritten || Options.ForcePrettying || at.StartLine <= lastLine || lastLine == 0)
            return;
        for (int i = lastLine; i < at.StartLine; i++)
            writer.WriteLine();
        writer.Write(new string(' ', Math.Max(0, at.StartColumn - 1)));
        (lastLine, lastColumn, lastWasRead, atLineStart, pendingSpace, pendingNewLine) = (at.StartLine, at.StartColumn, true, true, false, false);
    }

    /// <summary>Writes a comment: on its own line for line comments.</summary>
    internal void WriteComment(IComment comment)
    {
        WriteToken(comment.Text, comment.Location);
        if (comment is LineComment)
            pendingNewLine = true;
    }

    private static bool NeedsSpace(string previous, string next)
    {
        if (previous.Length == 0) return false;
        char p = previous[previous.Length - 1], n = next[0];
        if (p == '(' || p == '.' || p == '[') return false;
        if (n == ',' || n == ';' || n == ')' || n == '.' || n == ']') return false;
        if (n == '(' && (char.IsLetterOrDigit(p) || p == '_' || p == '"' || p == ']')) return false;
        return true;
    }
}

/// <summary>A printer of trees.</summary>
public interface IPrettyPrinter
{
    /// <summary>
    /// Prints <paramref name="node"/>; <paramref name="decorations"/> are the decorations of the node's source
    /// (read by language printers) and <paramref name="locator"/> names that source.
    /// </summary>
    void Print(IAst node, TextWriter writer, PrettyPrinterOptions options = null, IDecorated decorations = null, AstLocatorToken locator = default);
}

/// <summary>The base of a language's printer: sets up the comment templates and prints.</summary>
public abstract class PrettyPrinter : IPrettyPrinter
{
    private bool setupDone;
    private readonly object setupLock = new();
    private AstTemplate above, left, right, below;

    /// <summary>The printer for languages that have none of their own.</summary>
    public static IPrettyPrinter Default { get; } = new DefaultPrettyPrinter();

    /// <param name="template">The language's template (null: print token by token).</param>
    protected PrettyPrinter(SingleLanguageTemplate template)
    {
        LanguageTemplate = template;
    }

    protected PrettyPrinter()
        : this(null)
    {
    }

    /// <summary>The language's template, or null.</summary>
    public SingleLanguageTemplate LanguageTemplate { get; }

    public abstract string Language { get; }

    /// <summary>Sets the comment templates of a new context.</summary>
    protected abstract void SetupContext(PrettyPrinterContext ctx);

    /// <summary>Whether the language's layout lives only in where its tokens were written (Python's blocks, Scala's line ends).</summary>
    protected virtual bool KeepsLayout => false;

    /// <summary>When the layout is kept: whether a node a converter made (no source place) starts a line of its own, at the indentation of the line before (Python's statements).</summary>
    protected virtual bool StartsLine(ICompound node) => false;

    /// <summary>When the layout is kept: whether a node a converter made indents its children a level (Python's blocks).</summary>
    protected virtual bool IndentsChildren(ICompound node) => false;

    /// <summary>Forgets the setup, so the next printing sets it up again.</summary>
    protected void ResetSetup()
    {
        lock (setupLock)
            setupDone = false;
    }

    /// <summary>Prints <paramref name="node"/> to <paramref name="writer"/>.</summary>
    public void Print(IAst node, TextWriter writer, PrettyPrinterOptions options = null, IDecorated decorations = null, AstLocatorToken locator = default)
    {
        var ctx = new PrettyPrinterContext(writer, options) { Decorations = decorations, Locator = locator, AsWritten = KeepsLayout, LineStarter = KeepsLayout ? StartsLine : null, Indenter = KeepsLayout ? IndentsChildren : null };
        lock (setupLock)
        {
            if (!setupDone)
            {
                var probe = new PrettyPrinterContext(TextWriter.Null, options);
                SetupContext(probe);
                above = probe.AboveCommentsTemplate;
                left = probe.LeftCommentsTemplate;
                right = probe.RightCommentsTemplate;
                below = probe.BelowCommentsTemplate;
                setupDone = true;
            }
        }
        ctx.AboveCommentsTemplate = above;
        ctx.LeftCommentsTemplate = left;
        ctx.RightCommentsTemplate = right;
        ctx.BelowCommentsTemplate = below;
        PrintNode(node, ctx);
        writer.Flush();
    }

    /// <summary>Prints <paramref name="node"/> to a string.</summary>
    public string Print(IAst node, PrettyPrinterOptions options = null)
    {
        using var w = new StringWriter();
        Print(node, w, options);
        return w.ToString();
    }

    private static readonly PrintOp[] LineStart = { PrintOp.OptNewLine };
    private static readonly PrintOp[] IncIndentOp = { PrintOp.IncIndent }, DecIndentOp = { PrintOp.DecIndent };

    private static void PrintNode(IAst node, PrettyPrinterContext ctx)
    {
        switch (node)
        {
            case Atom atom:
                PrintAtom(atom, ctx);
                break;
            case Compound commented when IsCommentedOut(commented, ctx, out var why):
                PrintCommentedOut(commented, why, ctx);
                break;
            case Compound templated when ctx.Decorations != null
                && ctx.Decorations.GetDecoration<CompoundTemplate>(TemplateDecorationKey).TryGetValue(templated, out var template):
                PrintWithTemplate(templated, template, ctx);
                break;
            case Compound compound:
                var start = ctx.LineStarter?.Invoke(compound) == true ? compound.GetStart()?.Location : null;
                if (start?.StartLine == 0)
                    ctx.Apply(LineStart);
                // A lone ':' before one operand is a host parameter's prefix (:name), or a string prefix before its literal (Python f/r/u/b): the operand hugs it.
                var children = compound.ChildNodes().ToList();
                bool hostParameter = children.Count == 2 && children[0] is Atom { Text: var prefix }
                    && (prefix == ":" || prefix is "f" or "r" or "u" or "b" && children[1] is Atom { Text: ['"' or '\'', ..] });
                bool indents = ctx.Indenter?.Invoke(compound) == true && compound.GetStart()?.Location.StartLine == 0;
                if (indents)
                    ctx.Apply(IncIndentOp);
                int open = ctx.Parentheses;
                foreach (var child in children)
                {
                    PrintNode(child, ctx);
                    ctx.Hug = hostParameter;
                    hostParameter = false;
                }
                if (indents)
                    ctx.Apply(DecIndentOp);
                if (compound.IsError) // text that did not parse leaves no '(' open for the statements after it
                    ctx.Parentheses = open;
                if (start?.StartLine > 0)
                    ctx.LineIndent = Math.Max(0, start.Value.StartColumn - 1);
                break;
        }
    }

    /// <summary>The key of the decoration that holds the templates set on nodes.</summary>
    private const long TemplateDecorationKey = 0x436D706454656D70L;

    /// <summary>Prints <paramref name="node"/> with <paramref name="template"/> in the source <paramref name="decorable"/> belongs to; returns the node.</summary>
    public static T SetTemplate<T>(IDecorable decorable, T node, CompoundTemplate template)
        where T : ICompound
    {
        decorable?.GetDecoration<CompoundTemplate>(TemplateDecorationKey).Save(node, template);
        return node;
    }

    /// <summary>Prints each slot of <paramref name="node"/> with the slot template of the same index (slots past the templates print plainly).</summary>
    private static void PrintWithTemplate(Compound node, CompoundTemplate template, PrettyPrinterContext ctx)
    {
        ctx.Apply(template.OnBefore);
        for (int i = 0; i < node.GetSlotCount(); i++)
        {
            var slot = template.Slots != null && i < template.Slots.Length ? template.Slots[i] : null;
            var items = node.GetSlotNodes(i).Where(n => n != null).ToList();
            if (items.Count == 0)
            {
                ctx.Apply(slot?.IfEmpty);
                continue;
            }
            ctx.Apply(slot?.Before);
            for (int j = 0; j < items.Count; j++)
            {
                if (j > 0) ctx.Apply(slot?.Between);
                if (j == items.Count - 1 && j > 0) ctx.Apply(slot?.BeforeLast);
                ctx.Apply(slot?.BeforeItem);
                PrintNode(items[j], ctx);
                ctx.Apply(slot?.AfterItem);
            }
            ctx.Apply(slot?.After);
        }
        ctx.Apply(template.OnAfter);
    }

    /// <summary>Whether the source's comment-out decoration (see <see cref="CommentOut"/>) holds <paramref name="node"/>, with the lines saying why.</summary>
    private static bool IsCommentedOut(Compound node, PrettyPrinterContext ctx, out System.Collections.Immutable.ImmutableArray<string> why)
    {
        why = default;
        return ctx.Decorations != null
            && ctx.Decorations.GetDecoration<System.Collections.Immutable.ImmutableArray<string>>(CommentOutDecorationExtensions.CommentOutDecorationKey).TryGetValue(node, out why);
    }

    /// <summary>Writes <paramref name="node"/> as one block comment of its language: the lines saying why, then the node as printed.</summary>
    private static void PrintCommentedOut(Compound node, System.Collections.Immutable.ImmutableArray<string> why, PrettyPrinterContext ctx)
    {
        using var writer = new StringWriter();
        // The comments above and left of the node's first token (its EWI) stand before the block comment, not inside it.
        var first = node.GetStart();
        if (first is { HasComments: true })
            PrintLeadingComments(first, ctx);
        var inner = new PrettyPrinterContext(writer, ctx.Options)
        {
            AboveWritten = first,
            Locator = ctx.Locator,
            AsWritten = ctx.AsWritten,
            LineStarter = ctx.LineStarter,
            Indenter = ctx.Indenter,
            AboveCommentsTemplate = ctx.AboveCommentsTemplate,
            LeftCommentsTemplate = ctx.LeftCommentsTemplate,
            RightCommentsTemplate = ctx.RightCommentsTemplate,
            BelowCommentsTemplate = ctx.BelowCommentsTemplate,
        };
        foreach (var child in node.ChildNodes())
            PrintNode(child, inner);
        writer.Flush();
        var text = writer.ToString().Replace("\r\n", "\n");
        var lines = (why.IsDefault ? Enumerable.Empty<string>() : why)
            .Concat(text.TrimEnd('\n').Split('\n'));
        ctx.WriteComment(BlockComment.Emit(node.Services, lines));
        // The line break the node's own print ended with follows the comment, so what comes after keeps its line.
        if (inner.PendingNewLine || text.EndsWith('\n'))
            ctx.Apply(LineBreak);
    }

    private static readonly PrintOp[] LineBreak = { PrintOp.NewLine };

    /// <summary>The comments above and left of <paramref name="atom"/>; a converter's comment above a token read from the source (an EWI) stands on that token's line.</summary>
    private static void PrintLeadingComments(Atom atom, PrettyPrinterContext ctx)
    {
        if (atom.Comments.Above.Count > 0 && atom.Comments.Above[0].Location.StartLine == 0)
            ctx.GoToLineOf(atom.Location);
        PrintComments(atom.Comments.Above, ctx.AboveCommentsTemplate, ctx);
        PrintComments(atom.Comments.Left, ctx.LeftCommentsTemplate, ctx);
    }

    /// <summary>Marks <paramref name="node"/> to be printed as a comment (commented-out code) in the source <paramref name="decorable"/> belongs to.</summary>
    public static void CommentOut(IDecorable decorable, ICompound node)
    {
        var decoration = decorable?.GetCommentOutDecoration();
        if (decoration != null && !decoration.TryGetValue(node, out _))
            decoration.Save(node, System.Collections.Immutable.ImmutableArray<string>.Empty);
    }

    /// <summary>
    /// Marks <paramref name="node"/> to be printed as a comment, preceded by the lines <paramref name="why"/> (e.g. the
    /// EWI saying why; default: none), in the source <paramref name="decorable"/> belongs to.
    /// </summary>
    public static void CommentOut(IDecorable decorable, ICompound node, System.Collections.Immutable.ImmutableArray<string> why)
        => decorable?.GetCommentOutDecoration().Save(node, why.IsDefault ? System.Collections.Immutable.ImmutableArray<string>.Empty : why);

    /// <summary>The comment-out decoration of <paramref name="decorable"/>'s nodes (null for no decorable).</summary>
    public static WritableDecoration<System.Collections.Immutable.ImmutableArray<string>> GetCommentOutDecoration(IDecorable decorable)
        => CommentOutDecorationExtensions.GetCommentOutDecoration(decorable);

    private static void PrintAtom(Atom atom, PrettyPrinterContext ctx)
    {
        var comments = atom.HasComments ? atom.Comments : null;
        if (comments != null)
        {
            // (Above and left of a commented-out node's first token they were written before its comment.)
            if (!ReferenceEquals(atom, ctx.AboveWritten))
                PrintLeadingComments(atom, ctx);
        }
        ctx.WriteToken(atom.Text, atom.Location);
        if (comments != null)
            PrintComments(comments.Right, ctx.RightCommentsTemplate, ctx);
        // A statement's terminator ends its line (not one inside parentheses, as a JavaScript for's), unless the
        // language keeps the lines it was written on.
        if (atom.Text == ";" && !ctx.AsWritten && ctx.Parentheses == 0)
            ctx.Apply(LineStart);
        if (comments != null)
            PrintComments(comments.Below, ctx.BelowCommentsTemplate, ctx);
    }

    private static void PrintComments(IReadOnlyList<IComment> comments, AstTemplate template, PrettyPrinterContext ctx)
    {
        if (comments.Count == 0)
        {
            ctx.Apply(template?.IfEmpty);
            return;
        }
        ctx.Apply(template?.Before);
        for (int i = 0; i < comments.Count; i++)
        {
            if (i > 0) ctx.Apply(template?.Between);
            if (i == comments.Count - 1 && i > 0) ctx.Apply(template?.BeforeLast);
            ctx.Apply(template?.BeforeItem);
            ctx.WriteComment(comments[i]);
            ctx.Apply(template?.AfterItem);
        }
        ctx.Apply(template?.After);
    }

    private sealed class DefaultPrettyPrinter : PrettyPrinter
    {
        private static readonly PrintOp[] space = { PrintOp.OptSpace };
        private static readonly PrintOp[] newLine = { PrintOp.OptNewLine };

        public override string Language => string.Empty;

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = Template.NewSlot(null, null, newLine, null, null, newLine, null);
            ctx.LeftCommentsTemplate = Template.NewSlot(null, null, space, null, null, space, null);
            ctx.RightCommentsTemplate = Template.NewSlot(null, space, null, null, null, space, null);
            ctx.BelowCommentsTemplate = Template.NewSlot(null, newLine, null, null, null, newLine, null);
        }
    }
}
