#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

using System.Linq;
using System.Collections.Generic;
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
        /// <summary>
        /// Matches a TSqlRetentionValue by its Number compound and then its Keyword atom; neither
        /// property is optional, so both matchers are always run.
        /// </summary>
        public class TSqlRetentionValueMatcher : BaseTypeMatcher {
            private IMatcher NumberPropMatcher;
            private IMatcher KeywordPropMatcher;

            public TSqlRetentionValueMatcher(IMatcher NumberPropMatcher, IMatcher KeywordPropMatcher) {
                this.NumberPropMatcher = NumberPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Number is checked before Keyword; on failure the failing result itself is returned,
            /// not a fresh Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlRetentionValue) {
                    IMatchResult ret1;
                    TSqlRetentionValue node = (TSqlRetentionValue)compound;
                    ret = new MatchResult(true);
                    ret1 = NumberPropMatcher.MatchCompound(node.Number);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    ret1 = KeywordPropMatcher.MatchAtom(node.Keyword);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                } else {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields one result for each pair of Number and Keyword alternatives, each Keyword
            /// match starting from the bindings left by its Number match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if(compound is TSqlRetentionValue) {
                    TSqlRetentionValue node = (TSqlRetentionValue)compound;
                    foreach(var r0 in NumberPropMatcher.MultiMatchCompound(node.Number, bs, ctxt)) {
                        bs = r0;
                        foreach(var r1 in KeywordPropMatcher.MultiMatchAtom(node.Keyword, bs, ctxt)) {
                            bs = r1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Prints "(TSqlRetentionValue _: ((@`_.Number` :...)&amp;(@`_.Keyword` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRetentionValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
