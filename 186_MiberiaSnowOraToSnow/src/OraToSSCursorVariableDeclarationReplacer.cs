/*
 * Replaces a PL/SQL variable declaration whose type the resolver identifies as a ref cursor with a
 * Snowflake RESULTSET declaration. The new declaration takes the first declared variable name plus
 * a suffix supplied by the cursor-variable utils. Children are skipped, so nothing inside the
 * original declaration is rewritten separately.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow
{
    // Converts Ora ref-cursor variable declarations into RESULTSET variable declarations.
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCursorVariableDeclarationReplacer 
        : OraToSSSingleReplaceAstDelegate<OraPlVariableDeclaration, ISqlDeclarationItem, OraToSnowContext>
    {
        private const string ResultsetDataTypeName = "RESULTSET";
        private readonly IOraCursorVariableUtils OraCursorVariableUtils;

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        [ImportingConstructor]
        public OraToSSCursorVariableDeclarationReplacer(
            [Import(AllowDefault=true)] IOraCursorVariableUtils oraCursorVariableUtils)
        {
            OraCursorVariableUtils = oraCursorVariableUtils;
        }

        /// <summary>
        /// The lambda lets the ref-cursor check look up type symbols through the current resolver;
        /// declarations that are not ref cursors are left to other delegates.
        /// </summary>
        protected override bool CustomIsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
            => OraRefCursorVariableDeclarationUtils.IsRefCursorVariable(
                node,
                key => context.SymbolResolver.GetSymbol(key));


        protected override void BeforeChildren(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // Children are skipped because the whole declaration, including its data type, is
            // replaced by a new node built only from the name.
            ctx.Visitor.SkipChildren();
        }

        protected override ISqlDeclarationItem NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // Only the first name is used; for example, unquoted cur_v becomes CUR_V before the
            // suffix is appended.
            var variableName = node.VariablesNames.Names.First.GetName(NameFormat.QuotedOrUpperCase);
            var variableSimpleName = Sql.SimpleName((SqlIdent)OraCursorVariableUtils.AddResultsetSuffix(variableName));

            return Sf.ResultsetDeclaration(variableSimpleName);
        }

        private string GetOriginalDataTypeName(OraPlVariableDeclaration node)
        {
            var dataType = node.DataType;


            if (dataType.Value is not OraPlDataTypeAttributeRef typeAttrRef ||
                typeAttrRef.DataType is not SqlUserDefinedType udt)
            {
                return string.Empty;
            }

            return udt.TypeName.GetName(NameFormat.QuotedOrUpperCase);
        }
    }
}
