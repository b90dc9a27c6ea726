/*
 * Turns layout field lists into a map from field name, ignoring case, to a Snowflake column
 * expression. Delimited layouts map each field to its positional column $1, $2 and so on.
 * Fixed-width layouts take a substring of the whole record in $1, with each start offset carried
 * over from the previous field's start and byte width. Only CHAR and VARCHAR simple types produce
 * expressions, but every field still advances the offset. A drop clause wraps the expression in
 * TRIM, LTRIM or RTRIM.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Teradata;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ITdsToSSLayoutFieldTransformer))]
    public sealed class TdsToSnowLayoutUtils : ITdsToSSLayoutFieldTransformer
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// hasDelimiter false selects the fixed-width path.
        /// </summary>
        public Dictionary<string, SqlExpr> TransformLayoutFieldsToColumnExpressions(IList<LayoutFieldElement> fields, bool hasDelimiter)
        {
            if (!hasDelimiter)
            {
                return TransformFixedWidthLayoutFields(fields);
            }

            return TransformDelimitedLayoutFields(fields);
        }

        private static Dictionary<string, SqlExpr> TransformDelimitedLayoutFields(IList<LayoutFieldElement> fields)
        {
            Dictionary<string, SqlExpr> fieldsColumnExpressions = new(StringComparer.OrdinalIgnoreCase);

            for (int i = 0; i < fields.Count; i++)
            {
                var field = fields[i];
                // Positions are 1-based and follow list order, so the third field becomes "$3".
                int position = i + 1;
                
                SqlExpr columnToUse = Sql.SingleNameExpr(Sql.Ident($"${position}"));
                
                // Check for drop clause, can be: LTRIM, RTRIM, TRIM or none
                if (field.DropFieldClause != null)
                {
                    columnToUse = GetTrimmedExpression(columnToUse, field.DropFieldClause);
                }
                
                // TryAdd keeps the first field for a name; a later duplicate is dropped but still
                // used up its position number.
                fieldsColumnExpressions.TryAdd(field.Name.Text, columnToUse);
            }

            return fieldsColumnExpressions;
        }

        private static Dictionary<string, SqlExpr> TransformFixedWidthLayoutFields(IList<LayoutFieldElement> fields)
        {
            Dictionary<string, SqlExpr> fieldsColumnExpressions = new(StringComparer.OrdinalIgnoreCase);
            // These values carry the previous field's start and width, as strings, into the next
            // iteration.
            var startValue = string.Empty;
            var fieldByteWidth = string.Empty;
            var isFirstField = true;

            foreach (var field in fields)
            {
                var fieldStart = GetStartPos(field.StartPos);
                var fieldType = field.Type.DataType;

                if (fieldStart != null)
                {
                    startValue = fieldStart.Value.ToString();
                }
                else
                {
                    // Trace with no explicit starts: CHAR(10) starts at "1" with width "10".
                    // INTEGER then starts at 11 with width "4", and VARCHAR(5) starts at 15. An
                    // explicit start replaces the running value, and later fields continue from
                    // it.
                    startValue = isFirstField ? "1" : CalculateNextStartValue(startValue, fieldByteWidth);
                }

                isFirstField = false;
                // Width is computed for every field, including ones not emitted, so skipped types
                // still shift the start of later fields.
                fieldByteWidth = GetFieldByteWidth(fieldType);

                // For now we just allow SqlType.Character or SqlType.Varchar to be transformed
                if (fieldType.Value == SqlType.Character || fieldType.Value == SqlType.Varchar)
                {
                    // CHAR or VARCHAR types that are not SqlSimpleDataType produce no entry, but
                    // they still advanced the offsets above.
                    if (fieldType is SqlSimpleDataType)
                    {
                        // Every fixed-width field reads from $1, which holds the whole record as
                        // one column.
                        var column = Sql.SingleNameExpr(Sql.Ident("$1"));
                        var length = Sf.CommaLengthExpr(Sql.SingleNameExpr(Sql.Ident(fieldByteWidth)), default);
                        var start = Sql.SingleNameExpr(Sql.Ident(startValue));
                        SqlExpr abstractFunction = Sf.CharacterSubstringFunctionExpr(column, start, length, default);
                        
                        if (field.DropFieldClause != null)
                        {
                            abstractFunction = GetTrimmedExpression(abstractFunction, field.DropFieldClause);
                        }

                        fieldsColumnExpressions.TryAdd(field.Name.Text, abstractFunction);
                    }
                }
            }

            return fieldsColumnExpressions;
        }

        private static string CalculateNextStartValue(string currentStartValue, string currentFieldWidth)
        {
            // Both inputs are integer strings; for example, start "11" plus width "4" gives "15".
            var nextStartValue = int.Parse(currentStartValue) + int.Parse(currentFieldWidth);
            return nextStartValue.ToString();
        }

        private static string GetFieldByteWidth(SqlDataType dataType)
        {
            if (dataType is SqlSimpleDataType simpleDataType 
                && (dataType.Value == SqlType.Character || dataType.Value == SqlType.Varchar))
            {
                return GetFieldPrecision(simpleDataType);
            }

            // Types not listed get width 0. A following field with no explicit start then begins
            // at the same offset as this one.
            int byteWidth = dataType.Value switch
            {
                SqlType.Byteint => 1,
                SqlType.Smallint => 2,
                SqlType.Date or SqlType.Int or SqlType.Integer => 4,
                SqlType.Bigint or SqlType.Double or SqlType.DoublePrecision or SqlType.Float or SqlType.Float8 or SqlType.Int8 or SqlType.Real => 8,
                _ => 0
            };

            return byteWidth.ToString();
        }

        private static string GetFieldPrecision(SqlSimpleDataType simpleDataType)
        {
            return simpleDataType.GetSize().Precision.ToString();
        }

        private static SqlExpr GetTrimmedExpression(SqlExpr expr, TdsFieldDrop dropClause)
        {
            // Arms are tested in order, so drop-leading-trailing wins over drop-leading, which
            // wins over drop-trailing. If none is set, the expression is returned unchanged.
            var function = dropClause switch
            {
                var d when d != null && d.ShouldDropLeadingTrailing => "TRIM",
                var d when d != null && d.ShouldDropLeadingBlanks => "LTRIM",
                var d when d != null && d.ShouldDropTrailingNulls => "RTRIM",
                _ => null
            };
            
            if (function == null)
                return expr;
                
            // Wraps the expression as a one-argument call, for example TRIM($2).
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)function),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(expr) })
            );
        }

        /// <summary>
        /// Only a TdsPosition whose literal parses as an integer yields a start. Anything else
        /// returns null, and the caller then derives the start from the previous field.
        /// </summary>
        private static int? GetStartPos(TdsStartPosition startPosition)
        {
            if (startPosition is TdsPosition position 
                && int.TryParse(position.Position.Literal.Text, out var startPos))
            {
                return startPos;
            }

            return null;
        }
    }
}
