/*
 * Holds one "ForEachVariableMapping" element of a DTSX package as an immutable syntax-tree node
 * with five literal members, and converts it to and from XML. ReadFrom takes the element's
 * attributes from the Utils.Dts namespace, fills in an empty CreationName when that attribute is
 * absent, and passes all five to DtsxEmit.Instance. WriteTo emits the same five attributes in the
 * same namespace. Copy, Replace, the nested Serializer and the fluent Builder all rebuild nodes
 * from the members in one fixed order: CreationName, DTSID, ObjectName, ValueIndex, VariableName.
 * GetSlot, WriteChildren and CreateObject all depend on that order.
 */
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// A node counts as valid only when all five members are non-null. The constructors that take
    /// only a location, text or atom build error or placeholder nodes, and those leave every member
    /// null.
    /// </summary>
    public class DtsxForEachVariableMapping : DtsxCompound
    {
        /// <summary>
        /// Each of the five members holds the text of one attribute of the same name, wrapped as a
        /// DtsxLiteral. WriteTo reads these through Value.AsString().
        /// </summary>
        public readonly DtsxLiteral CreationName;
        public readonly DtsxLiteral DTSID;
        public readonly DtsxLiteral ObjectName;
        public readonly DtsxLiteral ValueIndex;
        public readonly DtsxLiteral VariableName;
        /// <summary>
        /// The local element name that WriteTo writes. ReadFrom does not check the name of the
        /// element it receives.
        /// </summary>
        public const string NodeName = "ForEachVariableMapping";
        /// <summary>
        /// Filled on the first read of the Factory property and reused after that.
        /// </summary>
        private static DtsxForEachVariableMapping.NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data. It must
        /// not change, or data already written will no longer map to this class.
        /// </summary>
        private const long uniqueKey = 639276723910266136;
        /// <summary>
        /// Reads attributes by namespace-qualified name, so an attribute with the right local name
        /// but outside the Utils.Dts namespace counts as absent. Only CreationName is optional. The
        /// other four throw InvalidOperationException, checked in field order, so an element that
        /// lacks both DTSID and VariableName reports DTSID.
        /// </summary>
        public static DtsxForEachVariableMapping ReadFrom(System.Xml.Linq.XElement element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            // XElement.Attribute returns null for a missing attribute, so the null-conditional
            // call skips the wrapping lambda and leaves _tmp_0 null.
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral _tmp_0 = element.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.Dts + "CreationName")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value));
            // The fallback makes a missing CreationName become an empty literal, so the node never
            // holds null here. WriteTo will later write CreationName="" for such an element.
            if (_tmp_0 is null)
            {
                _tmp_0 = Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString("");
            }
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName = _tmp_0;
            // The "??" throw runs only when the attribute is absent. A present but empty DTSID
            // attribute is accepted as an empty literal.
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral _tmp_1 = element.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.Dts + "DTSID")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new System.InvalidOperationException("DTSID attribute is required");
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID = _tmp_1;
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral _tmp_2 = element.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.Dts + "ObjectName")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new System.InvalidOperationException("ObjectName attribute is required");
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral objectName = _tmp_2;
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral _tmp_3 = element.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.Dts + "ValueIndex")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new System.InvalidOperationException("ValueIndex attribute is required");
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral valueIndex = _tmp_3;
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral _tmp_4 = element.Attribute(Snowflake.SnowConvert.Dtsx.AST.Utils.Dts + "VariableName")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new System.InvalidOperationException("VariableName attribute is required");
            Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral variableName = _tmp_4;
            // The member values go through DtsxEmit.Instance rather than a constructor, the same
            // route the Builder takes when it has no origin.
            return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.ForEachVariableMapping(creationName, dTSID, objectName, valueIndex, variableName);
        }
        /// <summary>
        /// Writes a single element with the five attributes in field order, each under the Dts
        /// namespace URI. Every member must be non-null, because each one is dereferenced without a
        /// check. On an error node built with no members, this throws NullReferenceException.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            if (writer == null)
            {
                throw new System.ArgumentNullException("writer");
            }
            // NodeName is written with no namespace, while the attributes are qualified with the
            // Dts namespace.
            writer.WriteStartElement(NodeName);
            // The XmlWriter chooses or reuses a prefix for the namespace URI. The output therefore
            // depends on the namespace declarations already in scope at the writer.
            writer.WriteAttributeString("CreationName", Snowflake.SnowConvert.Dtsx.AST.Utils.Dts.NamespaceName, this.CreationName.Value.AsString());
            writer.WriteAttributeString("DTSID", Snowflake.SnowConvert.Dtsx.AST.Utils.Dts.NamespaceName, this.DTSID.Value.AsString());
            writer.WriteAttributeString("ObjectName", Snowflake.SnowConvert.Dtsx.AST.Utils.Dts.NamespaceName, this.ObjectName.Value.AsString());
            writer.WriteAttributeString("ValueIndex", Snowflake.SnowConvert.Dtsx.AST.Utils.Dts.NamespaceName, this.ValueIndex.Value.AsString());
            writer.WriteAttributeString("VariableName", Snowflake.SnowConvert.Dtsx.AST.Utils.Dts.NamespaceName, this.VariableName.Value.AsString());
            writer.WriteEndElement();
        }
        /// <summary>
        /// Runs MemberValidation first, inside the chained constructor call, so a null member
        /// throws before any field is assigned. The validator returns true or throws, so the
        /// ternary always passes creationName through unchanged. The trailing default picks the
        /// protected overload that takes __filler.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal DtsxForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral objectName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral valueIndex, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral variableName) : 
        this(MemberValidation(creationName, dTSID, objectName, valueIndex, variableName) ? creationName : null, dTSID, objectName, valueIndex, variableName, default)
            {
        }
        /// <summary>
        /// Reports only the first null member, in field order. For example, with objectName and
        /// variableName both null, the exception names "ObjectName".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral objectName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral valueIndex, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral variableName)
        {
            // The chained conditional stops at the first null, which decides the parameter name
            // reported in the exception.
            var _tmp_0 = creationName is null ? "CreationName" : dTSID is null ? "DTSID" : objectName is null ? "ObjectName" : valueIndex is null ? "ValueIndex" : variableName is null ? "VariableName" : null;
            if (_tmp_0 != null)
            {
                throw new System.ArgumentNullException(_tmp_0, "DtsxForEachVariableMapping must not contain null members.");
            }
            // The return value exists only so that calls in constructor initializers can use it in
            // a ternary. It is never false.
            return true;
        }
        /// <summary>
        /// Assigns the members without validating them. The Serializer's CreateObject calls this
        /// overload directly with 0 for __filler, so nodes read back from serialized data skip the
        /// null check. __filler only tells this signature apart from the internal five-argument
        /// one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DtsxForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral objectName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral valueIndex, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral variableName, int __filler) : 
        base(0)
        {
            this.CreationName = creationName;
            this.DTSID = dTSID;
            this.ObjectName = objectName;
            this.ValueIndex = valueIndex;
            this.VariableName = variableName;
        }
        /// <summary>
        /// The same validate-then-chain pattern as the five-argument constructor, but it also
        /// carries source location information to the base through the ref parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal DtsxForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral objectName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral valueIndex, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral variableName, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
        this(ref locationInfo, MemberValidation(creationName, dTSID, objectName, valueIndex, variableName) ? creationName : null, dTSID, objectName, valueIndex, variableName)
            {
        }
        /// <summary>
        /// Passes isError false, marking a node built with location info and real members as not
        /// being an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DtsxForEachVariableMapping(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral objectName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral valueIndex, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral variableName) : 
        base(ref locationInfo, isError: false)
        {
            this.CreationName = creationName;
            this.DTSID = dTSID;
            this.ObjectName = objectName;
            this.ValueIndex = valueIndex;
            this.VariableName = variableName;
        }
        /// <summary>
        /// Sets no members, so a node built this way has all five left null, whatever isError is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DtsxForEachVariableMapping(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// The text-based error-node constructor that NodeFactory uses. All members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal DtsxForEachVariableMapping(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
        base(text)
        {
        }
        /// <summary>
        /// Always marks the node as an error (isError true) and leaves all members null.
        /// NodeFactory calls this for a location-only error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal DtsxForEachVariableMapping(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
        base(ref locationInfo, isError: true)
        {
        }
        /// <summary>
        /// Wraps an existing atom and assigns no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DtsxForEachVariableMapping(Zenletia.Common.AST.PlainAtom node) : 
        base(node)
        {
        }
        /// <summary>
        /// Must match the Builder's TypeId, which returns the same DtsxConstants entry. Change both
        /// together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return Snowflake.SnowConvert.Dtsx.AST.DtsxConstants.ForEachVariableMapping;
            }
        }
        /// <summary>
        /// The indices 0 to 4 follow field order and match SlotCount 5. Any other index throws
        /// ArgumentException. On an error node, slot.Fill receives null members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.CreationName);
                case 1:
                    return slot.Fill(this.DTSID);
                case 2:
                    return slot.Fill(this.ObjectName);
                case 3:
                    return slot.Fill(this.ValueIndex);
                case 4:
                    return slot.Fill(this.VariableName);
                default:
                    // Reached for any index outside 0 to 4, including negative ones.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        /// <summary>
        /// The NodeFactory is created on the first read and cached in the static field, so later
        /// reads return the same instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<DtsxForEachVariableMapping, DtsxForEachVariableMapping.Builder> Factory
        {
            get
            {
                return 
                factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null argument means "keep this node's member", so Copy cannot set a member to null.
        /// For example, Copy(variableName: v) returns a node with the original four members and v.
        /// The call goes through CreateForEachVariableMapping, not the validating constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public DtsxForEachVariableMapping Copy(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName = null, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID = null, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral objectName = null, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral valueIndex = null, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral variableName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each "??" falls back to the current member, so a call with no arguments copies all
            // five members as they are.
            var _tmp_0 = Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.CreateForEachVariableMapping(creationName ?? this.CreationName, dTSID ?? this.DTSID, objectName ?? this.ObjectName, valueIndex ?? this.ValueIndex, variableName ?? this.VariableName);
            // Records the new node against this one through the token source, when one is given.
            this.TrackCopy(_tmp_0, trackerTokenSource);
            return _tmp_0;
        }
        /// <summary>
        /// Gives the replacer context each member, in field order, and builds a new node from the
        /// five results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.CreateForEachVariableMapping(ctx.Apply<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this.CreationName), ctx.Apply<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this.DTSID), ctx.Apply<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this.ObjectName), ctx.Apply<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this.ValueIndex), ctx.Apply<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this.VariableName));
        }
        /// <summary>
        /// Gives the Factory property error-node creation and builder creation for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxForEachVariableMapping, DtsxForEachVariableMapping.Builder>
        {
            /// <summary>
            /// Creates a node that marks an error at the given location, with all members null.
            /// </summary>
            protected override DtsxForEachVariableMapping CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new DtsxForEachVariableMapping(ref location);
            }
            protected override DtsxForEachVariableMapping CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new DtsxForEachVariableMapping(text);
            }
            public override DtsxForEachVariableMapping.Builder CreateBuilder(DtsxForEachVariableMapping node)
            {
                return new DtsxForEachVariableMapping.Builder(node);
            }
        }

        /// <summary>
        /// The ExportAttribute registers this class as an ISerializerDelegate, so the serializer
        /// can find it by composition through Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping>
        {
            /// <summary>
            /// Returns uniqueKey, which ties the serialized data to this node type.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the members in field order. CreateObject reads them back in that same order,
            /// so a change to one sequence must also be made in the other.
            /// </summary>
            protected override void WriteChildren(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(node.CreationName);
                ctx.Write<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(node.DTSID);
                ctx.Write<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(node.ObjectName);
                ctx.Write<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(node.ValueIndex);
                ctx.Write<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(node.VariableName);
            }

            /// <summary>
            /// Casts the five reads in turn to DtsxLiteral and passes them, in WriteChildren order,
            /// to the __filler constructor. The final 0 selects that overload, which does not
            /// validate.
            /// </summary>
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return
                new Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping((Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral) ctx.Read(), (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral) ctx.Read(), (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral) ctx.Read(), (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral) ctx.Read(), (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral) ctx.Read(), 0);
            }

        }
        /// <summary>
        ///  Provides access to the <see cref="Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping"/> node's members using a fluent API.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping>
        {
            /// <summary>
            /// Each Member slot holds either a set value or a nested builder for that member.
            /// Before any value is set, it holds neither.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> creationName;
            Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> dTSID;
            Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> objectName;
            Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> valueIndex;
            Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> variableName;
            /// <summary>
            /// With an origin, the builder starts from the origin's five members. Without one, all
            /// members start unset, and BuildImpl then builds through DtsxEmit.
            /// </summary>
            public Builder(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.creationName.Value = origin.CreationName;
                    this.dTSID.Value = origin.DTSID;
                    this.objectName.Value = origin.ObjectName;
                    this.valueIndex.Value = origin.ValueIndex;
                    this.variableName.Value = origin.VariableName;
                }
            }
            /// <summary>
            /// Matches the node's AstType so the builder and the node report the same type.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return DtsxConstants.ForEachVariableMapping;
                }
            }
            /// <summary>
            /// Reading returns the stored value. Setting rejects null with ArgumentNullException,
            /// which names "value", before the slot is changed.
            /// </summary>
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral CreationName
            {
                get
                {
                    return creationName.Value;
                }
                set
                {
                    // SetValue receives this builder, which the base builder machinery uses to
                    // associate the change with its owner.
                    creationName.SetValue(value ?? throw new System.ArgumentNullException("value", "CreationName value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder for the CreationName member, made through the given factory and
            /// bound by ref to the creationName slot. The same pattern is repeated for the other
            /// four members.
            /// </summary>
            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, TNode, TBuilder>(factory, ref this.creationName);
            }

            /// <summary>
            /// Stores a nested builder in the slot in place of a fixed value. That builder produces
            /// the member's value when this builder builds.
            /// </summary>
            public void SetCreationNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.creationName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives indirect access to the creationName slot through a ref-returning accessor.
            /// Callers can then read or replace the member without knowing which field holds it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetCreationNameSlot()
            {
                // The lambda returns the field by ref, so the proxy works on this builder's own
                // slot and not on a copy of it.
                Zenletia.Common.AST.BaseBuilder.MemberAccessor<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder> _tmp_0 = builder => ref builder.creationName;
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, _tmp_0);
            }

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral DTSID
            {
                get
                {
                    return dTSID.Value;
                }
                set
                {
                    dTSID.SetValue(value ?? throw new System.ArgumentNullException("value", "DTSID value can't be null."), this);
                }
            }

            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, TNode, TBuilder>(factory, ref this.dTSID);
            }

            public void SetDTSIDBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.dTSID.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDTSIDSlot()
            {
                Zenletia.Common.AST.BaseBuilder.MemberAccessor<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder> _tmp_0 = builder => ref builder.dTSID;
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, _tmp_0);
            }

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ObjectName
            {
                get
                {
                    return objectName.Value;
                }
                set
                {
                    objectName.SetValue(value ?? throw new System.ArgumentNullException("value", "ObjectName value can't be null."), this);
                }
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, TNode, TBuilder>(factory, ref this.objectName);
            }

            public void SetObjectNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.objectName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetObjectNameSlot()
            {
                Zenletia.Common.AST.BaseBuilder.MemberAccessor<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder> _tmp_0 = builder => ref builder.objectName;
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, _tmp_0);
            }

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ValueIndex
            {
                get
                {
                    return valueIndex.Value;
                }
                set
                {
                    valueIndex.SetValue(value ?? throw new System.ArgumentNullException("value", "ValueIndex value can't be null."), this);
                }
            }

            public TBuilder GetValueIndexBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, TNode, TBuilder>(factory, ref this.valueIndex);
            }

            public void SetValueIndexBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.valueIndex.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetValueIndexSlot()
            {
                Zenletia.Common.AST.BaseBuilder.MemberAccessor<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder> _tmp_0 = builder => ref builder.valueIndex;
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, _tmp_0);
            }

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral VariableName
            {
                get
                {
                    return variableName.Value;
                }
                set
                {
                    variableName.SetValue(value ?? throw new System.ArgumentNullException("value", "VariableName value can't be null."), this);
                }
            }

            public TBuilder GetVariableNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, TNode, TBuilder>(factory, ref this.variableName);
            }

            public void SetVariableNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.variableName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetVariableNameSlot()
            {
                Zenletia.Common.AST.BaseBuilder.MemberAccessor<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral, Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder> _tmp_0 = builder => ref builder.variableName;
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, _tmp_0);
            }


            /// <summary>
            /// With an origin, it copies that node. Any member GetValue returns as null falls back
            /// to the origin's value through Copy's "??", so only the members that were set change.
            /// Without an origin, all five values go to DtsxEmit.
            /// </summary>
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Passes the builder's CopyTrackerToken so the new node is tracked as a copy
                    // of the origin.
                    return this.Origin.Copy(creationName.GetValue(), dTSID.GetValue(), objectName.GetValue(), valueIndex.GetValue(), variableName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // No origin value is available to fill in gaps here, so the values read from
                    // the five slots are used as they are.
                    return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.ForEachVariableMapping(creationName.GetValue(), dTSID.GetValue(), objectName.GetValue(), valueIndex.GetValue(), variableName.GetValue());
                }
                catch (System.ArgumentNullException _tmp_0)
                {
                    // Any ArgumentNullException from building is rethrown as the exception
                    // GetMissingMemberException produces from it.
                    throw GetMissingMemberException(_tmp_0);
                }
            }
        }
    }
}
