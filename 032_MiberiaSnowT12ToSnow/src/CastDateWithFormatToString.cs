/*
 * Rewrites a cast of a formatted date value to a string type into target-dialect string
 * expressions. IsCastDateWithFormatToString decides whether the rewrite applies.
 * TransformCastDateWithFormatToString first tries a numeric date-integer form built by
 * TryBuildNumericDateInteger. When that returns null, it falls back to a format-driven TO_CHAR or
 * TO_VARCHAR call. Every result is then padded, given a format comment if needed, and recorded in
 * the context as a String node.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Common.Utils.FormatTransformer;


namespace Miberia.Snow.T12ToSnow
{

    public static class CastDateWithFormatToString
    {

        /// <summary>
        /// A null or empty operand format rejects the case, even when the cast is from date to a
        /// string.
        /// </summary>
        public static bool IsCastDateWithFormatToString(SqlCast node, SqlType type, T12ToSnowReplacerContext ctx)
        {
            return CastSpecificationUtils.IsTypeDate(type)
                && CastSpecificationUtils.IsTargetString(node)
                && !string.IsNullOrEmpty(CastSpecificationUtils.GetDateOperandFormat(node, ctx));
        }

        public static SqlExpr TransformCastDateWithFormatToString(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            var emit = SqlEmit.Instance;
            // The operand goes through select-alias substitution, so the generated calls refer to
            // the substituted expression rather than the alias.
            var operand = CastSpecificationUtils.SubstituteNamedSelectAlias(
                CastSpecificationUtils.ObtainCastOperandExpr(node), ctx);

            // A non-null result here skips both format-based branches below.
            SqlExpr newNode = TryBuildNumericDateInteger(node, operand, emit, ctx);

            if (newNode == null)
            {
                var targetDataType = CastSpecificationUtils.GetTargetDataType(node);
                // Only a target type named VARCHAR (compared in uppercase) selects TO_VARCHAR. A
                // null target type or any other name, such as CHAR, selects TO_CHAR.
                string operationName = targetDataType != null && targetDataType.GetName(NameFormat.UPPERCASE).Equals("VARCHAR")
                    ? "TO_VARCHAR"
                    : "TO_CHAR";

                string sourceFormat = TdColumnFormatHelper.TrimEdgeBlankSeparators(
                    CastSpecificationUtils.GetDateOperandFormat(node, ctx));
                // When the format has function mappings, the transformer builds the whole
                // expression around the operand, and operationName goes unused.
                if (FormatTransformer.HasFunctionMappings(sourceFormat, new TdToCharDatetimeFormatInformationProvider()))
                {
                    newNode = FormatTransformer.TransformFormat(
                        sourceFormat,
                        operand,
                        new TdToCharDatetimeFormatInformationProvider(),
                        ctx,
                        true,
                        true);
                }
                else
                {
                    // An empty format after edge trimming falls back to the context's default date
                    // format, which is used as the literal without translation.
                    if (string.IsNullOrEmpty(sourceFormat))
                    {
                        sourceFormat = ctx.CastTransformationObject.DefaultDateFormat;
                    }
                    else
                    {
                        // Otherwise only the format text is translated, and it becomes the second
                        // argument of the function call.
                        sourceFormat = FormatTransformer.TransformFormat(
                            sourceFormat,
                            new TdDatetimeFormatInformationProvider(),
                            true);
                    }

                    var args = new System.Collections.Generic.List<SqlArgumentBase>
                    {
                        emit.Argument(operand),
                        emit.Argument(emit.LiteralExpr(sourceFormat)),
                    };

                    newNode = emit.FunctionExpr(
                        emit.SingleNameExpr(operationName),
                        emit.ArgumentList(args));
                }
            }

            // Padding and the format-comment check apply to every branch's result, including the
            // numeric one. Registration comes last, so the context holds the final wrapped node.
            newNode = CastSpecificationUtils.GetStringCastToLeftOrRpad(node, newNode, ctx);
            newNode = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, newNode, ctx);
            ctx.AddTransformedNode(newNode, SqlType.String);

            return newNode;
        }

        /// <summary>
        /// Returns null, sending the caller to the format-based path, when the operand is null, the
        /// format does not parse as a numeric picture, the target width is unknown, or the
        /// picture's display width differs from that width.
        /// </summary>
        private static SqlExpr TryBuildNumericDateInteger(SqlCast node, SqlExpr operand, SqlEmit emit, T12ToSnowReplacerContext ctx)
        {
            if (operand == null)
            {
                return null;
            }

            var pic = TdNumericPicture.Parse(
                CastSpecificationUtils.GetDateOperandFormat(node, ctx));
            var width = CastSpecificationUtils.GetStringTargetWidth(node);
            if (pic == null || !width.HasValue || pic.DisplayWidth != width.Value)
            {
                return null;
            }

            // Builds (YEAR - 1900) * 10000 + MONTH * 100 + DAY. For example, 2024-03-15 gives
            // 124*10000 + 3*100 + 15 = 1240315, and 1999-12-31 gives 991231.
            SqlExpr result = emit.Plus(
                emit.Plus(
                    emit.Mult(
                        emit.ParenthesizedExpr(
                            new System.Collections.Generic.List<SqlExpr>
                            {
                                emit.Minus(
                                    emit.FunctionExpr(
                                        emit.SingleNameExpr("YEAR"),
                                        emit.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>
                                        {
                                            emit.Argument(operand),
                                        })),
                                    emit.LiteralExpr(1900)),
                            }),
                        emit.LiteralExpr(10000)),
                    emit.Mult(
                        emit.FunctionExpr(
                            emit.SingleNameExpr("MONTH"),
                            emit.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>
                            {
                                emit.Argument(operand),
                            })),
                        emit.LiteralExpr(100))),
                emit.FunctionExpr(
                    emit.SingleNameExpr("DAY"),
                    emit.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>
                    {
                        emit.Argument(operand),
                    })));

            // Without a sign position in the picture, ABS drops the minus sign that years before
            // 1900 produce. For example, 1899-01-01 gives -10000 + 100 + 1 = -9899, which becomes
            // 9899.
            if (!pic.HasSignPosition)
            {
                result = emit.FunctionExpr(
                    emit.SingleNameExpr("ABS"),
                    emit.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>
                    {
                        emit.Argument(result),
                    }));
            }

            // The number is formatted with the picture's format string, then LTRIM removes any
            // leading blanks that formatting leaves.
            return emit.FunctionExpr(
                emit.SingleNameExpr("LTRIM"),
                emit.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>
                {
                    emit.Argument(emit.FunctionExpr(
                        emit.SingleNameExpr("TO_VARCHAR"),
                        emit.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>
                        {
                            emit.Argument(result),
                            emit.Argument(emit.LiteralExpr(pic.SnowflakeFormat)),
                        }))),
                }));
        }
    }

}
