/*
 * Wraps one accept data-type option as a single-child syntax node. Validating constructors reject
 * a null child, error constructors leave it null, and the nested Serializer writes and reads that
 * one child. Copy, Replace and the Builder each make a new node through OrasEmit.Instance. Unlike
 * the text-based clause builders, this Builder keeps the child in a plain field and accepts null
 * once an origin is set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Immutable;

namespace Miberia.Ora.Script.Ast
{
    public class OrasDataTypeOption : OrasAcceptOption
    {
        // Members
        public readonly OrasAcceptDataTypeOption DataType;

        // Constants
        public const string NodeName = "DataTypeOption";

        // Factory
        private static NodeFactory factory;

        // Node Location
        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return OrasConstants.DataTypeOption; }
        }

        // Constructors
        [ExcludeFromCodeCoverage]
        internal OrasDataTypeOption(OrasAcceptDataTypeOption dataType)
            : this(MemberValidation(dataType) ? dataType : null, 0) { }

        /// <summary>
        /// Evaluated in the constructor chain before the base constructor. It returns true or
        /// throws, so the ternary always forwards dataType, and a null child throws
        /// ArgumentNullException naming "DataType".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasAcceptDataTypeOption dataType)
        {
            var argName = dataType == null ? "DataType"
                       : null;

            if (argName != null)
                throw new ArgumentNullException(argName, "OrasDataTypeOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation. CreateObject in the Serializer uses this path, and the int
        /// argument only distinguishes the signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasDataTypeOption(OrasAcceptDataTypeOption dataType, int __filler)
            : base(0)
        {
            DataType = dataType;
        }

        /// <summary>
        /// Validating constructor that also carries a location. It forwards with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasDataTypeOption(OrasAcceptDataTypeOption dataType, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataType) ? dataType : null) { }

        [ExcludeFromCodeCoverage]
        protected OrasDataTypeOption(ref LocationInfo locationInfo, OrasAcceptDataTypeOption dataType)
            : base(ref locationInfo, false)
        {
            DataType = dataType;
        }

        // IsError constructors
        [ExcludeFromCodeCoverage]
        protected OrasDataTypeOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node from raw atoms. DataType stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasDataTypeOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: isError true and no child set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasDataTypeOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        // Copy constructor
        [ExcludeFromCodeCoverage]
        protected OrasDataTypeOption(PlainAtom node)
            : base(node) { }

        // Node implementation
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The only slot is index 0. Index 1 or any other value throws, which matches SlotCount
            // of 1.
            if (index == 0) return slot.Fill(DataType);

            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        // Factory
        [ExcludeFromCodeCoverage]
        public static Factory<OrasDataTypeOption, Builder> Factory
        {
            // Creates the factory once on first use and keeps it in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<OrasDataTypeOption, Builder>
        {
            protected override OrasDataTypeOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasDataTypeOption(ref location);
            }

            protected override OrasDataTypeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasDataTypeOption(text);
            }

            public override Builder CreateBuilder(OrasDataTypeOption node)
            {
                return new Builder(node);
            }
        }

        // Copy
        [ExcludeFromCodeCoverage]
        public OrasDataTypeOption Copy(
            /* New */ OrasAcceptDataTypeOption dataType = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current DataType, so Copy() reproduces the node, and
            // Copy(x) swaps in x. The result is then registered with TrackCopy.
            var result = OrasEmit.Instance.CreateDataTypeOption((dataType == null ? DataType : dataType));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        // Substitution
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node from the child as transformed by the replacer context.
            return (OrasEmit.Instance.CreateDataTypeOption(
                (ctx.Apply(DataType))));
        }

        // Serializer
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<OrasDataTypeOption>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasDataTypeOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back in the same position.
                ctx.Write<OrasAcceptDataTypeOption>(node.DataType);
            }

            protected override OrasDataTypeOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Skips null validation, so a child read back as null does not throw here.
                return new OrasDataTypeOption(((OrasAcceptDataTypeOption)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Serializer Key for this node type. It differs from the keys of the other node classes
        /// shown.
        /// </summary>
        private const long uniqueKey = unchecked(639276724017946421L);

        /// <summary>
        /// Holds the child directly and calls SetModified on every assignment. There are no
        /// child-builder or slot-proxy accessors here, unlike the text-based builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasDataTypeOption>
        {
            // Members
            private OrasAcceptDataTypeOption dataType;

            // Builder constructor
            public Builder(OrasDataTypeOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the origin's child, so a build without edits passes the same value to
                    // Copy.
                    dataType = origin.DataType;
                }
            }

            // Accessors
            public OrasAcceptDataTypeOption DataType
            {
                get { return dataType; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, setting null
                    // is allowed. BuildImpl then calls Origin.Copy(null), which falls back to the
                    // origin's existing DataType instead of clearing it.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "DataType value can't be null.");
                    dataType = value;
                    SetModified();
                }
            }

            // Node Type
            public override int TypeId
            {
                get { return OrasConstants.DataTypeOption; }
            }

            // Build
            protected override OrasDataTypeOption BuildImpl()
            {
                // With an origin, the build copies it, using the possibly edited child and
                // tracking under CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(dataType, CopyTrackerToken);
                try
                {
                    // Only the child is passed to the emitter here; no Comments are forwarded. A
                    // resulting ArgumentNullException becomes a missing-member error.
                    return OrasEmit.Instance.DataTypeOption(dataType);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
