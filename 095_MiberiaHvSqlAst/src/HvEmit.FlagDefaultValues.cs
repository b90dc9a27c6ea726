/*
 * Declares HvEmit as an Emit subclass with one shared instance, plus the bool fields that the
 * public factories fall back to when a flag argument is null. Each field decides whether an
 * optional keyword or punctuator is created by default. A field holds false until assigned, so by
 * default those tokens are left out. The constructor also installs the factory that makes comma
 * separators.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit : Emit
    {
        //DropPartition
        private bool dropPartitionPurgeDefaultValue;
        //ForClause
        private bool forClauseAllDefaultValue;
        //AsSelectTableContent
        private bool asSelectTableContentAasDefaultValue;
        //DisableOption
        private bool disableOptionNovalidateDefaultValue;
        //ReferencialConstraintDefinition
        private bool referentialConstraintDefinitionCommaDefaultValue;
        //UniqueConstraintDefinition
        private bool uniqueConstraintDefinitionLparDefaultValue;
        private bool uniqueConstraintDefinitionRparDefaultValue;
        //ClusteredBy
        private bool clusteredByLparDefaultValue;
        private bool clusteredByRparDefaultValue;
        // CursorDeclare
        private bool cursorDeclareDeclareDefaultValue;
        private bool cursorDeclareForDefaultValue;
        //DescribeDatabase
        private bool describeDatabaseExtendedDefaultValue;
        //LoadData
        private bool loadDataLocalDefaultValue;
        private bool loadDataOverwriteDefaultValue;
        //ColumnDefinition
        private bool columnDefinitionColonDefaultValue;
        //LeftSemiOrAntiJoin
        private bool leftSemiOrAntiJoinLeftDefaultValue;
        //LocalVariableDeclare
        private bool localVariableDeclareConstantDefaultValue;
        //LocalVariableDeclareSingleLine
        private bool localVariableDeclareSingleLineAasDefaultValue;
        //LocalVariableSetParen
        private bool localVariableSetParenLparDefaultValue;
        private bool localVariableSetParenRparDefaultValue;
        private bool localVariableSetParenLpar2DefaultValue;
        private bool localVariableSetParenRpar2DefaultValue;
        //Stat
        private bool statSemicolonDefaultValue;
        //InsertIntoBody
        private bool insertIntoBodyTableDefaultValue;
        private bool insertIntoBodyIntoDefaultValue;

        /// <summary>
        /// The constructor is private, so outside code reaches the class through Instance. It sets
        /// the static NewSeparator delegate of SeparatorFactory&lt;SqlComma&gt; so that each call
        /// of the delegate builds a new comma through SqlEmit.Instance.Comma().
        /// </summary>
        [ExcludeFromCodeCoverage]
        private HvEmit()
        {
            SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();
        }

        /// <summary>
        /// Created by a static field initializer, so the separator delegate is installed when
        /// HvEmit's static fields are initialized.
        /// </summary>
        public static readonly HvEmit Instance = new HvEmit();
    }
}
