using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// <see cref="PyImportFromAsNames"/> node class.<br/>
    /// Corresponds to node type: "ImportFromAsNames".
    /// </summary>
    public class PyImportFromAsNames : PyCompound
    {
        /// <summary>
        /// Member ImportFromAsNames.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> ImportFromAsNames;

        /// <summary>
        /// Constant for node name.
        /// </summary>
        public new const string NodeName = "ImportFromAsNames";

        /// <summary>
        /// Factory instance for current node type.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Unique serialization key for the current node type.
        /// </summary>
        private const long uniqueKey = 637781933699543986L;

        /// <summary>
        /// Constructor for non-error instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsNames(
            Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> importFromAsNames
            )
            : this(MemberValidation(importFromAsNames) ? importFromAsNames : default(Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma>),
                  0)
        {
            
        }

        /// <summary>
        /// Validate members that don't accept null values are not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> importFromAsNames
        )
        {
            // The reported parameter name is NodeName, so a null sequence is reported as
            // "ImportFromAsNames".
            string nullParam = 
                null == importFromAsNames ? NodeName : default(string);
            // This throws ArgumentNullException, which BuildImpl converts into a missing-member
            // error.
            if (null != nullParam) 
                throw new System.ArgumentNullException(
                    nullParam, "PyImportFromAsNames must not contain null members.");
            // Returning true lets the check run inline while constructors chain.
            return true;
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNames
        (
            Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> importFromAsNames,
            int __filler
        )
            : base(0)
        {
            // This overload skips validation and is used by deserialization.
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Constructor for non-error instances with location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsNames(
            Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> importFromAsNames,
            ref LocationInfo locationInfo
            )
            : this(ref locationInfo,
                  MemberValidation(importFromAsNames) ? importFromAsNames : default(Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma>))
        {
            
        }

        /// <summary>
        /// Protected constructor with location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNames
        (
            ref LocationInfo locationInfo,
            Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> importFromAsNames
        )
            : base(ref locationInfo, false)
        {
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Pseudo constructor for error instances with location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNames
        (ref LocationInfo locationInfo,
        bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Pseudo constructor for error instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNames(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNames(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Constructor for singleton instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromAsNames(PlainAtom node)
            : base(node)
        {
            
        }

        /// <summary>
        /// Identifier for the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.ImportFromAsNames; }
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
                // The sequence fills slot 0 itself, including its elements and separators.
                case 0: return ImportFromAsNames.Fill(ref slot);
                default:
                    // Index 0 is the only slot.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Count for non-singleton node slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Factory for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyImportFromAsNames, PyImportFromAsNames.Builder> Factory
        {
            // The factory is created lazily and without a lock. Concurrent first calls may create
            // more than one, but the instances are interchangeable.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Class instance copy method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyImportFromAsNames Copy(
            Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName,Miberia.Python.AST.PyComma> importFromAsNames = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null argument keeps the current sequence, so Copy can replace the list but never
            // clear it.
            var copy = PyEmit.Instance.CreateImportFromAsNames(
                importFromAsNames ?? ImportFromAsNames);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Replacer implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the whole sequence, so items and commas are rewritten
            // together.
            return PyEmit.Instance.CreateImportFromAsNames(
                ctx.Apply(ImportFromAsNames));
        }

        /// <summary>
        /// Factory class for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyImportFromAsNames, PyImportFromAsNames.Builder>
        {
            /// <summary>
            /// Create an error node instance.
            /// </summary>
            protected override PyImportFromAsNames CreateErrorNode(
                ref LocationInfo location)
            {
                return new PyImportFromAsNames(ref location);
            }

            /// <summary>
            /// Create an error node instance with text token instances.
            /// </summary>
            protected override PyImportFromAsNames CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromAsNames(text);
            }

            /// <summary>
            /// Create a new <see cref="PyImportFromAsNames.Builder"/> object.
            /// </summary>
            public override PyImportFromAsNames.Builder CreateBuilder(
                PyImportFromAsNames node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for first-order AST classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyImportFromAsNames>
        {
            public override long Key
            {
                // This key identifies the type in serialized streams. If it changes, earlier data
                // breaks.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyImportFromAsNames node, SerializerContext ctx)
            {
                // Items and separators are written together with the sequence's own serializer.
                // CreateObject must read them back in the same form.
                node.ImportFromAsNames.Serialize<PyImportFromAsName,PyComma>(ctx);
            }

            protected override PyImportFromAsNames CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips the null check while reading.
                var node = new PyImportFromAsNames(
                    Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyImportFromAsName, Miberia.Python.AST.PyComma>.Read(ctx),
                    0);
                return node;
            }
        }

        /// <summary>
        /// Build successor class for the current node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsNames>
        {
            private Zenletia.Common.AST.Sequence<PyImportFromAsName,PyComma> importFromAsNames;

            private SequenceBuilder<PyImportFromAsName,PyComma> importFromAsNamesBuilder;

            /// <summary>
            /// Constructor for the successor class.
            /// </summary>
            public Builder(PyImportFromAsNames origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    importFromAsNames = origin.ImportFromAsNames;
                }
            }

            /// <summary>
            /// Identifier for the node type.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.ImportFromAsNames; }
            }

            /// <summary>
            /// Member ImportFromAsNames
            /// </summary>
            public SequenceBuilder<PyImportFromAsName,PyComma> ImportFromAsNamesBuilder
            {
                // The sequence builder is created lazily from the current sequence. If the
                // sequence is set later, this builder is discarded.
                get { return importFromAsNamesBuilder ?? (importFromAsNamesBuilder = CreateSequenceBuilder<PyImportFromAsName,PyComma>(importFromAsNames)); }
            }

            /// <summary>
            /// Member ImportFromAsNames
            /// </summary>
            public Zenletia.Common.AST.Sequence<PyImportFromAsName,Miberia.Python.AST.PyComma> ImportFromAsNames
            {
                get { return importFromAsNames; }
                set 
                { 
                    importFromAsNames = value;
                    SetModified();
                    // The cached builder is dropped so that BuildImpl does not prefer stale edits
                    // over the newly assigned sequence.
                    importFromAsNamesBuilder = null;
                }
            }

            /// <summary>
            /// Buildable class constructor.
            /// </summary>
            protected override PyImportFromAsNames BuildImpl()
            {
                // The pending builder takes priority over the plain value. When both are null,
                // Copy keeps the origin's sequence.
                if (Origin != null) return Origin.Copy(
                    importFromAsNamesBuilder?.Build() ?? importFromAsNames,
                    CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ImportFromAsNames(
                        importFromAsNamesBuilder?.Build() ?? importFromAsNames);
                }
                catch (ArgumentNullException cause)
                {
                    // The emitter's null error is converted into the builder's missing-member
                    // error.
                    throw GetMissingMemberException(cause);
                }
            }
        }
    }
}
