/*
 * Rewrites an Oracle MERGE insert clause that supplies a whole record into an explicit VALUES list
 * with one expression per record field. NewNode asks GetRecordFields for the field names.
 * GetRecordFields finds the record's type either from a named value of record or row type, or from
 * a one-argument call on a collection, whose element type is then looked up. ResolveFieldNames
 * reads the names from a record type, from a cursor's query columns or from a member-name symbol.
 * Each field becomes a semi-structured access on the owner expression built by
 * GetRecordOwnerExpression.
 */
namespace Miberia.Snow.OraToSnow
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable;
    using Miberia.AnsiSql.SymbolTable.Interfaces;
    using Miberia.Common.Collections;
    using Miberia.Common.SymbolTable.Interfaces;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Ora.SymbolTable;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.SnowFlake.Sql.Ast;
    using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;
    using Miberia.Ora.SymbolTable.Interfaces;

    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSMergeInsertRecordBodyReplacer : OraToSSSingleReplaceAstDelegate<OraMergeInsertRecordBody, SqlMergeInsertValuesBody, OraToSnowContext>
    {
        /// <summary>
        /// Filter passed to IsType so that only record custom types and row-type accesses count as
        /// record values; a value of any other type falls through to the collection-call check.
        /// </summary>
        private static readonly Type[] RecordOrRowTypeSymbols = new[]
        {
            typeof(IOraRecordCustomTypeSymbol),
            typeof(OraRowTypeAccessSymbol)
        };

        protected override SqlMergeInsertValuesBody NewNode(OraMergeInsertRecordBody node, OraToSnowContext ctx)
        {
            ImmutableList<string> fieldNames = GetRecordFields(node.Expr, ctx);

            ArrayList<SqlExpr> exprs = new ArrayList<SqlExpr>();
            // Empty when neither lookup path yields field names; the VALUES list then holds one
            // NULL so it is not empty, and the attached issue comment shows the record's uppercase
            // name, or "Element" when it has none.
            if (fieldNames.Count == 0)
            {
                exprs.Add(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)));
                EwiProcessor.AddEwiDecoration(exprs[0], ctx, IssueName.RecordCollectionsDependency, CommentPos.Right, GetRecordDisplayName(node.Expr));
            }
            else
            {
                foreach (var field in fieldNames)
                {
                    exprs.Add(GetAccessExpressionForRecord(node.Expr, Sql.SimpleName(field), ctx));
                }
            }

            return Sql.MergeInsertValuesBody(true, exprs);
        }

        private ImmutableList<string> GetRecordFields(SqlExpr expr, OraToSnowContext ctx)
        {
            var valueName = OraRecordsUtils.GetValueName(expr);
            if (valueName != null && OraTypeSolver.Instance.IsType(valueName, key => ctx.SymbolResolver.GetSymbol(key), out ISqlSymbolType recordType, RecordOrRowTypeSymbols))
            {
                return ResolveFieldNames(recordType, ctx);
            }

            // Only a simply named call with exactly one argument, such as recs(i), is read as an
            // element of a collection; the call name is resolved as a collection type, and its
            // content type supplies the fields.
            if (expr is SqlFunctionExpr function && function.Name is SqlSingleNameExpr functionName && function.ArgumentList is { Arguments: { Count: 1 } })
            {
                var type = OraTypeSolver.Instance.GetType(functionName, key => ctx.SymbolResolver.GetSymbol(key), recursionContext: null) as ISqlCollectionCustomSymbolType;
                if (type?.ContentType is { } collectionContentType)
                {
                    var contentType = ctx.SymbolResolver.GetSymbol<ISymbol>(collectionContentType.Name) as ISqlSymbolType;
                    // The content type name is also passed as a fallback, so that
                    // ResolveFieldNames can look the name up again as a plain symbol, such as a
                    // cursor, when the cast to ISqlSymbolType gives null.
                    return ResolveFieldNames(contentType, ctx, collectionContentType.Name);
                }
            }

            return ImmutableList<string>.Empty;
        }

        private ImmutableList<string> ResolveFieldNames(ISqlSymbolType recordType, OraToSnowContext ctx, string cursorNameFallback = null)
        {
            if (recordType is IOraRecordCustomTypeSymbol recordCustomType)
            {
                return recordCustomType.TypeElementNameList;
            }

            // The reference chain is followed so that a type that refers to a cursor or a member
            // list still yields field names.
            var resolvedSymbol = (object)recordType ?? (cursorNameFallback is null ? null : ctx.SymbolResolver.GetSymbol<ISymbol>(cursorNameFallback));
            var potentialRecordType = OraCollectionHelper.ResolveOraReferenceChain(ctx.SymbolResolver, resolvedSymbol);

            if (potentialRecordType is ISqlCursorDeclareSymbol cursorSymbol && cursorSymbol.Query is { } query)
            {
                // Field order follows the column symbols of the cursor's query.
                return query.Symbols.OfType<IColumnSymbol>().Select(column => column.Name).ToImmutableList();
            }

            if (potentialRecordType is ISqlMemberNamesSymbol memberNameListSymbol)
            {
                return memberNameListSymbol.TypeElementNameList;
            }

            return ImmutableList<string>.Empty;
        }

        private string GetRecordDisplayName(SqlExpr expr)
        {
            var name = OraRecordsUtils.GetValueName(expr);
            return name?.GetName(NameFormat.Uppercase) ?? "Element";
        }

        private SfSemiStructuredAccessExpression GetAccessExpressionForRecord(SqlExpr owner, SqlSimpleName elementAccess, OraToSnowContext ctx)
        {
            var ownerExpr = GetRecordOwnerExpression(owner, ctx);
            // The field key is always uppercase, so a field emp_id is accessed as EMP_ID.
            var fieldName = Sql.SimpleName(elementAccess.GetName(NameFormat.Uppercase).ToUpperInvariant());
            return Sf.SemiStructuredAccessExpression(ownerExpr, fieldName);
        }

        private SqlExpr GetRecordOwnerExpression(SqlExpr owner, OraToSnowContext ctx)
        {
            // An associative-array element with no further component becomes GET(:array, key); any
            // other call is wrapped whole as a host parameter by the last return.
            if (owner is SqlFunctionExpr functionleExpr && OraCollectionHelper.TryGetAssociativeElementAccess(functionleExpr, ctx, out var associativeElementName, out var key, out var extraComponent) && extraComponent is null)
            {
                var keyArgument = OraCollectionHelper.BuildAssociativeKeyArg(key);
                var keyParameter = Sql.HostParameterName(functionleExpr.Name);
                return Sql.FunctionExpr(
                    Sql.SingleNameExpr("GET"),
                    Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        Sql.Argument(keyParameter),
                        Sql.Argument(keyArgument),
                    }));
            }

            // An owner that is already a host parameter is returned unchanged, so it is not
            // wrapped a second time.
            if (owner is SqlHostParameterName)
            {
                return owner;
            }

            return Sql.HostParameterName(owner);
        }
    }
}
