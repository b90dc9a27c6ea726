/*
 * Carries struct context for one statement: the top-level statement kind, the referenced object
 * names and items, and cursor state for walking nested structs and ROW values. A nested serializer
 * delegate, exported for MEF, persists only the type, the two name lists and the flag. The nesting
 * fields, parent item, index and insert counts are not written, so they return at their defaults
 * after deserialization.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Snow.Common
{
    public class StructContextInformation
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class StructContextInformationSerializer : SerializerDelegate<StructContextInformation>
        {
            public override long Key => 856489456598952316L;

            protected override StructContextInformation CreateObject(SerializerContext ctx) => new StructContextInformation();
            protected override void Serialize(StructContextInformation node, SerializerContext ctx)
            {
                // The enum is written as a packed uint and cast back on read.
                ctx.WritePacked((uint)node.TopLevelObjectType);
                ctx.Write(node.ReferencedObjectsNames);
                ctx.Write(node.ReferencedItems);
                ctx.Write(node.SpecifiesReferencedItems);
            }
            /// <summary>
            /// Reads fields in the same order that Serialize writes them, so both methods must
            /// change together or round trips break.
            /// </summary>
            protected override void Deserialize(StructContextInformation node, SerializerContext ctx)
            {
                node.TopLevelObjectType = (TopLevelType)ctx.ReadPacked();
                node.ReferencedObjectsNames = (List<string>)ctx.Read();
                node.ReferencedItems = (List<string>)ctx.Read();
                node.SpecifiesReferencedItems = (bool)ctx.Read();
            }
        }
        /// <summary>
        /// Copies only the four serialized fields. The lists are shared by reference rather than
        /// cloned, and the nesting and count state starts fresh.
        /// </summary>
        public StructContextInformation(StructContextInformation other)
        {
            TopLevelObjectType = other.TopLevelObjectType;
            ReferencedObjectsNames = other.ReferencedObjectsNames;
            ReferencedItems = other.ReferencedItems;
            SpecifiesReferencedItems = other.SpecifiesReferencedItems;
        }

        public StructContextInformation() { }

        public TopLevelType TopLevelObjectType { get; set; } = TopLevelType.Unknown;

        public List<string> ReferencedObjectsNames { get; set; } = [];

        public List<string> ReferencedItems { get; set; } = [];

        public bool SpecifiesReferencedItems { get; set; }
        /// <summary>
        /// A value of -1 means no struct level has been entered. The first enter raises it to 0,
        /// which is also the NestingControl index of the position just added.
        /// </summary>
        public int CurrentNestingLevel { get; set; } = -1;

        public List<int> NestingControl { get; } = [];
        public string ParentReferencedItem { get; set; } = string.Empty;
        public int CurrentReferencedItemIndex { get; set; }

        /// <summary>
        /// The expected number of ROW constructors in the VALUES clause, used for propagating struct columns to target tables.
        /// </summary>
        public int ExpectedInsertValuesStructCount { get; set; }

        /// <summary>
        /// The actual number of ROW constructors found in the VALUES clause.
        /// </summary>
        public int ActualInsertValuesStructCount { get; set; }

        /// <summary>
        /// Simple increase the referenced item current index using circular math - Module
        /// </summary>
        public void IncreaseReferencedItemIndex()
        {
            // This needs at least one referenced item, because with zero items the modulo throws
            // DivideByZeroException. With three items, index 2 wraps to 0.
            CurrentReferencedItemIndex = (CurrentReferencedItemIndex + 1) % ReferencedItems.Count;
        }
    }
}
