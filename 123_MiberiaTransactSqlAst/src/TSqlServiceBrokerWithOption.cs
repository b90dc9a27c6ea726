/*
 * Represents a RESTORE option node that pairs an optional recovery option, held by the
 * TSqlRestoreOption base, with a required service broker keyword node. Internal constructors check
 * the keyword before handing off to protected constructors that store it, while the
 * deserialization and error paths skip that check. GetSlot exposes the two children in a fixed
 * order, and the serializer writes them in that same order. Copy, Replace and the nested Builder
 * never change fields in place; they produce new nodes through TSqlEmit. A Builder either starts
 * empty or from an origin node, and BuildImpl chooses between copying that origin and emitting a
 * fresh node.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using AST = Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast {
    //Initial code:ServiceBrokerWithOption:	( MESSAGE_FORWARDING | NO_WAIT )     SERVICE_BROKER
    public class TSqlServiceBrokerWithOption : TSqlRestoreOption {
        /// <summary>
        /// Required child. Every constructor that takes a keyword checks it through
        /// MemberValidation, except the filler overload used by deserialization. Error and lazy
        /// nodes leave it null.
        /// </summary>
        public readonly TSqlServiceBrokerKeyword ServiceBrokerKeyword;

        // Constructors -------
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlServiceBrokerKeyword serviceBrokerKeyword) {
            // Only the keyword is checked. The recovery option is an Option and may be empty, so a
            // node with no recovery option is still valid.
            var name = serviceBrokerKeyword == null ? "ServiceBrokerKeyword" : null;
            if (name != null) {
                throw new ArgumentNullException(name, "TSqlServiceBrokerWithOption must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it throws before any base
        /// constructor executes. On success it returns true, so the ternary always forwards
        /// recoveryOption unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlServiceBrokerWithOption(Option<TSqlRestoreRecoveryOption> recoveryOption, TSqlServiceBrokerKeyword serviceBrokerKeyword) : this(MemberValidation(serviceBrokerKeyword) ? recoveryOption : default, serviceBrokerKeyword, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlServiceBrokerWithOption(Option<TSqlRestoreRecoveryOption> recoveryOption, TSqlServiceBrokerKeyword serviceBrokerKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(serviceBrokerKeyword) ? recoveryOption : default, serviceBrokerKeyword) { }

        /// <summary>
        /// The trailing int only separates this overload from the validating one. It skips
        /// validation and is the constructor Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlServiceBrokerWithOption(Option<TSqlRestoreRecoveryOption> recoveryOption, TSqlServiceBrokerKeyword serviceBrokerKeyword, int __filler) : base(recoveryOption, 0) {
            ServiceBrokerKeyword = serviceBrokerKeyword;
        }

        
        [ExcludeFromCodeCoverage]
        protected TSqlServiceBrokerWithOption(ref LocationInfo locationInfo, Option<TSqlRestoreRecoveryOption> recoveryOption, TSqlServiceBrokerKeyword serviceBrokerKeyword) : base(ref locationInfo, recoveryOption) {
            ServiceBrokerKeyword = serviceBrokerKeyword;
        }
        
        //		Error Constructor that generates a Terminal.None Node
        [ExcludeFromCodeCoverage]
        protected TSqlServiceBrokerWithOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        
        //		Lazy Constructor
        [ExcludeFromCodeCoverage]
        protected internal TSqlServiceBrokerWithOption(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Passes true as the error flag to the base, producing the error node that NodeFactory
        /// returns for a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlServiceBrokerWithOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlServiceBrokerWithOption(PlainAtom node) : base(node) {
        }
	
        /// <summary>
        /// The AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.ServiceBrokerWithOption;

        /// <summary>
        /// Provides a slot for the specified index.
        /// </summary>
        /// <param name="index">The index in the range 0 .. slot_count - 1.</param>
        /// <param name="slot">A reference to the slot to be provided.</param>
        /// <remarks>When this method is called the slot reference is expected to contain an empty slot.</remarks>
        /// <returns>A value larger than 0 if the slot was provided, 0 otherwise.</returns>
        /// <exception cref="NullReferenceException">The <paramref name="slot"/> argument is null.</exception>
        /// <example>The following behavior is expected:
        /// <code><![CDATA[
        /// var slot = new Slot();
        /// var isNotIgnored = node.GetSlot(1, ref slot);
        /// ]]></code>
        /// </example>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 delegates to the Option, so an empty recovery option fills the slot in its
            // own way; index 1 is the keyword. Any index outside 0..1 throws, and that range must
            // stay in step with SlotCount.
            switch (index) {
                case 0: return RecoveryOption.Fill(ref slot);
                case 1: return slot.Fill(ServiceBrokerKeyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The number of slots in this node.
        /// </summary>
        /// <value>An integer with the slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Gets the entry factory.
        /// </summary>
        /// <value>The entry factory.</value>
        [ExcludeFromCodeCoverage]
        public static AST.Factory<TSqlServiceBrokerWithOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        public const string NodeName = "ServiceBrokerWithOption";




        /// <summary>
        /// Supplies error nodes for a failed parse, either located through the error-flag
        /// constructor or lazy from raw text, and builders seeded from an existing node.
        /// </summary>
        private class NodeFactory : AST.Factory<TSqlServiceBrokerWithOption, Builder> {
            protected override TSqlServiceBrokerWithOption CreateErrorNode(ref AST.LocationInfo location) {
                return new TSqlServiceBrokerWithOption(ref location);
            }

            protected override TSqlServiceBrokerWithOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlServiceBrokerWithOption(text);
            }

            public override Builder CreateBuilder(TSqlServiceBrokerWithOption node) {
                return new TSqlServiceBrokerWithOption.Builder(node);
            }
        }
        
        /// <summary>
        /// Discovered through the MEF Export attribute; Key identifies this node type in serialized
        /// data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlServiceBrokerWithOption> {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order is recovery option, then keyword. CreateObject reads in the same
            /// order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlServiceBrokerWithOption node, SerializerContext ctx) {
                node.RecoveryOption.Serialize(ctx);
                ctx.Write(node.ServiceBrokerKeyword);
            }

            protected override TSqlServiceBrokerWithOption CreateObject(SerializerContext ctx) {
                return new TSqlServiceBrokerWithOption(Option<TSqlRestoreRecoveryOption>.Read(ctx), (TSqlServiceBrokerKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723842386654L;

        #region Copy Methods
        /// <summary>
        /// Hook for the base class copy. It forwards the recovery option and passes default for the
        /// keyword, so the existing keyword is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlRestoreOption CopyRestoreOption(Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource? trackerTokenSource){
            return Copy(recoveryOption, default, trackerTokenSource);
        }
        /// <summary>
        /// A null recoveryOption argument keeps the current one, while a supplied Option, even an
        /// empty one, replaces it. A null keyword keeps the current keyword. For example, passing
        /// an Option with no value yields a node with no recovery option but the same keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlServiceBrokerWithOption Copy(Option<TSqlRestoreRecoveryOption>? recoveryOption = default, TSqlServiceBrokerKeyword serviceBrokerKeyword = default, ICopyTrackerTokenSource? trackerTokenSource = null) {
            var result = TSqlEmit.Instance.CreateServiceBrokerWithOption(recoveryOption.HasValue ? recoveryOption.Value : RecoveryOption, serviceBrokerKeyword ?? ServiceBrokerKeyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion Copy Methods

        /// <summary>
        /// Creates a transformed version of this node as specified by a transformer function.
        /// </summary>
        /// <param name="ctx">A replacer context that contains the relevant transformation data.</param>
        /// <returns>The transformed node if a given transformation is valid; otherwise the node itself.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound? Replace(ReplacerContext ctx) {
            // Each child passes through ctx.Apply and the emitter rebuilds the node, so the result
            // is a new node rather than an edited one.
            return TSqlEmit.Instance.CreateServiceBrokerWithOption(ctx.Apply(RecoveryOption), ctx.Apply(ServiceBrokerKeyword));
        }




	    /// <summary>
        /// A builder for <see cref="TSqlServiceBrokerWithOption"/> instances.
        /// </summary>
	    public class Builder : CompoundBuilder<TSqlServiceBrokerWithOption> {
            /// <summary>
            /// Holds either a plain value or a nested builder. BuildImpl prefers the nested
            /// builder's Build result whenever one is set.
            /// </summary>
            private BaseBuilder.Member<TSqlRestoreRecoveryOption> recoveryOption;
            /// <summary>
            /// A plain field, unlike recoveryOption, so it cannot take a nested builder and is
            /// assigned directly.
            /// </summary>
            private TSqlServiceBrokerKeyword serviceBrokerKeyword;

		    /// <summary>
            /// Initializes a new instance.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(TSqlServiceBrokerWithOption? origin = null) : base(origin) {
                if (origin != null) {
                    // The member is filled only when the origin actually has a recovery option;
                    // otherwise it keeps its default.
                    if (origin.RecoveryOption.HasValue) {
                        recoveryOption.Value = origin.RecoveryOption.Value;
                    }
					serviceBrokerKeyword = origin.ServiceBrokerKeyword;
                }
            }

		    /// <summary>
            /// Gets the node type id.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId => TSqlConstants.ServiceBrokerWithOption;

		    /// <summary>
		    /// Gets or sets the <see cref="Miberia.Transact.Sql.Ast.TSqlRestoreRecoveryOption"/> value of this builder node.
		    /// </summary>
		    public TSqlRestoreRecoveryOption RecoveryOption {
			    [ExcludeFromCodeCoverage]
			    get => recoveryOption.Value;
			    // No null check here, unlike the keyword setter, because the recovery option is
			    // optional.
			    [ExcludeFromCodeCoverage]
			    set => recoveryOption.SetValue(value, this);
		    }

		    [ExcludeFromCodeCoverage]
            public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlRestoreRecoveryOption where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref recoveryOption);
            [ExcludeFromCodeCoverage]
            public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRestoreRecoveryOption => recoveryOption.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot() => CreateMemberProxy(this, static builder => ref builder.recoveryOption);
        	    /// <summary>
		    /// Gets or sets the <see cref="Miberia.Transact.Sql.Ast.TSqlServiceBrokerKeyword"/> value of this builder node.
		    /// </summary>
		    public TSqlServiceBrokerKeyword ServiceBrokerKeyword {
			    [ExcludeFromCodeCoverage]
			    get => serviceBrokerKeyword;
			    [ExcludeFromCodeCoverage]
			    set {
                    // Null is rejected only for a fresh builder. With an origin, null is accepted
                    // and reaches Origin.Copy, whose ?? falls back to the origin's keyword.
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException(nameof(value), "ServiceBrokerKeyword value can't be null.");
                    }
                    serviceBrokerKeyword = value;
                    SetModified();
                }
		    }

		    [ExcludeFromCodeCoverage]
            protected override TSqlServiceBrokerWithOption BuildImpl() {
                // With an origin, the node comes from Copy. Unchanged parts are taken from the
                // origin, and the copy is tracked with CopyTrackerToken.
                if (Origin != null) {
                    return Origin.Copy(Option.New(((IBuilder<TSqlRestoreRecoveryOption>?)recoveryOption.Builder)?.Build() ?? recoveryOption.Value), serviceBrokerKeyword,
						CopyTrackerToken);
                }
                try {
                    // This emitter call takes the keyword before the recovery option, the reverse
                    // of CreateServiceBrokerWithOption. A missing keyword throws
                    // ArgumentNullException, which the catch turns into the builder's
                    // missing-member exception.
                    return TSqlEmit.Instance.ServiceBrokerWithOption(
						serviceBrokerKeyword ?? throw new ArgumentNullException("serviceBrokerKeyword"), ((IBuilder<TSqlRestoreRecoveryOption>?)recoveryOption.Builder)?.Build() ?? recoveryOption.Value);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }






    }


}
