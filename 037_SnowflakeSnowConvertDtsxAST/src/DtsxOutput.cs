/*
 * Models one "output" element of a DTSX data-flow component as an immutable syntax-tree node, and
 * converts it to and from XML, the binary serializer and a mutable builder. ReadFrom turns the
 * element's attributes into literals and its child elements into nested nodes, then hands all
 * sixteen values to DtsxEmit.Instance.Output. WriteTo walks the same members back out as XML.
 * GetSlot, Replace, Serializer and Builder all handle the members in one fixed order: RefId,
 * twelve attribute literals, then Properties, OutputColumns and ExternalMetadataColumns. Any
 * member added or moved must change at every one of these places together, or slot indexes and
 * serialized streams stop lining up.
 */
#pragma warning disable 1591

#pragma warning disable 1591

using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST {
    
    
    /// <summary>
    /// RefId is the only required member and holds a plain reference. The other fifteen are Option
    /// wrappers, and their HasValue tells whether the source had that attribute or child element.
    /// All fields are readonly and set only in the constructors, so a change is made by building a
    /// new node through Copy, Replace or Builder.
    /// </summary>
    public class DtsxOutput : DtsxCompound {
        
        /// <summary>RefId : DtsxLiteral (Required)</summary>
        public readonly DtsxLiteral RefId;
        /// <summary>Name : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> Name;
        /// <summary>Description : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> Description;
        /// <summary>HasSideEffects : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> HasSideEffects;
        /// <summary>Dangling : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> Dangling;
        /// <summary>ErrorOrTruncationOperation : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> ErrorOrTruncationOperation;
        /// <summary>ErrorRowDisposition : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> ErrorRowDisposition;
        /// <summary>TruncationRowDisposition : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> TruncationRowDisposition;
        /// <summary>ExclusionGroup : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> ExclusionGroup;
        /// <summary>SynchronousInputId : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> SynchronousInputId;
        /// <summary>DeleteOutputOnPathDetached : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> DeleteOutputOnPathDetached;
        /// <summary>IsErrorOut : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> IsErrorOut;
        /// <summary>IsSorted : DtsxLiteral? (Optional)</summary>
        public readonly Option<DtsxLiteral> IsSorted;
        /// <summary>Properties : DtsxOutputProperties? (Optional)</summary>
        public readonly Option<DtsxOutputProperties> Properties;
        /// <summary>OutputColumns : DtsxOutputColumns? (Optional)</summary>
        public readonly Option<DtsxOutputColumns> OutputColumns;
        /// <summary>ExternalMetadataColumns : DtsxMetadataColumns? (Optional)</summary>
        public readonly Option<DtsxMetadataColumns> ExternalMetadataColumns;
        
        public const string NodeName = "Output";
        
        /// <summary>
        /// Cache behind the Factory property; it stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as Serializer.Key, which ties serialized records to this node type.
        /// </summary>
        private const long uniqueKey = 639276723910294664L;
        
        /// <summary>
        /// Builds a node from an already-located XElement. Optional members become null when their
        /// attribute or child element is absent. The embedded SQL parser is not used here and is
        /// only passed on to the three nested ReadFrom calls. The node itself is created by
        /// DtsxEmit.Instance.Output rather than by a constructor.
        /// </summary>
        public static DtsxOutput ReadFrom(System.Xml.Linq.XElement element, SnowFlake.Common.Script.Ast.IScriptParser embeddedSqlParser) {
            // RefId can never be absent from the result. If the element has a "refId" attribute,
            // its text becomes the literal; otherwise Utils.CreateCompatibilityRefIdUsingId
            // derives one from the element. Attribute(...) is called twice, but both calls return
            // the same attribute.
            DtsxLiteral refId = (element.Attribute("refId") != null) ? element.Attribute("refId").Let(a => DtsxEmit.Instance.LiteralString(a.Value)) : Utils.CreateCompatibilityRefIdUsingId(element);
            // An absent attribute short-circuits the null-conditional to null, so Let never runs.
            // A present but empty attribute, name="", still produces a literal, so the two cases
            // stay distinct.
            DtsxLiteral name = element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral description = element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral hasSideEffects = element.Attribute("hasSideEffects")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral dangling = element.Attribute("dangling")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral errorOrTruncationOperation = element.Attribute("errorOrTruncationOperation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral errorRowDisposition = element.Attribute("errorRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral truncationRowDisposition = element.Attribute("truncationRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral exclusionGroup = element.Attribute("exclusionGroup")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral synchronousInputId = element.Attribute("synchronousInputId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral deleteOutputOnPathDetached = element.Attribute("deleteOutputOnPathDetached")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral isErrorOut = element.Attribute("isErrorOut")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral isSorted = element.Attribute("isSorted")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // XElement.Element returns only the first child with that name, so a repeated
            // "properties" child beyond the first is not read. The same holds for the next two
            // lines.
            DtsxOutputProperties properties = element.Element("properties")?.Let(e => DtsxOutputProperties.ReadFrom(e, embeddedSqlParser));
            DtsxOutputColumns outputColumns = element.Element("outputColumns")?.Let(e => DtsxOutputColumns.ReadFrom(e, embeddedSqlParser));
            DtsxMetadataColumns externalMetadataColumns = element.Element("externalMetadataColumns")?.Let(e => DtsxMetadataColumns.ReadFrom(e, embeddedSqlParser));
            // The argument order here must match the node's member order. Every argument after
            // refId is nullable at this point.
            return DtsxEmit.Instance.Output(refId, name, description, hasSideEffects, dangling, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, exclusionGroup, synchronousInputId, deleteOutputOnPathDetached, isErrorOut, isSorted, properties, outputColumns, externalMetadataColumns);
        }
        
        /// <summary>
        /// Writes the node back as an "output" element. The order is RefId, then the present
        /// optional attributes, then the child elements. XmlWriter requires every attribute of an
        /// element to be written before any child content, so the three child WriteTo calls must
        /// stay after the last WriteAttributeString call.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("output");
            // Written unconditionally because RefId is required. A node made by one of the
            // error-node constructors never assigns RefId, so this line expects a node built with
            // real members.
            writer.WriteAttributeString("refId", this.RefId.Value.AsString());
            if (this.Name.HasValue) {
                // The first Value unwraps the Option and the second is the literal's own Value,
                // which AsString turns into the attribute text. Absent members produce no
                // attribute at all, rather than an empty one.
                writer.WriteAttributeString("name", this.Name.Value.Value.AsString());
            }
            if (this.Description.HasValue) {
                writer.WriteAttributeString("description", this.Description.Value.Value.AsString());
            }
            if (this.HasSideEffects.HasValue) {
                writer.WriteAttributeString("hasSideEffects", this.HasSideEffects.Value.Value.AsString());
            }
            if (this.Dangling.HasValue) {
                writer.WriteAttributeString("dangling", this.Dangling.Value.Value.AsString());
            }
            if (this.ErrorOrTruncationOperation.HasValue) {
                writer.WriteAttributeString("errorOrTruncationOperation", this.ErrorOrTruncationOperation.Value.Value.AsString());
            }
            if (this.ErrorRowDisposition.HasValue) {
                writer.WriteAttributeString("errorRowDisposition", this.ErrorRowDisposition.Value.Value.AsString());
            }
            if (this.TruncationRowDisposition.HasValue) {
                writer.WriteAttributeString("truncationRowDisposition", this.TruncationRowDisposition.Value.Value.AsString());
            }
            if (this.ExclusionGroup.HasValue) {
                writer.WriteAttributeString("exclusionGroup", this.ExclusionGroup.Value.Value.AsString());
            }
            if (this.SynchronousInputId.HasValue) {
                writer.WriteAttributeString("synchronousInputId", this.SynchronousInputId.Value.Value.AsString());
            }
            if (this.DeleteOutputOnPathDetached.HasValue) {
                writer.WriteAttributeString("deleteOutputOnPathDetached", this.DeleteOutputOnPathDetached.Value.Value.AsString());
            }
            if (this.IsErrorOut.HasValue) {
                writer.WriteAttributeString("isErrorOut", this.IsErrorOut.Value.Value.AsString());
            }
            if (this.IsSorted.HasValue) {
                writer.WriteAttributeString("isSorted", this.IsSorted.Value.Value.AsString());
            }
            // Each child node writes its own element inside this one. Their order here fixes their
            // order in the emitted XML.
            if (this.Properties.HasValue) {
                this.Properties.Value.WriteTo(writer);
            }
            if (this.OutputColumns.HasValue) {
                this.OutputColumns.Value.WriteTo(writer);
            }
            if (this.ExternalMetadataColumns.HasValue) {
                this.ExternalMetadataColumns.Value.WriteTo(writer);
            }
            // Closes the "output" element opened at the start of WriteTo. It must run after all
            // children so that they are nested inside it.
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Validating constructor. MemberValidation runs inside the this(...) initializer, so a
        /// null refId throws before the base constructor or any field assignment. The ternary
        /// always yields refId, because MemberValidation returns true or throws. The trailing 0
        /// picks the protected overload, whose extra int parameter exists only to give it a
        /// different signature from this one.
        /// </summary>
        internal DtsxOutput(
                    DtsxLiteral refId, 
                    Option<DtsxLiteral> name, 
                    Option<DtsxLiteral> description, 
                    Option<DtsxLiteral> hasSideEffects, 
                    Option<DtsxLiteral> dangling, 
                    Option<DtsxLiteral> errorOrTruncationOperation, 
                    Option<DtsxLiteral> errorRowDisposition, 
                    Option<DtsxLiteral> truncationRowDisposition, 
                    Option<DtsxLiteral> exclusionGroup, 
                    Option<DtsxLiteral> synchronousInputId, 
                    Option<DtsxLiteral> deleteOutputOnPathDetached, 
                    Option<DtsxLiteral> isErrorOut, 
                    Option<DtsxLiteral> isSorted, 
                    Option<DtsxOutputProperties> properties, 
                    Option<DtsxOutputColumns> outputColumns, 
                    Option<DtsxMetadataColumns> externalMetadataColumns) : 
                this((MemberValidation(refId) ? refId : null), name, description, hasSideEffects, dangling, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, exclusionGroup, synchronousInputId, deleteOutputOnPathDetached, isErrorOut, isSorted, properties, outputColumns, externalMetadataColumns, 0) {
        }
        
        /// <summary>
        /// Checks only RefId. The optional members are Option values, and an empty one is a valid
        /// state. The exception names "RefId" as its parameter, so callers can tell which member
        /// was missing.
        /// </summary>
        private static bool MemberValidation(DtsxLiteral refId) {
            if ((refId == null)) {
                throw new System.ArgumentNullException("RefId", "DtsxOutput must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the sixteen members without validation and calls base(0). The Serializer reaches
        /// this constructor directly by passing 0, so a deserialized node skips the RefId null
        /// check.
        /// </summary>
        protected DtsxOutput(
                    DtsxLiteral refId, 
                    Option<DtsxLiteral> name, 
                    Option<DtsxLiteral> description, 
                    Option<DtsxLiteral> hasSideEffects, 
                    Option<DtsxLiteral> dangling, 
                    Option<DtsxLiteral> errorOrTruncationOperation, 
                    Option<DtsxLiteral> errorRowDisposition, 
                    Option<DtsxLiteral> truncationRowDisposition, 
                    Option<DtsxLiteral> exclusionGroup, 
                    Option<DtsxLiteral> synchronousInputId, 
                    Option<DtsxLiteral> deleteOutputOnPathDetached, 
                    Option<DtsxLiteral> isErrorOut, 
                    Option<DtsxLiteral> isSorted, 
                    Option<DtsxOutputProperties> properties, 
                    Option<DtsxOutputColumns> outputColumns, 
                    Option<DtsxMetadataColumns> externalMetadataColumns, 
                    int __filler) : 
                base(0) {
            this.RefId = refId;
            this.Name = name;
            this.Description = description;
            this.HasSideEffects = hasSideEffects;
            this.Dangling = dangling;
            this.ErrorOrTruncationOperation = errorOrTruncationOperation;
            this.ErrorRowDisposition = errorRowDisposition;
            this.TruncationRowDisposition = truncationRowDisposition;
            this.ExclusionGroup = exclusionGroup;
            this.SynchronousInputId = synchronousInputId;
            this.DeleteOutputOnPathDetached = deleteOutputOnPathDetached;
            this.IsErrorOut = isErrorOut;
            this.IsSorted = isSorted;
            this.Properties = properties;
            this.OutputColumns = outputColumns;
            this.ExternalMetadataColumns = externalMetadataColumns;
        }
        
        /// <summary>
        /// Same as the validating constructor above, plus a source location. refId is checked
        /// before the location-aware protected constructor receives it; locationInfo comes first
        /// there.
        /// </summary>
        internal DtsxOutput(
                    DtsxLiteral refId, 
                    Option<DtsxLiteral> name, 
                    Option<DtsxLiteral> description, 
                    Option<DtsxLiteral> hasSideEffects, 
                    Option<DtsxLiteral> dangling, 
                    Option<DtsxLiteral> errorOrTruncationOperation, 
                    Option<DtsxLiteral> errorRowDisposition, 
                    Option<DtsxLiteral> truncationRowDisposition, 
                    Option<DtsxLiteral> exclusionGroup, 
                    Option<DtsxLiteral> synchronousInputId, 
                    Option<DtsxLiteral> deleteOutputOnPathDetached, 
                    Option<DtsxLiteral> isErrorOut, 
                    Option<DtsxLiteral> isSorted, 
                    Option<DtsxOutputProperties> properties, 
                    Option<DtsxOutputColumns> outputColumns, 
                    Option<DtsxMetadataColumns> externalMetadataColumns, 
                    ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(refId) ? refId : null), name, description, hasSideEffects, dangling, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, exclusionGroup, synchronousInputId, deleteOutputOnPathDetached, isErrorOut, isSorted, properties, outputColumns, externalMetadataColumns) {
        }
        
        /// <summary>
        /// Unvalidated constructor with a source location. It passes false to the base constructor,
        /// the flag named isError in the next constructor, so it builds an ordinary node.
        /// </summary>
        protected DtsxOutput(
                    ref Zenletia.Common.AST.LocationInfo locationInfo, 
                    DtsxLiteral refId, 
                    Option<DtsxLiteral> name, 
                    Option<DtsxLiteral> description, 
                    Option<DtsxLiteral> hasSideEffects, 
                    Option<DtsxLiteral> dangling, 
                    Option<DtsxLiteral> errorOrTruncationOperation, 
                    Option<DtsxLiteral> errorRowDisposition, 
                    Option<DtsxLiteral> truncationRowDisposition, 
                    Option<DtsxLiteral> exclusionGroup, 
                    Option<DtsxLiteral> synchronousInputId, 
                    Option<DtsxLiteral> deleteOutputOnPathDetached, 
                    Option<DtsxLiteral> isErrorOut, 
                    Option<DtsxLiteral> isSorted, 
                    Option<DtsxOutputProperties> properties, 
                    Option<DtsxOutputColumns> outputColumns, 
                    Option<DtsxMetadataColumns> externalMetadataColumns) : 
                base(ref locationInfo, false) {
            this.RefId = refId;
            this.Name = name;
            this.Description = description;
            this.HasSideEffects = hasSideEffects;
            this.Dangling = dangling;
            this.ErrorOrTruncationOperation = errorOrTruncationOperation;
            this.ErrorRowDisposition = errorRowDisposition;
            this.TruncationRowDisposition = truncationRowDisposition;
            this.ExclusionGroup = exclusionGroup;
            this.SynchronousInputId = synchronousInputId;
            this.DeleteOutputOnPathDetached = deleteOutputOnPathDetached;
            this.IsErrorOut = isErrorOut;
            this.IsSorted = isSorted;
            this.Properties = properties;
            this.OutputColumns = outputColumns;
            this.ExternalMetadataColumns = externalMetadataColumns;
        }
        
        /// <summary>
        /// Passes the caller's isError flag straight to the base and assigns no members. RefId
        /// stays null and each Option keeps its default.
        /// </summary>
        protected DtsxOutput(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Builds a node from raw text. NodeFactory.CreateErrorNode uses it, and no members are
        /// assigned.
        /// </summary>
        protected internal DtsxOutput(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Sets the base error flag to true for the given location. NodeFactory.CreateErrorNode
        /// uses it when a node could not be formed, and no members are assigned.
        /// </summary>
        protected internal DtsxOutput(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        /// <summary>
        /// Wraps a single PlainAtom and assigns no members.
        /// </summary>
        protected DtsxOutput(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }
        
        /// <summary>
        /// Same constant as Builder.TypeId, so a node and its builder report one type.
        /// </summary>
        protected override int AstType {
            get {
                return DtsxConstants.Output;
            }
        }
        
        /// <summary>
        /// Exposes the members by position in declaration order: 0 is RefId, 1 to 12 the attribute
        /// literals, 13 Properties, 14 OutputColumns, 15 ExternalMetadataColumns. For example,
        /// index 14 fills the slot from OutputColumns. RefId goes through slot.Fill directly; the
        /// optional members fill through their Option, which decides what an empty value puts into
        /// the slot.
        /// </summary>
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.RefId);
                case 1:
                    return this.Name.Fill(ref slot);
                case 2:
                    return this.Description.Fill(ref slot);
                case 3:
                    return this.HasSideEffects.Fill(ref slot);
                case 4:
                    return this.Dangling.Fill(ref slot);
                case 5:
                    return this.ErrorOrTruncationOperation.Fill(ref slot);
                case 6:
                    return this.ErrorRowDisposition.Fill(ref slot);
                case 7:
                    return this.TruncationRowDisposition.Fill(ref slot);
                case 8:
                    return this.ExclusionGroup.Fill(ref slot);
                case 9:
                    return this.SynchronousInputId.Fill(ref slot);
                case 10:
                    return this.DeleteOutputOnPathDetached.Fill(ref slot);
                case 11:
                    return this.IsErrorOut.Fill(ref slot);
                case 12:
                    return this.IsSorted.Fill(ref slot);
                case 13:
                    return this.Properties.Fill(ref slot);
                case 14:
                    return this.OutputColumns.Fill(ref slot);
                case 15:
                    return this.ExternalMetadataColumns.Fill(ref slot);
            }
            // Reached for any index outside 0 to 15, for example 16 or -1.
            throw new System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must equal the number of cases in GetSlot; callers walking 0 to SlotCount-1 would
        /// otherwise hit the exception or miss members.
        /// </summary>
        protected override int SlotCount {
            get {
                return 16;
            }
        }
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached one afterwards.
        /// </summary>
        public static Zenletia.Common.AST.Factory<DtsxOutput, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Returns a new node in which every argument left null keeps this node's value. A null
        /// refId always falls back to this.RefId, so Copy cannot clear it. The optional parameters
        /// are nullable Options, so a supplied empty Option counts as given. For example,
        /// Copy(name: an Option with no value) yields a node with no Name, while Copy() keeps Name
        /// as it is. The result comes from DtsxEmit.Instance.CreateOutput, not from a constructor
        /// here.
        /// </summary>
        public DtsxOutput Copy(DtsxLiteral refId = null, Option<DtsxLiteral>? name = null, Option<DtsxLiteral>? description = null, Option<DtsxLiteral>? hasSideEffects = null, Option<DtsxLiteral>? dangling = null, Option<DtsxLiteral>? errorOrTruncationOperation = null, Option<DtsxLiteral>? errorRowDisposition = null, Option<DtsxLiteral>? truncationRowDisposition = null, Option<DtsxLiteral>? exclusionGroup = null, Option<DtsxLiteral>? synchronousInputId = null, Option<DtsxLiteral>? deleteOutputOnPathDetached = null, Option<DtsxLiteral>? isErrorOut = null, Option<DtsxLiteral>? isSorted = null, Option<DtsxOutputProperties>? properties = null, Option<DtsxOutputColumns>? outputColumns = null, Option<DtsxMetadataColumns>? externalMetadataColumns = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            DtsxOutput result = DtsxEmit.Instance.CreateOutput((refId ?? this.RefId), (name.HasValue ? name.Value : this.Name), (description.HasValue ? description.Value : this.Description), (hasSideEffects.HasValue ? hasSideEffects.Value : this.HasSideEffects), (dangling.HasValue ? dangling.Value : this.Dangling), (errorOrTruncationOperation.HasValue ? errorOrTruncationOperation.Value : this.ErrorOrTruncationOperation), (errorRowDisposition.HasValue ? errorRowDisposition.Value : this.ErrorRowDisposition), (truncationRowDisposition.HasValue ? truncationRowDisposition.Value : this.TruncationRowDisposition), (exclusionGroup.HasValue ? exclusionGroup.Value : this.ExclusionGroup), (synchronousInputId.HasValue ? synchronousInputId.Value : this.SynchronousInputId), (deleteOutputOnPathDetached.HasValue ? deleteOutputOnPathDetached.Value : this.DeleteOutputOnPathDetached), (isErrorOut.HasValue ? isErrorOut.Value : this.IsErrorOut), (isSorted.HasValue ? isSorted.Value : this.IsSorted), (properties.HasValue ? properties.Value : this.Properties), (outputColumns.HasValue ? outputColumns.Value : this.OutputColumns), (externalMetadataColumns.HasValue ? externalMetadataColumns.Value : this.ExternalMetadataColumns));
            // Links the result to this node through TrackCopy with the optional token source
            // before returning it.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Builds the replacement node by passing each of the sixteen members through ctx.Apply in
        /// the usual member order. The type argument of each Apply call must match that member's
        /// node type.
        /// </summary>
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return DtsxEmit.Instance.CreateOutput(ctx.Apply<DtsxLiteral>(this.RefId), ctx.Apply<DtsxLiteral>(this.Name), ctx.Apply<DtsxLiteral>(this.Description), ctx.Apply<DtsxLiteral>(this.HasSideEffects), ctx.Apply<DtsxLiteral>(this.Dangling), ctx.Apply<DtsxLiteral>(this.ErrorOrTruncationOperation), ctx.Apply<DtsxLiteral>(this.ErrorRowDisposition), ctx.Apply<DtsxLiteral>(this.TruncationRowDisposition), ctx.Apply<DtsxLiteral>(this.ExclusionGroup), ctx.Apply<DtsxLiteral>(this.SynchronousInputId), ctx.Apply<DtsxLiteral>(this.DeleteOutputOnPathDetached), ctx.Apply<DtsxLiteral>(this.IsErrorOut), ctx.Apply<DtsxLiteral>(this.IsSorted), ctx.Apply<DtsxOutputProperties>(this.Properties), ctx.Apply<DtsxOutputColumns>(this.OutputColumns), ctx.Apply<DtsxMetadataColumns>(this.ExternalMetadataColumns));
        }
        
        /// <summary>
        /// Factory for this node type. It creates the two kinds of error node and creates builders
        /// seeded from an existing node.
        /// </summary>
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxOutput, Builder> {
            
            protected override DtsxOutput CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new DtsxOutput(ref location);
            }
            
            protected override DtsxOutput CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new DtsxOutput(text);
            }
            
            public override Builder CreateBuilder(DtsxOutput node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a
        /// composition container can find it without a direct reference.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxOutput> {
            
            /// <summary>
            /// Returns the node's uniqueKey constant.
            /// </summary>
            public override long Key {
                get {
                    return DtsxOutput.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes RefId directly with ctx.Write, then lets each Option serialize itself,
            /// present or not. CreateObject reads the stream back in this exact order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(DtsxOutput node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.RefId);
                node.Name.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.HasSideEffects.Serialize(ctx);
                node.Dangling.Serialize(ctx);
                node.ErrorOrTruncationOperation.Serialize(ctx);
                node.ErrorRowDisposition.Serialize(ctx);
                node.TruncationRowDisposition.Serialize(ctx);
                node.ExclusionGroup.Serialize(ctx);
                node.SynchronousInputId.Serialize(ctx);
                node.DeleteOutputOnPathDetached.Serialize(ctx);
                node.IsErrorOut.Serialize(ctx);
                node.IsSorted.Serialize(ctx);
                node.Properties.Serialize(ctx);
                node.OutputColumns.Serialize(ctx);
                node.ExternalMetadataColumns.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads in the order WriteChildren wrote. The first value is cast to DtsxLiteral; the
            /// fifteen Option.Read calls each consume one optional member. The trailing 0 selects
            /// the unvalidated protected constructor, so a stream with a null RefId still yields a
            /// node.
            /// </summary>
            protected override DtsxOutput CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new DtsxOutput(((DtsxLiteral)(ctx.Read())), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), Zenletia.Common.AST.Option<DtsxOutputProperties>.Read(ctx), Zenletia.Common.AST.Option<DtsxOutputColumns>.Read(ctx), Zenletia.Common.AST.Option<DtsxMetadataColumns>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Mutable counterpart of the node. Each member is held in a Member field that can carry
        /// either a finished value or a nested builder; BuildImpl resolves them into a new node. A
        /// builder made from an existing node remembers it as Origin, and BuildImpl then produces a
        /// copy of that node.
        /// </summary>
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxOutput> {
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> refId;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> name;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> description;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> hasSideEffects;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> dangling;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> errorOrTruncationOperation;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> errorRowDisposition;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> truncationRowDisposition;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> exclusionGroup;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> synchronousInputId;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> deleteOutputOnPathDetached;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> isErrorOut;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> isSorted;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxOutputProperties> properties;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxOutputColumns> outputColumns;
            
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxMetadataColumns> externalMetadataColumns;
            
            /// <summary>
            /// With an origin, copies RefId and every optional member whose Option has a value.
            /// Absent members stay unset, so the built node leaves them absent unless the caller
            /// sets them. With no origin, every member starts unset, including the required RefId.
            /// </summary>
            public Builder(DtsxOutput origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.refId.Value = origin.RefId;
                    if (origin.Name.HasValue) {
                        this.name.Value = origin.Name.Value;
                    }
                    if (origin.Description.HasValue) {
                        this.description.Value = origin.Description.Value;
                    }
                    if (origin.HasSideEffects.HasValue) {
                        this.hasSideEffects.Value = origin.HasSideEffects.Value;
                    }
                    if (origin.Dangling.HasValue) {
                        this.dangling.Value = origin.Dangling.Value;
                    }
                    if (origin.ErrorOrTruncationOperation.HasValue) {
                        this.errorOrTruncationOperation.Value = origin.ErrorOrTruncationOperation.Value;
                    }
                    if (origin.ErrorRowDisposition.HasValue) {
                        this.errorRowDisposition.Value = origin.ErrorRowDisposition.Value;
                    }
                    if (origin.TruncationRowDisposition.HasValue) {
                        this.truncationRowDisposition.Value = origin.TruncationRowDisposition.Value;
                    }
                    if (origin.ExclusionGroup.HasValue) {
                        this.exclusionGroup.Value = origin.ExclusionGroup.Value;
                    }
                    if (origin.SynchronousInputId.HasValue) {
                        this.synchronousInputId.Value = origin.SynchronousInputId.Value;
                    }
                    if (origin.DeleteOutputOnPathDetached.HasValue) {
                        this.deleteOutputOnPathDetached.Value = origin.DeleteOutputOnPathDetached.Value;
                    }
                    if (origin.IsErrorOut.HasValue) {
                        this.isErrorOut.Value = origin.IsErrorOut.Value;
                    }
                    if (origin.IsSorted.HasValue) {
                        this.isSorted.Value = origin.IsSorted.Value;
                    }
                    if (origin.Properties.HasValue) {
                        this.properties.Value = origin.Properties.Value;
                    }
                    if (origin.OutputColumns.HasValue) {
                        this.outputColumns.Value = origin.OutputColumns.Value;
                    }
                    if (origin.ExternalMetadataColumns.HasValue) {
                        this.externalMetadataColumns.Value = origin.ExternalMetadataColumns.Value;
                    }
                }
            }
            
            /// <summary>
            /// Same constant as the node's AstType.
            /// </summary>
            public override int TypeId {
                get {
                    return DtsxConstants.Output;
                }
            }
            
            /// <summary>RefId : DtsxLiteral (Required)</summary>
            public DtsxLiteral RefId {
                // Reads the stored value only. A nested builder attached through SetRefIdBuilder
                // is not consulted here.
                get {
                    return this.refId.Value;
                }
                set {
                    // The required member rejects null with an ArgumentNullException; the optional
                    // setters below accept null.
                    this.refId.SetValue(value ?? throw new System.ArgumentNullException("value", "RefId value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a builder for RefId created by the given factory, through the base
            /// GetBuilder, which receives the field by reference.
            /// </summary>
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.refId);
            }
            
            /// <summary>
            /// Attaches a caller-made builder as the source of RefId.
            /// </summary>
            public void SetRefIdBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.refId.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own refId field rather than a copy of it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetRefIdSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.refId);
            }
            
            /// <summary>Name : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral Name {
                get {
                    return this.name.Value;
                }
                set {
                    // Accepts null, which leaves Name unset.
                    this.name.SetValue(value, this);
                }
            }
            
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.name);
            }
            
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.name.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetNameSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.name);
            }
            
            /// <summary>Description : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral Description {
                get {
                    return this.description.Value;
                }
                set {
                    // Accepts null; an unset Description means the built node has none, and
                    // WriteTo then emits no description attribute.
                    this.description.SetValue(value, this);
                }
            }
            
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.description);
            }
            
            public void SetDescriptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.description.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDescriptionSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.description);
            }
            
            /// <summary>HasSideEffects : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral HasSideEffects {
                get {
                    return this.hasSideEffects.Value;
                }
                set {
                    this.hasSideEffects.SetValue(value, this);
                }
            }
            
            public TBuilder GetHasSideEffectsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.hasSideEffects);
            }
            
            public void SetHasSideEffectsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.hasSideEffects.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetHasSideEffectsSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.hasSideEffects);
            }
            
            /// <summary>Dangling : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral Dangling {
                get {
                    return this.dangling.Value;
                }
                set {
                    this.dangling.SetValue(value, this);
                }
            }
            
            public TBuilder GetDanglingBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.dangling);
            }
            
            public void SetDanglingBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.dangling.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDanglingSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.dangling);
            }
            
            /// <summary>ErrorOrTruncationOperation : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral ErrorOrTruncationOperation {
                get {
                    return this.errorOrTruncationOperation.Value;
                }
                set {
                    // Accepts null, like the other optional literal setters.
                    this.errorOrTruncationOperation.SetValue(value, this);
                }
            }
            
            public TBuilder GetErrorOrTruncationOperationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.errorOrTruncationOperation);
            }
            
            public void SetErrorOrTruncationOperationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.errorOrTruncationOperation.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetErrorOrTruncationOperationSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.errorOrTruncationOperation);
            }
            
            /// <summary>ErrorRowDisposition : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral ErrorRowDisposition {
                get {
                    return this.errorRowDisposition.Value;
                }
                set {
                    this.errorRowDisposition.SetValue(value, this);
                }
            }
            
            public TBuilder GetErrorRowDispositionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.errorRowDisposition);
            }
            
            public void SetErrorRowDispositionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.errorRowDisposition.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetErrorRowDispositionSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.errorRowDisposition);
            }
            
            /// <summary>TruncationRowDisposition : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral TruncationRowDisposition {
                get {
                    return this.truncationRowDisposition.Value;
                }
                set {
                    this.truncationRowDisposition.SetValue(value, this);
                }
            }
            
            public TBuilder GetTruncationRowDispositionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.truncationRowDisposition);
            }
            
            public void SetTruncationRowDispositionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.truncationRowDisposition.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetTruncationRowDispositionSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.truncationRowDisposition);
            }
            
            /// <summary>ExclusionGroup : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral ExclusionGroup {
                get {
                    return this.exclusionGroup.Value;
                }
                set {
                    this.exclusionGroup.SetValue(value, this);
                }
            }
            
            public TBuilder GetExclusionGroupBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.exclusionGroup);
            }
            
            public void SetExclusionGroupBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.exclusionGroup.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetExclusionGroupSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.exclusionGroup);
            }
            
            /// <summary>SynchronousInputId : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral SynchronousInputId {
                get {
                    return this.synchronousInputId.Value;
                }
                set {
                    // Accepts null, leaving SynchronousInputId unset.
                    this.synchronousInputId.SetValue(value, this);
                }
            }
            
            public TBuilder GetSynchronousInputIdBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.synchronousInputId);
            }
            
            public void SetSynchronousInputIdBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.synchronousInputId.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetSynchronousInputIdSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.synchronousInputId);
            }
            
            /// <summary>DeleteOutputOnPathDetached : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral DeleteOutputOnPathDetached {
                get {
                    return this.deleteOutputOnPathDetached.Value;
                }
                set {
                    this.deleteOutputOnPathDetached.SetValue(value, this);
                }
            }
            
            public TBuilder GetDeleteOutputOnPathDetachedBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.deleteOutputOnPathDetached);
            }
            
            public void SetDeleteOutputOnPathDetachedBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.deleteOutputOnPathDetached.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDeleteOutputOnPathDetachedSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.deleteOutputOnPathDetached);
            }
            
            /// <summary>IsErrorOut : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral IsErrorOut {
                get {
                    return this.isErrorOut.Value;
                }
                set {
                    // Accepts null, leaving IsErrorOut unset.
                    this.isErrorOut.SetValue(value, this);
                }
            }
            
            public TBuilder GetIsErrorOutBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.isErrorOut);
            }
            
            public void SetIsErrorOutBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.isErrorOut.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetIsErrorOutSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.isErrorOut);
            }
            
            /// <summary>IsSorted : DtsxLiteral? (Optional)</summary>
            public DtsxLiteral IsSorted {
                get {
                    return this.isSorted.Value;
                }
                set {
                    // Accepts null, leaving IsSorted unset.
                    this.isSorted.SetValue(value, this);
                }
            }
            
            public TBuilder GetIsSortedBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.isSorted);
            }
            
            public void SetIsSortedBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                this.isSorted.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetIsSortedSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.isSorted);
            }
            
            /// <summary>Properties : DtsxOutputProperties? (Optional)</summary>
            public DtsxOutputProperties Properties {
                get {
                    return this.properties.Value;
                }
                set {
                    // Accepts null; an unset Properties means the built node has no properties
                    // child, and WriteTo skips it.
                    this.properties.SetValue(value, this);
                }
            }
            
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxOutputProperties where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.properties);
            }

            /// <summary>
            /// Shortcut that uses DtsxOutputProperties.Factory, so callers get that type's own
            /// Builder without naming type arguments.
            /// </summary>
            public DtsxOutputProperties.Builder GetPropertiesBuilder() {
                return GetPropertiesBuilder(DtsxOutputProperties.Factory);
            }
            
            public void SetPropertiesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxOutputProperties {
                this.properties.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxOutputProperties> GetPropertiesSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.properties);
            }
            
            /// <summary>OutputColumns : DtsxOutputColumns? (Optional)</summary>
            public DtsxOutputColumns OutputColumns {
                get {
                    return this.outputColumns.Value;
                }
                set {
                    this.outputColumns.SetValue(value, this);
                }
            }
            
            public TBuilder GetOutputColumnsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxOutputColumns where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.outputColumns);
            }

            /// <summary>
            /// Shortcut that uses DtsxOutputColumns.Factory.
            /// </summary>
            public DtsxOutputColumns.Builder GetOutputColumnsBuilder() {
                return GetOutputColumnsBuilder(DtsxOutputColumns.Factory);
            }
            
            public void SetOutputColumnsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxOutputColumns {
                this.outputColumns.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxOutputColumns> GetOutputColumnsSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.outputColumns);
            }
            
            /// <summary>ExternalMetadataColumns : DtsxMetadataColumns? (Optional)</summary>
            public DtsxMetadataColumns ExternalMetadataColumns {
                get {
                    return this.externalMetadataColumns.Value;
                }
                set {
                    this.externalMetadataColumns.SetValue(value, this);
                }
            }
            
            public TBuilder GetExternalMetadataColumnsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxMetadataColumns where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.externalMetadataColumns);
            }

            /// <summary>
            /// Shortcut that uses DtsxMetadataColumns.Factory.
            /// </summary>
            public DtsxMetadataColumns.Builder GetExternalMetadataColumnsBuilder() {
                return GetExternalMetadataColumnsBuilder(DtsxMetadataColumns.Factory);
            }

            public void SetExternalMetadataColumnsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxMetadataColumns {
                this.externalMetadataColumns.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxMetadataColumns> GetExternalMetadataColumnsSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.externalMetadataColumns);
            }
            
            /// <summary>
            /// Resolves each optional member by preferring its nested builder's Build() result and
            /// falling back to the stored Value. With an Origin, all sixteen values go to
            /// Origin.Copy wrapped in Option.New, so none of them takes Copy's keep-current
            /// default. The builder's state, first seeded from the origin, fully decides the
            /// result, and CopyTrackerToken links the new node to the origin.
            /// </summary>
            protected override DtsxOutput BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.refId.GetValue(), Zenletia.Common.AST.Option.New(this.name.Builder?.Build() ?? this.name.Value), Zenletia.Common.AST.Option.New(this.description.Builder?.Build() ?? this.description.Value), Zenletia.Common.AST.Option.New(this.hasSideEffects.Builder?.Build() ?? this.hasSideEffects.Value), Zenletia.Common.AST.Option.New(this.dangling.Builder?.Build() ?? this.dangling.Value), Zenletia.Common.AST.Option.New(this.errorOrTruncationOperation.Builder?.Build() ?? this.errorOrTruncationOperation.Value), Zenletia.Common.AST.Option.New(this.errorRowDisposition.Builder?.Build() ?? this.errorRowDisposition.Value), Zenletia.Common.AST.Option.New(this.truncationRowDisposition.Builder?.Build() ?? this.truncationRowDisposition.Value), Zenletia.Common.AST.Option.New(this.exclusionGroup.Builder?.Build() ?? this.exclusionGroup.Value), Zenletia.Common.AST.Option.New(this.synchronousInputId.Builder?.Build() ?? this.synchronousInputId.Value), Zenletia.Common.AST.Option.New(this.deleteOutputOnPathDetached.Builder?.Build() ?? this.deleteOutputOnPathDetached.Value), Zenletia.Common.AST.Option.New(this.isErrorOut.Builder?.Build() ?? this.isErrorOut.Value), Zenletia.Common.AST.Option.New(this.isSorted.Builder?.Build() ?? this.isSorted.Value), Zenletia.Common.AST.Option.New(this.properties.Builder?.Build() ?? this.properties.Value), Zenletia.Common.AST.Option.New(this.outputColumns.Builder?.Build() ?? this.outputColumns.Value), Zenletia.Common.AST.Option.New(this.externalMetadataColumns.Builder?.Build() ?? this.externalMetadataColumns.Value), this.CopyTrackerToken);
                }
                // Without an Origin, a fresh node is made through DtsxEmit.Instance.Output. Only
                // this path is wrapped in the try; an exception from the Origin path above
                // propagates unchanged.
                try {
                    return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.Output(this.refId.GetValue(), (this.name.Builder?.Build() ?? this.name.Value), (this.description.Builder?.Build() ?? this.description.Value), (this.hasSideEffects.Builder?.Build() ?? this.hasSideEffects.Value), (this.dangling.Builder?.Build() ?? this.dangling.Value), (this.errorOrTruncationOperation.Builder?.Build() ?? this.errorOrTruncationOperation.Value), (this.errorRowDisposition.Builder?.Build() ?? this.errorRowDisposition.Value), (this.truncationRowDisposition.Builder?.Build() ?? this.truncationRowDisposition.Value), (this.exclusionGroup.Builder?.Build() ?? this.exclusionGroup.Value), (this.synchronousInputId.Builder?.Build() ?? this.synchronousInputId.Value), (this.deleteOutputOnPathDetached.Builder?.Build() ?? this.deleteOutputOnPathDetached.Value), (this.isErrorOut.Builder?.Build() ?? this.isErrorOut.Value), (this.isSorted.Builder?.Build() ?? this.isSorted.Value), (this.properties.Builder?.Build() ?? this.properties.Value), (this.outputColumns.Builder?.Build() ?? this.outputColumns.Value), (this.externalMetadataColumns.Builder?.Build() ?? this.externalMetadataColumns.Value));
                }
                catch (System.ArgumentNullException ex) {
                    // Any ArgumentNullException from creating the fresh node is rethrown as the
                    // exception GetMissingMemberException builds from it.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}

#pragma warning restore 1591
