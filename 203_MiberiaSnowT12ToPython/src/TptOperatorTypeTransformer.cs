/*
 * Turns a parsed TPT DEFINE OPERATOR node into a Python function definition named after the
 * operator, choosing the body by operator type. Data-connector producers get a body that stages a
 * file and copies it into a temporary table, DDL operators get a body that logs on with user and
 * password values, and update operators get a body that returns their query argument. Producer and
 * DDL bodies first pull selected attributes from the operator's attribute list through a shared
 * extractor, then strip characters from the captured values before building code. Other operator
 * types yield null.
 */
using Zenletia.Common.AST;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToPython
{
	public static class TptOperatorTypeTransformer
	{
		/// <summary>
		/// UserName and UserPassword are attribute names looked up in a DDL operator's attribute
		/// list.
		/// </summary>
		private const string UserName = "UserName";
		private const string UserPassword = "UserPassword";
		/// <summary>
		/// Name of the second parameter of the generated update function, which that function
		/// returns unchanged.
		/// </summary>
		private const string Query = "query";

		/// <summary>
		/// These four are Python local names in the generated producer body, and the SQL strings
		/// also write them inside braces, so each placeholder's text matches a local assigned
		/// earlier in that body.
		/// </summary>
		private const string OperatorName = "operator_name";
		private const string TempTable = "temp_table_name";
		private const string StageName = "stage_name";
		private const string FormatName = "format_name";
		/// <summary>
		/// Attribute names looked up in a data-connector producer's attribute list.
		/// </summary>
		private const string DirectoryPath = "DirectoryPath";
		private const string FileName = "FileName";
		private const string TextDelimiter = "TextDelimiter";

		/// <summary>
		/// Only DataConnectorProducer, Ddl and Update produce a function, and any other type
		/// returns null, so callers must handle a null statement.
		/// </summary>
		public static PyStat TransformOperator(TdsTptDefineOperator node, TptOperatorTypes operatorType, global::Miberia.Snow.T12ToSnow.T12ToPythonContext ctx)
		{
			return operatorType switch
			{
				TptOperatorTypes.DataConnectorProducer => TransformDataConnectorProducerType(node),
				TptOperatorTypes.Ddl => TransformDDLType(node),
				TptOperatorTypes.Update => TransformUpdateType(node),
				_ => null
			};
		}

		private static PyStat TransformDataConnectorProducerType(TdsTptDefineOperator node)
		{
			PyEmit emitter = PyEmit.Instance;
			// The operator name becomes both the generated function's name and the value assigned
			// to operator_name.
			string operatorName = node.OperatorName.ProducerOperatorName.Name.Text;
			PyParameterList parameterList = emitter.ParameterList(
				emitter.DefParameter(emitter.Parameter("self"), null)
			);
			var statements = new List<PyStat>();
			// declare description in python if required
			var description = node.Description.HasValue
				? node.Description.Value.LiteralDescription.Literal.Text
				: string.Empty;
			if (description != string.Empty)
			{
				statements.Add(emitter.EmptyStat($"{description}"));
			}
			// The hard cast throws InvalidCastException when the operator type carries no schema
			// reference, so producer operators must be declared with a schema.
			string schemaReference = ((TdsTptOperatorTypeWithSchema)node.OperatorType.Value1.OperatorType).SchemaReference.Reference.Name.Text;
			statements.Add(emitter.EmptyStat($"USES SCHEMA {schemaReference}"));


			statements.Add(emitter.Assignment2(emitter.SingleAccess(emitter.Name(OperatorName)), emitter.SimpleLiteralExpr(emitter.Literal(operatorName))));

			var valuesToSearch = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
			{
				DirectoryPath,
				FileName,
				TextDelimiter
			};
			var attributes = ExtractOperatorAttributes(
				node.AttributeList.AttributesList.ToList(),
				valuesToSearch);
			// Quotes and ampersands are stripped before the values are spliced into the PUT path
			// below.
			CleanDirectoryAndFileName(ref attributes);

			// Because OperatorName is operator_name, this yields the text
			// {self.jobname}_{operator_name}_STAGE, and the braces are kept as text rather than
			// resolved here.
			string stageName = $"{{self.jobname}}_{{{OperatorName}}}_STAGE";
			string formatName = $"{{self.jobname}}_{{{OperatorName}}}_FILEFORMAT";
			var textDelimiterValue = attributes.ContainsKey(TextDelimiter) ? attributes[TextDelimiter] : "'|'";
			// The delimiter is inserted exactly as captured, so a quoted literal keeps its quotes
			// in the SQL; '|' (quoted as a captured one is) is the default when the attribute is absent.
			string createFileFormatStatement = $"CREATE OR REPLACE FILE FORMAT {{{FormatName}}} TYPE = 'CSV' FIELD_DELIMITER = {textDelimiterValue} TRIM_SPACE = TRUE SKIP_HEADER = 0";
			string createStageStatement = $"CREATE STAGE IF NOT EXISTS {{{StageName}}}";
			string putFileStatement = (attributes.ContainsKey(DirectoryPath) && attributes[DirectoryPath] != string.Empty ? $"PUT file://{attributes[DirectoryPath]}/{attributes[FileName]}" : $"PUT file://{attributes[FileName]}")
                + $" @{{{StageName}}} OVERWRITE = TRUE AUTO_COMPRESS = FALSE;";
			string tempTable = $"{{self.jobname}}_{{{OperatorName}}}_TEMP";
			// The schema name goes in as a {self.<schema>} placeholder after the table name.
			string createTempTable = $"CREATE OR REPLACE TEMPORARY TABLE {{{TempTable}}} {{self.{schemaReference}}}";
			string copyInto = $"COPY INTO {{{TempTable}}} FROM @{{{StageName}}} FILE_FORMAT = (format_name = '{{{FormatName}}}')";

			// Order matters: stage_name and format_name are assigned before the three execute
			// statements whose strings mention them, and temp_table_name is assigned before the
			// temp-table and COPY statements.
			statements.Add(emitter.Assignment2(emitter.SingleAccess(emitter.Name(StageName)), emitter.SimpleLiteralExpr(emitter.Literal(stageName.ToString("f")))));
			statements.Add(emitter.Assignment2(emitter.SingleAccess(emitter.Name(FormatName)), emitter.SimpleLiteralExpr(emitter.Literal(formatName.ToString("f")))));
			statements.Add(Utilities.CreateExecuteStatement(emitter.SimpleLiteralExpr(emitter.Literal(createFileFormatStatement.ToLString("f")))));
			statements.Add(Utilities.CreateExecuteStatement(emitter.SimpleLiteralExpr(emitter.Literal(createStageStatement.ToLString("f")))));
			statements.Add(Utilities.CreateExecuteStatement(emitter.SimpleLiteralExpr(emitter.Literal(putFileStatement.ToLString("f")))));

			statements.Add(emitter.Assignment2(emitter.SingleAccess(emitter.Name(TempTable)), emitter.SimpleLiteralExpr(emitter.Literal(tempTable.ToString("f")))));
			statements.Add(Utilities.CreateExecuteStatement(emitter.SimpleLiteralExpr(emitter.Literal(createTempTable.ToLString("f")))));
			statements.Add(Utilities.CreateExecuteStatement(emitter.SimpleLiteralExpr(emitter.Literal(copyInto.ToLString("f")))));
			// The generated function ends by returning the temp_table_name local.
			statements.Add(emitter.Return(emitter.StarExprs(Zenletia.Common.AST.Sequence.Create<PyStarExpr, PyComma>(new List<PyStarExpr>() { emitter.StarExprExpr(emitter.SingleAccess(emitter.Name(TempTable))) }, null, false))));

			PyBlock functionBody = emitter.Block(
				Zenletia.Common.AST.Sequence.Create(
					statements
				)
			);

			return emitter.FuncDef2(
				emitter.Name(operatorName),
				parameterList,
				null,
				functionBody);
		}

		/// <summary>
		/// Removes every single quote and ampersand, so a FileName of '&amp;in.txt' becomes in.txt.
		/// An empty DirectoryPath is left as it is, and absent keys are skipped.
		/// </summary>
		private static void CleanDirectoryAndFileName(ref Dictionary<string, string> values)
		{
			if (values.ContainsKey(FileName)) values[FileName] = values[FileName].Replace("'", string.Empty).Replace("&", string.Empty);
			if (values.ContainsKey(DirectoryPath) && values[DirectoryPath] != string.Empty) values[DirectoryPath] = values[DirectoryPath].Replace("'", string.Empty).Replace("&", string.Empty);
		}

		private static PyStat TransformDDLType(TdsTptDefineOperator node)
		{
			var emitter = PyEmit.Instance;
			string operatorName = node.OperatorName.ProducerOperatorName.Name.Text;

			// Process Attributes to Extract UserName, UserPassword
			var valuesToSearch = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
			{
				UserName,
				UserPassword
			};
			var attributes = ExtractOperatorAttributes(
				node.AttributeList.AttributesList.ToList(),
				valuesToSearch);
			CleanUserAndPassword(ref attributes);

			PyParameterList parameterList = emitter.ParameterList(
				emitter.DefParameter(emitter.Parameter(emitter.Name("self")), null)
			);
			var statements = new List<PyStat>();

			// declare description in python if required
			var description = node.Description.HasValue
				? node.Description.Value.LiteralDescription.Literal.Text
				: string.Empty;
			if (description != string.Empty)
			{
				statements.Add(emitter.EmptyStat($"{description}"));
			}

			// Logon on snowflake
			statements.Add(emitter.GlobalStat(
				Zenletia.Common.AST.Sequence.Create<PyName, PyComma>(
					new List<PyName> { emitter.Name("args") }, null, false)));
			PyExpr userExpression;
			// If UserName was never captured, the indexer here throws KeyNotFoundException, so DDL
			// operators require a UserName attribute. An unquoted value is read from the global
			// args object, so @MyUser, trimmed to MyUser, becomes args.MyUser. A quoted value such
			// as 'dbc' is emitted as written.
			if (!attributes.ContainsKey(UserName) || !attributes[UserName].StartsWith("'"))
			{
				userExpression = emitter.ExprAtomExpr(
						emitter.SingleAccess(emitter.Name("args")),
						emitter.MemberAccessExpr(emitter.Name(attributes[UserName])));
			}
			else
			{
				userExpression = emitter.SingleAccess(emitter.Name(attributes[UserName]));
			}
			PyExpr passwordExpression;
			// The password follows the same rule, except that a missing UserPassword falls back to
			// args.<UserName value>.
			if (!attributes.ContainsKey(UserPassword) || !attributes[UserPassword].StartsWith("'"))
			{
				passwordExpression = emitter.ExprAtomExpr(
						emitter.SingleAccess(emitter.Name("args")),
						emitter.MemberAccessExpr(emitter.Name(attributes.ContainsKey(UserPassword) ? attributes[UserPassword] : attributes[UserName])));
			}
			else
			{
				passwordExpression = emitter.SingleAccess(emitter.Name(attributes[UserPassword]));
			}
			PySimpleArgument userArg = emitter.SimpleArgument(
				emitter.SingleAccess(emitter.Name("user")),
				emitter.AssignExpr(userExpression));
			PySimpleArgument passwordArg = emitter.SimpleArgument(
				emitter.SingleAccess(emitter.Name("password")),
				emitter.AssignExpr(passwordExpression));
			// log_on is called through the helper module with the keyword arguments user= and
			// password=.
			var logonStat = Utilities.CreateFunctionCall(ToPythonConstants.SnowConvertHelpers, "log_on", emitter.ArgumentList(userArg, passwordArg));
			// The cast expects CreateFunctionCall to return a PyExprStat, and its inner call
			// expression becomes the value assigned to self.con.
			var logonFlagAssignment = emitter.Assignment2(
					emitter.ExprAtomExpr(
						emitter.SingleAccess(emitter.Name("self")),
						emitter.MemberAccessExpr(emitter.Name("con"))),
					((PyExprStat)logonStat).Expr);
			statements.Add(logonFlagAssignment);

			PyBlock functionBody = emitter.Block(
				Zenletia.Common.AST.Sequence.Create(
					statements
				)
			);

			return emitter.FuncDef2(
				emitter.Name(operatorName),
				parameterList,
				null,
				functionBody);
		}

		private static void CleanUserAndPassword(ref Dictionary<string, string> conStrings)
		{
			if (conStrings.ContainsKey(UserName)) conStrings[UserName] = conStrings[UserName].TrimStart('@');
			if (conStrings.ContainsKey(UserPassword)) conStrings[UserPassword] = conStrings[UserPassword].TrimStart('@');
		}

		private static PyStat TransformUpdateType(TdsTptDefineOperator node)
		{
			PyEmit emitter = PyEmit.Instance;
			string operatorName = node.OperatorName.ProducerOperatorName.Name.Text;

			// The generated function takes self and query and, after the description, the schema
			// line and the operator_name assignment, returns query unchanged.
			PyParameterList parameterList = emitter.ParameterList(
				emitter.DefParameter(emitter.Parameter(emitter.Name("self")), null),
                emitter.DefParameter(emitter.Parameter(emitter.Name(Query)), null)
			);
			var statements = new List<PyStat>();

			// declare description in python if required
			var description = node.Description.HasValue
				? node.Description.Value.LiteralDescription.Literal.Text
				: string.Empty;
			if (description != string.Empty)
			{
				statements.Add(emitter.EmptyStat($"{description}"));
			}
			// The same hard cast as in the producer body: an operator type without a schema
			// reference throws here.
			var schemaReference = ((TdsTptOperatorTypeWithSchema)node.OperatorType.Value1.OperatorType).SchemaReference.Reference.Name.Text;
			statements.Add(emitter.EmptyStat($"USES SCHEMA {schemaReference}"));
			statements.Add(emitter.Assignment2(emitter.SingleAccess(emitter.Name(OperatorName)), emitter.SimpleLiteralExpr(
			emitter.Literal(operatorName))));
			statements.Add(emitter.Return(emitter.StarExprs(Zenletia.Common.AST.Sequence.Create<PyStarExpr, PyComma>(
        emitter.StarExprExpr(emitter.SingleAccess(emitter.Name(Query)))))));

			PyBlock functionBody = emitter.Block(
				Zenletia.Common.AST.Sequence.Create(
					statements
				)
			);

			return emitter.FuncDef2(
				emitter.Name(operatorName),
				parameterList,
				null,
				functionBody);
		}

		/// <summary>
		/// Walks the attributes in source order, letting the helper add each wanted one. Keys keep
		/// the spelling used in the source, while the result dictionary compares them
		/// case-sensitively, so later lookups by the constant names match only that exact spelling.
		/// </summary>
		private static Dictionary<string, string> ExtractOperatorAttributes(List<TdsTptAttributeDeclarationType> items, System.Collections.Generic.HashSet<string> valuesToSearch)
		{
			var result = new Dictionary<string, string>();
			foreach (var attribute in items)
			{
				var attributeToProcess = attribute.AttributeName.Name.Text;
				SearchForAttributeDeclarationType(ref result, attribute, attributeToProcess, valuesToSearch);
				// Early exit: with three names searched, the loop ends right after the third
				// capture, and later attributes are not examined.
				if (result.Count == valuesToSearch.Count) break;
			}
			return result;
		}

		private static void SearchForAttributeDeclarationType(ref Dictionary<string, string> values, TdsTptAttributeDeclarationType item, string field, System.Collections.Generic.HashSet<string> valuesToSearch)
		{
			// Membership uses the set's ordinal ignore-case comparer, so UserName and username
			// both count as wanted.
			bool found = valuesToSearch.Contains(field);
			// Two declaration forms are accepted: a plain assignment whose value holds its first
			// alternative, and a VARCHAR declaration whose optional value is present and holds
			// that alternative.
			if (item is TdsTptAttributeAssignment assignment &&
				assignment.Value.Value.HasValue1 &&
				found
				)
			{
				var attributeValue = assignment.Value.Value.Value1;
				var attributeValue2 = attributeValue.StringExpression;
				// An identifier value stores its name text and a literal stores its literal text
				// as written. Any other expression kind adds nothing, so the attribute stays
				// absent.
				if (attributeValue2 is TdsSingleAccess singleAccessResult1)
				{
					// Add throws ArgumentException if an earlier declaration already captured the
					// same field.
					values.Add(field, singleAccessResult1.Name.Text); return;
				}
				else if (attributeValue2 is TdsLiteralExpr literalResult2)
				{
					values.Add(field, literalResult2.Literal.Text); return;
				}
			}
			else if (item is TdsTptVarcharAttributeDeclaration varcharAssignment &&
					varcharAssignment.Value.HasValue &&
					varcharAssignment.Value.Value.Value.HasValue1 &&
					found
					)
			{
				// The same capture rules as in the assignment branch apply to the VARCHAR form.
				var attributeValue = varcharAssignment.Value.Value.Value.Value1;
				var attributeValue2 = attributeValue.StringExpression;
				if (attributeValue2 is TdsSingleAccess singleAccessResult1)
				{
					values.Add(field, singleAccessResult1.Name.Text); return;
				}
				else if (attributeValue2 is TdsLiteralExpr literalResult2)
				{
					values.Add(field, literalResult2.Literal.Text); return;
				}
			}
		}
	}
}
