/*
 * Rewrites a SELECT ... INTO whose target cannot be bound directly so that it selects into a
 * generated VARIANT scratch variable instead. The affected targets are a collection element, a
 * package variable or unresolved package state. IsApplicable records the target and its kind in
 * LocalContext. NewNode queues the scratch declaration in ctx.StatsToBeAddedToPlBody and returns a
 * copy of the select with INTO pointing at the scratch variable. When it can, NewNode attaches a
 * write-back that copies the scratch value into the real target. Collection elements get an
 * object-insert assignment and package variables a state-update call. Otherwise an issue
 * decoration states why the target was not bound.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSSelectIntoNonBindableTargetReplacer
        : OraSingleReplaceAstDelegate<SqlSelect, SqlSelect, OraToSnowContext, OraToSSSelectIntoNonBindableTargetReplacer.LocalContext>
    {
        /// <summary>
        /// Carries the target and kind found by IsApplicable into NewNode.
        /// </summary>
        public struct LocalContext
        {
            internal SqlExpr Target;
            internal Utilities.OraSelectIntoTargetKind Kind;
        }

        /// <summary>
        /// Deferred makes NewNode return null before declaring anything. KeyFormatNotProvable still
        /// rewrites into the scratch variable but without a write-back, and the decline reason
        /// names the key format. Built supplies a write-back.
        /// </summary>
        private enum CollectionWriteBackOutcome
        {
            Deferred,
            KeyFormatNotProvable,
            Built
        }

        private readonly IdentifierConverter ProceduralIdentifierConverter;

        [ImportingConstructor]
        public OraToSSSelectIntoNonBindableTargetReplacer(
            [Import("ProceduralIdentifierConverter")]
            IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        private const string TempVariablePrefix = "SELECT_INTO_TEMP_";
        /// <summary>
        /// Reason texts passed with the SelectIntoNonBindableTarget issue; GetDeclineReason picks
        /// one.
        /// </summary>
        private const string PackageVariableSelectIntoUnsupported = "SELECT INTO A PACKAGE VARIABLE";
        private const string UnresolvedPackageStateSelectIntoTarget =
            "SELECT INTO A PACKAGE VARIABLE WHOSE QUALIFIED REFERENCE DID NOT RESOLVE";
        private const string CollectionKeyFormatNotProvable =
            "SELECT INTO A COLLECTION ELEMENT KEYED BY A NON-INTEGER OR UNRESOLVED INDEX EXPRESSION";

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override bool IsApplicable(SqlSelect node, OraToSnowContext context, out LocalContext localCtx)
        {
            localCtx = default;
            if (!context.IsSnowScriptTarget() ||
                !Utilities.OraSelectIntoTarget.TryGetNonBindable(
                    node,
                    context.SymbolResolver,
                    context.ItemInstance,
                    out var target,
                    out var kind))
            {
                return false;
            }

            localCtx.Target = target;
            localCtx.Kind = kind;
            return true;
        }

        protected override SqlSelect NewNode(
            SqlSelect node,
            OraToSnowContext ctx,
            ref LocalContext localCtx)
        {
            var target = localCtx.Target;
            var enclosingStat = ctx.GetParents().FirstOfType<OraStat>(ctx);
            if (enclosingStat == null)
            {
                return null;
            }

            // The suffix is one past the number of statements already queued. For example, with
            // two queued the name is SELECT_INTO_TEMP_3. Each rewrite queues its own declaration,
            // so later rewrites get higher suffixes.
            var tempName = $"{TempVariablePrefix}{ctx.StatsToBeAddedToPlBody.Count + 1}";
            // The host-parameter form is used in INTO and in the package write-back; the plain
            // name is the value for the collection write-back.
            var tempParameter = Sql.HostParameterName(Sql.SingleNameExpr(tempName));
            var tempVar = Sql.SingleNameExpr(tempName);
            var copiesTemporaryToTarget = localCtx.Kind == Utilities.OraSelectIntoTargetKind.CollectionElement;
            SqlStat writeBack = null;
            string fixedVariableName = null;
            var declineKeyFormatAfterRewrite = false;
            var markIntegerIndexValidationDifference = false;

            if (copiesTemporaryToTarget
                && target is SqlFunctionExpr collectionElement)
            {
                var outcome = TryBuildCollectionWriteBack(
                    collectionElement,
                    tempVar,
                    ctx,
                    out writeBack,
                    out markIntegerIndexValidationDifference);
                // Returning here, before the declaration is queued, leaves no unused scratch
                // variable behind.
                if (outcome == CollectionWriteBackOutcome.Deferred)
                {
                    return null;
                }

                if (outcome == CollectionWriteBackOutcome.KeyFormatNotProvable)
                {
                    declineKeyFormatAfterRewrite = true;
                }
            }
            else if (localCtx.Kind == Utilities.OraSelectIntoTargetKind.PackageVariable
                     && (ctx.IsAnonymousBlock()
                         || ctx.ProceduralContext.To(ProceduralObjectKind.PackageDefinition, TargetLanguages.SnowScript)
                         || (ctx.ProceduralContext.To(ProceduralObjectKind.Procedure, TargetLanguages.SnowScript)
                             && IsDirectBodyMember(ctx, enclosingStat))))
            {
                writeBack = TryBuildPackageVariableWriteBack(
                    target,
                    tempParameter,
                    ctx,
                    out fixedVariableName);
            }

            // The scratch variable is declared as VARIANT and initialised to NULL.
            var declaration = Sf.InlineDeclaration(
                Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(tempName))),
                    Sql.DataTypeAttribute(Sql.VariantType()),
                    Sql.LocalVariableAssignExpression(
                        Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                        Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)))));
            ctx.StatsToBeAddedToPlBody.Add(declaration);

            var tempSelect = BuildSelectIntoTemp(node, tempParameter);
            Decorations.SetSelectIntoRewriteCompleted(tempSelect, ctx.ItemInstance);
            if (writeBack != null)
            {
                // The integer-key warning is attached to the write-back statement, not to the
                // select.
                if (markIntegerIndexValidationDifference)
                {
                    EwiProcessor.AddEwiDecoration(
                        writeBack,
                        ctx,
                        IssueName.SelectIntoIntegerKeyFormatDifference,
                        CommentPos.Default);
                }

                // The write-back is stored as a decoration on the new select, not inserted as a
                // statement by this method.
                Decorations.SetSelectIntoWriteBackStatement(tempSelect, ctx.ItemInstance, writeBack);
                // Records, for direct body statements of procedures only, which scratch variable
                // holds each fixed package variable. A later rewrite of the same variable
                // overwrites the entry.
                if (fixedVariableName != null
                    && ctx.ProceduralContext.To(
                        ProceduralObjectKind.Procedure,
                        TargetLanguages.SnowScript)
                    && IsDirectBodyMember(ctx, enclosingStat))
                {
                    ctx.PackageVariableSelectIntoScratchVariables[fixedVariableName] = tempName;
                }
            }
            else if (localCtx.Kind == Utilities.OraSelectIntoTargetKind.UnresolvedPackageState)
            {
                EwiProcessor.AddEwiDecoration(
                    tempSelect,
                    ctx,
                    IssueName.SelectIntoNonBindableTarget,
                    CommentPos.Default,
                    GetDeclineReason(localCtx.Kind, declineKeyFormatAfterRewrite));
            }
            else
            {
                EwiProcessor.AddEwiDecoration(
                    declaration,
                    ctx,
                    IssueName.SelectIntoNonBindableTarget,
                    CommentPos.Default,
                    GetDeclineReason(localCtx.Kind, declineKeyFormatAfterRewrite));
            }

            return tempSelect;
        }

        private static string GetDeclineReason(
            Utilities.OraSelectIntoTargetKind targetKind,
            bool declineKeyFormat)
        {
            // The key-format reason takes precedence over the target kind.
            if (declineKeyFormat)
            {
                return CollectionKeyFormatNotProvable;
            }

            return targetKind == Utilities.OraSelectIntoTargetKind.UnresolvedPackageState
                ? UnresolvedPackageStateSelectIntoTarget
                : PackageVariableSelectIntoUnsupported;
        }

        private SqlStat TryBuildPackageVariableWriteBack(
            SqlExpr target,
            SqlExpr value,
            OraToSnowContext ctx,
            out string fixedPackageVariableName)
        {
            // Without a fixed name there is no write-back, and NewNode falls through to the
            // decline decoration.
            if (!OraPackageVariablesTransformationUtils.TryGetFixedPackageVariableName(
                    target,
                    ctx.ItemInstance,
                    ProceduralIdentifierConverter,
                    out var fixedName))
            {
                fixedPackageVariableName = null;
                return null;
            }

            fixedPackageVariableName = fixedName;
            return OraPackageVariablesTransformationUtils.EmitUpdateVariableStateUdtCall(
                value,
                ctx,
                fixedName,
                EwiProcessor);
        }

        /// <summary>
        /// Walks ctx.GetParents in the order they are yielded. The result is true only when the
        /// element right after enclosingStat is an OraPlBody, and false when enclosingStat is
        /// absent or last.
        /// </summary>
        private static bool IsDirectBodyMember(
            OraToSnowContext ctx,
            OraStat enclosingStat)
        {
            var observedStat = false;
            foreach (var parent in ctx.GetParents())
            {
                if (observedStat)
                {
                    return parent is OraPlBody;
                }

                if (ReferenceEquals(parent, enclosingStat))
                {
                    observedStat = true;
                }
            }

            return false;
        }

        private static CollectionWriteBackOutcome TryBuildCollectionWriteBack(
            SqlFunctionExpr target,
            SqlExpr value,
            OraToSnowContext ctx,
            out SqlStat writeBack,
            out bool markIntegerIndexValidationDifference)
        {
            writeBack = null;
            markIntegerIndexValidationDifference = false;
            // Deferred covers a target that is not an associative element access, a nested access,
            // or a missing collection name.
            if (!OraCollectionHelper.TryGetAssociativeElementAccess(
                    target,
                    ctx.SymbolResolver,
                    out var collectionName,
                    out var key,
                    out var nestedKind)
                || nestedKind != null
                || string.IsNullOrEmpty(collectionName))
            {
                return CollectionWriteBackOutcome.Deferred;
            }

            // A key must be a literal or integer-indexed; any other key cannot be put in a
            // provable format.
            if (!key.IsLiteral && !key.IsIntegerIndexed)
            {
                return CollectionWriteBackOutcome.KeyFormatNotProvable;
            }

            markIntegerIndexValidationDifference =
                RequiresIntegerIndexValidationMarker(key);

            // Inserts the value at the key into the collection, coalescing it with an empty
            // object, and assigns the result back to the collection variable.
            var updated = Utilities.OraCollectionExpressionBuilder.BuildCoalescedObjectInsert(
                    Sql.SingleNameExpr(collectionName),
                    OraCollectionHelper.BuildAssociativeKeyArg(key),
                    value);
            writeBack = Sf.AssignStat(Sql.SimpleName(collectionName), updated);
            return CollectionWriteBackOutcome.Built;
        }

        /// <summary>
        /// True when an integer-indexed key may fall outside its subtype's range. Positive with
        /// literal 0 gives true. Natural with -1 gives true. SignType with 1 gives false, and with
        /// 2 gives true. A literal that does not parse as an int also gives true.
        /// </summary>
        private static bool RequiresIntegerIndexValidationMarker(
            AssociativeObjectKey key)
        {
            if (!key.IsIntegerIndexed)
            {
                return false;
            }

            if (!key.IsLiteral)
            {
                // A variable cannot be statically classified here.
                return true;
            }

            if (!int.TryParse(
                    key.LiteralText,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out var integerValue))
            {
                return true;
            }

            // An index kind not listed here needs no marker.
            return key.IntegerIndexKind switch
            {
                AssociativeIntegerIndexKind.Natural => integerValue < 0,
                AssociativeIntegerIndexKind.Positive => integerValue <= 0,
                AssociativeIntegerIndexKind.SignType => integerValue < -1 || integerValue > 1,
                _ => false
            };
        }

        /// <summary>
        /// Copies the select and replaces each INTO clause with INTO of the scratch parameter. It
        /// keeps the start options, columns, other clauses, ORDER BY, offset and fetch.
        /// </summary>
        private static SqlSelect BuildSelectIntoTemp(
            SqlSelect select,
            SqlHostParameterName tempParameter)
        {
            var replacementClauses = new SequenceBuilder<SqlSelectBodyClause>();
            foreach (var clause in select.SelectBody.SelectBodyClauses)
            {
                if (clause is SqlInto)
                {
                    replacementClauses.Add(
                        Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(tempParameter))));
                }
                else
                {
                    replacementClauses.Add(clause);
                }
            }

            return Sql.Select(
                Sql.SelectBody(
                    select.SelectBody.StartOptions,
                    select.SelectBody.Columns,
                    replacementClauses.Build()),
                select.OrderBy.GetValueOrDefault(),
                select.ResultOffset.GetValueOrDefault(),
                select.FetchFirstClause.GetValueOrDefault());
        }
    }
}
