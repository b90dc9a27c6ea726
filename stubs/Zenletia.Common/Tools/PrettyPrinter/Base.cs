// Replaces Zenletia.Common.Tools.PrettyPrinter.Base of the maker's framework (not in the first commit):
// the short form of Template.NewSlot that 143's Db2PrettyPrinter writes its comment layouts in,
// `_[before, beforeItem, afterItem, between, beforeLast, after, ifEmpty]`, each part a list of
// operation groups (`[]` for none, `[OptNewLineOp]`, `[[OptSpace]]`); a part's groups are written in order.
namespace Zenletia.Common.Tools.PrettyPrinter;

public static class Base
{
    /// <summary>Builds a slot template from its seven parts (see <see cref="Template.NewSlot"/>).</summary>
    public static readonly SlotTemplateBuilder _ = new();

    public sealed class SlotTemplateBuilder
    {
        internal SlotTemplateBuilder()
        {
        }

        public AstTemplate this[PrintOp[][] before, PrintOp[][] beforeItem, PrintOp[][] afterItem, PrintOp[][] between,
            PrintOp[][] beforeLast, PrintOp[][] after, PrintOp[][] ifEmpty]
            => Template.NewSlot(Ops(before), Ops(beforeItem), Ops(afterItem), Ops(between), Ops(beforeLast), Ops(after), Ops(ifEmpty));

        private static PrintOp[] Ops(PrintOp[][] groups)
            => groups == null || groups.Length == 0 ? null : groups.Where(g => g != null).SelectMany(g => g).ToArray();
    }
}
