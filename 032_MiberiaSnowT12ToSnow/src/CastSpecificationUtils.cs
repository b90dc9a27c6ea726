using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Static helpers that recognise the type and format of a source CAST and rebuild it as
    /// warehouse expressions, registering each rebuilt node with the context and carrying the
    /// source comments across.
    /// </summary>
    public static class CastSpecificationUtils
    {
        #region Constants
        /// <summary>Decoration keys: the cast operand's target is INTEGER / JSON.</summary>
        public const long TargetIsInteger = 5102847361928473653;
        public const long TargetIsJson = 5102847361928473654;

        /// <summary>
        /// Names are matched case-insensitively against GetName output in upper case, so a
        /// multi-word type must be listed with single spaces exactly as that output spells it.
        /// </summary>
        private static readonly HashSet<string> CharacterStringTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "VARCHAR", "CHAR", "CHARACTER", "NCHAR", "STRING",
            "NCHAR VARYING", "CHARACTER VARYING", "CHAR VARYING", "BINARY VARYING"
        };

        /// <summary>
        /// Duplicate entries are harmless in a HashSet; membership is all that matters here.
        /// </summary>
        private static readonly HashSet<string> NumericTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "NUMBER", "FLOAT", "REAL", "DOUBLE PRECISION",
            "DECFLOAT", "REAL", "NUMBER", "NUMERIC", "DECIMAL", "DEC",
            "INTEGER", "SMALLINT", "BIGINT", "NUMBER", "INT"
        };
        #endregion

        #region Sql emit
        private static readonly TdMappings Mappings = new TdMappings();
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        #endregion

        public static SqlExpr CreateMethodCastPeriodToDateTime(this SqlCast node, T12ToSnowReplacerContext ctx, string function)
        {
            // A null operand is passed on as an argument unchanged; this method does not check for
            // it.
            var sourceExpr = ObtainCastOperandExpr(node);

            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(sourceExpr)
            };
            return PeriodConversionUtils.GenerateUDFWithPeriodWarning(ctx, function, Sql.ArgumentList(args));
        }

        #region Data Type predicates
        public static bool IsTypeDate(SqlType type) => type == SqlType.Date;
        public static bool IsTypeTimeStamp(SqlType type) => type == SqlType.Timestamp;
        public static bool IsTypeTime(SqlType type) => type == SqlType.Time;
        public static bool IsTypeString(SqlType type) => type == SqlType.Varchar;
        public static bool IsTypePeriod(TdType type) => type == TdType.Period;
        public static bool IsTypePeriod(this SqlType type) => type == (SqlType)TdType.Period;
        /// <summary>
        /// SqlType.Number is tested separately, so a generic number counts as numeric even when it
        /// is in neither mapping set.
        /// </summary>
        public static bool IsTypeNumeric(this SqlType type) => Mappings.ExactNumericTypes.Contains(type) ||
                                                          Mappings.AproxNumericTypes.Contains(type) ||
                                                          type == SqlType.Number;
        #endregion

        #region Cast predicates
        /// <summary>
        /// Only the SqlCastSpecification shape with a date target is recognised; a TdCast to TIME
        /// returns false here.
        /// </summary>
        public static bool IsTargetTime(this SqlCastSpecification node) => node.Target is TdDateCastTarget tdDate && tdDate.DateTime is SqlTime;
        public static bool IsTargetDate(this SqlCast node) => GetTargetDateTime(node) is SqlDate;
        public static bool IsTargetTimeStamp(this SqlCast node) => GetTargetDateTime(node) is SqlTimestamp;
        public static bool IsTargetNumeric(SqlCast node)
        {
            var targetDataType = GetTargetDataType(node);
            return targetDataType != null && NumericTypes.Contains(targetDataType.GetName(NameFormat.UpperCase | NameFormat.BracketsIfNeed));
        }
        public static bool IsTargetString(this SqlCast node) => IsCharacterDataType(GetTargetDataType(node));

        /// <summary>
        /// True when the target type denotes character data (CHAR, VARCHAR, ...).
        /// </summary>
        public static bool IsCharacterDataType(SqlDataType dataType)
            => dataType != null && CharacterStringTypes.Contains(dataType.GetName(NameFormat.UpperCase | NameFormat.BracketsIfNeed));
        /// <summary>
        /// A variant target type is treated as the JSON case.
        /// </summary>
        public static bool IsTargetJson(SqlCast node) => (GetTargetDataType(node) as SqlVariantType) != null;
        public static bool IsTargetPeriod(SqlCast node) => GetTargetDataType(node) is TdPeriodType;
        /// <summary>
        /// A SqlCastSpecification with a date target counts even when GetTargetDataType returns
        /// null for it, because that target is not a SqlCastTargetType.
        /// </summary>
        public static bool IsTargetDateTime(SqlCast node) => node is SqlCastSpecification cast && cast.Target is TdDateCastTarget || GetTargetDataType(node) is SqlDateTimeType;
        public static bool IsTargetNumericFormat(SqlCastTarget target)
        {
            // A format counts as numeric when its quoted text holds at least one digit. For
            // example '9(5)' matches, while 'ZZZ' and 'YYYY-MM-DD' do not.
            return target is TdDataAttributeCastTarget attributeTarget && attributeTarget.DataAttribute is TdFormatDataTypeAttribute format && Regex.IsMatch(format.QuotedString.Text, @"\d");
        }

        public static bool IsTargetFormat(SqlCastTarget target)
        {
            return target is TdDataAttributeCastTarget attributeTarget && attributeTarget.DataAttribute is TdFormatDataTypeAttribute;
        }

        public static SqlExpr GetStringCastToLeftOrRpad(this SqlCast node, SqlExpr currentExpr, T12ToSnowReplacerContext context)
        {
            // No target type means there is no width to apply, so the expression is returned
            // unchanged.
            var dataType = GetTargetDataType(node);

            if (dataType == null)
                return currentExpr;

            var typeName = dataType.GetName(NameFormat.UpperCase | NameFormat.BracketsIfNeed);

            // Simple VARCHAR is truncated with LEFT and CHAR or CHARACTER is padded with RPAD.
            // Other simple types, such as NCHAR, keep their value and only go through the
            // precision cast below.
            if (dataType is SqlSimpleDataType sqlSimpleDataType)
            {
                if (typeName.Equals("VARCHAR", StringComparison.OrdinalIgnoreCase))
                    currentExpr = ConvertSqlVarcharType(sqlSimpleDataType, currentExpr, node);
                else if (IsCharOrCharacterType(typeName))
                    currentExpr = ConvertSqlCharCharacterType(sqlSimpleDataType, currentExpr);
            }
            else if (DeclaredTruncatingCharacterLength(dataType) is int width)
            {
                // T12 truncates the operand to the declared length, so restore that truncation.
                currentExpr = LeftAtWidth(currentExpr, Sql.LiteralExpr(width));
            }

            // This runs on every branch, so even a truncated or padded result can be wrapped again
            // in a sized CAST when it sits in a DDL context.
            currentExpr = AddCastToPreservePrecision(node, currentExpr, dataType, context);

            return currentExpr;
        }

        /// <summary>
        /// Declared length of a CHARACTER VARYING/VARYING CHARACTER type that truncates its operands, or
        /// null when the type is not such a type, carries no width, or pads rather than truncates.
        /// </summary>
        private static int? DeclaredTruncatingCharacterLength(SqlDataType dataType)
        {
            if (dataType is not SqlCharacterVaryingType characterVaryingType)
            {
                return null;
            }

            // The cast to the base type reaches the Value the varying type stores, which tells the
            // truncating spellings apart from the other varying forms.
            var charVaryingKind = ((SqlDataType)characterVaryingType).Value;
            if (charVaryingKind != SqlType.CharacterVarying && charVaryingKind != SqlType.CharVarying)
            {
                return null;
            }

            // With no declared width the result is null, and the caller leaves the operand
            // untruncated.
            return TryGetDeclaredWidth(characterVaryingType.Size);
        }

        /// <summary>
        /// Parses the numeric precision of a declared data type size, or null when no
        /// numeric precision is declared (e.g. VARCHAR without a width).
        /// </summary>
        private static int? TryGetDeclaredWidth(Option<SqlDataTypeSize> size)
        {
            // A precision that is not an integer, such as a symbolic or MAX size, makes the result
            // null instead of throwing.
            if (!size.HasValue || string.IsNullOrEmpty(size.Value.TypePrecision?.GetPrecisionValue()) ||
                !int.TryParse(size.Value.TypePrecision!.GetPrecisionValue(), out int width))
            {
                return null;
            }

            return width;
        }

        /// <summary>
        /// LEFT keeps the first width characters, so LEFT('ABCDEF', 3) yields 'ABC'. A shorter
        /// value comes back as it is.
        /// </summary>
        private static SqlExpr LeftAtWidth(SqlExpr currentExpr, SqlExpr width) => Sql.FunctionExpr(
            Sql.SingleNameExpr("LEFT"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(currentExpr),
                Sql.Argument(width)
            }));

        public static bool IsCharOrCharacterType(this string typeName)
        {
            return typeName.Equals("CHAR", StringComparison.OrdinalIgnoreCase) ||
                   typeName.Equals("CHARACTER", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Cast Modifications

        /// <summary>
        /// Recreates the cast target as an unsized <c>VARCHAR</c>, removing any size metadata
        /// while leaving every other target shape untouched.
        /// </summary>
        public static SqlCastSpecification RemoveVarcharSizeFromCastSpecification(SqlCastSpecification node)
        {
            var targetType = GetTargetDataType(node)?.GetName(NameFormat.UpperCase | NameFormat.BracketsIfNeed);

            // A cast with no resolvable target type, such as a date target, is not returned here.
            // It goes on to the target-shape check, which then decides.
            if (targetType is not null && !targetType.Equals("VARCHAR", StringComparison.OrdinalIgnoreCase))
                return node;

            if (node.Target is not SqlCastTargetType castTargetType)
                return node;

            // The null size argument makes the new VARCHAR unsized.
            var simpleDataType = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                null);

            var copiedTarget = castTargetType.Copy(simpleDataType);
            // Only the target is replaced; the null first argument leaves the rest to Copy.
            return node.Copy(null, copiedTarget);
        }
        #endregion

        #region Types & format information
        public static SqlType GetTypeCasts(this SqlCast node, T12ToSnowReplacerContext ctx)
        {
            var sourceExpr = ObtainCastOperandExpr(node);
            // Resolution runs in order: the type the context recorded for the transformed operand,
            // then inference from the expression itself, then the source column definition. Each
            // later step runs only while the result is still Void.
            var type = sourceExpr is not null ? ctx.GetTypeNodeTransformed(sourceExpr) : SqlType.UnknownType;

            if (type == SqlType.UnknownType)
            {
                type = ResolveTypeByTypeSolver(sourceExpr?.GetExpr(), ctx);
            }

            // Fall back to the operand's source column definition.
            if (type == SqlType.UnknownType)
            {
                type = TdSourceDefinitionColumnTypeReader.GetFormatCastOperandType(node, ctx);
            }

            return type;
        }

        /// <summary>
        /// Infers operand type from its value (typed literals / typed columns). Returns Void when undetermined.
        /// </summary>
        private static SqlType ResolveTypeByTypeSolver(SqlExpr? expr, T12ToSnowReplacerContext ctx)
        {
            if (expr is null) return SqlType.UnknownType;

            // The solver looks up names through the context's symbol resolver, so a column
            // reference is typed from its symbol.
            var resolved = TdTypeSolver.Instance.GetType(expr,
                key => ctx.SymbolResolver.GetSymbol(key));
            if (resolved is not null)
                return resolved.Value;

            var unwrapped = expr.GetExpr();
            // Recursion happens only when GetExpr returns a different node, so an expression that
            // unwraps to itself stops here instead of looping.
            if (!ReferenceEquals(unwrapped, expr))
                return ResolveTypeByTypeSolver(unwrapped, ctx);

            return expr switch
            {
                SqlCalculationOperation calc => ResolveArithmeticType(calc, ctx),
                _ => SqlType.UnknownType
            };
        }

        /// <summary>
        /// Arithmetic is typed as Number only when both operands are numeric or undetermined and at least
        /// one of them is numeric; otherwise the type stays undetermined.
        /// </summary>
        private static SqlType ResolveArithmeticType(SqlCalculationOperation op, T12ToSnowReplacerContext ctx)
        {
            var left = ResolveTypeByTypeSolver(op.Left, ctx);
            var right = ResolveTypeByTypeSolver(op.Right, ctx);

            // A non-numeric side, such as a date in date arithmetic, makes the whole result
            // undetermined. Two undetermined sides stay undetermined as well. For example, NUMBER
            // plus an unknown gives Number, but unknown plus unknown gives Void.
            if (!IsNumericOrDefault(left) || !IsNumericOrDefault(right) ||
                (!IsTypeNumeric(left) && !IsTypeNumeric(right)))
            {
                return SqlType.UnknownType;
            }

            return SqlType.Number;
        }

        private static bool IsNumericOrDefault(SqlType type)
        {
            return type == SqlType.UnknownType || IsTypeNumeric(type);
        }

        /// <summary>
        /// Gets the target data type from a cast node (handles both SqlCast and TdCast)
        /// </summary>
        public static SqlDataType? GetTargetDataType(this SqlCast node)
        {
            // For SqlCastSpecification, extract from SqlCastTargetType
            if (node is SqlCastSpecification castSpec)
                return (castSpec.Target as SqlCastTargetType)?.TypeTarget;

            // For TdCast, extract from CastArgument.CastNode
            if (node is TdCast tdCast)
            {
                var castNode = tdCast.CastArgument.CastNode;
                // A cast by data attribute may wrap an optional by-type argument; when that is
                // absent the result is null.
                return (castNode as TdCastArgumentByType)?.DataType ??
                       (castNode as TdCastArgumentByDataAttribute)?.CastArgumentByType.Value?.DataType;
            }

            return null;
        }

        /// <summary>
        /// Returns the declared width of a string target (e.g. Char(30) → 30),
        /// or null when the target is not a string type or carries no length.
        /// </summary>
        public static int? GetStringTargetWidth(this SqlCast node)
        {
            // This checks against the character-type names, so a non-string target returns null
            // before any size is read.
            if (!IsTargetString(node))
                return null;

            // A varying character type is not a simple type, so it returns null here even when it
            // declares a width.
            if (GetTargetDataType(node) is not SqlSimpleDataType simpleType)
                return null;

            return TryGetDeclaredWidth(simpleType.DataTypeSize);
        }

        public static SqlDateTime? GetTargetDateTime(SqlCast node)
        {
            return node switch
            {
                SqlCastSpecification cast => (cast.Target as TdDateCastTarget)?.DateTime,
                TdCast tdCast => (GetTypeFromCastNode(tdCast.CastArgument.CastNode) as SqlDateTimeType)?.DateTime,
                _ => null
            };
        }

        public static T RegisterNodeWithComments<T>(this SqlCast node, SqlType type, T12ToSnowReplacerContext ctx, ref T newNode) where T : class, ICompound
        {
            if (node is SqlCastSpecification sqlCastSpecification)
            {
                // The target's comments are copied, not cut, because the source node is still in
                // place at this point.
                var castTargetComments = CommentUtils.CopyNodeComments(sqlCastSpecification.Target, EmbeddedCommentsBehavior.None);
                newNode = newNode.AddOriginalComments(castTargetComments);
            }

            // The node's own comments are then cut, so they move to the new node and are not
            // written twice.
            var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.None);
            newNode = newNode.AddOriginalComments(comments);

            // The new node is registered with the given type so that later lookups of its operand
            // type find it.
            ctx.AddTransformedNode(newNode, type);

            return newNode;
        }

        /// <summary>
        /// Rebuilds the cast so that its operand is wrapped in TRUNC, keeping the declared target type.
        /// </summary>
        public static SqlExpr RebuildCastWithTruncOperand(SqlCastSpecification node, T12ToSnowReplacerContext ctx,
            SqlExpr? truncSource = null)
        {
            // Only a TdCastTargetType target is rebuilt; for any other shape the original node is
            // returned unchanged.
            if (node.Target is not TdCastTargetType tdTarget)
                return node;

            var operand = truncSource ?? node.CastOperand.Operand.Value1;
            if (operand is null)
                return node;

            var innerArgs = new List<SqlArgumentBase> { Sql.Argument(operand) };
            var innerFunc = Sql.FunctionExpr(Sql.SingleNameExpr("TRUNC"), Sql.ArgumentList(innerArgs));

            // The new target copies only the type, so column attributes such as FORMAT are
            // dropped. The format warning below reports that.
            var castTarget = new TdCastTargetType.Builder(null) { TypeTarget = tdTarget.TypeTarget }.Build();
            SqlExpr newCast = new SqlCastSpecification.Builder(null) { CastOperand = Sql.CastOperand(innerFunc), Target = castTarget }.Build();

            if (newCast is null)
                return node;

            newCast = CheckIfFormatCommentIsNeeded(node, newCast, ctx);

            // The rebuilt cast is registered as TdNumber whatever the target type is.
            return RegisterNodeWithComments(node, SqlType.Number, ctx, ref newCast);
        }

        public static bool IsEnclosingCastConsumer(T12ToSnowReplacerContext ctx)
        {
            // Parentheses are skipped, so in CAST((x) AS ...) the cast is still found as the
            // direct consumer.
            var parent = ctx.GetParents().FirstOrDefault(ctx, (_, node) => node is not SqlParenthesizedExpr);
            return parent is SqlCastOperand || parent is TdCast;
        }

        private static void GetOutputFormatWarning(SqlExpr newNode, TdFormatDataTypeAttribute format, T12ToSnowReplacerContext context,
            IFormatTransformationsInformationProvider? informationProvider = null, IssueName? removedFormatIssue = null)
        {
            // Surrounding quotes are trimmed for the message text, but the standard-format check
            // receives the quoted text as it is.
            var formatString = format.QuotedString.Text.Trim('\'');

            // The check always uses the Date type, even for a numeric or time format.
            if (TdColumnFormatHelper.IsSnowflakeStandardFormat(SqlType.Date, format.QuotedString.Text))
                return;

            // An explicit issue from the caller takes precedence. Without a provider, the format
            // is reported as unsupported.
            var issueName = removedFormatIssue ?? OutputFormatIssue(formatString, informationProvider);

            context.EwiProcessor.AddEwiDecoration(newNode, context, issueName, CommentPos.Trailing, formatString);
        }

        private static IssueName OutputFormatIssue(string formatString, IFormatTransformationsInformationProvider? informationProvider)
        {
            if (informationProvider is null || FormatTransformer.HasUnsupportedFormatElements(formatString, informationProvider))
                return IssueName.FormatNotSupportedRemoved;

            return IssueName.DateFormatMayNotBeIdentical;
        }


        /// <summary>
        /// Extracts the format attribute from cast arguments or data attributes.
        /// Format can be in:
        /// - SqlCastSpecification: Target → TdCastTargetType → ColumnAttributes
        ///                         or Target → TdDateCastTarget → DataAttribute
        ///                         or Target → TdDataAttributeCastTarget → DataAttribute
        /// - TdCast: CastArgument → CastNode → TdCastArgumentByType → DataAttributes
        ///           or CastArgument.CastNode → TdCastArgumentByDataAttribute → DataAttributes
        /// </summary>
        public static TdFormatDataTypeAttribute? GetFormatAttribute(SqlCast node)
        {
            var dataAttribute = node switch
            {
                SqlCastSpecification cast => cast.Target switch
                {
                    TdCastTargetType tdCastTarget when tdCastTarget.ColumnAttributes.Any() =>
                        tdCastTarget.ColumnAttributes.FirstOrDefault(x => x is TdFormatDataTypeAttribute) as TdFormatDataTypeAttribute,
                    TdDateCastTarget tdDateCast => tdDateCast.DataAttribute.Value as TdFormatDataTypeAttribute,
                    TdDataAttributeCastTarget attributeTarget => attributeTarget.DataAttribute as TdFormatDataTypeAttribute,
                    _ => null
                },
                TdCast tdCast => tdCast.CastArgument.CastNode switch
                {
                    // Format in the cast argument's data attribute list
                    TdCastArgumentByType castByType when castByType.DataAttributes.Any() =>
                        castByType.DataAttributes.FirstOrDefault(x => x is TdFormatDataTypeAttribute) as TdFormatDataTypeAttribute,
                    // Direct format in DataAttributes array
                    TdCastArgumentByDataAttribute byDataAttribute =>
                        byDataAttribute.DataAttributes.FirstOrDefault(x => x is TdFormatDataTypeAttribute) as TdFormatDataTypeAttribute,
                    _ => null
                },
                _ => null
            };

            return dataAttribute;
        }

        public static SqlExpr CheckIfFormatCommentIsNeeded(this SqlCast node, SqlExpr newNode, T12ToSnowReplacerContext ctx,
            IFormatTransformationsInformationProvider? informationProvider = null, IssueName? removedFormatIssue = null)
        {
            // When an outer cast consumes this result, no warning is added, so a nested cast chain
            // reports its format only once, at the outermost cast.
            if (IsEnclosingCastConsumer(ctx))
                return newNode;

            var format = GetFormatAttribute(node);

            if (format != null)
            {
                // Casts marked to drop their format silently get no warning.
                if (!TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance))
                    GetOutputFormatWarning(newNode, format, ctx, informationProvider, removedFormatIssue);
            }

            return newNode;
        }

        public static SqlExpr ConvertNumericFormatPicture(SqlCast node, SqlExpr newNode, T12ToSnowReplacerContext ctx, out bool renderedAsText)
        {
            if (TryConvertNumericFormatPicture(node, newNode, ctx, out var converted, out renderedAsText))
                return converted;

            return CheckIfFormatCommentIsNeeded(node, newNode, ctx);
        }

        public static bool TryConvertNumericFormatPicture(SqlCast node, SqlExpr newNode, T12ToSnowReplacerContext ctx,
            out SqlExpr converted, out bool renderedAsText)
        {
            // The outputs are set first so every false return leaves the node untouched and not
            // marked as text.
            converted = newNode;
            renderedAsText = false;

            var format = ObtainCastFormat(node);
            // A format is ignored when an outer cast consumes it, when it is not a numeric
            // picture, or when it is marked for silent removal.
            if (IsEnclosingCastConsumer(ctx) || !TdColumnFormatHelper.IsNumericDisplayPicture(format) ||
                TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance))
                return false;

            // A receiver that reads the numeric value gets the plain numeric expression.
            if (TdFormatPictureReceiver.ReadsNumericDisplayValue(ctx, format))
                return true;

            var picture = TdNumericPicture.Parse(format);
            if (picture is null)
                return false;

            // In a statement projection the picture is also dropped and the value stays numeric.
            if (TdFormatCastConsumer.IsStatementProjection(ctx))
                return true;

            // Text is produced only when the consumer needs characters: concatenation, a function
            // that coerces to character data, or storing into a character column. Every other
            // context returns false, so the caller falls back to a warning.
            if (TdFormatCastConsumer.IsConcatenationConsumer(ctx) ||
                TdFormatCastConsumer.IsCharacterCoercingFunctionConsumer(ctx) ||
                TdFormatPictureReceiver.StoresIntoCharacterColumn(ctx))
            {
                renderedAsText = true;
                converted = TdNumericPictureEmitter.Build(newNode, picture, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the picture has no sign position or the operand is of an integer type.
        /// </summary>
        public static bool PictureRenderingKeepsSign(TdNumericPicture picture, SqlType operandType)
            => !picture.HasSignPosition || Mappings.IntegerTypes.Contains(operandType);

        public static SqlExpr ConvertAndRegisterNumericFormatPicture(SqlCast node, SqlExpr newNode, SqlType valueType, T12ToSnowReplacerContext ctx)
        {
            newNode = ConvertNumericFormatPicture(node, newNode, ctx, out var renderedAsText);
            // Text output is registered as Varchar, so later type lookups see a string and not the
            // numeric value type.
            var registeredType = renderedAsText ? SqlType.Varchar : valueType;

            return RegisterNodeWithComments(node, registeredType, ctx, ref newNode);
        }

        /// <summary>
        /// Builds TO_VARCHAR (for VARCHAR targets) or TO_CHAR with the given format, fits the result to the
        /// target width and registers it as a string.
        /// </summary>
        public static SqlExpr CreateToStringMethodDateTimes(SqlCast node, T12ToSnowReplacerContext ctx, SqlEmit emit, SqlExpr expression, string format)
        {
            var targetDataType = GetTargetDataType(node);
            var arguments = new List<SqlArgumentBase>
            {
                emit.Argument(expression),
                emit.Argument(emit.LiteralExpr(format))
            };

            SqlExpr newNode;
            // The name comparison means only VARCHAR uses TO_VARCHAR; CHAR and the other string
            // targets use TO_CHAR.
            if (targetDataType != null && targetDataType.GetName(NameFormat.UpperCase | NameFormat.BracketsIfNeed).Equals("VARCHAR", StringComparison.OrdinalIgnoreCase))
            {
                newNode =
                    emit.FunctionExpr(emit.SingleNameExpr("TO_VARCHAR"), emit.ArgumentList(arguments));
            }
            else
            {
                newNode =
                    emit.FunctionExpr(emit.SingleNameExpr("TO_CHAR"), emit.ArgumentList(arguments));
            }

            // The formatted text is fitted to the target width before it is registered as a
            // string.
            newNode = GetStringCastToLeftOrRpad(node, newNode, ctx);
            return RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref newNode);
        }

        public static string ObtainCastFormat(this SqlCast node)
        {
            var format = GetFormatAttribute(node);
            if (format == null)
            {
                // An empty result means no FORMAT clause; callers test with IsNullOrEmpty.
                return string.Empty;
            }
            return format.QuotedString.Text.Trim('\'');
        }

        public static SqlExpr? ObtainCastOperandExpr(this SqlCast cast)
        {
            return cast switch
            {
                SqlCastSpecification cast1 => cast1.CastOperand.Operand.Value1,
                TdCast tdCast => tdCast.Expr,
                _ => null
            };
        }

        /// <summary>
        /// Gets the Format string from the cast operand expression when it itself carries format metadata.
        /// Returns string.Empty if there is no operand. For format metadata on SELECT column items, see
        /// <see cref="SubstituteNamedSelectAlias"/>.
        /// </summary>
        public static string GetOperandFormat(this SqlCast cast, T12ToSnowReplacerContext ctx)
        {
            var operand = ObtainCastOperandExpr(cast);
            if (operand == null)
                return string.Empty;

            var current = operand;
            var format = Miberia.Snow.Common.Decorations.GetDecorationFormatValue(current, ctx.ItemInstance);

            // The search descends only through parentheses that hold a single expression, and
            // stops at the first level that has a format decoration.
            while (string.IsNullOrEmpty(format) && current is SqlParenthesizedExpr paren
                && paren.Expr is { Count: 1 })
            {
                current = paren.Expr.First;
                format = Miberia.Snow.Common.Decorations.GetDecorationFormatValue(current, ctx.ItemInstance);
            }

            return format;
        }

        /// <summary>
        /// T12 lets a SELECT projection item carry a name and reference it later by that bare name.
        /// The bare name carries none of the projection's format metadata, so it is resolved against the
        /// enclosing SELECT's named column aliases and the aliased projection expression is returned instead.
        ///
        /// <para>Only substitutes when the bare name is NOT itself a column reference: a real column keeps
        /// its own resolution.</para>
        /// </summary>
        public static SqlExpr SubstituteNamedSelectAlias(SqlExpr operand, T12ToSnowReplacerContext ctx)
        {
            if (operand is not SqlExprName name)
                return operand;

            // Qualified names are always column references and are never alias candidates.
            if (name is SqlQualifiedNameExpr)
                return operand;

            // Real column references win over a projection alias that happens to share the name.
            if (TdToSnowTransformationUtilities.GetColumnSymbol(ctx, name) != null)
                return operand;

            var aliasName = name.GetName();
            if (string.IsNullOrEmpty(aliasName))
                return operand;

            var select = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            if (select == null)
                return operand;

            var aliasIndexes = TdDecorations.GetNamedSelectAliasColumnIndexes(select, ctx.ItemInstance);
            // The index comes from a decoration, so it is bounds-checked against the current
            // column list before use.
            if (aliasIndexes == null ||
                !aliasIndexes.TryGetValue(aliasName, out var columnIndex) ||
                columnIndex < 0 || columnIndex >= select.Columns.Count)
            {
                return operand;
            }

            // The alias is looked up again in the chosen column; if no name matches there, the
            // bare name is kept.
            var aliasedExpr = NamedSelectAliasDefinition(select.Columns[columnIndex], aliasName);
            return aliasedExpr ?? operand;
        }

        /// <summary>
        /// Every name that a select term introduces for its expression: the alias of a
        /// <see cref="SqlExprAlias"/>, or the named attributes of a <see cref="TdCast"/> with a
        /// parenthesised attribute list.
        /// </summary>
        internal static IEnumerable<(string Name, SqlExpr Expression)> NamedSelectAliases(SqlExpr column)
        {
            if (column is SqlExprAlias alias)
            {
                var aliasName = alias.GetAliasName();
                if (!string.IsNullOrEmpty(aliasName))
                    yield return (aliasName, alias.Expr);
                // An alias column introduces at most one name and is never examined as a cast.
                yield break;
            }

            if (column is not TdCast tdCast || tdCast.CastArgument is not { } castArgument ||
                castArgument.CastNode is not TdCastArgumentByDataAttribute castByDataAttribute)
            {
                yield break;
            }

            if (castByDataAttribute.DataAttributes == null)
                yield break;

            foreach (var attribute in castByDataAttribute.DataAttributes)
            {
                if (attribute is not TdNamedAttribute namedAttribute)
                    continue;
                var aliasName = namedAttribute.Name.GetName();
                if (string.IsNullOrEmpty(aliasName))
                    continue;
                // Every named attribute maps to the same cast operand, so one column can return
                // several names for one expression.
                yield return (aliasName, tdCast.Expr);
            }
        }

        private static SqlExpr? NamedSelectAliasDefinition(SqlExpr column, string aliasName)
        {
            foreach (var (name, expression) in NamedSelectAliases(column))
            {
                if (string.Equals(name, aliasName, StringComparison.OrdinalIgnoreCase))
                    return expression;
            }

            return null;
        }

        public static string GetDateOperandFormat(SqlCast cast, T12ToSnowReplacerContext ctx)
        {
            var operand = ObtainCastOperandExpr(cast);
            if (operand == null)
                return string.Empty;

            operand = UnwrapSingleElementParentheses(operand);

            return Miberia.Snow.Common.Decorations.GetDecorationFormatValue(operand, ctx.ItemInstance);
        }

        public static SqlExpr UnwrapSingleElementParentheses(SqlExpr expr)
        {
            // Only single-element parentheses are removed, so ((x)) becomes x, while a
            // parenthesised list stays as it is.
            while (expr is SqlParenthesizedExpr paren && paren.Expr is { Count: 1 })
                expr = paren.Expr.First;

            return expr;
        }

        public static bool IsOriginalNode(SqlExpr expr, T12ToSnowReplacerContext ctx) =>
            ReferenceEquals(UnwrapSingleElementParentheses(expr), ctx.OriginalNode);

        /// <summary>
        /// Wraps the result in a CAST to the sized target type.
        /// Only applies when: inside a CREATE TABLE/CREATE VIEW + no enclosing cast + result is not a cast + target has a size
        /// </summary>
        public static SqlExpr AddCastToPreservePrecision(SqlCast node, SqlExpr newNode, SqlDataType targetDataType, T12ToSnowReplacerContext context)
        {
            var parents = context.GetParents();

            // Any enclosing CREATE TABLE, CREATE VIEW or cast counts, at any depth.
            bool isInEnclosingExpr = parents.FirstOrDefault(context,
                (_, parent) => parent is SqlCreateTable || parent is SqlCreateView || parent is SqlCast) != null;
            // The context's parents are read again here. An outer cast blocks the wrap, so only
            // the outermost cast receives the sized type.
            bool hasChainedCast = Snow.AncestorSearchExtensions.HasOfType<SqlCast>(context.GetParents(), context);

            if (isInEnclosingExpr && !hasChainedCast &&
                newNode is not SqlCastSpecification && targetDataType.GetSize() != null)
            {
                return Sql.CastSpecification(
                    Sql.CastOperand(newNode),
                    Sql.CastTargetType(targetDataType)
                );
            }

            return newNode;
        }

        /// <summary>
        /// Converts a T12 TdCast to proper SQL CAST syntax with preserved target dataType.
        /// Used when VARCHAR literal needs truncation but the original node was a TdCast.
        /// </summary>
        private static SqlCast ConvertTdCastToSqlCast(SqlDataType dataType, SqlExpr currentExpr)
        {
            // Create CastOperand from current expression
            var castOperand = Sql.CastOperand(currentExpr);

            // Create CastTargetType from stored dataType
            var castTargetType = Sql.CastTargetType(dataType);

            // Build the SQL CAST node
            return Sql.CastSpecification(castOperand, castTargetType);
        }

        /// <summary>
        /// Converts T12 sized literal for VARCHAR type
        /// </summary>
        private static SqlExpr ConvertSqlVarcharType(SqlSimpleDataType varcharType, SqlExpr currentExpr, SqlCast node)
        {
            // VARCHAR without explicit size uses a width of 1
            var sizeExpr = varcharType.DataTypeSize.HasValue
                ? GetSize(varcharType.DataTypeSize.Value.TypePrecision.GetPrecisionValue())
                : Sql.LiteralExpr(1);

            // If both are literal, check size and potentially truncate
            if (currentExpr is SqlLiteralExpr literalExpr && sizeExpr != null)
            {
                // Any width literal that is not an integer makes int.Parse throw here. Only a
                // literal shorter than the width skips LEFT; an equal length still goes through
                // LEFT, which leaves it unchanged.
                if (literalExpr.Literal.Text.Length < int.Parse(sizeExpr.Literal.Text))
                {
                    if (node is not TdCast)
                    {
                        // A shorter literal in a standard cast needs no change, so the original
                        // cast node is kept as it is.
                        return node;
                    }
                    else
                    {
                        // A TdCast cannot simply be returned, so the literal gets a standard CAST
                        // to the same sized type.
                        return ConvertTdCastToSqlCast(varcharType, currentExpr);
                    }
                }
            }

            // Use LEFT function to truncate for longer strings
            return LeftAtWidth(currentExpr, sizeExpr);
        }

        private static SqlLiteralExpr GetSize(string precision)
        {
            // An integer precision becomes a numeric literal; any other text becomes a string
            // literal, which the caller may go on to parse.
            return int.TryParse(precision, out int size)
                ? SqlEmit.Instance.LiteralExpr(size)
                : SqlEmit.Instance.LiteralExpr(precision);
        }

        /// <summary>
        /// Converts to Character/Char type
        /// </summary>
        private static SqlExpr ConvertSqlCharCharacterType(SqlSimpleDataType characterType, SqlExpr currentExpr)
        {
            // CHAR without explicit size uses a width of 1
            var sizeExpr = characterType.DataTypeSize.HasValue
                ? GetSize(characterType.DataTypeSize.Value.TypePrecision.GetPrecisionValue())
                : Sql.LiteralExpr(1);

            // Use RPAD function to pad with blanks
            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(currentExpr),
                Sql.Argument(sizeExpr)
            };

            // RPAD pads with blanks to the width and also cuts longer values, so RPAD('AB', 4)
            // gives 'AB  ' and RPAD('ABCDEF', 4) gives 'ABCD'.
            return Sql.FunctionExpr(Sql.SingleNameExpr("RPAD"), Sql.ArgumentList(args));
        }

        /// <summary>
        /// Gets the data type from a cast node (handles TdCast structure)
        /// </summary>
        private static SqlDataType? GetTypeFromCastNode(TdCastArgumentValue castNode)
        {
            return (castNode as TdCastArgumentByType)?.DataType ??
                   (castNode as TdCastArgumentByDataAttribute)?.CastArgumentByType.Value?.DataType;
        }

        #endregion
    }
}
