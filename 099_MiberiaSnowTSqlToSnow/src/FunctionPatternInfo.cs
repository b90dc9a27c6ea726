/*
 * Holds what the analysis of a T-SQL function body found: its top-level statements, the
 * return-to-CTE mapping, counts, return and parameter types, and flags or shape objects for
 * specific rewrite patterns. A few computed properties combine these to classify the body, for
 * example as an inline scalar function or as a basic IF with two returns. The nested serializer
 * writes every stored property and reads it back in the same fixed order. On reading, three type
 * dictionaries and one name set are rebuilt with case-insensitive comparers.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    public class FunctionPatternInfo
    {
        public FunctionTargetTransformation Pattern { get; set; }

        public List<ISqlCompound> SqlFunctionBodyPatterns { get; set; } = new List<ISqlCompound>();

        /// <summary>
        /// Only the number of entries is used here: the basic double-return check accepts one
        /// entry, or two when the IF has an ELSE.
        /// </summary>
        public Dictionary<IAst, IAst> ReturnsCteCollection { get; set; } = new Dictionary<IAst, IAst>();

        public SqlReturnStatement MainReturnStatement { get; set; }

        /// <summary>
        /// Stored separately and not derived from SqlFunctionBodyPatterns; IsInlineScalarFunction
        /// requires it to be exactly 1.
        /// </summary>
        public int StatementCount { get; set; }

        public FunctionCteNameManager CteNameManager { get;  set; }

        public HashSet<string> BodyIdentifiers { get; set; } = new HashSet<string>();

        public SqlSymbolType ReturnType { get; set; }

        public SqlDataType ReturnDataType { get; set; }

        public List<string> ParameterNames { get; set; } = new List<string>();

        public bool IsSelfAddAssignmentFunction { get; set; }

        /// <summary>
        /// For example, StatementCount 1 with no IF in the pattern list gives true, but an IF
        /// anywhere in that list gives false whatever the count is.
        /// </summary>
        public bool IsInlineScalarFunction  {
            get {
                // For inline scalar function, the body of the function needs to contain only a single Return Statement or a CTE.
                return StatementCount == 1 && !SqlFunctionBodyPatterns.Any(x => x is SqlBaseIf);
            }
        }

        public bool HasMultipleReturnStatements {
            get {
                // Both conditions must hold: with HasIfWithReturn false the result is false even
                // if the list contains three return statements, and with it true the list still
                // needs at least two.
                return HasIfWithReturn && SqlFunctionBodyPatterns.Count(x => x is SqlReturnStatement) > 1;
            }
        }

        public bool HasBasicDoubleReturn {
            get {
                // The order matters: the IF check runs first and makes sure exactly one SqlBaseIf
                // exists, so the First call in the statement check cannot fail on an empty match.
                return ValidateIfBaseScenarioForMultipleReturns() && ValidateStatementsForBaseScenario();
            }
        }

        public bool HasCorrelatedQueryRead { get; set; }

        public bool FoldsIntoExpression { get; set; }

        public bool FoldTruncatesCalleeBoundStores { get; set; }

        /// <summary>
        /// Parameter types evidenced at the call sites of a folded function, keyed by parameter name.
        /// </summary>
        public Dictionary<string, SqlDataType> FoldCoercedParameterTypes { get; set; } =
            new Dictionary<string, SqlDataType>();

        public TSqlTradingDayLoopShape TradingDayLoopShape { get; set; }

        /// <summary>
        /// True as soon as a shape object is set, whatever the shape contains.
        /// </summary>
        public bool IsTradingDayLoopFunction => TradingDayLoopShape != null;

        public bool IsCounterLoopReplaceFoldFunction { get; set; }

        public TSqlTableVariableReplaceFoldShape TableVariableReplaceFoldShape { get; set; }

        /// <summary>
        /// Requires both a shape object and a non-null Parameter on it; a shape without a parameter
        /// does not count.
        /// </summary>
        public bool IsTableVariableReplaceFoldFunction =>
            TableVariableReplaceFoldShape is { Parameter: not null };

        public bool IsSelectAccumulationFunction { get; set; }

        public bool IsConstantRowsAntiJoinFunction { get; set; }

        public SqlLocalVariableDeclare ConstantFillDeclaration { get; set; }

        public SqlInsertStatement ConstantFillInsert { get; set; }

        public bool ConstantFillMayFailAtPerRowCall { get; set; }

        public List<SqlLocalVariableDeclare> SplitFillDeclarations { get; set; } = new List<SqlLocalVariableDeclare>();

        public List<SqlInsertStatement> SplitFillInserts { get; set; } = new List<SqlInsertStatement>();

        public bool IsIfConversionFunction { get; set; }

        public bool HasIfWithReturn { get; set; }

        public TSqlPriorCycleDateLoopShape PriorCycleDateLoopShape { get; set; }

        public bool IsPriorCycleDateLoopFunction => PriorCycleDateLoopShape != null;

        public SqlDataType IfConversionReturnType { get; set; }

        /// <summary>
        /// Like FoldCoercedParameterTypes, this starts case-sensitive and becomes case-insensitive
        /// only after deserialization.
        /// </summary>
        public Dictionary<string, SqlDataType> IfConversionParameterTypes { get; set; } = new();

        public HashSet<string> IfConversionArgumentParameters { get; set; } =
            new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        public TSqlStringAccumulatorShape StringAccumulatorShape { get; set; }

        public bool IsStringAccumulatorFunction => StringAccumulatorShape != null;

        public bool IsCursorFetchFunction { get; set; }

        public Dictionary<string, SqlDataType> CursorFetchParameterTypes { get; set; } =
            new();

        public SqlDataType CursorFetchReturnType { get; set; }

        private bool ValidateStatementsForBaseScenario()
        {
            // Relies on ValidateIfBaseScenarioForMultipleReturns having confirmed that exactly one
            // IF exists.
            SqlBaseIf ifStatement = (SqlBaseIf)SqlFunctionBodyPatterns.First(x => x is SqlBaseIf);

            // One return CTE is always accepted, while two require an ELSE branch on the IF; three
            // or more, or two without ELSE, fail.
            bool hasValidReturns = ReturnsCteCollection.Count == 1
                || (ReturnsCteCollection.Count == 2 && ifStatement.Else.HasValue);

            // Any top-level declaration, SET of a local variable, or SELECT that assigns a local
            // variable rules out the basic scenario.
            return hasValidReturns && !SqlFunctionBodyPatterns.Any(statement =>
                statement is SqlDeclarationItemWithSemiColon
                || statement is TSqlSetLocalVariableStatement
                || (statement is SqlSelect select && ValidateStatementSelect(select)));
        }

        /// <summary>
        /// Returns true when at least one column assigns a local variable; the caller treats that
        /// as a disqualifier, not as a pass.
        /// </summary>
        private bool ValidateStatementSelect(SqlSelect select)
        {
            return select.SelectBody.Columns.Any(x => x is TSqlLocalVariableAssignExpression);
        }

        private bool ValidateIfBaseScenarioForMultipleReturns()
        {
            // Zero IFs or more than one IF both fail here.
            if (SqlFunctionBodyPatterns.Count(x => x is SqlBaseIf) != 1)
            {
                return false;
            }

            SqlBaseIf ifStatement = (SqlBaseIf)SqlFunctionBodyPatterns.First(x => x is SqlBaseIf);
            // The single IF must have no ELSE IF branches and exactly one statement in its main
            // branch.
            return ifStatement.ElseIf.Count == 0 && ifStatement.Statements.Count == 1;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class FunctionPatternInfoSerializer : SerializerDelegate<FunctionPatternInfo>
        {
            public override long Key => 639294009905598208;

            protected override FunctionPatternInfo CreateObject(SerializerContext ctx)
            {
                return new FunctionPatternInfo();
            }

            protected override void Deserialize(FunctionPatternInfo node,
                SerializerContext ctx)
            {
                node.SqlFunctionBodyPatterns = (List<ISqlCompound>)ctx.Read();
                node.ReturnsCteCollection = (Dictionary<IAst, IAst>)ctx.Read();
                node.CteNameManager = (FunctionCteNameManager)ctx.Read();
                node.MainReturnStatement = (SqlReturnStatement)ctx.Read();
                node.Pattern = (FunctionTargetTransformation)ctx.Read();
                node.StatementCount = (int)ctx.Read();
                node.BodyIdentifiers = (HashSet<string>)ctx.Read();
                node.ReturnType = (SqlSymbolType)ctx.Read();
                node.ReturnDataType = (SqlDataType)ctx.Read();
                node.ParameterNames = (List<string>)ctx.Read();
                node.IsSelfAddAssignmentFunction = (bool)ctx.Read();
                node.HasCorrelatedQueryRead = (bool)ctx.Read();
                node.FoldsIntoExpression = (bool)ctx.Read();
                // Copies the stored dictionary into a new case-insensitive one, so later lookups
                // by parameter name ignore case.
                node.FoldCoercedParameterTypes = new Dictionary<string, SqlDataType>(
                    (Dictionary<string, SqlDataType>)ctx.Read(), System.StringComparer.OrdinalIgnoreCase);
                node.TradingDayLoopShape = (TSqlTradingDayLoopShape)ctx.Read();
                node.StringAccumulatorShape = (TSqlStringAccumulatorShape)ctx.Read();
                node.IsCounterLoopReplaceFoldFunction = (bool)ctx.Read();
                node.IsSelectAccumulationFunction = (bool)ctx.Read();
                node.IsIfConversionFunction = (bool)ctx.Read();
                node.IfConversionParameterTypes = new Dictionary<string, SqlDataType>(
                    (Dictionary<string, SqlDataType>)ctx.Read(), System.StringComparer.OrdinalIgnoreCase);
                node.IfConversionReturnType = (SqlDataType)ctx.Read();
                node.IsConstantRowsAntiJoinFunction = (bool)ctx.Read();
                node.HasIfWithReturn = (bool)ctx.Read();
                node.PriorCycleDateLoopShape = (TSqlPriorCycleDateLoopShape)ctx.Read();
                node.FoldTruncatesCalleeBoundStores = (bool)ctx.Read();
                node.ConstantFillDeclaration = (SqlLocalVariableDeclare)ctx.Read();
                node.ConstantFillInsert = (SqlInsertStatement)ctx.Read();
                node.ConstantFillMayFailAtPerRowCall = (bool)ctx.Read();
                node.IsCursorFetchFunction = (bool)ctx.Read();
                node.CursorFetchParameterTypes = new Dictionary<string, SqlDataType>(
                    (Dictionary<string, SqlDataType>)ctx.Read(), System.StringComparer.OrdinalIgnoreCase);
                node.CursorFetchReturnType = (SqlDataType)ctx.Read();
                node.TableVariableReplaceFoldShape = (TSqlTableVariableReplaceFoldShape)ctx.Read();
                node.IfConversionArgumentParameters = new HashSet<string>(
                    (HashSet<string>)ctx.Read(), System.StringComparer.OrdinalIgnoreCase);
                node.SplitFillDeclarations = (List<SqlLocalVariableDeclare>)ctx.Read();
                node.SplitFillInserts = (List<SqlInsertStatement>)ctx.Read();
            }

            protected override void Serialize(FunctionPatternInfo node,
                SerializerContext ctx)
            {
                ctx.Write(node.SqlFunctionBodyPatterns);
                ctx.Write(node.ReturnsCteCollection);
                ctx.Write(node.CteNameManager);
                ctx.Write(node.MainReturnStatement);
                // The enum is written as an int, and Deserialize casts the value it reads back to
                // FunctionTargetTransformation in the same position.
                ctx.Write((int)node.Pattern);
                ctx.Write(node.StatementCount);
                ctx.Write(node.BodyIdentifiers);
                ctx.Write(node.ReturnType);
                ctx.Write(node.ReturnDataType);
                ctx.Write(node.ParameterNames);
                ctx.Write(node.IsSelfAddAssignmentFunction);
                ctx.Write(node.HasCorrelatedQueryRead);
                ctx.Write(node.FoldsIntoExpression);
                ctx.Write(node.FoldCoercedParameterTypes);
                ctx.Write(node.TradingDayLoopShape);
                ctx.Write(node.StringAccumulatorShape);
                ctx.Write(node.IsCounterLoopReplaceFoldFunction);
                ctx.Write(node.IsSelectAccumulationFunction);
                ctx.Write(node.IsIfConversionFunction);
                ctx.Write(node.IfConversionParameterTypes);
                ctx.Write(node.IfConversionReturnType);
                ctx.Write(node.IsConstantRowsAntiJoinFunction);
                ctx.Write(node.HasIfWithReturn);
                ctx.Write(node.PriorCycleDateLoopShape);
                ctx.Write(node.FoldTruncatesCalleeBoundStores);
                ctx.Write(node.ConstantFillDeclaration);
                ctx.Write(node.ConstantFillInsert);
                ctx.Write(node.ConstantFillMayFailAtPerRowCall);
                ctx.Write(node.IsCursorFetchFunction);
                ctx.Write(node.CursorFetchParameterTypes);
                ctx.Write(node.CursorFetchReturnType);
                ctx.Write(node.TableVariableReplaceFoldShape);
                ctx.Write(node.IfConversionArgumentParameters);
                ctx.Write(node.SplitFillDeclarations);
                ctx.Write(node.SplitFillInserts);
            }
        }
    }
}
