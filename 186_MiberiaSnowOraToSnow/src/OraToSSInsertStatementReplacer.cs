/*
 * Rewrites an INSERT ... VALUES statement into INSERT ... SELECT when its values refer to records,
 * FOR loop cursor records, collection elements or user-defined function calls. CustomIsApplicable
 * decides whether the node is rewritten. EnterNode first marks record member accesses so that
 * other transformations leave them alone. NewNode then builds the SELECT list. It does this in one
 * of two ways: it expands a single whole-record value into one semi-structured access per field,
 * or it rewrites each value that is a field access and drops DEFAULT items together with their
 * columns. Cursor FOR loop frames in the context are updated as a side effect, gaining a record
 * object name and the fields read from it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using MSSQL_AST = Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using Miberia.Snow.Common.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
	/// <summary>
	/// Verify record. 
	/// 
	/// Replace record by records fields. Get record fields and create the access expression for each one it is even possible to recurse. 
	/// Create QueryExpression.
	/// </summary>
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSInsertStatementReplacer : OraToSSSingleReplaceAstDelegate<SqlInsertValuesConstructor, SqlInsertValuesSubQuery, OraToSnowContext>
	{
		/// <summary>
		/// Appended to "sc_" and the frame's record name to request a variable name for the cursor
		/// loop record object.
		/// </summary>
		private const string CursorForLoopRecordObjectSuffix = "_record";

		/// <summary>
		/// The interval-seconds decoration alone is enough to apply; otherwise any single value can
		/// qualify, and the user-defined function case is checked last.
		/// </summary>
		protected override bool CustomIsApplicable(SqlInsertValuesConstructor node, OraToSnowContext context)
		{
			if (OraDecorations.IsIntervalSecondsTextInValues(node, context.ItemInstance))
				return true;

			return node.TableValueConstructor.Any(value =>
			{
				var name = OraRecordsUtils.GetValueName(value);
				// A value naming the FOR loop iterator in the context makes the VALUES list
				// applicable.
				return IsRecordSymbol(name, context) || (name != null && !string.IsNullOrEmpty(context.ForLoopIteratorName) && SnowflakeIdentifierComparer.Instance.Equals(context.ForLoopIteratorName, name.GetName(NameFormat.Id))) || IsCollectionElementAccess(value, context);
			})
				|| IsUserDefinedFunctionCallInSingleRowValues(node, context);
		}

		/// <summary>
		/// Detects a single-table <c>INSERT ... VALUES (...)</c> without a returning clause whose
		/// values invoke a user-defined function.
		/// </summary>
		private static bool IsUserDefinedFunctionCallInSingleRowValues(SqlInsertValuesConstructor node, OraToSnowContext context)
		{
			// A multi-table insert ancestor, an Oracle RETURNING clause or being inside the FORALL
			// error logging handler excludes this case before any function lookup is done.
			if (!IsSingleTableInsert(context) ||
				(node is MSSQL_AST.OraInsertValuesConstructor oraInsert && oraInsert.ReturningClause.HasValue) ||
				context.InForAllErrorLoggingHandler)
				return false;

			var values = node.TableValueConstructor;

			if (!OraDecorations.ContainsUserDefinedFunction(node, context.ItemInstance))
				return false;

			// DEFAULT values are allowed only when every value has its own column, because
			// LeaveOutDefaultItems can then drop each DEFAULT together with its column.
			return !values.Any(IsDefaultKeyword) || HasOneColumnPerValue(node);
		}

		private static bool IsSingleTableInsert(OraToSnowContext context)
		{
			return !context.GetParents().HasOfType<MSSQL_AST.OraMutiTableInsertValue>(context);
		}

		private static bool IsDefaultKeyword(SqlExpr value)
		{
			return value is SqlDefaultKeywordExpr;
		}

		private static bool HasOneColumnPerValue(SqlInsertValuesConstructor node)
		{
			var columnList = node.ColumnList;

			return columnList.HasValue && columnList.Value.ColumnList.Count == node.TableValueConstructor.Count;
		}

		private bool IsCollectionElementAccess(SqlExpr value, OraToSnowContext context)
		{
			// Matches both a bare call such as c(i) and a field read on a call such as c(i).f,
			// checking in both cases the function's name as the collection.
			var function = value is SqlMemberAccessExpr memberAccess
				? memberAccess.Owner as SqlFunctionExpr
				: value as SqlFunctionExpr;
			if (function == null)
				return false;

			var collectionName = function.Name;
			// Cookie-table typed names count as collections before any type resolution. Reads of
			// the FORALL reject collection inside its handler are excluded even if they would
			// resolve as collections.
			if (OraCookieTableUsageUtils.IsCookieTableTyped(collectionName, context))
				return true;
			if (IsForAllRejectFieldRead(collectionName, context))
				return false;
			string type = OraTypeSolver.Instance.GetType(collectionName, key => context.SymbolResolver.GetSymbol(key))?.Name;
			return !string.IsNullOrEmpty(type) && OraCollectionHelper.IsCollection(context.SymbolResolver, type);
		}

		private static bool IsForAllRejectFieldRead(SqlExpr collectionName, OraToSnowContext context)
		{
			// The collection of the active FORALL pattern takes precedence over the error-logging
			// collection name; with neither, or outside the handler, nothing counts as a reject
			// read.
			string rejectCollection = context.ForAllPattern?.CollectionName ?? context.ForAllErrorLoggingCollectionName;
			if (!context.InForAllErrorLoggingHandler || string.IsNullOrEmpty(rejectCollection))
				return false;

			return collectionName is ISqlName collectionIdentifier &&
				SnowflakeIdentifierComparer.Instance.Equals(collectionIdentifier.GetName(NameFormat.Id), rejectCollection);
		}

		protected override void EnterNode(SqlInsertValuesConstructor node, OraToSnowContext ctx)
		{
			// Only member accesses whose owner is a record, a row type or the FOR loop iterator
			// are marked, so that their owner.field form survives until NewNode rewrites them.
			foreach (var value in node.TableValueConstructor)
			{
				if (value is SqlMemberAccessExpr record && record.Owner is ISqlName ownerName && ValidateRecord(ctx, ownerName))
				{
					OraDecorations.SetDecorationAvoidMemberAccessTransformation(record, ctx.ItemInstance);
				}
			}
			base.EnterNode(node, ctx);
		}

		protected override SqlInsertValuesSubQuery NewNode(SqlInsertValuesConstructor node, OraToSnowContext ctx)
		{
			var items = new ArrayList<SqlExpr>();
			var values = node.TableValueConstructor;
			// Only these two symbol kinds trigger whole-record unpacking; GetRecordFields and
			// GetRecordName handle exactly these kinds.
			var recordTypes = new Type[] { typeof(IOraRecordCustomTypeSymbol), typeof(OraRowTypeAccessSymbol) };

			var record = OraRecordsUtils.GetValueName(values[0]);
			var unpackedRecord = false;
			var columns = node.ColumnList;

			// Unpacking happens only when VALUES holds exactly one item that resolves to a record
			// type; otherwise items are handled one by one.
			if (values.Count == 1 && record != null && OraTypeSolver.Instance.IsType(record, key => ctx.SymbolResolver.GetSymbol(key), out var recordType, recordTypes))
			{
				unpackedRecord = ReplaceInsertRecordByItsFields(node, ctx, items, values, recordType);
			}
			else
			{
				ReplaceRecordFieldsAccess(ctx, items, values);
				var lessColumns = LeaveOutDefaultItems(node, items);
				if (lessColumns != null)
					columns = lessColumns;
			}

			var selectBody = Sf.SelectBody(null, items, null);
			var sqlSelect = Sql.Select(selectBody, null, null, null, default(Comments));
			// The flag is true only when the fields came from the assignment decoration rather
			// than the record type, and this SELECT is then flagged with the With issue.
			if (unpackedRecord)
				EwiProcessor.AddEwiDecoration(sqlSelect, ctx, IssueName.With, CommentPos.Above);

			// When the column list was shortened for DEFAULT items, the shortened list replaces
			// the original here.
			return Sql.InsertValuesSubQuery(sqlSelect, columns.HasValue ? columns.Value : null, null, null);
		}

		private static SqlInsertColumnList LeaveOutDefaultItems(SqlInsertValuesConstructor node, ArrayList<SqlExpr> items)
		{
			// Returns null, leaving items and columns untouched, unless the column and item counts
			// match the value count and some, but not all, items are DEFAULT.
			if (!HasOneColumnPerValue(node) || items.Count != node.TableValueConstructor.Count || !items.Any(IsDefaultKeyword) || items.All(IsDefaultKeyword))
				return null;

			var remainingColumns = new List<SqlExpr>();
			var columns = node.ColumnList.Value.ColumnList;
			// Walking backwards lets RemoveAt run without shifting indexes still to be visited,
			// and Insert(0) keeps the column order. For columns (A,B,C) and items (1,DEFAULT,3),
			// the result is items (1,3) and columns (A,C).
			for (int i = items.Count - 1; i >= 0; i--)
			{
				if (IsDefaultKeyword(items[i]))
				{
					items.RemoveAt(i);
					continue;
				}
				remainingColumns.Insert(0, columns[i]);
			}
			return Sql.InsertColumnList(Sequence.Create<SqlExpr, SqlComma>(remainingColumns));
		}

		private static string GetRecordName(ISqlSymbolType recordType)
		{
			// Used as the name in the RecordUnpack issue when the type is neither of the two
			// record kinds.
			var recordName = "Element";

			if (recordType is IOraRecordCustomTypeSymbol recordProcedureParam)
				recordName = recordProcedureParam.Name;
			else if (recordType is OraRowTypeAccessSymbol rowTypeAccess)
				recordName = rowTypeAccess.Name;
			return recordName;
		}

		/// <summary>
		/// Verifies if the record is used in the statement. <br/>
		/// The record members are used instead.
		/// </summary>
		private static bool ValidateRecord(OraToSnowContext ctx, ISqlName ownerName)
		{
			// The FOR loop iterator counts as a record even when symbol resolution does not
			// classify it as one.
			return OraRecordsUtils.IsExprRecordOrRowType(ownerName, ctx.SymbolResolver, out _)
				|| SnowflakeIdentifierComparer.Instance.Equals(
					ctx.ForLoopIteratorName,
					ownerName.GetName(NameFormat.Id));
		}

		private bool IsRecordSymbol(ISqlName name, OraToSnowContext context) => name != null &&
			OraRecordsUtils.IsExprRecordOrRowType(name, context.SymbolResolver, out _);

		private bool ReplaceInsertRecordByItsFields(SqlInsertValuesConstructor node, OraToSnowContext ctx, ArrayList<SqlExpr> columns, Sequence<SqlExpr, SqlComma> values, ISqlSymbolType recordType)
		{
			var recordFields = GetRecordFields(recordType, ctx);
			var packageWasUsed = false;
			// When the type yields no field names, field names recorded by earlier assignments to
			// the record are used instead.
			if (recordFields.Count == 0)
			{
				var fieldsFromParent = OraDecorations.GetDecorationRecordFieldsFromAssignments(node, ctx.ItemInstance);
				if (fieldsFromParent != null && fieldsFromParent.Count > 0)
				{
					recordFields = fieldsFromParent.ToImmutableList();
					packageWasUsed = true;
				}
			}
			if (recordFields.Count != 0)
			{
				for (int recordFieldIndex = 0; recordFieldIndex < recordFields.Count; recordFieldIndex++)
				{
					// Each field becomes an access on the single VALUES item with the upper-cased
					// field name, so a record with fields id and name produces two SELECT items.
					columns.Add(GetAccessExpressionForRecord(values[0], Sql.SimpleName(recordFields[recordFieldIndex].ToUpperInvariant())));
				}
				return packageWasUsed;
			}

			// With no fields from either source, a single NULL carrying the RecordUnpack issue
			// takes the record's place.
			var recordName = GetRecordName(recordType);
			var literal = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
			EwiProcessor.AddEwiDecoration(literal, ctx, IssueName.RecordUnpack, CommentPos.Below, recordName);
			columns.Add(literal);

			return false;
		}

		private void ReplaceRecordFieldsAccess(OraToSnowContext ctx, ArrayList<SqlExpr> columns, Sequence<SqlExpr, SqlComma> values)
		{
			for (var i = 0; i < values.Count; i++)
			{
				if (values[i] is SqlMemberAccessExpr { Owner: ISqlName ownerName, Member: var elementAccess } memberAccessExpr &&
					ValidateRecord(ctx, ownerName))
				{
					// Cursor FOR loop records are read through the bound record object. If
					// GetCursorForLoopRecordFieldBind returns null, the field is accessed directly
					// on the owner.
					columns.Add(GetCursorForLoopRecordFieldBind(ctx, ownerName, elementAccess)
								?? GetAccessExpressionForRecord(memberAccessExpr.Owner, memberAccessExpr.Member));
				}
				else
				{
					columns.Add(values[i]);
				}
			}
		}

		/// <summary>
		/// Member access <c>ownerName.field</c> inside a FOR loop body where
		/// <c>ownerName</c> is the cursor record variable. Binds the cursor loop
		/// record object and accesses the field from it.
		/// </summary>
		private static SfSemiStructuredAccessExpression GetCursorForLoopRecordFieldBind(
			OraToSnowContext ctx, ISqlName ownerName, SqlSimpleName member)
		{
			var recordName = ownerName.GetName(NameFormat.Id);
			var fieldName = member.GetName(NameFormat.Id).ToUpperInvariant();
			// Fields that are not regular identifiers, and owners other than the current FOR loop
			// iterator, fall back to direct access.
			if (!OraCursorForLoopIdentifierUtils.IsRegularIdentifier(fieldName) ||
				!SnowflakeIdentifierComparer.Instance.Equals(ctx.ForLoopIteratorName, recordName))
				return null;

			var frame = ctx.CursorForLoopFrames.FirstOrDefault(frame =>
				SnowflakeIdentifierComparer.Instance.Equals(frame.RecordName, recordName));
			// Object records have no bound record object, so they also fall back to direct access.
			if (frame == null || frame.IsObjectRecord)
				return null;

			// The name is allocated once per frame and reused for later fields. Every field read
			// through this frame is registered on it.
			frame.RecordObjectName ??= ctx.AllocateCursorForLoopVariableName(
				"sc_" + frame.RecordName + CursorForLoopRecordObjectSuffix);
			frame.AddRecordField(fieldName);
			return Sf.SemiStructuredAccessExpression(
				Sql.HostParameterName(Sql.SingleNameExpr(frame.RecordObjectName)),
				Sql.SimpleName(fieldName));
		}

		private ImmutableList<string> GetRecordFields(ISqlSymbolType recordType, OraToSnowContext ctx)
		{
			if (recordType is IOraRecordCustomTypeSymbol recordProcedureParam)
				return recordProcedureParam.TypeElementNameList;

			if (recordType is OraRowTypeAccessSymbol rowTypeAccess)
			{
				// A row type is followed through its reference chain, and only a target that
				// exposes member names supplies the field list.
				var resolved = OraCollectionHelper.ResolveOraReferenceChain(ctx.SymbolResolver, rowTypeAccess);
				if (resolved is ISqlMemberNamesSymbol resolvedMemberNames)
					return resolvedMemberNames.TypeElementNameList;
			}

			return ImmutableList<string>.Empty;
		}

		private SfSemiStructuredAccessExpression GetAccessExpressionForRecord(SqlExpr name, SqlSimpleName elementAccess)
		{
			// Avoids wrapping a name that is already a host parameter a second time. The field
			// name is upper-cased regardless of how it was written.
			SqlExpr recordName = name is SqlHostParameterName ? name : Sql.HostParameterName(name);

			var fieldName = Sql.SimpleName(elementAccess.GetName(NameFormat.Id).ToUpperInvariant());

			return Sf.SemiStructuredAccessExpression(recordName, fieldName);
		}
	}
}
