/*
 * Represents a window frame extent whose single child is a Choice between a frame start and a
 * BETWEEN frame. The internal constructors require the Choice to hold a value. The Choice is
 * exposed as slot 0 and serialized through its own Serialize and Read methods. Copy takes an
 * optional replacement choice and keeps the current one when the argument's Kind is None. The
 * Builder keeps a plain Choice value plus an optional, lazily created ChoiceBuilder. Assigning the
 * value discards the ChoiceBuilder, and BuildImpl builds any ChoiceBuilder before delegating to
 * Copy or SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.AnsiSql.AST{
    public class SqlWindowFrameExtent : SqlCompound {
        public readonly Choice<SqlWindowFrameStart, SqlWindowFrameBetween> ExtentValue;
    
        public const string NodeName = "WindowFrameExtent";
    
        private static SqlWindowFrameExtent.NodeFactory factory;
    
        private const long uniqueKey = 639276723486594317L;
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue) {
            var missingMemberName = extentValue.Value == null ? "ExtentValue" : null;
            if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "SqlWindowFrameExtent must not contain null members.");
            return true;
        }
    
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExtent(Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue) : this(MemberValidation(extentValue) ? extentValue : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExtent(Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(extentValue) ? extentValue : default) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExtent(Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue, int __filler) : base(0) {
            
            this.ExtentValue = extentValue;
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExtent(ref LocationInfo locationInfo, Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue) : base(ref locationInfo, false) {
            this.ExtentValue = extentValue;
        
        }
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExtent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExtent(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Builds an error node: isError is true and ExtentValue stays at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExtent(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExtent(PlainAtom node) : base(node) {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.WindowFrameExtent;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // The Choice fills the slot itself with whichever alternative it holds. SlotCount is
            // 1, so any index other than 0 throws.
            if (index == 0) return this.ExtentValue.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
    
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFrameExtent, SqlWindowFrameExtent.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        
    
        [ExcludeFromCodeCoverage]
        public SqlWindowFrameExtent Copy(Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = SqlEmit.Instance.CreateWindowFrameExtent(extentValue.Kind == ChoiceKind.None ? this.ExtentValue : extentValue);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // The replacer is applied to the Choice as a whole, not to its two alternatives
            // separately.
            return SqlEmit.Instance.CreateWindowFrameExtent(ctx.Apply(this.ExtentValue));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFrameExtent, Builder> {
            protected override SqlWindowFrameExtent CreateErrorNode(ref LocationInfo location)
                => new SqlWindowFrameExtent(ref location);
            
            protected override SqlWindowFrameExtent CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlWindowFrameExtent(text);
            
            public override SqlWindowFrameExtent.Builder CreateBuilder(SqlWindowFrameExtent node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlWindowFrameExtent> {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(SqlWindowFrameExtent node, SerializerContext ctx) {
                // The Choice writes itself, and CreateObject reads it back with the matching
                // Choice Read.
                node.ExtentValue.Serialize(ctx);
            }
    
            protected override SqlWindowFrameExtent CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so the value that was read gets no null check.
                return new SqlWindowFrameExtent(Choice<SqlWindowFrameStart, SqlWindowFrameBetween>.Read(ctx), 0);
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFrameExtent> {
            public Builder(SqlWindowFrameExtent origin = default) : base(origin) {
                // Seeds the plain value from the origin, so reads of ExtentValue and a later
                // ExtentValueBuilder start from the origin's choice.
                if(origin != null) {
                    this.extentValue = origin.ExtentValue;
                }
            }
            
            public override int TypeId => SqlConstants.WindowFrameExtent;
    
    
            /// <summary>
            /// When extentValueBuilder is non-null, BuildImpl uses its result instead of this field
            /// and then stores that result back here.
            /// </summary>
            private Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue;
            private ChoiceBuilder<SqlWindowFrameStart, SqlWindowFrameBetween> extentValueBuilder;
    
            /// <summary>
            /// Created on first access from the current extentValue and then kept, so edits made
            /// through it are picked up by BuildImpl.
            /// </summary>
            public ChoiceBuilder<SqlWindowFrameStart, SqlWindowFrameBetween> ExtentValueBuilder => 
                this.extentValueBuilder ?? (this.extentValueBuilder = CreateChoiceBuilder(this.extentValue));
        
            public Choice<SqlWindowFrameStart, SqlWindowFrameBetween> ExtentValue {
                get => this.extentValue;
                
                set {
                    // A Choice with a null Value is rejected only when there is no Origin.
                    if (this.Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), "ExtentValue value can't be null.");
                    this.extentValue = value;
                    this.SetModified();
                    // Clears any existing ChoiceBuilder so it cannot override the value just
                    // assigned when BuildImpl runs.
                    this.extentValueBuilder = default;
                }
            }
    
            protected override SqlWindowFrameExtent BuildImpl()
            {
                if (this.Origin != null)
                {
                    // If a ChoiceBuilder exists, it is built and its result written to extentValue
                    // first. Copy keeps the origin's extent only when that value has Kind None.
                    return this.Origin.Copy(extentValue: this.extentValueBuilder != null ? (this.extentValue = this.extentValueBuilder.Build()) : this.extentValue, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try {
                        // Uses the same ChoiceBuilder write-back. A missing-member
                        // ArgumentNullException becomes the builder's own missing-member
                        // exception.
                        return SqlEmit.Instance.WindowFrameExtent(extentValue: this.extentValueBuilder != null ? (this.extentValue = this.extentValueBuilder.Build()) : this.extentValue);
                    } catch (ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
