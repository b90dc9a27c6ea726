using System;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Round-trips <see cref="BindingValueYaml"/> as either a plain scalar
/// (scalar shape) or an explicit mapping
/// <c>{ source: ..., target: ... }</c> (block and eval shapes).
/// </summary>
/// <remarks>
/// Implementing <see cref="IYamlTypeConverter"/> lets short scalar bindings in
/// dataset.yaml stay on a single line.
/// </remarks>
internal sealed class BindingValueYamlConverter : IYamlTypeConverter
{
    public bool Accepts(Type type) => type == typeof(BindingValueYaml);

    public object? ReadYaml(IParser parser, Type type, ObjectDeserializer rootDeserializer)
    {
        // Scalar shape stays a single-token scalar.
        if (parser.TryConsume<Scalar>(out var scalar))
        {
            // A bare scalar always becomes the scalar shape, with the same value on both sides.
            return BindingValueYaml.Scalar(scalar.Value);
        }

        parser.Consume<MappingStart>();
        string? source = null;
        string? target = null; 
        string? recipe = null;      
        bool reuseTarget = false;
        // Keys may come in any order; if a key appears twice, the later value wins.
        while (!parser.TryConsume<MappingEnd>(out _))
        {
            var key = parser.Consume<Scalar>();
            switch (key.Value)
            {
                case "source":
                    // Two forms: plain scalar (block literal) or eval-mapping.
                    if (parser.TryConsume<Scalar>(out var s))
                    {
                        source = s.Value;
                    }
                    else
                    {
                        // A non-scalar source must be exactly { eval: ... }, and it switches the
                        // entry to the eval shape.
                        recipe = ReadSingleKeyMapping(parser, expectedKey: "eval", outerKey: key);
                    }
                    break;
                case "target":
                    if (parser.TryConsume<Scalar>(out var t))
                    {
                        target = t.Value;
                    }
                    else
                    {
                        // Any reuse value other than "true" (in any case) reads as false, and
                        // target then stays null.
                        reuseTarget = string.Equals(
                            ReadSingleKeyMapping(parser, expectedKey: "reuse", outerKey: key),
                            "true",
                            StringComparison.OrdinalIgnoreCase);
                    }
                    break;
                default:
                    throw new YamlException(key.Start, key.End, $"Unexpected binding key '{key.Value}'; expected 'source' or 'target'.");
            }
        }

        // Eval shape: source becomes a sentinel; target stays as declared or
        // falls back to the sentinel, and the reuse flag is kept as read.
        if (recipe is not null)
        {
            // The eval check runs before the source/target check, so an eval entry with no target
            // and no reuse still loads, with the sentinel as its target.
            return new BindingValueYaml
            {
                Source = BindingValueYaml.ReplaceMeSentinel,
                Target = target ?? BindingValueYaml.ReplaceMeSentinel,
                Shape = BindingShape.Eval,
                EvalExpression = recipe,
                ReuseTarget = reuseTarget,
            };
        }

        // A block entry needs a source, plus either a target or reuse: true.
        if (source is null || (target is null && !reuseTarget))
        {
            throw new YamlException("Block-style binding requires both 'source' and 'target' keys.");
        }

        return new BindingValueYaml
        {
            Source = source,
            Target = target ?? BindingValueYaml.ReplaceMeSentinel,
            Shape = BindingShape.Block,
            ReuseTarget = reuseTarget,
        };
    }

    /// <summary>
    /// Reads a <c>{ key: scalarValue }</c> mapping and returns the scalar value
    /// after asserting the inner key matches <paramref name="expectedKey"/>.
    /// Used for the eval and reuse sub-mappings.
    /// </summary>
    private static string ReadSingleKeyMapping(IParser parser, string expectedKey, Scalar outerKey)
    {
        parser.Consume<MappingStart>();
        var keyToken = parser.Consume<Scalar>();
        // Only one inner key is read, and a second key makes the following MappingEnd consume
        // fail.
        if (keyToken.Value != expectedKey)
        {
            throw new YamlException(
                keyToken.Start,
                keyToken.End,
                $"Unexpected '{outerKey.Value}' sub-key '{keyToken.Value}'; expected '{expectedKey}'.");
        }
        var value = parser.Consume<Scalar>().Value;
        parser.Consume<MappingEnd>();
        return value;
    }

    public void WriteYaml(IEmitter emitter, object? value, Type type, ObjectSerializer serializer)
    {
        // A null value is rejected instead of being emitted as an empty node.
        var v = (BindingValueYaml?)value ?? throw new ArgumentNullException(nameof(value));
        if (v.Shape == BindingShape.Scalar)
        {
            emitter.Emit(new Scalar(v.Source));
            return;
        }

        // Emit block-style mapping. The literal form on the `eval` value
        // avoids YAML scalar edge cases when recipes contain characters
        // like `\`, `{`, `}` or `:` adjacent to a space (the latter two are
        // never expected in recipes, but we play it safe).
        emitter.Emit(new MappingStart());
        emitter.Emit(new Scalar("source"));
        // The eval shape ignores Source on write and always emits the recipe, so the sentinel
        // never reaches disk.
        if (v.Shape == BindingShape.Eval)
        {
            emitter.Emit(new MappingStart());
            emitter.Emit(new Scalar("eval"));
            emitter.Emit(new Scalar(AnchorName.Empty, TagName.Empty, v.EvalExpression ?? string.Empty, ScalarStyle.Literal, true, true));
            emitter.Emit(new MappingEnd());
        }
        else
        {
            emitter.Emit(new Scalar(v.Source));
        }
        emitter.Emit(new Scalar("target"));
        // The reuse alias takes priority over Target, which is not written at all in that case.
        if (v.ReuseTarget)
        {
            emitter.Emit(new MappingStart());
            emitter.Emit(new Scalar("reuse"));
            emitter.Emit(new Scalar("true"));
            emitter.Emit(new MappingEnd());
        }
        else
        {
            emitter.Emit(new Scalar(v.Target));
        }
        emitter.Emit(new MappingEnd());
    }
}
