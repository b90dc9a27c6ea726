/*
 * Represents a variable-declaration mode as an immutable syntax tree node holding a single keyword
 * child. It follows the same layout as the collation node above: internal constructors reject a
 * null keyword, error constructors leave it null, and the serializer writes and reads the one
 * child. The Builder has no settable members. A build therefore either copies the origin or asks
 * SfEmit for a node made from only the builder's comments.
 */
namespace Miberia.SnowFlake.Sql.Ast {
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using sysSer = System.Runtime.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using AST = Miberia.AnsiSql.AST;
    
    /// <summary>
    /// Default is readonly and set only in the constructors, so Copy and Replace always return a
    /// new node.
    /// </summary>
    public class SfDefaultMode: SfVariableDeclarationMode
    {
        public readonly SqlKeyword Default;

        public const string NodeName = "DefaultMode";

        
        [ExcludeFromCodeCoverage]
        internal SfDefaultMode(SqlKeyword @default) : this(
            MemberValidation(@default) ? @default : default(SqlKeyword), 0)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @default)
        {
            // Default is the only member checked, so the exception always names Default.
            string paramName = @default == null ? "Default" : null;
            if(paramName is not null) {
                throw new System.ArgumentNullException(paramName, "SfDefaultMode must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// __filler only separates this unvalidated overload from the validating one, and the
        /// Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultMode(
            SqlKeyword @default, int __filler):base(0) {
            this.Default = @default;
        }

        /// <summary>
        /// Validates like the other internal constructor, then records the location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefaultMode(
            SqlKeyword @default, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(@default)? @default : default(SqlKeyword))
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultMode(
            ref LocationInfo locationInfo, 
            SqlKeyword @default):base(ref locationInfo, false)
        {
            this.Default = @default;
        }

        /// <summary>
        /// Error constructor that leaves Default null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultMode(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected internal SfDefaultMode(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SfDefaultMode(ref LocationInfo locationInfo) : this(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultMode(PlainAtom node)
            :base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.DefaultMode; } }
        

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, which matches SlotCount of 1. Index 1 or any
            // negative index throws.
            if (index == 0) 
                return slot.Fill(this.Default);
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<SfDefaultMode, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// Takes no replacement values, so the clone always carries this node's keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefaultMode Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfDefaultMode clone = SfEmit.Instance.CreateDefaultMode(this.Default);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through ctx.Apply and a new node is built from the result, so
            // this node is not modified.
            return SfEmit.Instance.CreateDefaultMode(ctx.Apply<SqlKeyword>(this.Default));
        }

        
        
        const long uniqueKey = 639276724022991810L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfDefaultMode>
        {
            public override long Key { get { return SfDefaultMode.uniqueKey; } }

            protected override void WriteChildren(SfDefaultMode node, SerializerContext ctx)
            {
                ctx.Write(node.Default);
            }

            protected override SfDefaultMode CreateObject(SerializerContext ctx)
            {
                // Reads the single child written by WriteChildren and skips the null check by
                // going through the __filler constructor.
                return new SfDefaultMode(
                    (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfDefaultMode, SfDefaultMode.Builder>
        {
            protected override SfDefaultMode CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefaultMode(ref location);
            }

            protected override SfDefaultMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefaultMode(text);
            }

            public override SfDefaultMode.Builder CreateBuilder(SfDefaultMode node)
            {
                return new SfDefaultMode.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfDefaultMode>
        {
            /// <summary>
            /// Holds no member state, so every built node comes from the origin or from SfEmit.
            /// </summary>
            public Builder(SfDefaultMode origin = null) : base(origin) { }

            public override int TypeId { get { return SfConstants.DefaultMode; } }

            /// <summary>
            /// With an origin, the result is a copy of it. Otherwise SfEmit.DefaultMode receives
            /// only the comments, and a null-argument failure is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SfDefaultMode BuildImpl()
            {
                if(Origin is not null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.DefaultMode(this.Comments);
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
