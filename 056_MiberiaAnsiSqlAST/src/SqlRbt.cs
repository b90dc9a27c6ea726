/*
 * Holds one SqlPunctuator, exposed as RbracketTri, as the other SqlRbOrRbT variant, parallel to
 * SqlRb but with its own type id and serializer key. Checked constructors reject a null
 * punctuator. SqlEmit.Instance creates the nodes returned by Copy, Replace and the Builder. The
 * nested Serializer writes and reads the single child in slot order, and NodeFactory, built on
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

    public class SqlRbt : SqlRbOrRbT
    {

        /// <summary>
        /// Hides the inherited NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "Rbt";

        /// <summary>
        /// Filled lazily by Factory and reused by all instances.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Exposed through Serializer.Key so serialized data can name this node type.
        /// </summary>
        private const long uniqueKey = 639276723486362685L;
        /// <summary>
        /// Reads the inherited Punctuator and keeps no separate field.
        /// </summary>
        public SqlPunctuator RbracketTri
        {
            get
            {
                return this.Punctuator;
            }
        }

        [ExcludeFromCodeCoverage]
        internal SqlRbt(SqlPunctuator punctuator) : this((MemberValidation(punctuator) ? punctuator : default), 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator punctuator) => (string)(
                (punctuator == null) ? "Punctuator" :
                null) is string nullError ? throw new ArgumentNullException(nullError, "SqlRbt must not contain null members.") : true;

        [ExcludeFromCodeCoverage]
        protected SqlRbt(SqlPunctuator punctuator ,int __filler) : base(punctuator , 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlRbt(SqlPunctuator punctuator, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(punctuator) ? punctuator : default)) { }

        [ExcludeFromCodeCoverage]
        protected SqlRbt(ref LocationInfo locationInfo, SqlPunctuator punctuator) : base(ref locationInfo, punctuator) { }

        [ExcludeFromCodeCoverage]
        protected SqlRbt(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node made from raw text with no punctuator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRbt(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location, with the error flag set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRbt(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlRbt(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Rbt;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(this.Punctuator);
            throw new ArgumentException("Index out of bounds");
                }

                [ExcludeFromCodeCoverage]
                protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlRbt, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlRbOrRbT CopyRbOrRbT(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlRbt Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlRbt result;
            result = SqlEmit.Instance.CreateRbt(this.Punctuator);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            SqlRbt result;
            result = SqlEmit.Instance.CreateRbt(ctx.Apply<SqlPunctuator>(this.Punctuator));
            return result;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRbt, Builder>
        {
            protected override SqlRbt CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRbt(ref location);
            }

            protected override SqlRbt CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRbt(text);
            }

            public override Builder CreateBuilder(SqlRbt node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRbt>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the one child; CreateObject reads values back in this same order.
            /// </summary>
            protected override void WriteChildren(SqlRbt node, SerializerContext ctx)
            {
                ctx.Write(node.Punctuator);
            }

            protected override SqlRbt CreateObject(SerializerContext ctx)
            {
                return new SqlRbt(
                            (SqlPunctuator)ctx.Read(),
                            0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRbt>
        {
            public Builder(SqlRbt origin = default) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.Rbt;

            protected override SqlRbt BuildImpl()
            {
                                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Rbt(base.Comments);
                }catch(ArgumentNullException ane)
                {
                        throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
