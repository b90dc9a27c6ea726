/*
 * Holds a recognized scalar UDF's definition, matched pattern, scope key and literal list, with a
 * nested MEF-exported serializer that persists it. Serialize writes the function, pattern, scope
 * key, literal count and then each literal; CreateObject reads values back in that same order, so
 * the two methods must change together.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;

/*******************************************************************/
/**
<summary>
  <para> Metadata recognized by the scalar UDF callee inliner. </para>
</summary>
*/
public sealed record TSqlInlinableScalarUdf(
    SqlCreateFunction Function,
    FunctionPatternInfo Pattern,
    ISymbolKey ScopeKey,
    IReadOnlyList<TSqlInlinedCalleeLiteral> Literals)
{
    [Export(typeof(ISerializerDelegate))]
    private sealed class Serializer : SerializerDelegate<TSqlInlinableScalarUdf>
    {
        public override long Key => 640611000000000001;

        protected override void Serialize(
            TSqlInlinableScalarUdf node,
            SerializerContext ctx)
        {
            ctx.Write(node.Function);
            ctx.Write(node.Pattern);
            ctx.Write(node.ScopeKey);
            // The count goes before the literals so CreateObject knows how many values follow;
            // with zero literals nothing is written after it.
            ctx.Write(node.Literals.Count);
            foreach (var literal in node.Literals)
            {
                ctx.Write(literal);
            }
        }

        protected override TSqlInlinableScalarUdf CreateObject(SerializerContext ctx)
        {
            var functionValue = ctx.Read();
            var patternValue = ctx.Read();
            var scopeKeyValue = ctx.Read();
            var literalCountValue = ctx.Read();

            // A value of the wrong type here means the stream does not follow the order Serialize
            // wrote, so reading stops instead of building a partial record.
            if (functionValue is not SqlCreateFunction function ||
                patternValue is not FunctionPatternInfo pattern ||
                scopeKeyValue is not ISymbolKey scopeKey ||
                literalCountValue is not int literalCount)
            {
                throw new InvalidDataException("A TSqlInlinableScalarUdf entry was not written by this serializer.");
            }

            // A negative count makes the List constructor throw ArgumentOutOfRangeException; a
            // count of 0 gives an empty list.
            var literals = new List<TSqlInlinedCalleeLiteral>(literalCount);
            for (var index = 0; index < literalCount; index++)
            {
                // With a count of 2, exactly two more values are read, and each must be a
                // TSqlInlinedCalleeLiteral.
                if (ctx.Read() is not TSqlInlinedCalleeLiteral literal)
                {
                    throw new InvalidDataException("A TSqlInlinableScalarUdf entry was not written by this serializer.");
                }

                literals.Add(literal);
            }

            return new TSqlInlinableScalarUdf(function, pattern, scopeKey, literals);
        }
    }
}
