using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Oracle RowId locator support: reading the locator alias attached to a cursor FOR loop, building the
    /// <c>LET</c> declaration of the locator variable, and building the locator predicate.
    /// </summary>
    public static class OraRowIdCursorLocatorBind
    {
        /// <summary>
        /// The alias on the current node wins; the original node is consulted only when the current
        /// node carries none.
        /// </summary>
        public static string? ReadAlias(ICompound? node, ICompound? originalNode, IDecorable? instance)
        {
            return OraDecorations.GetRowIdCursorLocatorAlias(node, instance)
                   ?? OraDecorations.GetRowIdCursorLocatorAlias(originalNode, instance);
        }

        /// <summary>
        /// Builds <c>LET sc_row_uid_loc UUID := &lt;loop_index&gt;.&lt;alias&gt;</c> for a cursor FOR loop that
        /// carries a RowId locator alias; returns <see langword="null"/> when no alias is attached.
        /// </summary>
        public static SqlLocalVariableDeclare? TryBuildLoopBindingDeclaration(OraPlCursorForLoop forLoop, OraToSnowContext ctx)
        {
            var alias = ReadAlias(forLoop, null, ctx.ItemInstance);
            if (string.IsNullOrEmpty(alias)) return null;

            var emit = SqlEmit.Instance;
            // A renamed loop index takes priority, because the binding must reference the name the
            // loop actually emits; otherwise the cursor name is used.
            var indexName = OraDecorations.GetLoopIndexRenameTo(forLoop, ctx.ItemInstance)
                            ?? forLoop.CursorName.GetName(NameFormat.Plain);
            var rowAccess = emit.MemberAccessExpr(emit.SingleNameExpr((SqlIdent)indexName),
                                                  emit.SimpleName((SqlIdent)alias));
            var assign = emit.AssignEqual(emit.AssignOperator(AssignOperators.ColonAssign));
            var assignment = emit.LocalVariableAssignExpression(assign, rowAccess);

            return emit.LocalVariableDeclare(
                emit.NameList(new[] { emit.SimpleName((SqlIdent)OraRowIdConversionUtils.LocatorBindVariableName) }),
                emit.DataTypeAttribute(OraRowIdConversionUtils.CreateUuidDataType()),
                assignment);
        }

        /// <summary>Builds <c>SC_ROW_UID = :sc_row_uid_loc</c>, the predicate that locates a row by its RowId locator.</summary>
        public static SqlExpr CreatePredicate()
        {
            var emit = SqlEmit.Instance;
            return emit.Eql(emit.SingleNameExpr((SqlIdent)OraRowIdConversionUtils.ScRowUidColumnName),
                            emit.HostParameterName(emit.SingleNameExpr((SqlIdent)OraRowIdConversionUtils.LocatorBindVariableName)));
        }
    }
}
