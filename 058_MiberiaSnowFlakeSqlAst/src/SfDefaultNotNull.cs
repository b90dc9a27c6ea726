/*
 * An immutable syntax-tree node that holds three keyword children in a fixed order: default, not,
 * null. It implements ISqlColumnDefinitionOption. The internal constructors that take keywords run
 * MemberValidation first, so a null member throws ArgumentNullException naming it, while the
 * protected constructors assign without checks. Generic traversal reads the children through
 * GetSlot by index 0 to 2. Copying, replacement and building create new nodes through
 * SfEmit.Instance, and error nodes carry only a location or raw text, with all three keywords left
 * null.
 */
namespace Miberia.SnowFlake.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;

    public class SfDefaultNotNull: SfCompound, ISqlColumnDefinitionOption {

        public readonly SqlKeyword Default;

        public readonly SqlKeyword Not;

        public readonly SqlKeyword Null;

        public const string NodeName = "DefaultNotNull";
        [ExcludeFromCodeCoverage]
        internal SfDefaultNotNull(SqlKeyword @default, SqlKeyword @not, SqlKeyword @null) : this(MemberValidation(@default, @not, @null) ? @default : null, @not, @null, 0) {
        }

        [ExcludeFromCodeCoverage]
        static  private bool MemberValidation(SqlKeyword @default, SqlKeyword @not, SqlKeyword @null) {
            
            // Members are checked in field order, so when several are null the first one is
            // reported, e.g. Default and Null both null reports "Default".
            string member = 
                @default == null ? "Default" :
                @not == null ? "Not" :
                @null == null ? "Null" :
                null;
            
            if (member != null) {
                throw new ArgumentNullException(paramName: member, message: "SfDefaultNotNull must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultNotNull(SqlKeyword @default, SqlKeyword @not, SqlKeyword @null, int __filler) : base(0) {
            this.Default = @default;
            this.Not = @not;
            this.Null = @null;
        }

        [ExcludeFromCodeCoverage]
        internal SfDefaultNotNull(SqlKeyword @default, SqlKeyword @not, SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@default, @not, @null) ? @default : null, @not, @null) {
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultNotNull(ref LocationInfo locationInfo, SqlKeyword @default, SqlKeyword @not, SqlKeyword @null) : base(ref locationInfo, false) {
            this.Default = @default;
            this.Not = @not;
            this.Null = @null;
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultNotNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultNotNull(Sequence<PlainAtom> text) : base(text) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultNotNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDefaultNotNull(PlainAtom node): base(node){
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DefaultNotNull;
        
        [ExcludeFromCodeCoverage]
        protected override int  GetSlot(int index, ref Slot slot) { 
            // Indices follow source order and must agree with SlotCount; any index outside 0 to 2
            // throws.
            return index switch {
                0 => slot.Fill(this.Default),
                1 => slot.Fill(this.Not),
                2 => slot.Fill(this.Null),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on the first access of Factory and reused afterwards.
        /// </summary>
        static private NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfDefaultNotNull, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SfDefaultNotNull Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the existing keyword references to SfEmit, then records the new node against
            // the tracker token source, which may be null.
            var created = SfEmit.Instance.CreateDefaultNotNull(this.Default, this.Not, this.Null);
            base.TrackCopy(created, trackerTokenSource);
            return created;
        }
        
        /// <summary>
        /// Rebuilds through SfEmit with each child passed through ctx.Apply, keeping the default,
        /// not, null order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SfEmit.Instance.CreateDefaultNotNull(
                ctx.Apply(this.Default),
                ctx.Apply(this.Not),
                ctx.Apply(this.Null));
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfDefaultNotNull, Builder> {
            protected override SfDefaultNotNull CreateErrorNode(ref LocationInfo location) {
                return new SfDefaultNotNull(ref location);
            }
            
            protected override SfDefaultNotNull CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfDefaultNotNull(text);
            }
            public override  Builder CreateBuilder(SfDefaultNotNull node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfDefaultNotNull> {
            public override long Key => uniqueKey;
            /// <summary>
            /// Reads are positional, so this write order must match the three Read calls in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(SfDefaultNotNull node, SerializerContext ctx){
                ctx.Write(node.Default);
                ctx.Write(node.Not);
                ctx.Write(node.Null);
            }

            /// <summary>
            /// Uses the unchecked four-argument constructor, so a null read passes the cast and is
            /// stored without MemberValidation.
            /// </summary>
            protected override SfDefaultNotNull CreateObject(SerializerContext ctx) =>
                new SfDefaultNotNull(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    0);
        }
        
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276724022770017L; 
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfDefaultNotNull> {
            public Builder(SfDefaultNotNull origin = null): base(origin){
            }
            public override int TypeId => SfConstants.DefaultNotNull;
            
            protected override SfDefaultNotNull BuildImpl() {
                // With an origin the builder returns a tracked copy of it. Without one it asks
                // SfEmit to create a node from the comments, and any ArgumentNullException from a
                // missing member is rethrown through GetMissingMemberException.
                if(this.Origin != null){
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.DefaultNotNull(Comments);
                }
                catch (ArgumentNullException x) {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
