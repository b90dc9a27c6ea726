using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Renders a style conversion as a <c>TO_VARCHAR</c> call without the style. The result is
    /// bounded with <c>LEFT</c> when the target type declares a size or has a known default
    /// length, and a marker is returned when Snowflake's rendering of the value may differ from
    /// SQL Server's.
    /// </summary>
    public static class TSqlConvertStyleSource
    {
        /// <summary>
        /// The length SQL Server uses for a character target type declared without a size.
        /// </summary>
        private const int UnsizedCharConvertLength = 30;
        /// <summary>
        /// The classification of the source operand, which picks how the value is rendered and
        /// which marker, if any, is reported.
        /// </summary>
        private enum Kind
        {
            /// <summary>No source type could be determined; the conversion is left as emitted.</summary>
            NotKnown,
            ExactNumeric,
            Bit,
            Character,
            ApproximateNumeric,
            MoneyOrBinary
        }

        /// <summary>Unsigned exact numeric literals, with or without a fractional part.</summary>
        private static readonly Regex ExactNumericLiteral =
            new(@"^([0-9]+\.?[0-9]*|\.[0-9]+)$", RegexOptions.Compiled);

        /// <summary>
        /// Floating point literals written with an exponent.
        /// </summary>
        private static readonly Regex FloatLiteral =
            new(@"^([0-9]+\.?[0-9]*|\.[0-9]+)[eE][+-]?[0-9]*$", RegexOptions.Compiled);

        /// <summary>
        /// A hexadecimal binary literal.
        /// </summary>
        private static readonly Regex BinaryLiteral =
            new(@"^0[xX][0-9a-fA-F]*$", RegexOptions.Compiled);

        /// <summary>Exact numeric types.</summary>
        private static readonly HashSet<SqlType> ExactNumericTypes = new()
        {
            SqlType.Int, SqlType.Integer, SqlType.Smallint, SqlType.Tinyint,
            SqlType.Bigint, SqlType.Decimal, SqlType.Dec, SqlType.Numeric, SqlType.Number,
        };

        /// <summary>Approximate numeric types, whose value is rendered in scientific notation.</summary>
        private static readonly HashSet<SqlType> ApproximateNumericTypes = new()
        {
            SqlType.Float, SqlType.Real, SqlType.Double, SqlType.DoublePrecision, SqlType.Float4,
            SqlType.Float8,
        };

        /// <summary>
        /// <c>money</c> and binary types.
        /// </summary>
        private static readonly HashSet<SqlType> MoneyOrBinaryTypes = new()
        {
            SqlType.SmallMoney, SqlType.Money, SqlType.Binary, SqlType.Varbinary, SqlType.Timestamp,
        };

        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Returns the converted expression and an advisory marker for a style conversion Snowflake
        /// would render differently, or <c>false</c> when <paramref name="node"/> is not one.
        /// </summary>
        public static bool TryRenderWithoutStyle(SqlFunctionExpr node, TSqlToSnowContext ctx,
            out SqlExpr text, out IssueName? issue)
        {
            text = node;
            issue = null;

            // Only a conversion with at least a second argument holding an expression is handled;
            // anything else is reported as not applicable and left unchanged.
            if (node.ArgumentList.Arguments.Count < 2 ||
                node.ArgumentList.Arguments[1] is not SqlArgument { Expr: { } value })
            {
                return false;
            }

            // Classification reads the source operand from the context rather than from node, so
            // it reflects the conversion as written before earlier rewrites.
            Kind kind = Classify(ctx);
            // An unknown source type gives no basis for choosing a rendering or marker, so the
            // conversion is left for other handling.
            if (kind == Kind.NotKnown)
            {
                return false;
            }

            var inner = kind switch
            {
                Kind.Bit => ToVarchar(TSqlBitCharacterRendering.AsDigit(value)),
                // A character value is already the string SQL Server converts, so it is emitted
                // as written rather than being cast.
                Kind.Character => value,
                _ => ToVarchar(value),
            };
            // The unbounded expression is the result when neither size rule below applies.
            text = inner;

            // A target type with a declared size bounds the result to that size; otherwise a
            // known default length of the target type does.
            if (node.ArgumentList.Arguments.First is TSqlDataTypeArgument
                {
                    // A size declared on the rewritten node takes precedence over the length
                    // looked up on the original conversion.
                    DataType: SqlSimpleDataType { DataTypeSize.HasValue: true } sourceDataType
                })
            {
                text = TSqlConvertGetDateUtility.CreateLeftFunction(inner, sourceDataType);
            }
            else if (TryGetSourceTargetLength(ctx, out long length) &&
                     length != long.MaxValue)
            {
                text = Left(inner, length);
            }

            // The marker is set even when no LEFT is added, because it depends only on the source
            // kind.
            issue = MarkerFor(kind, value);
            return true;
        }

        /// <summary>
        /// Tries to determine the declared length of the target type of the original conversion,
        /// using the SQL Server default length for a character type declared without a size.
        /// </summary>
        private static bool TryGetSourceTargetLength(
            TSqlToSnowContext ctx,
            out long length)
        {
            // Left at zero when false is returned; callers must check the result before using
            // length.
            length = 0;

            // Reads the original node, so a target type dropped by an earlier rewrite still
            // supplies its length.
            if (ctx.OriginalNode is SqlFunctionExpr
                {
                    ArgumentList.Arguments.First: TSqlDataTypeArgument
                    {
                        DataType: { } sqlDataType
                    }
                })
            {
                // UnsizedCharConvertLength is passed as the fallback, so a character target
                // declared without a size yields 30.
                return TSqlDataTypeSizeUtils.TryGetDeclaredLength(sqlDataType, UnsizedCharConvertLength, out length);
            }

            return false;
        }

        /// <summary>
        /// Wraps <paramref name="text"/> in <c>LEFT(text, length)</c>.
        /// </summary>
        private static SqlFunctionExpr Left(SqlExpr text, long length) =>
            Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), Sql.ArgumentList(
            [
                Sql.Argument(text),
                Sql.Argument(Sql.SignedNumericLiteral((int)length))
            ]));

        /// <summary>
        /// The marker explaining how Snowflake's rendering of the conversion can disagree with
        /// SQL Server's.
        /// </summary>
        private static IssueName? MarkerFor(Kind kind, SqlExpr value) => kind switch
        {
            Kind.ApproximateNumeric => IssueName.StyleConvertApproxNumericToText,
            Kind.MoneyOrBinary => IssueName.StyleConvertMoneyOrBinary,
            Kind.ExactNumeric when DropsFractionalScale(value) => IssueName.StyleConvertDecimalToText,
            _ => null,
        };

        /// <summary>
        /// Whether the value is an exact numeric literal written with a fractional part.
        /// </summary>
        private static bool DropsFractionalScale(SqlExpr value) =>
            CommonUtils.GetSingleInnerExpr(value) is SqlLiteralExpr literal &&
            literal.Literal.Text.Contains('.');

        /// <summary>
        /// Classifies the second argument of the original conversion by its literal form or its
        /// declared type.
        /// </summary>
        private static Kind Classify(TSqlToSnowContext ctx)
        {
            // Operand index 1 is the value being converted, after the target type at index 0.
            SqlExpr? value = TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, 1);
            // it should not happen, but just in case
            if (value is null)
            {
                return Kind.NotKnown;
            }

            // Parentheses around the operand are looked through before matching, so (5) classifies
            // like 5.
            return CommonUtils.GetSingleInnerExpr(value) switch
            {
                // A Unicode string literal is character data.
                SqlNLiteralExpr => Kind.Character,
                SqlLiteralExpr literal => ClassifyLiteral(literal),
                // Transact local variable, or system function(CAST) : classify as their TSql declaration type
                TSqlAtNameExpr or SqlCastSpecification => ClassifyType(TSqlBitCharacterRendering.ResolveType(
                    CommonUtils.GetSingleInnerExpr(value),
                    ctx)),
                // a column: the declared type of the column in the referenced table
                SqlExprName column => ClassifyType(ResolveColumnType(column, ctx)),
                _ => Kind.NotKnown,
            };
        }

        /// <summary>
        /// Resolves the declared type of the source table column the <paramref name="column"/> reads, or
        /// <see langword="null"/> when that column cannot be reached through a table or is not declared.
        /// </summary>
        private static SqlSymbolType? ResolveColumnType(SqlExprName column, TSqlToSnowContext ctx)
        {
            // Column types are only resolved inside a SELECT whose projected column can be traced
            // back to its source tables.
            if (ctx.GetParents().FirstOfType<SqlSelect>(ctx) is not { } statement ||
                !TSqlProjectedColumnSource.TryGetSource(column, statement, out string columnName,
                    out var sourceTables))
            {
                return null;
            }

            // Collected once and shared by the per-table checks below.
            var cteKeys = GetEnclosingCommonTableExpressionKeys(ctx);

            // The type is only resolved when every source table reads its declared columns.
            return sourceTables.TrueForAll(tableName => ReadsDeclaredColumns(tableName, cteKeys, ctx))
                ? TSqlBitCharacterRendering.ResolveSourceColumnType(columnName, sourceTables, ctx)
                : null;
        }

        /// <summary>
        /// Whether <paramref name="tableName"/> resolves to a table, not a CTE, whose columns
        /// have not been altered.
        /// </summary>
        private static bool ReadsDeclaredColumns(string tableName, HashSet<string> cteKeys, TSqlToSnowContext ctx)
        {
            // A name with no key cannot be checked and is treated as not reading declared columns.
            var key = ctx.SymbolResolver.KeyFactory.CreateKey(tableName)?.Key;
            if (key is null || cteKeys.Contains(key))
            {
                return false;
            }

            // A name that resolves to a CTE symbol does not read declared columns.
            var symbol = ctx.SymbolResolver.GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(tableName));
            if (symbol is ICommonTableExpressionSymbol)
            {
                return false;
            }

            // A table whose columns were altered, or a name that is not a table, yields false.
            return ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName)
                is { HasAlteredColumns: false };
        }

        /// <summary>
        /// The case insensitive keys of the CTEs visible to the conversion.
        /// </summary>
        private static HashSet<string> GetEnclosingCommonTableExpressionKeys(TSqlToSnowContext ctx)
        {
            var keyFactory = ctx.SymbolResolver.KeyFactory;
            // Case-insensitive, matching SQL Server's case-insensitive identifiers, so a CTE named
            // Orders shadows orders.
            var keys = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

            // The source CTE names of the context.
            foreach (string node in ctx.SourceCteNames)
            {
                string? key = keyFactory.CreateKey(node)?.Key;
                if (key is not null)
                {
                    keys.Add(key);
                }
            }

            // The CTEs of the WITH clauses the conversion is nested in.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is SqlWithCte withCte)
                {
                    foreach (var element in withCte.CTEs)
                    {
                        if (element is SqlCommonTableExpression commonTableExpression)
                        {
                            string? key = TSqlCommonTableExpressionNames.GetKey(commonTableExpression, keyFactory);
                            if (key is not null)
                            {
                                keys.Add(key);
                            }
                        }
                    }
                }
            }

            return keys;
        }

        private static Kind ClassifyLiteral(SqlLiteralExpr literal)
        {
            string value = literal.Literal.Text;
            // The type of a string literal decides first; numeric shapes are only tested on other
            // literal kinds.
            return literal.Literal.Kind switch
            {
                LiteralKind.String or LiteralKind.NLiteral => Kind.Character,
                _ when ExactNumericLiteral.IsMatch(value) => Kind.ExactNumeric,
                _ when FloatLiteral.IsMatch(value) => Kind.ApproximateNumeric,
                _ when BinaryLiteral.IsMatch(value) => Kind.MoneyOrBinary,
                _ => Kind.NotKnown,
            };
        }

        private static Kind ClassifyType(SqlSymbolType? type)
        {
            if (type is null)
            {
                return Kind.NotKnown;
            }

            // Bit and character checks come first, so those types are never classified by the
            // numeric sets.
            if (TSqlBitCharacterRendering.IsBit(type))
            {
                return Kind.Bit;
            }

            if (TSqlBitCharacterRendering.IsCharacter(type))
            {
                return Kind.Character;
            }

            return type.Value switch
            {
                _ when ExactNumericTypes.Contains(type.Value) => Kind.ExactNumeric,
                _ when ApproximateNumericTypes.Contains(type.Value) => Kind.ApproximateNumeric,
                _ when MoneyOrBinaryTypes.Contains(type.Value) => Kind.MoneyOrBinary,
                _ => Kind.NotKnown,
            };
        }

        private static SqlFunctionExpr ToVarchar(SqlExpr value) => Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_VARCHAR"),
            Sql.ArgumentList([Sql.Argument(value)]));
    }
}
