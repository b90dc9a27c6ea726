/*
 * Defines an immutable syntax-tree node for a restore option that pairs a required keyword-equals
 * expression with an optional recovery option held by the TSqlRestoreOption base. The internal
 * constructors reject a null expression, the protected ones assign it as given, and the error-node
 * constructors leave it unset. Generic traversal reads the children through two indexed slots,
 * while Copy and Replace rebuild the node through TSqlEmit. A MEF-exported serializer writes and
 * reads the children in slot order. The nested Builder keeps mutable member values or child
 * builders and, on Build, either copies its origin node or emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlRestoreOptionKeywordEquals : TSqlRestoreOption
    {

        /// <summary>
        /// Required child. The validating constructors reject null, but error nodes and the
        /// serializer's read path assign it without that check.
        /// </summary>
        [FirstAttribute] 
        public readonly TSqlKeywordEqualsExpr KeywordEquals;
        
        public const string NodeName = "RestoreOptionKeywordEquals";
        
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as the serializer's Key so serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723842382450L;
        
        /// <summary>
        /// Validation runs inside the chained call, before the base constructor. The ternary always
        /// yields keywordEquals because MemberValidation either returns true or throws. The
        /// trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TSqlRestoreOptionKeywordEquals(TSqlKeywordEqualsExpr keywordEquals, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption) : 
                this(MemberValidation(keywordEquals) ? keywordEquals : null, recoveryOption, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TSqlKeywordEqualsExpr keywordEquals)
        {
            // A parameter name is produced only for a null member, so a non-null argument falls
            // through to return true.
            string parameter = keywordEquals == null ? "KeywordEquals" : null;
            if ((parameter != null))
            {
                throw new ArgumentNullException(parameter, "TSqlRestoreOptionKeywordEquals must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this signature from the validating one. The serializer
        /// calls it directly to skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlRestoreOptionKeywordEquals(TSqlKeywordEqualsExpr keywordEquals, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption, int __filler) : 
                base(recoveryOption, 0)
        {
            this.KeywordEquals = keywordEquals;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but it also carries source location into the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TSqlRestoreOptionKeywordEquals(TSqlKeywordEqualsExpr keywordEquals, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(keywordEquals) ? keywordEquals : null, recoveryOption)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TSqlRestoreOptionKeywordEquals(ref LocationInfo locationInfo, TSqlKeywordEqualsExpr keywordEquals, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption) : 
                base(ref locationInfo, recoveryOption)
        {
            this.KeywordEquals = keywordEquals;
        }
        
        /// <summary>
        /// Error-node path: no children are assigned, so KeywordEquals stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlRestoreOptionKeywordEquals(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text. NodeFactory uses it when a parse yields only
        /// unstructured atoms.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TSqlRestoreOptionKeywordEquals(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the base's error flag, so this always produces an error node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TSqlRestoreOptionKeywordEquals(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TSqlRestoreOptionKeywordEquals(PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a node and its builder report one kind.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.RestoreOptionKeywordEquals;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 for KeywordEquals and 1 for RecoveryOption, matching SlotCount and
            // the serializer's order. For example, index 2 reaches the throw below.
            if ((index == 0))
            {
                return slot.Fill(this.KeywordEquals);
            }
            else
            {
                if ((index == 1))
                {
                    // RecoveryOption is an Option, so its own Fill handles both the present and
                    // the empty case.
                    return this.RecoveryOption.Fill(ref slot);
                }
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TSqlRestoreOptionKeywordEquals, Builder> Factory
        {
            get
            {
                return ((Factory<TSqlRestoreOptionKeywordEquals, Builder>)(factory)) ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Routes the base class's copy hook to Copy. KeywordEquals is omitted there, so the copy
        /// keeps the current expression.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override TSqlRestoreOption CopyRestoreOption(System.Nullable<Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>> recoveryOption, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(recoveryOption: recoveryOption, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage()]
        public TSqlRestoreOptionKeywordEquals Copy(TSqlKeywordEqualsExpr keywordEquals = default(TSqlKeywordEqualsExpr), System.Nullable<Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>> recoveryOption = default(System.Nullable<Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null keywordEquals keeps the current one, so Copy cannot clear this child. The
            // Nullable wrapper tells an omitted recoveryOption (null) apart from a supplied
            // Option. A supplied Option, even an empty one, replaces the current value.
            var result = TSqlEmit.Instance.CreateRestoreOptionKeywordEquals((keywordEquals ?? this.KeywordEquals), (recoveryOption != null ? recoveryOption.Value : this.RecoveryOption));
            // Records the link from this node to its copy using the caller's token source, if any.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child first, then emits a new node from the results,
            // leaving this node unchanged.
            return TSqlEmit.Instance.CreateRestoreOptionKeywordEquals(ctx.Apply(this.KeywordEquals), ctx.Apply(this.RecoveryOption));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlRestoreOptionKeywordEquals, Builder>
        {
            
            protected override TSqlRestoreOptionKeywordEquals CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRestoreOptionKeywordEquals(ref location);
            }
            
            protected override TSqlRestoreOptionKeywordEquals CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRestoreOptionKeywordEquals(text);
            }
            
            /// <summary>
            /// The builder starts from the node's current members, so Build can copy that origin.
            /// </summary>
            public override Builder CreateBuilder(TSqlRestoreOptionKeywordEquals node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlRestoreOptionKeywordEquals>
        {
            
            public override long Key
            {
                get
                {
                    return TSqlRestoreOptionKeywordEquals.uniqueKey;
                }
            }
            
            protected override void WriteChildren(TSqlRestoreOptionKeywordEquals node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: expression first, then
                // the option.
                ctx.Write(node.KeywordEquals);
                node.RecoveryOption.Serialize(ctx);
            }
            
            protected override TSqlRestoreOptionKeywordEquals CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null read here is stored without the
                // ArgumentNullException check.
                return new TSqlRestoreOptionKeywordEquals(((TSqlKeywordEqualsExpr)(ctx.Read())), Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlRestoreOptionKeywordEquals>
        {
            
            /// <summary>
            /// Holds either a direct value or a pending child builder for the member.
            /// </summary>
            private Member<TSqlKeywordEqualsExpr> keywordEquals;
            
            private Member<TSqlRestoreRecoveryOption> recoveryOption;
            
            public Builder(TSqlRestoreOptionKeywordEquals origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.keywordEquals.Value = origin.KeywordEquals;
                    // Copied only when present, so an empty origin option leaves the member unset.
                    if (origin.RecoveryOption.HasValue)
                    {
                        this.recoveryOption.Value = origin.RecoveryOption.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.RestoreOptionKeywordEquals;
                }
            }
            
            public TSqlKeywordEqualsExpr KeywordEquals
            {
                get
                {
                    return this.keywordEquals.Value;
                }
                set
                {
                    // Null is rejected here at once, unlike the RecoveryOption setter, which
                    // passes its value through.
                    this.keywordEquals.SetValue(value ?? throw new System.ArgumentNullException("value", "KeywordEquals value can't be null."), this);
                }
            }
            
            public TBuilder GetKeywordEqualsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlKeywordEqualsExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member is passed by reference so the base class can store the child builder
                // in this field.
                return this.GetBuilder(factory, ref this.keywordEquals);
            }
            
            public void SetKeywordEqualsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TSqlKeywordEqualsExpr
            {
                this.keywordEquals.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<TSqlKeywordEqualsExpr> GetKeywordEqualsSlot()
            {
                // The ref-returning lambda gives the proxy the field itself rather than a copy of
                // the Member struct.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, _ => ref _.keywordEquals);
            }
            
            public TSqlRestoreRecoveryOption RecoveryOption
            {
                get
                {
                    return this.recoveryOption.Value;
                }
                set
                {
                    this.recoveryOption.SetValue(value, this);
                }
            }
            
            public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlRestoreRecoveryOption where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.recoveryOption);
            }
            
            public void SetRecoveryOptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TSqlRestoreRecoveryOption
            {
                this.recoveryOption.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TSqlRestoreRecoveryOption>(this, _ => ref _.recoveryOption);
            }
            
            protected override TSqlRestoreOptionKeywordEquals BuildImpl()
            {
                // With an origin, Build copies it so copy tracking links the two nodes. A pending
                // recovery-option builder takes precedence over the stored value.
                if ((base.Origin != null))
                {
                    return base.Origin.Copy(this.keywordEquals.GetValue(), Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<TSqlRestoreRecoveryOption>)(this.recoveryOption.Builder))?.Build() ?? this.recoveryOption.Value), trackerTokenSource: base.CopyTrackerToken);
                }
                // Without an origin, a new node is emitted. An ArgumentNullException from a
                // missing member is turned into the base class's missing-member exception.
                try
                {
                    return TSqlEmit.Instance.RestoreOptionKeywordEquals(this.keywordEquals.GetValue(), ((Zenletia.Common.AST.IBuilder<TSqlRestoreRecoveryOption>)(this.recoveryOption.Builder))?.Build() ?? this.recoveryOption.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
