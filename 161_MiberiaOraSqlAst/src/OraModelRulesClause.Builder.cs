/*
 * Builds or edits an OraModelRulesClause node that holds an optional rules part and a
 * comma-separated sequence of rule elements. The rules part is kept as a value or a child builder.
 * The sequence is kept as a plain sequence plus a sequence builder that is created on first
 * request. BuildImpl prefers builder results over stored values. With an origin, building copies
 * the origin so its parentheses are reused; without one, a new node is emitted.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraModelRulesClause
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraModelRulesClause>
        {
            public Builder(OraModelRulesClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The rules part is copied only when present. The element sequence is taken as
                    // is, without creating its builder.
                    if (origin.Rules.HasValue)
                        rules.Value = origin.Rules.Value;
                    modelRulesElement = origin.ModelRulesElement;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.ModelRulesClause;
                }
            }

            public OraModelRulesClauseRules Rules
            {
                get
                {
                    return rules.Value;
                }
                set
                {
                    rules.SetValue(value, this);
                }
            }

            public TBuilder GetRulesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraModelRulesClauseRules
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref rules);
            }

            public void SetRulesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraModelRulesClauseRules
            {
                rules.SetBuilder(builder, this);
            }

            public MemberProxy<OraModelRulesClauseRules> GetRulesSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<OraModelRulesClauseRules, Builder>(static builder => ref builder.rules));
            }

            public SequenceBuilder<OraModelRulesElement, SqlComma> ModelRulesElementBuilder
            {
                get
                {
                    // The builder is created from the sequence current at first access and then
                    // kept. Later edits go through it until ModelRulesElement is assigned.
                    return modelRulesElementBuilder ?? (modelRulesElementBuilder = CreateSequenceBuilder(modelRulesElement));
                }
            }

            public Sequence<OraModelRulesElement, SqlComma> ModelRulesElement
            {
                get
                {
                    return modelRulesElement;
                }
                set
                {
                    modelRulesElement = value;

                    // Since we are modifing the node the builder is no more needed
                    SetModified();
                    // Dropping the builder means edits made through an earlier
                    // ModelRulesElementBuilder are discarded in favour of the assigned sequence.
                    modelRulesElementBuilder = null;
                }
            }

            protected override OraModelRulesClause BuildImpl()
            {
                if (Origin != null)
                {
                    // The rules part is passed wrapped in an Option, so it replaces the origin's.
                    // The sequence argument is null only when neither the builder nor the stored
                    // field yields one, and in that case Copy keeps the origin's elements.
                    return Origin.Copy(
                        Option.New<OraModelRulesClauseRules>(rules.Builder?.Build() ?? rules.Value),
                        modelRulesElementBuilder?.Build() ?? modelRulesElement,
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.ModelRulesClause(
                            rules.Builder?.Build() ?? rules.Value,
                            modelRulesElementBuilder?.Build() ?? modelRulesElement,
                            Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from emitting is replaced by the exception that
                        // GetMissingMemberException derives from it.
                        throw GetMissingMemberException(e);
                    }
                }
            }

            private Member<OraModelRulesClauseRules> rules;
            private Sequence<OraModelRulesElement, SqlComma> modelRulesElement;
            private SequenceBuilder<OraModelRulesElement, SqlComma> modelRulesElementBuilder;

        }
    }
}
