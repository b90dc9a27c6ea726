/*
 * Defines a RESTORE option node that puts a required OptionKeyword child in front of the inherited
 * optional recovery option. It reuses its base's pattern for copying, slots, replacing,
 * serialization and building. The internal constructors check the keyword for null through
 * MemberValidation before any field is set. It overrides the base CopyRestoreOption, so a copy
 * made through the base type still has this type and keeps the keyword. Children are exposed and
 * serialized keyword first and recovery option second. The Builder requires a keyword only when it
 * has no Origin; with an Origin, a null keyword means keep the original one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlRestoreOptionKeyword : TSqlRestoreOption 
    {
        public const String NodeName = "RestoreOptionKeyword";
        [Compound.First]
        
        public readonly TSqlRestoreDatabaseOptionKeyword OptionKeyword;
        
        /// <summary>
        /// Validation runs inside the constructor initializer, before chaining. A null keyword
        /// throws ArgumentNullException naming OptionKeyword; otherwise the true result passes the
        /// keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOptionKeyword(
            TSqlRestoreDatabaseOptionKeyword optionKeyword, 
            Option<TSqlRestoreRecoveryOption> recoveryOption) : 
            this(MemberValidation(optionKeyword) ? optionKeyword : null, 
            recoveryOption, 
            0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(TSqlRestoreDatabaseOptionKeyword optionKeyword)
        {
            // Only OptionKeyword is checked; the recovery option is an Option and is not checked
            // here.
            String memberName = (optionKeyword == null) ? "OptionKeyword" :
                                null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "TSqlRestoreOptionKeyword must not contain null members.");
            return true; // Avoid warnings in some members.
        }
        
        /// <summary>
        /// Assigns without validating. The internal overloads validate first, while the
        /// serializer's CreateObject calls this constructor directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOptionKeyword(TSqlRestoreDatabaseOptionKeyword optionKeyword, 
            Option<TSqlRestoreRecoveryOption> recoveryOption, 
            int __filler) : base(recoveryOption, 0)
        {
            this.OptionKeyword = optionKeyword;
        }

        // constructor with location information: to be used for building entities from the parsing
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreOptionKeyword(TSqlRestoreDatabaseOptionKeyword optionKeyword, 
            Option<TSqlRestoreRecoveryOption> recoveryOption,
            ref LocationInfo locationInfo) : this(ref locationInfo, 
            MemberValidation(optionKeyword)
            ? optionKeyword : null, 
            recoveryOption)
        {
        }
        
        // copy ctor: private ctor for special situations as copying a single member.
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOptionKeyword(ref LocationInfo locationInfo, 
            TSqlRestoreDatabaseOptionKeyword optionKeyword, 
            Option<TSqlRestoreRecoveryOption> recoveryOption) : base(ref locationInfo, recoveryOption)
        {
            // The recovery option goes to the base location constructor, and the keyword is
            // assigned here without a check; the location-aware internal constructor validates
            // before calling this.
            this.OptionKeyword = optionKeyword;
        }
        /// <summary>
        /// Error-node path: both members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOptionKeyword(ref LocationInfo locationInfo ,bool isError):base(ref locationInfo ,isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreOptionKeyword(Sequence<PlainAtom> text) : 
            base(text)
        {
        }
        
        // only used by CreateErrorNode
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreOptionKeyword(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreOptionKeyword(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.RestoreOptionKeyword;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The keyword takes slot 0 and the recovery option moves to slot 1, two slots in all.
            // For example, index 1 fills in the recovery option and index 2 throws
            // ArgumentException.
            if (0 == index) 
                return slot.Fill(OptionKeyword);
            if (index == 1) return this.RecoveryOption.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }  
          
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        
        private static TSqlRestoreOptionKeyword.NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRestoreOptionKeyword, TSqlRestoreOptionKeyword.Builder> Factory
        {
            // Lazily created and cached like the base factory, but as a separate instance that
            // creates this type's error nodes and builders.
            get { return factory ?? (factory = new TSqlRestoreOptionKeyword.NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        protected override TSqlRestoreOption CopyRestoreOption(
            Option<TSqlRestoreRecoveryOption>? recoveryOption, 
            ICopyTrackerTokenSource trackerTokenSource)
        {
            // The named arguments leave optionKeyword at null, which Copy treats as keep. So a
            // base-typed Copy(recoveryOption: x) on this node returns a TSqlRestoreOptionKeyword
            // with the same keyword and x.
            return Copy(
                recoveryOption: recoveryOption, 
                trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public TSqlRestoreOptionKeyword Copy(
            TSqlRestoreDatabaseOptionKeyword optionKeyword = null, 
            Option<TSqlRestoreRecoveryOption>? recoveryOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword and a null outer nullable each mean keep the current member; for
            // example, Copy(optionKeyword: k) replaces only the keyword. Because null means keep,
            // a copy can never clear the keyword.
            TSqlRestoreOptionKeyword copy = TSqlEmit.Instance.CreateRestoreOptionKeyword(
                (optionKeyword == null) ? this.OptionKeyword : optionKeyword,
                recoveryOption.HasValue ? recoveryOption.Value : this.RecoveryOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the keyword first and then to the recovery option, and emits
            // a new node from both results.
            return TSqlEmit.Instance.CreateRestoreOptionKeyword(ctx.Apply<TSqlRestoreDatabaseOptionKeyword>(this.OptionKeyword), ctx.Apply<TSqlRestoreRecoveryOption>(this.RecoveryOption));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : 
            Factory<TSqlRestoreOptionKeyword, TSqlRestoreOptionKeyword.Builder>
        {
            protected override TSqlRestoreOptionKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRestoreOptionKeyword(ref location);
            }
            
            protected override TSqlRestoreOptionKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRestoreOptionKeyword(text);
            }
            
            public override TSqlRestoreOptionKeyword.Builder CreateBuilder(TSqlRestoreOptionKeyword node)
            {
                return new TSqlRestoreOptionKeyword.Builder(node);
            }
        }
        
        /// <summary>
        /// Returned by this serializer's Key; it differs from the base serializer's key.
        /// </summary>
        private const long uniqueKey = 639276723842380868L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlRestoreOptionKeyword>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TSqlRestoreOptionKeyword node, SerializerContext ctx)
            {
                // The keyword is written before the recovery option, and CreateObject reads them
                // back in the same order.
                ctx.Write<TSqlRestoreDatabaseOptionKeyword>(node.OptionKeyword);
                node.RecoveryOption.Serialize(ctx);
            }
            
            protected override TSqlRestoreOptionKeyword CreateObject(SerializerContext ctx)
            {
                // The value from ctx.Read is cast through object to the keyword type, so a value
                // of any other type throws InvalidCastException.
                return new TSqlRestoreOptionKeyword((TSqlRestoreDatabaseOptionKeyword)(object)ctx.Read(),
                    Option<TSqlRestoreRecoveryOption>.Read(ctx),
                    0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRestoreOptionKeyword>
        {
            /// <summary>
            /// Seeds from an existing node: the keyword is always copied, the recovery option only
            /// when present.
            /// </summary>
            public Builder(TSqlRestoreOptionKeyword origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.optionKeyword = origin.OptionKeyword;
                    if (origin.RecoveryOption.HasValue)
                        this.recoveryOption.Value = origin.RecoveryOption.Value;
                }
            }
            
            public override int TypeId { get { return TSqlConstants.RestoreOptionKeyword; } }
            
            /// <summary>
            /// Stays null until it is set or seeded from an Origin.
            /// </summary>
            private TSqlRestoreDatabaseOptionKeyword optionKeyword;
            
            public  TSqlRestoreDatabaseOptionKeyword OptionKeyword
            {
                get
                {
                    return this.optionKeyword;
                }
                set
                {
                    // Null is refused only when the builder has no Origin. With an Origin, null is
                    // stored and later passed to Copy, where it means keep the Origin's keyword.
                    if(this.Origin == null && value==null)
                    {
                         throw new ArgumentNullException ("value","OptionKeyword value can't be null.");
                    }
                    this.optionKeyword = value; 
                    this.SetModified(); 
                }
            }
            /// <summary>
            /// The same value-or-nested-builder member as in the base builder.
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
                // Passes the recoveryOption member by reference to the shared helper, as the base
                // builder does.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlRestoreRecoveryOption, TNode, TBuilder>(factory, ref this.recoveryOption);
            }
            
            public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRestoreRecoveryOption
            {
                this.recoveryOption.SetBuilder((IAstBuilder<TSqlRestoreRecoveryOption>)builder, this);
            }
            
            public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
            {
                return CreateMemberProxy(this, member => ref member.recoveryOption);
            }
            
            protected override TSqlRestoreOptionKeyword BuildImpl()
            {
                if (Origin != null)
                {
                    // Copies the Origin. A null optionKeyword keeps the Origin's keyword, and the
                    // recovery option comes from the nested builder when one is set, otherwise
                    // from the stored value.
                    return Origin.Copy(
                        optionKeyword: this.optionKeyword,
                        recoveryOption: Option.New(
                            ((IBuilder<TSqlRestoreRecoveryOption>)this.recoveryOption.Builder)?.Build() ?? this.recoveryOption.Value)
                    , trackerTokenSource: CopyTrackerToken);
                }
                
                // Without an Origin, the emitter receives the keyword as stored; an
                // ArgumentNullException from that call becomes the builder's missing-member
                // exception.
                try
                {
                    return TSqlEmit.Instance.RestoreOptionKeyword(
                        this.optionKeyword,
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
