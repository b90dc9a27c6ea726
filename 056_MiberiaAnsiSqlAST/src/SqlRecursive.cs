/*
 * Represents a single keyword, Recursive, as a one-slot syntax tree node that is a kind of
 * SqlStartOption. Its validating constructors reject a null keyword. SqlEmit.Instance creates the
 * nodes returned by Copy, Replace and the Builder. The nested Serializer writes the keyword and
 * reads it back through the unchecked filler constructor, and NodeFactory, built lazily, provides
 * error nodes and builders.
 */
using System;
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    public class SqlRecursive : SqlStartOption
    {
        /// <summary>
        /// Assigned once by the constructors and left null on error nodes.
        /// </summary>
        public readonly SqlKeyword Recursive;

        /// <summary>
        /// Hides the base NodeName. MemberValidation also uses this value as the parameter name
        /// when the keyword is null.
        /// </summary>
        public new const string NodeName = "Recursive";

        /// <summary>
        /// Created on first use of Factory and then shared.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key so serialized data identifies this node type.
        /// </summary>
        private const long uniqueKey = 639276723486364760L;

        [ExcludeFromCodeCoverage]
        internal SqlRecursive(SqlKeyword recursive) : this((MemberValidation(recursive) ? recursive : default), 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword recursive) => (string)(
                (recursive == null) ? NodeName :
                null) is string nullError ? throw new ArgumentNullException(nullError, "SqlRecursive must not contain null members.") : true;

        [ExcludeFromCodeCoverage]
        protected SqlRecursive(SqlKeyword recursive ,int __filler) : base ( 0 )
        {
            this.Recursive = recursive;
        }

        [ExcludeFromCodeCoverage]
        internal SqlRecursive(SqlKeyword recursive, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(recursive) ? recursive : default)) { }

        [ExcludeFromCodeCoverage]
        protected SqlRecursive(ref LocationInfo locationInfo, SqlKeyword recursive) : base(ref locationInfo, false)
        {
            this.Recursive = recursive;
         }

        [ExcludeFromCodeCoverage]
        protected SqlRecursive(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text, with no keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRecursive(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location with the error flag set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRecursive(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlRecursive(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Recursive;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(Recursive);
            throw new ArgumentException("Index out of bounds");
                }

                [ExcludeFromCodeCoverage]
                protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlRecursive, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlRecursive Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlRecursive result;
            result = SqlEmit.Instance.CreateRecursive(this.Recursive);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            SqlRecursive result;
            result = SqlEmit.Instance.CreateRecursive(ctx.Apply<SqlKeyword>(this.Recursive));        
            return result;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRecursive, Builder>
        {
            protected override SqlRecursive CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRecursive(ref location);
            }

            protected override SqlRecursive CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRecursive(text);
            }

            public override Builder CreateBuilder(SqlRecursive node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRecursive>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlRecursive node, SerializerContext ctx)
            {
                ctx.Write(node.Recursive);
            }

            /// <summary>
            /// Reads the keyword in the slot that WriteChildren wrote. The filler constructor lets
            /// a null value through.
            /// </summary>
            protected override SqlRecursive CreateObject(SerializerContext ctx)
            {
                return new SqlRecursive(
                            (SqlKeyword) ctx.Read(),
                            0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRecursive>
        {
            public Builder(SqlRecursive origin = default) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.Recursive;

            protected override SqlRecursive BuildImpl()
            {
                                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Recursive(base.Comments);
                }catch(ArgumentNullException ane)
                {
                        throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
