/*
 * Finds equality comparisons that pair a ROWID locator with a collection element and wraps the
 * element side with OraRowIdConversionUtils.WrapAsUuid. IsApplicable and NewNode both call
 * TryGetSides, which tests each ordering of the operands. NewNode leaves elements already wrapped
 * in TO_UUID unchanged and uses the locator's reference to choose which operand to replace.
 * Nothing applies unless the injected conversion service enables ROWID conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow
{
   /// <summary>
   ///  Converts ROWID comparisons with collection members (MIN(...), table(i).col, :arr(i)) by wrapping
   ///  the collection side as a UUID.
   ///   </summary>
   [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
   public class OraRowIdCollectionEqualityReplacer : OraSingleReplaceAstDelegate<SqlEql, SqlEql, OraToSnowContext>
   {
      
      /// <summary>
      /// Calls to these functions are treated as conversions, not collection reads, so a ROWID
      /// compared with CAST(...) or TO_UUID(...) is not matched. Lookups ignore case.
      /// </summary>
      private static readonly HashSet<string> NonCollectionFunctions = new(StringComparer.OrdinalIgnoreCase)
      {
         "CHARTOROWID",
         "ROWIDTOCHAR",
         "TO_UUID",
         "TO_VARCHAR",
         "GET",
         "CAST",
      };

      private readonly OraConversionService conversionService;
      
      [ImportingConstructor]
      public OraRowIdCollectionEqualityReplacer(OraConversionService conversionService) { this.conversionService = conversionService; }
      public override PriorityLevel SCPriority => PriorityLevel.Low;

      protected override bool IsApplicable(SqlEql node, OraToSnowContext context)
      { // Applicable when either side is a ROWID locator and the other side is a collection element.
         return conversionService.EnableRowIdConversion && TryGetSides(node, out _, out _);
      }

      protected override SqlEql NewNode(SqlEql node, OraToSnowContext ctx)
      {
	      // The side check is repeated here. When the sides no longer match, the original node is
	      // returned unchanged.
	      if (!TryGetSides(node, out var locator, out var collectionElement))
            return node;
         // Prevents double wrapping such as TO_UUID(TO_UUID(x)).
         if (IsAlreadyUuidWrapped(collectionElement))
            return node;
         var newRight = OraRowIdConversionUtils.WrapAsUuid(collectionElement);
         // A reference comparison with the unwrapped left operand identifies the locator. If the
         // locator is on the left, the right operand is replaced; otherwise the left one is.
         return ReferenceEquals(locator, node.Left.GetSingleInnerExpr())
            ? node.Copy(null, null, newRight, ctx)
            : node.Copy(newRight, null, null, ctx);
      }

      private static bool TryGetSides(SqlEql node, out SqlExpr? locator, out SqlExpr? collectionElement)
      {
         SqlExpr left = node.Left.GetSingleInnerExpr();
         SqlExpr right = node.Right.GetSingleInnerExpr();

         // The left-locator ordering is tried first, so when both orderings qualify, the left
         // operand is taken as the locator.
         if (IsLocatorSide(left) && IsCollectionElement(right))
         {
            locator = left;
            collectionElement = right;
            return true;
         }
         if (IsLocatorSide(right) && IsCollectionElement(left))
         {
            locator = right;
            collectionElement = left;
            return true;
         }
         // On failure the out values still receive the raw operands; callers discard them.
         locator = left; 
         collectionElement = right; 
         return false;
      }

      private static bool IsLocatorSide(SqlExpr expr)
			=> OraRowIdConversionUtils.IsScRowUidExpr(expr)                                            // rowid node already converted
			|| OraRowIdTransformationUtils.IsRowIdExpr(expr)                                           // Oracle-side rowid, not converted yet
			;

      private static bool IsCollectionElement(SqlExpr expr)
      {
			// Only host parameters whose identifier is an array access count; a plain :x does not.
			if (expr is SqlHostParameterName { Identifier: SqlArrayAccess } hpn) // :arr(i) host parameter
				return true;
			if (expr is SqlArrayAccess || expr is SfSemiStructuredAccessExpression) // arr(i) or tbl(i).col
				return true;
			// Any function outside NonCollectionFunctions counts, so MIN(col) matches while
			// CHARTOROWID(col) does not.
			if (expr is SqlFunctionExpr f) // MIN(col)/MAX(col)/etc.
				return
					!NonCollectionFunctions.Contains(
						f.GetFunctionName());
			return false;
      }

      private static bool IsAlreadyUuidWrapped(SqlExpr expr) => expr is SqlFunctionExpr
		{ Name: ISqlName
			{ } name, }
		&& string.Equals(name.GetName(), "TO_UUID", StringComparison.OrdinalIgnoreCase);
   }
}
