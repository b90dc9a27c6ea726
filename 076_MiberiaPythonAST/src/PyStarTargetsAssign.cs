namespace Miberia.Python.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// Type of <c>PyCompound</c> node.
    /// </summary>
    public class PyStarTargetsAssign : PyCompound
    {
        /// <summary>
        /// Builder class that is used for construction and modification of a new <c>PyStarTargetsAssign</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarTargetsAssign>
        {
            /// <summary>
            /// Holds either a finished StarTargets node or a child builder; GetStarTargetsBuilder
            /// and SetStarTargetsBuilder work on this same field.
            /// </summary>
            private BaseBuilder.Member<PyStarTargets> starTargets;

            /// <summary>
            /// With an origin, the builder starts from that node's StarTargets, so building without
            /// changes yields an equivalent copy. Without an origin, StarTargets must be set before
            /// Build.
            /// </summary>
            public Builder(PyStarTargetsAssign origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.starTargets.Value = origin.StarTargets;
                }
            }
            
            public override int TypeId
            {
                get { return PyConstants.StarTargetsAssign; }
            }
            
            public PyStarTargets StarTargets
            {
                get { return this.starTargets.Value; }
                // Null is rejected here. This differs from PyAsName.Name, where null is allowed
                // once an origin exists.
                set { this.starTargets.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.StarTargets)} value can't be null."), this); }
            }
            
            public TBuilder GetStarTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTargets where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyStarTargets, TNode, TBuilder>(factory, ref this.starTargets);
            }
            
            public void SetStarTargetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTargets
            {
                this.starTargets.SetBuilder(builder, this);
            }

            public MemberProxy<PyStarTargets> GetStarTargetsSlot()
            {
                // The slot proxy reads and writes the starTargets field by reference, so changes
                // made through it reach this builder.
                return CreateMemberProxy<PyStarTargetsAssign.Builder, PyStarTargets>(this, (builder) => ref builder.starTargets);
            }
            /// <summary>
            /// With an origin, Copy reuses the origin's Assign token and replaces only StarTargets.
            /// Without an origin, the node is emitted fresh with this builder's comments.
            /// </summary>
            protected override PyStarTargetsAssign BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.starTargets.GetValue(), this.CopyTrackerToken);
                else
                {
                    try
                    {
                        return PyEmit.Instance.StarTargetsAssign(this.starTargets.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An unset member surfaces as ArgumentNullException from the emitter. It
                        // is rethrown as this builder's missing-member exception so the error
                        // names the builder context.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Type of <c>StarTargets</c> member of <c>PyStarTargetsAssign</c> type.
        /// </summary>
        public readonly PyStarTargets StarTargets;

        /// <summary>
        /// Type of <c>Assign</c> member of <c>PyStarTargetsAssign</c> type.
        /// </summary>
        public readonly PyOperator Assign;

        /// <summary>
        /// Must be set to the name of the compound class. Used internally for debug navigation commands - do not remove or modify.
        /// </summary>
        public const string NodeName = "StarTargetsAssign";

        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as the serializer Key. Keep it unchanged and distinct from other node types'
        /// keys, so serialized data maps back to this type.
        /// </summary>
        const long uniqueKey = 637829465187393908L;

        /// <summary>
        /// MemberValidation runs inside the chained call, so it runs before the base constructor.
        /// It throws on the first null member, StarTargets before Assign. It returns true, so
        /// starTargets passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsAssign(PyStarTargets starTargets, PyOperator assign)
            : this(MemberValidation(starTargets, assign) ? starTargets : null, assign, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyStarTargets starTargets, PyOperator assign)
        {
            var missingOne = starTargets == null ? nameof(StarTargets) : assign == null ? nameof(Assign) : null;
            if (missingOne != null)
                throw new ArgumentNullException(missingOne, $"{nameof(PyStarTargetsAssign)} must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int only selects this overload. This overload skips validation and is what
        /// deserialization calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsAssign(PyStarTargets starTargets, PyOperator assign, int __filler)
            : base(0)
        {
            this.StarTargets = starTargets;
            this.Assign = assign;
        }

        /// <summary>
        /// Same validation as the overload above, but the node also receives location information
        /// and is marked non-error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsAssign(PyStarTargets starTargets, PyOperator assign, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(starTargets, assign) ? starTargets : null, assign)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsAssign(ref LocationInfo locationInfo, PyStarTargets starTargets, PyOperator assign)
            : base(ref locationInfo, false)
        {
            this.StarTargets = starTargets;
            this.Assign = assign;
        }

        /// <summary>
        /// When isError is true, this builds a node without members, carrying only location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsAssign(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsAssign(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: members stay null and the node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsAssign(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsAssign(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.StarTargetsAssign; }
        }

        /// <summary>
        /// Slot order, StarTargets then Assign, must agree with SlotCount and with the member order
        /// used by WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.StarTargets);
            else if (index == 1)
                return slot.Fill(this.Assign);
            else
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
                
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyStarTargetsAssign, PyStarTargetsAssign.Builder> Factory
        {
            // Lazily creates one shared factory on first access.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyStarTargetsAssign, PyStarTargetsAssign.Builder>
        {
            protected override PyStarTargetsAssign CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarTargetsAssign(ref location);
            }
            
            protected override PyStarTargetsAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarTargetsAssign(text);
            }
            
            public override PyStarTargetsAssign.Builder CreateBuilder(PyStarTargetsAssign node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Internal class, do not use directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarTargetsAssign>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// Write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyStarTargetsAssign node, SerializerContext ctx)
            {
                ctx.Write(node.StarTargets);
                ctx.Write(node.Assign);
            }
            
            protected override PyStarTargetsAssign CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two reads consume the values in the
                // order WriteChildren wrote them. This path uses the unvalidated constructor.
                var result = new PyStarTargetsAssign((PyStarTargets)ctx.Read(), (PyOperator)ctx.Read(), 0);
                return result;
            }
        }

        /// <summary>
        /// Constructs a semantically equivalent copy of this node, overriding the property values with any specified to this method, and dropping the origin information.
        /// </summary>
        /// <param name="trackerTokenSource">If not null and the <see cref="Zenletia.Common.AST.CopyTracker">CopyTracker</see> instance 
        /// it points to is activated, the new node will be tracked so it can be reported if it is never attached in the AST.</param>
        /// <returns>Same kind of node, ready for insertion into another part of the AST.</returns>
        /// <remarks>This method is useful if you intend to move a node from one part of the AST to another, because
        /// construction via Builder doesn't update origin information.</remarks>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsAssign Copy(PyStarTargets starTargets = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null starTargets means "keep the current one". A copy can therefore change
            // StarTargets, but never Assign.
            var result = PyEmit.Instance.CreateStarTargetsAssign(starTargets ?? this.StarTargets, this.Assign);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Internal method, do not use directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the replacer context, and a new node is created.
            return PyEmit.Instance.CreateStarTargetsAssign(ctx.Apply(this.StarTargets), ctx.Apply(this.Assign));
        }
    }
}
