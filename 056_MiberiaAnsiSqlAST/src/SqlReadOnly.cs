/*
 * Represents a keyword pair as a two-slot syntax tree node, with Read in slot 0 and Only in slot
 * 1. The validating constructors check both keywords in that order and report the first null one.
 * The Serializer writes the pair and the filler constructor rebuilds it in the same order. Copy,
 * Replace and Builder produce new nodes through SqlEmit.Instance, and NodeFactory, created on
 * first use, gives error nodes and builders.
 */
using System;
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    public class SqlReadOnly : SqlCompound
    {
        /// <summary>
        /// Readonly fields set once by the constructors; error-node constructors leave both null.
        /// </summary>
        public readonly SqlKeyword Read;
        public readonly SqlKeyword Only;

        /// <summary>
        /// Hides the base NodeName with this node's name.
        /// </summary>
        public new const string NodeName = "ReadOnly";

        /// <summary>
        /// Created lazily by Factory and shared by all instances.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Served as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486363763L;

        [ExcludeFromCodeCoverage]
        internal SqlReadOnly(SqlKeyword read, SqlKeyword only) : this((MemberValidation(read, only) ? read : default), only, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword read, SqlKeyword only) => (string)(
                (read == null) ? "Read" :
                ( only == null) ? "Only" :
                null) is string nullError ? throw new ArgumentNullException(nullError, "SqlReadOnly must not contain null members.") : true;

        [ExcludeFromCodeCoverage]
        protected SqlReadOnly(SqlKeyword read, SqlKeyword only ,int __filler) : base ( 0 )
        {
            this.Read = read;
            this.Only = only;
        }

        [ExcludeFromCodeCoverage]
        internal SqlReadOnly(SqlKeyword read, SqlKeyword only, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(read, only) ? read : default),  only) { }

        [ExcludeFromCodeCoverage]
        protected SqlReadOnly(ref LocationInfo locationInfo, SqlKeyword read, SqlKeyword only) : base(ref locationInfo, false)
        {
            this.Read = read;
            this.Only = only;
         }

        /// <summary>
        /// Leaves Read and Only unset; the caller picks the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReadOnly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlReadOnly(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location with isError true and both keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReadOnly(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlReadOnly(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ReadOnly;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
                        switch(index)
            {
                                case 0: return slot.Fill(Read);
                case 1: return slot.Fill(Only);
                
            }
            throw new ArgumentException("Index out of bounds");
                }

                [ExcludeFromCodeCoverage]
                protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlReadOnly, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlReadOnly Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlReadOnly result;
            result = SqlEmit.Instance.CreateReadOnly(this.Read, this.Only);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            SqlReadOnly result;
            result = SqlEmit.Instance.CreateReadOnly(ctx.Apply<SqlKeyword>(this.Read), ctx.Apply<SqlKeyword>(this.Only));        
            return result;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlReadOnly, Builder>
        {
            protected override SqlReadOnly CreateErrorNode(ref LocationInfo location)
            {
                return new SqlReadOnly(ref location);
            }

            protected override SqlReadOnly CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlReadOnly(text);
            }

            public override Builder CreateBuilder(SqlReadOnly node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlReadOnly>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Read before Only, and CreateObject depends on that order.
            /// </summary>
            protected override void WriteChildren(SqlReadOnly node, SerializerContext ctx)
            {
                ctx.Write(node.Read);
                ctx.Write(node.Only);
            }

            protected override SqlReadOnly CreateObject(SerializerContext ctx)
            {
                return new SqlReadOnly(
                            (SqlKeyword) ctx.Read(),
                            (SqlKeyword) ctx.Read(),
                            0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlReadOnly>
        {
            public Builder(SqlReadOnly origin = default) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.ReadOnly;

            protected override SqlReadOnly BuildImpl()
            {
                                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ReadOnly(base.Comments);
                }catch(ArgumentNullException ane)
                {
                        throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
