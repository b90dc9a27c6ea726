/*
 * Replaces each T-SQL procedure parameter node with a Snowflake parameter declaration. The name is
 * rewritten through the variable transformation provider, while mode, default and warning
 * decorations are chosen from the untransformed parameter in ctx.OriginalNode. BeforeChildren sets
 * a context flag for child transformations, and AfterChildren clears it, so the flag is set only
 * while this parameter's children are visited. NewNode builds the declaration in stages: cursor
 * outputs return early with no mode, and other parameters get OUT mode, a default and EWI
 * decorations. A lowerable table-valued parameter returns early as a fresh VARIANT declaration,
 * without the decorations already placed on the earlier node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
	/// <summary>
	/// Este visitor reemplaza el nodo <see cref="TSqlProcedureParameter"/> por
	/// el nodo <see cref="SqlParameterDeclaration"/> que es soportado por el modelo de procedimientos de SnowFlake.
	/// </summary>
	[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
	public class TSqlProcedureParameterReplacer : TSqlSingleReplaceAstDelegate<TSqlProcedureParameter, SqlParameterDeclaration, TSqlToSnowContext>
	{
		/// <summary>
		/// Rewrites the T-SQL parameter name into the target identifier; NewNode calls it once per
		/// parameter.
		/// </summary>
		private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;
		/// <summary>
		/// Decides whether a table-valued parameter's type can be lowered to a VARIANT parameter.
		/// </summary>
		private readonly ITSqlTableValuedParameterFlattenBuilder flattenBuilder;
		
		[ImportingConstructor]
		public TSqlProcedureParameterReplacer(ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider
			, ITSqlTableValuedParameterFlattenBuilder flattenBuilder)
		{
			this.ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
			this.flattenBuilder = flattenBuilder;
		}

		protected override void BeforeChildren(TSqlProcedureParameter node, TSqlToSnowContext ctx)
		{
			// True only when a function pattern exists and it targets ToSqlFunction; a null
			// pattern gives false.
			ctx.IsInsideParameterForSqlFunction = ctx.FunctionPattern != null && ctx.FunctionPattern.Pattern == FunctionTargetTransformation.ToSqlFunction;
		}

		protected override SqlParameterDeclaration NewNode(TSqlProcedureParameter node, TSqlToSnowContext ctx)
		{
			SqlParameterDeclaration newNode;
			// The original node supplies the name, the mode, the default and the type checks,
			// while node carries the already transformed DataType and Default.
			var originalParameter = (TSqlProcedureParameter)ctx.OriginalNode;

			ISqlName originalName = null;
			
			if(originalParameter.Name.HasValue)
			{
				originalName = originalParameter.Name.Value;
			}

			// The name comes from the transformed node, with the original name passed along when
			// the parameter had one and null otherwise.
			var name = this.ProcedureVariableTransformationProvider.TransformTSqlName(node.Name.Value, ctx, false, originalName);
			if (ctx.ShouldMigrateToSnowScript && ctx.IsInsideProcedure)
			{
				// Records the declared type under the transformed name so later Snow Scripting
				// code can look it up; a repeated name overwrites the earlier entry.
				ctx.SnowScriptParameterDataTypes[name] = Sql.DataTypeAttribute(node.DataType);
			}
			// Cursor output parameters get neither mode nor default and skip every decoration
			// below.
			if (TSqlEmittedParameter.IsCursorOutput(originalParameter))
			{
				newNode = Sf.ParameterDeclaration(node.DataType, Sql.SimpleName(name), null, null);
				return newNode;
			}
			SqlParameterMode parameterMode = null;
			if (TSqlEmittedParameter.EmitsOutMode(originalParameter))
			{
				parameterMode = Sql.OutParameterMode();
			}

			// Base declaration without a default; it is rebuilt at the next step when a default
			// should be emitted and one exists.
			newNode = Sf.ParameterDeclaration(node.DataType, Sql.SimpleName(name), parameterMode, null);

			if (TSqlEmittedParameter.EmitsDefault(originalParameter))
			{
				if (node.Default.HasValue)
				{
					newNode = Sf.ParameterDeclaration(node.DataType, Sql.SimpleName(name), parameterMode, node.Default.Value);
				}
				else
				{
					// A default was expected but the transformed node has none, so the declaration
					// is marked as missing it.
					this.EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.DefaultParamMissing, CommentPos.Above, originalParameter.GetParameterName());
				}
			}

			// An OUT parameter with a default loses that default; the report is skipped when the
			// default is NULL.
			if (node.Default.HasValue && node.OutOrOutput.HasValue)
			{
				ReportRemovedOutputParameterDefault(node, ctx, newNode, originalParameter);
			}
			if (TSqlBinaryTypeUtils.IsBinaryOrVarbinary(originalParameter.DataType.Value))
			{
				ReportBinaryParameterCallerContract(node, ctx, newNode, originalParameter);
			}

			var isTableValuedParameter = originalParameter.IsTableValuedParameter;
			if (isTableValuedParameter)
			{
				// A non-null result replaces the declaration entirely and ends the method here.
				var tradeParameter = TryLowerTableValuedParameter(originalParameter, ctx, name, parameterMode);
				if (tradeParameter != null)
				{
					return tradeParameter;
				}
				// Lowering was not possible, so the declared type is kept and the table-valued
				// parameter is flagged.
				this.EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.SnowflakeTableValuedParameter, CommentPos.Above, originalParameter.Name.Value.GetName(NameFormat.Unqualified));
			}

			if (ctx.ShouldMigrateToSnowScript)
			{
				newNode = AddEwIsForUnsupportedParameterOptions(node, ctx, newNode, isTableValuedParameter);
			}
			return newNode;
		}

		private SqlParameterDeclaration TryLowerTableValuedParameter(TSqlProcedureParameter originalParameter, TSqlToSnowContext ctx, string name, SqlParameterMode parameterMode)
		{
			// The lowerable type is looked up from the parameter name through decorations on the
			// current item instance.
			var parameterType = TSqlDecorations.GetLowerableTableValuedParameterType(originalParameter.Name.Value, ctx.ItemInstance);
			if (!flattenBuilder.IsLowerable(parameterType, ctx))
			{
				return null;
			}
			// Keeps the name and the mode but never carries a default.
			return Sf.ParameterDeclaration(Sql.VariantType(), Sql.SimpleName(name), parameterMode, null);
		}

		protected override void AfterChildren(TSqlProcedureParameter node, TSqlToSnowContext ctx)
		{
			ctx.IsInsideParameterForSqlFunction = false;
		}

		private SqlParameterDeclaration AddEwIsForUnsupportedParameterOptions(TSqlProcedureParameter node, TSqlToSnowContext ctx,
			SqlParameterDeclaration result, bool isTableValuedParameter)
		{
			if (node.Varying.HasValue)
			{
				this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedFeatureFatal,
					CommentPos.Above, "VARYING PARAMETERS");
			}
			// READONLY is flagged only on ordinary parameters, since T-SQL table-valued parameters
			// must be declared READONLY.
			if (node.Readonly.HasValue && !isTableValuedParameter)
			{
				this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedFeatureFatal, 
					CommentPos.Above, "READONLY PARAMETERS");
			}
			return result;
		}

		private void ReportBinaryParameterCallerContract(TSqlProcedureParameter node, TSqlToSnowContext ctx, SqlParameterDeclaration result, TSqlProcedureParameter originalParameter)
		{
			// The type is printed, trimmed and uppercased, so varbinary(max) appears in the
			// message as VARBINARY(MAX).
			EwiProcessor.AddEwiDecoration(result, ctx, IssueName.BinaryParameterPassingContract, CommentPos.Above,
				originalParameter.GetParameterName(),
				NodePrinter.PrettyPrint(node.DataType).Trim().ToUpperInvariant());
		}

		private void ReportRemovedOutputParameterDefault(TSqlProcedureParameter node, TSqlToSnowContext ctx, SqlParameterDeclaration result, TSqlProcedureParameter originalParameter)
		{
			// Only called when a default exists, so Default.Value can be read here.
			if (node.Default.Value.GetExpressionValue().IsNullExpression())
			{
				return;
			}
			EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OutputParameterDefaultValueRemoved, CommentPos.Above,
				originalParameter.GetParameterName());
		}
	}
}
