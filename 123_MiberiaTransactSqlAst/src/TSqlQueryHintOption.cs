namespace Miberia.Transact.Sql.Ast
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;

/*
[00]   <QueryHintOption> ::= <HintOperation> <HintAction>
*/

    public class TSqlQueryHintOption : TSqlQueryHint
    {
        #region Public members

        /// <summary>
        /// HintOperation is child slot 0 and HintAction slot 1. GetSlot, WriteChildren,
        /// CreateObject and Replace all rely on this order.
        /// </summary>
        public readonly TSqlQueryHintOptionKeyword HintOperation;
        public readonly TSqlQueryHintOptionKeyword HintAction;

        public const string NodeName = "QueryHintOption";

        /// <summary>
        /// Created on first read of Factory. Every later read reuses the same instance.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// The node factory for TSqlQueryHintOption type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlQueryHintOption, Builder> Factory { get { return factory ?? (factory =  new NodeFactory()); } }
        
        /// <summary>
        /// Creates a new instance of TSqlQueryHintOption type.
        /// </summary>
        /// <param name="hintOperation">The value for <see cref="HintOperation"/> member.</param>
        /// <param name="hintAction">The value for <see cref="HintAction"/> member.</param>
        [SuppressMessage("Microsoft.CodeAnalysis.CSharp.CodeStyle", "IDE0060:RemoveUnusedParameter", Justification = "Used to discard one of the constructors.")]
        [ExcludeFromCodeCoverage]
        internal TSqlQueryHintOption(TSqlQueryHintOptionKeyword hintOperation, TSqlQueryHintOptionKeyword hintAction)
            :this(MemberValidation(hintOperation, hintAction) ? hintOperation : default, hintAction, 0)
        { }
        
        /// <summary>
        /// Returns true or throws. It is called inside the constructor chain so the null check runs
        /// before the base constructor. It cannot be a statement in the body because the chained
        /// constructor runs first.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",MessageId = "__filler",Justification = "Used to discard one of the constructors.")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TSqlQueryHintOptionKeyword hintOperation,
            TSqlQueryHintOptionKeyword hintAction)
        {
            // HintOperation is checked first, so when both are null the exception names
            // HintOperation.
            string name =
                hintOperation is null ? nameof(HintOperation) :
                hintAction is null ? nameof(HintAction) :
                default;
            
            // name stays null only when both members are present.
            if (name != default)
                throw new System.ArgumentNullException(name, "TSqlQueryHintOption must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// Creates a new instance of TSqlQueryHintOption type.
        /// </summary>
        /// <param name="hintOperation">The value for <see cref="HintOperation"/> member.</param>
        /// <param name="hintAction">The value for <see cref="HintAction"/> member.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryHintOption(
            TSqlQueryHintOptionKeyword hintOperation,
            TSqlQueryHintOptionKeyword hintAction,
            [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",MessageId = "__filler",Justification = "Used to discard one of the constructors.")] int __filler) : base(0)
        {
            // No null check here. Callers must validate first, as the public path does through
            // MemberValidation. The deserializer calls this constructor directly.
            HintOperation = hintOperation;
            HintAction = hintAction;
        }

        /// <summary>
        /// Creates a new instance of TSqlQueryHintOption type.
        /// </summary>
        /// <param name="hintOperation">The value for <see cref="HintOperation"/> member.</param>
        /// <param name="hintAction">The value for <see cref="HintAction"/> member.</param>
        /// <param name="locationInfo">Information about text location in source code.</param>
        [SuppressMessage("Microsoft.CodeAnalysis.CSharp.CodeStyle", "IDE0060:RemoveUnusedParameter", Justification = "Used to discard one of the constructors.")]
        [ExcludeFromCodeCoverage]
        internal TSqlQueryHintOption(TSqlQueryHintOptionKeyword hintOperation, TSqlQueryHintOptionKeyword hintAction, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(hintOperation, hintAction) ? hintOperation : default, hintAction)
        { }
            
        /// <summary>
        /// Non-error node with a source location. The public ref LocationInfo overload validates
        /// before it reaches this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryHintOption(ref LocationInfo locationInfo, 
            TSqlQueryHintOptionKeyword hintOperation, TSqlQueryHintOptionKeyword hintAction) : base(ref locationInfo, false)
        {
            HintOperation = hintOperation;
            HintAction = hintAction;
        }

        /// <summary>
        /// Creates a new instance of TSqlQueryHintOption type.
        /// </summary>
        /// <param name="locationInfo">Information about text location in source code.</param>
        /// <param name="isError">If true creates an error node.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryHintOption(
            ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="text">Raw text</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryHintOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Creates an error node instance.
        /// (Intended for internal use only)
        /// </summary>
        /// <param name="locationInfo">Information about text location in source code.</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryHintOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
		/// <summary>
        /// Creates an error node instance.
        /// (Intended for internal use only)
        /// </summary>
        /// <param name="node">An existing syntax node for propagate error.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryHintOption(PlainAtom node) : base(node) {}

        /// <summary>
        /// Get unique type identifier value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {  get { return TSqlConstants.QueryHintOption; } }

        /// <summary>
        /// Returns a subtree by his index.
        /// </summary>
        /// <param name="index">Index of the subtree.</param>
        /// <param name="slot">Reference to logical slot that must be updated with subnode info.</param>
        /// <returns>Index of next slot available.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes are 0 and 1, matching SlotCount. Any other index throws.
            if (index == 0)
            {
                return slot.Fill(HintOperation);
            }
            if (index == 1)
            {
                return slot.Fill(HintAction);
            }
            throw new System.ArgumentException("Index out of bounds");
        }


        /// <summary>
        /// Get the number of equivalent subtrees used to store child info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {  get { return 2; } }

        /// <summary>
        /// Serializer instance used by SerializerServices.Default for TSqlQueryHintOption objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlQueryHintOption>
        {
            /// <summary>
            /// Get the unique identification for this serializer.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override long Key {  get { return uniqueKey; } }

            /// <summary>
            /// Writes the node's children to serializer counter-part.
            /// </summary>
            /// <param name="node">The node to be serialized.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> where the node will be written.</param>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlQueryHintOption node, SerializerContext ctx)
			{
                // The write order must match the read order in CreateObject. Swapping these lines
                // would swap the two keywords on round-trip.
                ctx.Write(node.HintOperation);
                ctx.Write(node.HintAction);
            }

            /// <summary>
            /// Creates a new instance of TSqlQueryHintOption with the values.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> from where the node will be read.</param>
            /// <returns>The deserialized node.</returns>
            [ExcludeFromCodeCoverage]
            protected override TSqlQueryHintOption CreateObject(SerializerContext ctx)
			{
                // The filler argument selects the protected constructor, which skips
                // MemberValidation. Arguments are evaluated left to right, so the first Read
                // becomes HintOperation.
                const int __filler = 0;                
                return new TSqlQueryHintOption((TSqlQueryHintOptionKeyword)ctx.Read(), (TSqlQueryHintOptionKeyword)ctx.Read(), __filler);
            }
        }

        /// <summary>
        /// Returned as the serializer Key. It is a fixed constant, so changing it changes the
        /// serializer's identity.
        /// </summary>
        const long uniqueKey = 639276723842344307;

        #endregion

        #region Nested types
        
        /// <summary>
        /// Node factory for TSqlQueryHintOption type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlQueryHintOption, Builder>
        {
            /// <summary>
            /// Error nodes come from the error-node constructors, so they carry no hint members.
            /// </summary>
            protected override TSqlQueryHintOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlQueryHintOption(ref location);
            }

            protected override TSqlQueryHintOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlQueryHintOption(text);
            }


            public override Builder CreateBuilder(TSqlQueryHintOption node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Distinguished builder type for TSqlQueryHintOption instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlQueryHintOption>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's values. Without one, both
            /// members start null and must be set before Build.
            /// </summary>
            public Builder(TSqlQueryHintOption origin = default)
                : base(origin)
            {
                // Copies only the origin's keyword references; the origin node itself is left
                // unchanged.
                if (origin is object)
                {
                    
                    this.hintOperation = origin.HintOperation;
                    this.hintAction = origin.HintAction;
                }
            }

            public override int TypeId
            {
                [ExcludeFromCodeCoverage]
                get { return TSqlConstants.QueryHintOption; }
            }

            /// <summary>
            /// Gets or sets the HintOperation.
            /// </summary>
            /// <value>A <see cref="TSqlQueryHintOptionKeyword"/> value.</value>
			/// <exception cref="System.ArgumentNullException">When the value is null.</exception>
			public TSqlQueryHintOptionKeyword HintOperation
			{
				[ExcludeFromCodeCoverage]
                get { return this.hintOperation; }
				set 
                {
                   // Null is rejected only when there is no origin. With an origin, null reaches
                   // Copy, where it means "keep the origin's value".
                   if (Origin == null && value == null)
						throw new System.ArgumentNullException("value", "HintOperation value can't be null.");

					this.hintOperation = value;
					SetModified();
                }
			}
			
            /// <summary>
            /// Gets or sets the HintAction.
            /// </summary>
            /// <value>A <see cref="TSqlQueryHintOptionKeyword"/> value.</value>
			/// <exception cref="System.ArgumentNullException">When the value is null.</exception>
			public TSqlQueryHintOptionKeyword HintAction
			{
				[ExcludeFromCodeCoverage]
                get { return this.hintAction; }
				set 
                {
                   if (Origin == null && value == null)
						throw new System.ArgumentNullException("value", "HintAction value can't be null.");

					this.hintAction = value;
					SetModified();
                }
			}
			
            /// <summary>
			/// Builds a node with the information provided to this builder.
			/// </summary>
			/// <returns>A <see cref="TSqlQueryHintOption"/> instance.</returns>
            protected override TSqlQueryHintOption BuildImpl()
            {
                // With an origin, Copy is used, so any member left null falls back to the origin's
                // current value.
                if (Origin != null)
                {
                    return Origin.Copy(
                        hintOperation: hintOperation,
                        hintAction: hintAction,
                        trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter receives both members as set. A null member
                    // surfaces as ArgumentNullException, which is rethrown as a missing-member
                    // error.
                    return TSqlEmit.Instance.QueryHintOption(
                        hintOperation: this.hintOperation,
                        hintAction: this.hintAction);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            TSqlQueryHintOptionKeyword hintOperation;
            TSqlQueryHintOptionKeyword hintAction;
        }

        #endregion

        #region Copy/Replace members

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <param name="hintOperation">Optional replacement for <see cref="TSqlQueryHintOption.HintOperation"/> member.</param>
        /// <param name="hintAction">Optional replacement for <see cref="TSqlQueryHintOption.HintAction"/> member.</param>
        /// <returns>A new instance of <see cref="TSqlQueryHintOption"/> with the copied values.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlQueryHintOption Copy(
            [AllowNull] TSqlQueryHintOptionKeyword hintOperation = default, 
            [AllowNull] TSqlQueryHintOptionKeyword hintAction = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps the current member. Because of this, Copy can replace a
            // keyword but never clear it.
            var copy = TSqlEmit.Instance.CreateQueryHintOption(
                (hintOperation is null) ? this.HintOperation : hintOperation, 
                (hintAction is null) ? this.HintAction : hintAction);

            // Records the copy against the token source so copies can be traced back to this node.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is rewritten through the context in slot order, and a new node is built
            // from the results.
            return TSqlEmit.Instance.CreateQueryHintOption(
                ctx.Apply(this.HintOperation), 
                ctx.Apply(this.HintAction));
        }

        #endregion
    }
}
