/*
 * Represents a three-child syntax node made of a delete/disable/enable keyword, a policy keyword
 * and a policy name. The internal constructors null-check all three children before storing them.
 * The Serializer writes and reads them by position, and GetSlot exposes them in that same order.
 * The nested Builder holds the keyword and the name, and the name can be given as a finished
 * SqlName or through a child builder. BuildImpl either copies an origin node or asks OraEmit for a
 * new one, and Copy and Replace always return new nodes because every child field is readonly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The AST for Compound AST&lt;DeleteOrEnableOrDisablePolicy&gt;
    /// </summary>
    public class OraDeleteOrEnableOrDisablePolicy : OraCompound
    {
        /// <summary>
        /// This field is readonly
        /// </summary>
        public readonly OraDeleteDisableEnableKeyword Keyw;

        /// <summary>
        /// This field is readonly
        /// </summary>
        public readonly SqlKeyword Policy;

        /// <summary>
        /// This field is readonly
        /// </summary>
        public readonly SqlName PolicyName;

        /// <summary>
        /// Name of node
        /// </summary>
        public const string NodeName = "DeleteOrEnableOrDisablePolicy";

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723779888302L;

        /// <summary>
        /// Validation runs in the constructor initializer, before any field is set. It throws or
        /// returns true, so keyw is always forwarded as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDeleteOrEnableOrDisablePolicy(OraDeleteDisableEnableKeyword keyw, SqlKeyword policy, SqlName policyName)
          : this((OraDeleteOrEnableOrDisablePolicy.MemberValidation(keyw, policy, policyName) ? keyw : null), policy, policyName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraDeleteDisableEnableKeyword keyw, SqlKeyword policy, SqlName policyName)
        {
            // Members are checked in declaration order and only the first null is named. For
            // example, with keyw set and both policy and policyName null, the exception reports
            // "Policy".
            string paramName = keyw == null ? "Keyw" : (policy == null ? "Policy" : (policyName == null ? "PolicyName" : null));
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraDeleteOrEnableOrDisablePolicy must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initialize DeleteOrEnableOrDisablePolicy
        /// </summary>
        /// <param name="keyw">OraDeleteDisableEnableKeyword value</param>
        /// <param name="policy">SqlKeyword value</param>
        /// <param name="policyName">SqlName value</param>
        [ExcludeFromCodeCoverage]
        protected OraDeleteOrEnableOrDisablePolicy(OraDeleteDisableEnableKeyword keyw, SqlKeyword policy, SqlName policyName, int __filler)
          : base(0)
        {
            // This __filler overload stores the children without null checks, and it is the one
            // the Serializer calls.
            Keyw = keyw;
            Policy = policy;
            PolicyName = policyName;
        }

        /// <summary>
        /// Initialize DeleteOrEnableOrDisablePolicy
        /// </summary>
        /// <param name="keyw">OraDeleteDisableEnableKeyword value</param>
        /// <param name="policy">SqlKeyword value</param>
        /// <param name="policyName">SqlName value</param>
        [ExcludeFromCodeCoverage]
        internal OraDeleteOrEnableOrDisablePolicy(OraDeleteDisableEnableKeyword keyw, SqlKeyword policy, SqlName policyName, ref LocationInfo locationInfo)
          : this(ref locationInfo, OraDeleteOrEnableOrDisablePolicy.MemberValidation(keyw, policy, policyName) ? keyw : null, policy, policyName)
        {
        }

        /// <summary>
        /// Initialize DeleteOrEnableOrDisablePolicy
        /// </summary>
        /// <param name="locationInfo">Location information for node</param>
        /// <param name="keyw">OraDeleteDisableEnableKeyword value</param>
        /// <param name="policy">SqlKeyword value</param>
        /// <param name="policyName">SqlName value</param>
        [ExcludeFromCodeCoverage]
        protected OraDeleteOrEnableOrDisablePolicy(ref LocationInfo locationInfo, OraDeleteDisableEnableKeyword keyw, SqlKeyword policy, SqlName policyName)
          : base(ref locationInfo, false)
        {
            // Passing isError as false marks a regular node with location info; the location-only
            // constructor below passes true instead.
            this.Keyw = keyw;
            this.Policy = policy;
            this.PolicyName = policyName;
        }

        /// <summary>
        /// Passes the caller's isError flag through unchanged and leaves all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDeleteOrEnableOrDisablePolicy(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atom text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDeleteOrEnableOrDisablePolicy(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Builds an error node from location only, so all three child fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDeleteOrEnableOrDisablePolicy(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDeleteOrEnableOrDisablePolicy(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Matches Builder.TypeId, so the node and its builder report the same type.
                return OraConstants.DeleteOrEnableOrDisablePolicy;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Positions are Keyw at 0, Policy at 1 and PolicyName at 2. This agrees with SlotCount
            // of 3 and with the Serializer's write order. Index 3 or a negative index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyw);
                case 1:
                    return slot.Fill(Policy);
                case 2:
                    return slot.Fill(PolicyName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Hands out error nodes and builders through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDeleteOrEnableOrDisablePolicy, Builder>
        {
            protected override OraDeleteOrEnableOrDisablePolicy CreateErrorNode(ref LocationInfo location)
            {
                return new OraDeleteOrEnableOrDisablePolicy(ref location);
            }

            protected override OraDeleteOrEnableOrDisablePolicy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDeleteOrEnableOrDisablePolicy(text);
            }

            public override Builder CreateBuilder(OraDeleteOrEnableOrDisablePolicy node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Set by the Factory getter on first access.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Exported as an ISerializerDelegate so that MEF composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDeleteOrEnableOrDisablePolicy>
        {
            public override long Key
            {
                get
                {
                    return OraDeleteOrEnableOrDisablePolicy.uniqueKey;
                }
            }

            protected override void WriteChildren(OraDeleteOrEnableOrDisablePolicy node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject reads them back in the same
                // order. Reordering only one side would cast each read value to the wrong type.
                ctx.Write(node.Keyw);
                ctx.Write(node.Policy);
                ctx.Write(node.PolicyName);
            }

            protected override OraDeleteOrEnableOrDisablePolicy CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, which skips the null checks for the read children.
                return new OraDeleteOrEnableOrDisablePolicy((OraDeleteDisableEnableKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>Builder for OraDeleteOrEnableOrDisablePolicy</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDeleteOrEnableOrDisablePolicy>
        {
            /// <summary>
            /// Held as a plain value. Policy has no builder state at all; on the origin path, Copy
            /// takes it from the origin.
            /// </summary>
            private OraDeleteDisableEnableKeyword keyw;

            /// <summary>
            /// This member wrapper holds the name either as a value through SetValue or as a child
            /// builder through SetBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> policyName;

            public Builder(OraDeleteOrEnableOrDisablePolicy origin = null)
              : base(origin)
            {
                // A builder without an origin starts with both members empty until the setters or
                // builder methods fill them.
                if (origin == null)
                    return;
                this.keyw = origin.Keyw;
                // Copies the origin's name into the member wrapper directly through Value.
                this.policyName.Value = origin.PolicyName;
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DeleteOrEnableOrDisablePolicy;
                }
            }

            public OraDeleteDisableEnableKeyword Keyw
            {
                get
                {
                    return this.keyw;
                }
                set
                {
                    // A null keyword is refused only when there is no origin. With an origin, null
                    // reaches Copy, which then keeps the origin's Keyw.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyw value can't be null.");
                    keyw = value;
                    SetModified();
                }
            }

            public SqlName PolicyName
            {
                get
                {
                    return this.policyName.Value;
                }
                set
                {
                    // Unlike Keyw, null is refused even when an origin exists. SetValue also
                    // receives this builder as the owner of the member.
                    this.policyName.SetValue(value ?? throw new ArgumentNullException("value", "PolicyName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates the Node associated with the PolicyName member
            /// </summary>
            /// <typeparam name="TNode">Type of the top-level node for this member</typeparam>
            /// <typeparam name="TBuilder">Type of the builder for member's type</typeparam>
            public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the builder held for the policy name, creating it through the given
                // factory when needed. The member is passed by ref so that the wrapper inside this
                // builder is the one updated.
                return ((IBaseBuilder)this).GetBuilder(factory, ref policyName);
            }

            /// <summary>
            /// Sets the Node associated with the PolicyName member
            /// </summary>
            /// <typeparam name="TNode">Type of the top-level node for this member</typeparam>
            /// <param name="builder">Builder containing the value for the member</param>
            public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Casts a builder for any SqlName subtype to IAstBuilder<SqlName> so that it fits
                // the member wrapper's type.
                policyName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            ///     Gets a MemberProxy pointing to the PolicyName member.
            /// </summary>
            /// <returns>A MemberProxy providing access to the PolicyName member.</returns>
            public MemberProxy<SqlName> GetPolicyNameSlot()
            {
                // The lambda returns the field by reference, so the proxy works on this builder's
                // own policyName field.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder b) => ref b.policyName);
            }

            protected override OraDeleteOrEnableOrDisablePolicy BuildImpl()
            {
                // With an origin, Copy reuses the origin's Policy and tracks the copy. A null keyw
                // here makes Copy keep the origin's Keyw.
                if (Origin != null)
                    return Origin.Copy(this.keyw, this.policyName.GetValue(), CopyTrackerToken);
                try
                {
                    // The emitter receives only the keyword, the name from GetValue and the
                    // builder's Comments; Policy is not passed.
                    return OraEmit.Instance.DeleteOrEnableOrDisablePolicy(this.keyw, this.policyName.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns an ArgumentNullException from the emitter into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Gets the NodeFactory, used for deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDeleteOrEnableOrDisablePolicy, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory once and returns the cached instance on later calls.
                return OraDeleteOrEnableOrDisablePolicy.factory = OraDeleteOrEnableOrDisablePolicy.factory ?? new OraDeleteOrEnableOrDisablePolicy.NodeFactory();
            }
        }

        /// <summary>
        /// Constructs a new Node with the indicated children.
        /// </summary>
        /// <param name="keyw">((OraDeleteDisableEnableKeyword)) to assign to this.Keyw or OraEmit.OraDeleteOrEnableOrDisablePolicy() if not specified.</param>
        /// <param name="policyName">((SqlName)) to assign to this.PolicyName or OraEmit.OraDeleteOrEnableOrDisablePolicy() if not specified.</param>
        /// <returns>The new Node</returns>
        [ExcludeFromCodeCoverage]
        public OraDeleteOrEnableOrDisablePolicy Copy(OraDeleteDisableEnableKeyword keyw = null, SqlName policyName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current children, and Policy always comes from this node.
            // For example, Copy(policyName: n) gives a new node with this node's Keyw and Policy
            // and a PolicyName of n.
            var replacement = OraEmit.Instance.CreateDeleteOrEnableOrDisablePolicy( (keyw == null ? this.Keyw : keyw), this.Policy, (policyName ?? this.PolicyName));
            // Links the copy to this node through the optional tracker token source.
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Replaces any children specified using the given bindings and returns the resulting node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including Policy, goes through ctx.Apply before a new node is emitted.
            return OraEmit.Instance.CreateDeleteOrEnableOrDisablePolicy(ctx.Apply(this.Keyw), ctx.Apply(this.Policy), ctx.Apply(this.PolicyName));
        }
    }
}
