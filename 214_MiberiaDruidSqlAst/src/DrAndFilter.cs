/*
 * Defines an immutable syntax-tree node that groups a sequence of DrFilter children under one AND
 * filter. Its validating constructors reject a null sequence before delegating to the constructors
 * that store it, while the deserializer and the error factory use other constructors that skip
 * that check. The generic tree walker sees the children as a single slot. Edits are made by
 * copying: Copy, Replace and the nested Builder each produce a new node through DrEmit.Instance
 * rather than changing Fields in place.
 */
namespace Miberia.Druid.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    public class DrAndFilter : DrFilter  {
        // Constructors
        [ExcludeFromCodeCoverage]
        internal DrAndFilter(Sequence<DrFilter> fields)
            : this(MemberValidation(fields) ? fields : null, 0) { }
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(Sequence<DrFilter> fields) {
            // The chain yields the name of the first null member, here only Fields, which becomes
            // the exception's parameter name.
            var unused = 
                fields == null  ? "Fields" :
                null;
            if (unused != null) {
                throw new ArgumentNullException(unused, "DrAndFilter must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int only distinguishes this overload from the validating one; it stores
        /// fields with no null check, which is why the serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrAndFilter(Sequence<DrFilter> fields, int __filler)
            : base(0) {
            this.Fields = fields;
        }
        
        [ExcludeFromCodeCoverage]
        internal DrAndFilter(Sequence<DrFilter> fields, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fields) ? fields : null) { }
        
        [ExcludeFromCodeCoverage]
        protected DrAndFilter(ref LocationInfo locationInfo, Sequence<DrFilter> fields)
            : base(ref locationInfo, false) {
            this.Fields = fields;
        }
        
        /// <summary>
        /// Error-node constructors: isError marks a parse error at the given location, and the text
        /// overload wraps raw atoms; none of them assigns Fields, so it stays null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrAndFilter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal DrAndFilter(Sequence<PlainAtom> text)
            : base(text) { }
        
        [ExcludeFromCodeCoverage]
        protected internal DrAndFilter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected DrAndFilter(PlainAtom node)
            : base(node) { }
        
        // Properties
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType {
            get {
                return DrConstants.AndFilter;
            }
        }
        public readonly Sequence<DrFilter> Fields;
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            // Only slot 0 exists, matching a SlotCount of 1; any other index throws.
            if (index == 0) {
                return this.Fields.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// Serialization token. Do not modify.
        /// </summary>
        public const String NodeName = "AndFilter";
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<DrAndFilter, Builder> Factory {
            get {
                // Created on first access and reused for every later call.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public DrAndFilter Copy(Sequence<DrFilter> fields = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current Fields, so Copy() with no arguments gives a new
            // node with the same children; TrackCopy then links the copy to this node through the
            // optional token source.
            DrAndFilter copy = DrEmit.Instance.CreateAndFilter(fields ?? this.Fields);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Rebuilds the node from whatever the context maps Fields to, leaving this instance
            // untouched.
            return DrEmit.Instance.CreateAndFilter(ctx.Apply(this.Fields));
        }
        
        // Nested types
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrAndFilter, Builder> {
            protected override DrAndFilter CreateErrorNode(ref LocationInfo location) {
                return new DrAndFilter(ref location);
            }
            
            protected override DrAndFilter CreateErrorNode(Sequence<PlainAtom> text) {
                return new DrAndFilter(text);
            }
            
            public override Builder CreateBuilder(DrAndFilter node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate so composition can find it; Key identifies the node
        /// type, and the children are written as one sequence that CreateObject reads back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrAndFilter> {
            // Properties
            public override Int64 Key {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(DrAndFilter node, SerializerContext ctx) {
                node.Fields.Serialize(ctx);
            }
            
            protected override DrAndFilter CreateObject(SerializerContext ctx) {
                return new DrAndFilter(Sequence<DrFilter>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrAndFilter> {
            private Sequence<DrFilter> fields;
            private SequenceBuilder<DrFilter> fieldsBuilder;
            
            // Constructors
            public Builder(DrAndFilter origin = null)
                : base(origin) {
                if (origin == null) {
                    return;
                }
                this.fields = origin.Fields;
            }
            
            // Properties
            public override Int32 TypeId {
                get {
                    return DrConstants.AndFilter;
                }
            }
            public SequenceBuilder<DrFilter> FieldsBuilder {
                get {
                    // The sequence builder is created on first request, seeded from the current
                    // fields.
                    return this.fieldsBuilder ?? (this.fieldsBuilder = this.CreateSequenceBuilder(this.fields));
                }
            }
            public Sequence<DrFilter> Fields {
                get {
                    return this.fields;
                }
                set {
                    this.fields = value;
                    this.SetModified();
                    // Dropping the builder makes the newly set sequence win in BuildImpl, which
                    // otherwise prefers a built sequence over this.fields.
                    this.fieldsBuilder = null;
                }
            }
                
            // Methods
            protected override DrAndFilter BuildImpl() {
                // With an origin, the result is a tracked copy of it. Without one, the node is
                // emitted fresh, and a null sequence surfaces as a missing-member error instead of
                // a raw ArgumentNullException.
                if (this.Origin != null) {
                    return this.Origin.Copy(this.fieldsBuilder?.Build() ?? this.fields, this.CopyTrackerToken);
                }
                else {
                    try {
                        return DrEmit.Instance.AndFilter(this.fieldsBuilder?.Build() ?? this.fields);
                    }
                    catch (ArgumentNullException ex) {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
        
        // Fields
        private const Int64 uniqueKey = 639276723716712982;
    }
}
