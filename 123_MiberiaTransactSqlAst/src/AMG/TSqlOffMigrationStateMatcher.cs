#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.AST.Base;
using Zenletia.Common.AST.Core;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast.Evaluation.Function.Date;
using Zenletia.Common.Tools.Parsing.Antlr;

using SnowFlake.Common.AST;
using Miberia.Antlr4.Parsing;
using Miberia.Snowflake.AST.Visiting;
using Miberia.Transact.Sql.Ast.DMF;
using Miberia.Transact.Sql.Ast.JSON.DML;
using Miberia.ApplicationBridge.Antlr4;
using Miberia.Snowflake.AST.Generation;
using Miberia.Snowflake.AST.Validation;
using Miberia.Snowflake.ModelExport;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Core;
using Miberia.AnsiSql.AST.Shared;
using Miberia.Transact.Sql.Ast.Shared;
using Miberia.SnowConvert.Common.AST.Core;
using Miberia.SnowConvert.Common.AST.Sql;
using Miberia.SnowConvert.Common.AST.Shared;
using Miberia.Transact.Sql.Ast.DML;
using Miberia.AnsiSql.AST.DDL;
using Miberia.AnsiSql.AST.DML;
using Miberia.AnsiSql.Common.VirtualTree;
using Miberia.AnsiSql.AST.Expression;
using Miberia.Transact.Sql.Ast.Expressions;
using Miberia.Transact.Ast.Expressions.Copy;
using Miberia.Transact.Sql.Ast.Statements.DCL.SECURITY.Permissions;
using Miberia.Transact.Sql.Ast.Statements.DML.WITH_SERVICE_BROKER;
using Miberia.AnsiSql.AST.Statements.DML.WITH_SERVICE_BROKER;
using Miberia.Snowflake.AST.Modeler;

using AntlrUtils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Sql.Ast.PathProps;
using Miberia.ApplicationBridge.Antlr4.Languages;

using Miberia.Contracts.Snowconvert.Engine;
using Miberia.Transact.Parsing.Antlr;
using Miberia.Transact.Sql.Ast.Statements.Dml.WITH_SERVICE_BROKER;
namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor {
        public partial class TSqlOffMigrationStateMatcher : BaseTypeMatcher {
            /// <summary>
            /// Writes this matcher's rule as text of the form "(TSqlOffMigrationState _: ((@`_.Off`
            /// :...)&amp;(@`_.MigrationState` :...)))", each property's sub-pattern filled in by
            /// its own matcher in declaration order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlOffMigrationState _");
                builder.Append(": (");
                // Every property clause is wrapped in its own parentheses and joined with "&", so
                // the printed rule requires all properties to match together.
                builder.Append("(");
                builder.Append("@`_.Off` :");
                OffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MigrationState` :");
                MigrationStatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
