#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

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
        public partial class TSqlTableOptionDistributionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Value is always checked, Lpar and Rpar are optional tokens, and
            /// DistributionColumnName is matched as a sequence.
            /// </summary>
            private IMatcher ValuePropMatcher;
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlName> DistributionColumnNamePropMatcher;
            private OptionMatcher RparPropMatcher;

            public TSqlTableOptionDistributionMatcher(IMatcher ValuePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> DistributionColumnNamePropMatcher, OptionMatcher RparPropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.DistributionColumnNamePropMatcher = DistributionColumnNamePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Checks Value, Lpar, the column-name sequence and Rpar in that order, returning the
            /// first failure as soon as it appears.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlTableOptionDistribution) {
                    IMatchResult ret1;
                    TSqlTableOptionDistribution node = (TSqlTableOptionDistribution)compound;
                    ret = new MatchResult(true);
                    ret1 = ValuePropMatcher.MatchCompound(node.Value);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // Presence must agree on both sides: a pattern that gives Lpar fails on a node
                    // without it, and the reverse fails too.
                    if (node.Lpar.HasValue && LparPropMatcher.Specified) {
                        ret1 = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value); 
                    } else if( !node.Lpar.HasValue && !LparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // The column-name list is matched from index 0, so the whole list takes part
                    // in the match.
                    ret1 = DistributionColumnNamePropMatcher.Match(0, node.DistributionColumnName);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    if (node.Rpar.HasValue && RparPropMatcher.Specified) {
                        ret1 = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value); 
                    } else if( !node.Rpar.HasValue && !RparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                } else {
                    ret = MatchResult.Fail;
                }
                return ret;
            }
        }
    }
}
