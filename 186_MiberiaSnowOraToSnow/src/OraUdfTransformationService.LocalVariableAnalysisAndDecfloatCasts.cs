/*
 * Analyses the locals in a routine's declare section and body, and rewrites lifted assignment
 * steps and the final projection with casts. Date-typed locals are found so that assignments to
 * them can be cast to DATE. Other helpers test whether assignments or queries can be combined:
 * whether steps read what they write, whether queries share a source, whether uninitialized locals
 * are read, and whether every read is supplied by an earlier step.
 * ConstrainSizedNumberInitializers runs a fixed pipeline over a shared step list and a growing set
 * of sized carriers. Sized-number steps get cast, decfloat columns get cast, sized copies are
 * tracked, and the projection is cast last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    public partial class OraUdfTransformationService
    {
        /// <summary>
        /// Returns an empty set when there is no declare section. A type node that is neither kind
        /// of attribute maps to null and never matches, so only declarations resolving to
        /// SqlType.Date contribute their normalized uppercase names.
        /// </summary>
        private static HashSet<string> GetDeclaredDateVariables(ICompound node)
        {
            var dateVariables = new HashSet<string>(StringComparer.Ordinal);
            OraPlProcedureDeclareSectionBody declareSection = GetDeclareSection(node);
            if (declareSection == null)
            {
                return dateVariables;
            }

            foreach (OraPlVariableDeclaration declaration in declareSection.DescendentCompounds(false).OfType<OraPlVariableDeclaration>())
            {
                if (declaration.DataType.HasValue)
                {
                    SqlTypeAttribute dataTypeNode = declaration.DataType.Value;
                    SqlDataType? maybeDataType = dataTypeNode switch
                    {
                        OraPlDataTypeAttributeRef dataTypeRef => dataTypeRef.DataType,
                        SqlDataTypeAttribute dataType => dataType.DataType,
                        _ => null
                    };
                    if (maybeDataType is { Value: SqlType.Date })
                    {
                        // One declaration may list several names, and each of them is a date
                        // variable.
                        foreach (SqlName name in declaration.VariablesNames.Names)
                        {
                            dateVariables.Add(NormalizeVariableName(name.GetName(NameFormat.Uppercase)));
                        }
                    }
                }
            }

            return dateVariables;
        }

        /// <summary>
        /// Only the target's normalized name is checked, so a target spelled V_DATE becomes
        /// CAST(value AS DATE) when V_DATE was declared DATE. Any other target returns the value
        /// untouched.
        /// </summary>
        private static SqlExpr CastAssignmentToDeclaredDate(
            IReadOnlySet<string> declaredDateVariables,
            string target,
            SqlExpr value)
        {
            return declaredDateVariables.Contains(NormalizeVariableName(target))
                ? Sql.ExplicitCast(value, Sql.DateTimeType(Sql.Date()))
                : value;
        }

        /// <summary>
        /// Returns false if any value reads an unqualified name that any assignment in the list
        /// writes, its own target included. For A := 1; B := A + 1, B's value reads A, which is in
        /// the written set, so the result is false. The written set compares case-insensitively,
        /// unlike most sets here.
        /// </summary>
        private static bool LeadingAssignmentsAreIndependent(
            IReadOnlyList<OraLiftedBodyStep> assignments)
        {
            var written = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (OraLiftedBodyStep a in assignments)
            {
                written.Add(NormalizeVariableName(a.Variable));
            }
            foreach (OraLiftedBodyStep a in assignments)
            {
                var valueNames = new List<ISqlName>();
                if (a.Value is ISqlName direct)
                {
                    valueNames.Add(direct);
                }
                // A value that is itself a name is added above, separately from the names found
                // among its descendants.
                valueNames.AddRange(((Compound)a.Value).DescendentCompounds(false).OfType<ISqlName>());
                if (valueNames.Any(name => IsUnqualifiedVariableReference(name)
                    && written.Contains(NormalizeReadName(name))))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The select lists are not compared; only the FROM, WHERE, GROUP BY and HAVING text must
        /// match.
        /// </summary>
        private static bool QueriesShareSource(SqlSelect first, SqlSelect second)
        {
            return SourceSignature(first) == SourceSignature(second);
        }

        private static string SourceSignature(SqlSelect select)
        {
            SqlSelectBody core = select.SelectBody;
            const string separator = "\u0001";
            return string.Join(
                separator,
                core.FromClause?.PrettyPrint() ?? string.Empty,
                core.WhereClause?.PrettyPrint() ?? string.Empty,
                core.GroupByClause?.PrettyPrint() ?? string.Empty,
                core.HavingClause?.PrettyPrint() ?? string.Empty);
        }

        /// <summary>
        /// Only the first statement in the IF's statement list that is an assignment counts, and
        /// later ones are ignored. Returns null when none of them assigns.
        /// </summary>
        private static string GetReassignedVariable(SqlIfStatement ifStatement)
        {
            foreach (ISqlStatement statement in ifStatement.Statements)
            {
                if (TryGetAssignedVariable(
                    ExtractSqlStat(statement),
                    out ISqlName target,
                    out _))
                {
                    return target.GetName(NameFormat.Uppercase);
                }
            }
            return null;
        }

        /// <summary>
        /// Lazily yields (uppercase name, initializer) pairs in declaration order. Each name of a
        /// multi-name declaration shares the declaration's initializer. Nothing is yielded when
        /// there is no declare section.
        /// </summary>
        private static IEnumerable<(string Variable, SqlExpr Value)> GetDeclareInitializers(
            ICompound node,
            IReadOnlyCollection<string> liftedCapturedLocals = null,
            IReadOnlyCollection<string> uninitializedLocalsToSeed = null)
        {
            OraPlProcedureDeclareSectionBody declareSection = GetDeclareSection(node);
            if (declareSection == null)
            {
                yield break;
            }

            foreach (OraPlVariableDeclaration declaration in declareSection.DescendentCompounds(false).OfType<OraPlVariableDeclaration>())
            {
                foreach (SqlName name in declaration.VariablesNames.Names)
                {
                    string variable = name.GetName(NameFormat.Uppercase);
                    if (!declaration.AssignExpression.HasValue
                        && uninitializedLocalsToSeed?.Contains(NormalizeVariableName(variable)) != true)
                    {
                        continue;
                    }
                    if (declaration.AssignExpression.HasValue)
                    {
                        SqlExpr value = declaration.AssignExpression.Value.Value as SqlExpr;
                        if (declaration.DataType.HasValue)
                        {
                            // The declared size is read from either kind of type attribute; a null
                            // size skips the overflow check.
                            ITypeSize declaredSize = ((declaration.DataType.Value as SqlDataTypeAttribute)?.DataType
                                ?? (declaration.DataType.Value as OraPlDataTypeAttributeRef)?.DataType)?.GetSize();
                            // maxDigits is the number of integer digits the type allows.
                            // NUMBER(5,2) gives 5 - 2 = 3, and a type without scale gives its full
                            // precision.
                            if (declaredSize is { HasPrecision: true }
                                && declaredSize.Precision - (declaredSize.HasScale ? declaredSize.Scale : 0) is var maxDigits
                                && value is SqlLiteralExpr literal
                                && literal.Literal.Kind is Miberia.AnsiSql.AST.LiteralKind.Integer or Miberia.AnsiSql.AST.LiteralKind.Decimal or Miberia.AnsiSql.AST.LiteralKind.Number or Miberia.AnsiSql.AST.LiteralKind.Real)
                            {
                                // The sign, the fraction and leading zeros are dropped before
                                // counting. "-0012.5" becomes "0012" and then "12", two digits.
                                string digits = literal.Literal.Text.Trim()
                                    .TrimStart('+', '-');
                                int integerDigits = digits.IndexOf(
                                    '.',
                                    StringComparison.Ordinal);
                                if (integerDigits >= 0)
                                {
                                    digits = digits[..integerDigits];
                                }
                                // A numeric literal with more integer digits than the type allows
                                // is not yielded. With NUMBER(5,2), 1234.5 has 4 digits against a
                                // limit of 3 and is skipped.
                                if (digits.TrimStart('0').Length > maxDigits)
                                {
                                    continue;
                                }
                            }
                        }

                        // For a lifted captured local, the initializer is replaced by a bare
                        // reference to the variable's own name, so the declared expression is not
                        // re-emitted.
                        if (liftedCapturedLocals?.Contains(NormalizeVariableName(variable)) == true)
                        {
                            value = Sql.SingleNameExpr(Sql.Ident(variable));
                        }

                        yield return (variable, value);
                    }
                }
            }
        }

        /// <summary>
        /// Finds locals declared without an initializer that the body never writes but that the
        /// folded form still reads. Only the first name of each such declaration is considered.
        /// </summary>
        private static HashSet<string> UninitializedLocalsTheFoldedFormReads(
            ICompound node,
            IReadOnlyCollection<string> liftedCapturedLocals = null)
        {
            var names = new HashSet<string>(StringComparer.Ordinal);
            OraPlProcedureDeclareSectionBody declareSection = GetDeclareSection(node);
            if (declareSection == null)
            {
                return names;
            }

            foreach (OraPlVariableDeclaration declaration
                in declareSection.DescendentCompounds(false).OfType<OraPlVariableDeclaration>())
            {
                if (!declaration.AssignExpression.HasValue)
                {
                    names.Add(NormalizeVariableName(
                        declaration.VariablesNames.Names.First.GetName(NameFormat.Uppercase)));
                }
            }

            // Written locals are removed first, and the read scan is skipped when nothing is left.
            names.ExceptWith(LocalsTheBodyWrites(node));
            if (names.Count == 0)
            {
                return names;
            }

            var read = new HashSet<string>(StringComparer.Ordinal);
            var reachable = new HashSet<string>(StringComparer.Ordinal);
            foreach (ISqlName name in NamesTheFoldedFormReads(node, liftedCapturedLocals))
            {
                string normalized = NormalizeVariableName(
                    name.GetName(NameFormat.Uppercase));
                // For a qualified read such as REC.FIELD, the prefix REC is marked reachable and
                // is removed from the result below. The read set receives the read-normalized
                // qualified name instead of the bare one.
                int separator = normalized.IndexOf('.');
                if (separator >= 0)
                {
                    reachable.Add(NormalizeVariableName(normalized[..separator]));
                    read.Add(NormalizeReadName(name));
                }
                else
                {
                    read.Add(normalized);
                }
            }

            // A candidate survives only if it is read and is not the prefix of any qualified read.
            names.IntersectWith(read);
            names.ExceptWith(reachable);
            return names;
        }

        /// <summary>
        /// Skips the check, returning true, when nested routine declarations are not allowed or no
        /// locals are declared. Otherwise it walks the steps in order. Queried variables are live
        /// at the start, each step's value may read only live declared locals, and then that step's
        /// condition column, or else its variable, becomes live. With queried [A] and a step B := A
        /// + C where C is a declared local, C is not live and the result is false.
        /// </summary>
        private static bool EveryLocalTheEmittedLevelsReadIsSupplied(
            ICompound node,
            IReadOnlyList<string> queriedVariables,
            IReadOnlyList<OraLiftedBodyStep> steps,
            SqlExpr projection,
            bool allowNestedRoutineDeclarations)
        {
            if (!allowNestedRoutineDeclarations)
            {
                return true;
            }

            HashSet<string> declared = GetDeclaredLocalNames(node);
            if (declared.Count == 0)
            {
                return true;
            }

            var live = new HashSet<string>(StringComparer.Ordinal);
            foreach (string variable in queriedVariables)
            {
                AddSuppliedName(live, variable);
            }

            foreach (OraLiftedBodyStep step in steps)
            {
                if (!EveryReadIsLive(step.Value, declared, live))
                {
                    return false;
                }
                // A name becomes live only after its own value is checked, so a step reading its
                // own target fails unless that name was supplied earlier.
                AddSuppliedName(live, step.ConditionColumn ?? step.Variable);
            }

            return EveryReadIsLive(projection, declared, live);
        }

        /// <summary>
        /// Adds the normalized alias and, for a dotted alias, its last segment as well. "T.X" makes
        /// both "T.X" and "X" live.
        /// </summary>
        private static void AddSuppliedName(HashSet<string> live, string alias)
        {
            string normalized = NormalizeVariableName(alias);
            live.Add(normalized);
            int separator = normalized.LastIndexOf('.');
            if (separator >= 0)
            {
                live.Add(NormalizeVariableName(normalized[(separator + 1)..]));
            }
        }

        private static bool EveryReadIsLive(
            SqlExpr value,
            HashSet<string> declared,
            HashSet<string> live)
        {
            // A value that reads no declared locals passes trivially.
            return !LocalsTheValueReads(value, declared)
                .Any(read => !live.Contains(read));
        }

        /// <summary>
        /// Qualified references and names that are not declared locals are skipped. A local read
        /// twice is yielded twice.
        /// </summary>
        private static IEnumerable<string> LocalsTheValueReads(
            SqlExpr value,
            HashSet<string> declared)
        {
            foreach (ISqlName name in ValueNames(value))
            {
                if (!IsUnqualifiedVariableReference(name))
                {
                    continue;
                }
                string normalized = NormalizeVariableName(
                    name.GetName(NameFormat.Uppercase));
                if (declared.Contains(normalized))
                {
                    yield return normalized;
                }
            }
        }

        /// <summary>
        /// Constants count as locals alongside variables, so reads of constants must also be
        /// supplied.
        /// </summary>
        private static HashSet<string> GetDeclaredLocalNames(ICompound node)
        {
            HashSet<string> names = GetDeclaredVariableNames(node);
            OraPlProcedureDeclareSectionBody declareSection = GetDeclareSection(node);
            if (declareSection == null)
            {
                return names;
            }

            foreach (OraPlConstantDeclaration declaration
                in declareSection.DescendentCompounds(false).OfType<OraPlConstantDeclaration>())
            {
                names.Add(NormalizeVariableName(
                    declaration.ConstantName.GetName(NameFormat.Uppercase)));
            }

            return names;
        }

        /// <summary>
        /// The body's names include assignment targets as well as reads, which is why the caller
        /// removes written locals first. Only body statements that are ICompound are searched.
        /// </summary>
        private static IEnumerable<ISqlName> NamesTheFoldedFormReads(
            ICompound node,
            IReadOnlyCollection<string> liftedCapturedLocals)
        {
            OraPlBody body = GetFunctionBody(node);
            if (body != null)
            {
                foreach (ISqlName name in body.Stats
                    .OfType<ICompound>()
                    .SelectMany(statement => statement.Descendants(false).OfType<ISqlName>()))
                {
                    yield return name;
                }
            }

            // Because lifted captured locals come back as references to themselves, their own
            // names appear here as reads.
            foreach ((string _, SqlExpr value) in GetDeclareInitializers(
                node, liftedCapturedLocals))
            {
                foreach (ISqlName name in ValueNames(value))
                {
                    yield return name;
                }
            }
        }

        /// <summary>
        /// Collects the targets of assignment statements and every name found anywhere inside INTO
        /// clauses. Returns an empty set when there is no body.
        /// </summary>
        private static HashSet<string> LocalsTheBodyWrites(ICompound node)
        {
            var written = new HashSet<string>(StringComparer.Ordinal);
            OraPlBody body = GetFunctionBody(node);
            if (body == null)
            {
                return written;
            }

            foreach (ICompound statement in body.Stats.OfType<ICompound>())
            {
                foreach (OraPlAssignStatementTarget assignment
                    in statement.DescendentCompounds(false).OfType<OraPlAssignStatementTarget>())
                {
                    foreach (ISqlName target in assignment.GetAssignedVariableNames())
                    {
                        written.Add(NormalizeReadName(target));
                    }
                }

                foreach (SqlInto target in statement.DescendentCompounds(false).OfType<SqlInto>())
                {
                    foreach (ISqlName name in target.DescendentCompounds(false).OfType<ISqlName>())
                    {
                        written.Add(NormalizeReadName(name));
                    }
                }
            }
            return written;
        }

        /// <summary>
        /// The value itself is yielded first when it is a name, followed by all names among its
        /// descendants.
        /// </summary>
        private static IEnumerable<ISqlName> ValueNames(SqlExpr value)
        {
            if (value is ISqlName name)
            {
                yield return name;
            }

            foreach (ISqlName descendant in value.Descendants(false).OfType<ISqlName>())
            {
                yield return descendant;
            }
        }

        /// <summary>
        /// An empty projection agrees trivially. Null values are ignored, Unknown values set the
        /// uncertainty flag, and the first other category becomes the projected one. Any later
        /// differing category is a conflict. With Numeric and Character values projected, a
        /// conflict arises, and the result is true only because the declared type is Numeric or
        /// Character.
        /// </summary>
        private static bool ProjectedValuesAgreeWithDeclaredReturnType(ICompound node, SqlExpr projection)
        {
            List<SqlExpr> projectedValues = GetProjectedValues(projection).ToList();
            if (projectedValues.Count == 0)
            {
                return true;
            }

            Dictionary<string, OraLiftedValueCategory> variableCategories
                = BuildVariableCategories(node);
            OraLiftedValueCategory projectedCategory = OraLiftedValueCategory.Null;
            bool hasConflict = false;
            bool hasUncertainMaximum = false;
            foreach (SqlExpr value in projectedValues)
            {
                OraLiftedValueCategory category = CategorizeValue(value, variableCategories);
                if (category == OraLiftedValueCategory.Unknown)
                {
                    hasUncertainMaximum = true;
                    continue;
                }
                if (category == OraLiftedValueCategory.Null)
                {
                    continue;
                }
                if (projectedCategory == OraLiftedValueCategory.Null)
                {
                    projectedCategory = category;
                }
                else if (projectedCategory != category)
                {
                    hasConflict = true;
                }
            }

            // This check runs before the declared type is consulted. A Character projection with
            // any Unknown value fails even when Character is declared.
            if (hasUncertainMaximum
                && projectedCategory == OraLiftedValueCategory.Character)
            {
                return false;
            }

            OraLiftedValueCategory declaredCategory = GetDeclaredReturnCategory(node);
            if (!hasConflict
                && (projectedCategory == OraLiftedValueCategory.Null
                    || declaredCategory == OraLiftedValueCategory.Unknown
                    || projectedCategory == declaredCategory))
            {
                return true;
            }

            // With a conflict or a mismatch, only a Numeric or Character declared type is
            // accepted; any other declared category yields false.
            return declaredCategory == OraLiftedValueCategory.Numeric
                || declaredCategory == OraLiftedValueCategory.Character;
        }

        /// <summary>
        /// The projection alone is cast when there are no sized locals, or when no unconditioned
        /// step targets one with a transformable type. Otherwise each such step's value is wrapped
        /// and cast, and its name starts the carried set. Then decfloat columns are cast, which
        /// reads carried before it grows. Next CarrySizedCopies extends carried, and finally the
        /// projection is cast against the final set. Steps are replaced in place with modified
        /// copies.
        /// </summary>
        private SqlExpr ConstrainSizedNumberInitializers(
            ICompound source,
            List<OraLiftedBodyStep> steps,
            SqlExpr projection,
            OraToSnowContext ctx)
        {
            var sizedLocals = new Dictionary<string, SqlSimpleDataType>(StringComparer.Ordinal);
            var decfloatNames = new HashSet<string>(StringComparer.Ordinal);
            CollectSizedNumberLocals(source, sizedLocals, decfloatNames);
            if (sizedLocals.Count == 0)
            {
                return CastProjectionUnlessDecfloat(
                    projection, decfloatNames, new HashSet<string>(StringComparer.Ordinal), ctx);
            }

            var carried = new HashSet<string>(StringComparer.Ordinal);
            bool constrained = false;
            for (int i = 0; i < steps.Count; i++)
            {
                OraLiftedBodyStep step = steps[i];
                // Steps with a condition column are left untouched here and in the later passes.
                if (step.ConditionColumn != null)
                {
                    continue;
                }
                string name = NormalizeVariableName(step.Variable);
                if (!sizedLocals.TryGetValue(name, out SqlSimpleDataType declaredType))
                {
                    continue;
                }
                // A declared type that does not transform leaves the step uncast and its name is
                // not carried.
                SqlDataType constrainted = TransformDeclaredNumber(declaredType, ctx);
                if (constrainted == null)
                {
                    continue;
                }
                steps[i] = step with
                {
                    Value = Sql.ExplicitCast(WrapForCast(step.Value, true), constrainted)
                };
                carried.Add(name);
                constrained = true;
            }
            if (!constrained)
            {
                return CastProjectionUnlessDecfloat(
                    projection, decfloatNames, new HashSet<string>(StringComparer.Ordinal), ctx);
            }
            CastBareNumberColumns(steps, carried, decfloatNames, ctx);
            CarrySizedCopies(steps, sizedLocals, decfloatNames, carried);
            return CastProjectionUnlessDecfloat(projection, decfloatNames, carried, ctx);
        }

        /// <summary>
        /// A projection that is already Decfloat wide is returned unchanged; anything else goes
        /// through CastValueToDecfloat. The collected expression set is not used afterwards.
        /// </summary>
        private static SqlExpr CastProjectionUnlessDecfloat(
            SqlExpr projection,
            IReadOnlySet<string> decfloatNames,
            IReadOnlySet<string> sizedCarriers,
            OraToSnowContext ctx)
        {
            var decfloatExpressions = new HashSet<SqlExpr>();
            if (ExpressionWidth(projection, sizedCarriers, decfloatNames, decfloatExpressions)
                == LiftedNumberWidth.Decfloat)
            {
                return projection;
            }
            return CastValueToDecfloat(projection, ctx);
        }

        /// <summary>
        /// For a function in DecfloatArgumentFunctions, each argument is cast instead of the
        /// result. Literals, arguments already cast to DecFloat and arguments without an expression
        /// are kept as they are. Any other value is wrapped and cast to DECFLOAT as a whole.
        /// </summary>
        private static SqlExpr CastValueToDecfloat(SqlExpr value, OraToSnowContext ctx)
        {
            if (value is SqlFunctionExpr { ArgumentList.Arguments: { } arguments } function
                && DecfloatArgumentFunctions.Contains(function.GetNodeName()))
            {
                var cast = new List<SqlArgumentBase>();
                foreach (SqlArgumentBase argument in arguments)
                {
                    SqlExpr expression = FunctionArgumentUtils.GetExpression(argument);
                    bool alreadyDecfloat = expression is SqlLiteralExpr
                        || (expression is SqlExplicitCast { DataType: SqlSimpleDataType { Value: SqlType.DecFloat } });
                    if (expression is not null && !alreadyDecfloat)
                    {
                        cast.Add(WithDecfloatCast(argument, expression, ctx));
                        continue;
                    }
                    cast.Add(argument);
                }
                return function.Copy(null, Sql.ArgumentList(cast), ctx);
            }
            SqlSimpleDataType decfloat = OraNumberTypeReplacer.CreateDecfloatDataType();
            return Sql.ExplicitCast(WrapForCast(value, true), decfloat);
        }

        private static SqlArgumentBase WithDecfloatCast(
            SqlArgumentBase argument, SqlExpr value, OraToSnowContext ctx)
        {
            // A parenthesized value is cast directly, and any other value is wrapped first. Named
            // and positional arguments are copied with the cast, while other argument kinds are
            // returned without it.
            SqlExpr operand = value is SqlParenthesizedExpr ? value : WrapForCast(value, true);
            var cast = Miberia.Snow.OraToSnow.Utilities.OraInsertValuesHelper.CreateDecfloatCast(operand);
            return argument switch
            {
                SqlNamedArgument named => named.Copy(null, cast, ctx),
                SqlArgument positional => positional.Copy(null, cast, ctx),
                _ => argument,
            };
        }

        /// <summary>
        /// Only unconditioned steps whose target is a decfloat name are considered. Those whose
        /// value already has Decfloat width are left alone, and the rest are cast.
        /// </summary>
        private static void CastBareNumberColumns(
            List<OraLiftedBodyStep> steps,
            IReadOnlySet<string> sizedCarriers,
            IReadOnlySet<string> decfloatNames,
            OraToSnowContext ctx)
        {
            for (int i = 0; i < steps.Count; i++)
            {
                OraLiftedBodyStep step = steps[i];
                if (step.ConditionColumn != null)
                {
                    continue;
                }
                string name = NormalizeVariableName(step.Variable);
                if (!decfloatNames.Contains(name))
                {
                    continue;
                }
                var references = new HashSet<SqlExpr>();
                if (ExpressionWidth(step.Value, sizedCarriers, decfloatNames, references)
                    == LiftedNumberWidth.Decfloat)
                {
                    continue;
                }
                steps[i] = step with { Value = CastValueToDecfloat(step.Value, ctx) };
            }
        }

        /// <summary>
        /// Walks the steps in order, so a local's carrier status follows its latest assignment. A
        /// non-sized local whose value has Sized width is added, and one reassigned to any other
        /// width is removed. Sized locals keep their membership. The caller's set is mutated, so
        /// the projection cast sees the result.
        /// </summary>
        private static void CarrySizedCopies(
            List<OraLiftedBodyStep> steps,
            IReadOnlyDictionary<string, SqlSimpleDataType> sizedLocals,
            IReadOnlySet<string> decfloatNames,
            HashSet<string> sizedCarriers)
        {
            foreach (OraLiftedBodyStep step in steps)
            {
                if (step.ConditionColumn != null)
                {
                    continue;
                }
                string name = NormalizeVariableName(step.Variable);
                if (sizedLocals.ContainsKey(name))
                {
                    continue;
                }
                var references = new HashSet<SqlExpr>();
                if (ExpressionWidth(step.Value, sizedCarriers, decfloatNames, references)
                    == LiftedNumberWidth.Sized)
                {
                    sizedCarriers.Add(name);
                }
                else
                {
                    sizedCarriers.Remove(name);
                }
            }
        }

        /// <summary>
        /// Decfloat dominates Sized, which dominates Neutral, regardless of operand order. Sized
        /// with Neutral gives Sized, and Sized with Decfloat gives Decfloat.
        /// </summary>
        private static LiftedNumberWidth CombineWidth(
            LiftedNumberWidth left, LiftedNumberWidth right)
        {
            if (left == LiftedNumberWidth.Decfloat || right == LiftedNumberWidth.Decfloat)
            {
                return LiftedNumberWidth.Decfloat;
            }
            if (left == LiftedNumberWidth.Sized || right == LiftedNumberWidth.Sized)
            {
                return LiftedNumberWidth.Sized;
            }
            return LiftedNumberWidth.Neutral;
        }
    }
}
