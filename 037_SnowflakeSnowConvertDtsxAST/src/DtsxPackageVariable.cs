/*
 * Models a package variable node of the Dtsx syntax tree as two ordered child lists: its
 * properties and its property expressions. ReadFrom turns the Dts-namespaced child elements of an
 * XML element into those lists through the shared emitter. WriteTo writes them back as child
 * elements of an element the caller has already opened. Nodes are immutable, so Copy, Replace and
 * the Builder each create a new node through the emitter, and the nested Serializer stores and
 * restores the two lists in a fixed order.
 */
namespace Snowflake.SnowConvert.Dtsx.AST
{
    using System;
    using System.Linq;
    using PlainAtom = Zenletia.Common.AST.PlainAtom;
    // Parent is: DtsxCompound
    public partial class DtsxPackageVariable : DtsxCompound
    {
        /// <summary>
        /// Null only in error nodes, whose constructors leave both lists unset; the validating
        /// constructors reject null here, but an empty list is allowed.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> Property;
        public readonly Zenletia.Common.AST.Sequence<DtsxPropertyExpression> PropertyExpression;
        /// <summary>
        /// Each matching child is parsed by its own type's ReadFrom in document order, so an
        /// element with no such children gives empty arrays, never null.
        /// </summary>
        public static DtsxPackageVariable ReadFrom(System.Xml.Linq.XElement element)=> DtsxEmit.Instance.PackageVariable(
        element.Elements(Utils.Dts + "Property").Select(DtsxPackageVariableProperty.ReadFrom).ToArray(), 
        element.Elements(Utils.Dts + "PropertyExpression").Select(DtsxPropertyExpression.ReadFrom).ToArray()
        );
        /// <summary>
        /// Writes only child elements, never a start or end tag for the variable itself, so the
        /// caller must open the enclosing element first; all properties come before all property
        /// expressions, the same order ReadFrom reads them.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            foreach (var item in Property)
            {
                writer.WriteStartElement("Property");
                item.WriteTo(writer);
                writer.WriteEndElement();
            }

