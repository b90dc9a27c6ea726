/*
 * Builds subquery nodes that read one variable from the CTE that owns it, in the form (SELECT
 * owner.variable FROM owner), and sets the CTE naming tokens used by the inherited name manager.
 * The variable-to-owner map and the object counter are shared with the base class, and a nested
 * serializer delegate saves and restores them together with the function object names.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;


namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Fixes the object token to "CTE" and the unsupported marker to "UNSUPPORTED_CTE" for the
    /// inherited naming logic.
    /// </summary>
    public class FunctionCteNameManager : FunctionNameManager
    {
        public override string ObjectToken => "CTE";
        public override string UnsupportedNode => "UNSUPPORTED_CTE";
        /// <summary>
        /// Joins the token and the current counter, so an ObjectCount of 3 gives "CTE3"; the name
        /// tracks whatever value the counter holds when it is read.
        /// </summary>
        public string ReturnStatementCte => ObjectToken + ObjectCount;

        public SqlSubQuery EmitCteVariableAccessNode(string variable)
        {
            // Looks up the owning CTE name in VariableObject by variable name, so the variable
            // must already be mapped to an owner before this overload is called.
            return EmitCteVariableAccessNode(variable, VariableObject[variable]);
        }

        /// <summary>
        /// Emits a CTE variable access node (subQuery.variable syntax) using an explicit owner CTE name.
        /// </summary>
        public SqlSubQuery EmitCteVariableAccessNode(string variable, string owner)
        {
            // The selected column keeps the variable name unchanged.
            string variableObject = variable;

            // The column is qualified by the owner, and the same owner is the only FROM element
            // below, so the query reads a single column from a single CTE.
            SqlQualifiedNameExpr subQueryVariableAcess = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(owner), Sql.SingleNameExpr(variableObject));;

            List<SqlExpr> subQueryColumns = new List<SqlExpr>() { subQueryVariableAcess};

            var functionQueryFromClause = new List<SqlFromElement>()
            {
                Sql.TableOrQueryFactor(
                    Sql.SimpleName(owner), null),
            };

            SqlFromClause muiltipleFrom = Sql.FromClause(true, functionQueryFromClause);
            List<SqlSelectBodyClause> selectBodyClaues = new List<SqlSelectBodyClause>() {muiltipleFrom};

            SqlSelectBody selectBody = Sql.SelectBody(null, subQueryColumns, selectBodyClaues);

            return Sql.SubQuery(Sql.Select(selectBody, null, null, null), true, true); // Return a statement

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class FunctionCteNameManagerSerializer : SerializerDelegate<FunctionCteNameManager>
        {
            public override long Key => 63771361073200061;

            protected override FunctionCteNameManager CreateObject(SerializerContext ctx)
            {
                return new FunctionCteNameManager();
            }

            protected override void Deserialize(FunctionCteNameManager node,
                SerializerContext ctx)
            {
                // Values are read back by position, so this order must stay the same as the order
                // of the writes in Serialize.
                node.FunctionObjectNames = (Dictionary<IAst, FunctionObjectInfo>)ctx.Read(); 
                node.VariableObject = (Dictionary<string, string>)ctx.Read();
                node.ObjectCount = (int)ctx.Read();
            }

            protected override void Serialize(FunctionCteNameManager node,
                SerializerContext ctx)
            {
                ctx.Write(node.FunctionObjectNames);
                ctx.Write(node.VariableObject);
                ctx.Write(node.ObjectCount);
            }
        }
    }
}
