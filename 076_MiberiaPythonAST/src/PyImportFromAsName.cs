using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// <see cref="PyImportFromAsName"/> node class.<br/>
    /// Corresponds to node type: "ImportFromAsName".
    /// </summary>
    public class PyImportFromAsName : PyCompound
    {
        /// <summary>
        /// Member Name.
        /// </summary>
        public readonly PyName Name;

        /// <summary>
        /// Member AsName.
        /// </summary>
        public readonly Option<PyAsName> AsName;

        /// <summary>
        /// Constant for node name.
        /// </summary>
        public new const string NodeName = "ImportFromAsName";

        /// <summary>
        /// Factory instance for current node type.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Unique serialization key for the current node type.
        /// </summary>
        private const long uniqueKey = 637781933699533993L;

        /// <summary>
        /// Constructor for non-error instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsName(
            PyName name,
            Option<PyAsName> asName
            )
            : this(MemberValidation(name) ? name : default(Miberia.Python.AST.PyName),
                  asName,
                  0)
        {
            
        }

        /// <summary>
        /// Validate members that don't accept null values are not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyName name
        )
        {
            // Only Name is checked here. AsName is an Option, so an absent alias is a legal state
            // and is never treated as a missing member.
            string nullParam = 
                null == name ? "Name" : default(string);
            // Throwing ArgumentNullException lets the builders catch it and rethrow it as a
            // missing-member error. Changing the exception type would bypass their catch blocks.
            if (null != nullParam) 
                throw new System.ArgumentNullException(
                    nullParam, "PyImportFromAsName must not contain null members.");
            // Returning true lets this check run inside the constructor chaining expression,
            // before the base constructor is called.
            return true;
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsName
        (
            PyName name,
            Option<PyAsName> asName,
            int __filler
        )
            : base(0)
        {
            // This constructor skips validation, so the deserializer can rebuild a node with
            // exactly the members that were written.
            this.Name = name;
            this.AsName = asName;
        }

        /// <summary>
        /// Constructor for non-error instances with location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsName(
            PyName name,
            Option<PyAsName> asName,
            ref LocationInfo locationInfo
            )
            : this(ref locationInfo,
                  MemberValidation(name) ? name : default(Miberia.Python.AST.PyName),
                  asName)
        {
            
        }

        /// <summary>
        /// Protected constructor with location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsName
        (
            ref LocationInfo locationInfo,
            PyName name,
            Option<PyAsName> asName
        )
            : base(ref locationInfo, false)
        {
            this.Name = name;
            this.AsName = asName;
        }

        /// <summary>
        /// Pseudo constructor for error instances with location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsName
        (ref LocationInfo locationInfo,
        bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Pseudo constructor for error instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromAsName(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromAsName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Constructor for singleton instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsName(PlainAtom node)
            : base(node)
        {
            
        }

        /// <summary>
        /// Identifier for the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.ImportFromAsName; }
        }

        /// <summary>
        /// Get slot content by index.<br/>
        /// This operation is being deprecated because slots now require a <see cref="FillContext"/> instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot order must match SlotCount and WriteChildren: Name is at index 0 and AsName
                // at index 1.
                case 0: return slot.Fill(Name);
                // The Option fills the slot itself, so a missing alias can still occupy index 1.
                case 1: return AsName.Fill(ref slot);
                default:
                    // Only indices 0 and 1 exist, so any other index is out of range.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Count for non-singleton node slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Factory for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyImportFromAsName, PyImportFromAsName.Builder> Factory
        {
            // The factory is created lazily on first access, without a lock. Two threads racing
            // here may each create one, but either instance behaves the same.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Class instance copy method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyImportFromAsName Copy(
            PyName name = null,
            Option<PyAsName>? asName = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null argument means "keep the current member". As a result, Copy cannot clear
            // Name, and it cannot clear AsName either, because a null Option? also falls back to
            // the current value.
            var copy = PyEmit.Instance.CreateImportFromAsName(
                name ?? Name,
                asName ?? AsName);
            // The copy is registered with the tracker so that it can be linked back to this node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Replacer implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context, so replacements inside the children
            // are applied before the node is rebuilt.
            return PyEmit.Instance.CreateImportFromAsName(
                ctx.Apply(Name),
                ctx.Apply(AsName));
        }

        /// <summary>
        /// Factory class for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyImportFromAsName, PyImportFromAsName.Builder>
        {
            /// <summary>
            /// Create an error node instance.
            /// </summary>
            protected override PyImportFromAsName CreateErrorNode(
                ref LocationInfo location)
            {
                return new PyImportFromAsName(ref location);
            }

            /// <summary>
            /// Create an error node instance with text token instances.
            /// </summary>
            protected override PyImportFromAsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromAsName(text);
            }

            /// <summary>
            /// Create a new <see cref="PyImportFromAsName.Builder"/> object.
            /// </summary>
            public override PyImportFromAsName.Builder CreateBuilder(
                PyImportFromAsName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for first-order AST classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyImportFromAsName>
        {
            public override long Key
            {
                // This key ties the serialized stream to this node type. If it changes, data
                // written earlier can no longer be read.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyImportFromAsName node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Name first, then the
                // AsName option.
                ctx.Write(node.Name);
                node.AsName.Serialize(ctx);
            }

            protected override PyImportFromAsName CreateObject(SerializerContext ctx)
            {
                // The filler overload is used so that validation is skipped and a deserialized
                // node is not rejected again.
                var node = new PyImportFromAsName(
                    (PyName)ctx.Read(),
                    Option<PyAsName>.Read(ctx), 
                    0);
                return node;
            }
        }

        /// <summary>
        /// Build successor class for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsName>
        {
            private PyName name;

            /// <summary>
            /// The alias keeps either a value or a nested builder. BuildImpl prefers the builder
            /// when there is one.
            /// </summary>
            private BaseBuilder.Member<PyAsName> asName;

            /// <summary>
            /// Constructor for the successor class.
            /// </summary>
            public Builder(PyImportFromAsName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name = origin.Name;
                    // The member is set only when the origin has an alias, so an absent alias
                    // stays empty in the builder.
                    if (origin.AsName.HasValue)
                        asName.Value = origin.AsName.Value;
                }
            }

            /// <summary>
            /// Identifier for the node type.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.ImportFromAsName; }
            }

            /// <summary>
            /// Member Name
            /// </summary>
            public PyName Name
            {
                get { return name; }
                set
                {
                    // Null is rejected only when building from scratch. With an origin, null is
                    // accepted because Copy then falls back to the origin's Name.
                    if(Origin == null && value == null) 
                        throw new System.ArgumentNullException(
                            "value", "Name value can't be null.");
                    name = value;
                    // The builder is marked as modified so that changed values are noticed on
                    // build.
                    SetModified();
                }
            }

            /// <summary>
            /// Member AsName
            /// </summary>
            public PyAsName AsName
            {
                get { return asName.Value; }
                set { asName.SetValue(value, this);}
            }

            /// <summary>
            /// Member AsName: Get builder.
            /// </summary>
            public TBuilder GetAsNameBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyAsName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAsName, TNode, TBuilder>(factory, ref asName);
            }

            /// <summary>
            /// Member AsName: Set builder.
            /// </summary>
            public void SetAsNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyAsName
            {
                asName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Member AsName: Get slot for direct modification.
            /// </summary>
            public MemberProxy<PyAsName> GetAsNameSlot()
            {
                return CreateMemberProxy<PyImportFromAsName.Builder, PyAsName>(this, m => ref m.asName);
            }

            /// <summary>
            /// Buildable class constructor.
            /// </summary>
            protected override PyImportFromAsName BuildImpl()
            {
                // When there is an origin, the result goes through Copy, so the new node is
                // tracked as derived from the origin. Unset members keep the origin's values.
                if (Origin != null) return Origin.Copy(
                    name,
                    Option.New(asName.Builder?.Build() ?? asName.Value),
                    CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ImportFromAsName(
                        name,
                        asName.Builder?.Build() ?? asName.Value);
                }
                catch (ArgumentNullException cause)
                {
                    // A null from the emitter is turned into the builder's missing-member error.
                    throw GetMissingMemberException(cause);
                }
            }
        }
    }
}