            foreach (var item in PropertyExpression)
            {
                writer.WriteStartElement("PropertyExpression");
                item.WriteTo(writer);
                writer.WriteEndElement();
            }
        }
    }

    public partial class DtsxPackageVariable : DtsxCompound
    {
        public const string NodeName = "PackageVariable";
        private const long uniqueKey = 639276723910313070L;

        /// <summary>
        /// The call to MemberValidation sits inside the constructor initializer so the null check
        /// runs before the base constructor; the ternary always takes its first branch because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxPackageVariable(Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> property, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpression)
            : this(MemberValidation(property, propertyExpression) ? property : default, propertyExpression, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the null member; Builder.BuildImpl catches that
        /// exception type and turns it into a missing-member error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> property, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpression)
        {
            if (property == null)
                throw new ArgumentNullException("Property", "DtsxPackageVariable must not contain null members.");

            if (propertyExpression == null)
                throw new ArgumentNullException("PropertyExpression", "DtsxPackageVariable must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int only tells this unvalidated overload apart from the validating one with
        /// the same list parameters; the Serializer calls it, so deserialized nodes skip the null
        /// check.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariable(Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> property, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpression, int __filler)
            : base(0)
        {
            Property = property;
            PropertyExpression = propertyExpression;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxPackageVariable(Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> property, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpression, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(property, propertyExpression) ? property : default, propertyExpression)
        {
        }

        /// <summary>
        /// Location-aware counterpart of the constructor above; false marks a normal, non-error
        /// node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariable(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> property, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpression)
            : base(ref locationInfo, false)
        {
            Property = property;
            PropertyExpression = propertyExpression;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxPackageVariable(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a source location: the error flag is true and both lists stay null;
        /// NodeFactory builds error nodes through this and the text overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxPackageVariable(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariable(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.PackageVariable;

        /// <summary>
        /// Exposes children by position for generic tree walking: slot 0 is the property list and
        /// slot 1 the expression list, and SlotCount must stay equal to the number of cases here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return Property.Fill(ref slot);
                case 1: return PropertyExpression.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxPackageVariable>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must stay unique among
            /// serializers and unchanged for written data to read back.
            /// </summary>
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// The write order must match CreateObject, which reads the property list first and the
            /// expression list second.
            /// </summary>
            protected override void WriteChildren(DtsxPackageVariable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                Zenletia.Common.AST.SequenceExt.Serialize(node.Property, ctx);
                Zenletia.Common.AST.SequenceExt.Serialize(node.PropertyExpression, ctx);
            }

            protected override DtsxPackageVariable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new DtsxPackageVariable(Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty>.Read(ctx), Zenletia.Common.AST.Sequence<DtsxPropertyExpression>.Read(ctx), 0);
        }
    }

    public partial class DtsxPackageVariable : DtsxCompound
    {
        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxPackageVariable, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps this node's list, so Copy cannot set a list to null; for example
        /// Copy(propertyExpression: newList) keeps Property and swaps only the expressions. The new
        /// node is then passed to TrackCopy with the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DtsxPackageVariable Copy(Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> property = default, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpression = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = DtsxEmit.Instance.CreatePackageVariable((property ?? Property), (propertyExpression ?? PropertyExpression));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from both lists after the replacer context has been applied to each.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => DtsxEmit.Instance.CreatePackageVariable(ctx.Apply(Property), ctx.Apply(PropertyExpression));

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxPackageVariable, Builder>
        {
            protected override DtsxPackageVariable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                => new DtsxPackageVariable(ref location);

            protected override DtsxPackageVariable CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
                => new DtsxPackageVariable(text);

            public override Builder CreateBuilder(DtsxPackageVariable node)
                => new Builder(node);
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxPackageVariable>
        {
            /// <summary>
            /// Each list is held as a finished sequence, as a sequence builder, or both; when a
            /// builder exists, BuildImpl prefers its output over the plain field.
            /// </summary>
            private Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> property;
            private Zenletia.Common.AST.SequenceBuilder<DtsxPackageVariableProperty> propertyBuilder;
            private Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpression;
            private Zenletia.Common.AST.SequenceBuilder<DtsxPropertyExpression> propertyExpressionBuilder;
            public Builder(DtsxPackageVariable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.property = origin.Property;
                    this.propertyExpression = origin.PropertyExpression;
                }
            }

            public override int TypeId => DtsxConstants.PackageVariable;
            
            /// <summary>
            /// Created on first access from the current sequence, so edits made through it start
            /// from the origin's properties.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<DtsxPackageVariableProperty> PropertyBuilder => propertyBuilder ?? (propertyBuilder = CreateSequenceBuilder(property));

            public Zenletia.Common.AST.Sequence<DtsxPackageVariableProperty> Property
            {
                get => property;
                // Assigning a sequence drops any existing builder, so edits made earlier through
                // PropertyBuilder are discarded and BuildImpl uses this value.
                set
                {
                    property = value;
                    SetModified();
                    propertyBuilder = null;
                }
            }
            public Zenletia.Common.AST.SequenceBuilder<DtsxPropertyExpression> PropertyExpressionBuilder => propertyExpressionBuilder ?? (propertyExpressionBuilder = CreateSequenceBuilder(propertyExpression));

            public Zenletia.Common.AST.Sequence<DtsxPropertyExpression> PropertyExpression
            {
                get => propertyExpression;
                set
                {
                    propertyExpression = value;
                    SetModified();
                    propertyExpressionBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result goes through Copy, so a list still null falls back to the
            /// origin's list and the copy is tracked with this builder's token. Without one, the
            /// emitter builds a fresh node, and an ArgumentNullException raised while building is
            /// rethrown as a missing-member exception.
            /// </summary>
            protected override DtsxPackageVariable BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(propertyBuilder?.Build() ?? property, propertyExpressionBuilder?.Build() ?? propertyExpression, CopyTrackerToken);
                }

                try
                {
                    return DtsxEmit.Instance.PackageVariable((propertyBuilder?.Build() ?? property), (propertyExpressionBuilder?.Build() ?? propertyExpression));
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
