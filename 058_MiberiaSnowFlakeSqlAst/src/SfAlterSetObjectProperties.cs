/*
 * Represents an alter action made of a Set keyword followed by a sequence of name/expression
 * properties, and it can serve wherever an ISfAlterAction is expected, such as SfAlterSchema's
 * AlterAction. The validating constructors reject null members, while the overload with the
 * trailing filler skips the checks and is used by the Serializer. GetSlot, Replace and the
 * Serializer share the order Set, Properties. The nested Builder edits only the property sequence,
 * either as a whole value or through a lazily created SequenceBuilder, and BuildImpl prefers that
 * builder's result.
 */
using System.CodeDom.Compiler;
using Miberia.SnowFlake.Sql;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfAlterSetObjectProperties: SfCompound, ISfAlterAction
    {
        /// <summary>
        /// Keyword in slot 0; Copy always keeps it, and the Builder does not expose it.
        /// </summary>
        public readonly SqlKeyword Set;
        /// <summary>
        /// Properties in slot 1. The validating constructors reject null, but an empty sequence
        /// passes their checks.
        /// </summary>
        public readonly Sequence<SqlNameExprValue> Properties;

        public const string NodeName = "AlterSetObjectProperties";

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276724022638647L;

        #region NodeFactory
        /// <summary>
        /// Cached NodeFactory instance, created on first access by the Factory property.
        /// </summary>
        private static NodeFactory factory;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfAlterSetObjectProperties, Builder>
        {
            protected override SfAlterSetObjectProperties CreateErrorNode(ref LocationInfo location)
            {
                return new SfAlterSetObjectProperties(ref location);
            }

            protected override SfAlterSetObjectProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAlterSetObjectProperties(text);
            }

            public override Builder CreateBuilder(SfAlterSetObjectProperties node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Constructors


        /// <summary>
        /// Validating constructor: MemberValidation runs in the chained arguments and returns true,
        /// so set passes through unchanged, and the trailing 0 selects the unchecked overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterSetObjectProperties(
                SqlKeyword set,
                Sequence<SqlNameExprValue> properties)
            :this(
                MemberValidation(
                    set,
                    properties) ? set: null,
                properties,
                0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member; when both are null it reports
        /// "Set", because Set is checked first.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                SqlKeyword set,
                Sequence<SqlNameExprValue> properties)
        {
            string memberName =
                set == null? "Set":
                properties == null? "Properties":
                null;
            if (memberName != null)
                throw new System.ArgumentNullException(
                    memberName,
                    "SfAlterSetObjectProperties must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor that assigns both members as given; the int argument only
        /// distinguishes this overload from the validating one. The Serializer calls it directly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSetObjectProperties(
                SqlKeyword set,
                Sequence<SqlNameExprValue> properties,
                int __filler)
            :base(
                0)
        {
            this.Set = set;
            this.Properties = properties;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterSetObjectProperties(
                SqlKeyword set,
                Sequence<SqlNameExprValue> properties,
                ref LocationInfo locationInfo)
            :this(ref locationInfo,
                  MemberValidation(
                      set,
                      properties) ? set: null,
                  properties)
        {
        }

        /// <summary>
        /// Location-aware unchecked constructor; it passes false as the error flag because it
        /// builds a regular node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSetObjectProperties(
                ref LocationInfo locationInfo,
                SqlKeyword set,
                Sequence<SqlNameExprValue> properties)
            :base(ref locationInfo,
                  false)
        {
            this.Set = set;
            this.Properties = properties;
        }

        /// <summary>
        /// Sets only location and the error flag, leaving Set and Properties null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSetObjectProperties(
                ref LocationInfo locationInfo,
                bool isError)
            :base(
                 ref locationInfo,
                 isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterSetObjectProperties(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// Error node carrying only a location; it passes true as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterSetObjectProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterSetObjectProperties(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.AlterSetObjectProperties;
            }
        }

        /// <summary>
        /// Maps index 0 to Set and 1 to Properties; SlotCount must match the two cases, and any
        /// other index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(
			int index,
			ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    // The sequence fills the slot through its own Fill instead of slot.Fill.
                    return this.Properties.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfAlterSetObjectProperties, Builder> Factory
        {
            get
            {
                // Returns the shared NodeFactory, creating it on the first read.
                return factory ?? (
                    factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only Properties can be replaced. A null argument keeps the current sequence, so Copy
        /// cannot clear it, and Copy() with no arguments yields a new node with the same members,
        /// passed to TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAlterSetObjectProperties Copy(
                Sequence<SqlNameExprValue> properties = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateAlterSetObjectProperties(
                this.Set,
                properties ?? this.Properties);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #region Replace
        /// <summary>
        /// Applies the replacer context to both children, so Set can be substituted here even
        /// though Copy cannot change it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterSetObjectProperties(
                ctx.Apply(this.Set),
                ctx.Apply(this.Properties));
        }

        #endregion
        #region NodeSerializer
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfAlterSetObjectProperties>
        {
            public override long Key 
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Set, then the sequence, which serializes itself; CreateObject must read them
            /// in the same order.
            /// </summary>
            protected override void WriteChildren(SfAlterSetObjectProperties node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Set);
                node.Properties.Serialize(ctx);
            }

            /// <summary>
            /// Reads Set and then the sequence and calls the unchecked constructor through the
            /// trailing 0, so deserialized nodes are not null-checked.
            /// </summary>
            protected override SfAlterSetObjectProperties CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfAlterSetObjectProperties(
                    (SqlKeyword) ctx.Read(),
                    Sequence<SqlNameExprValue>.Read(ctx),  0);
            }
        }
        #endregion
        #region NodeBuilder
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfAlterSetObjectProperties>
        {
            #region constructors
            /// <summary>
            /// Seeds the plain field from the origin; the sequence builder stays unset until
            /// PropertiesBuilder is first read.
            /// </summary>
            public Builder(SfAlterSetObjectProperties origin = null)
                :base(origin)
            {
                if (origin != null)
                {
                    this.properties = origin.Properties;
                }
            }
            #endregion
            #region TypeId
            public override int TypeId => SfConstants.AlterSetObjectProperties;
            #endregion
            #region flattened

            #region properties member

            /// <summary>
            /// The assigned sequence; BuildImpl uses it only while no sequence builder exists.
            /// </summary>
            private Sequence<SqlNameExprValue> properties;

            /// <summary>
            /// Lazily created editor for the sequence; once it exists, BuildImpl uses its Build
            /// result even if no edits were made.
            /// </summary>
            private SequenceBuilder<SqlNameExprValue> propertiesBuilder;

            public SequenceBuilder<SqlNameExprValue> PropertiesBuilder 
            {
                get
                {
                    // Creates the sequence builder from the current properties on first access and
                    // returns the same one afterwards.
                    return this.propertiesBuilder ??
                        (this.propertiesBuilder = CreateSequenceBuilder(this.properties));
                }
            }

            public Sequence<SqlNameExprValue> Properties
            {
                get
                {
                    return this.properties;
                }
                // The setter does no null check. With an origin, a null value makes Copy fall back
                // to the origin's properties.
                set
                {
                    this.properties = value;
                    // Marks the builder as modified so the change is seen as an edit.
                    SetModified();
                    // Discards any existing sequence builder, so the next PropertiesBuilder access
                    // starts from the newly assigned sequence and earlier builder edits are lost.
                    this.propertiesBuilder = null;
                }
            }

            #endregion

            #endregion
            #region BuildImpl
            /// <summary>
            /// With an origin node, builds by copying it, so the origin's Set keyword survives.
            /// Without one, creates a fresh action through SfEmit.Instance.AlterSetObjectProperties
            /// from the properties and comments.
            /// </summary>
            protected override SfAlterSetObjectProperties BuildImpl()
			{
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.propertiesBuilder?.Build() ?? this.properties,
                        this.CopyTrackerToken);

                try
                {

                    // Any ArgumentNullException raised by this call, for example with properties
                    // never assigned, is caught below.
                    return SfEmit.Instance.AlterSetObjectProperties(
                        this.propertiesBuilder?.Build() ?? this.properties,
                        this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // Rethrows the exception that GetMissingMemberException builds from the caught
                    // one.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }
        #endregion
    }
}
