using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.SymbolTable.Interfaces;
using System;
using System.Linq;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Compares a teradata loop record field with the other side of a comparison.
    /// 
    /// Represents a helper for teradata loop record field comparison, to decide if the
    /// other side is a string or a number and compare accordingly.
    /// 
    /// Created because Teradata allows such a comparison, but that's not supported by Snow
    /// Script.
    /// </summary>
    public static class TdForLoopRecordField
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private const string DefaultKeyword = "DEFAULT";


        /// <summary>
        /// This method checks whether a symbol(whose name is qualifierName) is a
        /// ForLoop record variable.
        /// 
        /// Represents the check for the possible symbol resolved using ForRecordFields
        /// of the record equal to qualifierName.
        /// </summary>
        /// <param name="qualifierName">Qualifier name to resolve.</param>
        /// <param name="resolver">Symbol container to resolve.</param>
        /// <returns>
        /// Returns true if the teradata for loop record variable can be resolved within symbol container.
        /// 
        /// Returns false otherwise.
        /// </returns>
        public static bool IsRecord(string qualifierName, IAnsiSymbolResolver resolver)
        {
            // Only the qualifier, meaning the record name, is resolved; the field part is not
            // checked here.
            ISymbolKey symbolKey = SqlSymbolKeyFactory.Instance.CreateKey(qualifierName);

            return resolver.GetSymbol(symbolKey) is ITdForLoopVariableSymbol;
        }


        /// <summary>
        /// This method checks whether the node is a qualified bind to a loop record field that's
        /// not well typed.
        /// 
        /// It is untyped only if the following 3 cases are satisfied:
        /// 
        /// 1 - Is a binding
        /// 2 - Is a ForLoop record
        /// 3 - The record is not resolved after all kind of resolutions(Scan Query and Values
        ///     constructor). Teradata stops resolving and returns null in such case which
        ///     allow us to mark as untyped.
        /// 
        /// Represents the check to determine whether a node is an untyped ForLoop record field.
        /// </summary>
        /// <param name="node">Current node to evaluate.</param>
        /// <param name="ctx">Context looked up to see the symbol resolver</param>
        /// <returns>
        /// Returns true if all previous cases are satisfied.
        /// 
        /// Returns false otherwise.
        /// </returns>
        public static bool IsUntypedBinding(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
        {
            return TdBindingManager.Instance.IsBinding(node, ctx.ItemInstance)
                && IsRecord(node.Left.GetName(NameFormat.OnlyQuoteIfContainsSeparator), ctx.SymbolResolver)
                && TdTypeSolver.Instance.GetType(
                    node,
                    key => ctx.SymbolResolver.GetSymbol(key)) == null;
        }


        /// <summary>
        /// This method extracts the values of an insert body if the body is explicit values provided
        /// or an insert select with a select list.
        /// 
        /// Represents the extraction of insert body and gather the values for a future analysis.
        /// </summary>
        /// <param name="insertBody">Insert body to evaluate.</param>
        /// <returns>
        /// Returns the values sequence if the insert body matches the Teradata constructors.
        /// 
        /// Returns null otherwise.
        /// </returns>
        public static Sequence<SqlExpr, SqlComma> ValuesOf(object insertBody)
        {
            return insertBody switch
            {
                TdInsertColumnsValuesSequence insertColumnsValues => insertColumnsValues.ValuesSequence.Expressions,
                TdInsertValuesSequence insertValues => insertValues.ValuesSequence.Expressions,
                _ => null
            };
        }


        /// <summary>
        /// This method checks whether all the values are select list values.
        /// 
        /// Represents the check for values: DEFAULT, CAST(NULL AS ...)
        /// </summary>
        /// <param name="values">Values to evaluate.</param>
        /// <returns>Returns true when all the values are select list values. Returns false if some value is not.</returns>
        public static bool AreSelectListValues(Sequence<SqlExpr, SqlComma> values)
        {
            // A null sequence gives false, while an empty sequence gives true because All holds
            // vacuously.
            return values?.All(IsSelectListValue) == true;
        }


        /// <summary>
        /// This method marks the values bind with bound context in the enclosing
        /// INSERT when values are not select list values.
        /// 
        /// Represents the search for the insert and marking those values bound to
        /// allow late type for record field in the insert.
        /// </summary>
        /// <param name="parents">Parents hierarchy to find the insert.</param>
        /// <param name="instance">Instance to look up record type. Could be the record field itself.</param>
        public static void MarkEnclosingValuesInsert(ArrayList<Compound>.Array parents, IDecorable instance)
        {
            bool foundValues = false;

            // Parents are walked from the inner node outward: a values body must be met before the
            // first INSERT for it to be marked, and the walk stops at that first INSERT whether or
            // not values were found.
            foreach (Compound node in parents)
            {
                if (ValuesOf(node) != null)
                {
                    foundValues = true;
                }
                else if (node is SqlInsertStatement insert)
                {
                    if (foundValues)
                    {
                        TdDecorations.MarkValuesBindUntypedRecordField(insert, instance);
                    }
                    break;
                }
            }
        }


        /// <summary>
        /// Checks whether the assignment identifier is a plain value use.
        /// </summary>
        /// <param name="field">Field to evaluate usage.</param>
        /// <param name="parents">Parents hierarchy.</param>
        /// <returns>Returns true if it has plain value use. Returns false otherwise.</returns>
        public static bool IsPlainValueUse(SqlQualifiedNameExpr field, ArrayList<Compound>.Array parents)
        {
            // When the nearest enclosing VALUES list holds DEFAULT or an empty value, the field is
            // never treated as a plain value use.
            if (!AreEnclosingValuesSelectable(parents))
            {
                return false;
            }

            string fieldName = field.GetName(NameFormat.OnlyQuoteIfContainsSeparator);

            foreach (Compound parent in parents)
            {
                // Parenthesized wrappers are skipped so the decision rests on the first meaningful
                // ancestor.
                if (parent is SqlParenthesizedExpr)
                {/* Do not factor in since we have not touched it and it should be
                  * transformed at the end and assess the hierarchy again.
                  */
                    continue;
                }
                else if (parent is SqlComparisonOperation { Alias.HasValue: false } comparison)
                {
                    // Only a comparison whose direct operand is this field counts; a match is by
                    // name, ignoring case.
                    return IsComparisonOperand(comparison.Left, comparison.Right, fieldName);
                }
                else if (parent is TdComparisonOperation { Alias.HasValue: false } tdComparison)
                {
                    return IsComparisonOperand(tdComparison.Left, tdComparison.Right, fieldName);
                }
                else if (parent is SqlConcatenation || parent is TdConcatenation)
                {
                    return true;
                }
                else if (parent is SqlExpr || parent is ISqlQuery)
                {/* Loop variable in SQL context is not plain value use. */
                    return false;
                }
                else if (parent is TdInsertColumnsValuesSequence
                    || parent is TdInsertValuesSequence
                    || parent is SqlInsertValuesConstructor)
                {/* Insert VALUES constructor is plain value use. */
                    return true;
                }
            }

            // An empty hierarchy or one holding none of the recognised nodes gives false.
            return false;
        }


        /// <summary>
        /// This method marks the compared fields and sides of the comparison when one
        /// of the sides has loop record field untyped and need to compare as text or
        /// as number.
        /// 
        /// Represents the marking of operands when they are untyped loop record fields.
        /// </summary>
        /// <param name="comparison">Comparison operation.</param>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <param name="ctx">Replacer context for symbol resolution.</param>
        public static void MarkComparedFields(
            ICompound comparison,
            SqlExpr left,
            SqlExpr right,
            T12ToSnowReplacerContext ctx)
        {
            // Only comparisons without an alias are rewritten; aliased or other compounds are left
            // unmarked.
            if (comparison is not SqlComparisonOperation { Alias.HasValue: false }
                && comparison is not TdComparisonOperation { Alias.HasValue: false })
            {
                return;
            }

            // Marks are set only when migrating a procedure to Snow Script, because the rewrite
            // emits script-level IFF checks on variables.
            if (!ctx.ShouldMigrateToSnowScript || !ctx.IsProcedure)
            {
                return;
            }

            bool leftField = CommonUtils.GetSingleInnerExpr(left) is SqlQualifiedNameExpr leftName
                && IsUntypedBinding(leftName, ctx);

            bool rightField = CommonUtils.GetSingleInnerExpr(right) is SqlQualifiedNameExpr rightName
                && IsUntypedBinding(rightName, ctx);

            // Only operands that are unresolved loop record bindings are marked; a comparison with
            // none leaves no decoration for CompareByHeldType to read.
            if (!leftField && !rightField)
            {/* Nothing to mark. */
                return;
            }

            TdDecorations.SetUntypedRecordFieldOperands(comparison, ctx.ItemInstance, leftField, rightField);
        }


        /// <summary>
        /// This method generates an inner SQL expression to perform a comparison
        /// checking if one of the operands is a loop record field and marking it
        /// as untyped if needed another comparison needs to be perform.
        /// 
        /// Represents the creation of a SQL expression handling the cases different
        /// cases, untyped on both sides, left, right and number vs text.
        /// </summary>
        /// <param name="comparison">Comparison holding the untyped operands marks.</param>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <param name="compare">Builds the plain comparison.</param>
        /// <param name="compareAsCharacters">Builds the comparison as characters.</param>
        /// <param name="compareAsText">Builds the comparison as text, or null.</param>
        /// <param name="instance">Instance to look up the marks.</param>
        /// <returns>Returns the comparison expression.</returns>
        public static SqlExpr CompareByHeldType(
            ICompound comparison,
            SqlExpr left,
            SqlExpr right,
            Func<SqlExpr, SqlExpr, SqlExpr> compare,
            Func<SqlExpr, SqlExpr, SqlExpr> compareAsCharacters,
            Func<SqlExpr, SqlExpr, SqlExpr> compareAsText,
            IDecorable instance
        )
        {
            (bool leftField, bool rightField) = TdDecorations.GetUntypedRecordFieldOperands(comparison, instance);
            bool leftHeld = leftField && CommonUtils.GetSingleInnerExpr(left) is SqlHostParameterName;
            bool rightHeld = rightField && CommonUtils.GetSingleInnerExpr(right) is SqlHostParameterName;

            /* Cases if we have to compare:
             * field, string
             * field, number
             * field, field.
             */
            if (leftField)
            {
                // Left field is expanded first; its field branch calls CompareLeftOperand, so when
                // both sides are untyped fields the right side's IFF tree is nested inside every
                // branch of the left's.
                return ByHeldType(
                    left,
                    right,
                    compareField: CompareLeftOperand,
                    compareNumbers: compare,
                    compareText: compareAsText is not null && !rightField
                        ? leftText => compareAsText(leftText, right)
                        : null);
            }

            // Reached when only the right side, or neither side, was marked; with no marks this
            // falls through to a character comparison of the original operands.
            return CompareLeftOperand(left);

            /* --- Internal methods --- */

            SqlExpr CompareOperands(SqlExpr leftOperand, SqlExpr rightOperand)
            {
                // ReferenceEquals tells the original operand from a cast or wrapped copy made by
                // ByHeldType. An untouched held host parameter keeps the plain comparison, while
                // every rewritten operand is compared as characters.
                if ((leftHeld && ReferenceEquals(leftOperand, left))
                    || (rightHeld && ReferenceEquals(rightOperand, right)))
                {/* A held variable still in place, plain comparison. */
                    return compare(leftOperand, rightOperand);
                }

                return compareAsCharacters(leftOperand, rightOperand);
            }

            SqlExpr CompareLeftOperand(SqlExpr leftOperand)
            {
                if (rightField)
                {
                    return ByHeldType(
                        right,
                        leftOperand,
                        compareField: rightOperand => CompareOperands(leftOperand, rightOperand),
                        compareNumbers: (rightNumber, leftNumber) => compare(leftNumber, rightNumber),
                        compareText: compareAsText is not null && !leftField
                            ? rightText => compareAsText(leftOperand, rightText)
                            : null);
                }

                return CompareOperands(leftOperand, right);
            }
        }


        private static SqlExpr ByHeldType(
            SqlExpr field,
            SqlExpr other,
            Func<SqlExpr, SqlExpr> compareField,
            Func<SqlExpr, SqlExpr, SqlExpr> compareNumbers,
            Func<SqlExpr, SqlExpr> compareText)
        {
            // Only a host parameter has a value whose type can be tested at run time; any other
            // field expression is handed straight to compareField with no IFF wrapping.
            if (CommonUtils.GetSingleInnerExpr(field) is not SqlHostParameterName heldValue)
            {/* Not a host parameter(SnowFlake variable), field comparison. */
                return compareField(field);
            }

            /* Generate a new expression to compare as field.
             * IFF(IS_DOUBLE(field) and IS_VARCHAR(TO_VARIANT(other))
             *      , COMPUTE_BY_NUMBERS
             *      , COMPUTE_BY_FIELD(several types)
             * )
             */
            SqlExpr other3 = Function("TO_VARIANT", other);
            SqlAnd both = Sql.And(
                Function("IS_DOUBLE", heldValue),
                Function("IS_VARCHAR", other3));

            // Numbers are compared only when the held value is a double and the other side is
            // text; the text is converted with CharacterAsFloat so a blank string reads as 0
            // instead of failing the cast.
            SqlExpr computeBy3 = compareNumbers(CastTo(heldValue, SqlTypeAlias.Double), CharacterAsFloat(other3));
            SqlExpr iffNumber = Function("IFF", both, computeBy3, compareField(field));

            /* IFF(IS_VARCHAR(field), COMPUTE_BY_VARCHAR, iffNumber) */
            SqlExpr computeBy1 = compareField(CastTo(heldValue, SqlTypeAlias.VARCHAR));

            // compareText is null when the caller passed no text comparison or when both sides are
            // untyped fields; in that case a text held value always uses compareField on the
            // VARCHAR cast.
            if (compareText is not null)
            {/* IFF(IS_VARCHAR(other), COMPUTE_BY_TEXT, COMPUTE_BY_VARCHAR) */
                computeBy1 = Function("IFF",
                    Function("IS_VARCHAR", other3),
                    compareText(CastTo(heldValue, SqlTypeAlias.VARCHAR)),
                    computeBy1);
            }

            // Outermost branch tests the held value's own type first: a text value takes the text
            // path, anything else falls through to the numeric check and then to the field
            // comparison. The generated SQL nests as IFF(IS_VARCHAR(held), text branch,
            // IFF(IS_DOUBLE(held) AND IS_VARCHAR(other), numeric compare, field compare)).
            return Function("IFF", Function("IS_VARCHAR", heldValue), computeBy1, iffNumber);
        }


        private static SqlExpr CharacterAsFloat(SqlExpr text)
        {/* IFF(TRIM(CAST(text AS VARCHAR)) = '', CAST(0 AS DOUBLE), CAST(text AS DOUBLE)). */
            SqlExpr emptyString = Function("TRIM", CastTo(text, SqlTypeAlias.VARCHAR));
            SqlEql emptyComparison = Sql.Eql(emptyString, Sql.LiteralExpr(Sql.Literal("''", LiteralKind.String)));

            // Despite its name this is the numeric literal 0 cast to DOUBLE, used as the value of
            // a blank string.
            SqlExpr zeroVarchar = CastTo(Sql.LiteralExpr(Sql.Literal("0", LiteralKind.Number)), SqlTypeAlias.Double);

            return Function("IFF", emptyComparison, zeroVarchar, CastTo(text, SqlTypeAlias.Double));
        }


        private static SqlExpr CastTo(SqlExpr value, SqlTypeAlias type)
        {
            SqlTypeAliasKeyword targetType = Sql.TypeAliasKeyword(type);
            SqlSimpleDataType dataType = Sql.SimpleDataType(targetType, default);

            return Sql.ExplicitCast(value, dataType);
        }


        private static SqlExpr Function(string name, params SqlExpr[] arguments)
        {
            SqlSingleNameExpr identifier = Sql.SingleNameExpr(name);

            return Sql.FunctionExpr(
                identifier,
                Sql.ArgumentList(
                    arguments: arguments.Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument)).ToList()));
        }


        /// <summary>
        /// This method checks whether the operands are plain value uses based on the
        /// operands of a comparison.
        /// </summary>
        /// <param name="left">Left part of the comparison.</param>
        /// <param name="right">Right part of the comparison.</param>
        /// <param name="fieldName">Field name to find.</param>
        /// <returns>
        /// Returns true if the comparison is a plain use for assignment.
        /// 
        /// Returns false otherwise.
        /// </returns>
        private static bool IsComparisonOperand(SqlExpr left, SqlExpr right, string fieldName)
        {
            return IsOperand(left, fieldName) || IsOperand(right, fieldName);
        }


        /// <summary>
        /// Checks whether the operand is a field name.
        /// </summary>
        /// <param name="operand">Operand to check field name.</param>
        /// <param name="fieldName">Field name to look up.</param>
        /// <returns>Returns true if the operand name matches the field name. Returns false otherwise.</returns>
        private static bool IsOperand(SqlExpr operand, string fieldName)
        {
            return CommonUtils.GetSingleInnerExpr(operand) is SqlQualifiedNameExpr name
                && string.Equals(name.GetName(NameFormat.OnlyQuoteIfContainsSeparator), fieldName,
                    StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Checks whether the enclosing INSERT value selection has value selection
        /// constraints.
        /// </summary>
        /// <param name="parents">Parent nodes to find SELECT with selection constraint.</param>
        /// <returns>
        /// Returns true if the first enclosing values are all selectable or there are none.
        /// 
        /// Returns false otherwise.
        /// </returns>
        private static bool AreEnclosingValuesSelectable(ArrayList<Compound>.Array parents)
        {
            // Only the first enclosing values list decides; outer lists are not looked at.
            foreach (Compound parent in parents)
            {
                Sequence<SqlExpr, SqlComma> values = ValuesOf(parent);

                if (values != null)
                {
                    return values.All(IsSelectListValue);
                }
            }

            // No enclosing values list counts as selectable.
            return true;
        }


        /// <summary>
        /// Checks whether the value is a selectable value(DEFAULT, CAST(NULL AS ...)).
        /// </summary>
        /// <param name="value">Value to evaluate.</param>
        /// <returns>
        /// Returns true if the value is selectable(not cast to record).
        /// 
        /// Returns false otherwise.
        /// </returns>
        private static bool IsSelectListValue(SqlExpr value)
        {
            SqlExpr select = value;

            // For a named value written as name = expr, only the right side is checked.
            if (value is SqlEql eql)
            {
                select = eql.Right;
            }

            SqlExpr inner = CommonUtils.GetSingleInnerExpr(select);

            // An empty expression or a DEFAULT keyword makes the list not selectable.
            if (inner is TdEmptyExpr || inner is SqlDefaultKeywordExpr)
            {
                return false;
            }

            // DEFAULT parsed as a plain name is also excluded, compared without regard to case.
            return inner is not SqlSingleNameExpr name
                || !string.Equals(name.GetName(NameFormat.OnlyQuoteIfContainsSeparator), DefaultKeyword,
                    StringComparison.OrdinalIgnoreCase);
        }
    }
}
