// The matcher classes that ASTMatcherFactory creates but that no file of the first commit declares (and the
// missing halves - fields, constructor, Match, MultiMatchCompound, GenerateMatchinePattern - of partial
// matcher classes whose other half is here). Written from their callers: each takes the member matchers of
// its factory method, in order, and matches the node's members of the same names the way the generated
// matchers beside it do.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>Matches SqlAddAttributeElement nodes: the node's type, then Name, Type, Default, Collate, CascadeOrRestrict.</summary>
        /// <summary>Matches SqlAddAttributeElement nodes: the node's type, then Name, Type, Default, Collate, CascadeOrRestrict.</summary>
        public partial class SqlAddAttributeElementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CollatePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CascadeOrRestrictPropMatcher;

            public SqlAddAttributeElementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CollatePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CascadeOrRestrictPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.CollatePropMatcher = CollatePropMatcher;
                this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAddAttributeElement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NamePropMatcher.MatchCompound(typedCompound.Name);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = TypePropMatcher.MatchCompound(typedCompound.Type);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Default.HasValue && DefaultPropMatcher.Specified)
                    subres = DefaultPropMatcher.Matcher.MatchCompound(typedCompound.Default.Value);
                else if (!typedCompound.Default.HasValue && !DefaultPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Collate.HasValue && CollatePropMatcher.Specified)
                    subres = CollatePropMatcher.Matcher.MatchCompound(typedCompound.Collate.Value);
                else if (!typedCompound.Collate.HasValue && !CollatePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified)
                    subres = CascadeOrRestrictPropMatcher.Matcher.MatchAtom(typedCompound.CascadeOrRestrict.Value);
                else if (!typedCompound.CascadeOrRestrict.HasValue && !CascadeOrRestrictPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAddAttributeElement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs, ctxt));
                var results2 = results1.SelectMany(bs => TypePropMatcher.MultiMatchCompound(typedCompound.Type, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Default.HasValue && DefaultPropMatcher.Specified ? DefaultPropMatcher.Matcher.MultiMatchCompound(typedCompound.Default.Value, bs, ctxt) : !typedCompound.Default.HasValue && !DefaultPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.Collate.HasValue && CollatePropMatcher.Specified ? CollatePropMatcher.Matcher.MultiMatchCompound(typedCompound.Collate.Value, bs, ctxt) : !typedCompound.Collate.HasValue && !CollatePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => typedCompound.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified ? CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(typedCompound.CascadeOrRestrict.Value, bs, ctxt) : !typedCompound.CascadeOrRestrict.HasValue && !CascadeOrRestrictPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results5)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAddAttributeElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Collate` :");
                this.CollatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CascadeOrRestrict` :");
                this.CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAddColumnScopeClause nodes: the node's type, then TableName.</summary>
        public partial class SqlAddColumnScopeClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;

            public SqlAddColumnScopeClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAddColumnScopeClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TableNamePropMatcher.MatchCompound(typedCompound.TableName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAddColumnScopeClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TableNamePropMatcher.MultiMatchCompound(typedCompound.TableName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAddColumnScopeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAddColumnTableElement nodes: the node's type, then Element.</summary>
        public partial class SqlAddColumnTableElementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ElementPropMatcher;

            public SqlAddColumnTableElementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ElementPropMatcher)
            {
                this.ElementPropMatcher = ElementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAddColumnTableElement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ElementPropMatcher.MatchCompound(typedCompound.Element);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAddColumnTableElement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ElementPropMatcher.MultiMatchCompound(typedCompound.Element, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAddColumnTableElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                this.ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAddSystemTimePeriodColumnList nodes: the node's type, then Column, ColumnDefinition.</summary>
        public partial class SqlAddSystemTimePeriodColumnListMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ColumnDefinitionPropMatcher;

        }

        /// <summary>Matches SqlAlterColumnDataTypeClause nodes: the node's type, then Set, Data, DataType.</summary>
        public partial class SqlAlterColumnDataTypeClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DataPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;

            public SqlAlterColumnDataTypeClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DataPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
            {
                this.SetPropMatcher = SetPropMatcher;
                this.DataPropMatcher = DataPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Set.HasValue && SetPropMatcher.Specified)
                    subres = SetPropMatcher.Matcher.MatchAtom(typedCompound.Set.Value);
                else if (!typedCompound.Set.HasValue && !SetPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Data.HasValue && DataPropMatcher.Specified)
                    subres = DataPropMatcher.Matcher.MatchAtom(typedCompound.Data.Value);
                else if (!typedCompound.Data.HasValue && !DataPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterColumnDataTypeClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(typedCompound.Set.Value, bs, ctxt) : !typedCompound.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Data.HasValue && DataPropMatcher.Specified ? DataPropMatcher.Matcher.MultiMatchAtom(typedCompound.Data.Value, bs, ctxt) : !typedCompound.Data.HasValue && !DataPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterColumnDataTypeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Data` :");
                this.DataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterDropColumnDefaultClause nodes: the node's type, then nothing else.</summary>
        public partial class SqlAlterDropColumnDefaultClauseMatcher : BaseTypeMatcher
        {
            public SqlAlterDropColumnDefaultClauseMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterDropColumnDefaultClause _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterIdentityColumnSpecification1 nodes: the node's type, then SetIdentity, ColumnOption.</summary>
        public partial class SqlAlterIdentityColumnSpecification1Matcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SetIdentityPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption> ColumnOptionPropMatcher;

            public SqlAlterIdentityColumnSpecification1Matcher(global::Zenletia.Common.Tools.Matching.IMatcher SetIdentityPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption> ColumnOptionPropMatcher)
            {
                this.SetIdentityPropMatcher = SetIdentityPropMatcher;
                this.ColumnOptionPropMatcher = ColumnOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1 typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SetIdentityPropMatcher.MatchCompound(typedCompound.SetIdentity);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ColumnOptionPropMatcher.Match(0, typedCompound.ColumnOption);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification1 typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SetIdentityPropMatcher.MultiMatchCompound(typedCompound.SetIdentity, bs, ctxt));
                var results2 = results1.SelectMany(bs => ColumnOptionPropMatcher.MultiMatch(0, typedCompound.ColumnOption, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterIdentityColumnSpecification1 _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetIdentity` :");
                this.SetIdentityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnOption` :");
                this.ColumnOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterIdentityColumnSpecification2 nodes: the node's type, then AlterIdentity.</summary>
        public partial class SqlAlterIdentityColumnSpecification2Matcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption> AlterIdentityPropMatcher;

            public SqlAlterIdentityColumnSpecification2Matcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnOption> AlterIdentityPropMatcher)
            {
                this.AlterIdentityPropMatcher = AlterIdentityPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2 typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = AlterIdentityPropMatcher.Match(0, typedCompound.AlterIdentity);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterIdentityColumnSpecification2 typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => AlterIdentityPropMatcher.MultiMatch(0, typedCompound.AlterIdentity, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterIdentityColumnSpecification2 _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AlterIdentity` :");
                this.AlterIdentityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterIndex nodes: the node's type, then IndexName, Action.</summary>
        public partial class SqlAlterIndexMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher;

            public SqlAlterIndexMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher)
            {
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterIndex typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.IndexName.HasValue && IndexNamePropMatcher.Specified)
                    subres = IndexNamePropMatcher.Matcher.MatchCompound(typedCompound.IndexName.Value);
                else if (!typedCompound.IndexName.HasValue && !IndexNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ActionPropMatcher.MatchCompound(typedCompound.Action);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterIndex typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.IndexName.HasValue && IndexNamePropMatcher.Specified ? IndexNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.IndexName.Value, bs, ctxt) : !typedCompound.IndexName.HasValue && !IndexNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => ActionPropMatcher.MultiMatchCompound(typedCompound.Action, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                this.ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterRoutineStatement nodes: the node's type, then RoutineDesignator, Options.</summary>
        public partial class SqlAlterRoutineStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher RoutineDesignatorPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> OptionsPropMatcher;

            public SqlAlterRoutineStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher RoutineDesignatorPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> OptionsPropMatcher)
            {
                this.RoutineDesignatorPropMatcher = RoutineDesignatorPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterRoutineStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = RoutineDesignatorPropMatcher.MatchCompound(typedCompound.RoutineDesignator);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = OptionsPropMatcher.Match(0, typedCompound.Options);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterRoutineStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => RoutineDesignatorPropMatcher.MultiMatchCompound(typedCompound.RoutineDesignator, bs, ctxt));
                var results2 = results1.SelectMany(bs => OptionsPropMatcher.MultiMatch(0, typedCompound.Options, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterRoutineStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoutineDesignator` :");
                this.RoutineDesignatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterSequenceStatement nodes: the node's type, then IfExists, SequenceName, Options.</summary>
        public partial class SqlAlterSequenceStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher SequenceNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption> OptionsPropMatcher;

            public SqlAlterSequenceStatementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SequenceNamePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption> OptionsPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.SequenceNamePropMatcher = SequenceNamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterSequenceStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    subres = IfExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfExists.Value);
                else if (!typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = SequenceNamePropMatcher.MatchCompound(typedCompound.SequenceName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = OptionsPropMatcher.Match(0, typedCompound.Options);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterSequenceStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified ? IfExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfExists.Value, bs, ctxt) : !typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => SequenceNamePropMatcher.MultiMatchCompound(typedCompound.SequenceName, bs, ctxt));
                var results3 = results2.SelectMany(bs => OptionsPropMatcher.MultiMatch(0, typedCompound.Options, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterSequenceStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SequenceName` :");
                this.SequenceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterSynonym nodes: the node's type, then SynonymName, Action.</summary>
        public partial class SqlAlterSynonymMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SynonymNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher;

            public SqlAlterSynonymMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SynonymNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher)
            {
                this.SynonymNamePropMatcher = SynonymNamePropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterSynonym typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SynonymNamePropMatcher.MatchCompound(typedCompound.SynonymName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ActionPropMatcher.MatchCompound(typedCompound.Action);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterSynonym typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SynonymNamePropMatcher.MultiMatchCompound(typedCompound.SynonymName, bs, ctxt));
                var results2 = results1.SelectMany(bs => ActionPropMatcher.MultiMatchCompound(typedCompound.Action, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterSynonym _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SynonymName` :");
                this.SynonymNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                this.ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterTableConstraintDefinition nodes: the node's type, then ConstraintName, Characteristics.</summary>
        public partial class SqlAlterTableConstraintDefinitionMatcher : BaseTypeMatcher
        {
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterTableConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Characteristics` :");
                this.CharacteristicsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterTableDetachPartition nodes: the node's type, then PartitionName.</summary>
        public partial class SqlAlterTableDetachPartitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher PartitionNamePropMatcher;

            public SqlAlterTableDetachPartitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PartitionNamePropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableDetachPartition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = PartitionNamePropMatcher.MatchCompound(typedCompound.PartitionName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableDetachPartition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => PartitionNamePropMatcher.MultiMatchCompound(typedCompound.PartitionName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterTableDetachPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterTableDropColumnDefaultClause nodes: the node's type, then DropDefault.</summary>
        public partial class SqlAlterTableDropColumnDefaultClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DropDefaultPropMatcher;

            public SqlAlterTableDropColumnDefaultClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DropDefaultPropMatcher)
            {
                this.DropDefaultPropMatcher = DropDefaultPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DropDefaultPropMatcher.MatchCompound(typedCompound.DropDefault);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableDropColumnDefaultClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DropDefaultPropMatcher.MultiMatchCompound(typedCompound.DropDefault, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterTableDropColumnDefaultClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DropDefault` :");
                this.DropDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterTableRename nodes: the node's type, then AlterRename.</summary>
        public partial class SqlAlterTableRenameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher AlterRenamePropMatcher;

            public SqlAlterTableRenameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AlterRenamePropMatcher)
            {
                this.AlterRenamePropMatcher = AlterRenamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableRename typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = AlterRenamePropMatcher.MatchCompound(typedCompound.AlterRename);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableRename typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => AlterRenamePropMatcher.MultiMatchCompound(typedCompound.AlterRename, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterTableRename _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AlterRename` :");
                this.AlterRenamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterTableStatement nodes: the node's type, then TableName, AlterTableAction.</summary>
        public partial class SqlAlterTableStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher;

            public SqlAlterTableStatementMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TableNamePropMatcher.Match(0, typedCompound.TableName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = AlterTableActionPropMatcher.Match(0, typedCompound.AlterTableAction);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTableStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TableNamePropMatcher.MultiMatch(0, typedCompound.TableName, bs, ctxt));
                var results2 = results1.SelectMany(bs => AlterTableActionPropMatcher.MultiMatch(0, typedCompound.AlterTableAction, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterTableStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterTableAction` :");
                this.AlterTableActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterTypeStatement nodes: the node's type, then Name, AlterTypeActions.</summary>
        public partial class SqlAlterTypeStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlAlterStatementAction> AlterTypeActionsPropMatcher;

            public SqlAlterTypeStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlAlterStatementAction> AlterTypeActionsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.AlterTypeActionsPropMatcher = AlterTypeActionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTypeStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NamePropMatcher.MatchCompound(typedCompound.Name);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = AlterTypeActionsPropMatcher.Match(0, typedCompound.AlterTypeActions);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterTypeStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs, ctxt));
                var results2 = results1.SelectMany(bs => AlterTypeActionsPropMatcher.MultiMatch(0, typedCompound.AlterTypeActions, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterTypeStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterTypeActions` :");
                this.AlterTypeActionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAlterViewStatement nodes: the node's type, then IfExists, ViewName, AlterViewOption.</summary>
        public partial class SqlAlterViewStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ViewNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher AlterViewOptionPropMatcher;

            public SqlAlterViewStatementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ViewNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher AlterViewOptionPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ViewNamePropMatcher = ViewNamePropMatcher;
                this.AlterViewOptionPropMatcher = AlterViewOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterViewStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    subres = IfExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfExists.Value);
                else if (!typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ViewNamePropMatcher.MatchCompound(typedCompound.ViewName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = AlterViewOptionPropMatcher.MatchCompound(typedCompound.AlterViewOption);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAlterViewStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified ? IfExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfExists.Value, bs, ctxt) : !typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => ViewNamePropMatcher.MultiMatchCompound(typedCompound.ViewName, bs, ctxt));
                var results3 = results2.SelectMany(bs => AlterViewOptionPropMatcher.MultiMatchCompound(typedCompound.AlterViewOption, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterViewStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ViewName` :");
                this.ViewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterViewOption` :");
                this.AlterViewOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlArrayType nodes: the node's type, then DataType.</summary>
        public partial class SqlArrayTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;

            public SqlArrayTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlArrayType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlArrayType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlArrayType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAsIsComment nodes: the node's type, then AsOrIs, Comment.</summary>
        public partial class SqlAsIsCommentMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AsOrIsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher CommentPropMatcher;

            public SqlAsIsCommentMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher AsOrIsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher CommentPropMatcher)
            {
                this.AsOrIsPropMatcher = AsOrIsPropMatcher;
                this.CommentPropMatcher = CommentPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAsIsComment typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.AsOrIs.HasValue && AsOrIsPropMatcher.Specified)
                    subres = AsOrIsPropMatcher.Matcher.MatchAtom(typedCompound.AsOrIs.Value);
                else if (!typedCompound.AsOrIs.HasValue && !AsOrIsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = CommentPropMatcher.MatchCompound(typedCompound.Comment);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAsIsComment typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.AsOrIs.HasValue && AsOrIsPropMatcher.Specified ? AsOrIsPropMatcher.Matcher.MultiMatchAtom(typedCompound.AsOrIs.Value, bs, ctxt) : !typedCompound.AsOrIs.HasValue && !AsOrIsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => CommentPropMatcher.MultiMatchCompound(typedCompound.Comment, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsIsComment _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsOrIs` :");
                this.AsOrIsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comment` :");
                this.CommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAsSubqueryClause nodes: the node's type, then ColumnNameList, Aas, TableSubquery, WithOrWithoutData.</summary>
        public partial class SqlAsSubqueryClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TableSubqueryPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrWithoutDataPropMatcher;

            public SqlAsSubqueryClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableSubqueryPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrWithoutDataPropMatcher)
            {
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
                this.WithOrWithoutDataPropMatcher = WithOrWithoutDataPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAsSubqueryClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
                    subres = ColumnNameListPropMatcher.Matcher.MatchCompound(typedCompound.ColumnNameList.Value);
                else if (!typedCompound.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Aas.HasValue && AasPropMatcher.Specified)
                    subres = AasPropMatcher.Matcher.MatchAtom(typedCompound.Aas.Value);
                else if (!typedCompound.Aas.HasValue && !AasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = TableSubqueryPropMatcher.MatchCompound(typedCompound.TableSubquery);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.WithOrWithoutData.HasValue && WithOrWithoutDataPropMatcher.Specified)
                    subres = WithOrWithoutDataPropMatcher.Matcher.MatchCompound(typedCompound.WithOrWithoutData.Value);
                else if (!typedCompound.WithOrWithoutData.HasValue && !WithOrWithoutDataPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAsSubqueryClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified ? ColumnNameListPropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnNameList.Value, bs, ctxt) : !typedCompound.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Aas.Value, bs, ctxt) : !typedCompound.Aas.HasValue && !AasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => TableSubqueryPropMatcher.MultiMatchCompound(typedCompound.TableSubquery, bs, ctxt));
                var results4 = results3.SelectMany(bs => typedCompound.WithOrWithoutData.HasValue && WithOrWithoutDataPropMatcher.Specified ? WithOrWithoutDataPropMatcher.Matcher.MultiMatchCompound(typedCompound.WithOrWithoutData.Value, bs, ctxt) : !typedCompound.WithOrWithoutData.HasValue && !WithOrWithoutDataPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsSubqueryClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNameList` :");
                this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableSubquery` :");
                this.TableSubqueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithOrWithoutData` :");
                this.WithOrWithoutDataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlAtTimeZone nodes: the node's type, then Specifier.</summary>
        public partial class SqlAtTimeZoneMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SpecifierPropMatcher;

            public SqlAtTimeZoneMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SpecifierPropMatcher)
            {
                this.SpecifierPropMatcher = SpecifierPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAtTimeZone typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SpecifierPropMatcher.MatchCompound(typedCompound.Specifier);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlAtTimeZone typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SpecifierPropMatcher.MultiMatchCompound(typedCompound.Specifier, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAtTimeZone _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Specifier` :");
                this.SpecifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlBetweenPredicate nodes: the node's type, then LeftExpr, BetweenPredicatePart2.</summary>
        public partial class SqlBetweenPredicateMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftExprPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher BetweenPredicatePart2PropMatcher;

            public SqlBetweenPredicateMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftExprPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher BetweenPredicatePart2PropMatcher)
            {
                this.LeftExprPropMatcher = LeftExprPropMatcher;
                this.BetweenPredicatePart2PropMatcher = BetweenPredicatePart2PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBetweenPredicate typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftExprPropMatcher.MatchCompound(typedCompound.LeftExpr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = BetweenPredicatePart2PropMatcher.MatchCompound(typedCompound.BetweenPredicatePart2);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBetweenPredicate typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftExprPropMatcher.MultiMatchCompound(typedCompound.LeftExpr, bs, ctxt));
                var results2 = results1.SelectMany(bs => BetweenPredicatePart2PropMatcher.MultiMatchCompound(typedCompound.BetweenPredicatePart2, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlBetweenPredicate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LeftExpr` :");
                this.LeftExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BetweenPredicatePart2` :");
                this.BetweenPredicatePart2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlBetweenPredicatePart2 nodes: the node's type, then Not, Expr, Expr2.</summary>
        public partial class SqlBetweenPredicatePart2Matcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher Expr2PropMatcher;

            public SqlBetweenPredicatePart2Matcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher Expr2PropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
                this.Expr2PropMatcher = Expr2PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBetweenPredicatePart2 typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = Expr2PropMatcher.MatchCompound(typedCompound.Expr2);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBetweenPredicatePart2 typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                var results3 = results2.SelectMany(bs => Expr2PropMatcher.MultiMatchCompound(typedCompound.Expr2, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlBetweenPredicatePart2 _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr2` :");
                this.Expr2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlBitwiseNot nodes: the node's type, then Expr.</summary>
        public partial class SqlBitwiseNotMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlBitwiseNotMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBitwiseNot typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBitwiseNot typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlBitwiseNot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlBothTrimSpecification nodes: the node's type, then nothing else.</summary>
        public partial class SqlBothTrimSpecificationMatcher : BaseTypeMatcher
        {
            public SqlBothTrimSpecificationMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBothTrimSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlBothTrimSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlBothTrimSpecification _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlByExpr nodes: the node's type, then Expr.</summary>
        public partial class SqlByExprMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlByExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlByExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlByExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlByExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCascadeDropBehavior nodes: the node's type, then nothing else.</summary>
        public partial class SqlCascadeDropBehaviorMatcher : BaseTypeMatcher
        {
            public SqlCascadeDropBehaviorMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCascadeDropBehavior typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCascadeDropBehavior typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCascadeDropBehavior _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCaseElseStatement nodes: the node's type, then Stats.</summary>
        public partial class SqlCaseElseStatementMatcher : BaseTypeMatcher
        {
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCaseElseStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                this.StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCaseStatement nodes: the node's type, then ValueToMatch, WhenCases, ElseCase, Case2.</summary>
        public partial class SqlCaseStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ValueToMatchPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlCaseWhenStatement> WhenCasesPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ElseCasePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher Case2PropMatcher;

            public SqlCaseStatementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ValueToMatchPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlCaseWhenStatement> WhenCasesPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ElseCasePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher Case2PropMatcher)
            {
                this.ValueToMatchPropMatcher = ValueToMatchPropMatcher;
                this.WhenCasesPropMatcher = WhenCasesPropMatcher;
                this.ElseCasePropMatcher = ElseCasePropMatcher;
                this.Case2PropMatcher = Case2PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCaseStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.ValueToMatch.HasValue && ValueToMatchPropMatcher.Specified)
                    subres = ValueToMatchPropMatcher.Matcher.MatchCompound(typedCompound.ValueToMatch.Value);
                else if (!typedCompound.ValueToMatch.HasValue && !ValueToMatchPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = WhenCasesPropMatcher.Match(0, typedCompound.WhenCases);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ElseCase.HasValue && ElseCasePropMatcher.Specified)
                    subres = ElseCasePropMatcher.Matcher.MatchCompound(typedCompound.ElseCase.Value);
                else if (!typedCompound.ElseCase.HasValue && !ElseCasePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Case2.HasValue && Case2PropMatcher.Specified)
                    subres = Case2PropMatcher.Matcher.MatchAtom(typedCompound.Case2.Value);
                else if (!typedCompound.Case2.HasValue && !Case2PropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCaseStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.ValueToMatch.HasValue && ValueToMatchPropMatcher.Specified ? ValueToMatchPropMatcher.Matcher.MultiMatchCompound(typedCompound.ValueToMatch.Value, bs, ctxt) : !typedCompound.ValueToMatch.HasValue && !ValueToMatchPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => WhenCasesPropMatcher.MultiMatch(0, typedCompound.WhenCases, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.ElseCase.HasValue && ElseCasePropMatcher.Specified ? ElseCasePropMatcher.Matcher.MultiMatchCompound(typedCompound.ElseCase.Value, bs, ctxt) : !typedCompound.ElseCase.HasValue && !ElseCasePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.Case2.HasValue && Case2PropMatcher.Specified ? Case2PropMatcher.Matcher.MultiMatchAtom(typedCompound.Case2.Value, bs, ctxt) : !typedCompound.Case2.HasValue && !Case2PropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCaseStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueToMatch` :");
                this.ValueToMatchPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WhenCases` :");
                this.WhenCasesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElseCase` :");
                this.ElseCasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Case2` :");
                this.Case2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCaseWhenStatement nodes: the node's type, then CaseExpr, Stats.</summary>
        public partial class SqlCaseWhenStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> CaseExprPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatsPropMatcher;

            public SqlCaseWhenStatementMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> CaseExprPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatsPropMatcher)
            {
                this.CaseExprPropMatcher = CaseExprPropMatcher;
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCaseWhenStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = CaseExprPropMatcher.Match(0, typedCompound.CaseExpr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = StatsPropMatcher.Match(0, typedCompound.Stats);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCaseWhenStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => CaseExprPropMatcher.MultiMatch(0, typedCompound.CaseExpr, bs, ctxt));
                var results2 = results1.SelectMany(bs => StatsPropMatcher.MultiMatch(0, typedCompound.Stats, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCaseWhenStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CaseExpr` :");
                this.CaseExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                this.StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCharacterVaryingType nodes: the node's type, then CharacterType, Size.</summary>
        public partial class SqlCharacterVaryingTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher CharacterTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher;

            public SqlCharacterVaryingTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CharacterTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
            {
                this.CharacterTypePropMatcher = CharacterTypePropMatcher;
                this.SizePropMatcher = SizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCharacterVaryingType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = CharacterTypePropMatcher.MatchAtom(typedCompound.CharacterType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Size.HasValue && SizePropMatcher.Specified)
                    subres = SizePropMatcher.Matcher.MatchCompound(typedCompound.Size.Value);
                else if (!typedCompound.Size.HasValue && !SizePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCharacterVaryingType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => CharacterTypePropMatcher.MultiMatchAtom(typedCompound.CharacterType, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Size.HasValue && SizePropMatcher.Specified ? SizePropMatcher.Matcher.MultiMatchCompound(typedCompound.Size.Value, bs, ctxt) : !typedCompound.Size.HasValue && !SizePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCharacterVaryingType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CharacterType` :");
                this.CharacterTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlClusterBy nodes: the node's type, then Cluster, Lpar, ElementList, Rpar.</summary>
        public partial class SqlClusterByMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ClusterPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ElementListPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;

            public SqlClusterByMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ClusterPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ElementListPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
            {
                this.ClusterPropMatcher = ClusterPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementListPropMatcher = ElementListPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlClusterBy typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ClusterPropMatcher.MatchCompound(typedCompound.Cluster);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    subres = LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ElementListPropMatcher.Match(0, typedCompound.ElementList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    subres = RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlClusterBy typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ClusterPropMatcher.MultiMatchCompound(typedCompound.Cluster, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Lpar.HasValue && LparPropMatcher.Specified ? LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, bs, ctxt) : !typedCompound.Lpar.HasValue && !LparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => ElementListPropMatcher.MultiMatch(0, typedCompound.ElementList, bs, ctxt));
                var results4 = results3.SelectMany(bs => typedCompound.Rpar.HasValue && RparPropMatcher.Specified ? RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, bs, ctxt) : !typedCompound.Rpar.HasValue && !RparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlClusterBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Cluster` :");
                this.ClusterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElementList` :");
                this.ElementListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCluster nodes: the node's type, then nothing else.</summary>
        public partial class SqlClusterMatcher : BaseTypeMatcher
        {
            public SqlClusterMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCluster typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCluster typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCluster _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlColumnDefinition nodes: the node's type, then ColumnName, ColumnType, ColumnOptions.</summary>
        public partial class SqlColumnDefinitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnOptionsPropMatcher;

            public SqlColumnDefinitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnTypePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnOptionsPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.ColumnTypePropMatcher = ColumnTypePropMatcher;
                this.ColumnOptionsPropMatcher = ColumnOptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlColumnDefinition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnNamePropMatcher.MatchCompound(typedCompound.ColumnName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ColumnType.HasValue && ColumnTypePropMatcher.Specified)
                    subres = ColumnTypePropMatcher.Matcher.MatchCompound(typedCompound.ColumnType.Value);
                else if (!typedCompound.ColumnType.HasValue && !ColumnTypePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ColumnOptionsPropMatcher.Match(0, typedCompound.ColumnOptions);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlColumnDefinition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnNamePropMatcher.MultiMatchCompound(typedCompound.ColumnName, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.ColumnType.HasValue && ColumnTypePropMatcher.Specified ? ColumnTypePropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnType.Value, bs, ctxt) : !typedCompound.ColumnType.HasValue && !ColumnTypePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => ColumnOptionsPropMatcher.MultiMatch(0, typedCompound.ColumnOptions, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnType` :");
                this.ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnOptions` :");
                this.ColumnOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCommentClause nodes: the node's type, then Literal.</summary>
        public partial class SqlCommentClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public SqlCommentClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCommentClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralPropMatcher.MatchCompound(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCommentClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LiteralPropMatcher.MultiMatchCompound(typedCompound.Literal, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCommentClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCommentOn nodes: the node's type, then On, CommentedObjectType, AsIsComment.</summary>
        public partial class SqlCommentOnMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OnPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CommentedObjectTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AsIsCommentPropMatcher;

            public SqlCommentOnMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OnPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommentedObjectTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AsIsCommentPropMatcher)
            {
                this.OnPropMatcher = OnPropMatcher;
                this.CommentedObjectTypePropMatcher = CommentedObjectTypePropMatcher;
                this.AsIsCommentPropMatcher = AsIsCommentPropMatcher;
            }

        }

        /// <summary>Matches SqlCommonTableExpression nodes: the node's type, then Recursive, QueryName, WithColumnNameList, Aas, Query, Search, Cycle.</summary>
        public partial class SqlCommonTableExpressionMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCommonTableExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Recursive.HasValue && RecursivePropMatcher.Specified)
                    subres = RecursivePropMatcher.Matcher.MatchAtom(typedCompound.Recursive.Value);
                else if (!typedCompound.Recursive.HasValue && !RecursivePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = QueryNamePropMatcher.MatchCompound(typedCompound.QueryName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.WithColumnNameList.HasValue && WithColumnNameListPropMatcher.Specified)
                    subres = WithColumnNameListPropMatcher.Matcher.MatchCompound(typedCompound.WithColumnNameList.Value);
                else if (!typedCompound.WithColumnNameList.HasValue && !WithColumnNameListPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Aas.HasValue && AasPropMatcher.Specified)
                    subres = AasPropMatcher.Matcher.MatchAtom(typedCompound.Aas.Value);
                else if (!typedCompound.Aas.HasValue && !AasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = QueryPropMatcher.MatchCompound(typedCompound.Query);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Search.HasValue && SearchPropMatcher.Specified)
                    subres = SearchPropMatcher.Matcher.MatchCompound(typedCompound.Search.Value);
                else if (!typedCompound.Search.HasValue && !SearchPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Cycle.HasValue && CyclePropMatcher.Specified)
                    subres = CyclePropMatcher.Matcher.MatchCompound(typedCompound.Cycle.Value);
                else if (!typedCompound.Cycle.HasValue && !CyclePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCommonTableExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Recursive.HasValue && RecursivePropMatcher.Specified ? RecursivePropMatcher.Matcher.MultiMatchAtom(typedCompound.Recursive.Value, bs, ctxt) : !typedCompound.Recursive.HasValue && !RecursivePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => QueryNamePropMatcher.MultiMatchCompound(typedCompound.QueryName, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.WithColumnNameList.HasValue && WithColumnNameListPropMatcher.Specified ? WithColumnNameListPropMatcher.Matcher.MultiMatchCompound(typedCompound.WithColumnNameList.Value, bs, ctxt) : !typedCompound.WithColumnNameList.HasValue && !WithColumnNameListPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Aas.Value, bs, ctxt) : !typedCompound.Aas.HasValue && !AasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => QueryPropMatcher.MultiMatchCompound(typedCompound.Query, bs, ctxt));
                var results6 = results5.SelectMany(bs => typedCompound.Search.HasValue && SearchPropMatcher.Specified ? SearchPropMatcher.Matcher.MultiMatchCompound(typedCompound.Search.Value, bs, ctxt) : !typedCompound.Search.HasValue && !SearchPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results7 = results6.SelectMany(bs => typedCompound.Cycle.HasValue && CyclePropMatcher.Specified ? CyclePropMatcher.Matcher.MultiMatchCompound(typedCompound.Cycle.Value, bs, ctxt) : !typedCompound.Cycle.HasValue && !CyclePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results7)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCommonTableExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Recursive` :");
                this.RecursivePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryName` :");
                this.QueryNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithColumnNameList` :");
                this.WithColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                this.QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Search` :");
                this.SearchPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Cycle` :");
                this.CyclePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCompilationUnit nodes: the node's type, then Statements.</summary>
        public partial class SqlCompilationUnitMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTopLevelStatement> StatementsPropMatcher;

            public SqlCompilationUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTopLevelStatement> StatementsPropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCompilationUnit typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StatementsPropMatcher.Match(0, typedCompound.Statements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCompilationUnit typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StatementsPropMatcher.MultiMatch(0, typedCompound.Statements, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCompilationUnit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCompoundStat nodes: the node's type, then Statements, Exception, EndLabelName.</summary>
        public partial class SqlCompoundStatMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ExceptionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher;

            public SqlCompoundStatMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ExceptionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
                this.ExceptionPropMatcher = ExceptionPropMatcher;
                this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCompoundStat typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StatementsPropMatcher.Match(0, typedCompound.Statements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Exception.HasValue && ExceptionPropMatcher.Specified)
                    subres = ExceptionPropMatcher.Matcher.MatchCompound(typedCompound.Exception.Value);
                else if (!typedCompound.Exception.HasValue && !ExceptionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
                    subres = EndLabelNamePropMatcher.Matcher.MatchCompound(typedCompound.EndLabelName.Value);
                else if (!typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCompoundStat typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StatementsPropMatcher.MultiMatch(0, typedCompound.Statements, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Exception.HasValue && ExceptionPropMatcher.Specified ? ExceptionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Exception.Value, bs, ctxt) : !typedCompound.Exception.HasValue && !ExceptionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified ? EndLabelNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.EndLabelName.Value, bs, ctxt) : !typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCompoundStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Exception` :");
                this.ExceptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndLabelName` :");
                this.EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlConditionHandlerValue nodes: the node's type, then ConditionValue.</summary>
        public partial class SqlConditionHandlerValueMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ConditionValuePropMatcher;

            public SqlConditionHandlerValueMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConditionValuePropMatcher)
            {
                this.ConditionValuePropMatcher = ConditionValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConditionHandlerValue typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ConditionValuePropMatcher.MatchAtom(typedCompound.ConditionValue);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConditionHandlerValue typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ConditionValuePropMatcher.MultiMatchAtom(typedCompound.ConditionValue, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlConditionHandlerValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionValue` :");
                this.ConditionValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlConnect nodes: the node's type, then ToConectionTarget, Using.</summary>
        public partial class SqlConnectMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ToConectionTargetPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher;

            public SqlConnectMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ToConectionTargetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher)
            {
                this.ToConectionTargetPropMatcher = ToConectionTargetPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnect typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.ToConectionTarget.HasValue && ToConectionTargetPropMatcher.Specified)
                    subres = ToConectionTargetPropMatcher.Matcher.MatchCompound(typedCompound.ToConectionTarget.Value);
                else if (!typedCompound.ToConectionTarget.HasValue && !ToConectionTargetPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Using.HasValue && UsingPropMatcher.Specified)
                    subres = UsingPropMatcher.Matcher.MatchCompound(typedCompound.Using.Value);
                else if (!typedCompound.Using.HasValue && !UsingPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnect typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.ToConectionTarget.HasValue && ToConectionTargetPropMatcher.Specified ? ToConectionTargetPropMatcher.Matcher.MultiMatchCompound(typedCompound.ToConectionTarget.Value, bs, ctxt) : !typedCompound.ToConectionTarget.HasValue && !ToConectionTargetPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Using.HasValue && UsingPropMatcher.Specified ? UsingPropMatcher.Matcher.MultiMatchCompound(typedCompound.Using.Value, bs, ctxt) : !typedCompound.Using.HasValue && !UsingPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlConnect _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ToConectionTarget` :");
                this.ToConectionTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlConnectToAlias nodes: the node's type, then Expr.</summary>
        public partial class SqlConnectToAliasMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlConnectToAliasMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnectToAlias typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnectToAlias typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlConnectToAlias _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlConnectToServer nodes: the node's type, then ServerName, Alias, User.</summary>
        public partial class SqlConnectToServerMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ServerNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher UserPropMatcher;

            public SqlConnectToServerMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ServerNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UserPropMatcher)
            {
                this.ServerNamePropMatcher = ServerNamePropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.UserPropMatcher = UserPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnectToServer typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ServerNamePropMatcher.MatchCompound(typedCompound.ServerName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchCompound(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.User.HasValue && UserPropMatcher.Specified)
                    subres = UserPropMatcher.Matcher.MatchCompound(typedCompound.User.Value);
                else if (!typedCompound.User.HasValue && !UserPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnectToServer typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ServerNamePropMatcher.MultiMatchCompound(typedCompound.ServerName, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchCompound(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.User.HasValue && UserPropMatcher.Specified ? UserPropMatcher.Matcher.MultiMatchCompound(typedCompound.User.Value, bs, ctxt) : !typedCompound.User.HasValue && !UserPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlConnectToServer _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ServerName` :");
                this.ServerNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.User` :");
                this.UserPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlConnectToUser nodes: the node's type, then Expr.</summary>
        public partial class SqlConnectToUserMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlConnectToUserMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnectToUser typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlConnectToUser typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlConnectToUser _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlContainsOrNoSQL nodes: the node's type, then NoOrContains.</summary>
        public partial class SqlContainsOrNoSQLMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NoOrContainsPropMatcher;

            public SqlContainsOrNoSQLMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NoOrContainsPropMatcher)
            {
                this.NoOrContainsPropMatcher = NoOrContainsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlContainsOrNoSQL typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NoOrContainsPropMatcher.MatchAtom(typedCompound.NoOrContains);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlContainsOrNoSQL typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NoOrContainsPropMatcher.MultiMatchAtom(typedCompound.NoOrContains, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlContainsOrNoSQL _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NoOrContains` :");
                this.NoOrContainsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlContinueOrExitWithHandler nodes: the node's type, then ContinueOrExit, Handler.</summary>
        public partial class SqlContinueOrExitWithHandlerMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ContinueOrExitPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher HandlerPropMatcher;

            public SqlContinueOrExitWithHandlerMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ContinueOrExitPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher HandlerPropMatcher)
            {
                this.ContinueOrExitPropMatcher = ContinueOrExitPropMatcher;
                this.HandlerPropMatcher = HandlerPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlContinueOrExitWithHandler typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ContinueOrExitPropMatcher.MatchAtom(typedCompound.ContinueOrExit);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Handler.HasValue && HandlerPropMatcher.Specified)
                    subres = HandlerPropMatcher.Matcher.MatchAtom(typedCompound.Handler.Value);
                else if (!typedCompound.Handler.HasValue && !HandlerPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlContinueOrExitWithHandler typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ContinueOrExitPropMatcher.MultiMatchAtom(typedCompound.ContinueOrExit, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Handler.HasValue && HandlerPropMatcher.Specified ? HandlerPropMatcher.Matcher.MultiMatchAtom(typedCompound.Handler.Value, bs, ctxt) : !typedCompound.Handler.HasValue && !HandlerPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlContinueOrExitWithHandler _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ContinueOrExit` :");
                this.ContinueOrExitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Handler` :");
                this.HandlerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCreateDatabase nodes: the node's type, then IfNotExists, Name, Options.</summary>
        public partial class SqlCreateDatabaseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlDdlOption> OptionsPropMatcher;

            public SqlCreateDatabaseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlDdlOption> OptionsPropMatcher)
            {
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

        }

        /// <summary>Matches SqlCreateExternalTableStart nodes: the node's type, then OrReplace, TableScope, IfNotExists.</summary>
        public partial class SqlCreateExternalTableStartMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateExternalTableStart typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified)
                    subres = OrReplacePropMatcher.Matcher.MatchCompound(typedCompound.OrReplace.Value);
                else if (!typedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.TableScope.HasValue && TableScopePropMatcher.Specified)
                    subres = TableScopePropMatcher.Matcher.MatchCompound(typedCompound.TableScope.Value);
                else if (!typedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                    subres = IfNotExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfNotExists.Value);
                else if (!typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateExternalTableStart typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified ? OrReplacePropMatcher.Matcher.MultiMatchCompound(typedCompound.OrReplace.Value, bs, ctxt) : !typedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.TableScope.HasValue && TableScopePropMatcher.Specified ? TableScopePropMatcher.Matcher.MultiMatchCompound(typedCompound.TableScope.Value, bs, ctxt) : !typedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ? IfNotExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfNotExists.Value, bs, ctxt) : !typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateExternalTableStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableScope` :");
                this.TableScopePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCreateSynonym nodes: the node's type, then SynonymName, ObjectName.</summary>
        public partial class SqlCreateSynonymMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SynonymNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ObjectNamePropMatcher;

            public SqlCreateSynonymMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SynonymNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ObjectNamePropMatcher)
            {
                this.SynonymNamePropMatcher = SynonymNamePropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateSynonym typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SynonymNamePropMatcher.MatchCompound(typedCompound.SynonymName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ObjectNamePropMatcher.MatchCompound(typedCompound.ObjectName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateSynonym typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SynonymNamePropMatcher.MultiMatchCompound(typedCompound.SynonymName, bs, ctxt));
                var results2 = results1.SelectMany(bs => ObjectNamePropMatcher.MultiMatchCompound(typedCompound.ObjectName, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateSynonym _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SynonymName` :");
                this.SynonymNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCreateTable nodes: the node's type, then TableStart, TableName, PropertiesOptions, TableContentsSource, CreateTableOptions.</summary>
        public partial class SqlCreateTableMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TableStartPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCreateTableProperty> PropertiesOptionsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TableContentsSourcePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> CreateTableOptionsPropMatcher;

            public SqlCreateTableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableStartPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCreateTableProperty> PropertiesOptionsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TableContentsSourcePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> CreateTableOptionsPropMatcher)
            {
                this.TableStartPropMatcher = TableStartPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.PropertiesOptionsPropMatcher = PropertiesOptionsPropMatcher;
                this.TableContentsSourcePropMatcher = TableContentsSourcePropMatcher;
                this.CreateTableOptionsPropMatcher = CreateTableOptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateTable typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TableStartPropMatcher.MatchCompound(typedCompound.TableStart);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = TableNamePropMatcher.MatchCompound(typedCompound.TableName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = PropertiesOptionsPropMatcher.Match(0, typedCompound.PropertiesOptions);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.TableContentsSource.HasValue && TableContentsSourcePropMatcher.Specified)
                    subres = TableContentsSourcePropMatcher.Matcher.MatchCompound(typedCompound.TableContentsSource.Value);
                else if (!typedCompound.TableContentsSource.HasValue && !TableContentsSourcePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = CreateTableOptionsPropMatcher.Match(0, typedCompound.CreateTableOptions);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateTable typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TableStartPropMatcher.MultiMatchCompound(typedCompound.TableStart, bs, ctxt));
                var results2 = results1.SelectMany(bs => TableNamePropMatcher.MultiMatchCompound(typedCompound.TableName, bs, ctxt));
                var results3 = results2.SelectMany(bs => PropertiesOptionsPropMatcher.MultiMatch(0, typedCompound.PropertiesOptions, bs, ctxt));
                var results4 = results3.SelectMany(bs => typedCompound.TableContentsSource.HasValue && TableContentsSourcePropMatcher.Specified ? TableContentsSourcePropMatcher.Matcher.MultiMatchCompound(typedCompound.TableContentsSource.Value, bs, ctxt) : !typedCompound.TableContentsSource.HasValue && !TableContentsSourcePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => CreateTableOptionsPropMatcher.MultiMatch(0, typedCompound.CreateTableOptions, bs, ctxt));
                foreach (var result in results5)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableStart` :");
                this.TableStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PropertiesOptions` :");
                this.PropertiesOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableContentsSource` :");
                this.TableContentsSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CreateTableOptions` :");
                this.CreateTableOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCreateTableOnCommit nodes: the node's type, then CommitAction.</summary>
        public partial class SqlCreateTableOnCommitMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher CommitActionPropMatcher;

            public SqlCreateTableOnCommitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CommitActionPropMatcher)
            {
                this.CommitActionPropMatcher = CommitActionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateTableOnCommit typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = CommitActionPropMatcher.MatchCompound(typedCompound.CommitAction);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateTableOnCommit typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => CommitActionPropMatcher.MultiMatchCompound(typedCompound.CommitAction, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateTableOnCommit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CommitAction` :");
                this.CommitActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCreateTableStart nodes: the node's type, then OrReplace, TableScope, IfNotExists.</summary>
        public partial class SqlCreateTableStartMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OrReplacePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TableScopePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher;

            public SqlCreateTableStartMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OrReplacePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TableScopePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.TableScopePropMatcher = TableScopePropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateTableStart typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified)
                    subres = OrReplacePropMatcher.Matcher.MatchCompound(typedCompound.OrReplace.Value);
                else if (!typedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.TableScope.HasValue && TableScopePropMatcher.Specified)
                    subres = TableScopePropMatcher.Matcher.MatchCompound(typedCompound.TableScope.Value);
                else if (!typedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                    subres = IfNotExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfNotExists.Value);
                else if (!typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCreateTableStart typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified ? OrReplacePropMatcher.Matcher.MultiMatchCompound(typedCompound.OrReplace.Value, bs, ctxt) : !typedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.TableScope.HasValue && TableScopePropMatcher.Specified ? TableScopePropMatcher.Matcher.MultiMatchCompound(typedCompound.TableScope.Value, bs, ctxt) : !typedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ? IfNotExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfNotExists.Value, bs, ctxt) : !typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateTableStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableScope` :");
                this.TableScopePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlCursorCall nodes: the node's type, then Name, Properties.</summary>
        public partial class SqlCursorCallMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher PropertiesPropMatcher;

            public SqlCursorCallMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher PropertiesPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }

        }

        /// <summary>Matches SqlCursorFetchOrientation nodes: the node's type, then Orientation, FromOrIn.</summary>
        public partial class SqlCursorFetchOrientationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OrientationPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FromOrInPropMatcher;

            public SqlCursorFetchOrientationMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OrientationPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FromOrInPropMatcher)
            {
                this.OrientationPropMatcher = OrientationPropMatcher;
                this.FromOrInPropMatcher = FromOrInPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCursorFetchOrientation typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Orientation.HasValue && OrientationPropMatcher.Specified)
                    subres = OrientationPropMatcher.Matcher.MatchCompound(typedCompound.Orientation.Value);
                else if (!typedCompound.Orientation.HasValue && !OrientationPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.FromOrIn.HasValue && FromOrInPropMatcher.Specified)
                    subres = FromOrInPropMatcher.Matcher.MatchAtom(typedCompound.FromOrIn.Value);
                else if (!typedCompound.FromOrIn.HasValue && !FromOrInPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlCursorFetchOrientation typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Orientation.HasValue && OrientationPropMatcher.Specified ? OrientationPropMatcher.Matcher.MultiMatchCompound(typedCompound.Orientation.Value, bs, ctxt) : !typedCompound.Orientation.HasValue && !OrientationPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.FromOrIn.HasValue && FromOrInPropMatcher.Specified ? FromOrInPropMatcher.Matcher.MultiMatchAtom(typedCompound.FromOrIn.Value, bs, ctxt) : !typedCompound.FromOrIn.HasValue && !FromOrInPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCursorFetchOrientation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Orientation` :");
                this.OrientationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromOrIn` :");
                this.FromOrInPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDataTypeSize nodes: the node's type, then Precision, Comma, Scale, LengthUnit.</summary>
        public partial class SqlDataTypeSizeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LengthUnitPropMatcher;

            public SqlDataTypeSizeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LengthUnitPropMatcher)
            {
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.LengthUnitPropMatcher = LengthUnitPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDataTypeSize typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified)
                    subres = PrecisionPropMatcher.Matcher.MatchCompound(typedCompound.Precision.Value);
                else if (!typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Comma.HasValue && CommaPropMatcher.Specified)
                    subres = CommaPropMatcher.Matcher.MatchAtom(typedCompound.Comma.Value);
                else if (!typedCompound.Comma.HasValue && !CommaPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Scale.HasValue && ScalePropMatcher.Specified)
                    subres = ScalePropMatcher.Matcher.MatchCompound(typedCompound.Scale.Value);
                else if (!typedCompound.Scale.HasValue && !ScalePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.LengthUnit.HasValue && LengthUnitPropMatcher.Specified)
                    subres = LengthUnitPropMatcher.Matcher.MatchCompound(typedCompound.LengthUnit.Value);
                else if (!typedCompound.LengthUnit.HasValue && !LengthUnitPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDataTypeSize typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified ? PrecisionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Precision.Value, bs, ctxt) : !typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Comma.HasValue && CommaPropMatcher.Specified ? CommaPropMatcher.Matcher.MultiMatchAtom(typedCompound.Comma.Value, bs, ctxt) : !typedCompound.Comma.HasValue && !CommaPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.Scale.HasValue && ScalePropMatcher.Specified ? ScalePropMatcher.Matcher.MultiMatchCompound(typedCompound.Scale.Value, bs, ctxt) : !typedCompound.Scale.HasValue && !ScalePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.LengthUnit.HasValue && LengthUnitPropMatcher.Specified ? LengthUnitPropMatcher.Matcher.MultiMatchCompound(typedCompound.LengthUnit.Value, bs, ctxt) : !typedCompound.LengthUnit.HasValue && !LengthUnitPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDataTypeSize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scale` :");
                this.ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LengthUnit` :");
                this.LengthUnitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDataUpdateStatement nodes: the node's type, then Update.</summary>
        public partial class SqlDataUpdateStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher UpdatePropMatcher;

            public SqlDataUpdateStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher UpdatePropMatcher)
            {
                this.UpdatePropMatcher = UpdatePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDataUpdateStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = UpdatePropMatcher.MatchCompound(typedCompound.Update);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDataUpdateStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => UpdatePropMatcher.MultiMatchCompound(typedCompound.Update, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDataUpdateStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Update` :");
                this.UpdatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDateLiteral nodes: the node's type, then Literal.</summary>
        public partial class SqlDateLiteralMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public SqlDateLiteralMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateLiteral typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralPropMatcher.MatchAtom(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateLiteral typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LiteralPropMatcher.MultiMatchAtom(typedCompound.Literal, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDateLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDate nodes: the node's type, then nothing else.</summary>
        public partial class SqlDateMatcher : BaseTypeMatcher
        {
            public SqlDateMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDate typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDate typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDate _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDateTimeDataType nodes: the node's type, then nothing else.</summary>
        public partial class SqlDateTimeDataTypeMatcher : BaseTypeMatcher
        {
            public SqlDateTimeDataTypeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateTimeDataType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateTimeDataType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDateTimeDataType _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDateTimeFactor nodes: the node's type, then Primary, TimeZone.</summary>
        public partial class SqlDateTimeFactorMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher PrimaryPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher;

            public SqlDateTimeFactorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PrimaryPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher)
            {
                this.PrimaryPropMatcher = PrimaryPropMatcher;
                this.TimeZonePropMatcher = TimeZonePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateTimeFactor typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = PrimaryPropMatcher.MatchCompound(typedCompound.Primary);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = TimeZonePropMatcher.MatchCompound(typedCompound.TimeZone);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateTimeFactor typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => PrimaryPropMatcher.MultiMatchCompound(typedCompound.Primary, bs, ctxt));
                var results2 = results1.SelectMany(bs => TimeZonePropMatcher.MultiMatchCompound(typedCompound.TimeZone, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDateTimeFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Primary` :");
                this.PrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TimeZone` :");
                this.TimeZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDatetimeFieldKeyword nodes: the node's type, then Keyword.</summary>
        public partial class SqlDatetimeFieldKeywordMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

            public SqlDatetimeFieldKeywordMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDatetimeFieldKeyword typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDatetimeFieldKeyword typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDatetimeFieldKeyword _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDateTimeType nodes: the node's type, then DateTime.</summary>
        public partial class SqlDateTimeTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DateTimePropMatcher;

            public SqlDateTimeTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DateTimePropMatcher)
            {
                this.DateTimePropMatcher = DateTimePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateTimeType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DateTimePropMatcher.MatchCompound(typedCompound.DateTime);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDateTimeType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DateTimePropMatcher.MultiMatchCompound(typedCompound.DateTime, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDateTimeType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DateTime` :");
                this.DateTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDeclareTableStart nodes: the node's type, then OrReplace, TableScope, IfNotExists.</summary>
        public partial class SqlDeclareTableStartMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OrReplacePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TableScopePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher;

            public SqlDeclareTableStartMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OrReplacePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TableScopePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.TableScopePropMatcher = TableScopePropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeclareTableStart typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified)
                    subres = OrReplacePropMatcher.Matcher.MatchCompound(typedCompound.OrReplace.Value);
                else if (!typedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.TableScope.HasValue && TableScopePropMatcher.Specified)
                    subres = TableScopePropMatcher.Matcher.MatchCompound(typedCompound.TableScope.Value);
                else if (!typedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                    subres = IfNotExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfNotExists.Value);
                else if (!typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeclareTableStart typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified ? OrReplacePropMatcher.Matcher.MultiMatchCompound(typedCompound.OrReplace.Value, bs, ctxt) : !typedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.TableScope.HasValue && TableScopePropMatcher.Specified ? TableScopePropMatcher.Matcher.MultiMatchCompound(typedCompound.TableScope.Value, bs, ctxt) : !typedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ? IfNotExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfNotExists.Value, bs, ctxt) : !typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeclareTableStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableScope` :");
                this.TableScopePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDefaultKeywordExpr nodes: the node's type, then nothing else.</summary>
        public partial class SqlDefaultKeywordExprMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDefaultKeywordExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDefaultKeywordExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDefaultKeywordExpr _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDeferrable nodes: the node's type, then Not.</summary>
        public partial class SqlDeferrableMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;

            public SqlDeferrableMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeferrable typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeferrable typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeferrable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDeleteCommitAction nodes: the node's type, then nothing else.</summary>
        public partial class SqlDeleteCommitActionMatcher : BaseTypeMatcher
        {
            public SqlDeleteCommitActionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeleteCommitAction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeleteCommitAction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeleteCommitAction _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDeleteTriggerEvent nodes: the node's type, then nothing else.</summary>
        public partial class SqlDeleteTriggerEventMatcher : BaseTypeMatcher
        {
            public SqlDeleteTriggerEventMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeleteTriggerEvent typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeleteTriggerEvent typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeleteTriggerEvent _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDerivedTableFactor nodes: the node's type, then DerivedTable, Options.</summary>
        public partial class SqlDerivedTableFactorMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DerivedTablePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;

            public SqlDerivedTableFactorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DerivedTablePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.DerivedTablePropMatcher = DerivedTablePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDerivedTableFactor typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DerivedTablePropMatcher.MatchCompound(typedCompound.DerivedTable);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = OptionsPropMatcher.Match(0, typedCompound.Options);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDerivedTableFactor typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DerivedTablePropMatcher.MultiMatchCompound(typedCompound.DerivedTable, bs, ctxt));
                var results2 = results1.SelectMany(bs => OptionsPropMatcher.MultiMatch(0, typedCompound.Options, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDerivedTableFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DerivedTable` :");
                this.DerivedTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDescribe nodes: the node's type, then Name0, Name1.</summary>
        public partial class SqlDescribeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher Name0PropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher Name1PropMatcher;

            public SqlDescribeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher Name0PropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher Name1PropMatcher)
            {
                this.Name0PropMatcher = Name0PropMatcher;
                this.Name1PropMatcher = Name1PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDescribe typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = Name0PropMatcher.MatchCompound(typedCompound.Name0);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = Name1PropMatcher.MatchCompound(typedCompound.Name1);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDescribe typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => Name0PropMatcher.MultiMatchCompound(typedCompound.Name0, bs, ctxt));
                var results2 = results1.SelectMany(bs => Name1PropMatcher.MultiMatchCompound(typedCompound.Name1, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDescribe _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name0` :");
                this.Name0PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name1` :");
                this.Name1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDescriptor nodes: the node's type, then DescKey, Sql, DescriptorName.</summary>
        public partial class SqlDescriptorMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DescKeyPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SqlPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher DescriptorNamePropMatcher;

            public SqlDescriptorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DescKeyPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SqlPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DescriptorNamePropMatcher)
            {
                this.DescKeyPropMatcher = DescKeyPropMatcher;
                this.SqlPropMatcher = SqlPropMatcher;
                this.DescriptorNamePropMatcher = DescriptorNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDescriptor typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DescKeyPropMatcher.MatchAtom(typedCompound.DescKey);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Sql.HasValue && SqlPropMatcher.Specified)
                    subres = SqlPropMatcher.Matcher.MatchAtom(typedCompound.Sql.Value);
                else if (!typedCompound.Sql.HasValue && !SqlPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = DescriptorNamePropMatcher.MatchCompound(typedCompound.DescriptorName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDescriptor typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DescKeyPropMatcher.MultiMatchAtom(typedCompound.DescKey, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Sql.HasValue && SqlPropMatcher.Specified ? SqlPropMatcher.Matcher.MultiMatchAtom(typedCompound.Sql.Value, bs, ctxt) : !typedCompound.Sql.HasValue && !SqlPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => DescriptorNamePropMatcher.MultiMatchCompound(typedCompound.DescriptorName, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDescriptor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DescKey` :");
                this.DescKeyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sql` :");
                this.SqlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DescriptorName` :");
                this.DescriptorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDeterministicCharacteristic nodes: the node's type, then Not.</summary>
        public partial class SqlDeterministicCharacteristicMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;

            public SqlDeterministicCharacteristicMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeterministicCharacteristic typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchAtom(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDeterministicCharacteristic typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchAtom(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeterministicCharacteristic _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDirectInvocation nodes: the node's type, then ValueExpressionPrimary, MethodName, ArgumentList.</summary>
        public partial class SqlDirectInvocationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPrimaryPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher MethodNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ArgumentListPropMatcher;

            public SqlDirectInvocationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPrimaryPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher MethodNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ArgumentListPropMatcher)
            {
                this.ValueExpressionPrimaryPropMatcher = ValueExpressionPrimaryPropMatcher;
                this.MethodNamePropMatcher = MethodNamePropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDirectInvocation typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ValueExpressionPrimaryPropMatcher.MatchCompound(typedCompound.ValueExpressionPrimary);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = MethodNamePropMatcher.MatchCompound(typedCompound.MethodName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
                    subres = ArgumentListPropMatcher.Matcher.MatchCompound(typedCompound.ArgumentList.Value);
                else if (!typedCompound.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDirectInvocation typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ValueExpressionPrimaryPropMatcher.MultiMatchCompound(typedCompound.ValueExpressionPrimary, bs, ctxt));
                var results2 = results1.SelectMany(bs => MethodNamePropMatcher.MultiMatchCompound(typedCompound.MethodName, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.ArgumentList.HasValue && ArgumentListPropMatcher.Specified ? ArgumentListPropMatcher.Matcher.MultiMatchCompound(typedCompound.ArgumentList.Value, bs, ctxt) : !typedCompound.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDirectInvocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpressionPrimary` :");
                this.ValueExpressionPrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MethodName` :");
                this.MethodNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                this.ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDisconnect nodes: the node's type, then DisconnectObject, Using.</summary>
        public partial class SqlDisconnectMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DisconnectObjectPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher;

            public SqlDisconnectMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher DisconnectObjectPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher)
            {
                this.DisconnectObjectPropMatcher = DisconnectObjectPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDisconnect typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.DisconnectObject.HasValue && DisconnectObjectPropMatcher.Specified)
                    subres = DisconnectObjectPropMatcher.Matcher.MatchCompound(typedCompound.DisconnectObject.Value);
                else if (!typedCompound.DisconnectObject.HasValue && !DisconnectObjectPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Using.HasValue && UsingPropMatcher.Specified)
                    subres = UsingPropMatcher.Matcher.MatchCompound(typedCompound.Using.Value);
                else if (!typedCompound.Using.HasValue && !UsingPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDisconnect typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.DisconnectObject.HasValue && DisconnectObjectPropMatcher.Specified ? DisconnectObjectPropMatcher.Matcher.MultiMatchCompound(typedCompound.DisconnectObject.Value, bs, ctxt) : !typedCompound.DisconnectObject.HasValue && !DisconnectObjectPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Using.HasValue && UsingPropMatcher.Specified ? UsingPropMatcher.Matcher.MultiMatchCompound(typedCompound.Using.Value, bs, ctxt) : !typedCompound.Using.HasValue && !UsingPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDisconnect _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DisconnectObject` :");
                this.DisconnectObjectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDisconnectObject nodes: the node's type, then DisconnectObject.</summary>
        public partial class SqlDisconnectObjectMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher DisconnectObjectPropMatcher;

            public SqlDisconnectObjectMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher DisconnectObjectPropMatcher)
            {
                this.DisconnectObjectPropMatcher = DisconnectObjectPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDisconnectObject typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if ((int)typedCompound.DisconnectObject.Kind != (int)DisconnectObjectPropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.DisconnectObject.Kind == 1)
                    subres = DisconnectObjectPropMatcher.Matcher.MatchCompound(typedCompound.DisconnectObject.Value1);
                else if ((int)typedCompound.DisconnectObject.Kind == 2)
                    subres = DisconnectObjectPropMatcher.Matcher.MatchAtom(typedCompound.DisconnectObject.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDisconnectObject typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => (int)typedCompound.DisconnectObject.Kind != (int)DisconnectObjectPropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.DisconnectObject.Kind == 1 ? DisconnectObjectPropMatcher.Matcher.MultiMatchCompound(typedCompound.DisconnectObject.Value1, bs, ctxt) : (int)typedCompound.DisconnectObject.Kind == 2 ? DisconnectObjectPropMatcher.Matcher.MultiMatchAtom(typedCompound.DisconnectObject.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDisconnectObject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DisconnectObject` :");
                this.DisconnectObjectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDistinctExpression nodes: the node's type, then Left, Not, Right.</summary>
        public partial class SqlDistinctExpressionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlDistinctExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDistinctExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDistinctExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

        }

        /// <summary>Matches SqlDotName nodes: the node's type, then Left, Right.</summary>
        public partial class SqlDotNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlDotNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDotName typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDotName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDotName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDoublePrecisionType nodes: the node's type, then nothing else.</summary>
        public partial class SqlDoublePrecisionTypeMatcher : BaseTypeMatcher
        {
            public SqlDoublePrecisionTypeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDoublePrecisionType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDoublePrecisionType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDoublePrecisionType _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropAttributeElement nodes: the node's type, then IfNotExists, Name, CascadeOrRestrict.</summary>
        public partial class SqlDropAttributeElementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CascadeOrRestrictPropMatcher;

            public SqlDropAttributeElementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IfNotExistsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CascadeOrRestrictPropMatcher)
            {
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropAttributeElement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                    subres = IfNotExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfNotExists.Value);
                else if (!typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = NamePropMatcher.MatchCompound(typedCompound.Name);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified)
                    subres = CascadeOrRestrictPropMatcher.Matcher.MatchAtom(typedCompound.CascadeOrRestrict.Value);
                else if (!typedCompound.CascadeOrRestrict.HasValue && !CascadeOrRestrictPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropAttributeElement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ? IfNotExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfNotExists.Value, bs, ctxt) : !typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified ? CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(typedCompound.CascadeOrRestrict.Value, bs, ctxt) : !typedCompound.CascadeOrRestrict.HasValue && !CascadeOrRestrictPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropAttributeElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CascadeOrRestrict` :");
                this.CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropColumnDefinition nodes: the node's type, then Column, IfExists, ColumnName, DropBehavior.</summary>
        public partial class SqlDropColumnDefinitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher;

            public SqlDropColumnDefinitionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropColumnDefinition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Column.HasValue && ColumnPropMatcher.Specified)
                    subres = ColumnPropMatcher.Matcher.MatchAtom(typedCompound.Column.Value);
                else if (!typedCompound.Column.HasValue && !ColumnPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    subres = IfExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfExists.Value);
                else if (!typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ColumnNamePropMatcher.Match(0, typedCompound.ColumnName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                    subres = DropBehaviorPropMatcher.Matcher.MatchCompound(typedCompound.DropBehavior.Value);
                else if (!typedCompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropColumnDefinition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Column.HasValue && ColumnPropMatcher.Specified ? ColumnPropMatcher.Matcher.MultiMatchAtom(typedCompound.Column.Value, bs, ctxt) : !typedCompound.Column.HasValue && !ColumnPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified ? IfExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfExists.Value, bs, ctxt) : !typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => ColumnNamePropMatcher.MultiMatch(0, typedCompound.ColumnName, bs, ctxt));
                var results4 = results3.SelectMany(bs => typedCompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified ? DropBehaviorPropMatcher.Matcher.MultiMatchCompound(typedCompound.DropBehavior.Value, bs, ctxt) : !typedCompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                this.ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropColumnNotNullClause nodes: the node's type, then nothing else.</summary>
        public partial class SqlDropColumnNotNullClauseMatcher : BaseTypeMatcher
        {
            public SqlDropColumnNotNullClauseMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropColumnNotNullClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropColumnNotNullClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropColumnNotNullClause _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropColumnScopeClause nodes: the node's type, then DropBehavior.</summary>
        public partial class SqlDropColumnScopeClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DropBehaviorPropMatcher;

            public SqlDropColumnScopeClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DropBehaviorPropMatcher)
            {
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropColumnScopeClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DropBehaviorPropMatcher.MatchCompound(typedCompound.DropBehavior);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropColumnScopeClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DropBehaviorPropMatcher.MultiMatchCompound(typedCompound.DropBehavior, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropColumnScopeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropFunction nodes: the node's type, then IfExists, FunctionNames.</summary>
        public partial class SqlDropFunctionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> FunctionNamesPropMatcher;

            public SqlDropFunctionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> FunctionNamesPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.FunctionNamesPropMatcher = FunctionNamesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropFunction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    subres = IfExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfExists.Value);
                else if (!typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = FunctionNamesPropMatcher.Match(0, typedCompound.FunctionNames);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropFunction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified ? IfExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfExists.Value, bs, ctxt) : !typedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => FunctionNamesPropMatcher.MultiMatch(0, typedCompound.FunctionNames, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

        }

        /// <summary>Matches SqlDropGenerationExpressionClause nodes: the node's type, then nothing else.</summary>
        public partial class SqlDropGenerationExpressionClauseMatcher : BaseTypeMatcher
        {
            public SqlDropGenerationExpressionClauseMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropGenerationExpressionClause _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropIdentityPropertyClause nodes: the node's type, then nothing else.</summary>
        public partial class SqlDropIdentityPropertyClauseMatcher : BaseTypeMatcher
        {
            public SqlDropIdentityPropertyClauseMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropIdentityPropertyClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropIdentityPropertyClause _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropSynonym nodes: the node's type, then SynonymName.</summary>
        public partial class SqlDropSynonymMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SynonymNamePropMatcher;

            public SqlDropSynonymMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SynonymNamePropMatcher)
            {
                this.SynonymNamePropMatcher = SynonymNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropSynonym typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SynonymNamePropMatcher.MatchCompound(typedCompound.SynonymName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropSynonym typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SynonymNamePropMatcher.MultiMatchCompound(typedCompound.SynonymName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropSynonym _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SynonymName` :");
                this.SynonymNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropSystemVersioningClause nodes: the node's type, then DropBehavior.</summary>
        public partial class SqlDropSystemVersioningClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DropBehaviorPropMatcher;

            public SqlDropSystemVersioningClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DropBehaviorPropMatcher)
            {
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropSystemVersioningClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DropBehaviorPropMatcher.MatchCompound(typedCompound.DropBehavior);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropSystemVersioningClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DropBehaviorPropMatcher.MultiMatchCompound(typedCompound.DropBehavior, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropSystemVersioningClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropTableAction nodes: the node's type, then ColumnName.</summary>
        public partial class SqlDropTableActionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlDropTableElement> ColumnNamePropMatcher;

            public SqlDropTableActionMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlDropTableElement> ColumnNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropTableAction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnNamePropMatcher.Match(0, typedCompound.ColumnName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropTableAction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnNamePropMatcher.MultiMatch(0, typedCompound.ColumnName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropTableAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropTableConstraintDefinition nodes: the node's type, then ConstraintName, DropBehavior.</summary>
        public partial class SqlDropTableConstraintDefinitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ConstraintNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher;

            public SqlDropTableConstraintDefinitionMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ConstraintNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher)
            {
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropTableConstraintDefinition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ConstraintNamePropMatcher.Match(0, typedCompound.ConstraintName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                    subres = DropBehaviorPropMatcher.Matcher.MatchCompound(typedCompound.DropBehavior.Value);
                else if (!typedCompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropTableConstraintDefinition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ConstraintNamePropMatcher.MultiMatch(0, typedCompound.ConstraintName, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified ? DropBehaviorPropMatcher.Matcher.MultiMatchCompound(typedCompound.DropBehavior.Value, bs, ctxt) : !typedCompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropTableConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDropTablePeriodDefinition nodes: the node's type, then PeriodSpecification, DropBehavior.</summary>
        public partial class SqlDropTablePeriodDefinitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher PeriodSpecificationPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher;

            public SqlDropTablePeriodDefinitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PeriodSpecificationPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher)
            {
                this.PeriodSpecificationPropMatcher = PeriodSpecificationPropMatcher;
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropTablePeriodDefinition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = PeriodSpecificationPropMatcher.MatchCompound(typedCompound.PeriodSpecification);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                    subres = DropBehaviorPropMatcher.Matcher.MatchCompound(typedCompound.DropBehavior.Value);
                else if (!typedCompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDropTablePeriodDefinition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => PeriodSpecificationPropMatcher.MultiMatchCompound(typedCompound.PeriodSpecification, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified ? DropBehaviorPropMatcher.Matcher.MultiMatchCompound(typedCompound.DropBehavior.Value, bs, ctxt) : !typedCompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDropTablePeriodDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PeriodSpecification` :");
                this.PeriodSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDynamicParameterSpecification nodes: the node's type, then nothing else.</summary>
        public partial class SqlDynamicParameterSpecificationMatcher : BaseTypeMatcher
        {
            public SqlDynamicParameterSpecificationMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDynamicParameterSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDynamicParameterSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDynamicParameterSpecification _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlDynamicResultSetRoutineCharacteristic nodes: the node's type, then Dynamic, MaximumReturnedResultSet.</summary>
        public partial class SqlDynamicResultSetRoutineCharacteristicMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DynamicPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher MaximumReturnedResultSetPropMatcher;

            public SqlDynamicResultSetRoutineCharacteristicMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher DynamicPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher MaximumReturnedResultSetPropMatcher)
            {
                this.DynamicPropMatcher = DynamicPropMatcher;
                this.MaximumReturnedResultSetPropMatcher = MaximumReturnedResultSetPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDynamicResultSetRoutineCharacteristic typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Dynamic.HasValue && DynamicPropMatcher.Specified)
                    subres = DynamicPropMatcher.Matcher.MatchAtom(typedCompound.Dynamic.Value);
                else if (!typedCompound.Dynamic.HasValue && !DynamicPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = MaximumReturnedResultSetPropMatcher.MatchAtom(typedCompound.MaximumReturnedResultSet);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlDynamicResultSetRoutineCharacteristic typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Dynamic.HasValue && DynamicPropMatcher.Specified ? DynamicPropMatcher.Matcher.MultiMatchAtom(typedCompound.Dynamic.Value, bs, ctxt) : !typedCompound.Dynamic.HasValue && !DynamicPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => MaximumReturnedResultSetPropMatcher.MultiMatchAtom(typedCompound.MaximumReturnedResultSet, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDynamicResultSetRoutineCharacteristic _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dynamic` :");
                this.DynamicPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MaximumReturnedResultSet` :");
                this.MaximumReturnedResultSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlEmptyArray nodes: the node's type, then LeftPunctuator, RightPunctuator.</summary>
        public partial class SqlEmptyArrayMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPunctuatorPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPunctuatorPropMatcher;

            public SqlEmptyArrayMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPunctuatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPunctuatorPropMatcher)
            {
                this.LeftPunctuatorPropMatcher = LeftPunctuatorPropMatcher;
                this.RightPunctuatorPropMatcher = RightPunctuatorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptyArray typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPunctuatorPropMatcher.MatchCompound(typedCompound.LeftPunctuator);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPunctuatorPropMatcher.MatchCompound(typedCompound.RightPunctuator);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptyArray typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPunctuatorPropMatcher.MultiMatchCompound(typedCompound.LeftPunctuator, bs, ctxt));
                var results2 = results1.SelectMany(bs => RightPunctuatorPropMatcher.MultiMatchCompound(typedCompound.RightPunctuator, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlEmptyArray _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LeftPunctuator` :");
                this.LeftPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightPunctuator` :");
                this.RightPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlEmptyMultiset nodes: the node's type, then LeftPunctuator, RightPunctuator.</summary>
        public partial class SqlEmptyMultisetMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPunctuatorPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPunctuatorPropMatcher;

            public SqlEmptyMultisetMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPunctuatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPunctuatorPropMatcher)
            {
                this.LeftPunctuatorPropMatcher = LeftPunctuatorPropMatcher;
                this.RightPunctuatorPropMatcher = RightPunctuatorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptyMultiset typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPunctuatorPropMatcher.MatchCompound(typedCompound.LeftPunctuator);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPunctuatorPropMatcher.MatchCompound(typedCompound.RightPunctuator);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptyMultiset typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPunctuatorPropMatcher.MultiMatchCompound(typedCompound.LeftPunctuator, bs, ctxt));
                var results2 = results1.SelectMany(bs => RightPunctuatorPropMatcher.MultiMatchCompound(typedCompound.RightPunctuator, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlEmptyMultiset _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LeftPunctuator` :");
                this.LeftPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightPunctuator` :");
                this.RightPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlEmptySpecification nodes: the node's type, then Specification.</summary>
        public partial class SqlEmptySpecificationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher SpecificationPropMatcher;

            public SqlEmptySpecificationMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher SpecificationPropMatcher)
            {
                this.SpecificationPropMatcher = SpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptySpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if ((int)typedCompound.Specification.Kind != (int)SpecificationPropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.Specification.Kind == 1)
                    subres = SpecificationPropMatcher.Matcher.MatchCompound(typedCompound.Specification.Value1);
                else if ((int)typedCompound.Specification.Kind == 2)
                    subres = SpecificationPropMatcher.Matcher.MatchCompound(typedCompound.Specification.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptySpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => (int)typedCompound.Specification.Kind != (int)SpecificationPropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.Specification.Kind == 1 ? SpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.Specification.Value1, bs, ctxt) : (int)typedCompound.Specification.Kind == 2 ? SpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.Specification.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlEmptySpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Specification` :");
                this.SpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlEmptyStat nodes: the node's type, then nothing else.</summary>
        public partial class SqlEmptyStatMatcher : BaseTypeMatcher
        {
            public SqlEmptyStatMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptyStat typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEmptyStat typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlEmptyStat _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlEndTransaction nodes: the node's type, then nothing else.</summary>
        public partial class SqlEndTransactionMatcher : BaseTypeMatcher
        {
            public SqlEndTransactionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEndTransaction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlEndTransaction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlEndTransaction _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlErrorStateCondition nodes: the node's type, then SqlState, Value, StateCode.</summary>
        public partial class SqlErrorStateConditionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SqlStatePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher StateCodePropMatcher;

            public SqlErrorStateConditionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SqlStatePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StateCodePropMatcher)
            {
                this.SqlStatePropMatcher = SqlStatePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.StateCodePropMatcher = StateCodePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlErrorStateCondition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.SqlState.HasValue && SqlStatePropMatcher.Specified)
                    subres = SqlStatePropMatcher.Matcher.MatchAtom(typedCompound.SqlState.Value);
                else if (!typedCompound.SqlState.HasValue && !SqlStatePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Value.HasValue && ValuePropMatcher.Specified)
                    subres = ValuePropMatcher.Matcher.MatchAtom(typedCompound.Value.Value);
                else if (!typedCompound.Value.HasValue && !ValuePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = StateCodePropMatcher.MatchCompound(typedCompound.StateCode);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlErrorStateCondition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.SqlState.HasValue && SqlStatePropMatcher.Specified ? SqlStatePropMatcher.Matcher.MultiMatchAtom(typedCompound.SqlState.Value, bs, ctxt) : !typedCompound.SqlState.HasValue && !SqlStatePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Value.HasValue && ValuePropMatcher.Specified ? ValuePropMatcher.Matcher.MultiMatchAtom(typedCompound.Value.Value, bs, ctxt) : !typedCompound.Value.HasValue && !ValuePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => StateCodePropMatcher.MultiMatchCompound(typedCompound.StateCode, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlErrorStateCondition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SqlState` :");
                this.SqlStatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StateCode` :");
                this.StateCodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlExceptionHandler nodes: the node's type, then When, Condition, Then, Statements.</summary>
        public partial class SqlExceptionHandlerMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WhenPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExceptionCondition> ConditionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ThenPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;

            public SqlExceptionHandlerMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher WhenPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExceptionCondition> ConditionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ThenPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher)
            {
                this.WhenPropMatcher = WhenPropMatcher;
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.ThenPropMatcher = ThenPropMatcher;
                this.StatementsPropMatcher = StatementsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExceptionHandler typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.When.HasValue && WhenPropMatcher.Specified)
                    subres = WhenPropMatcher.Matcher.MatchAtom(typedCompound.When.Value);
                else if (!typedCompound.When.HasValue && !WhenPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ConditionPropMatcher.Match(0, typedCompound.Condition);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Then.HasValue && ThenPropMatcher.Specified)
                    subres = ThenPropMatcher.Matcher.MatchAtom(typedCompound.Then.Value);
                else if (!typedCompound.Then.HasValue && !ThenPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = StatementsPropMatcher.Match(0, typedCompound.Statements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExceptionHandler typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.When.HasValue && WhenPropMatcher.Specified ? WhenPropMatcher.Matcher.MultiMatchAtom(typedCompound.When.Value, bs, ctxt) : !typedCompound.When.HasValue && !WhenPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => ConditionPropMatcher.MultiMatch(0, typedCompound.Condition, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Then.HasValue && ThenPropMatcher.Specified ? ThenPropMatcher.Matcher.MultiMatchAtom(typedCompound.Then.Value, bs, ctxt) : !typedCompound.Then.HasValue && !ThenPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => StatementsPropMatcher.MultiMatch(0, typedCompound.Statements, bs, ctxt));
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExceptionHandler _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.When` :");
                this.WhenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                this.ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Then` :");
                this.ThenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlExceptionHandlerSection nodes: the node's type, then DeclareOrException, ExceptionActionHandler, For, ExceptionHandlers.</summary>
        public partial class SqlExceptionHandlerSectionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DeclareOrExceptionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ExceptionActionHandlerPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ForPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExceptionHandler> ExceptionHandlersPropMatcher;

            public SqlExceptionHandlerSectionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DeclareOrExceptionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ExceptionActionHandlerPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ForPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExceptionHandler> ExceptionHandlersPropMatcher)
            {
                this.DeclareOrExceptionPropMatcher = DeclareOrExceptionPropMatcher;
                this.ExceptionActionHandlerPropMatcher = ExceptionActionHandlerPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.ExceptionHandlersPropMatcher = ExceptionHandlersPropMatcher;
            }

        }

        /// <summary>Matches SqlExists nodes: the node's type, then Expr.</summary>
        public partial class SqlExistsMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlExistsMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExists typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExists typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExists _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlExplain nodes: the node's type, then Statement.</summary>
        public partial class SqlExplainMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher StatementPropMatcher;

            public SqlExplainMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StatementPropMatcher)
            {
                this.StatementPropMatcher = StatementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExplain typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StatementPropMatcher.MatchCompound(typedCompound.Statement);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExplain typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StatementPropMatcher.MultiMatchCompound(typedCompound.Statement, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExplain _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statement` :");
                this.StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlExtendedStatementName nodes: the node's type, then ScopeOption, ValueSpecification.</summary>
        public partial class SqlExtendedStatementNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ScopeOptionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ValueSpecificationPropMatcher;

            public SqlExtendedStatementNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ScopeOptionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValueSpecificationPropMatcher)
            {
                this.ScopeOptionPropMatcher = ScopeOptionPropMatcher;
                this.ValueSpecificationPropMatcher = ValueSpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExtendedStatementName typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.ScopeOption.HasValue && ScopeOptionPropMatcher.Specified)
                    subres = ScopeOptionPropMatcher.Matcher.MatchAtom(typedCompound.ScopeOption.Value);
                else if (!typedCompound.ScopeOption.HasValue && !ScopeOptionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ValueSpecificationPropMatcher.MatchCompound(typedCompound.ValueSpecification);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlExtendedStatementName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.ScopeOption.HasValue && ScopeOptionPropMatcher.Specified ? ScopeOptionPropMatcher.Matcher.MultiMatchAtom(typedCompound.ScopeOption.Value, bs, ctxt) : !typedCompound.ScopeOption.HasValue && !ScopeOptionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => ValueSpecificationPropMatcher.MultiMatchCompound(typedCompound.ValueSpecification, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExtendedStatementName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ScopeOption` :");
                this.ScopeOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValueSpecification` :");
                this.ValueSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchAll nodes: the node's type, then nothing else.</summary>
        public partial class SqlFetchAllMatcher : BaseTypeMatcher
        {
            public SqlFetchAllMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchAll typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchAll typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchAll _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchFirstClause nodes: the node's type, then FirstNextKeyword, Quantity, RowRowsKeyword, Only.</summary>
        public partial class SqlFetchFirstClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher FirstNextKeywordPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher QuantityPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RowRowsKeywordPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher OnlyPropMatcher;

            public SqlFetchFirstClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FirstNextKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher QuantityPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RowRowsKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher OnlyPropMatcher)
            {
                this.FirstNextKeywordPropMatcher = FirstNextKeywordPropMatcher;
                this.QuantityPropMatcher = QuantityPropMatcher;
                this.RowRowsKeywordPropMatcher = RowRowsKeywordPropMatcher;
                this.OnlyPropMatcher = OnlyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchFirstClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = FirstNextKeywordPropMatcher.MatchAtom(typedCompound.FirstNextKeyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Quantity.HasValue && QuantityPropMatcher.Specified)
                    subres = QuantityPropMatcher.Matcher.MatchCompound(typedCompound.Quantity.Value);
                else if (!typedCompound.Quantity.HasValue && !QuantityPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RowRowsKeywordPropMatcher.MatchAtom(typedCompound.RowRowsKeyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if ((int)typedCompound.Only.Kind != (int)OnlyPropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.Only.Kind == 1)
                    subres = OnlyPropMatcher.Matcher.MatchAtom(typedCompound.Only.Value1);
                else if ((int)typedCompound.Only.Kind == 2)
                    subres = OnlyPropMatcher.Matcher.MatchCompound(typedCompound.Only.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchFirstClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => FirstNextKeywordPropMatcher.MultiMatchAtom(typedCompound.FirstNextKeyword, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Quantity.HasValue && QuantityPropMatcher.Specified ? QuantityPropMatcher.Matcher.MultiMatchCompound(typedCompound.Quantity.Value, bs, ctxt) : !typedCompound.Quantity.HasValue && !QuantityPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RowRowsKeywordPropMatcher.MultiMatchAtom(typedCompound.RowRowsKeyword, bs, ctxt));
                var results4 = results3.SelectMany(bs => (int)typedCompound.Only.Kind != (int)OnlyPropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.Only.Kind == 1 ? OnlyPropMatcher.Matcher.MultiMatchAtom(typedCompound.Only.Value1, bs, ctxt) : (int)typedCompound.Only.Kind == 2 ? OnlyPropMatcher.Matcher.MultiMatchCompound(typedCompound.Only.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchFirstClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FirstNextKeyword` :");
                this.FirstNextKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Quantity` :");
                this.QuantityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RowRowsKeyword` :");
                this.RowRowsKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Only` :");
                this.OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchFirst nodes: the node's type, then nothing else.</summary>
        public partial class SqlFetchFirstMatcher : BaseTypeMatcher
        {
            public SqlFetchFirstMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchFirst typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchFirst typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchFirst _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchFirstQuantity nodes: the node's type, then RowCount, Percent.</summary>
        public partial class SqlFetchFirstQuantityMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher RowCountPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PercentPropMatcher;

            public SqlFetchFirstQuantityMatcher(global::Zenletia.Common.Tools.Matching.IMatcher RowCountPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PercentPropMatcher)
            {
                this.RowCountPropMatcher = RowCountPropMatcher;
                this.PercentPropMatcher = PercentPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchFirstQuantity typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = RowCountPropMatcher.MatchCompound(typedCompound.RowCount);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Percent.HasValue && PercentPropMatcher.Specified)
                    subres = PercentPropMatcher.Matcher.MatchAtom(typedCompound.Percent.Value);
                else if (!typedCompound.Percent.HasValue && !PercentPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchFirstQuantity typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => RowCountPropMatcher.MultiMatchCompound(typedCompound.RowCount, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Percent.HasValue && PercentPropMatcher.Specified ? PercentPropMatcher.Matcher.MultiMatchAtom(typedCompound.Percent.Value, bs, ctxt) : !typedCompound.Percent.HasValue && !PercentPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchFirstQuantity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowCount` :");
                this.RowCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Percent` :");
                this.PercentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchLast nodes: the node's type, then nothing else.</summary>
        public partial class SqlFetchLastMatcher : BaseTypeMatcher
        {
            public SqlFetchLastMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchLast typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchLast typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchLast _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchName nodes: the node's type, then Name.</summary>
        public partial class SqlFetchNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

            public SqlFetchNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchName typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NamePropMatcher.MatchCompound(typedCompound.Name);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchNext nodes: the node's type, then nothing else.</summary>
        public partial class SqlFetchNextMatcher : BaseTypeMatcher
        {
            public SqlFetchNextMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchNext typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchNext typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchNext _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchPrior nodes: the node's type, then nothing else.</summary>
        public partial class SqlFetchPriorMatcher : BaseTypeMatcher
        {
            public SqlFetchPriorMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchPrior typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchPrior typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchPrior _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchReference nodes: the node's type, then Reference, SimpleValueSpecification.</summary>
        public partial class SqlFetchReferenceMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ReferencePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SimpleValueSpecificationPropMatcher;

            public SqlFetchReferenceMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ReferencePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SimpleValueSpecificationPropMatcher)
            {
                this.ReferencePropMatcher = ReferencePropMatcher;
                this.SimpleValueSpecificationPropMatcher = SimpleValueSpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchReference typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ReferencePropMatcher.MatchCompound(typedCompound.Reference);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.SimpleValueSpecification.HasValue && SimpleValueSpecificationPropMatcher.Specified)
                    subres = SimpleValueSpecificationPropMatcher.Matcher.MatchCompound(typedCompound.SimpleValueSpecification.Value);
                else if (!typedCompound.SimpleValueSpecification.HasValue && !SimpleValueSpecificationPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchReference typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ReferencePropMatcher.MultiMatchCompound(typedCompound.Reference, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.SimpleValueSpecification.HasValue && SimpleValueSpecificationPropMatcher.Specified ? SimpleValueSpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.SimpleValueSpecification.Value, bs, ctxt) : !typedCompound.SimpleValueSpecification.HasValue && !SimpleValueSpecificationPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Reference` :");
                this.ReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SimpleValueSpecification` :");
                this.SimpleValueSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchStatementInto nodes: the node's type, then Into.</summary>
        public partial class SqlFetchStatementIntoMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher;

            public SqlFetchStatementIntoMatcher(global::Zenletia.Common.Tools.Matching.IMatcher IntoPropMatcher)
            {
                this.IntoPropMatcher = IntoPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchStatementInto typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = IntoPropMatcher.MatchCompound(typedCompound.Into);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchStatementInto typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => IntoPropMatcher.MultiMatchCompound(typedCompound.Into, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchStatementInto _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                this.IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFetchStatement nodes: the node's type, then OrientationFrom, FetchTarget, Action.</summary>
        public partial class SqlFetchStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OrientationFromPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher FetchTargetPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ActionPropMatcher;

            public SqlFetchStatementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OrientationFromPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FetchTargetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ActionPropMatcher)
            {
                this.OrientationFromPropMatcher = OrientationFromPropMatcher;
                this.FetchTargetPropMatcher = FetchTargetPropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.OrientationFrom.HasValue && OrientationFromPropMatcher.Specified)
                    subres = OrientationFromPropMatcher.Matcher.MatchCompound(typedCompound.OrientationFrom.Value);
                else if (!typedCompound.OrientationFrom.HasValue && !OrientationFromPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = FetchTargetPropMatcher.MatchCompound(typedCompound.FetchTarget);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Action.HasValue && ActionPropMatcher.Specified)
                    subres = ActionPropMatcher.Matcher.MatchCompound(typedCompound.Action.Value);
                else if (!typedCompound.Action.HasValue && !ActionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFetchStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.OrientationFrom.HasValue && OrientationFromPropMatcher.Specified ? OrientationFromPropMatcher.Matcher.MultiMatchCompound(typedCompound.OrientationFrom.Value, bs, ctxt) : !typedCompound.OrientationFrom.HasValue && !OrientationFromPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => FetchTargetPropMatcher.MultiMatchCompound(typedCompound.FetchTarget, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Action.HasValue && ActionPropMatcher.Specified ? ActionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Action.Value, bs, ctxt) : !typedCompound.Action.HasValue && !ActionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFetchStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrientationFrom` :");
                this.OrientationFromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FetchTarget` :");
                this.FetchTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                this.ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFilterClause nodes: the node's type, then Where.</summary>
        public partial class SqlFilterClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher WherePropMatcher;

            public SqlFilterClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher WherePropMatcher)
            {
                this.WherePropMatcher = WherePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFilterClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = WherePropMatcher.MatchCompound(typedCompound.Where);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFilterClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => WherePropMatcher.MultiMatchCompound(typedCompound.Where, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFilterClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Where` :");
                this.WherePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFlowInterruptionStatement nodes: the node's type, then Action, LabelName, When, Condition.</summary>
        public partial class SqlFlowInterruptionStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LabelNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WhenPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ConditionPropMatcher;

            public SqlFlowInterruptionStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LabelNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WhenPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ConditionPropMatcher)
            {
                this.ActionPropMatcher = ActionPropMatcher;
                this.LabelNamePropMatcher = LabelNamePropMatcher;
                this.WhenPropMatcher = WhenPropMatcher;
                this.ConditionPropMatcher = ConditionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFlowInterruptionStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ActionPropMatcher.MatchAtom(typedCompound.Action);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.LabelName.HasValue && LabelNamePropMatcher.Specified)
                    subres = LabelNamePropMatcher.Matcher.MatchCompound(typedCompound.LabelName.Value);
                else if (!typedCompound.LabelName.HasValue && !LabelNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.When.HasValue && WhenPropMatcher.Specified)
                    subres = WhenPropMatcher.Matcher.MatchAtom(typedCompound.When.Value);
                else if (!typedCompound.When.HasValue && !WhenPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Condition.HasValue && ConditionPropMatcher.Specified)
                    subres = ConditionPropMatcher.Matcher.MatchCompound(typedCompound.Condition.Value);
                else if (!typedCompound.Condition.HasValue && !ConditionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFlowInterruptionStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ActionPropMatcher.MultiMatchAtom(typedCompound.Action, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.LabelName.HasValue && LabelNamePropMatcher.Specified ? LabelNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.LabelName.Value, bs, ctxt) : !typedCompound.LabelName.HasValue && !LabelNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.When.HasValue && WhenPropMatcher.Specified ? WhenPropMatcher.Matcher.MultiMatchAtom(typedCompound.When.Value, bs, ctxt) : !typedCompound.When.HasValue && !WhenPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.Condition.HasValue && ConditionPropMatcher.Specified ? ConditionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Condition.Value, bs, ctxt) : !typedCompound.Condition.HasValue && !ConditionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFlowInterruptionStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                this.ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LabelName` :");
                this.LabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.When` :");
                this.WhenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                this.ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlForceDropTableOption nodes: the node's type, then nothing else.</summary>
        public partial class SqlForceDropTableOptionMatcher : BaseTypeMatcher
        {
            public SqlForceDropTableOptionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForceDropTableOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForceDropTableOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlForceDropTableOption _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlForKeywordPeriodAs nodes: the node's type, then SystemTime, PointInTime.</summary>
        public partial class SqlForKeywordPeriodAsMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SystemTimePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher PointInTimePropMatcher;

            public SqlForKeywordPeriodAsMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SystemTimePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher PointInTimePropMatcher)
            {
                this.SystemTimePropMatcher = SystemTimePropMatcher;
                this.PointInTimePropMatcher = PointInTimePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForKeywordPeriodAs typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SystemTimePropMatcher.MatchAtom(typedCompound.SystemTime);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = PointInTimePropMatcher.MatchCompound(typedCompound.PointInTime);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForKeywordPeriodAs typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SystemTimePropMatcher.MultiMatchAtom(typedCompound.SystemTime, bs, ctxt));
                var results2 = results1.SelectMany(bs => PointInTimePropMatcher.MultiMatchCompound(typedCompound.PointInTime, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlForKeywordPeriodAs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SystemTime` :");
                this.SystemTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PointInTime` :");
                this.PointInTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlForKeywordPeriodBetween nodes: the node's type, then SystemTime, Keyword, Expression.</summary>
        public partial class SqlForKeywordPeriodBetweenMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SystemTimePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;

            public SqlForKeywordPeriodBetweenMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SystemTimePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
            {
                this.SystemTimePropMatcher = SystemTimePropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForKeywordPeriodBetween typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SystemTimePropMatcher.MatchAtom(typedCompound.SystemTime);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Keyword.HasValue && KeywordPropMatcher.Specified)
                    subres = KeywordPropMatcher.Matcher.MatchAtom(typedCompound.Keyword.Value);
                else if (!typedCompound.Keyword.HasValue && !KeywordPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ExpressionPropMatcher.MatchCompound(typedCompound.Expression);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForKeywordPeriodBetween typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SystemTimePropMatcher.MultiMatchAtom(typedCompound.SystemTime, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Keyword.HasValue && KeywordPropMatcher.Specified ? KeywordPropMatcher.Matcher.MultiMatchAtom(typedCompound.Keyword.Value, bs, ctxt) : !typedCompound.Keyword.HasValue && !KeywordPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => ExpressionPropMatcher.MultiMatchCompound(typedCompound.Expression, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlForKeywordPeriodBetween _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SystemTime` :");
                this.SystemTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlForKeywordPeriodFrom nodes: the node's type, then SystemTime, PointInTime1, PointInTime2.</summary>
        public partial class SqlForKeywordPeriodFromMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher SystemTimePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher PointInTime1PropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher PointInTime2PropMatcher;

            public SqlForKeywordPeriodFromMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SystemTimePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher PointInTime1PropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher PointInTime2PropMatcher)
            {
                this.SystemTimePropMatcher = SystemTimePropMatcher;
                this.PointInTime1PropMatcher = PointInTime1PropMatcher;
                this.PointInTime2PropMatcher = PointInTime2PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForKeywordPeriodFrom typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SystemTimePropMatcher.MatchAtom(typedCompound.SystemTime);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = PointInTime1PropMatcher.MatchCompound(typedCompound.PointInTime1);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = PointInTime2PropMatcher.MatchCompound(typedCompound.PointInTime2);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForKeywordPeriodFrom typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SystemTimePropMatcher.MultiMatchAtom(typedCompound.SystemTime, bs, ctxt));
                var results2 = results1.SelectMany(bs => PointInTime1PropMatcher.MultiMatchCompound(typedCompound.PointInTime1, bs, ctxt));
                var results3 = results2.SelectMany(bs => PointInTime2PropMatcher.MultiMatchCompound(typedCompound.PointInTime2, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

        }

        /// <summary>Matches SqlForUpdate nodes: the node's type, then LockStrength, Of, Expr.</summary>
        public partial class SqlForUpdateMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LockStrengthPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher;

            public SqlForUpdateMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LockStrengthPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher)
            {
                this.LockStrengthPropMatcher = LockStrengthPropMatcher;
                this.OfPropMatcher = OfPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForUpdate typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LockStrengthPropMatcher.MatchCompound(typedCompound.LockStrength);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Of.HasValue && OfPropMatcher.Specified)
                    subres = OfPropMatcher.Matcher.MatchAtom(typedCompound.Of.Value);
                else if (!typedCompound.Of.HasValue && !OfPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Expr.HasValue && ExprPropMatcher.Specified)
                    subres = ExprPropMatcher.Matcher.MatchCompound(typedCompound.Expr.Value);
                else if (!typedCompound.Expr.HasValue && !ExprPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlForUpdate typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LockStrengthPropMatcher.MultiMatchCompound(typedCompound.LockStrength, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Of.HasValue && OfPropMatcher.Specified ? OfPropMatcher.Matcher.MultiMatchAtom(typedCompound.Of.Value, bs, ctxt) : !typedCompound.Of.HasValue && !OfPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.Expr.HasValue && ExprPropMatcher.Specified ? ExprPropMatcher.Matcher.MultiMatchCompound(typedCompound.Expr.Value, bs, ctxt) : !typedCompound.Expr.HasValue && !ExprPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlForUpdate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LockStrength` :");
                this.LockStrengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Of` :");
                this.OfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlFromValues nodes: the node's type, then Arguments, Options.</summary>
        public partial class SqlFromValuesMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ArgumentsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;

            public SqlFromValuesMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ArgumentsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFromValues typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ArgumentsPropMatcher.Match(0, typedCompound.Arguments);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = OptionsPropMatcher.Match(0, typedCompound.Options);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlFromValues typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ArgumentsPropMatcher.MultiMatch(0, typedCompound.Arguments, bs, ctxt));
                var results2 = results1.SelectMany(bs => OptionsPropMatcher.MultiMatch(0, typedCompound.Options, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFromValues _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlGoto nodes: the node's type, then Label.</summary>
        public partial class SqlGotoMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LabelPropMatcher;

            public SqlGotoMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LabelPropMatcher)
            {
                this.LabelPropMatcher = LabelPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGoto typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LabelPropMatcher.MatchCompound(typedCompound.Label);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGoto typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LabelPropMatcher.MultiMatchCompound(typedCompound.Label, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGoto _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Label` :");
                this.LabelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlGroupBy nodes: the node's type, then Columns, Strategy.</summary>
        public partial class SqlGroupByMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlGroupingElement> ColumnsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher StrategyPropMatcher;

            public SqlGroupByMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlGroupingElement> ColumnsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher StrategyPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.StrategyPropMatcher = StrategyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGroupBy typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnsPropMatcher.Match(0, typedCompound.Columns);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Strategy.HasValue && StrategyPropMatcher.Specified)
                    subres = StrategyPropMatcher.Matcher.MatchCompound(typedCompound.Strategy.Value);
                else if (!typedCompound.Strategy.HasValue && !StrategyPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGroupBy typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnsPropMatcher.MultiMatch(0, typedCompound.Columns, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Strategy.HasValue && StrategyPropMatcher.Specified ? StrategyPropMatcher.Matcher.MultiMatchCompound(typedCompound.Strategy.Value, bs, ctxt) : !typedCompound.Strategy.HasValue && !StrategyPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGroupBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Strategy` :");
                this.StrategyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlGroupByWithStrategy nodes: the node's type, then Keyword.</summary>
        public partial class SqlGroupByWithStrategyMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

            public SqlGroupByWithStrategyMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGroupByWithStrategy typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGroupByWithStrategy typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGroupByWithStrategy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlGroupsUnit nodes: the node's type, then nothing else.</summary>
        public partial class SqlGroupsUnitMatcher : BaseTypeMatcher
        {
            public SqlGroupsUnitMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGroupsUnit typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGroupsUnit typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGroupsUnit _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlGtEq nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlGtEqMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlGtEq typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGtEq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlHavingClause nodes: the node's type, then Conditions.</summary>
        public partial class SqlHavingClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ConditionsPropMatcher;

            public SqlHavingClauseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ConditionsPropMatcher)
            {
                this.ConditionsPropMatcher = ConditionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlHavingClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ConditionsPropMatcher.Match(0, typedCompound.Conditions);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlHavingClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ConditionsPropMatcher.MultiMatch(0, typedCompound.Conditions, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlHavingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Conditions` :");
                this.ConditionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlHostParameterName nodes: the node's type, then Identifier.</summary>
        public partial class SqlHostParameterNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher IdentifierPropMatcher;

            public SqlHostParameterNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher IdentifierPropMatcher)
            {
                this.IdentifierPropMatcher = IdentifierPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlHostParameterName typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = IdentifierPropMatcher.MatchCompound(typedCompound.Identifier);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlHostParameterName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => IdentifierPropMatcher.MultiMatchCompound(typedCompound.Identifier, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlHostParameterName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Identifier` :");
                this.IdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIdentifierPeriodAsterisk nodes: the node's type, then AsteriskedIdent.</summary>
        public partial class SqlIdentifierPeriodAsteriskMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher AsteriskedIdentPropMatcher;

            public SqlIdentifierPeriodAsteriskMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AsteriskedIdentPropMatcher)
            {
                this.AsteriskedIdentPropMatcher = AsteriskedIdentPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = AsteriskedIdentPropMatcher.MatchCompound(typedCompound.AsteriskedIdent);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => AsteriskedIdentPropMatcher.MultiMatchCompound(typedCompound.AsteriskedIdent, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIdentifierPeriodAsterisk _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsteriskedIdent` :");
                this.AsteriskedIdentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIdentityColumnRestartOption nodes: the node's type, then Keyw.</summary>
        public partial class SqlIdentityColumnRestartOptionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher KeywPropMatcher;

            public SqlIdentityColumnRestartOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywPropMatcher)
            {
                this.KeywPropMatcher = KeywPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIdentityColumnRestartOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = KeywPropMatcher.MatchAtom(typedCompound.Keyw);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIdentityColumnRestartOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => KeywPropMatcher.MultiMatchAtom(typedCompound.Keyw, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIdentityColumnRestartOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyw` :");
                this.KeywPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIfNotExists nodes: the node's type, then Not.</summary>
        public partial class SqlIfNotExistsMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;

            public SqlIfNotExistsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIfNotExists typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchAtom(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIfNotExists typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchAtom(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIfNotExists _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlImplicitlyTypedValueSpecification nodes: the node's type, then Specification.</summary>
        public partial class SqlImplicitlyTypedValueSpecificationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher SpecificationPropMatcher;

            public SqlImplicitlyTypedValueSpecificationMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher SpecificationPropMatcher)
            {
                this.SpecificationPropMatcher = SpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if ((int)typedCompound.Specification.Kind != (int)SpecificationPropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.Specification.Kind == 1)
                    subres = SpecificationPropMatcher.Matcher.MatchAtom(typedCompound.Specification.Value1);
                else if ((int)typedCompound.Specification.Kind == 2)
                    subres = SpecificationPropMatcher.Matcher.MatchCompound(typedCompound.Specification.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => (int)typedCompound.Specification.Kind != (int)SpecificationPropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.Specification.Kind == 1 ? SpecificationPropMatcher.Matcher.MultiMatchAtom(typedCompound.Specification.Value1, bs, ctxt) : (int)typedCompound.Specification.Kind == 2 ? SpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.Specification.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlImplicitlyTypedValueSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Specification` :");
                this.SpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIncludeColumns nodes: the node's type, then ColumnList.</summary>
        public partial class SqlIncludeColumnsMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnListPropMatcher;

            public SqlIncludeColumnsMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnListPropMatcher)
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIncludeColumns typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnListPropMatcher.Match(0, typedCompound.ColumnList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIncludeColumns typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnListPropMatcher.MultiMatch(0, typedCompound.ColumnList, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIncludeColumns _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIncludeExcludeNulls nodes: the node's type, then IncludeExclude.</summary>
        public partial class SqlIncludeExcludeNullsMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IncludeExcludePropMatcher;

            public SqlIncludeExcludeNullsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IncludeExcludePropMatcher)
            {
                this.IncludeExcludePropMatcher = IncludeExcludePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIncludeExcludeNulls typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.IncludeExclude.HasValue && IncludeExcludePropMatcher.Specified)
                    subres = IncludeExcludePropMatcher.Matcher.MatchAtom(typedCompound.IncludeExclude.Value);
                else if (!typedCompound.IncludeExclude.HasValue && !IncludeExcludePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIncludeExcludeNulls typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.IncludeExclude.HasValue && IncludeExcludePropMatcher.Specified ? IncludeExcludePropMatcher.Matcher.MultiMatchAtom(typedCompound.IncludeExclude.Value, bs, ctxt) : !typedCompound.IncludeExclude.HasValue && !IncludeExcludePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIncludeExcludeNulls _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IncludeExclude` :");
                this.IncludeExcludePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlInner nodes: the node's type, then nothing else.</summary>
        public partial class SqlInnerMatcher : BaseTypeMatcher
        {
            public SqlInnerMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlInner typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlInner typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInner _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlInsertTriggerEvent nodes: the node's type, then nothing else.</summary>
        public partial class SqlInsertTriggerEventMatcher : BaseTypeMatcher
        {
            public SqlInsertTriggerEventMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlInsertTriggerEvent typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlInsertTriggerEvent typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertTriggerEvent _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIntervalFractionalPrecision nodes: the node's type, then Digit.</summary>
        public partial class SqlIntervalFractionalPrecisionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DigitPropMatcher;

            public SqlIntervalFractionalPrecisionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DigitPropMatcher)
            {
                this.DigitPropMatcher = DigitPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DigitPropMatcher.MatchAtom(typedCompound.Digit);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DigitPropMatcher.MultiMatchAtom(typedCompound.Digit, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIntervalFractionalPrecision _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Digit` :");
                this.DigitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIntervalLiteral nodes: the node's type, then Sign, Literal, IntervalQualifier.</summary>
        public partial class SqlIntervalLiteralMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IntervalQualifierPropMatcher;

            public SqlIntervalLiteralMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IntervalQualifierPropMatcher)
            {
                this.SignPropMatcher = SignPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
                this.IntervalQualifierPropMatcher = IntervalQualifierPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalLiteral typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Sign.HasValue && SignPropMatcher.Specified)
                    subres = SignPropMatcher.Matcher.MatchCompound(typedCompound.Sign.Value);
                else if (!typedCompound.Sign.HasValue && !SignPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = LiteralPropMatcher.MatchAtom(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.IntervalQualifier.HasValue && IntervalQualifierPropMatcher.Specified)
                    subres = IntervalQualifierPropMatcher.Matcher.MatchCompound(typedCompound.IntervalQualifier.Value);
                else if (!typedCompound.IntervalQualifier.HasValue && !IntervalQualifierPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalLiteral typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Sign.HasValue && SignPropMatcher.Specified ? SignPropMatcher.Matcher.MultiMatchCompound(typedCompound.Sign.Value, bs, ctxt) : !typedCompound.Sign.HasValue && !SignPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => LiteralPropMatcher.MultiMatchAtom(typedCompound.Literal, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.IntervalQualifier.HasValue && IntervalQualifierPropMatcher.Specified ? IntervalQualifierPropMatcher.Matcher.MultiMatchCompound(typedCompound.IntervalQualifier.Value, bs, ctxt) : !typedCompound.IntervalQualifier.HasValue && !IntervalQualifierPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIntervalLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Sign` :");
                this.SignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IntervalQualifier` :");
                this.IntervalQualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIntervalQualifier nodes: the node's type, then Start, To, End.</summary>
        public partial class SqlIntervalQualifierMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher StartPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EndPropMatcher;

            public SqlIntervalQualifierMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StartPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EndPropMatcher)
            {
                this.StartPropMatcher = StartPropMatcher;
                this.ToPropMatcher = ToPropMatcher;
                this.EndPropMatcher = EndPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalQualifier typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StartPropMatcher.MatchCompound(typedCompound.Start);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.To.HasValue && ToPropMatcher.Specified)
                    subres = ToPropMatcher.Matcher.MatchAtom(typedCompound.To.Value);
                else if (!typedCompound.To.HasValue && !ToPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.End.HasValue && EndPropMatcher.Specified)
                    subres = EndPropMatcher.Matcher.MatchCompound(typedCompound.End.Value);
                else if (!typedCompound.End.HasValue && !EndPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalQualifier typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StartPropMatcher.MultiMatchCompound(typedCompound.Start, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.To.HasValue && ToPropMatcher.Specified ? ToPropMatcher.Matcher.MultiMatchAtom(typedCompound.To.Value, bs, ctxt) : !typedCompound.To.HasValue && !ToPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.End.HasValue && EndPropMatcher.Specified ? EndPropMatcher.Matcher.MultiMatchCompound(typedCompound.End.Value, bs, ctxt) : !typedCompound.End.HasValue && !EndPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIntervalQualifier _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Start` :");
                this.StartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.To` :");
                this.ToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.End` :");
                this.EndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIntervalTimeZoneSpecifier nodes: the node's type, then TimeZone, Interval.</summary>
        public partial class SqlIntervalTimeZoneSpecifierMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher IntervalPropMatcher;

            public SqlIntervalTimeZoneSpecifierMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher IntervalPropMatcher)
            {
                this.TimeZonePropMatcher = TimeZonePropMatcher;
                this.IntervalPropMatcher = IntervalPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalTimeZoneSpecifier typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TimeZonePropMatcher.MatchCompound(typedCompound.TimeZone);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = IntervalPropMatcher.MatchCompound(typedCompound.Interval);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalTimeZoneSpecifier typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TimeZonePropMatcher.MultiMatchCompound(typedCompound.TimeZone, bs, ctxt));
                var results2 = results1.SelectMany(bs => IntervalPropMatcher.MultiMatchCompound(typedCompound.Interval, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIntervalTimeZoneSpecifier _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TimeZone` :");
                this.TimeZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Interval` :");
                this.IntervalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlIntervalType nodes: the node's type, then IntervalQualifier.</summary>
        public partial class SqlIntervalTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IntervalQualifierPropMatcher;

            public SqlIntervalTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher IntervalQualifierPropMatcher)
            {
                this.IntervalQualifierPropMatcher = IntervalQualifierPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.IntervalQualifier.HasValue && IntervalQualifierPropMatcher.Specified)
                    subres = IntervalQualifierPropMatcher.Matcher.MatchCompound(typedCompound.IntervalQualifier.Value);
                else if (!typedCompound.IntervalQualifier.HasValue && !IntervalQualifierPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlIntervalType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.IntervalQualifier.HasValue && IntervalQualifierPropMatcher.Specified ? IntervalQualifierPropMatcher.Matcher.MultiMatchCompound(typedCompound.IntervalQualifier.Value, bs, ctxt) : !typedCompound.IntervalQualifier.HasValue && !IntervalQualifierPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIntervalType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IntervalQualifier` :");
                this.IntervalQualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlInto nodes: the node's type, then Arguments.</summary>
        public partial class SqlIntoMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlArgumentBase> ArgumentsPropMatcher;

            public SqlIntoMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlArgumentBase> ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlInto typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ArgumentsPropMatcher.Match(0, typedCompound.Arguments);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlInto typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ArgumentsPropMatcher.MultiMatch(0, typedCompound.Arguments, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

        }

        /// <summary>Matches SqlJoinColumnReferenceList nodes: the node's type, then ColumnsReference.</summary>
        public partial class SqlJoinColumnReferenceListMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnsReferencePropMatcher;

            public SqlJoinColumnReferenceListMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnsReferencePropMatcher)
            {
                this.ColumnsReferencePropMatcher = ColumnsReferencePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlJoinColumnReferenceList typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnsReferencePropMatcher.Match(0, typedCompound.ColumnsReference);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlJoinColumnReferenceList typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnsReferencePropMatcher.MultiMatch(0, typedCompound.ColumnsReference, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJoinColumnReferenceList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnsReference` :");
                this.ColumnsReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlJoinedTable nodes: the node's type, then TableReference, Join.</summary>
        public partial class SqlJoinedTableMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TableReferencePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher JoinPropMatcher;

            public SqlJoinedTableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableReferencePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher JoinPropMatcher)
            {
                this.TableReferencePropMatcher = TableReferencePropMatcher;
                this.JoinPropMatcher = JoinPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlJoinedTable typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TableReferencePropMatcher.MatchCompound(typedCompound.TableReference);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = JoinPropMatcher.MatchCompound(typedCompound.Join);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlJoinedTable typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TableReferencePropMatcher.MultiMatchCompound(typedCompound.TableReference, bs, ctxt));
                var results2 = results1.SelectMany(bs => JoinPropMatcher.MultiMatchCompound(typedCompound.Join, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJoinedTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableReference` :");
                this.TableReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Join` :");
                this.JoinPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlJoinTypeOuter nodes: the node's type, then Type, Outer.</summary>
        public partial class SqlJoinTypeOuterMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OuterPropMatcher;

            public SqlJoinTypeOuterMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OuterPropMatcher)
            {
                this.TypePropMatcher = TypePropMatcher;
                this.OuterPropMatcher = OuterPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlJoinTypeOuter typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TypePropMatcher.MatchAtom(typedCompound.Type);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Outer.HasValue && OuterPropMatcher.Specified)
                    subres = OuterPropMatcher.Matcher.MatchAtom(typedCompound.Outer.Value);
                else if (!typedCompound.Outer.HasValue && !OuterPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlJoinTypeOuter typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TypePropMatcher.MultiMatchAtom(typedCompound.Type, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Outer.HasValue && OuterPropMatcher.Specified ? OuterPropMatcher.Matcher.MultiMatchAtom(typedCompound.Outer.Value, bs, ctxt) : !typedCompound.Outer.HasValue && !OuterPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJoinTypeOuter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Outer` :");
                this.OuterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLabelNameColon nodes: the node's type, then LabelName.</summary>
        public partial class SqlLabelNameColonMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLabelNameColon typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LabelNamePropMatcher.MatchCompound(typedCompound.LabelName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLabelNameColon typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LabelNamePropMatcher.MultiMatchCompound(typedCompound.LabelName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLabelNameColon _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LabelName` :");
                this.LabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLabelTagged nodes: the node's type, then LabelName.</summary>
        public partial class SqlLabelTaggedMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LabelNamePropMatcher;

            public SqlLabelTaggedMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LabelNamePropMatcher)
            {
                this.LabelNamePropMatcher = LabelNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLabelTagged typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LabelNamePropMatcher.MatchCompound(typedCompound.LabelName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLabelTagged typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LabelNamePropMatcher.MultiMatchCompound(typedCompound.LabelName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLabelTagged _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LabelName` :");
                this.LabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLargeObjectType nodes: the node's type, then LargeObjectType, Size.</summary>
        public partial class SqlLargeObjectTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LargeObjectTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher;

            public SqlLargeObjectTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LargeObjectTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
            {
                this.LargeObjectTypePropMatcher = LargeObjectTypePropMatcher;
                this.SizePropMatcher = SizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLargeObjectType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LargeObjectTypePropMatcher.MatchAtom(typedCompound.LargeObjectType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Size.HasValue && SizePropMatcher.Specified)
                    subres = SizePropMatcher.Matcher.MatchCompound(typedCompound.Size.Value);
                else if (!typedCompound.Size.HasValue && !SizePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLargeObjectType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LargeObjectTypePropMatcher.MultiMatchAtom(typedCompound.LargeObjectType, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Size.HasValue && SizePropMatcher.Specified ? SizePropMatcher.Matcher.MultiMatchCompound(typedCompound.Size.Value, bs, ctxt) : !typedCompound.Size.HasValue && !SizePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLargeObjectType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LargeObjectType` :");
                this.LargeObjectTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLateralTableFactor nodes: the node's type, then Lateral, DerivedTable, Options.</summary>
        public partial class SqlLateralTableFactorMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LateralPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher DerivedTablePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;

            public SqlLateralTableFactorMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LateralPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DerivedTablePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.LateralPropMatcher = LateralPropMatcher;
                this.DerivedTablePropMatcher = DerivedTablePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLateralTableFactor typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Lateral.HasValue && LateralPropMatcher.Specified)
                    subres = LateralPropMatcher.Matcher.MatchAtom(typedCompound.Lateral.Value);
                else if (!typedCompound.Lateral.HasValue && !LateralPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = DerivedTablePropMatcher.MatchCompound(typedCompound.DerivedTable);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = OptionsPropMatcher.Match(0, typedCompound.Options);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLateralTableFactor typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Lateral.HasValue && LateralPropMatcher.Specified ? LateralPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lateral.Value, bs, ctxt) : !typedCompound.Lateral.HasValue && !LateralPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => DerivedTablePropMatcher.MultiMatchCompound(typedCompound.DerivedTable, bs, ctxt));
                var results3 = results2.SelectMany(bs => OptionsPropMatcher.MultiMatch(0, typedCompound.Options, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLateralTableFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lateral` :");
                this.LateralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DerivedTable` :");
                this.DerivedTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLeadingTrimSpecification nodes: the node's type, then nothing else.</summary>
        public partial class SqlLeadingTrimSpecificationMatcher : BaseTypeMatcher
        {
            public SqlLeadingTrimSpecificationMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLeadingTrimSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLeadingTrimSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLeadingTrimSpecification _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLegacyDifferent nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlLegacyDifferentMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlLegacyDifferentMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyDifferent typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchAtom(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyDifferent typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLegacyDifferent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLegacyGtEq nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlLegacyGtEqMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlLegacyGtEqMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyGtEq typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchAtom(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyGtEq typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLegacyGtEq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLegacyLtEq nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlLegacyLtEqMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlLegacyLtEqMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyLtEq typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchAtom(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyLtEq typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLegacyLtEq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLegacyNotEq nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlLegacyNotEqMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlLegacyNotEqMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyNotEq typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchAtom(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLegacyNotEq typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLegacyNotEq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLikeClauseColumnDefaultOption nodes: the node's type, then Keyword.</summary>
        public partial class SqlLikeClauseColumnDefaultOptionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

            public SqlLikeClauseColumnDefaultOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLikeClauseColumnDefaultOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLikeClauseColumnDefaultOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLikeClauseColumnDefaultOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLikeClauseGenerationOption nodes: the node's type, then Keyword.</summary>
        public partial class SqlLikeClauseGenerationOptionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

            public SqlLikeClauseGenerationOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLikeClauseGenerationOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLikeClauseGenerationOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLikeClauseGenerationOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLikeClauseIdentityOption nodes: the node's type, then Keyword.</summary>
        public partial class SqlLikeClauseIdentityOptionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

            public SqlLikeClauseIdentityOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLikeClauseIdentityOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLikeClauseIdentityOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLikeClauseIdentityOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlListaggFunction nodes: the node's type, then AllOrDistinct, CharacterValueExpression, Comma, ListaggSeparator, ListaggOverflowClause, WithinGroupSpecification.</summary>
        public partial class SqlListaggFunctionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AllOrDistinctPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher CharacterValueExpressionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ListaggSeparatorPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ListaggOverflowClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithinGroupSpecificationPropMatcher;

            public SqlListaggFunctionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher AllOrDistinctPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher CharacterValueExpressionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ListaggSeparatorPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ListaggOverflowClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithinGroupSpecificationPropMatcher)
            {
                this.AllOrDistinctPropMatcher = AllOrDistinctPropMatcher;
                this.CharacterValueExpressionPropMatcher = CharacterValueExpressionPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.ListaggSeparatorPropMatcher = ListaggSeparatorPropMatcher;
                this.ListaggOverflowClausePropMatcher = ListaggOverflowClausePropMatcher;
                this.WithinGroupSpecificationPropMatcher = WithinGroupSpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlListaggFunction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified)
                    subres = AllOrDistinctPropMatcher.Matcher.MatchCompound(typedCompound.AllOrDistinct.Value);
                else if (!typedCompound.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = CharacterValueExpressionPropMatcher.MatchCompound(typedCompound.CharacterValueExpression);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Comma.HasValue && CommaPropMatcher.Specified)
                    subres = CommaPropMatcher.Matcher.MatchAtom(typedCompound.Comma.Value);
                else if (!typedCompound.Comma.HasValue && !CommaPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ListaggSeparator.HasValue && ListaggSeparatorPropMatcher.Specified)
                    subres = ListaggSeparatorPropMatcher.Matcher.MatchCompound(typedCompound.ListaggSeparator.Value);
                else if (!typedCompound.ListaggSeparator.HasValue && !ListaggSeparatorPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ListaggOverflowClause.HasValue && ListaggOverflowClausePropMatcher.Specified)
                    subres = ListaggOverflowClausePropMatcher.Matcher.MatchCompound(typedCompound.ListaggOverflowClause.Value);
                else if (!typedCompound.ListaggOverflowClause.HasValue && !ListaggOverflowClausePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.WithinGroupSpecification.HasValue && WithinGroupSpecificationPropMatcher.Specified)
                    subres = WithinGroupSpecificationPropMatcher.Matcher.MatchCompound(typedCompound.WithinGroupSpecification.Value);
                else if (!typedCompound.WithinGroupSpecification.HasValue && !WithinGroupSpecificationPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlListaggFunction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified ? AllOrDistinctPropMatcher.Matcher.MultiMatchCompound(typedCompound.AllOrDistinct.Value, bs, ctxt) : !typedCompound.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => CharacterValueExpressionPropMatcher.MultiMatchCompound(typedCompound.CharacterValueExpression, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Comma.HasValue && CommaPropMatcher.Specified ? CommaPropMatcher.Matcher.MultiMatchAtom(typedCompound.Comma.Value, bs, ctxt) : !typedCompound.Comma.HasValue && !CommaPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.ListaggSeparator.HasValue && ListaggSeparatorPropMatcher.Specified ? ListaggSeparatorPropMatcher.Matcher.MultiMatchCompound(typedCompound.ListaggSeparator.Value, bs, ctxt) : !typedCompound.ListaggSeparator.HasValue && !ListaggSeparatorPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => typedCompound.ListaggOverflowClause.HasValue && ListaggOverflowClausePropMatcher.Specified ? ListaggOverflowClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.ListaggOverflowClause.Value, bs, ctxt) : !typedCompound.ListaggOverflowClause.HasValue && !ListaggOverflowClausePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results6 = results5.SelectMany(bs => typedCompound.WithinGroupSpecification.HasValue && WithinGroupSpecificationPropMatcher.Specified ? WithinGroupSpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.WithinGroupSpecification.Value, bs, ctxt) : !typedCompound.WithinGroupSpecification.HasValue && !WithinGroupSpecificationPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results6)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlListaggFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AllOrDistinct` :");
                this.AllOrDistinctPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CharacterValueExpression` :");
                this.CharacterValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ListaggSeparator` :");
                this.ListaggSeparatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ListaggOverflowClause` :");
                this.ListaggOverflowClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithinGroupSpecification` :");
                this.WithinGroupSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlListaggOverflowClause nodes: the node's type, then OverflowClause.</summary>
        public partial class SqlListaggOverflowClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher OverflowClausePropMatcher;

            public SqlListaggOverflowClauseMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher OverflowClausePropMatcher)
            {
                this.OverflowClausePropMatcher = OverflowClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlListaggOverflowClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if ((int)typedCompound.OverflowClause.Kind != (int)OverflowClausePropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.OverflowClause.Kind == 1)
                    subres = OverflowClausePropMatcher.Matcher.MatchAtom(typedCompound.OverflowClause.Value1);
                else if ((int)typedCompound.OverflowClause.Kind == 2)
                    subres = OverflowClausePropMatcher.Matcher.MatchCompound(typedCompound.OverflowClause.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlListaggOverflowClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => (int)typedCompound.OverflowClause.Kind != (int)OverflowClausePropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.OverflowClause.Kind == 1 ? OverflowClausePropMatcher.Matcher.MultiMatchAtom(typedCompound.OverflowClause.Value1, bs, ctxt) : (int)typedCompound.OverflowClause.Kind == 2 ? OverflowClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.OverflowClause.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlListaggOverflowClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OverflowClause` :");
                this.OverflowClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlListaggOverflowTruncate nodes: the node's type, then ListaggFunctionFilter, WithOrWithoutCount.</summary>
        public partial class SqlListaggOverflowTruncateMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ListaggFunctionFilterPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrWithoutCountPropMatcher;

            public SqlListaggOverflowTruncateMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ListaggFunctionFilterPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrWithoutCountPropMatcher)
            {
                this.ListaggFunctionFilterPropMatcher = ListaggFunctionFilterPropMatcher;
                this.WithOrWithoutCountPropMatcher = WithOrWithoutCountPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlListaggOverflowTruncate typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.ListaggFunctionFilter.HasValue && ListaggFunctionFilterPropMatcher.Specified)
                    subres = ListaggFunctionFilterPropMatcher.Matcher.MatchAtom(typedCompound.ListaggFunctionFilter.Value);
                else if (!typedCompound.ListaggFunctionFilter.HasValue && !ListaggFunctionFilterPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.WithOrWithoutCount.HasValue && WithOrWithoutCountPropMatcher.Specified)
                    subres = WithOrWithoutCountPropMatcher.Matcher.MatchCompound(typedCompound.WithOrWithoutCount.Value);
                else if (!typedCompound.WithOrWithoutCount.HasValue && !WithOrWithoutCountPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlListaggOverflowTruncate typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.ListaggFunctionFilter.HasValue && ListaggFunctionFilterPropMatcher.Specified ? ListaggFunctionFilterPropMatcher.Matcher.MultiMatchAtom(typedCompound.ListaggFunctionFilter.Value, bs, ctxt) : !typedCompound.ListaggFunctionFilter.HasValue && !ListaggFunctionFilterPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.WithOrWithoutCount.HasValue && WithOrWithoutCountPropMatcher.Specified ? WithOrWithoutCountPropMatcher.Matcher.MultiMatchCompound(typedCompound.WithOrWithoutCount.Value, bs, ctxt) : !typedCompound.WithOrWithoutCount.HasValue && !WithOrWithoutCountPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlListaggOverflowTruncate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ListaggFunctionFilter` :");
                this.ListaggFunctionFilterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithOrWithoutCount` :");
                this.WithOrWithoutCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLiteralExpr nodes: the node's type, then Literal.</summary>
        public partial class SqlLiteralExprMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public SqlLiteralExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLiteralExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralPropMatcher.MatchAtom(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLiteralExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LiteralPropMatcher.MultiMatchAtom(typedCompound.Literal, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLiteralPrecision nodes: the node's type, then Precision.</summary>
        public partial class SqlLiteralPrecisionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher;

            public SqlLiteralPrecisionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher)
            {
                this.PrecisionPropMatcher = PrecisionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLiteralPrecision typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = PrecisionPropMatcher.MatchAtom(typedCompound.Precision);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLiteralPrecision typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => PrecisionPropMatcher.MultiMatchAtom(typedCompound.Precision, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLiteralPrecision _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLocalTimeZoneSpecifier nodes: the node's type, then nothing else.</summary>
        public partial class SqlLocalTimeZoneSpecifierMatcher : BaseTypeMatcher
        {
            public SqlLocalTimeZoneSpecifierMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLocalTimeZoneSpecifier typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLocalTimeZoneSpecifier typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLocalTimeZoneSpecifier _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLongType nodes: the node's type, then Alias.</summary>
        public partial class SqlLongTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher;

            public SqlLongTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLongType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = AliasPropMatcher.MatchAtom(typedCompound.Alias);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLongType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => AliasPropMatcher.MultiMatchAtom(typedCompound.Alias, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLongType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLoopBody nodes: the node's type, then Statements, End_, EndLabelName.</summary>
        public partial class SqlLoopBodyMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher;

            public SqlLoopBodyMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
                this.End_PropMatcher = End_PropMatcher;
                this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLoopBody typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StatementsPropMatcher.Match(0, typedCompound.Statements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.End_.HasValue && End_PropMatcher.Specified)
                    subres = End_PropMatcher.Matcher.MatchAtom(typedCompound.End_.Value);
                else if (!typedCompound.End_.HasValue && !End_PropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
                    subres = EndLabelNamePropMatcher.Matcher.MatchCompound(typedCompound.EndLabelName.Value);
                else if (!typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLoopBody typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StatementsPropMatcher.MultiMatch(0, typedCompound.Statements, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.End_.HasValue && End_PropMatcher.Specified ? End_PropMatcher.Matcher.MultiMatchAtom(typedCompound.End_.Value, bs, ctxt) : !typedCompound.End_.HasValue && !End_PropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified ? EndLabelNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.EndLabelName.Value, bs, ctxt) : !typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLoopBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.End_` :");
                this.End_PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndLabelName` :");
                this.EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLoop nodes: the node's type, then Body.</summary>
        public partial class SqlLoopMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher;

            public SqlLoopMatcher(global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLoop typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = BodyPropMatcher.MatchCompound(typedCompound.Body);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLoop typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => BodyPropMatcher.MultiMatchCompound(typedCompound.Body, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLoop _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLtEq nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlLtEqMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlLtEqMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLtEq typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchAtom(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLtEq typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLtEq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlLt nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlLtMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlLtMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLt typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchAtom(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlLt typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlLt _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlMaxArgument nodes: the node's type, then nothing else.</summary>
        public partial class SqlMaxArgumentMatcher : BaseTypeMatcher
        {
            public SqlMaxArgumentMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMaxArgument typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMaxArgument typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMaxArgument _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlMergeTargetName nodes: the node's type, then Name.</summary>
        public partial class SqlMergeTargetNameMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeTargetName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeTargetName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlMergeTargetQuery nodes: the node's type, then TargetQuery.</summary>
        public partial class SqlMergeTargetQueryMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TargetQueryPropMatcher;

            public SqlMergeTargetQueryMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TargetQueryPropMatcher)
            {
                this.TargetQueryPropMatcher = TargetQueryPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeTargetQuery typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TargetQueryPropMatcher.MatchCompound(typedCompound.TargetQuery);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeTargetQuery typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TargetQueryPropMatcher.MultiMatchCompound(typedCompound.TargetQuery, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeTargetQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TargetQuery` :");
                this.TargetQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlMergeUpdateSpecification nodes: the node's type, then SetClauseList.</summary>
        public partial class SqlMergeUpdateSpecificationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> SetClauseListPropMatcher;

            public SqlMergeUpdateSpecificationMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> SetClauseListPropMatcher)
            {
                this.SetClauseListPropMatcher = SetClauseListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeUpdateSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SetClauseListPropMatcher.Match(0, typedCompound.SetClauseList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeUpdateSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SetClauseListPropMatcher.MultiMatch(0, typedCompound.SetClauseList, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeUpdateSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetClauseList` :");
                this.SetClauseListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlMergeUsingTableReference nodes: the node's type, then TableReference.</summary>
        public partial class SqlMergeUsingTableReferenceMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TableReferencePropMatcher;

            public SqlMergeUsingTableReferenceMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableReferencePropMatcher)
            {
                this.TableReferencePropMatcher = TableReferencePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeUsingTableReference typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TableReferencePropMatcher.MatchCompound(typedCompound.TableReference);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeUsingTableReference typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TableReferencePropMatcher.MultiMatchCompound(typedCompound.TableReference, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeUsingTableReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableReference` :");
                this.TableReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlMergeWhenMatchedClause nodes: the node's type, then Not, ByTargetSource, And, SearchCondition, MergeQuerySpecification.</summary>
        public partial class SqlMergeWhenMatchedClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ByTargetSourcePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AndPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SearchConditionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher MergeQuerySpecificationPropMatcher;

            public SqlMergeWhenMatchedClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ByTargetSourcePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AndPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SearchConditionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher MergeQuerySpecificationPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
                this.ByTargetSourcePropMatcher = ByTargetSourcePropMatcher;
                this.AndPropMatcher = AndPropMatcher;
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.MergeQuerySpecificationPropMatcher = MergeQuerySpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeWhenMatchedClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ByTargetSource.HasValue && ByTargetSourcePropMatcher.Specified)
                    subres = ByTargetSourcePropMatcher.Matcher.MatchCompound(typedCompound.ByTargetSource.Value);
                else if (!typedCompound.ByTargetSource.HasValue && !ByTargetSourcePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.And.HasValue && AndPropMatcher.Specified)
                    subres = AndPropMatcher.Matcher.MatchAtom(typedCompound.And.Value);
                else if (!typedCompound.And.HasValue && !AndPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.SearchCondition.HasValue && SearchConditionPropMatcher.Specified)
                    subres = SearchConditionPropMatcher.Matcher.MatchCompound(typedCompound.SearchCondition.Value);
                else if (!typedCompound.SearchCondition.HasValue && !SearchConditionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = MergeQuerySpecificationPropMatcher.MatchCompound(typedCompound.MergeQuerySpecification);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMergeWhenMatchedClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.ByTargetSource.HasValue && ByTargetSourcePropMatcher.Specified ? ByTargetSourcePropMatcher.Matcher.MultiMatchCompound(typedCompound.ByTargetSource.Value, bs, ctxt) : !typedCompound.ByTargetSource.HasValue && !ByTargetSourcePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.And.HasValue && AndPropMatcher.Specified ? AndPropMatcher.Matcher.MultiMatchAtom(typedCompound.And.Value, bs, ctxt) : !typedCompound.And.HasValue && !AndPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.SearchCondition.HasValue && SearchConditionPropMatcher.Specified ? SearchConditionPropMatcher.Matcher.MultiMatchCompound(typedCompound.SearchCondition.Value, bs, ctxt) : !typedCompound.SearchCondition.HasValue && !SearchConditionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => MergeQuerySpecificationPropMatcher.MultiMatchCompound(typedCompound.MergeQuerySpecification, bs, ctxt));
                foreach (var result in results5)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeWhenMatchedClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ByTargetSource` :");
                this.ByTargetSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.And` :");
                this.AndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                this.SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeQuerySpecification` :");
                this.MergeQuerySpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlMinusOperator nodes: the node's type, then nothing else.</summary>
        public partial class SqlMinusOperatorMatcher : BaseTypeMatcher
        {
            public SqlMinusOperatorMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMinusOperator typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlMinusOperator typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMinusOperator _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlNamedColumnsJoin nodes: the node's type, then Columns, CorrelationName.</summary>
        public partial class SqlNamedColumnsJoinMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ColumnsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CorrelationNamePropMatcher;

            public SqlNamedColumnsJoinMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CorrelationNamePropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.CorrelationNamePropMatcher = CorrelationNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNamedColumnsJoin typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnsPropMatcher.MatchCompound(typedCompound.Columns);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.CorrelationName.HasValue && CorrelationNamePropMatcher.Specified)
                    subres = CorrelationNamePropMatcher.Matcher.MatchCompound(typedCompound.CorrelationName.Value);
                else if (!typedCompound.CorrelationName.HasValue && !CorrelationNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNamedColumnsJoin typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnsPropMatcher.MultiMatchCompound(typedCompound.Columns, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.CorrelationName.HasValue && CorrelationNamePropMatcher.Specified ? CorrelationNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.CorrelationName.Value, bs, ctxt) : !typedCompound.CorrelationName.HasValue && !CorrelationNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNamedColumnsJoin _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CorrelationName` :");
                this.CorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlNameReplacement nodes: the node's type, then Name.</summary>
        public partial class SqlNameReplacementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

            public SqlNameReplacementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNameReplacement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NamePropMatcher.MatchAtom(typedCompound.Name);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNameReplacement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NamePropMatcher.MultiMatchAtom(typedCompound.Name, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNameReplacement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlNationalCharacterLargeObjectType nodes: the node's type, then Size.</summary>
        public partial class SqlNationalCharacterLargeObjectTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher;

            public SqlNationalCharacterLargeObjectTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
            {
                this.SizePropMatcher = SizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNationalCharacterLargeObjectType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Size.HasValue && SizePropMatcher.Specified)
                    subres = SizePropMatcher.Matcher.MatchCompound(typedCompound.Size.Value);
                else if (!typedCompound.Size.HasValue && !SizePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNationalCharacterLargeObjectType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Size.HasValue && SizePropMatcher.Specified ? SizePropMatcher.Matcher.MultiMatchCompound(typedCompound.Size.Value, bs, ctxt) : !typedCompound.Size.HasValue && !SizePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNationalCharacterLargeObjectType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlNationalCharCharacterType nodes: the node's type, then CharCharacter, Varying, Size.</summary>
        public partial class SqlNationalCharCharacterTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher CharCharacterPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher VaryingPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher;

            public SqlNationalCharCharacterTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CharCharacterPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher VaryingPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
            {
                this.CharCharacterPropMatcher = CharCharacterPropMatcher;
                this.VaryingPropMatcher = VaryingPropMatcher;
                this.SizePropMatcher = SizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNationalCharCharacterType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = CharCharacterPropMatcher.MatchAtom(typedCompound.CharCharacter);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Varying.HasValue && VaryingPropMatcher.Specified)
                    subres = VaryingPropMatcher.Matcher.MatchAtom(typedCompound.Varying.Value);
                else if (!typedCompound.Varying.HasValue && !VaryingPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Size.HasValue && SizePropMatcher.Specified)
                    subres = SizePropMatcher.Matcher.MatchCompound(typedCompound.Size.Value);
                else if (!typedCompound.Size.HasValue && !SizePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNationalCharCharacterType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => CharCharacterPropMatcher.MultiMatchAtom(typedCompound.CharCharacter, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Varying.HasValue && VaryingPropMatcher.Specified ? VaryingPropMatcher.Matcher.MultiMatchAtom(typedCompound.Varying.Value, bs, ctxt) : !typedCompound.Varying.HasValue && !VaryingPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.Size.HasValue && SizePropMatcher.Specified ? SizePropMatcher.Matcher.MultiMatchCompound(typedCompound.Size.Value, bs, ctxt) : !typedCompound.Size.HasValue && !SizePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNationalCharCharacterType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CharCharacter` :");
                this.CharCharacterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Varying` :");
                this.VaryingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                this.SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlNaturalQualifiedJoin nodes: the node's type, then PartitionBy, Natural, Type, TableReference2, PartitionBy2, Specification.</summary>
        public partial class SqlNaturalQualifiedJoinMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PartitionByPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NaturalPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TableReference2PropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PartitionBy2PropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SpecificationPropMatcher;

            public SqlNaturalQualifiedJoinMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PartitionByPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NaturalPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TableReference2PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PartitionBy2PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SpecificationPropMatcher)
            {
                this.PartitionByPropMatcher = PartitionByPropMatcher;
                this.NaturalPropMatcher = NaturalPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.TableReference2PropMatcher = TableReference2PropMatcher;
                this.PartitionBy2PropMatcher = PartitionBy2PropMatcher;
                this.SpecificationPropMatcher = SpecificationPropMatcher;
            }

        }

        /// <summary>Matches SqlNegate nodes: the node's type, then Expr.</summary>
        public partial class SqlNegateMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlNegateMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNegate typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNegate typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNegate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlNotEq nodes: the node's type, then Left, Alias, Right.</summary>
        public partial class SqlNotEqMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlNotEqMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AliasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNotEq typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Alias.HasValue && AliasPropMatcher.Specified)
                    subres = AliasPropMatcher.Matcher.MatchAtom(typedCompound.Alias.Value);
                else if (!typedCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNotEq typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Alias.HasValue && AliasPropMatcher.Specified ? AliasPropMatcher.Matcher.MultiMatchAtom(typedCompound.Alias.Value, bs, ctxt) : !typedCompound.Alias.HasValue && !AliasPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNotEq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlNot nodes: the node's type, then Expr.</summary>
        public partial class SqlNotMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlNotMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNot typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlNot typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlOutputClause nodes: the node's type, then ColumnList, Into, TableVariable, ColumnNameList.</summary>
        public partial class SqlOutputClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ColumnListPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TableVariablePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher;

            public SqlOutputClauseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ColumnListPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IntoPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TableVariablePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher)
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.IntoPropMatcher = IntoPropMatcher;
                this.TableVariablePropMatcher = TableVariablePropMatcher;
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlOutputClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnListPropMatcher.Match(0, typedCompound.ColumnList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Into.HasValue && IntoPropMatcher.Specified)
                    subres = IntoPropMatcher.Matcher.MatchAtom(typedCompound.Into.Value);
                else if (!typedCompound.Into.HasValue && !IntoPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.TableVariable.HasValue && TableVariablePropMatcher.Specified)
                    subres = TableVariablePropMatcher.Matcher.MatchCompound(typedCompound.TableVariable.Value);
                else if (!typedCompound.TableVariable.HasValue && !TableVariablePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
                    subres = ColumnNameListPropMatcher.Matcher.MatchCompound(typedCompound.ColumnNameList.Value);
                else if (!typedCompound.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlOutputClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnListPropMatcher.MultiMatch(0, typedCompound.ColumnList, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Into.HasValue && IntoPropMatcher.Specified ? IntoPropMatcher.Matcher.MultiMatchAtom(typedCompound.Into.Value, bs, ctxt) : !typedCompound.Into.HasValue && !IntoPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.TableVariable.HasValue && TableVariablePropMatcher.Specified ? TableVariablePropMatcher.Matcher.MultiMatchCompound(typedCompound.TableVariable.Value, bs, ctxt) : !typedCompound.TableVariable.HasValue && !TableVariablePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified ? ColumnNameListPropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnNameList.Value, bs, ctxt) : !typedCompound.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlOutputClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                this.IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableVariable` :");
                this.TableVariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnNameList` :");
                this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlOwnerTo nodes: the node's type, then NewOwnerName.</summary>
        public partial class SqlOwnerToMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NewOwnerNamePropMatcher;

            public SqlOwnerToMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NewOwnerNamePropMatcher)
            {
                this.NewOwnerNamePropMatcher = NewOwnerNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlOwnerTo typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NewOwnerNamePropMatcher.MatchCompound(typedCompound.NewOwnerName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlOwnerTo typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NewOwnerNamePropMatcher.MultiMatchCompound(typedCompound.NewOwnerName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlOwnerTo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewOwnerName` :");
                this.NewOwnerNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlParenthesizedBooleanValueExpression nodes: the node's type, then BooleanValueExpression.</summary>
        public partial class SqlParenthesizedBooleanValueExpressionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher BooleanValueExpressionPropMatcher;

            public SqlParenthesizedBooleanValueExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher BooleanValueExpressionPropMatcher)
            {
                this.BooleanValueExpressionPropMatcher = BooleanValueExpressionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = BooleanValueExpressionPropMatcher.MatchCompound(typedCompound.BooleanValueExpression);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => BooleanValueExpressionPropMatcher.MultiMatchCompound(typedCompound.BooleanValueExpression, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlParenthesizedBooleanValueExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BooleanValueExpression` :");
                this.BooleanValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlPartitionBy nodes: the node's type, then Elements.</summary>
        public partial class SqlPartitionByMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlPartitionByElement> ElementsPropMatcher;

            public SqlPartitionByMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlPartitionByElement> ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }

        }

        /// <summary>Matches SqlPeriodSucceedsExpression nodes: the node's type, then Left, Right.</summary>
        public partial class SqlPeriodSucceedsExpressionMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPeriodSucceedsExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPeriodSucceedsExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlPlusOperator nodes: the node's type, then nothing else.</summary>
        public partial class SqlPlusOperatorMatcher : BaseTypeMatcher
        {
            public SqlPlusOperatorMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPlusOperator typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPlusOperator typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPlusOperator _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlPositive nodes: the node's type, then Expr.</summary>
        public partial class SqlPositiveMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlPositiveMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPositive typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPositive typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPositive _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlPrior nodes: the node's type, then Expr.</summary>
        public partial class SqlPriorMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlPriorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPrior typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPrior typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPrior _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlPurgeDropTableOption nodes: the node's type, then nothing else.</summary>
        public partial class SqlPurgeDropTableOptionMatcher : BaseTypeMatcher
        {
            public SqlPurgeDropTableOptionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPurgeDropTableOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlPurgeDropTableOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPurgeDropTableOption _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlRangeUnit nodes: the node's type, then nothing else.</summary>
        public partial class SqlRangeUnitMatcher : BaseTypeMatcher
        {
            public SqlRangeUnitMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRangeUnit typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRangeUnit typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRangeUnit _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlReferencedName nodes: the node's type, then Name.</summary>
        public partial class SqlReferencedNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

        }

        /// <summary>Matches SqlReferentialActionCascade nodes: the node's type, then nothing else.</summary>
        public partial class SqlReferentialActionCascadeMatcher : BaseTypeMatcher
        {
            public SqlReferentialActionCascadeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlReferentialActionCascade typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlReferentialActionCascade typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlReferentialActionCascade _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlReferentialActionNoAction nodes: the node's type, then nothing else.</summary>
        public partial class SqlReferentialActionNoActionMatcher : BaseTypeMatcher
        {
            public SqlReferentialActionNoActionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlReferentialActionNoAction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlReferentialActionNoAction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlReferentialActionNoAction _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlRegexFlag nodes: the node's type, then OptionFlag.</summary>
        public partial class SqlRegexFlagMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher OptionFlagPropMatcher;

            public SqlRegexFlagMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OptionFlagPropMatcher)
            {
                this.OptionFlagPropMatcher = OptionFlagPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRegexFlag typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = OptionFlagPropMatcher.MatchCompound(typedCompound.OptionFlag);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRegexFlag typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => OptionFlagPropMatcher.MultiMatchCompound(typedCompound.OptionFlag, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRegexFlag _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OptionFlag` :");
                this.OptionFlagPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlRepeatBody nodes: the node's type, then Statements, Condition, End_, EndLabelName.</summary>
        public partial class SqlRepeatBodyMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher;

            public SqlRepeatBodyMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.End_PropMatcher = End_PropMatcher;
                this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRepeatBody typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StatementsPropMatcher.Match(0, typedCompound.Statements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ConditionPropMatcher.MatchCompound(typedCompound.Condition);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.End_.HasValue && End_PropMatcher.Specified)
                    subres = End_PropMatcher.Matcher.MatchAtom(typedCompound.End_.Value);
                else if (!typedCompound.End_.HasValue && !End_PropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
                    subres = EndLabelNamePropMatcher.Matcher.MatchCompound(typedCompound.EndLabelName.Value);
                else if (!typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRepeatBody typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StatementsPropMatcher.MultiMatch(0, typedCompound.Statements, bs, ctxt));
                var results2 = results1.SelectMany(bs => ConditionPropMatcher.MultiMatchCompound(typedCompound.Condition, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.End_.HasValue && End_PropMatcher.Specified ? End_PropMatcher.Matcher.MultiMatchAtom(typedCompound.End_.Value, bs, ctxt) : !typedCompound.End_.HasValue && !End_PropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified ? EndLabelNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.EndLabelName.Value, bs, ctxt) : !typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRepeatBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                this.ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.End_` :");
                this.End_PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndLabelName` :");
                this.EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlRepeat nodes: the node's type, then Body.</summary>
        public partial class SqlRepeatMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher;

            public SqlRepeatMatcher(global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRepeat typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = BodyPropMatcher.MatchCompound(typedCompound.Body);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRepeat typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => BodyPropMatcher.MultiMatchCompound(typedCompound.Body, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRepeat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlRlike nodes: the node's type, then Left, Not, Right.</summary>
        public partial class SqlRlikeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlRlikeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRlike typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRlike typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRlike _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlRowsUnit nodes: the node's type, then nothing else.</summary>
        public partial class SqlRowsUnitMatcher : BaseTypeMatcher
        {
            public SqlRowsUnitMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRowsUnit typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRowsUnit typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRowsUnit _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlRowTransitionVariable nodes: the node's type, then NewOrOld, Row, AsClause.</summary>
        public partial class SqlRowTransitionVariableMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NewOrOldPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher RowPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher;

            public SqlRowTransitionVariableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NewOrOldPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RowPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher)
            {
                this.NewOrOldPropMatcher = NewOrOldPropMatcher;
                this.RowPropMatcher = RowPropMatcher;
                this.AsClausePropMatcher = AsClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRowTransitionVariable typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NewOrOldPropMatcher.MatchAtom(typedCompound.NewOrOld);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Row.HasValue && RowPropMatcher.Specified)
                    subres = RowPropMatcher.Matcher.MatchAtom(typedCompound.Row.Value);
                else if (!typedCompound.Row.HasValue && !RowPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = AsClausePropMatcher.MatchCompound(typedCompound.AsClause);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlRowTransitionVariable typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NewOrOldPropMatcher.MultiMatchAtom(typedCompound.NewOrOld, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Row.HasValue && RowPropMatcher.Specified ? RowPropMatcher.Matcher.MultiMatchAtom(typedCompound.Row.Value, bs, ctxt) : !typedCompound.Row.HasValue && !RowPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => AsClausePropMatcher.MultiMatchCompound(typedCompound.AsClause, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRowTransitionVariable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewOrOld` :");
                this.NewOrOldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Row` :");
                this.RowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsClause` :");
                this.AsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSetColumnDefaultClause nodes: the node's type, then DefaultClause.</summary>
        public partial class SqlSetColumnDefaultClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DefaultClausePropMatcher;

            public SqlSetColumnDefaultClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DefaultClausePropMatcher)
            {
                this.DefaultClausePropMatcher = DefaultClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSetColumnDefaultClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DefaultClausePropMatcher.MatchCompound(typedCompound.DefaultClause);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSetColumnDefaultClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DefaultClausePropMatcher.MultiMatchCompound(typedCompound.DefaultClause, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSetColumnDefaultClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DefaultClause` :");
                this.DefaultClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSetColumnNotNullClause nodes: the node's type, then nothing else.</summary>
        public partial class SqlSetColumnNotNullClauseMatcher : BaseTypeMatcher
        {
            public SqlSetColumnNotNullClauseMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSetColumnNotNullClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSetColumnNotNullClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSetColumnNotNullClause _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSetExpression nodes: the node's type, then Expr, Not.</summary>
        public partial class SqlSetExpressionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;

            public SqlSetExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSetExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSetExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSetExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSignedNumericLiteral nodes: the node's type, then Sign, Literal.</summary>
        public partial class SqlSignedNumericLiteralMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public SqlSignedNumericLiteralMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.SignPropMatcher = SignPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Sign.HasValue && SignPropMatcher.Specified)
                    subres = SignPropMatcher.Matcher.MatchCompound(typedCompound.Sign.Value);
                else if (!typedCompound.Sign.HasValue && !SignPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = LiteralPropMatcher.MatchAtom(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Sign.HasValue && SignPropMatcher.Specified ? SignPropMatcher.Matcher.MultiMatchCompound(typedCompound.Sign.Value, bs, ctxt) : !typedCompound.Sign.HasValue && !SignPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => LiteralPropMatcher.MultiMatchAtom(typedCompound.Literal, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSignedNumericLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Sign` :");
                this.SignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSimilarExpression nodes: the node's type, then Left, Not, Right, EscapeSpecifier.</summary>
        public partial class SqlSimilarExpressionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EscapeSpecifierPropMatcher;

            public SqlSimilarExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EscapeSpecifierPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
                this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSimilarExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
                    subres = EscapeSpecifierPropMatcher.Matcher.MatchCompound(typedCompound.EscapeSpecifier.Value);
                else if (!typedCompound.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSimilarExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                var results4 = results3.SelectMany(bs => typedCompound.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified ? EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound(typedCompound.EscapeSpecifier.Value, bs, ctxt) : !typedCompound.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSimilarExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EscapeSpecifier` :");
                this.EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSimpleDataType nodes: the node's type, then TypeAlias, DataTypeSize.</summary>
        public partial class SqlSimpleDataTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TypeAliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DataTypeSizePropMatcher;

            public SqlSimpleDataTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TypeAliasPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DataTypeSizePropMatcher)
            {
                this.TypeAliasPropMatcher = TypeAliasPropMatcher;
                this.DataTypeSizePropMatcher = DataTypeSizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSimpleDataType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TypeAliasPropMatcher.MatchAtom(typedCompound.TypeAlias);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.DataTypeSize.HasValue && DataTypeSizePropMatcher.Specified)
                    subres = DataTypeSizePropMatcher.Matcher.MatchCompound(typedCompound.DataTypeSize.Value);
                else if (!typedCompound.DataTypeSize.HasValue && !DataTypeSizePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSimpleDataType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TypeAliasPropMatcher.MultiMatchAtom(typedCompound.TypeAlias, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.DataTypeSize.HasValue && DataTypeSizePropMatcher.Specified ? DataTypeSizePropMatcher.Matcher.MultiMatchCompound(typedCompound.DataTypeSize.Value, bs, ctxt) : !typedCompound.DataTypeSize.HasValue && !DataTypeSizePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSimpleDataType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeAlias` :");
                this.TypeAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataTypeSize` :");
                this.DataTypeSizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlStructBody nodes: the node's type, then FieldName, Colon, DataType, NotNull, Comment.</summary>
        public partial class SqlStructBodyMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ColonPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotNullPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CommentPropMatcher;

            public SqlStructBodyMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ColonPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotNullPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommentPropMatcher)
            {
                this.FieldNamePropMatcher = FieldNamePropMatcher;
                this.ColonPropMatcher = ColonPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.NotNullPropMatcher = NotNullPropMatcher;
                this.CommentPropMatcher = CommentPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructBody typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.FieldName.HasValue && FieldNamePropMatcher.Specified)
                    subres = FieldNamePropMatcher.Matcher.MatchCompound(typedCompound.FieldName.Value);
                else if (!typedCompound.FieldName.HasValue && !FieldNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Colon.HasValue && ColonPropMatcher.Specified)
                    subres = ColonPropMatcher.Matcher.MatchAtom(typedCompound.Colon.Value);
                else if (!typedCompound.Colon.HasValue && !ColonPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.NotNull.HasValue && NotNullPropMatcher.Specified)
                    subres = NotNullPropMatcher.Matcher.MatchCompound(typedCompound.NotNull.Value);
                else if (!typedCompound.NotNull.HasValue && !NotNullPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Comment.HasValue && CommentPropMatcher.Specified)
                    subres = CommentPropMatcher.Matcher.MatchCompound(typedCompound.Comment.Value);
                else if (!typedCompound.Comment.HasValue && !CommentPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructBody typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.FieldName.HasValue && FieldNamePropMatcher.Specified ? FieldNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.FieldName.Value, bs, ctxt) : !typedCompound.FieldName.HasValue && !FieldNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Colon.HasValue && ColonPropMatcher.Specified ? ColonPropMatcher.Matcher.MultiMatchAtom(typedCompound.Colon.Value, bs, ctxt) : !typedCompound.Colon.HasValue && !ColonPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, bs, ctxt));
                var results4 = results3.SelectMany(bs => typedCompound.NotNull.HasValue && NotNullPropMatcher.Specified ? NotNullPropMatcher.Matcher.MultiMatchCompound(typedCompound.NotNull.Value, bs, ctxt) : !typedCompound.NotNull.HasValue && !NotNullPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results5 = results4.SelectMany(bs => typedCompound.Comment.HasValue && CommentPropMatcher.Specified ? CommentPropMatcher.Matcher.MultiMatchCompound(typedCompound.Comment.Value, bs, ctxt) : !typedCompound.Comment.HasValue && !CommentPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results5)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlStructBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Colon` :");
                this.ColonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotNull` :");
                this.NotNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comment` :");
                this.CommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlStructDefinition nodes: the node's type, then Expressions.</summary>
        public partial class SqlStructDefinitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlStructBody> ExpressionsPropMatcher;

            public SqlStructDefinitionMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlStructBody> ExpressionsPropMatcher)
            {
                this.ExpressionsPropMatcher = ExpressionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructDefinition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExpressionsPropMatcher.Match(0, typedCompound.Expressions);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructDefinition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExpressionsPropMatcher.MultiMatch(0, typedCompound.Expressions, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlStructDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expressions` :");
                this.ExpressionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlStructLiteralExpr nodes: the node's type, then StructType, StructTuple.</summary>
        public partial class SqlStructLiteralExprMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher StructTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher StructTuplePropMatcher;

            public SqlStructLiteralExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StructTypePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StructTuplePropMatcher)
            {
                this.StructTypePropMatcher = StructTypePropMatcher;
                this.StructTuplePropMatcher = StructTuplePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructLiteralExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StructTypePropMatcher.MatchCompound(typedCompound.StructType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = StructTuplePropMatcher.MatchCompound(typedCompound.StructTuple);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructLiteralExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StructTypePropMatcher.MultiMatchCompound(typedCompound.StructType, bs, ctxt));
                var results2 = results1.SelectMany(bs => StructTuplePropMatcher.MultiMatchCompound(typedCompound.StructTuple, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlStructLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StructType` :");
                this.StructTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StructTuple` :");
                this.StructTuplePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlStructType nodes: the node's type, then StructDefinition.</summary>
        public partial class SqlStructTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher StructDefinitionPropMatcher;

            public SqlStructTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher StructDefinitionPropMatcher)
            {
                this.StructDefinitionPropMatcher = StructDefinitionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.StructDefinition.HasValue && StructDefinitionPropMatcher.Specified)
                    subres = StructDefinitionPropMatcher.Matcher.MatchCompound(typedCompound.StructDefinition.Value);
                else if (!typedCompound.StructDefinition.HasValue && !StructDefinitionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlStructType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.StructDefinition.HasValue && StructDefinitionPropMatcher.Specified ? StructDefinitionPropMatcher.Matcher.MultiMatchCompound(typedCompound.StructDefinition.Value, bs, ctxt) : !typedCompound.StructDefinition.HasValue && !StructDefinitionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlStructType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StructDefinition` :");
                this.StructDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSubmultisetExpression nodes: the node's type, then Left, Not, Right.</summary>
        public partial class SqlSubmultisetExpressionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

            public SqlSubmultisetExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSubmultisetExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LeftPropMatcher.MatchCompound(typedCompound.Left);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = RightPropMatcher.MatchCompound(typedCompound.Right);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSubmultisetExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LeftPropMatcher.MultiMatchCompound(typedCompound.Left, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => RightPropMatcher.MultiMatchCompound(typedCompound.Right, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSubmultisetExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlSynonymObjectName nodes: the node's type, then ObjectName.</summary>
        public partial class SqlSynonymObjectNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ObjectNamePropMatcher;

            public SqlSynonymObjectNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ObjectNamePropMatcher)
            {
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSynonymObjectName typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ObjectNamePropMatcher.MatchCompound(typedCompound.ObjectName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlSynonymObjectName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ObjectNamePropMatcher.MultiMatchCompound(typedCompound.ObjectName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSynonymObjectName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTableSetColumnDefaultClause nodes: the node's type, then DefaultClause.</summary>
        public partial class SqlTableSetColumnDefaultClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DefaultClausePropMatcher;

            public SqlTableSetColumnDefaultClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DefaultClausePropMatcher)
            {
                this.DefaultClausePropMatcher = DefaultClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableSetColumnDefaultClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DefaultClausePropMatcher.MatchCompound(typedCompound.DefaultClause);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableSetColumnDefaultClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DefaultClausePropMatcher.MultiMatchCompound(typedCompound.DefaultClause, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTableSetColumnDefaultClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DefaultClause` :");
                this.DefaultClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTableTransition nodes: the node's type, then NewOrOld, AsClause.</summary>
        public partial class SqlTableTransitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NewOrOldPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher;

            public SqlTableTransitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NewOrOldPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher)
            {
                this.NewOrOldPropMatcher = NewOrOldPropMatcher;
                this.AsClausePropMatcher = AsClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableTransition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NewOrOldPropMatcher.MatchAtom(typedCompound.NewOrOld);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = AsClausePropMatcher.MatchCompound(typedCompound.AsClause);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableTransition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NewOrOldPropMatcher.MultiMatchAtom(typedCompound.NewOrOld, bs, ctxt));
                var results2 = results1.SelectMany(bs => AsClausePropMatcher.MultiMatchCompound(typedCompound.AsClause, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTableTransition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewOrOld` :");
                this.NewOrOldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsClause` :");
                this.AsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTableTypeColumnDefinition nodes: the node's type, then ColumnDefintionList.</summary>
        public partial class SqlTableTypeColumnDefinitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ColumnDefintionListPropMatcher;

            public SqlTableTypeColumnDefinitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnDefintionListPropMatcher)
            {
                this.ColumnDefintionListPropMatcher = ColumnDefintionListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableTypeColumnDefinition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnDefintionListPropMatcher.MatchCompound(typedCompound.ColumnDefintionList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableTypeColumnDefinition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnDefintionListPropMatcher.MultiMatchCompound(typedCompound.ColumnDefintionList, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTableTypeColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnDefintionList` :");
                this.ColumnDefintionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTableType nodes: the node's type, then Elements.</summary>
        public partial class SqlTableTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ElementsPropMatcher;

            public SqlTableTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ElementsPropMatcher.MatchCompound(typedCompound.Elements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTableType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ElementsPropMatcher.MultiMatchCompound(typedCompound.Elements, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTableType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                this.ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimeLiteral nodes: the node's type, then Literal.</summary>
        public partial class SqlTimeLiteralMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public SqlTimeLiteralMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeLiteral typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralPropMatcher.MatchAtom(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeLiteral typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LiteralPropMatcher.MultiMatchAtom(typedCompound.Literal, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimeLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTime nodes: the node's type, then TimePrecision, WithWithoutTimeZone.</summary>
        public partial class SqlTimeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TimePrecisionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutTimeZonePropMatcher;

            public SqlTimeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher TimePrecisionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutTimeZonePropMatcher)
            {
                this.TimePrecisionPropMatcher = TimePrecisionPropMatcher;
                this.WithWithoutTimeZonePropMatcher = WithWithoutTimeZonePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTime typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.TimePrecision.HasValue && TimePrecisionPropMatcher.Specified)
                    subres = TimePrecisionPropMatcher.Matcher.MatchCompound(typedCompound.TimePrecision.Value);
                else if (!typedCompound.TimePrecision.HasValue && !TimePrecisionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.WithWithoutTimeZone.HasValue && WithWithoutTimeZonePropMatcher.Specified)
                    subres = WithWithoutTimeZonePropMatcher.Matcher.MatchCompound(typedCompound.WithWithoutTimeZone.Value);
                else if (!typedCompound.WithWithoutTimeZone.HasValue && !WithWithoutTimeZonePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTime typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.TimePrecision.HasValue && TimePrecisionPropMatcher.Specified ? TimePrecisionPropMatcher.Matcher.MultiMatchCompound(typedCompound.TimePrecision.Value, bs, ctxt) : !typedCompound.TimePrecision.HasValue && !TimePrecisionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.WithWithoutTimeZone.HasValue && WithWithoutTimeZonePropMatcher.Specified ? WithWithoutTimeZonePropMatcher.Matcher.MultiMatchCompound(typedCompound.WithWithoutTimeZone.Value, bs, ctxt) : !typedCompound.WithWithoutTimeZone.HasValue && !WithWithoutTimeZonePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTime _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TimePrecision` :");
                this.TimePrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithWithoutTimeZone` :");
                this.WithWithoutTimeZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimestampLiteral nodes: the node's type, then Literal.</summary>
        public partial class SqlTimestampLiteralMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public SqlTimestampLiteralMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestampLiteral typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralPropMatcher.MatchAtom(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestampLiteral typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LiteralPropMatcher.MultiMatchAtom(typedCompound.Literal, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimestampLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimestampLTZ nodes: the node's type, then Precision.</summary>
        public partial class SqlTimestampLTZMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher;

            public SqlTimestampLTZMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
            {
                this.PrecisionPropMatcher = PrecisionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestampLTZ typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified)
                    subres = PrecisionPropMatcher.Matcher.MatchCompound(typedCompound.Precision.Value);
                else if (!typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestampLTZ typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified ? PrecisionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Precision.Value, bs, ctxt) : !typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimestampLTZ _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimestamp nodes: the node's type, then TimePrecision, WithWithoutTimeZone.</summary>
        public partial class SqlTimestampMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher TimePrecisionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutTimeZonePropMatcher;

            public SqlTimestampMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher TimePrecisionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutTimeZonePropMatcher)
            {
                this.TimePrecisionPropMatcher = TimePrecisionPropMatcher;
                this.WithWithoutTimeZonePropMatcher = WithWithoutTimeZonePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestamp typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.TimePrecision.HasValue && TimePrecisionPropMatcher.Specified)
                    subres = TimePrecisionPropMatcher.Matcher.MatchCompound(typedCompound.TimePrecision.Value);
                else if (!typedCompound.TimePrecision.HasValue && !TimePrecisionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.WithWithoutTimeZone.HasValue && WithWithoutTimeZonePropMatcher.Specified)
                    subres = WithWithoutTimeZonePropMatcher.Matcher.MatchCompound(typedCompound.WithWithoutTimeZone.Value);
                else if (!typedCompound.WithWithoutTimeZone.HasValue && !WithWithoutTimeZonePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestamp typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.TimePrecision.HasValue && TimePrecisionPropMatcher.Specified ? TimePrecisionPropMatcher.Matcher.MultiMatchCompound(typedCompound.TimePrecision.Value, bs, ctxt) : !typedCompound.TimePrecision.HasValue && !TimePrecisionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.WithWithoutTimeZone.HasValue && WithWithoutTimeZonePropMatcher.Specified ? WithWithoutTimeZonePropMatcher.Matcher.MultiMatchCompound(typedCompound.WithWithoutTimeZone.Value, bs, ctxt) : !typedCompound.WithWithoutTimeZone.HasValue && !WithWithoutTimeZonePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimestamp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TimePrecision` :");
                this.TimePrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithWithoutTimeZone` :");
                this.WithWithoutTimeZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimestampNTZ nodes: the node's type, then Precision.</summary>
        public partial class SqlTimestampNTZMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher;

            public SqlTimestampNTZMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
            {
                this.PrecisionPropMatcher = PrecisionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestampNTZ typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified)
                    subres = PrecisionPropMatcher.Matcher.MatchCompound(typedCompound.Precision.Value);
                else if (!typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestampNTZ typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified ? PrecisionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Precision.Value, bs, ctxt) : !typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimestampNTZ _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimestamptzType nodes: the node's type, then Precision.</summary>
        public partial class SqlTimestamptzTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher;

            public SqlTimestamptzTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
            {
                this.PrecisionPropMatcher = PrecisionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestamptzType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified)
                    subres = PrecisionPropMatcher.Matcher.MatchCompound(typedCompound.Precision.Value);
                else if (!typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimestamptzType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified ? PrecisionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Precision.Value, bs, ctxt) : !typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimestamptzType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimetzType nodes: the node's type, then Precision.</summary>
        public partial class SqlTimetzTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher;

            public SqlTimetzTypeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
            {
                this.PrecisionPropMatcher = PrecisionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimetzType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified)
                    subres = PrecisionPropMatcher.Matcher.MatchCompound(typedCompound.Precision.Value);
                else if (!typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimetzType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Precision.HasValue && PrecisionPropMatcher.Specified ? PrecisionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Precision.Value, bs, ctxt) : !typedCompound.Precision.HasValue && !PrecisionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimetzType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimeZoneHour nodes: the node's type, then nothing else.</summary>
        public partial class SqlTimeZoneHourMatcher : BaseTypeMatcher
        {
            public SqlTimeZoneHourMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeZoneHour typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeZoneHour typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimeZoneHour _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimeZone nodes: the node's type, then nothing else.</summary>
        public partial class SqlTimeZoneMatcher : BaseTypeMatcher
        {
            public SqlTimeZoneMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeZone typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeZone typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimeZone _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTimeZoneMinute nodes: the node's type, then nothing else.</summary>
        public partial class SqlTimeZoneMinuteMatcher : BaseTypeMatcher
        {
            public SqlTimeZoneMinuteMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeZoneMinute typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTimeZoneMinute typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTimeZoneMinute _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTrailingTrimSpecification nodes: the node's type, then nothing else.</summary>
        public partial class SqlTrailingTrimSpecificationMatcher : BaseTypeMatcher
        {
            public SqlTrailingTrimSpecificationMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTrailingTrimSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTrailingTrimSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTrailingTrimSpecification _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTriggeredAction nodes: the node's type, then ForEach, WhenClause, TriggeredStatement.</summary>
        public partial class SqlTriggeredActionMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggeredAction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.ForEach.HasValue && ForEachPropMatcher.Specified ? ForEachPropMatcher.Matcher.MultiMatchCompound(typedCompound.ForEach.Value, bs, ctxt) : !typedCompound.ForEach.HasValue && !ForEachPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.WhenClause.HasValue && WhenClausePropMatcher.Specified ? WhenClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.WhenClause.Value, bs, ctxt) : !typedCompound.WhenClause.HasValue && !WhenClausePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => TriggeredStatementPropMatcher.MultiMatchCompound(typedCompound.TriggeredStatement, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTriggeredAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForEach` :");
                this.ForEachPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WhenClause` :");
                this.WhenClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TriggeredStatement` :");
                this.TriggeredStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTriggeredWhen nodes: the node's type, then Condition.</summary>
        public partial class SqlTriggeredWhenMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher;

            public SqlTriggeredWhenMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggeredWhen typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ConditionPropMatcher.MatchCompound(typedCompound.Condition);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggeredWhen typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ConditionPropMatcher.MultiMatchCompound(typedCompound.Condition, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTriggeredWhen _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                this.ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTriggerEventsList nodes: the node's type, then TriggerEvents.</summary>
        public partial class SqlTriggerEventsListMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlTriggerEvent> TriggerEventsPropMatcher;

            public SqlTriggerEventsListMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlTriggerEvent> TriggerEventsPropMatcher)
            {
                this.TriggerEventsPropMatcher = TriggerEventsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggerEventsList typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TriggerEventsPropMatcher.Match(0, typedCompound.TriggerEvents);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggerEventsList typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TriggerEventsPropMatcher.MultiMatch(0, typedCompound.TriggerEvents, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTriggerEventsList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TriggerEvents` :");
                this.TriggerEventsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTriggerOnNameClause nodes: the node's type, then TableOrViewName.</summary>
        public partial class SqlTriggerOnNameClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TableOrViewNamePropMatcher;

            public SqlTriggerOnNameClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableOrViewNamePropMatcher)
            {
                this.TableOrViewNamePropMatcher = TableOrViewNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggerOnNameClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TableOrViewNamePropMatcher.MatchCompound(typedCompound.TableOrViewName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggerOnNameClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TableOrViewNamePropMatcher.MultiMatchCompound(typedCompound.TableOrViewName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTriggerOnNameClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableOrViewName` :");
                this.TableOrViewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTriggerReferencing nodes: the node's type, then Transition.</summary>
        public partial class SqlTriggerReferencingMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlTransitionTableOrVariable> TransitionPropMatcher;

            public SqlTriggerReferencingMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlTransitionTableOrVariable> TransitionPropMatcher)
            {
                this.TransitionPropMatcher = TransitionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggerReferencing typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TransitionPropMatcher.Match(0, typedCompound.Transition);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTriggerReferencing typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TransitionPropMatcher.MultiMatch(0, typedCompound.Transition, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTriggerReferencing _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Transition` :");
                this.TransitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTrimOperands nodes: the node's type, then Specification, Source.</summary>
        public partial class SqlTrimOperandsMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTrimOperands typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Specification.HasValue && SpecificationPropMatcher.Specified ? SpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.Specification.Value, bs, ctxt) : !typedCompound.Specification.HasValue && !SpecificationPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => SourcePropMatcher.MultiMatchCompound(typedCompound.Source, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTrimOperands _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Specification` :");
                this.SpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Source` :");
                this.SourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTrimOperandsSpec nodes: the node's type, then Specification, Character, From.</summary>
        public partial class SqlTrimOperandsSpecMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SpecificationPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CharacterPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FromPropMatcher;

            public SqlTrimOperandsSpecMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SpecificationPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CharacterPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FromPropMatcher)
            {
                this.SpecificationPropMatcher = SpecificationPropMatcher;
                this.CharacterPropMatcher = CharacterPropMatcher;
                this.FromPropMatcher = FromPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTrimOperandsSpec typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Specification.HasValue && SpecificationPropMatcher.Specified)
                    subres = SpecificationPropMatcher.Matcher.MatchCompound(typedCompound.Specification.Value);
                else if (!typedCompound.Specification.HasValue && !SpecificationPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Character.HasValue && CharacterPropMatcher.Specified)
                    subres = CharacterPropMatcher.Matcher.MatchCompound(typedCompound.Character.Value);
                else if (!typedCompound.Character.HasValue && !CharacterPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.From.HasValue && FromPropMatcher.Specified)
                    subres = FromPropMatcher.Matcher.MatchAtom(typedCompound.From.Value);
                else if (!typedCompound.From.HasValue && !FromPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTrimOperandsSpec typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Specification.HasValue && SpecificationPropMatcher.Specified ? SpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.Specification.Value, bs, ctxt) : !typedCompound.Specification.HasValue && !SpecificationPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Character.HasValue && CharacterPropMatcher.Specified ? CharacterPropMatcher.Matcher.MultiMatchCompound(typedCompound.Character.Value, bs, ctxt) : !typedCompound.Character.HasValue && !CharacterPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.From.HasValue && FromPropMatcher.Specified ? FromPropMatcher.Matcher.MultiMatchAtom(typedCompound.From.Value, bs, ctxt) : !typedCompound.From.HasValue && !FromPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTrimOperandsSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Specification` :");
                this.SpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Character` :");
                this.CharacterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.From` :");
                this.FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTruncateTableStatement nodes: the node's type, then Table, Names, Options.</summary>
        public partial class SqlTruncateTableStatementMatcher : BaseTypeMatcher
        {
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTruncateTableStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Table.HasValue && TablePropMatcher.Specified ? TablePropMatcher.Matcher.MultiMatchAtom(typedCompound.Table.Value, bs, ctxt) : !typedCompound.Table.HasValue && !TablePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => NamesPropMatcher.MultiMatch(0, typedCompound.Names, bs, ctxt));
                var results3 = results2.SelectMany(bs => OptionsPropMatcher.MultiMatch(0, typedCompound.Options, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTruncateTableStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Table` :");
                this.TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Names` :");
                this.NamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTypeExpression nodes: the node's type, then Expr, Not, TypeList.</summary>
        public partial class SqlTypeExpressionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TypeListPropMatcher;

            public SqlTypeExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TypeListPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.TypeListPropMatcher = TypeListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTypeExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
                    subres = NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value);
                else if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = TypeListPropMatcher.MatchCompound(typedCompound.TypeList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTypeExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound.Not.Value, bs, ctxt) : !typedCompound.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => TypeListPropMatcher.MultiMatchCompound(typedCompound.TypeList, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTypeExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeList` :");
                this.TypeListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTypeListItem nodes: the node's type, then Only, UserDefinedTypeName.</summary>
        public partial class SqlTypeListItemMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OnlyPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher UserDefinedTypeNamePropMatcher;

            public SqlTypeListItemMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OnlyPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher UserDefinedTypeNamePropMatcher)
            {
                this.OnlyPropMatcher = OnlyPropMatcher;
                this.UserDefinedTypeNamePropMatcher = UserDefinedTypeNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTypeListItem typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Only.HasValue && OnlyPropMatcher.Specified)
                    subres = OnlyPropMatcher.Matcher.MatchAtom(typedCompound.Only.Value);
                else if (!typedCompound.Only.HasValue && !OnlyPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = UserDefinedTypeNamePropMatcher.MatchCompound(typedCompound.UserDefinedTypeName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTypeListItem typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Only.HasValue && OnlyPropMatcher.Specified ? OnlyPropMatcher.Matcher.MultiMatchAtom(typedCompound.Only.Value, bs, ctxt) : !typedCompound.Only.HasValue && !OnlyPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => UserDefinedTypeNamePropMatcher.MultiMatchCompound(typedCompound.UserDefinedTypeName, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTypeListItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Only` :");
                this.OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UserDefinedTypeName` :");
                this.UserDefinedTypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlTypeList nodes: the node's type, then TypeList.</summary>
        public partial class SqlTypeListMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlTypeListItem> TypeListPropMatcher;

            public SqlTypeListMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlTypeListItem> TypeListPropMatcher)
            {
                this.TypeListPropMatcher = TypeListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTypeList typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TypeListPropMatcher.Match(0, typedCompound.TypeList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlTypeList typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TypeListPropMatcher.MultiMatch(0, typedCompound.TypeList, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTypeList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeList` :");
                this.TypeListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUnboundedFollowing nodes: the node's type, then nothing else.</summary>
        public partial class SqlUnboundedFollowingMatcher : BaseTypeMatcher
        {
            public SqlUnboundedFollowingMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnboundedFollowing typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnboundedFollowing typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUnboundedFollowing _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUnboundedPreceding nodes: the node's type, then nothing else.</summary>
        public partial class SqlUnboundedPrecedingMatcher : BaseTypeMatcher
        {
            public SqlUnboundedPrecedingMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnboundedPreceding typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnboundedPreceding typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUnboundedPreceding _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUnicodeCharacterStringLiteral nodes: the node's type, then Literal, EscapeSpecifier.</summary>
        public partial class SqlUnicodeCharacterStringLiteralMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EscapeSpecifierPropMatcher;

            public SqlUnicodeCharacterStringLiteralMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EscapeSpecifierPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
                this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnicodeCharacterStringLiteral typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralPropMatcher.MatchAtom(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
                    subres = EscapeSpecifierPropMatcher.Matcher.MatchCompound(typedCompound.EscapeSpecifier.Value);
                else if (!typedCompound.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnicodeCharacterStringLiteral typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LiteralPropMatcher.MultiMatchAtom(typedCompound.Literal, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified ? EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound(typedCompound.EscapeSpecifier.Value, bs, ctxt) : !typedCompound.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUnicodeCharacterStringLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EscapeSpecifier` :");
                this.EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUnicodeEscapeSpecifier nodes: the node's type, then UescapeLiteral.</summary>
        public partial class SqlUnicodeEscapeSpecifierMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher UescapeLiteralPropMatcher;

            public SqlUnicodeEscapeSpecifierMatcher(global::Zenletia.Common.Tools.Matching.IMatcher UescapeLiteralPropMatcher)
            {
                this.UescapeLiteralPropMatcher = UescapeLiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnicodeEscapeSpecifier typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = UescapeLiteralPropMatcher.MatchAtom(typedCompound.UescapeLiteral);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnicodeEscapeSpecifier typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => UescapeLiteralPropMatcher.MultiMatchAtom(typedCompound.UescapeLiteral, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUnicodeEscapeSpecifier _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UescapeLiteral` :");
                this.UescapeLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUnique nodes: the node's type, then nothing else.</summary>
        public partial class SqlUniqueMatcher : BaseTypeMatcher
        {
            public SqlUniqueMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnique typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnique typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUnique _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUniquePredicate nodes: the node's type, then TableSubquery.</summary>
        public partial class SqlUniquePredicateMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TableSubqueryPropMatcher;

            public SqlUniquePredicateMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableSubqueryPropMatcher)
            {
                this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUniquePredicate typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TableSubqueryPropMatcher.MatchCompound(typedCompound.TableSubquery);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUniquePredicate typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TableSubqueryPropMatcher.MultiMatchCompound(typedCompound.TableSubquery, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUniquePredicate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableSubquery` :");
                this.TableSubqueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUnnestFunction nodes: the node's type, then ArgList, WithOrdinality.</summary>
        public partial class SqlUnnestFunctionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ArgListPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrdinalityPropMatcher;

            public SqlUnnestFunctionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ArgListPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrdinalityPropMatcher)
            {
                this.ArgListPropMatcher = ArgListPropMatcher;
                this.WithOrdinalityPropMatcher = WithOrdinalityPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnnestFunction typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ArgListPropMatcher.MatchCompound(typedCompound.ArgList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.WithOrdinality.HasValue && WithOrdinalityPropMatcher.Specified)
                    subres = WithOrdinalityPropMatcher.Matcher.MatchCompound(typedCompound.WithOrdinality.Value);
                else if (!typedCompound.WithOrdinality.HasValue && !WithOrdinalityPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnnestFunction typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ArgListPropMatcher.MultiMatchCompound(typedCompound.ArgList, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.WithOrdinality.HasValue && WithOrdinalityPropMatcher.Specified ? WithOrdinalityPropMatcher.Matcher.MultiMatchCompound(typedCompound.WithOrdinality.Value, bs, ctxt) : !typedCompound.WithOrdinality.HasValue && !WithOrdinalityPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUnnestFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArgList` :");
                this.ArgListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithOrdinality` :");
                this.WithOrdinalityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUnsignedDataType nodes: the node's type, then DataType.</summary>
        public partial class SqlUnsignedDataTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;

            public SqlUnsignedDataTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnsignedDataType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUnsignedDataType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUnsignedDataType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdatabilityClause nodes: the node's type, then ForValue.</summary>
        public partial class SqlUpdatabilityClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher ForValuePropMatcher;

            public SqlUpdatabilityClauseMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ForValuePropMatcher)
            {
                this.ForValuePropMatcher = ForValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdatabilityClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if ((int)typedCompound.ForValue.Kind != (int)ForValuePropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.ForValue.Kind == 1)
                    subres = ForValuePropMatcher.Matcher.MatchCompound(typedCompound.ForValue.Value1);
                else if ((int)typedCompound.ForValue.Kind == 2)
                    subres = ForValuePropMatcher.Matcher.MatchCompound(typedCompound.ForValue.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdatabilityClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => (int)typedCompound.ForValue.Kind != (int)ForValuePropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.ForValue.Kind == 1 ? ForValuePropMatcher.Matcher.MultiMatchCompound(typedCompound.ForValue.Value1, bs, ctxt) : (int)typedCompound.ForValue.Kind == 2 ? ForValuePropMatcher.Matcher.MultiMatchCompound(typedCompound.ForValue.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdatabilityClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForValue` :");
                this.ForValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateFromOption nodes: the node's type, then FromClause.</summary>
        public partial class SqlUpdateFromOptionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher FromClausePropMatcher;

            public SqlUpdateFromOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FromClausePropMatcher)
            {
                this.FromClausePropMatcher = FromClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateFromOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = FromClausePropMatcher.MatchCompound(typedCompound.FromClause);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateFromOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => FromClausePropMatcher.MultiMatchCompound(typedCompound.FromClause, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateFromOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FromClause` :");
                this.FromClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateKeywordStart nodes: the node's type, then nothing else.</summary>
        public partial class SqlUpdateKeywordStartMatcher : BaseTypeMatcher
        {
            public SqlUpdateKeywordStartMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateKeywordStart _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateOfColumnName nodes: the node's type, then Of, ColumnNameList.</summary>
        public partial class SqlUpdateOfColumnNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnNameListPropMatcher;

            public SqlUpdateOfColumnNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnNameListPropMatcher)
            {
                this.OfPropMatcher = OfPropMatcher;
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateOfColumnName typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Of.HasValue && OfPropMatcher.Specified)
                    subres = OfPropMatcher.Matcher.MatchAtom(typedCompound.Of.Value);
                else if (!typedCompound.Of.HasValue && !OfPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ColumnNameListPropMatcher.Match(0, typedCompound.ColumnNameList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateOfColumnName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Of.HasValue && OfPropMatcher.Specified ? OfPropMatcher.Matcher.MultiMatchAtom(typedCompound.Of.Value, bs, ctxt) : !typedCompound.Of.HasValue && !OfPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => ColumnNameListPropMatcher.MultiMatch(0, typedCompound.ColumnNameList, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateOfColumnName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Of` :");
                this.OfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnNameList` :");
                this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateSetClause nodes: the node's type, then SetClauseList.</summary>
        public partial class SqlUpdateSetClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlUpdateSetElement> SetClauseListPropMatcher;

            public SqlUpdateSetClauseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlUpdateSetElement> SetClauseListPropMatcher)
            {
                this.SetClauseListPropMatcher = SetClauseListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateSetClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = SetClauseListPropMatcher.Match(0, typedCompound.SetClauseList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateSetClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => SetClauseListPropMatcher.MultiMatch(0, typedCompound.SetClauseList, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateSetClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetClauseList` :");
                this.SetClauseListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateSetExprElement nodes: the node's type, then Expr.</summary>
        public partial class SqlUpdateSetExprElementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlUpdateSetExprElementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateSetExprElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateStatement nodes: the node's type, then UpdateStart, TargetTable, SetClause, UpdateOptions.</summary>
        public partial class SqlUpdateStatementMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher UpdateStartPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher SetClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher;

            public SqlUpdateStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher UpdateStartPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SetClausePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher)
            {
                this.UpdateStartPropMatcher = UpdateStartPropMatcher;
                this.TargetTablePropMatcher = TargetTablePropMatcher;
                this.SetClausePropMatcher = SetClausePropMatcher;
                this.UpdateOptionsPropMatcher = UpdateOptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateStatement typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = UpdateStartPropMatcher.MatchCompound(typedCompound.UpdateStart);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = TargetTablePropMatcher.Match(0, typedCompound.TargetTable);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = SetClausePropMatcher.MatchCompound(typedCompound.SetClause);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = UpdateOptionsPropMatcher.Match(0, typedCompound.UpdateOptions);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateStatement typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => UpdateStartPropMatcher.MultiMatchCompound(typedCompound.UpdateStart, bs, ctxt));
                var results2 = results1.SelectMany(bs => TargetTablePropMatcher.MultiMatch(0, typedCompound.TargetTable, bs, ctxt));
                var results3 = results2.SelectMany(bs => SetClausePropMatcher.MultiMatchCompound(typedCompound.SetClause, bs, ctxt));
                var results4 = results3.SelectMany(bs => UpdateOptionsPropMatcher.MultiMatch(0, typedCompound.UpdateOptions, bs, ctxt));
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UpdateStart` :");
                this.UpdateStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TargetTable` :");
                this.TargetTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetClause` :");
                this.SetClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpdateOptions` :");
                this.UpdateOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateTarget nodes: the node's type, then AsCorrelationName.</summary>
        public partial class SqlUpdateTargetMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher;

            public SqlUpdateTargetMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher)
            {
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateTarget typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                    subres = AsCorrelationNamePropMatcher.Matcher.MatchCompound(typedCompound.AsCorrelationName.Value);
                else if (!typedCompound.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateTarget typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified ? AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.AsCorrelationName.Value, bs, ctxt) : !typedCompound.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateTarget _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                this.AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateTargetName nodes: the node's type, then NameTarget, AsCorrelationName.</summary>
        public partial class SqlUpdateTargetNameMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NameTargetPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher;

            public SqlUpdateTargetNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NameTargetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher)
            {
                this.NameTargetPropMatcher = NameTargetPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateTargetName typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NameTargetPropMatcher.MatchCompound(typedCompound.NameTarget);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                    subres = AsCorrelationNamePropMatcher.Matcher.MatchCompound(typedCompound.AsCorrelationName.Value);
                else if (!typedCompound.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateTargetName typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NameTargetPropMatcher.MultiMatchCompound(typedCompound.NameTarget, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified ? AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.AsCorrelationName.Value, bs, ctxt) : !typedCompound.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateTargetName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameTarget` :");
                this.NameTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                this.AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateTriggerEvent nodes: the node's type, then OfColumns.</summary>
        public partial class SqlUpdateTriggerEventMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OfColumnsPropMatcher;

            public SqlUpdateTriggerEventMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OfColumnsPropMatcher)
            {
                this.OfColumnsPropMatcher = OfColumnsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateTriggerEvent typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.OfColumns.HasValue && OfColumnsPropMatcher.Specified)
                    subres = OfColumnsPropMatcher.Matcher.MatchCompound(typedCompound.OfColumns.Value);
                else if (!typedCompound.OfColumns.HasValue && !OfColumnsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateTriggerEvent typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.OfColumns.HasValue && OfColumnsPropMatcher.Specified ? OfColumnsPropMatcher.Matcher.MultiMatchCompound(typedCompound.OfColumns.Value, bs, ctxt) : !typedCompound.OfColumns.HasValue && !OfColumnsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateTriggerEvent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OfColumns` :");
                this.OfColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUpdateWhereOption nodes: the node's type, then WhereClause.</summary>
        public partial class SqlUpdateWhereOptionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher WhereClausePropMatcher;

            public SqlUpdateWhereOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher WhereClausePropMatcher)
            {
                this.WhereClausePropMatcher = WhereClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateWhereOption typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = WhereClausePropMatcher.MatchCompound(typedCompound.WhereClause);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUpdateWhereOption typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => WhereClausePropMatcher.MultiMatchCompound(typedCompound.WhereClause, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateWhereOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WhereClause` :");
                this.WhereClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUserDefinedType nodes: the node's type, then TypeName.</summary>
        public partial class SqlUserDefinedTypeMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher TypeNamePropMatcher;

            public SqlUserDefinedTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TypeNamePropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUserDefinedType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = TypeNamePropMatcher.MatchCompound(typedCompound.TypeName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUserDefinedType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => TypeNamePropMatcher.MultiMatchCompound(typedCompound.TypeName, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUserDefinedType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                this.TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUsingExpression nodes: the node's type, then Expr.</summary>
        public partial class SqlUsingExpressionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public SqlUsingExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUsingExpression typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUsingExpression typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUsingExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUsingItem nodes: the node's type, then Argument.</summary>
        public partial class SqlUsingItemMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher;

            public SqlUsingItemMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher)
            {
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUsingItem typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ArgumentPropMatcher.MatchCompound(typedCompound.Argument);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUsingItem typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ArgumentPropMatcher.MultiMatchCompound(typedCompound.Argument, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUsingItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Argument` :");
                this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlUsing nodes: the node's type, then Lpar, Arguments, Rpar.</summary>
        public partial class SqlUsingMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlUsingItem> ArgumentsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;

            public SqlUsingMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlUsingItem> ArgumentsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUsing typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    subres = LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = ArgumentsPropMatcher.Match(0, typedCompound.Arguments);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    subres = RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlUsing typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Lpar.HasValue && LparPropMatcher.Specified ? LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, bs, ctxt) : !typedCompound.Lpar.HasValue && !LparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => ArgumentsPropMatcher.MultiMatch(0, typedCompound.Arguments, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Rpar.HasValue && RparPropMatcher.Specified ? RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, bs, ctxt) : !typedCompound.Rpar.HasValue && !RparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUsing _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlValueExpressionInterval nodes: the node's type, then ValueExpressionPrimary, IntervalQualifier.</summary>
        public partial class SqlValueExpressionIntervalMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPrimaryPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher IntervalQualifierPropMatcher;

            public SqlValueExpressionIntervalMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPrimaryPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher IntervalQualifierPropMatcher)
            {
                this.ValueExpressionPrimaryPropMatcher = ValueExpressionPrimaryPropMatcher;
                this.IntervalQualifierPropMatcher = IntervalQualifierPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlValueExpressionInterval typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ValueExpressionPrimaryPropMatcher.MatchCompound(typedCompound.ValueExpressionPrimary);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = IntervalQualifierPropMatcher.MatchCompound(typedCompound.IntervalQualifier);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlValueExpressionInterval typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ValueExpressionPrimaryPropMatcher.MultiMatchCompound(typedCompound.ValueExpressionPrimary, bs, ctxt));
                var results2 = results1.SelectMany(bs => IntervalQualifierPropMatcher.MultiMatchCompound(typedCompound.IntervalQualifier, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlValueExpressionInterval _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpressionPrimary` :");
                this.ValueExpressionPrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IntervalQualifier` :");
                this.IntervalQualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlVariantType nodes: the node's type, then nothing else.</summary>
        public partial class SqlVariantTypeMatcher : BaseTypeMatcher
        {
            public SqlVariantTypeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlVariantType typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlVariantType typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlVariantType _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlViewWith nodes: the node's type, then Level.</summary>
        public partial class SqlViewWithMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LevelPropMatcher;

            public SqlViewWithMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LevelPropMatcher)
            {
                this.LevelPropMatcher = LevelPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlViewWith typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Level.HasValue && LevelPropMatcher.Specified)
                    subres = LevelPropMatcher.Matcher.MatchAtom(typedCompound.Level.Value);
                else if (!typedCompound.Level.HasValue && !LevelPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlViewWith typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Level.HasValue && LevelPropMatcher.Specified ? LevelPropMatcher.Matcher.MultiMatchAtom(typedCompound.Level.Value, bs, ctxt) : !typedCompound.Level.HasValue && !LevelPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlViewWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Level` :");
                this.LevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWhileBeginEndBody nodes: the node's type, then Begin, Statements, End_, EndLabelName.</summary>
        public partial class SqlWhileBeginEndBodyMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher BeginPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher;

            public SqlWhileBeginEndBodyMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher BeginPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher)
            {
                this.BeginPropMatcher = BeginPropMatcher;
                this.StatementsPropMatcher = StatementsPropMatcher;
                this.End_PropMatcher = End_PropMatcher;
                this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWhileBeginEndBody typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Begin.HasValue && BeginPropMatcher.Specified)
                    subres = BeginPropMatcher.Matcher.MatchAtom(typedCompound.Begin.Value);
                else if (!typedCompound.Begin.HasValue && !BeginPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = StatementsPropMatcher.Match(0, typedCompound.Statements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.End_.HasValue && End_PropMatcher.Specified)
                    subres = End_PropMatcher.Matcher.MatchAtom(typedCompound.End_.Value);
                else if (!typedCompound.End_.HasValue && !End_PropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
                    subres = EndLabelNamePropMatcher.Matcher.MatchCompound(typedCompound.EndLabelName.Value);
                else if (!typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWhileBeginEndBody typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Begin.HasValue && BeginPropMatcher.Specified ? BeginPropMatcher.Matcher.MultiMatchAtom(typedCompound.Begin.Value, bs, ctxt) : !typedCompound.Begin.HasValue && !BeginPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => StatementsPropMatcher.MultiMatch(0, typedCompound.Statements, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.End_.HasValue && End_PropMatcher.Specified ? End_PropMatcher.Matcher.MultiMatchAtom(typedCompound.End_.Value, bs, ctxt) : !typedCompound.End_.HasValue && !End_PropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified ? EndLabelNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.EndLabelName.Value, bs, ctxt) : !typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWhileBeginEndBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Begin` :");
                this.BeginPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.End_` :");
                this.End_PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndLabelName` :");
                this.EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWhileDoBody nodes: the node's type, then Statements, End_, EndLabelName.</summary>
        public partial class SqlWhileDoBodyMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher;

            public SqlWhileDoBodyMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher End_PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
                this.End_PropMatcher = End_PropMatcher;
                this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWhileDoBody typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = StatementsPropMatcher.Match(0, typedCompound.Statements);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.End_.HasValue && End_PropMatcher.Specified)
                    subres = End_PropMatcher.Matcher.MatchAtom(typedCompound.End_.Value);
                else if (!typedCompound.End_.HasValue && !End_PropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
                    subres = EndLabelNamePropMatcher.Matcher.MatchCompound(typedCompound.EndLabelName.Value);
                else if (!typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWhileDoBody typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => StatementsPropMatcher.MultiMatch(0, typedCompound.Statements, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.End_.HasValue && End_PropMatcher.Specified ? End_PropMatcher.Matcher.MultiMatchAtom(typedCompound.End_.Value, bs, ctxt) : !typedCompound.End_.HasValue && !End_PropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified ? EndLabelNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.EndLabelName.Value, bs, ctxt) : !typedCompound.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWhileDoBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.End_` :");
                this.End_PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndLabelName` :");
                this.EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWhile nodes: the node's type, then Condition, Body.</summary>
        public partial class SqlWhileMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher;

            public SqlWhileMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWhile typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ConditionPropMatcher.MatchCompound(typedCompound.Condition);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = BodyPropMatcher.MatchCompound(typedCompound.Body);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWhile typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ConditionPropMatcher.MultiMatchCompound(typedCompound.Condition, bs, ctxt));
                var results2 = results1.SelectMany(bs => BodyPropMatcher.MultiMatchCompound(typedCompound.Body, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWhile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                this.ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowClause nodes: the node's type, then WindowDefinitionList.</summary>
        public partial class SqlWindowClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlWindowDefinition> WindowDefinitionListPropMatcher;

            public SqlWindowClauseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlWindowDefinition> WindowDefinitionListPropMatcher)
            {
                this.WindowDefinitionListPropMatcher = WindowDefinitionListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = WindowDefinitionListPropMatcher.Match(0, typedCompound.WindowDefinitionList);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => WindowDefinitionListPropMatcher.MultiMatch(0, typedCompound.WindowDefinitionList, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WindowDefinitionList` :");
                this.WindowDefinitionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowCurrentRow nodes: the node's type, then nothing else.</summary>
        public partial class SqlWindowCurrentRowMatcher : BaseTypeMatcher
        {
            public SqlWindowCurrentRowMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowCurrentRow typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowCurrentRow typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowCurrentRow _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowDefinition nodes: the node's type, then WindowName, Specification.</summary>
        public partial class SqlWindowDefinitionMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher WindowNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher SpecificationPropMatcher;

            public SqlWindowDefinitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher WindowNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SpecificationPropMatcher)
            {
                this.WindowNamePropMatcher = WindowNamePropMatcher;
                this.SpecificationPropMatcher = SpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowDefinition typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = WindowNamePropMatcher.MatchCompound(typedCompound.WindowName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = SpecificationPropMatcher.MatchCompound(typedCompound.Specification);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowDefinition typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => WindowNamePropMatcher.MultiMatchCompound(typedCompound.WindowName, bs, ctxt));
                var results2 = results1.SelectMany(bs => SpecificationPropMatcher.MultiMatchCompound(typedCompound.Specification, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WindowName` :");
                this.WindowNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Specification` :");
                this.SpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameBetween nodes: the node's type, then Value1, Value2.</summary>
        public partial class SqlWindowFrameBetweenMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher Value1PropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher Value2PropMatcher;

            public SqlWindowFrameBetweenMatcher(global::Zenletia.Common.Tools.Matching.IMatcher Value1PropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher Value2PropMatcher)
            {
                this.Value1PropMatcher = Value1PropMatcher;
                this.Value2PropMatcher = Value2PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameBetween typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = Value1PropMatcher.MatchCompound(typedCompound.Value1);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = Value2PropMatcher.MatchCompound(typedCompound.Value2);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameBetween typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => Value1PropMatcher.MultiMatchCompound(typedCompound.Value1, bs, ctxt));
                var results2 = results1.SelectMany(bs => Value2PropMatcher.MultiMatchCompound(typedCompound.Value2, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameBetween _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value1` :");
                this.Value1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value2` :");
                this.Value2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameClause nodes: the node's type, then Units, Frame, Exclusion.</summary>
        public partial class SqlWindowFrameClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher UnitsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher FramePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ExclusionPropMatcher;

            public SqlWindowFrameClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher UnitsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FramePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ExclusionPropMatcher)
            {
                this.UnitsPropMatcher = UnitsPropMatcher;
                this.FramePropMatcher = FramePropMatcher;
                this.ExclusionPropMatcher = ExclusionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = UnitsPropMatcher.MatchCompound(typedCompound.Units);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = FramePropMatcher.MatchCompound(typedCompound.Frame);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Exclusion.HasValue && ExclusionPropMatcher.Specified)
                    subres = ExclusionPropMatcher.Matcher.MatchCompound(typedCompound.Exclusion.Value);
                else if (!typedCompound.Exclusion.HasValue && !ExclusionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => UnitsPropMatcher.MultiMatchCompound(typedCompound.Units, bs, ctxt));
                var results2 = results1.SelectMany(bs => FramePropMatcher.MultiMatchCompound(typedCompound.Frame, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Exclusion.HasValue && ExclusionPropMatcher.Specified ? ExclusionPropMatcher.Matcher.MultiMatchCompound(typedCompound.Exclusion.Value, bs, ctxt) : !typedCompound.Exclusion.HasValue && !ExclusionPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Units` :");
                this.UnitsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Frame` :");
                this.FramePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Exclusion` :");
                this.ExclusionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameExcludeCurrentRow nodes: the node's type, then nothing else.</summary>
        public partial class SqlWindowFrameExcludeCurrentRowMatcher : BaseTypeMatcher
        {
            public SqlWindowFrameExcludeCurrentRowMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameExcludeCurrentRow _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameExcludeGroup nodes: the node's type, then nothing else.</summary>
        public partial class SqlWindowFrameExcludeGroupMatcher : BaseTypeMatcher
        {
            public SqlWindowFrameExcludeGroupMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameExcludeGroup _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameExcludeNoOthers nodes: the node's type, then nothing else.</summary>
        public partial class SqlWindowFrameExcludeNoOthersMatcher : BaseTypeMatcher
        {
            public SqlWindowFrameExcludeNoOthersMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameExcludeNoOthers _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameExcludeTies nodes: the node's type, then nothing else.</summary>
        public partial class SqlWindowFrameExcludeTiesMatcher : BaseTypeMatcher
        {
            public SqlWindowFrameExcludeTiesMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameExcludeTies _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameExclusion nodes: the node's type, then nothing else.</summary>
        public partial class SqlWindowFrameExclusionMatcher : BaseTypeMatcher
        {
            public SqlWindowFrameExclusionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameExclusion _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameExtent nodes: the node's type, then ExtentValue.</summary>
        public partial class SqlWindowFrameExtentMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExtentValuePropMatcher;

            public SqlWindowFrameExtentMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExtentValuePropMatcher)
            {
                this.ExtentValuePropMatcher = ExtentValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExtent typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if ((int)typedCompound.ExtentValue.Kind != (int)ExtentValuePropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.ExtentValue.Kind == 1)
                    subres = ExtentValuePropMatcher.Matcher.MatchCompound(typedCompound.ExtentValue.Value1);
                else if ((int)typedCompound.ExtentValue.Kind == 2)
                    subres = ExtentValuePropMatcher.Matcher.MatchCompound(typedCompound.ExtentValue.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameExtent typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => (int)typedCompound.ExtentValue.Kind != (int)ExtentValuePropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.ExtentValue.Kind == 1 ? ExtentValuePropMatcher.Matcher.MultiMatchCompound(typedCompound.ExtentValue.Value1, bs, ctxt) : (int)typedCompound.ExtentValue.Kind == 2 ? ExtentValuePropMatcher.Matcher.MultiMatchCompound(typedCompound.ExtentValue.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameExtent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExtentValue` :");
                this.ExtentValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFrameFollowing nodes: the node's type, then UnsignedValue.</summary>
        public partial class SqlWindowFrameFollowingMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher UnsignedValuePropMatcher;

            public SqlWindowFrameFollowingMatcher(global::Zenletia.Common.Tools.Matching.IMatcher UnsignedValuePropMatcher)
            {
                this.UnsignedValuePropMatcher = UnsignedValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = UnsignedValuePropMatcher.MatchCompound(typedCompound.UnsignedValue);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => UnsignedValuePropMatcher.MultiMatchCompound(typedCompound.UnsignedValue, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFrameFollowing _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UnsignedValue` :");
                this.UnsignedValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFramePreceding nodes: the node's type, then UnsignedValue.</summary>
        public partial class SqlWindowFramePrecedingMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher UnsignedValuePropMatcher;

            public SqlWindowFramePrecedingMatcher(global::Zenletia.Common.Tools.Matching.IMatcher UnsignedValuePropMatcher)
            {
                this.UnsignedValuePropMatcher = UnsignedValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFramePreceding typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = UnsignedValuePropMatcher.MatchCompound(typedCompound.UnsignedValue);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFramePreceding typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => UnsignedValuePropMatcher.MultiMatchCompound(typedCompound.UnsignedValue, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFramePreceding _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UnsignedValue` :");
                this.UnsignedValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowFunctionExpr nodes: the node's type, then WindowFunctionType, NameOrSpecification.</summary>
        public partial class SqlWindowFunctionExprMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher WindowFunctionTypePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher NameOrSpecificationPropMatcher;

            public SqlWindowFunctionExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher WindowFunctionTypePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NameOrSpecificationPropMatcher)
            {
                this.WindowFunctionTypePropMatcher = WindowFunctionTypePropMatcher;
                this.NameOrSpecificationPropMatcher = NameOrSpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = WindowFunctionTypePropMatcher.MatchCompound(typedCompound.WindowFunctionType);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = NameOrSpecificationPropMatcher.MatchCompound(typedCompound.NameOrSpecification);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => WindowFunctionTypePropMatcher.MultiMatchCompound(typedCompound.WindowFunctionType, bs, ctxt));
                var results2 = results1.SelectMany(bs => NameOrSpecificationPropMatcher.MultiMatchCompound(typedCompound.NameOrSpecification, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowFunctionExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WindowFunctionType` :");
                this.WindowFunctionTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NameOrSpecification` :");
                this.NameOrSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowNameOrSpecification nodes: the node's type, then NameOrSpec.</summary>
        public partial class SqlWindowNameOrSpecificationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher NameOrSpecPropMatcher;

            public SqlWindowNameOrSpecificationMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher NameOrSpecPropMatcher)
            {
                this.NameOrSpecPropMatcher = NameOrSpecPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowNameOrSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if ((int)typedCompound.NameOrSpec.Kind != (int)NameOrSpecPropMatcher.Kind)
                    subres = MatchResult.Fail;
                else if ((int)typedCompound.NameOrSpec.Kind == 1)
                    subres = NameOrSpecPropMatcher.Matcher.MatchCompound(typedCompound.NameOrSpec.Value1);
                else if ((int)typedCompound.NameOrSpec.Kind == 2)
                    subres = NameOrSpecPropMatcher.Matcher.MatchCompound(typedCompound.NameOrSpec.Value2);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowNameOrSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => (int)typedCompound.NameOrSpec.Kind != (int)NameOrSpecPropMatcher.Kind ? MatchResult.EmptyEnumerable : (int)typedCompound.NameOrSpec.Kind == 1 ? NameOrSpecPropMatcher.Matcher.MultiMatchCompound(typedCompound.NameOrSpec.Value1, bs, ctxt) : (int)typedCompound.NameOrSpec.Kind == 2 ? NameOrSpecPropMatcher.Matcher.MultiMatchCompound(typedCompound.NameOrSpec.Value2, bs, ctxt) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowNameOrSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameOrSpec` :");
                this.NameOrSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowPartitionClause nodes: the node's type, then Lpar, PartitionReference, Rpar.</summary>
        public partial class SqlWindowPartitionClauseMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> PartitionReferencePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;

            public SqlWindowPartitionClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> PartitionReferencePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.PartitionReferencePropMatcher = PartitionReferencePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowPartitionClause typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    subres = LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = PartitionReferencePropMatcher.Match(0, typedCompound.PartitionReference);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    subres = RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowPartitionClause typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Lpar.HasValue && LparPropMatcher.Specified ? LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, bs, ctxt) : !typedCompound.Lpar.HasValue && !LparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => PartitionReferencePropMatcher.MultiMatch(0, typedCompound.PartitionReference, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Rpar.HasValue && RparPropMatcher.Specified ? RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, bs, ctxt) : !typedCompound.Rpar.HasValue && !RparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowPartitionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionReference` :");
                this.PartitionReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowPartitionColumnReference nodes: the node's type, then Column, Collate.</summary>
        public partial class SqlWindowPartitionColumnReferenceMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher CollatePropMatcher;

            public SqlWindowPartitionColumnReferenceMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CollatePropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.CollatePropMatcher = CollatePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowPartitionColumnReference typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ColumnPropMatcher.MatchCompound(typedCompound.Column);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Collate.HasValue && CollatePropMatcher.Specified)
                    subres = CollatePropMatcher.Matcher.MatchCompound(typedCompound.Collate.Value);
                else if (!typedCompound.Collate.HasValue && !CollatePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowPartitionColumnReference typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ColumnPropMatcher.MultiMatchCompound(typedCompound.Column, bs, ctxt));
                var results2 = results1.SelectMany(bs => typedCompound.Collate.HasValue && CollatePropMatcher.Specified ? CollatePropMatcher.Matcher.MultiMatchCompound(typedCompound.Collate.Value, bs, ctxt) : !typedCompound.Collate.HasValue && !CollatePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowPartitionColumnReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                this.ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Collate` :");
                this.CollatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWindowSpecification nodes: the node's type, then ExistingWindowName, PartitionClause, OrderByClause, FrameClause.</summary>
        public partial class SqlWindowSpecificationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ExistingWindowNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PartitionClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OrderByClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher FrameClausePropMatcher;

            public SqlWindowSpecificationMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ExistingWindowNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PartitionClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OrderByClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FrameClausePropMatcher)
            {
                this.ExistingWindowNamePropMatcher = ExistingWindowNamePropMatcher;
                this.PartitionClausePropMatcher = PartitionClausePropMatcher;
                this.OrderByClausePropMatcher = OrderByClausePropMatcher;
                this.FrameClausePropMatcher = FrameClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.ExistingWindowName.HasValue && ExistingWindowNamePropMatcher.Specified)
                    subres = ExistingWindowNamePropMatcher.Matcher.MatchCompound(typedCompound.ExistingWindowName.Value);
                else if (!typedCompound.ExistingWindowName.HasValue && !ExistingWindowNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
                    subres = PartitionClausePropMatcher.Matcher.MatchCompound(typedCompound.PartitionClause.Value);
                else if (!typedCompound.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.OrderByClause.HasValue && OrderByClausePropMatcher.Specified)
                    subres = OrderByClausePropMatcher.Matcher.MatchCompound(typedCompound.OrderByClause.Value);
                else if (!typedCompound.OrderByClause.HasValue && !OrderByClausePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.FrameClause.HasValue && FrameClausePropMatcher.Specified)
                    subres = FrameClausePropMatcher.Matcher.MatchCompound(typedCompound.FrameClause.Value);
                else if (!typedCompound.FrameClause.HasValue && !FrameClausePropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWindowSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.ExistingWindowName.HasValue && ExistingWindowNamePropMatcher.Specified ? ExistingWindowNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.ExistingWindowName.Value, bs, ctxt) : !typedCompound.ExistingWindowName.HasValue && !ExistingWindowNamePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.PartitionClause.HasValue && PartitionClausePropMatcher.Specified ? PartitionClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.PartitionClause.Value, bs, ctxt) : !typedCompound.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => typedCompound.OrderByClause.HasValue && OrderByClausePropMatcher.Specified ? OrderByClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.OrderByClause.Value, bs, ctxt) : !typedCompound.OrderByClause.HasValue && !OrderByClausePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => typedCompound.FrameClause.HasValue && FrameClausePropMatcher.Specified ? FrameClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.FrameClause.Value, bs, ctxt) : !typedCompound.FrameClause.HasValue && !FrameClausePropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWindowSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExistingWindowName` :");
                this.ExistingWindowNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionClause` :");
                this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderByClause` :");
                this.OrderByClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FrameClause` :");
                this.FrameClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithCte nodes: the node's type, then Lpar, CTEs, Rpar, Statement.</summary>
        public partial class SqlWithCteMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlWithElement> CTEsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher StatementPropMatcher;

            public SqlWithCteMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlWithElement> CTEsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StatementPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.CTEsPropMatcher = CTEsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.StatementPropMatcher = StatementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithCte typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    subres = LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = CTEsPropMatcher.Match(0, typedCompound.CTEs);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    subres = RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = StatementPropMatcher.MatchCompound(typedCompound.Statement);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithCte typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Lpar.HasValue && LparPropMatcher.Specified ? LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, bs, ctxt) : !typedCompound.Lpar.HasValue && !LparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => CTEsPropMatcher.MultiMatch(0, typedCompound.CTEs, bs, ctxt));
                var results3 = results2.SelectMany(bs => typedCompound.Rpar.HasValue && RparPropMatcher.Specified ? RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, bs, ctxt) : !typedCompound.Rpar.HasValue && !RparPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results4 = results3.SelectMany(bs => StatementPropMatcher.MultiMatchCompound(typedCompound.Statement, bs, ctxt));
                foreach (var result in results4)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithCte _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CTEs` :");
                this.CTEsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statement` :");
                this.StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithinGroup nodes: the node's type, then Within, Group, OrderBy.</summary>
        public partial class SqlWithinGroupMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithinPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher OrderByPropMatcher;

            public SqlWithinGroupMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher WithinPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OrderByPropMatcher)
            {
                this.WithinPropMatcher = WithinPropMatcher;
                this.GroupPropMatcher = GroupPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithinGroup typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Within.HasValue && WithinPropMatcher.Specified)
                    subres = WithinPropMatcher.Matcher.MatchAtom(typedCompound.Within.Value);
                else if (!typedCompound.Within.HasValue && !WithinPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Group.HasValue && GroupPropMatcher.Specified)
                    subres = GroupPropMatcher.Matcher.MatchAtom(typedCompound.Group.Value);
                else if (!typedCompound.Group.HasValue && !GroupPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = OrderByPropMatcher.MatchCompound(typedCompound.OrderBy);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithinGroup typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Within.HasValue && WithinPropMatcher.Specified ? WithinPropMatcher.Matcher.MultiMatchAtom(typedCompound.Within.Value, bs, ctxt) : !typedCompound.Within.HasValue && !WithinPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Group.HasValue && GroupPropMatcher.Specified ? GroupPropMatcher.Matcher.MultiMatchAtom(typedCompound.Group.Value, bs, ctxt) : !typedCompound.Group.HasValue && !GroupPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results3 = results2.SelectMany(bs => OrderByPropMatcher.MultiMatchCompound(typedCompound.OrderBy, bs, ctxt));
                foreach (var result in results3)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithinGroup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Within` :");
                this.WithinPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Group` :");
                this.GroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                this.OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithOrdinality nodes: the node's type, then nothing else.</summary>
        public partial class SqlWithOrdinalityMatcher : BaseTypeMatcher
        {
            public SqlWithOrdinalityMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithOrdinality typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithOrdinality typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithOrdinality _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithOrWithoutCount nodes: the node's type, then WithOrWithoutKeyword.</summary>
        public partial class SqlWithOrWithoutCountMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher WithOrWithoutKeywordPropMatcher;

            public SqlWithOrWithoutCountMatcher(global::Zenletia.Common.Tools.Matching.IMatcher WithOrWithoutKeywordPropMatcher)
            {
                this.WithOrWithoutKeywordPropMatcher = WithOrWithoutKeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithOrWithoutCount typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = WithOrWithoutKeywordPropMatcher.MatchAtom(typedCompound.WithOrWithoutKeyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithOrWithoutCount typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => WithOrWithoutKeywordPropMatcher.MultiMatchAtom(typedCompound.WithOrWithoutKeyword, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithOrWithoutCount _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithOrWithoutKeyword` :");
                this.WithOrWithoutKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithOrWithoutData nodes: the node's type, then No.</summary>
        public partial class SqlWithOrWithoutDataMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;

            public SqlWithOrWithoutDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithOrWithoutData typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.No.HasValue && NoPropMatcher.Specified)
                    subres = NoPropMatcher.Matcher.MatchAtom(typedCompound.No.Value);
                else if (!typedCompound.No.HasValue && !NoPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithOrWithoutData typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.No.HasValue && NoPropMatcher.Specified ? NoPropMatcher.Matcher.MultiMatchAtom(typedCompound.No.Value, bs, ctxt) : !typedCompound.No.HasValue && !NoPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithOrWithoutData _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithoutOverlapSpecification nodes: the node's type, then nothing else.</summary>
        public partial class SqlWithoutOverlapSpecificationMatcher : BaseTypeMatcher
        {
            public SqlWithoutOverlapSpecificationMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithoutOverlapSpecification _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithTies nodes: the node's type, then nothing else.</summary>
        public partial class SqlWithTiesMatcher : BaseTypeMatcher
        {
            public SqlWithTiesMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithTies typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithTies typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithTies _");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlWithWithoutTimeZone nodes: the node's type, then WithOrWithoutKeyword, TimeZone.</summary>
        public partial class SqlWithWithoutTimeZoneMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher WithOrWithoutKeywordPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher;

            public SqlWithWithoutTimeZoneMatcher(global::Zenletia.Common.Tools.Matching.IMatcher WithOrWithoutKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher)
            {
                this.WithOrWithoutKeywordPropMatcher = WithOrWithoutKeywordPropMatcher;
                this.TimeZonePropMatcher = TimeZonePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = WithOrWithoutKeywordPropMatcher.MatchAtom(typedCompound.WithOrWithoutKeyword);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                subres = TimeZonePropMatcher.MatchCompound(typedCompound.TimeZone);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => WithOrWithoutKeywordPropMatcher.MultiMatchAtom(typedCompound.WithOrWithoutKeyword, bs, ctxt));
                var results2 = results1.SelectMany(bs => TimeZonePropMatcher.MultiMatchCompound(typedCompound.TimeZone, bs, ctxt));
                foreach (var result in results2)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithWithoutTimeZone _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithOrWithoutKeyword` :");
                this.WithOrWithoutKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TimeZone` :");
                this.TimeZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlXmlNamespacesDeclarationDefault nodes: the node's type, then Literal.</summary>
        public partial class SqlXmlNamespacesDeclarationDefaultMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public SqlXmlNamespacesDeclarationDefaultMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationDefault typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = LiteralPropMatcher.MatchCompound(typedCompound.Literal);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationDefault typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => LiteralPropMatcher.MultiMatchCompound(typedCompound.Literal, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlXmlNamespacesDeclarationDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlXmlNamespacesDeclarationLiteralAs nodes: the node's type, then ExprAs.</summary>
        public partial class SqlXmlNamespacesDeclarationLiteralAsMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprAsPropMatcher;

            public SqlXmlNamespacesDeclarationLiteralAsMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprAsPropMatcher)
            {
                this.ExprAsPropMatcher = ExprAsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationLiteralAs typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = ExprAsPropMatcher.MatchCompound(typedCompound.ExprAs);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationLiteralAs typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => ExprAsPropMatcher.MultiMatchCompound(typedCompound.ExprAs, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlXmlNamespacesDeclarationLiteralAs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExprAs` :");
                this.ExprAsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlXmlNamespacesDeclaration nodes: the node's type, then NamespacesValue.</summary>
        public partial class SqlXmlNamespacesDeclarationMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlXmlNamespacesValue> NamespacesValuePropMatcher;

            public SqlXmlNamespacesDeclarationMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlXmlNamespacesValue> NamespacesValuePropMatcher)
            {
                this.NamespacesValuePropMatcher = NamespacesValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclaration typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                subres = NamespacesValuePropMatcher.Match(0, typedCompound.NamespacesValue);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclaration typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => NamespacesValuePropMatcher.MultiMatch(0, typedCompound.NamespacesValue, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlXmlNamespacesDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamespacesValue` :");
                this.NamespacesValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches SqlXmlNamespacesDeclarationNoDefault nodes: the node's type, then nothing else.</summary>
        public partial class SqlXmlNamespacesDeclarationNoDefaultMatcher : BaseTypeMatcher
        {
            public SqlXmlNamespacesDeclarationNoDefaultMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationNoDefault typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationNoDefault typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                foreach (var result in results0)
                    yield return result;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlXmlNamespacesDeclarationNoDefault _");
                builder.Append(")");
            }
        }

    }
}
