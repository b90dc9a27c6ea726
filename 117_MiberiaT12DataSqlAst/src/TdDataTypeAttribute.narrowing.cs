/*
 * Binds every data-type attribute node to the TdLanguageServices singleton. It also declares the
 * two concrete attribute kinds, a default clause and a format, each marked with its own
 * column-option interface.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;

    public abstract partial class TdDataTypeAttribute : TdCompound, ISqlColumnDefinitionOption
    {
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
    }


    public partial class TdDefaultClauseAttribute : TdDataTypeAttribute, ISqlDefaultValueColumnOption
    {
    }

    public partial class TdFormatDataTypeAttribute : TdDataTypeAttribute, ISqlColumnFormatOption
    {
    }
}
