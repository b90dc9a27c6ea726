/*
 * Record holding the reasons a CHECK constraint is unsupported, with a nested serializer delegate
 * that writes the reasons list and restores it on read.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Carries metadata for an unsupported CHECK constraint preserved as an
/// EWI-only comment.
/// </summary>
public sealed record UnsupportedCheckConstraintInfo(IReadOnlyList<string> Reasons)
{
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    class UnsupportedCheckConstraintInfoSerializer : SerializerDelegate<UnsupportedCheckConstraintInfo>
    {
        public override long Key => 638924532067874002L;

        protected override UnsupportedCheckConstraintInfo CreateObject(SerializerContext ctx)
        {
            // Placeholder list that Deserialize replaces with the stored one.
            return new UnsupportedCheckConstraintInfo(new List<string>());
        }

        protected override void Serialize(UnsupportedCheckConstraintInfo node, SerializerContext ctx)
        {
            ctx.Write(node.Reasons);
        }

        protected override void Deserialize(UnsupportedCheckConstraintInfo node, SerializerContext ctx)
        {
            var reasons = (IReadOnlyList<string>)ctx.Read();

            // Reasons is init-only, so after construction its backing field is set by reflection.
            // If the field is not found, the ?. skips the call and Reasons stays the empty
            // placeholder list.
            typeof(UnsupportedCheckConstraintInfo)
                .GetField("<Reasons>k__BackingField",
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance)
                ?.SetValue(node, reasons);
        }
    }
}
