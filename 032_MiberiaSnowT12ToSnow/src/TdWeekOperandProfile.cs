using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Captures the semantic operand shape needed to safely lower Td_WEEK usage.
/// </summary>
public sealed class TdWeekOperandProfile
{
    public IEnumerable<OperandName> WholeNames
        =>
            Names.Where(name => name.IsWhole);

    /// <summary>
    /// Null when the simple operand is absent.
    /// </summary>
    public static SqlExpr? GetOperand(SqlFunctionExpr week)
    {
        // Only a call with exactly one argument has a simple operand; zero or several arguments
        // give null.
        SqlExpr? operand = week.ArgumentList.Arguments.Count == 1
            ? (week.ArgumentList.Arguments.First as SqlArgument)?.Expr
            : null;

        // Redundant parentheses are stripped, so ((x)) yields x; a parenthesized list with more
        // than one item stops the unwrapping.
        while (operand is SqlParenthesizedExpr paren && paren.Expr.Count == 1)
            operand = paren.Expr[0];

        return operand;
    }

    public List<OperandName> Names { get; } = [];

    /// <summary>
    /// One name appearing in the trivial Td_WEEK operand.
    /// </summary>
    public sealed class OperandName
    {
        /// <summary>
        /// Source name with SQL delimiters removed from each part.
        /// </summary>
        public string FullName { get; set; } = string.Empty;

        /// <summary>
        /// Individual name parts after removing SQL delimiters.
        /// </summary>
        public List<string> Parts { get; } = [];

        /// <summary>
        /// True when the operand is exactly this name reference.
        /// </summary>
        public bool IsWhole { get; set; }

        /// <summary>
        /// True when SQL resolved the first part to a routine, so it is not a column name.
        /// </summary>
        public bool IsFunctionName { get; set; }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class TdWeekOperandProfileSerializer : SerializerDelegate<TdWeekOperandProfile>
    {
        /// <summary>
        /// The key identifies this serializer, so changing it breaks reading data written under the
        /// old key.
        /// </summary>
        public override long Key => 639700000000000004L;
        protected override TdWeekOperandProfile CreateObject(SerializerContext ctx) => new();

        /// <summary>
        /// The field order here must match Deserialize exactly: FullName, IsWhole, IsFunctionName,
        /// then Parts.
        /// </summary>
        protected override void Serialize(TdWeekOperandProfile node, SerializerContext ctx)
            => ctx.Write(node.Names, (name, context) =>
            {
                context.Writer.Write(name.FullName);
                context.Writer.Write(name.IsWhole);
                context.Writer.Write(name.IsFunctionName);
                context.Write(name.Parts, (part, partContext) =>
                    partContext.Writer.Write(part));
            });

        protected override void Deserialize(TdWeekOperandProfile node, SerializerContext ctx)
            => ctx.ReadCollection(_ => node.Names, (_, target, context) =>
            {
                var name = new OperandName
                {
                    FullName = context.Reader.ReadString(),
                    IsWhole = context.Reader.ReadBoolean(),
                    IsFunctionName = context.Reader.ReadBoolean(),
                };
                // Parts are read after the scalar fields, matching the write order.
                ReadParts(name, context);
                target.Add(name);
            });

        private static void ReadParts(OperandName name, SerializerContext ctx)
            => ctx.ReadCollection(_ => name.Parts, (_, parts, context) =>
                parts.Add(context.Reader.ReadString()));
    }
}
