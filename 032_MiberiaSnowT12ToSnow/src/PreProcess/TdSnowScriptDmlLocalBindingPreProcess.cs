/*
 * Marks names inside a procedure that must be bound as script locals in DML. Names are collected
 * in one pass over the whole procedure, then marked in a second pass. A declared local or
 * parameter is marked inside any DML that references a DBC columns catalog object. A parameter is
 * also marked anywhere inside an INSERT. Character-typed names also get a character decoration.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSnowScriptDmlLocalBindingPreProcess
        : BaseSearchAstDelegate<Miberia.AnsiSql.AST.SqlCreateProcedure, T12PreProcessContext>
    {
        /// <summary>
        /// Collecting happens before marking, so a name declared anywhere in the procedure counts
        /// for all uses, wherever they appear.
        /// </summary>
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlCreateProcedure node, T12PreProcessContext ctx)
        {
            // All three sets ignore case, so a name declared as Total matches TOTAL.
            var bindingNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            var parameterNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            var characterNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            CollectBindingNames(node, bindingNames, parameterNames, characterNames);
            MarkDmlLocalBindings(node, bindingNames, parameterNames, characterNames, ctx.ItemInstance);
        }

        private static void CollectBindingNames(
            Compound node,
            HashSet<string> bindingNames,
            HashSet<string> parameterNames,
            HashSet<string> characterNames)
        {
            if (node is Miberia.AnsiSql.AST.SqlLocalVariableDeclare declare)
            {
                // A declare with no data type is never treated as character.
                var isCharacter = declare.DataType.HasValue && IsCharacterType(declare.DataType.Value);
                foreach (Miberia.AnsiSql.AST.SqlName name in declare.VariablesNames.Names)
                {
                    var normalizedName = name.GetName(Miberia.AnsiSql.AST.NameFormat.FullName);
                    bindingNames.Add(normalizedName);
                    if (isCharacter)
                    {
                        characterNames.Add(normalizedName);
                    }
                }
            }
            else if (node is Miberia.AnsiSql.AST.SqlParameterDeclaration parameter)
            {
                // A parameter is added to both the binding set and the parameter set. A local
                // variable goes only into the binding set.
                var normalizedName = parameter.GetParameterName();
                bindingNames.Add(normalizedName);
                parameterNames.Add(normalizedName);
                if (IsCharacterType(parameter.GetParameterType()))
                {
                    characterNames.Add(normalizedName);
                }
            }

            // The walk enters every child, including nested blocks, so names are collected without
            // regard to the block they are declared in.
            foreach (var child in node.Children())
            {
                CollectBindingNames(child, bindingNames, parameterNames, characterNames);
            }
        }

        private static void MarkDmlLocalBindings(
            Compound node,
            HashSet<string> bindingNames,
            HashSet<string> parameterNames,
            HashSet<string> characterNames,
            IDecorable instance,
            bool insideColumnsCatalogDml = false,
            bool insideInsert = false)
        {
            // Once a DML node references the catalog, every node below it inherits the flag. The
            // catalog search is skipped when the flag is already set.
            var containsColumnsCatalogDml = insideColumnsCatalogDml ||
                (node is Miberia.AnsiSql.AST.ISqlDml && ContainsColumnsCatalogObject(node));
            // Like the catalog flag, the INSERT scope passes down to every node below the INSERT.
            var isInsertScope = insideInsert || node is Miberia.AnsiSql.AST.SqlInsertStatement;

            if (node is Miberia.AnsiSql.AST.SqlSingleNameExpr singleName)
            {
                var normalizedName = singleName.GetName(Miberia.AnsiSql.AST.NameFormat.FullName);
                // Locals need catalog DML, while parameters qualify through either rule. A
                // parameter inside an INSERT is marked even without a catalog reference.
                var isDmlBinding = containsColumnsCatalogDml && bindingNames.Contains(normalizedName);
                var isParameterBinding = isInsertScope && parameterNames.Contains(normalizedName);
                if (isDmlBinding || isParameterBinding)
                {
                    TdDecorations.SetSnowScriptDmlLocalBinding(singleName, instance);
                    // Checked only after the name qualifies, so a character-typed name outside
                    // both scopes gets no decoration.
                    if (characterNames.Contains(normalizedName))
                    {
                        TdDecorations.SetSnowScriptCharacterLocal(singleName, instance);
                    }
                }
            }

            // A name written with ':' is bound already.
            foreach (var child in node.Children().Where(child => child is not Miberia.AnsiSql.AST.SqlHostParameterName))
            {
                MarkDmlLocalBindings(
                    child,
                    bindingNames,
                    parameterNames,
                    characterNames,
                    instance,
                    containsColumnsCatalogDml,
                    isInsertScope);
            }
        }

        /// <summary>
        /// Used for local declares, where the type comes as an attribute. A data-type attribute is
        /// the only form that can count.
        /// </summary>
        private static bool IsCharacterType(Miberia.AnsiSql.AST.SqlTypeAttribute typeAttribute)
        {
            return typeAttribute is Miberia.AnsiSql.AST.SqlDataTypeAttribute dataType &&
                dataType.DataType.Value is Miberia.AnsiSql.AST.SqlType.Char
                or Miberia.AnsiSql.AST.SqlType.Character
                or Miberia.AnsiSql.AST.SqlType.Clob
                or Miberia.AnsiSql.AST.SqlType.Varchar
                or Miberia.AnsiSql.AST.SqlType.Text
                or Miberia.AnsiSql.AST.SqlType.NChar
                or Miberia.AnsiSql.AST.SqlType.NVarchar;
        }

        /// <summary>
        /// Used for parameter types. Both overloads accept the same seven character types.
        /// </summary>
        private static bool IsCharacterType(Miberia.AnsiSql.AST.ISqlDataType dataType)
        {
            return dataType is Miberia.AnsiSql.AST.SqlDataType columnDataType &&
                columnDataType.Value is Miberia.AnsiSql.AST.SqlType.Char
                or Miberia.AnsiSql.AST.SqlType.Character
                or Miberia.AnsiSql.AST.SqlType.Clob
                or Miberia.AnsiSql.AST.SqlType.Varchar
                or Miberia.AnsiSql.AST.SqlType.Text
                or Miberia.AnsiSql.AST.SqlType.NChar
                or Miberia.AnsiSql.AST.SqlType.NVarchar;
        }

        private static bool ContainsColumnsCatalogObject(Compound node)
        {
            if (node is Miberia.AnsiSql.AST.ISqlName name)
            {
                // Requires exactly two dot-separated parts with DBC first. For example, DBC.X
                // passes its second part X on to the mapping check, while a three-part name never
                // matches.
                var parts = name.GetName(Miberia.AnsiSql.AST.NameFormat.FullName).Split('.');
                if (parts.Length == 2 &&
                    parts[0].Equals("DBC", System.StringComparison.OrdinalIgnoreCase) &&
                    TdColumnsCatalogFieldMapping.IsColumnsCatalogObject(parts[1]))
                {
                    return true;
                }
            }

            // Searches depth-first and stops at the first match anywhere below the node.
            foreach (var child in node.Children())
            {
                if (ContainsColumnsCatalogObject(child))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
