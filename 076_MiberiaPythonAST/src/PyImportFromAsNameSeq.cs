using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// <see cref="PyImportFromAsNameSeq"/> node class.<br/>
    /// Corresponds to node type: "ImportFromAsNameSeq".
    /// </summary>
    public class PyImportFromAsNameSeq : PyImportFromTargets
    {
        /// <summary>
        /// Member ImportFromAsNames.
        /// </summary>
        public readonly PyImportFromAsNames ImportFromAsNames;

        /// <summary>
        /// Constant for node name.
        /// </summary>
        public new const string NodeName = "ImportFromAsNameSeq";

        /// <summary>
        /// Factory instance for current node type.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Unique serialization key for the current node type.
        /// </summary>
        private const long uniqueKey = 637782859909919724L;

        /// <summary>
        /// Constructor for non-error instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsNameSeq(
            PyImportFromAsNames importFromAsNames
            )
            : this(MemberValidation(importFromAsNames) ? importFromAsNames : default(Miberia.Python.AST.PyImportFromAsNames),
                  0)
        {
            
        }

        /// <summary>
        /// Validate members that don't accept null values are not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyImportFromAsNames importFromAsNames
        )
        {
            // Null is the only condition checked. An empty sequence passes.
            string nullParam = 
                null == importFromAsNames ? "ImportFromAsNames" : default(string);
            // ArgumentNullException is thrown on purpose, because builders catch exactly this
            // type.
            if (null != nullParam) 
                throw new System.ArgumentNullException(
                    nullParam, "PyImportFromAsNameSeq must not contain null members.");
            // The check runs inline in constructor chaining, before the base constructor.
            return true;
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq
        (
            PyImportFromAsNames importFromAsNames,
            int __filler
        )
            : base(0)
        {
            // This is the unvalidated path used by deserialization.
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Constructor for non-error instances with location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsNameSeq(
            PyImportFromAsNames importFromAsNames,
            ref LocationInfo locationInfo
            )
            : this(ref locationInfo,
                  MemberValidation(importFromAsNames) ? importFromAsNames : default(Miberia.Python.AST.PyImportFromAsNames))
        {
            
        }

        /// <summary>
        /// Protected constructor with location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq
        (
            ref LocationInfo locationInfo,
            PyImportFromAsNames importFromAsNames
        )
            : base(ref locationInfo, false)
        {
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Pseudo constructor for error instances with location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq
        (ref LocationInfo locationInfo,
        bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Pseudo constructor for error instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNameSeq(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNameSeq(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Constructor for singleton instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq(PlainAtom node)
            : base(node)
        {
            
        }

        /// <summary>
        /// Identifier for the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.ImportFromAsNameSeq; }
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
                // The child node fills slot 0 as a single node.
                case 0: return slot.Fill(ImportFromAsNames);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Count for non-singleton node slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // There is one slot, which must match GetSlot and WriteChildren.
            get { return 1; }
        }

        /// <summary>
        /// Factory for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyImportFromAsNameSeq, PyImportFromAsNameSeq.Builder> Factory
        {
            // The factory is created lazily without a lock, and duplicates are harmless.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Class instance copy method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyImportFromAsNameSeq Copy(
            Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> importFromAsNames = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // Unlike the other Copy methods, this one always copies the child through the child's
            // own Copy. A null argument keeps the child's list, and the same tracker source is
            // passed down.
            var copy = PyEmit.Instance.CreateImportFromAsNameSeq(
                ImportFromAsNames.Copy(importFromAsNames, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Replacer implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The child is rewritten through the replacer context before this node is rebuilt.
            return PyEmit.Instance.CreateImportFromAsNameSeq(
                ctx.Apply(ImportFromAsNames));
        }

        /// <summary>
        /// Factory class for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyImportFromAsNameSeq, PyImportFromAsNameSeq.Builder>
        {
            /// <summary>
            /// Create an error node instance.
            /// </summary>
            protected override PyImportFromAsNameSeq CreateErrorNode(
                ref LocationInfo location)
            {
                return new PyImportFromAsNameSeq(ref location);
            }

            /// <summary>
            /// Create an error node instance with text token instances.
            /// </summary>
            protected override PyImportFromAsNameSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromAsNameSeq(text);
            }

            /// <summary>
            /// Create a new <see cref="PyImportFromAsNameSeq.Builder"/> object.
            /// </summary>
            public override PyImportFromAsNameSeq.Builder CreateBuilder(
                PyImportFromAsNameSeq node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for first-order AST classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyImportFromAsNameSeq>
        {
            public override long Key
            {
                // This key identifies the type in serialized data. Changing it breaks existing
                // streams.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyImportFromAsNameSeq node, SerializerContext ctx)
            {
                // One child is written, and CreateObject reads back exactly one node.
                ctx.Write(node.ImportFromAsNames);
            }

            protected override PyImportFromAsNameSeq CreateObject(SerializerContext ctx)
            {
                // The filler constructor bypasses the null check while reading.
                var node = new PyImportFromAsNameSeq(
                    (PyImportFromAsNames)ctx.Read(),
                    0);
                return node;
            }
        }

        /// <summary>
        /// Build successor class for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsNameSeq>
        {
            private BaseBuilder.Member<PyImportFromAsNames> importFromAsNames;

            /// <summary>
            /// Constructor for the successor class.
            /// </summary>
            public Builder(PyImportFromAsNameSeq origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The origin is copied into the member value, but BuildImpl never uses Origin.
                    // Building always produces a new node instead of a tracked copy.
                    importFromAsNames.Value = origin.ImportFromAsNames;
                }
            }

            /// <summary>
            /// Identifier for the node type.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.ImportFromAsNameSeq; }
            }

            /// <summary>
            /// Member ImportFromAsNames
            /// </summary>
            public PyImportFromAsNames ImportFromAsNames
            {
                get { return importFromAsNames.Value; }
                // Null is always rejected here, even when there is an origin.
                set { importFromAsNames.SetValue(value ?? throw new System.ArgumentNullException("value", "ImportFromAsNames value can't be null."), this);}
            }

            /// <summary>
            /// Member ImportFromAsNames: Get builder.
            /// </summary>
            public TBuilder GetImportFromAsNamesBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyImportFromAsNames where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyImportFromAsNames, TNode, TBuilder>(factory, ref importFromAsNames);
            }

            /// <summary>
            /// Member ImportFromAsNames: Get builder.
            /// </summary>
            public PyImportFromAsNames.Builder GetImportFromAsNamesBuilder()
            {
                // This shorthand uses the child type's default factory.
                return GetImportFromAsNamesBuilder<PyImportFromAsNames, PyImportFromAsNames.Builder>(PyImportFromAsNames.Factory);
            }

            /// <summary>
            /// Member ImportFromAsNames: Set builder.
            /// </summary>
            public void SetImportFromAsNamesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyImportFromAsNames
            {
                importFromAsNames.SetBuilder(builder, this);
            }

            /// <summary>
            /// Member ImportFromAsNames: Get slot for direct modification.
            /// </summary>
            public MemberProxy<PyImportFromAsNames> GetImportFromAsNamesSlot()
            {
                return CreateMemberProxy<PyImportFromAsNameSeq.Builder, PyImportFromAsNames>(this, m => ref m.importFromAsNames);
            }

            /// <summary>
            /// Buildable class constructor.
            /// </summary>
            protected override PyImportFromAsNameSeq BuildImpl()
            {
                try
                {
                    // A nested builder, if set, takes priority over the stored value.
                    return PyEmit.Instance.ImportFromAsNameSeq(
                        importFromAsNames.Builder?.Build() ?? importFromAsNames.Value);
                }
                catch (ArgumentNullException cause)
                {
                    // A null child from the emitter becomes the builder's missing-member error.
                    throw GetMissingMemberException(cause);
                }
            }
        }
    }
}
