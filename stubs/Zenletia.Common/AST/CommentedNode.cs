// Replaces Zenletia.Common.AST.CommentedNode of the maker's framework (not in the first commit): a node
// kept in the tree as a comment (commented-out code). It is both a node (its one child is the node it
// comments out, so delegates can visit it) and a comment (its text is that node printed inside the
// language's block comment marks), so it can stand in the comment lists of a token.
using Zenletia.Common.Tools;

namespace Zenletia.Common.AST;

/// <summary>A node commented out.</summary>
public sealed class CommentedNode : Compound, IComment
{
    /// <summary>The node kind of commented nodes (no language numbers its kinds this low).</summary>
    public const int CommentedNodeType = -2;

    private readonly Compound node;

    private CommentedNode(Compound node)
        : base(0)
    {
        this.node = node ?? throw new ArgumentNullException(nameof(node));
    }

    /// <summary>A comment holding <paramref name="node"/>.</summary>
    public static CommentedNode Create(Compound node) => new CommentedNode(node);

    /// <summary>The node commented out.</summary>
    public Compound Node => node;

    public override LanguageServices Services => node.Services;

    /// <summary>The node printed by its language's printer, inside the language's first block comment marks.</summary>
    public string Text
    {
        get
        {
            using var writer = new StringWriter();
            node.Services.PrettyPrinter.Print(node, writer);
            var lines = writer.ToString().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            return BlockComment.Emit(node.Services, lines).Text;
        }
    }

    LocationInfo IComment.Location => node.GetStart()?.Location ?? default;

    protected internal override int AstType => CommentedNodeType;

    protected internal override int SlotCount => 1;

    protected internal override int GetSlot(int index, ref Slot slot) => index == 0 ? slot.Fill(node) : slot.Clear();

    protected internal override Compound Replace(ReplacerContext ctx)
    {
        var replaced = ctx.Apply(node);
        return ReferenceEquals(replaced, node) ? this : new CommentedNode(replaced);
    }

    public override string ToString() => Text;
}
