/*
 * Defines the Oracle SQL syntax tree node for a policy clause, whose single child is a three-way
 * choice among an optimize clause, a tiering clause and a condition clause. The node cannot be
 * changed after construction: its one readonly field is set by a constructor, and any change
 * produces a new node through Copy, Replace or the nested Builder, all of which create that node
 * via OraEmit.Instance. GetSlot and SlotCount expose the child as slot 0 to code that walks the
 * tree generically. The nested NodeFactory supplies error nodes and builders. The nested
 * Serializer writes the child and reads it back through the constructor that skips validation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using snow = SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPolicyClause : OraCompound
    {
        /// <summary>
        /// Throws when the choice's Value is null and otherwise returns true, so it never returns
        /// false. The ternary in the internal constructors therefore always passes the argument on,
        /// and their default branch is never reached. The call sits in the constructor initializer
        /// so the check runs before any base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        static bool MemberValidation(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice)
        {
            if (policyClauseChoice.Value == null) throw new System.ArgumentNullException("PolicyClauseChoice", "OraPolicyClause must not contain null members.");
            return true;
        }
        /// <summary>
        /// The only child of this node; being readonly, it is fixed once a constructor has run.
        /// </summary>
        public readonly Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> PolicyClauseChoice;
        /// <summary>
        /// "PolicyClause"
        /// </summary>
        public const string NodeName = "PolicyClause";
        /// <summary>
        /// Filled by the Factory property on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The value that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779932043L;
        /// <summary>
        /// Validating entry point for nodes without a location: checks the choice, then hands it to
        /// the constructor that takes the int filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPolicyClause(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice) : this(MemberValidation(policyClauseChoice) ? policyClauseChoice : default, 0) { }

        /// <summary>
        /// Validating entry point that also records the source location, delegating to the
        /// constructor that passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPolicyClause(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(policyClauseChoice) ? policyClauseChoice : default) { }

        /// <summary>
        /// Stores the choice without checking it; the int parameter only tells this overload apart
        /// and is ignored. Serializer.CreateObject calls it directly, so deserialized nodes bypass
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraPolicyClause(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice, int __filler)
            : base(0)
        {
            this.PolicyClauseChoice = policyClauseChoice;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraPolicyClause(ref LocationInfo locationInfo, Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice)
            : base(ref locationInfo, false)
        {
            this.PolicyClauseChoice = policyClauseChoice;
        }
        /// <summary>
        /// Lets derived types choose the error flag themselves, leaving the choice at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraPolicyClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraPolicyClause(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Creates an error node at a location by passing isError true; NodeFactory.CreateErrorNode
        /// uses this and the text-based overload above it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraPolicyClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraPolicyClause(PlainAtom node)
            : base(node)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return OraConstants.PolicyClause;
            }
        }
        /// <summary>
        /// Index 0 is handed to Choice.Fill, which writes the active alternative into the slot, and
        /// Fill's result is returned. Any other index throws, so callers must stay below SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.PolicyClauseChoice.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must match the indices GetSlot accepts, which is only 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Returns the node factory for this kind of node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<OraPolicyClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        ///  Creates a copy of this node decorated with the supplied members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public OraPolicyClause Copy(
            Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice = default(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause>), 
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // An argument whose Kind is 0 keeps this node's current choice, and any other Kind
            // replaces it. Calling Copy() with no arguments therefore gives a new node holding the
            // same child.
            var copy = OraEmit.Instance.CreatePolicyClause(policyClauseChoice.Kind == 0 ? this.PolicyClauseChoice : policyClauseChoice);
            // Records the new node as a copy of this one through TrackCopy, passing the optional
            // token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Builds a new node from the child as transformed by ctx.Apply; unlike Copy, it makes no
        /// TrackCopy call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePolicyClause(ctx.Apply(this.PolicyClauseChoice));
        }
        /// <summary>
        /// Factory class for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        class NodeFactory : Factory<OraPolicyClause, Builder>
        {
            protected override OraPolicyClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPolicyClause(ref location);
            }
            protected override OraPolicyClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPolicyClause(text);
            }
            public override Builder CreateBuilder(OraPolicyClause node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Serializer for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraPolicyClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraPolicyClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.PolicyClauseChoice.Serialize(ctx);
            }


            /// <summary>
            /// Reads the choice back in the same position WriteChildren wrote it, then builds the
            /// node through the filler constructor, which performs no null check.
            /// </summary>
            protected override OraPolicyClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraPolicyClause(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause>.Read(ctx), 0);
            }
        }




        /// <summary>
        /// Builder class for the <see cref="OraPolicyClause"/> node. 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<OraPolicyClause>
        {
            /// <summary>
            /// The working choice: the origin's choice when an origin is given, otherwise the
            /// default.
            /// </summary>
            private Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice;
            /// <summary>
            /// Null until first requested; once it exists, BuildImpl takes the choice from it
            /// rather than from the plain field.
            /// </summary>
            private ChoiceBuilder<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoiceBuilder;
            public Builder( OraPolicyClause origin = null )
                : base( origin )
            {
                if ( origin != null )
                {
                    policyClauseChoice = origin.PolicyClauseChoice;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.PolicyClause;
                }
            }
            public ChoiceBuilder<OraOptimizeClause, OraTieringClause, OraConditionClause> PolicyClauseChoiceBuilder
            {
                get
                {
                    // Seeds the child builder from whatever choice is stored at first access;
                    // later edits made through it only take effect in BuildImpl.
                    return policyClauseChoiceBuilder ?? (policyClauseChoiceBuilder = CreateChoiceBuilder(policyClauseChoice));
                }
            }
            public Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> PolicyClauseChoice
            {
                get
                {
                    return policyClauseChoice;
                }
                set
                {
                    // Without an origin, a null Value is rejected immediately; with an origin,
                    // this check is skipped.
                    if ( Origin == null && value.Value == null ) throw new System.ArgumentNullException( "value", "PolicyClauseChoice value can't be null." );
                    policyClauseChoice = value;
                    SetModified();
                    // Discards any child builder so that BuildImpl uses the value just set and not
                    // the builder's older state.
                    policyClauseChoiceBuilder = null;
                }
            }

            protected override OraPolicyClause BuildImpl()
            {
                if ( Origin != null )
                {
                	var origin = Origin;
                    // If a child builder exists, its result is also written back into the field,
                    // so the PolicyClauseChoice getter afterwards shows the built choice.
                    var newPolicyClauseChoice = policyClauseChoiceBuilder != null ? policyClauseChoice = policyClauseChoiceBuilder.Build() : policyClauseChoice;
                    // Copy keeps the origin's choice when the new one has Kind 0, and it ties the
                    // result to the origin through CopyTrackerToken.
                    return origin.Copy(newPolicyClauseChoice, CopyTrackerToken);
                }
                else try
                    {
                        var newPolicyClauseChoice = policyClauseChoiceBuilder != null ? policyClauseChoice = policyClauseChoiceBuilder.Build() : policyClauseChoice;
                        return OraEmit.Instance.PolicyClause(newPolicyClauseChoice);
                    }
                    catch ( System.ArgumentNullException ex )
                    {
                        // An ArgumentNullException thrown while building, for instance for a
                        // missing member, is replaced by the exception that
                        // GetMissingMemberException returns.
                        throw GetMissingMemberException(ex);
                    }
            }
        }
    }
}
