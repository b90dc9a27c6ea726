/*
 * Represents the BY DEFAULT keyword pair as an immutable syntax node with two keyword children, By
 * and Default. Internal constructors check both children for null before storing them. Serializer
 * and error-node paths use protected constructors that skip the check. GetSlot, WriteChildren and
 * CreateObject all visit the children in the same order, By then Default. The Builder exposes no
 * members to edit, so building either copies an origin or calls SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    public class SqlByDefault : SqlCompound
    {
        public readonly SqlKeyword By;
        public readonly SqlKeyword Default;
        
        public const string NodeName = "ByDefault";
        const long uniqueKey = 639276723486217920L;

        /// <summary>
        /// MemberValidation either returns true or throws, so by passes through unchanged to the
        /// storing constructor selected by the trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlByDefault(SqlKeyword by, SqlKeyword @default)
            : this(MemberValidation(by, @default) ? by : null, @default, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming By if it is null, otherwise naming Default if that
        /// is null. Returns true when both are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword by, SqlKeyword @default)
        {
            {
                string param = by == null ? "By" : @default == null ? "Default" : null;
                if (param != null)
                {
                    throw new System.ArgumentNullException(param, "SqlByDefault must not contain null members.");
                }
            }
            return true;
        }

        /// <summary>
        /// Stores both children unchecked. The int parameter only separates this overload from the
        /// validating one, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlByDefault(SqlKeyword by, SqlKeyword @default, int __filler) : base(0)
        {
            this.By = by;
            this.Default = @default;
        }

        /// <summary>
        /// Same check as above, but also records the source location and passes false as the error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlByDefault(SqlKeyword by, SqlKeyword @default, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(by, @default) ? by : null, @default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlByDefault(ref LocationInfo locationInfo, SqlKeyword by, SqlKeyword @default) : base(ref locationInfo, false)
        {
            this.By = by;
            this.Default = @default;
        }

        /// <summary>
        /// These constructors leave both children unset and serve error nodes. The location-only
        /// overload always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlByDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlByDefault(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlByDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlByDefault(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ByDefault;
            }
        }
        
        /// <summary>
        /// Index 0 is By and index 1 is Default, matching SlotCount of 2. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.By);
                case 1: return slot.Fill(this.Default);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Built on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlByDefault, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlByDefault, Builder>
        {
            protected override SqlByDefault CreateErrorNode(ref LocationInfo location)
            {
                return new SqlByDefault(ref location);
            }
            
            protected override SqlByDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlByDefault(text);
            }
            
            public override Builder CreateBuilder(SqlByDefault node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Takes no child arguments, so the copy always reuses both keywords. It is a new node
        /// created by SqlEmit and passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlByDefault Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlByDefault copy = SqlEmit.Instance.CreateByDefault(this.By, this.Default);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            // Each keyword goes through the replacer context before the node is rebuilt.
            return SqlEmit.Instance.CreateByDefault(ctx.Apply(this.By), ctx.Apply(this.Default));
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlByDefault>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlByDefault node, SerializerContext ctx)
            {
                ctx.Write(node.By);
                ctx.Write(node.Default);
            }
            
            /// <summary>
            /// Reads By then Default, mirroring WriteChildren, and bypasses null validation through
            /// the int overload.
            /// </summary>
            protected override SqlByDefault CreateObject(SerializerContext ctx)
            {
                return new SqlByDefault(((SqlKeyword)ctx.Read()), ((SqlKeyword)ctx.Read()), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlByDefault>
        {
            public Builder(SqlByDefault origin = null)
                : base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.ByDefault;
                }
            }

            /// <summary>
            /// With an origin, the result is a copy of it. Otherwise SqlEmit.ByDefault receives
            /// only the builder's comments. An ArgumentNullException from either path is rethrown
            /// as the builder's missing-member exception.
            /// </summary>
            protected override SqlByDefault BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ByDefault(this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
