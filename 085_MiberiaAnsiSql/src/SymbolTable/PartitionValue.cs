/*
 * Converts the symbol-table predicate model (partition values, predicate decompositions, predicate
 * nodes, IN-list value nodes and diagnostics) to and from the serializer stream. Each class is
 * exported through MEF as an ISerializerDelegate for one type and identified by its Key. Each
 * pairs a Serialize that writes fields in a fixed order with a CreateObject that reads them back
 * in that same order. Nested objects are written with ctx.Write and read with ctx.Read, so a
 * decomposition carries its root node and diagnostics, nodes carry child nodes, filters and value
 * nodes, and value nodes recurse through their arguments. On read, a kind string chooses which
 * factory rebuilds each node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Globalization;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Miberia.Common.SymbolTable;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>Serializa un <see cref="PartitionValue"/> (tipo y texto renderizado).</summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal sealed class PartitionValueSerializer : SerializerDelegate<PartitionValue>
    {
        /// <summary>
        /// A fixed constant; each delegate in this file returns a different value.
        /// </summary>
        public override long Key => 638975964036900008;

        /// <summary>
        /// Kind is written before Rendered, and CreateObject reads the two strings in that order,
        /// so both methods must stay aligned.
        /// </summary>
        protected override void Serialize(PartitionValue node, SerializerContext ctx)
        {
            ctx.Write(node.Kind);
            ctx.Write(node.Rendered);
        }

        protected override PartitionValue CreateObject(SerializerContext ctx)
        {
            string? kind = ctx.Read<string>();
            string? rendered = ctx.Read<string>();
            // The null-forgiving operators only silence the compiler; a null read from the stream
            // reaches the constructor as is.
            return new PartitionValue(kind!, rendered!);
        }
    }

    /// <summary>
    /// Serializa un <see cref="PredicateDecomposition"/> (y su árbol recursivo). Las colecciones
    /// mandatories se guardan presentes (incluso vacías) para que el round-trip recupere la misma
    /// forma.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal sealed class PredicateDecompositionSerializer : SerializerDelegate<PredicateDecomposition>
    {
        public override long Key => 638975964036900004;

        /// <summary>
        /// Fields go out as Raw, Root, then Diagnostics, and the read side consumes them in exactly
        /// this order.
        /// </summary>
        protected override void Serialize(PredicateDecomposition node, SerializerContext ctx)
        {
            ctx.Write(node.Raw);
            ctx.Write(node.Root);
            // Diagnostics are copied to an immutable list for writing and come back as a mutable
            // List on read.
            ctx.Write(node.Diagnostics?.ToImmutableList(), (item, ctx) => ctx.Write(item));
        }

        protected override PredicateDecomposition CreateObject(SerializerContext ctx)
        {
            string? raw = ctx.Read<string>();
            PredicateNode? root = ctx.Read<PredicateNode>();
            // The factory ignores its argument and starts an empty list; each element is read as a
            // PredicateDiagnostic and appended.
            var diagnostics = ctx.ReadCollection(
                _ => new List<PredicateDiagnostic>(),
                (_, list, ctx) => list.Add(ctx.Read<PredicateDiagnostic>()));
            return new PredicateDecomposition(raw, root, diagnostics);
        }
    }

    /// <summary>
    /// Serializa un <see cref="PredicateNode"/> (hoja/AND/OR/cardinalidad). Las
    /// colecciones se guardan presentes (incluso vacías). Se revalida el formato en la lectura.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal sealed class PredicateNodeSerializer : SerializerDelegate<PredicateNode>
    {
        public override long Key => 638975964036900005;

        /// <summary>
        /// Thirteen fields in a fixed order that CreateObject reads back one for one, so adding or
        /// reordering a field means changing both methods together.
        /// </summary>
        protected override void Serialize(PredicateNode node, SerializerContext ctx)
        {
            ctx.Write(node.Kind);
            ctx.Write(node.Operator);
            // Column and value strings go straight through ctx.Writer rather than ctx.Write, which
            // matches the Reader.ReadString calls on the read side.
            ctx.Write(node.Columns?.ToImmutableList(), (item, ctx) => ctx.Writer.Write(item));
            ctx.Write(node.Values?.ToImmutableList(), (item, ctx) => ctx.Writer.Write(item));
            ctx.Write(node.Children?.ToImmutableList(), (item, ctx) => ctx.Write(item));
            ctx.Write(node.Parameter);
            ctx.Write(node.Table);
            ctx.Write(node.Aggregate);
            // The numeric Operand is stored as invariant-culture text, so 1000 is written as
            // "1000" with no group separator, and it is parsed back with the same culture only for
            // cardinality nodes.
            ctx.Write(node.Operand?.ToString(CultureInfo.InvariantCulture));
            ctx.Write(node.Filter);
            ctx.Write(node.Operands?.ToImmutableList(), (item, ctx) => ctx.Write(item));
            ctx.Write(node.Like);
            ctx.Write(node.GroupBy?.ToImmutableList(), (item, ctx) => ctx.Writer.Write(item));
        }

        protected override PredicateNode CreateObject(SerializerContext ctx)
        {
            // Every field is read whatever the kind, because the stream position depends on
            // consuming all thirteen in order; only after that does kind pick a factory.
            string? kind = ctx.Read<string>();
            string? op = ctx.Read<string>();
            List<string>? columns = ctx.ReadCollection(_ => new List<string>(), (_, list, ctx) => list.Add(ctx.Reader.ReadString()!));
            List<string>? values = ctx.ReadCollection(_ => new List<string>(), (_, list, ctx) => list.Add(ctx.Reader.ReadString()!));
            List<PredicateNode>? children = ctx.ReadCollection(_ => new List<PredicateNode>(), (_, list, ctx) => list.Add(ctx.Read<PredicateNode>()!));
            string? parameter = ctx.Read<string>();
            string? table = ctx.Read<string>();
            string? aggregate = ctx.Read<string>();
            string? operandText = ctx.Read<string>();
            PredicateNode? filter = ctx.Read<PredicateNode>();
            List<ValueNode>? operands = ctx.ReadCollection(_ => new List<ValueNode>(), (_, list, ctx) => list.Add(ctx.Read<ValueNode>()!));
            LikePattern? like = ctx.Read<LikePattern>();
            List<string>? groupBy = ctx.ReadCollection(_ => new List<string>(), (_, list, ctx) => list.Add(ctx.Reader.ReadString()!));
            if (kind == "cardinality")
            {
                // long.Parse throws if operandText is null or not an integer, so a cardinality
                // node must have been written with an Operand.
                long operand = long.Parse(operandText!, CultureInfo.InvariantCulture);
                // Un contador acotado por una dimensión agrupa sus filas por ese grain (ver
                // PredicateNode.Cardinality): conserva la relación dentro de un AND.
                if (groupBy != null)
                {
                    return PredicateNode.GroupCardinality(table!, aggregate!, op!, operand, groupBy, filter);
                }
                // Without a grouping, the operands read from the stream go to Cardinality; the
                // grouped variant above receives groupBy instead and is not given operands.
                return PredicateNode.Cardinality(table!, aggregate!, op!, operand, filter, operands);
            }
            if (kind == "atom")
            {
                // WHERE bare boolean-subject atom round-trip (see PredicateNode.ParameterSubjectAtom);
                // requires explicit dispatch: column atom
                // (Columns/Values/Like, Columns.Count>0) → ParameterAtom if it carries a method
                // parameter (@p / :name) else Atom; parameter-subject atom (no
                // columns) → ParameterSubjectAtom.
                if (columns == null || columns.Count == 0)
                {
                    return PredicateNode.ParameterSubjectAtom(parameter!, op!, values, operands, like);
                }

                // The values list read earlier is not passed on this branch; ParameterAtom takes
                // the parameter in its place.
                if (parameter != null)
                {
                    return PredicateNode.ParameterAtom(columns, op!, parameter!, operands, like);
                }

                return PredicateNode.Atom(columns, op!, values, operands, like);
            }
            if (kind == "and" || kind == "or")
            {
                // The kind string ("and" or "or") is passed through unchanged, and the children
                // keep their stream order.
                return PredicateNode.Connective(kind!, children);
            }
            // Any other kind, including a null one, stops the read with NotSupportedException.
            throw new NotSupportedException($"Unexpected PredicateNode kind '{kind}' in the symbol stream: only atom / AND / OR / cardinality are persisted.");
        }
    }

    /// <summary>Serializa un <see cref="ValueNode"/> (miembro de una lista <c>IN</c>).</summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal sealed class ValueNodeSerializer : SerializerDelegate<ValueNode>
    {
        public override long Key => 638975964036900010;

        protected override void Serialize(ValueNode node, SerializerContext ctx)
        {
            // Eight fields in a fixed order, mirrored by the reads in CreateObject.
            ctx.Write(node.Kind);
            ctx.Write(node.Fn);
            // Function arguments are themselves ValueNodes, so nested calls are written
            // recursively.
            ctx.Write(node.Args?.ToImmutableList(), (item, ctx) => ctx.Write(item));
            ctx.Write(node.Column);
            ctx.Write(node.Literal);
            ctx.Write(node.Parameter);
            ctx.Write(node.Type);
            ctx.Write(node.Text);
        }

        protected override ValueNode CreateObject(SerializerContext ctx)
        {
            string? kind = ctx.Read<string>();
            string? fn = ctx.Read<string>();
            List<ValueNode>? args = ctx.ReadCollection(_ => new List<ValueNode>(), (_, list, ctx) => list.Add(ctx.Read<ValueNode>()!));
            string? column = ctx.Read<string>();
            string? literal = ctx.Read<string>();
            string? parameter = ctx.Read<string>();
            string? type = ctx.Read<string>();
            string? text = ctx.Read<string>();
            // An unknown or null kind falls to the default arm and becomes an opaque node built
            // from text alone. After the switch, text is attached with WithText only for fn and
            // type nodes, and only when it is non-null. For example, a "type" node with text
            // becomes TypeRef(type).WithText(text), while a "column" node is returned as its
            // factory built it.
            ValueNode value = kind switch
            {
                "fn" => ValueNode.Function(fn!, args),
                "column" => ValueNode.ColumnRef(column!, text),
                "literal" => ValueNode.LiteralValue(literal!, text),
                "parameter" => ValueNode.ParameterRef(parameter!, text),
                "type" => ValueNode.TypeRef(type!),
                // Opaque nodes carry their whole lexeme text for a verbatim render.
                _ => ValueNode.Opaque(text),
            };
            // Column, literal, parameter and opaque nodes already received their text.
            return text == null || kind is not ("fn" or "type") ? value : value.WithText(text);
        }
    }

    /// <summary>Serializa un <see cref="PredicateDiagnostic"/> (excepción de simplificación estática).</summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal sealed class PredicateDiagnosticSerializer : SerializerDelegate<PredicateDiagnostic>
    {
        public override long Key => 638975964036900006;

        /// <summary>
        /// Reason is written before Expression, and the reads below follow that order.
        /// </summary>
        protected override void Serialize(PredicateDiagnostic node, SerializerContext ctx)
        {
            ctx.Write(node.Reason);
            ctx.Write(node.Expression);
        }

        protected override PredicateDiagnostic CreateObject(SerializerContext ctx)
        {
            // Declared as string?, so despite the ! a null reason or expression still reaches the
            // constructor.
            string? reason = ctx.Read<string>()!;
            string? expression = ctx.Read<string>()!;
            return new PredicateDiagnostic(reason, expression);
        }
    }
}
