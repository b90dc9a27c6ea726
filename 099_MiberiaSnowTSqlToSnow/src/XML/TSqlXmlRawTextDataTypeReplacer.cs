using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Replaces the <c>XML</c> type with a string type in the declaration of a local variable
/// that is marked as holding raw XML text.
/// <para>
/// Applies only when migrating to scripting.
/// </para>
/// </summary>
[Export( "TSql->Snow", typeof( IExtensibleAstDelegate ) )]
public class TSqlXmlRawTextDataTypeReplacer : TSqlSingleReplaceAstDelegate<SqlDataType, SqlDataType, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.DataTypeReplacer;

    protected override bool IsApplicable( SqlDataType node, TSqlToSnowContext context )
    {
        // The parent walk finds the nearest enclosing local declaration, so an XML type nested
        // anywhere under a raw-text declaration is replaced, while parameter and column types are
        // left alone.
        return context.ShouldMigrateToSnowScript
            && node.Value == SqlType.Xml
            && context.GetParents().FirstOfType<TSqlLocalVariableDeclare>( context ) is { } declaration
            && TSqlDecorations.IsXmlVariableRawText( declaration, context.ItemInstance );
    }

    /// <summary>
    /// The replacement is a fresh node, so the original type's attributes are not carried over.
    /// </summary>
    protected override SqlDataType NewNode( SqlDataType node, TSqlToSnowContext ctx ) =>
        Sql.SimpleDataType( Sql.TypeAliasKeyword( SqlTypeAlias.String ) );
}
