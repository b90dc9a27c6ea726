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
    public class PyAsName : PyCompound
    {
        /// <summary>
        /// Builder class that is used for construction and modification of a new <c>PyAsName</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAsName>
        {
            /// <summary>
            /// The origin's Name is copied so that unchanged properties carry over to the built
            /// node.
            /// </summary>
            public Builder(PyAsName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name = origin.Name;
                }
            }
            
            public override int TypeId
            {
                get { return PyConstants.AsName; }
            }

            public PyName Name
            {
                get { return this.name; }
                set
                {
                    // Null is allowed only when an origin exists. Building then falls back to the
                    // origin's Name, because Copy treats null as "keep current".
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"{nameof(this.Name)} value can't be null.");
                    this.name = value;
                    // Marks the builder as changed so Build does not simply return the origin.
                    this.SetModified();
                }
            }
            private PyName name;
            protected override PyAsName BuildImpl()
            {
                // Example: origin "as x" with Name left null builds a copy that still has x. With
                // Name set to y, it builds "as y" with the origin's As keyword.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name, this.CopyTrackerToken);
                else
                {
                    try
                    {
                        return PyEmit.Instance.AsName(this.name, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // The emitter's ArgumentNullException for an unset Name is turned into a
                        // missing-member error for this builder.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Type of <c>As</c> member of <c>PyAsName</c> type.
        /// </summary>
        public readonly PyKeyword As;

        /// <summary>
        /// Type of <c>Name</c> member of <c>PyAsName</c> type.
        /// </summary>
        public readonly PyName Name;

        /// <summary>
        /// Must be set to the name of the compound class. Used internally for debug navigation commands - do not remove or modify.
        /// </summary>
        public const string NodeName = "AsName";

        private static NodeFactory factory;
        
        /// <summary>
        /// Serializer Key for this node type. Keep it stable and distinct among node types.
        /// </summary>
        const long uniqueKey = 637792146868654984L;

        /// <summary>
        /// Validation runs before the base constructor and reports As before Name when both are
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAsName(PyKeyword @as, PyName name)
            : this(MemberValidation(@as, name) ? @as : null, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKeyword @as, PyName name)
        {
            var missingOne = @as == null ? nameof(As) : name == null ? nameof(Name) : null;
            if (missingOne != null)
                throw new ArgumentNullException(missingOne, $"{nameof(PyAsName)} must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int only selects the overload without validation. Deserialization uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAsName(PyKeyword @as, PyName name, int __filler)
            : base(0)
        {
            this.As = @as;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal PyAsName(PyKeyword @as, PyName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@as, name) ? @as : null, name)
        {
        }

        /// <summary>
        /// Non-error node with location information. Members are assigned as given; the public
        /// constructor has already validated them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAsName(ref LocationInfo locationInfo, PyKeyword @as, PyName name)
            : base(ref locationInfo, false)
        {
            this.As = @as;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected PyAsName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal PyAsName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node: location information only, with no As or Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAsName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAsName(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.AsName; }
        }

        /// <summary>
        /// Index 0 is As and index 1 is Name, matching SlotCount 2 and the serialization order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.As);
            else if (index == 1)
                return slot.Fill(this.Name);
            else
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
                
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyAsName, PyAsName.Builder> Factory
        {
            // The shared factory is created lazily on first use.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyAsName, PyAsName.Builder>
        {
            protected override PyAsName CreateErrorNode(ref LocationInfo location)
            {
                return new PyAsName(ref location);
            }
            
            protected override PyAsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAsName(text);
            }
            
            public override PyAsName.Builder CreateBuilder(PyAsName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Internal class, do not use directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAsName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// As is written before Name; CreateObject reads in that same order.
            /// </summary>
            protected override void WriteChildren(PyAsName node, SerializerContext ctx)
            {
                ctx.Write(node.As);
                ctx.Write(node.Name);
            }
            
            protected override PyAsName CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads line up with WriteChildren.
                // Validation is skipped on this path.
                var result = new PyAsName((PyKeyword)ctx.Read(), (PyName)ctx.Read(), 0);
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
        public PyAsName Copy(PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The As keyword is always reused. Only Name can be overridden, and null keeps the
            // current Name.
            var result = PyEmit.Instance.CreateAsName(this.As, name ?? this.Name);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Internal method, do not use directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context into a new node.
            return PyEmit.Instance.CreateAsName(ctx.Apply(this.As), ctx.Apply(this.Name));
        }
    }
}
