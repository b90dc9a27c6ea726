/*
 * Defines an immutable syntax-tree node for a RESTORE option that holds one optional
 * recovery-option child. Around that node it provides copying, access to children by slot,
 * rewriting through a replacer context, serialization and a mutable builder. In this class, Copy,
 * Replace and Builder.BuildImpl all obtain new nodes from TSqlEmit.Instance rather than by calling
 * a constructor. Copy goes through the virtual CopyRestoreOption, so a derived node returns a copy
 * of its own type. A Builder seeded with an existing node (its Origin) builds a tracked copy of
 * that node; otherwise it emits a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Represents the content of the RESTORE DATABASE command.
    /// </summary>
    public class TSqlRestoreOption : TSqlCompound 
    {
        /// <summary>
        /// The only child, held as an Option that may be empty; the copy, replace and serializer
        /// paths pass it along as an Option without unwrapping it.
        /// </summary>
        public readonly Option<TSqlRestoreRecoveryOption> RecoveryOption;
        
        /// <summary>
        /// Name constant for this node kind; the numeric kind reported by AstType is
        /// TSqlConstants.RestoreOption.
        /// </summary>
        public const String NodeName = "RestoreOption";
        
        /// <summary>
        /// Creates a copy of this node. Optionally, replacing member properties with the corresponding non-null arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreOption Copy(
            Option<TSqlRestoreRecoveryOption>? recoveryOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Delegates to the virtual CopyRestoreOption, so calling Copy on a
            // TSqlRestoreOptionKeyword, which overrides it, keeps the derived type and its
            // OptionKeyword.
            return CopyRestoreOption(recoveryOption, trackerTokenSource); 
        }
        
        [ExcludeFromCodeCoverage]
        protected virtual TSqlRestoreOption CopyRestoreOption(
            Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The outer nullable decides whether to replace: null keeps this.RecoveryOption, while
            // any supplied Option, even an empty one, replaces it. So Copy() duplicates the node,
            // and Copy(recoveryOption: an empty Option) yields a copy with no recovery option.
            TSqlRestoreOption copy = TSqlEmit.Instance.CreateRestoreOption(
                recoveryOption.HasValue ? recoveryOption.Value : this.RecoveryOption);
            // Registers the new node through TrackCopy with the token source, which is null unless
            // the caller supplied one, before it is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation()
        {
            String memberName = (null == null) ? null :
                                null;
            if (null != memberName)
                throw new ArgumentNullException(memberName, "TSqlRestoreOption must not contain null members.");
            return true; // Avoid warnings in some members.
        }
        
        /// <summary>
        /// The trailing 0 only selects the protected overload that takes an int filler; that
        /// parameter is never read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOption(Option<TSqlRestoreRecoveryOption> recoveryOption) : this(recoveryOption, 0) { }

        /// <summary>
        /// Forwards with the parameter order swapped, which selects the location-aware protected
        /// overload instead of recursing into this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOption(Option<TSqlRestoreRecoveryOption> recoveryOption, ref LocationInfo locationInfo) : this(ref locationInfo, recoveryOption) { }

        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOption(
            Option<TSqlRestoreRecoveryOption> recoveryOption, 
            int __filler) : base(0)
        {
            this.RecoveryOption = recoveryOption;
        }

        // copy ctor: private ctor for special situations as copying a single member.
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOption(ref LocationInfo locationInfo, 
            Option<TSqlRestoreRecoveryOption> recoveryOption) : base(ref locationInfo, false)
        {
            this.RecoveryOption = recoveryOption;
        }
        
        /// <summary>
        /// Used for error nodes: RecoveryOption stays at its default value and isError is passed to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text;
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreOption(Sequence<PlainAtom> text) : 
            base(text)
        {
        }
        
        // only used by CreateErrorNode
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreOption(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOption(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // The Builder reports the same constant as its TypeId, so the two must change
                // together.
                return TSqlConstants.RestoreOption;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount 1: it fills in the recovery
            // option, and any other index, such as 1, throws ArgumentException.
            if (index == 0) return this.RecoveryOption.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }  
          
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        
        private static TSqlRestoreOption.NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRestoreOption, TSqlRestoreOption.Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new TSqlRestoreOption.NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the recovery option through the replacer context and emits a new node from
            // the result, leaving this node unchanged.
            return TSqlEmit.Instance.CreateRestoreOption(ctx.Apply<TSqlRestoreRecoveryOption>(this.RecoveryOption));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : 
            Factory<TSqlRestoreOption, TSqlRestoreOption.Builder>
        {
            protected override TSqlRestoreOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRestoreOption(ref location);
            }
            
            protected override TSqlRestoreOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRestoreOption(text);
            }
            
            public override TSqlRestoreOption.Builder CreateBuilder(TSqlRestoreOption node)
            {
                return new TSqlRestoreOption.Builder(node);
            }
        }
        
        /// <summary>
        /// Returned by Serializer.Key; it differs from the key of the derived type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723842379757L;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can find it without
        /// explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlRestoreOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TSqlRestoreOption node, SerializerContext ctx)
            {
                // Writes the only child; CreateObject must read back exactly this sequence.
                node.RecoveryOption.Serialize(ctx);
            }
            
            protected override TSqlRestoreOption CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the filler constructor rather than a location-aware one.
                return new TSqlRestoreOption(Option<TSqlRestoreRecoveryOption>.Read(ctx),
                    0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRestoreOption>
        {
            /// <summary>
            /// Seeds the builder from an existing node; the recovery option is copied only when
            /// present, so an empty Option leaves the member unset.
            /// </summary>
            public Builder(TSqlRestoreOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.RecoveryOption.HasValue)
                        this.recoveryOption.Value = origin.RecoveryOption.Value;
                }
            }
            
            public override int TypeId { get { return TSqlConstants.RestoreOption; } }
            
            /// <summary>
            /// Holds either a plain value or a nested builder; BuildImpl prefers the nested
            /// builder's output when one is set.
            /// </summary>
            private BaseBuilder.Member<TSqlRestoreRecoveryOption> recoveryOption;
            
            public  TSqlRestoreRecoveryOption RecoveryOption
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
            
            public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlRestoreRecoveryOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the recoveryOption member by reference to the shared GetBuilder helper,
                // together with the factory that makes the nested builder.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlRestoreRecoveryOption, TNode, TBuilder>(factory, ref this.recoveryOption);
            }
            
            public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRestoreRecoveryOption
            {
                this.recoveryOption.SetBuilder((IAstBuilder<TSqlRestoreRecoveryOption>)builder, this);
            }
            
            public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
            {
                // The lambda returns the field by reference, so the proxy works on this builder's
                // recoveryOption member itself rather than on a copy.
                return CreateMemberProxy(this, member => ref member.recoveryOption);
            }
            
            protected override TSqlRestoreOption BuildImpl()
            {
                // With an Origin, building copies that node: the nested builder's result is used
                // if there is one, otherwise the stored value, and the copy is tracked with this
                // builder's CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(
                        recoveryOption: Option.New(
                            ((IBuilder<TSqlRestoreRecoveryOption>)this.recoveryOption.Builder)?.Build() ?? this.recoveryOption.Value)
                    , trackerTokenSource: CopyTrackerToken);
                }
                
                // Without an Origin a new node is emitted; an ArgumentNullException raised there
                // is turned into the builder's missing-member exception.
                try
                {
                    return TSqlEmit.Instance.RestoreOption(
                        ((IBuilder<TSqlRestoreRecoveryOption>)this.recoveryOption.Builder)?.Build() ?? this.recoveryOption.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
            
        }
    }
}
