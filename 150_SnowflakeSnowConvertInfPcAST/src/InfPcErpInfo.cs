/*
 * Represents one immutable AST node holding six ordered child sequences, and converts it to and
 * from XML, a key-tagged serialized form and a mutable builder. ReadFrom parses an XML element
 * into six lists and hands them to InfPcEmit. WriteTo emits the sequences back in a fixed order,
 * and the serializer writes and reads the same six sequences in that same order. The internal
 * constructors that take child sequences run MemberValidation before chaining, so a null sequence
 * fails before any field is set. Copy, Replace and Builder.BuildImpl all produce new nodes through
 * InfPcEmit rather than changing this one, because every child field is readonly.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.InfPc.AST {
    /// <summary>
    /// The six child fields are assigned only in constructors, and their declaration order is the
    /// slot order used by GetSlot, the order WriteTo emits and the order the serializer reads and
    /// writes.
    /// </summary>
    public class InfPcErpInfo : InfPcCompound {

        /// <summary>
        /// Slot 0; filled by ReadFrom from the child elements handled in its first switch case.
        /// </summary>
        public readonly Sequence<InfPcSapFunction> SapFunctions;

        public readonly Sequence<InfPcSapStructure> SapStructures;

        public readonly Sequence<InfPcSapProgram> SapPrograms;

        public readonly Sequence<InfPcSapOutputPort> SapOutputPorts;

        public readonly Sequence<InfPcSapVariable> SapVariables;

        public readonly Sequence<InfPcSapProgramFlowObject> SapProgramFlowObjects;
        
        public const string NodeName = "ErpInfo";
        
        /// <summary>
        /// Created on first access through the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723730943525;
        
        /// <summary>
        /// Expects the reader on the node's start element, or on one of its attributes. On return
        /// the reader is past the matching end tag, or past the self-closing tag.
        /// </summary>
        public static InfPcErpInfo ReadFrom(XmlReader reader) {
            // Moves back from an attribute to its owning element so that IsEmptyElement and the
            // following Read refer to the element itself.
            reader.MoveToElement();
            // Captured before Read, because after Read the reader is on the next node and the
            // property no longer describes this element.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            // A self-closing element has no end tag, so this branch returns six empty arrays
            // without calling ReadEndElement.
            if (isEmpty) {
                return InfPcEmit.Instance.ErpInfo((new InfPcSapFunction[0]), (new InfPcSapStructure[0]), (new InfPcSapProgram[0]), (new InfPcSapOutputPort[0]), (new InfPcSapVariable[0]), (new InfPcSapProgramFlowObject[0]));            }
            var sapFunctions = new System.Collections.Generic.List<InfPcSapFunction>();
            var sapStructures = new System.Collections.Generic.List<InfPcSapStructure>();
            var sapPrograms = new System.Collections.Generic.List<InfPcSapProgram>();
            var sapOutputPorts = new System.Collections.Generic.List<InfPcSapOutputPort>();
            var sapVariables = new System.Collections.Generic.List<InfPcSapVariable>();
            var sapProgramFlowObjects = new System.Collections.Generic.List<InfPcSapProgramFlowObject>();
            // Runs until the reader reaches this element's end tag. Each child ReadFrom must
            // consume its whole child element; otherwise the same element would be dispatched
            // again.
            while (reader.NodeType != XmlNodeType.EndElement) {
                if (reader.NodeType == XmlNodeType.Element) {
                    // The match is on the exact, case-sensitive element name.
                    switch (reader.Name) {
                    case "SAPFUNCTION": {
                        sapFunctions.Add(InfPcSapFunction.ReadFrom(reader));
                        break;
                    }
                    case "SAPSTRUCTURE": {
                        sapStructures.Add(InfPcSapStructure.ReadFrom(reader));
                        break;
                    }
                    case "SAPPROGRAM": {
                        sapPrograms.Add(InfPcSapProgram.ReadFrom(reader));
                        break;
                    }
                    case "SAPOUTPUTPORT": {
                        sapOutputPorts.Add(InfPcSapOutputPort.ReadFrom(reader));
                        break;
                    }
                    case "SAPVARIABLE": {
                        sapVariables.Add(InfPcSapVariable.ReadFrom(reader));
                        break;
                    }
                    case "SAPPROGRAMFLOWOBJECT": {
                        sapProgramFlowObjects.Add(InfPcSapProgramFlowObject.ReadFrom(reader));
                        break;
                    }
                    default:
                        // Any child element name outside the six cases stops parsing, leaving the
                        // reader inside the element.
                        throw new System.InvalidOperationException(("Unexpected element " + reader.Name));
                    }
                }
                else {
                    // Whitespace, comments and other non-element nodes between children are
                    // skipped one at a time.
                    reader.Read();
                }
            }
            // Consumes the end tag the loop stopped on.
            reader.ReadEndElement();
            // Children are grouped by kind, so interleaved input is reordered on output. For
            // example, a function, then a structure, then a function are read as two functions and
            // one structure, and WriteTo writes both functions before the structure.
            return InfPcEmit.Instance.ErpInfo(sapFunctions.ToArray(), sapStructures.ToArray(), sapPrograms.ToArray(), sapOutputPorts.ToArray(), sapVariables.ToArray(), sapProgramFlowObjects.ToArray());        }
        
        /// <summary>
        /// Writes an upper-case wrapper element and then every child of each sequence in slot
        /// order, so the output of an empty node is an empty wrapper element.
        /// </summary>
        public override void WriteTo(XmlWriter writer) {
            writer.WriteStartElement("ERPINFO");
            foreach (var element in this.SapFunctions) {
                element.WriteTo(writer);
            }
            foreach (var element in this.SapStructures) {
                element.WriteTo(writer);
            }
            foreach (var element in this.SapPrograms) {
                element.WriteTo(writer);
            }
            foreach (var element in this.SapOutputPorts) {
                element.WriteTo(writer);
            }
            foreach (var element in this.SapVariables) {
                element.WriteTo(writer);
            }
            foreach (var element in this.SapProgramFlowObjects) {
                element.WriteTo(writer);
            }
            writer.WriteEndElement();
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcErpInfo(Sequence<InfPcSapFunction> sapFunctions, Sequence<InfPcSapStructure> sapStructures, Sequence<InfPcSapProgram> sapPrograms, Sequence<InfPcSapOutputPort> sapOutputPorts, Sequence<InfPcSapVariable> sapVariables, Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects) 
                    : this((MemberValidation(sapFunctions, sapStructures, sapPrograms, sapOutputPorts, sapVariables, sapProgramFlowObjects) ? sapFunctions : default), sapStructures, sapPrograms, sapOutputPorts, sapVariables, sapProgramFlowObjects, 0) {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<InfPcSapFunction> sapFunctions, Sequence<InfPcSapStructure> sapStructures, Sequence<InfPcSapProgram> sapPrograms, Sequence<InfPcSapOutputPort> sapOutputPorts, Sequence<InfPcSapVariable> sapVariables, Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects) {
            // Reports only the first null sequence in slot order. For example, if SapStructures
            // and SapVariables are both null, the exception names SapStructures.
            string missingMember =
                sapFunctions == null ? "SapFunctions" :
                sapStructures == null ? "SapStructures" :
                sapPrograms == null ? "SapPrograms" :
                sapOutputPorts == null ? "SapOutputPorts" :
                sapVariables == null ? "SapVariables" :
                sapProgramFlowObjects == null ? "SapProgramFlowObjects" :
                null;
            if (missingMember != null) throw new System.ArgumentNullException(missingMember, "InfPcErpInfo must not contain null members.");
            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpInfo(Sequence<InfPcSapFunction> sapFunctions, Sequence<InfPcSapStructure> sapStructures, Sequence<InfPcSapProgram> sapPrograms, Sequence<InfPcSapOutputPort> sapOutputPorts, Sequence<InfPcSapVariable> sapVariables, Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects, int __filler) : base(0){
            this.SapFunctions = sapFunctions;
            this.SapStructures = sapStructures;
            this.SapPrograms = sapPrograms;
            this.SapOutputPorts = sapOutputPorts;
            this.SapVariables = sapVariables;
            this.SapProgramFlowObjects = sapProgramFlowObjects;

        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // Added: InfPcEmit passes a new LocationInfo by value (not in the first commit).
        internal InfPcErpInfo(Sequence<InfPcSapFunction> sapFunctions, Sequence<InfPcSapStructure> sapStructures, Sequence<InfPcSapProgram> sapPrograms, Sequence<InfPcSapOutputPort> sapOutputPorts, Sequence<InfPcSapVariable> sapVariables, Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects, LocationInfo locationInfo) : this(sapFunctions, sapStructures, sapPrograms, sapOutputPorts, sapVariables, sapProgramFlowObjects, ref locationInfo) { }

        /// <summary>
        /// Validates through the same conditional as the constructor above, then passes the
        /// location to the base with isError false.
        /// </summary>
        internal InfPcErpInfo(Sequence<InfPcSapFunction> sapFunctions, Sequence<InfPcSapStructure> sapStructures, Sequence<InfPcSapProgram> sapPrograms, Sequence<InfPcSapOutputPort> sapOutputPorts, Sequence<InfPcSapVariable> sapVariables, Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects, ref LocationInfo locationInfo) 
                    : this(ref locationInfo, (MemberValidation(sapFunctions, sapStructures, sapPrograms, sapOutputPorts, sapVariables, sapProgramFlowObjects) ? sapFunctions : default), sapStructures, sapPrograms, sapOutputPorts, sapVariables, sapProgramFlowObjects) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpInfo(ref LocationInfo locationInfo, Sequence<InfPcSapFunction> sapFunctions, Sequence<InfPcSapStructure> sapStructures, Sequence<InfPcSapProgram> sapPrograms, Sequence<InfPcSapOutputPort> sapOutputPorts, Sequence<InfPcSapVariable> sapVariables, Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects) 
                    : base(ref locationInfo, false) {
            this.SapFunctions = sapFunctions;
            this.SapStructures = sapStructures;
            this.SapPrograms = sapPrograms;
            this.SapOutputPorts = sapOutputPorts;
            this.SapVariables = sapVariables;
            this.SapProgramFlowObjects = sapProgramFlowObjects;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpInfo(ref LocationInfo locationInfo, bool isError) 
                    : base(ref locationInfo, isError) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcErpInfo(Sequence<PlainAtom> text) 
                    : base(text) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcErpInfo(ref LocationInfo locationInfo) 
                    : base(ref locationInfo, true) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpInfo(PlainAtom node)
                    : base(node) {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return InfPcConstants.ErpInfo;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return this.SapFunctions.Fill(ref slot);
            case 1:
                return this.SapStructures.Fill(ref slot);
            case 2:
                return this.SapPrograms.Fill(ref slot);
            case 3:
                return this.SapOutputPorts.Fill(ref slot);
            case 4:
                return this.SapVariables.Fill(ref slot);
            case 5:
                return this.SapProgramFlowObjects.Fill(ref slot);
            default:
                // Any index outside 0 to 5 is rejected, including negatives.
                throw new System.ArgumentException("Index out of bounds");
            }

        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 6;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<InfPcErpInfo, Builder> Factory {
            get {
                return InfPcErpInfo.factory ?? (InfPcErpInfo.factory = new NodeFactory());
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcErpInfo Copy(Sequence<InfPcSapFunction> sapFunctions = default, Sequence<InfPcSapStructure> sapStructures = default, Sequence<InfPcSapProgram> sapPrograms = default, Sequence<InfPcSapOutputPort> sapOutputPorts = default, Sequence<InfPcSapVariable> sapVariables = default, Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
            // The six arguments are built with the null-coalescing operator before the emitter
            // call.
            InfPcErpInfo copy = InfPcEmit.Instance.CreateErpInfo((sapFunctions ?? this.SapFunctions), (sapStructures ?? this.SapStructures), (sapPrograms ?? this.SapPrograms), (sapOutputPorts ?? this.SapOutputPorts), (sapVariables ?? this.SapVariables), (sapProgramFlowObjects ?? this.SapProgramFlowObjects));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return InfPcEmit.Instance.CreateErpInfo(ctx.Apply(this.SapFunctions), ctx.Apply(this.SapStructures), ctx.Apply(this.SapPrograms), ctx.Apply(this.SapOutputPorts), ctx.Apply(this.SapVariables), ctx.Apply(this.SapProgramFlowObjects));
        }
        
        /// <summary>
        /// Node Serialization  
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal new class Serializer : Compound.CompoundSerializer<InfPcErpInfo> {
            
            public override long Key {
                get {
                    return InfPcErpInfo.uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order here must match the read order in CreateObject, or sequences would
            /// be read into the wrong slots.
            /// </summary>
            protected override void WriteChildren(InfPcErpInfo node, SerializerContext ctx) {
                node.SapFunctions.Serialize(ctx);
                node.SapStructures.Serialize(ctx);
                node.SapPrograms.Serialize(ctx);
                node.SapOutputPorts.Serialize(ctx);
                node.SapVariables.Serialize(ctx);
                node.SapProgramFlowObjects.Serialize(ctx);
            }
            
            protected override InfPcErpInfo CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the six Read calls consume the stream
                // in slot order. This constructor skips MemberValidation.
                return new InfPcErpInfo(Sequence<InfPcSapFunction>.Read(ctx), Sequence<InfPcSapStructure>.Read(ctx), Sequence<InfPcSapProgram>.Read(ctx), Sequence<InfPcSapOutputPort>.Read(ctx), Sequence<InfPcSapVariable>.Read(ctx), Sequence<InfPcSapProgramFlowObject>.Read(ctx), 0);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcErpInfo, Builder> {
        
            protected override InfPcErpInfo CreateErrorNode(ref LocationInfo location) {
                return new InfPcErpInfo(ref location);
            }
            
            protected override InfPcErpInfo CreateErrorNode(Sequence<PlainAtom> text) {
                return new InfPcErpInfo(text);
            }
            
            public override Builder CreateBuilder(InfPcErpInfo node) {
                return new Builder(node);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<InfPcErpInfo> {
            
            private Sequence<InfPcSapFunction> sapFunctions;

            private SequenceBuilder<InfPcSapFunction> sapFunctionsBuilder;
            
            private Sequence<InfPcSapStructure> sapStructures;

            private SequenceBuilder<InfPcSapStructure> sapStructuresBuilder;
            
            private Sequence<InfPcSapProgram> sapPrograms;

            private SequenceBuilder<InfPcSapProgram> sapProgramsBuilder;
            
            private Sequence<InfPcSapOutputPort> sapOutputPorts;

            private SequenceBuilder<InfPcSapOutputPort> sapOutputPortsBuilder;
            
            private Sequence<InfPcSapVariable> sapVariables;

            private SequenceBuilder<InfPcSapVariable> sapVariablesBuilder;
            
            private Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects;

            private SequenceBuilder<InfPcSapProgramFlowObject> sapProgramFlowObjectsBuilder;
            
            /// <summary>
            /// With an origin, the builder starts from the origin's six sequences. Without one,
            /// they start null until set.
            /// </summary>
            public Builder(InfPcErpInfo origin = null) : base(origin){
                if (origin != null) {
                    this.sapFunctions = origin.SapFunctions;
                    this.sapStructures = origin.SapStructures;
                    this.sapPrograms = origin.SapPrograms;
                    this.sapOutputPorts = origin.SapOutputPorts;
                    this.sapVariables = origin.SapVariables;
                    this.sapProgramFlowObjects = origin.SapProgramFlowObjects;
                }
            }
            
            public override int TypeId {
                get {
                    return InfPcConstants.ErpInfo;
                }
            }
            
            /// <summary>
            /// Creates the builder from the current sequence on first access. Later changes through
            /// it are picked up by BuildImpl.
            /// </summary>
            public SequenceBuilder<InfPcSapFunction> SapFunctionsBuilder {
                get {
                    return this.sapFunctionsBuilder ?? (this.sapFunctionsBuilder = CreateSequenceBuilder(this.sapFunctions));
                }
            }
            
            public Sequence<InfPcSapFunction> SapFunctions {
                get {
                    return this.sapFunctions;
                }
                // Drops any builder created earlier, so the assigned value wins. For example,
                // after reading SapFunctionsBuilder and then setting SapFunctions, BuildImpl uses
                // the assigned sequence, not the builder's contents.
                set {
                    this.sapFunctions = value;
                    this.SetModified();
                    this.sapFunctionsBuilder = null;
                }
            }
            
            public SequenceBuilder<InfPcSapStructure> SapStructuresBuilder {
                get {
                    return this.sapStructuresBuilder ?? (this.sapStructuresBuilder = CreateSequenceBuilder(this.sapStructures));
                }
            }
            
            public Sequence<InfPcSapStructure> SapStructures {
                get {
                    return this.sapStructures;
                }
                set {
                    this.sapStructures = value;
                    this.SetModified();
                    this.sapStructuresBuilder = null;
                }
            }
            
            public SequenceBuilder<InfPcSapProgram> SapProgramsBuilder {
                get {
                    return this.sapProgramsBuilder ?? (this.sapProgramsBuilder = CreateSequenceBuilder(this.sapPrograms));
                }
            }
            
            public Sequence<InfPcSapProgram> SapPrograms {
                get {
                    return this.sapPrograms;
                }
                set {
                    this.sapPrograms = value;
                    this.SetModified();
                    this.sapProgramsBuilder = null;
                }
            }
            
            public SequenceBuilder<InfPcSapOutputPort> SapOutputPortsBuilder {
                get {
                    return this.sapOutputPortsBuilder ?? (this.sapOutputPortsBuilder = CreateSequenceBuilder(this.sapOutputPorts));
                }
            }
            
            public Sequence<InfPcSapOutputPort> SapOutputPorts {
                get {
                    return this.sapOutputPorts;
                }
                set {
                    this.sapOutputPorts = value;
                    this.SetModified();
                    this.sapOutputPortsBuilder = null;
                }
            }
            
            public SequenceBuilder<InfPcSapVariable> SapVariablesBuilder {
                get {
                    return this.sapVariablesBuilder ?? (this.sapVariablesBuilder = CreateSequenceBuilder(this.sapVariables));
                }
            }
            
            public Sequence<InfPcSapVariable> SapVariables {
                get {
                    return this.sapVariables;
                }
                set {
                    this.sapVariables = value;
                    this.SetModified();
                    this.sapVariablesBuilder = null;
                }
            }
            
            public SequenceBuilder<InfPcSapProgramFlowObject> SapProgramFlowObjectsBuilder {
                get {
                    return this.sapProgramFlowObjectsBuilder ?? (this.sapProgramFlowObjectsBuilder = CreateSequenceBuilder(this.sapProgramFlowObjects));
                }
            }
            
            public Sequence<InfPcSapProgramFlowObject> SapProgramFlowObjects {
                get {
                    return this.sapProgramFlowObjects;
                }
                set {
                    this.sapProgramFlowObjects = value;
                    this.SetModified();
                    this.sapProgramFlowObjectsBuilder = null;
                }
            }
            
            /// <summary>
            /// For each child, the builder's result is used if a builder exists, otherwise the
            /// plain sequence.
            /// </summary>
            protected override InfPcErpInfo BuildImpl() {
                if ((this.Origin != null)) {
                     // Goes through Origin.Copy, so any child still null here falls back to the
                     // origin's sequence, and the copy is tracked with CopyTrackerToken.
                     InfPcErpInfo copy = this.Origin.Copy((this.sapFunctionsBuilder?.Build() ?? this.sapFunctions), (this.sapStructuresBuilder?.Build() ?? this.sapStructures), (this.sapProgramsBuilder?.Build() ?? this.sapPrograms), (this.sapOutputPortsBuilder?.Build() ?? this.sapOutputPorts), (this.sapVariablesBuilder?.Build() ?? this.sapVariables), (this.sapProgramFlowObjectsBuilder?.Build() ?? this.sapProgramFlowObjects), this.CopyTrackerToken);
                    return copy;
                }
                // Without an origin, every child must have been supplied; nothing falls back.
                try {
                    return InfPcEmit.Instance.ErpInfo((this.sapFunctionsBuilder?.Build() ?? this.sapFunctions), (this.sapStructuresBuilder?.Build() ?? this.sapStructures), (this.sapProgramsBuilder?.Build() ?? this.sapPrograms), (this.sapOutputPortsBuilder?.Build() ?? this.sapOutputPorts), (this.sapVariablesBuilder?.Build() ?? this.sapVariables), (this.sapProgramFlowObjectsBuilder?.Build() ?? this.sapProgramFlowObjects));
                }
                catch (System.ArgumentNullException error) {
                    // An ArgumentNullException from the emitter call is not rethrown as is;
                    // whatever GetMissingMemberException returns for it is thrown instead.
                    throw this.GetMissingMemberException(error);
                }
            }
        }
    }
}

#pragma warning restore
