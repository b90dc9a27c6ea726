/*
 * Defines an immutable syntax-tree node whose only child is a two-way choice between an
 * OraTrackingStatisticsClause and an OraOnPlSqlFunctionName. The internal constructors reject an
 * empty choice and then chain to protected constructors that store it, and further protected
 * constructors build error nodes from a location or raw text. The single child is exposed through
 * slot index 0. Copy, Replace and the nested Builder never change an existing node; they produce
 * new ones through OraEmit.Instance. The nested Serializer writes and reads the choice in the same
 * order, and the lazily created NodeFactory supplies error nodes and builders.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

// ***********************************************
//            AST generated file.
// ***********************************************
//            DON'T EDIT THIS FILE.
// ***********************************************

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraConditionClause : OraCompound
    {
        /// <summary>
        /// The node's only child; it is readonly, so edits go through Copy, Replace or Builder,
        /// each of which returns a new node.
        /// </summary>
        public readonly Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> ConditionClauseChoice;
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice)
        {
            string memberName;

            // The assignment inside the condition yields the member name only when the choice
            // holds no value, so the thrown exception names the offending member. Returning true
            // lets callers use the check inside a constructor-chaining expression.
            if ((memberName = conditionClauseChoice.Value == null ? "ConditionClauseChoice" : null) != null)
            {
                throw new ArgumentNullException(memberName, "OraConditionClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The check runs inside the this(...) argument, before the storing constructor executes.
        /// The default branch of the ternary is never taken, because MemberValidation either
        /// returns true or throws. The trailing 0 selects the overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraConditionClause(Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice) : this(MemberValidation(conditionClauseChoice) ? conditionClauseChoice : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraConditionClause(Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(conditionClauseChoice) ? conditionClauseChoice : default) { }

        /// <summary>
        /// __filler only gives this overload a different signature from the validating internal one
        /// that has the same first parameter. This constructor does no null check of its own, and
        /// the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraConditionClause(
                Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice, int __filler) : base(0)
        {
            this.ConditionClauseChoice = conditionClauseChoice;
        }

        /// <summary>
        /// Takes the location first and passes false as the error flag, so the result is a normal
        /// node with a known position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraConditionClause(
                ref LocationInfo locationInfo, Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice) : base(ref locationInfo, false)
        {
            this.ConditionClauseChoice = conditionClauseChoice;
        }

        /// <summary>
        /// Produces a node whose choice stays at its default value, for callers that supply the
        /// error flag themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraConditionClause(
                ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraConditionClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this constructor for error nodes built
        /// from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraConditionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraConditionClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ConditionClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1, and any other index throws.
            // For example, GetSlot(1, ref s) raises ArgumentException.
            if (index == 0)
            {
                return ConditionClauseChoice.Fill(ref slot);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<OraConditionClause, Builder> Factory
        {
            // The factory is created on first access and cached in the static field, so later
            // reads return the same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraConditionClause Copy(Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice = default(Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A choice with Kind 0 is treated as "not given", so the current child is kept. For
            // example, Copy() with no arguments yields a new node holding the same
            // ConditionClauseChoice.
            var node = OraEmit.Instance.CreateConditionClause(conditionClauseChoice.Kind == 0 ? this.ConditionClauseChoice : conditionClauseChoice);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the child passed through the replacer context.
            return OraEmit.Instance.CreateConditionClause(
                    ctx.Apply(this.ConditionClauseChoice));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraConditionClause, Builder>
        {
            protected override OraConditionClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraConditionClause(ref location);
            }

            protected override OraConditionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraConditionClause(text);
            }

            public override Builder CreateBuilder(OraConditionClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraConditionClause>
        {
            /// <summary>
            /// Returns the class constant uniqueKey for this node type's serializer; WriteChildren
            /// and CreateObject must keep the same member order.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraConditionClause node, SerializerContext ctx)
            {
                node.ConditionClauseChoice.Serialize(ctx);
            }

            protected override OraConditionClause CreateObject(SerializerContext ctx)
            {
                // Reads the choice back in the order WriteChildren wrote it, and uses the __filler
                // constructor, so deserialized data skips the null check.
                return new OraConditionClause(Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraConditionClause>
        {
            /// <summary>
            /// The builder keeps both a plain value and an optional sub-builder; when the
            /// sub-builder exists, BuildImpl takes its result instead of the plain value.
            /// </summary>
            Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice;
            ChoiceBuilder<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoiceBuilder;

            public Builder(OraConditionClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.conditionClauseChoice = origin.ConditionClauseChoice;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.ConditionClause; }
            }

            public ChoiceBuilder<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> ConditionClauseChoiceBuilder
            {
                // The sub-builder is created from the current choice on first access and then
                // reused.
                get { return conditionClauseChoiceBuilder ?? (conditionClauseChoiceBuilder = base.CreateChoiceBuilder(conditionClauseChoice)); }
            }

            public Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> ConditionClauseChoice
            {
                get { return this.conditionClauseChoice; }
                set
                {
                    // Empty values are refused only when building a fresh node. With an origin
                    // they pass through to Copy, where a choice of Kind 0 keeps the origin's
                    // child.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException("value", "ConditionClauseChoice value can't be null.");
                    }

                    this.conditionClauseChoice = value;
                    this.SetModified();
                    // Dropping the sub-builder stops an older sub-builder from overriding the
                    // value just assigned when BuildImpl runs.
                    this.conditionClauseChoiceBuilder = null;
                }
            }

            protected override OraConditionClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = this.Origin;

                    // The sub-builder's result is also stored back into the field, so the
                    // ConditionClauseChoice getter reflects what was built.
                    var conditionClauseChoice = this.conditionClauseChoiceBuilder != null
                            ? this.conditionClauseChoice = this.conditionClauseChoiceBuilder.Build()
                            : this.conditionClauseChoice;

                    return origin.Copy(
                            conditionClauseChoice,
                            this.CopyTrackerToken);
                }
                else
                {
                    // Building without an origin can hit a missing member; the
                    // ArgumentNullException is converted by the base class into its missing-member
                    // exception.
                    try
                    {
                        var emit = OraEmit.Instance;

                        var conditionClauseChoice = this.conditionClauseChoiceBuilder != null
                                ? this.conditionClauseChoice = this.conditionClauseChoiceBuilder.Build()
                                : this.conditionClauseChoice;

                        return emit.ConditionClause(
                                conditionClauseChoice);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw base.GetMissingMemberException(e);
                    }
                }
            }
        }

        public const string NodeName = "ConditionClause";
        static NodeFactory factory;
        const long uniqueKey = 639276723779878019L;
    }
}
