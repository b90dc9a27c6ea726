/*
 * Rewrites Oracle UPDATE statements that use SET ROW = record, or WHERE CURRENT OF, while
 * converting procedural code to Snowflake Scripting. IsApplicable first detects both forms and
 * stores its findings in the local context. For SET ROW it also resolves the target table and the
 * record's type, and gets back a disposition of Expand, MissingObject or Unsupported. NewNode then
 * reads that context. For Expand, it replaces the single ROW assignment with one column =
 * GET(:record, 'FIELD') element per target column. Forms it cannot rewrite get issue decorations,
 * and an unexpanded SET ROW statement is also commented out.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSUpdateStatementReplacer : OraToSSBaseReplaceAstDelegate<SqlUpdateStatement, SqlStat, OraToSnowContext, OraToSSUpdateStatementReplacerLocalContext>
    {
        /// <summary>
        /// Name of the local OBJECT variable declared when the record name is a quoted identifier;
        /// GET then reads from this copy instead of the quoted name.
        /// </summary>
        private const string SetRowCopyVariableName = "SC_SET_ROW";

        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.Highest; }
        }

        protected override bool IsApplicable(SqlUpdateStatement node, OraToSnowContext context, out OraToSSUpdateStatementReplacerLocalContext localCtx)
        {
            // The local context starts empty, so SetRow stays null unless a ROW operand is found
            // and analyzed below.
            localCtx = default(OraToSSUpdateStatementReplacerLocalContext);
            if (!context.ProceduralContext.To(ProceduralScope.ProceduralObjectKind.None, TargetLanguages.SnowScript))
            {
                return false;
            }

            // WHERE CURRENT OF counts only when OraRowIdCursorLocatorBind.ReadAlias returns null
            // for this statement; a non-null alias leaves the statement to other handling.
            localCtx.HasCurrentOf = HasWhereCurrentOf(node.UpdateOptions) &&
                OraRowIdCursorLocatorBind.ReadAlias(node, null, context.ItemInstance) == null;

            OraSetRowOperand operand;
            if (TryGetSetRowOperand(node, context, out operand))
            {
                localCtx.SetRow = AnalyzeSetRow(node, context, operand);
            }

            // Statements with neither a ROW assignment nor a counted CURRENT OF are left
            // unchanged.
            if (localCtx.SetRow == null && !localCtx.HasCurrentOf)
            {
                return false;
            }

            return true;
        }

        protected override SqlStat NewNode(SqlUpdateStatement node, OraToSnowContext ctx, ref OraToSSUpdateStatementReplacerLocalContext localCtx)
        {
            SqlStat result = node;
            // A CURRENT OF clause blocks the expansion even when the analysis said Expand. That
            // statement keeps its original SET ROW and is commented out further down.
            bool rewritten = localCtx.SetRow != null && localCtx.SetRow.Disposition == OraSetRowDisposition.Expand && !localCtx.HasCurrentOf;

            if (rewritten)
            {
                var declaration = localCtx.SetRow;
                string getArgument = declaration.Operand.Name;
                // The GET argument is built as a host parameter from this name, so a quoted name
                // is swapped for the copy variable that BuildQuotedRecordCopyBlock declares.
                if (declaration.Operand.IsQuoted)
                {
                    getArgument = SetRowCopyVariableName;
                }

                // Only the set clause is replaced; the null arguments pass nothing new for the
                // other parts of the copied UPDATE.
                var updateSqlNode = node.Copy(
                    null,
                    null,
                    BuildGetSetClause(getArgument, declaration.Mappings),
                    null,
                    ctx);

                if (declaration.Operand.IsQuoted)
                {
                    result = BuildQuotedRecordCopyBlock(declaration.Operand.Name, updateSqlNode);
                }
                else
                {
                    result = updateSqlNode;
                }
            }

            if (localCtx.HasCurrentOf)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.AssessmentChange_64);
            }

            // MissingObject is reported even when CURRENT OF is present, but the Unsupported
            // message is added only without CURRENT OF, because that case already carries the
            // CURRENT OF decoration.
            if (localCtx.SetRow != null && localCtx.SetRow.Disposition == OraSetRowDisposition.MissingObject)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.AssessmentChange_24, default, localCtx.SetRow.MissingObjectName);
            }
            else if (localCtx.SetRow != null &&
                localCtx.SetRow.Disposition == OraSetRowDisposition.Unsupported &&
                !localCtx.HasCurrentOf)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.AssessmentChange_243, default, "UPDATE ROW RECORD");
            }

            // Any SET ROW form that was not expanded is commented out in the output, whichever
            // decoration it received.
            if (localCtx.SetRow != null && !rewritten)
            {
                PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            }

            return result;
        }

        /// <summary>
        /// Builds one set element per mapping, in mapping order. For example, target columns ID and
        /// NAME mapped from record fields rec_id and rec_name on record r give ID = GET(:r,
        /// 'REC_ID'), NAME = GET(:r, 'REC_NAME'). The field name is upper-cased before it becomes
        /// the string literal.
        /// </summary>
        private SqlUpdateSetClause BuildGetSetClause(string recordName, IReadOnlyList<OraSetRowColumnMapping> mappings)
        {
            // The same record argument node is reused for every GET call in the loop.
            SqlExpr recordArgument = Sql.HostParameterName(Sql.SingleNameExpr(recordName));
            List<SqlUpdateSetElement> elements = new List<SqlUpdateSetElement>();

            foreach (var mapping in mappings)
            {
                SqlArgumentList getArgs = Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(recordArgument),
                    Sql.Argument(Sql.LiteralExpr(mapping.SourceName.ToUpper()))
                });

                SqlFunctionExpr valueExpr = Sql.FunctionExpr(Sql.SingleNameExpr("GET"), getArgs);
                elements.Add(Sql.UpdateSetExprElement(
                    Sql.Eql(Sql.SingleNameExpr(mapping.TargetName), valueExpr, null)));
            }

            return Sql.UpdateSetClause(elements);
        }

        /// <summary>
        /// Produces a compound statement with two steps in this order: first declare SC_SET_ROW as
        /// an OBJECT assigned from the quoted record with :=, then the rewritten UPDATE that reads
        /// from SC_SET_ROW.
        /// </summary>
        private SqlStat BuildQuotedRecordCopyBlock(string quotedRecordName, SqlUpdateStatement update)
        {
            SqlNameList variableName = Sql.NameList(new List<SqlName>
            {
                Sql.SimpleName(SetRowCopyVariableName)
            });

            SqlDataTypeAttribute dataType = Sql.DataTypeAttribute(Sf.ObjectType());
            SqlAssignEqual assign = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign));
            SqlLocalVariableAssignExpression assignedValue = Sql.LocalVariableAssignExpression(
                assign,
                Sql.SingleNameExpr(quotedRecordName));

            SqlLocalVariableDeclare declaration = Sql.LocalVariableDeclare(
                variableName,
                dataType,
                assignedValue);

            var statements = Zenletia.Common.AST.Sequence.Create<ISqlStatement>(
                new ISqlStatement[] {
                    Sf.Stat(Sf.InlineDeclaration(declaration), true),
                    Sf.Stat(update, true)
                });

            return Sf.CompoundStat(null, statements, null, null);
        }

        /// <summary>
        /// Matches only an UPDATE with exactly one set element of the form ROW = expression; any
        /// other set clause returns false and leaves SetRow null.
        /// </summary>
        private bool TryGetSetRowOperand(SqlUpdateStatement node, OraToSnowContext context, out OraSetRowOperand operand)
        {
            operand = default(OraSetRowOperand);
            var setClauses = node.SetClause.SetClauseList;
            if (setClauses.Count != 1)
            {
                return false;
            }

            SqlUpdateSetExprElement element = setClauses[0] as SqlUpdateSetExprElement;
            if (element == null)
            {
                return false;
            }

            SqlEql equal = element.Expr as SqlEql;
            if (equal == null || !IsUnquotedRowKeyword(equal.Left))
            {
                return false;
            }

            ISqlSymbolType referencedType;
            // The boolean result is ignored; only the resolved record or row type is kept, and it
            // may be null.
            OraRecordsUtils.IsExprRecordOrRowType(equal.Right, context.SymbolResolver, out referencedType);
            string recordName;
            bool quoted;
            // A plain name, or a host parameter that wraps a plain name, gives an operand with its
            // quoting recorded and a final constructor argument of true.
            if (TryGetSimpleRecordName(equal.Right, out recordName, out quoted))
            {
                operand = new OraSetRowOperand(recordName, quoted, referencedType, true);
                return true;
            }

            // Other right-hand sides still give an operand, with its name taken from the ISqlName
            // when one is found, else left empty. The final argument is false, so AnalyzeSetRow
            // returns Unsupported if the target table resolves, and MissingObject when it does
            // not.
            ISqlName sqlName = equal.Right as ISqlName;
            if (sqlName != null)
            {
                recordName = sqlName.GetName(NameFormat.CLASS);
            }
            else
            {
                SqlHostParameterName hostParameter = equal.Right as SqlHostParameterName;
                if (hostParameter != null)
                {
                    ISqlName hostName = hostParameter.Identifier as ISqlName;
                    if (hostName != null)
                    {
                        recordName = hostName.GetName(NameFormat.CLASS);
                    }
                }
            }

            operand = new OraSetRowOperand(recordName, false, referencedType, false);
            return true;
        }

        /// <summary>
        /// Resolves the UPDATE target and classifies the assignment. An empty target name or a view
        /// is Unsupported. An unknown table is MissingObject, naming that table. A table without
        /// record metadata, or an operand that cannot be bound, is Unsupported.
        /// </summary>
        private OraSetRowAnalysis AnalyzeSetRow(SqlUpdateStatement node, OraToSnowContext context, OraSetRowOperand operand)
        {
            string tableName = GetTargetTableName(node);
            ITableSymbol target = ResolveNamedSymbol<ITableSymbol>(tableName, context);
            if (target == null)
            {
                if (string.IsNullOrEmpty(tableName) || ResolveNamedSymbol<IViewSymbol>(tableName, context) != null)
                {
                    return OraSetRowAnalysis.Unsupported(operand);
                }
                return OraSetRowAnalysis.MissingObject(operand, tableName);
            }

            OraRecordMetadata targetMetadata;
            if (!operand.CanBind || !OraRecordMetadataResolver.TryGetTable(target, out targetMetadata) || targetMetadata == null)
            {
                return OraSetRowAnalysis.Unsupported(operand);
            }

            // For a row type, the referenced object must resolve to the same table as the target
            // (compared by Key). The mappings then pair each target column with itself.
            OraRowTypeAccessSymbol rowTypeAccess = operand.RecordType as OraRowTypeAccessSymbol;
            if (rowTypeAccess != null)
            {
                ITableSymbol source = ResolveNamedSymbol<ITableSymbol>(rowTypeAccess.ReferenceElement, context);
                if (source == null)
                {
                    if (ResolveNamedSymbol<IViewSymbol>(rowTypeAccess.ReferenceElement, context) != null)
                    {
                        return OraSetRowAnalysis.Unsupported(operand);
                    }
                    return OraSetRowAnalysis.MissingObject(operand, rowTypeAccess.ReferenceElement);
                }

                // A row type of a different table is Unsupported, even when its columns might line
                // up.
                if (!source.Key.Equals(target.Key))
                {
                    return OraSetRowAnalysis.Unsupported(operand);
                }

                return OraSetRowAnalysis.Expand(operand, BuildMappings(targetMetadata, targetMetadata));
            }

            IOraRecordCustomTypeSymbol customType = operand.RecordType as IOraRecordCustomTypeSymbol;
            OraRecordMetadata sourceMetadata;
            // A custom record type must have metadata that is positionally compatible with the
            // target table; otherwise the statement is Unsupported.
            if (customType == null || !OraRecordMetadataResolver.TryGetRecord(customType, context.SymbolResolver, out sourceMetadata) ||
                sourceMetadata == null ||
                !OraRecordMetadataResolver.ArePositionallyCompatible(targetMetadata, sourceMetadata))
            {
                return OraSetRowAnalysis.Unsupported(operand);
            }

            return OraSetRowAnalysis.Expand(operand, BuildMappings(targetMetadata, sourceMetadata));
        }

        /// <summary>
        /// Pairs members by position and loops over target.Count, so it relies on the caller
        /// ensuring the source has at least as many members. The row type path passes the same
        /// metadata twice, and the record path checks positional compatibility first.
        /// </summary>
        private static IReadOnlyList<OraSetRowColumnMapping> BuildMappings(OraRecordMetadata target, OraRecordMetadata source)
        {
            List<OraSetRowColumnMapping> mappings = new List<OraSetRowColumnMapping>();
            for (int i = 0; i < target.Count; i++)
            {
                mappings.Add(new OraSetRowColumnMapping(target.Members[i].Name, source.Members[i].Name));
            }
            return mappings;
        }

        /// <summary>
        /// A quoted "ROW" is rejected, so only the unquoted keyword, compared without regard to
        /// case, marks the row form.
        /// </summary>
        private static bool IsUnquotedRowKeyword(SqlExpr left)
        {
            SqlSingleNameExpr name = left as SqlSingleNameExpr;
            if (name == null)
            {
                return false;
            }

            if (IsQuotedIdent(name))
            {
                return false;
            }

            return string.Equals(
                name.GetName(NameFormat.CLASS),
                Keyword.Row.ToText(),
                System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Accepts a single name or a host parameter over a single name. On failure the outputs
        /// stay empty and false, so TryGetSetRowOperand can overwrite them.
        /// </summary>
        private static bool TryGetSimpleRecordName(SqlExpr right, out string recordName, out bool isQuoted)
        {
            recordName = string.Empty;
            isQuoted = false;

            SqlSingleNameExpr name = right as SqlSingleNameExpr;
            if (name != null)
            {
                recordName = name.GetName(NameFormat.CLASS);
                isQuoted = IsQuotedIdent(name);
                return true;
            }

            SqlHostParameterName hostParameter = right as SqlHostParameterName;
            if (hostParameter != null)
            {
                SqlSingleNameExpr hostName = hostParameter.Identifier as SqlSingleNameExpr;
                if (hostName != null)
                {
                    recordName = hostName.GetName(NameFormat.CLASS);
                    isQuoted = IsQuotedIdent(hostName);
                    return true;
                }
            }

            return false;
        }

        private static bool IsQuotedIdent(SqlSingleNameExpr node)
        {
            // A name counts as quoted when its CLASS-format text both starts and ends with a
            // double quote.
            return CommonUtils.StartsAndEndsWithDoubleQuotes(node.GetName(NameFormat.CLASS));
        }

        private string GetTargetTableName(SqlUpdateStatement node)
        {
            // Only the first target table is read, and only when it is a plain target name;
            // anything else gives an empty string, which AnalyzeSetRow treats as Unsupported.
            SqlUpdateTargetName targetName = node.TargetTable.First as SqlUpdateTargetName;
            if (targetName != null)
            {
                return targetName.GetName().GetName(NameFormat.CLASS);
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks the name up as written first. If that fails and the name is unqualified, it
        /// retries with the current implicit schema, so EMP under schema HR becomes HR.EMP. An
        /// empty name returns null without a lookup.
        /// </summary>
        private TSymbol ResolveNamedSymbol<TSymbol>(string name, OraToSnowContext context)
            where TSymbol : class, ISymbol
        {
            if (string.IsNullOrEmpty(name))
            {
                return default(TSymbol);
            }

            TSymbol resolved = context.SymbolResolver.GetSymbol<TSymbol>(name);
            if (resolved != null)
            {
                return resolved;
            }

            // A dotted name is already qualified, so it gets no schema prefix and returns null.
            if (string.IsNullOrEmpty(context.CurrentImplicitSchema) || name.Contains('.'))
            {
                return default(TSymbol);
            }

            return context.SymbolResolver.GetSymbol<TSymbol>(context.CurrentImplicitSchema + "." + name);
        }

        /// <summary>
        /// Scans every update option and returns true at the first WHERE option whose condition is
        /// a CURRENT OF.
        /// </summary>
        private bool HasWhereCurrentOf(Zenletia.Common.AST.Sequence<SqlUpdateOption> updateOptions)
        {
            foreach (SqlUpdateOption option in updateOptions)
            {
                SqlUpdateWhereOption whereOption = option as SqlUpdateWhereOption;
                if (whereOption != null && whereOption.WhereClause.Condition is SqlCurrentOf)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
