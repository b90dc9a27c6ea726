using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
   /// <summary>
   /// Stateless helpers for Oracle constant/variable analysis and Snowflake
   /// constant-decoration.
   /// </summary>
   public static class OraConstantsAndVariablesUtils
   {
      #region EXCEPTIONS

        public const string ProcedureExceptionName = "raise_application_error";
        public const string ExceptionCodeName = "_EXCEPTION_CODE_";

      #endregion

      /// <summary>
      /// Determines whether the given name resolves to an Oracle constant that is
      /// not declared inside the current procedure body.
      /// </summary>
      public static bool IsPackageConstant(SqlExprName node, IAnsiSymbolResolver symbolResolver, string packageName, string procedureName)
      {
         // A name counts as a package constant only when no procedure-local constant shadows it,
         // so the local check must run first.
         return !IsLocalConstant(node, symbolResolver, procedureName, packageName)
                  && symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(node.GetName(NameFormat.RemoveIdentifierQuotes))) is IOraConstantSymbol;
      }

      /// <summary>
      /// Records the constant as used in the current procedural source body.
      /// </summary>
      public static void AddConstantDecoration(SqlExprName node, OraPreprocessContext ctx, IdentifierConverter identifierConverter)
      {
         // The converted name is recorded together with the source name, so later steps can map
         // one to the other.
         string transformIdentifierName = identifierConverter.TransformIdentifierName(node, out _);

         Decorations.AddDecorationOfConstantsUsed(
            ctx.CurrentProceduralSourceBodyNode,
            ctx.ItemInstance,
            transformIdentifierName,
            node.GetName(NameFormat.RemoveIdentifierQuotes)
         );
      }

      /// <summary>
      /// Walks the package contents and records every constant declaration in
      /// <c>ctx.PackageConstantDictionary</c> (keyed by bare name and, when a
      /// package name is known, by the fully-qualified name too).
      /// </summary>
      public static void CollectPackageConstants(OraCreatePackage package, OraToSnowContext ctx)
      {
         // A package with no content adds nothing and leaves the dictionary unallocated.
         if (package?.PackageContent == null)
            return;

         // The dictionary is created once and then shared, so constants from several packages
         // accumulate in it; a later package with the same constant name overwrites the earlier
         // entry.
         ctx.PackageConstantDictionary ??= new Dictionary<string, OraPlConstantDeclaration>(StringComparer.OrdinalIgnoreCase);

         string packageName = package.PackageStart?.GetPackageName()?.GetName(NameFormat.RemoveIdentifierQuotes);

         foreach (var item in package.PackageContent)
         {
            if (item is SqlDeclarationItemWithSemiColon sqlDeclarationItem
                  && sqlDeclarationItem.Item is OraPlConstantDeclaration constantDeclaration)
            {
               // Store by simple name
               string constantName = constantDeclaration.ConstantName.GetName(NameFormat.ReplaceDoubleQuotesFromName);
               // Keys compare case-insensitively, and a repeated name within one package keeps the
               // last declaration.
               ctx.PackageConstantDictionary[constantName] = constantDeclaration;

               // Store by qualified name too
               if (!string.IsNullOrEmpty(packageName))
               {
                  // A second key such as PKG.C_MAX lets qualified references find the same
                  // declaration as the bare key C_MAX.
                  ctx.PackageConstantDictionary[$"{packageName}.{constantName}"] = constantDeclaration;
               }
            }
         }
      }

      /// <summary>
      /// True if the constant symbol's type is one of <c>TypesNeedCast</c>.
      /// </summary>
      public static bool IsConstantOfTypeTimeDateOrTimestamp(SqlExprName node, IAnsiSymbolResolver symbolResolver)
      {
         string constantName = node.GetName(NameFormat.RemoveIdentifierQuotes);
         var symbol = symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(constantName)) as OraConstantSymbol;

         var type = symbol?.Type;
         // A constant whose symbol is missing, is not an OraConstantSymbol, or has no type yields
         // false.
         return type != null && TypesNeedCast.Contains(type.Value);
      }

      #region INTERNAL HELPERS

        /// <summary>
        /// Returns true if the node is a single-name constant declared inside the
        /// current procedure body (requires <c>procedureName</c> non-empty).
        /// </summary>
        private static bool IsLocalConstant(SqlExprName node, IAnsiSymbolResolver symbolResolver, string procedureName, string packageName)
        {
            // Qualified names and calls with no procedure name never count as local.
            if (node is SqlSingleNameExpr && !string.IsNullOrEmpty(procedureName))
            {
                // Without a package name the bare name is the key; otherwise the key is
                // package.procedure.name, e.g. PKG.PROC.C_MAX for C_MAX inside PROC of PKG.
                string constKey = string.IsNullOrEmpty(packageName)
                    ? node.GetName(NameFormat.RemoveIdentifierQuotes)
                    : $"{packageName}.{procedureName}.{node.GetName(NameFormat.RemoveIdentifierQuotes)}";
                return symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(constKey)) is IOraConstantSymbol;
            }
            else
            {
                return false;
            }
        }

      #endregion

      #region OTHER CONSTS

        /// <summary>SqlType values checked by <c>IsConstantOfTypeTimeDateOrTimestamp</c>.</summary>
        private static readonly HashSet<SqlType> TypesNeedCast = new()
        {
            SqlType.Byteint,
            SqlType.Decimal,
            SqlType.Number
        };

      #endregion

   }
}
