/*
 * Leaves unsupported column option keywords in place and adds a NotSupported_ColumnOptionKeyword
 * EWI to the left of each one. ROWGUIDCOL and FILESTREAM are flagged only when they are not
 * removable, and SPARSE is never flagged.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlNotSupportedColumnOptionKeywordReplacer
    : TSqlSingleReplaceAstDelegate<TSqlColumnOptionKeyword, ISqlColumnDefinitionOption, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        TSqlColumnOptionKeyword node,
        TSqlToSnowContext context)
 
    {
        // Each case is the complement of a removal replacer: removable ROWGUIDCOL and FILESTREAM,
        // and every SPARSE, are handled by their own delegates. Any other keyword kind is always
        // flagged.
        return node.Keyword.Kind switch
        {
            Keyword.Rowguidcol => !TSqlDecorations.IsRemovableRowGuidCol(node, context.ItemInstance),
            Keyword.Filestream => !TSqlDecorations.IsRemovableFilestreamColumnOption(node, context.ItemInstance),
            Keyword.Sparse => false,
            _ => true,
        };
    }

    protected override ISqlColumnDefinitionOption NewNode(
        TSqlColumnOptionKeyword node,
        TSqlToSnowContext ctx)
    {
        TSqlColumnOptionKeyword tSqlShowplanTagDefinition
 = node;
        // The EWI argument is the keyword text in upper case plus a suffix; a keyword written as
        // rowguidcol gives "ROWGUIDCOL COLUMN OPTION".
        EwiProcessor.AddEwiDecoration(tSqlShowplanTagDefinition
 , ctx
 , IssueName.NotSupported_ColumnOptionKeyword
 , CommentPos.Left
 , [node.Keyword.Text.ToUpper() + " COLUMN OPTION"]);

        // The same node object is returned, so the keyword stays in the output with the decoration
        // attached.
        return tSqlShowplanTagDefinition
;
    }
}
