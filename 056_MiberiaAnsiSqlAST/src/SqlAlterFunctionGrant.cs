/*
 * Represents a grant clause made of the keywords Alter and Function as a syntax tree node with two
 * read-only children. The internal constructors throw on a null keyword, while the protected
 * constructors, used for deserializing and for error nodes, do not check. Traversal through
 * GetSlot, copying, replacement and serialization all keep the order Alter then Function. New
 * nodes from Copy, Replace and Builder come from SqlEmit.Instance.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.Contracts;

namespace Miberia.AnsiSql.AST
{
    public class SqlAlterFunctionGrant : SqlCompound, ISqlGrant
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Function;

        public const string NodeName = "AlterFunctionGrant";
        /// <summary>
        /// The conditional is only a way to run MemberValidation inside the constructor
        /// initializer. It either throws or yields true, so alter passes through unchanged before
        /// the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterFunctionGrant(SqlKeyword alter, SqlKeyword function) : this(MemberValidation(alter, function) ? alter : null, function, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword function)
        {
            // Checks alter before function, so if both are null the exception names Alter.
            var nullMember = alter is null ? "Alter" :
                             function is null ? "Function" :
                             default;
            if (nullMember is not default(string))
            {
                throw new System.ArgumentNullException(nullMember, "SqlAlterFunctionGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no null check. The int parameter exists only to give a signature distinct from
        /// the internal two-keyword one, and the Serializer supplies 0 for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterFunctionGrant(SqlKeyword alter, SqlKeyword function, int __filler) : base(0)
        {
            this.Alter = alter;
            this.Function = function;
        }

        /// <summary>
        /// Validates the keywords, then records the location through the protected constructor,
        /// which marks the node as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterFunctionGrant(SqlKeyword alter, SqlKeyword function, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, function) ? alter : null, function)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterFunctionGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword function) : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Function = function;
        }

        /// <summary>
        /// Both keywords stay null here, whatever error flag is passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterFunctionGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterFunctionGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always an error node: it passes true to the base, keeps only the location and leaves
        /// both keywords null. NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterFunctionGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterFunctionGrant(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.AlterFunctionGrant;
            }
        }

        /// <summary>
        /// Slot 0 is Alter and slot 1 is Function; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Function);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Lazily creates the NodeFactory on first read and returns the cached one after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterFunctionGrant, Builder> Factory
        {
            get
            {
                return SqlAlterFunctionGrant.factory ?? (SqlAlterFunctionGrant.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// SqlEmit builds the new node from the existing keyword references, and TrackCopy then
        /// receives it together with the optional, nullable token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterFunctionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlAlterFunctionGrant copy = SqlEmit.Instance.CreateAlterFunctionGrant(this.Alter, this.Function);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child passes through ctx.Apply in slot order; the results feed a new node, and this
        /// one stays as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateAlterFunctionGrant(ctx.Apply<SqlKeyword>(this.Alter), ctx.Apply<SqlKeyword>(this.Function));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterFunctionGrant, Builder>
        {
            protected override SqlAlterFunctionGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterFunctionGrant(ref location);
            }

            protected override SqlAlterFunctionGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterFunctionGrant(text);
            }

            public override Builder CreateBuilder(SqlAlterFunctionGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Export registers this class with MEF composition as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAlterFunctionGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlAlterFunctionGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.Function);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the first Read becomes Alter, matching the
            /// order in WriteChildren. Using the filler constructor means null children are not
            /// rejected here.
            /// </summary>
            protected override SqlAlterFunctionGrant CreateObject(SerializerContext ctx)
            {
                return new SqlAlterFunctionGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterFunctionGrant>
        {
            public Builder(SqlAlterFunctionGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.AlterFunctionGrant;
                }
            }

            /// <summary>
            /// A builder created from an existing node copies that node with the builder's tracker
            /// token. Otherwise SqlEmit makes the node from the comments, and an
            /// ArgumentNullException is replaced by the exception from GetMissingMemberException.
            /// </summary>
            protected override SqlAlterFunctionGrant BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.AlterFunctionGrant(this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Constant key exposed by Serializer.Key, distinct from the keys of the sibling node
        /// classes.
        /// </summary>
        private const long uniqueKey = 639276723485882193L;
        /// <summary>
        /// Cache behind the Factory property; null until first read.
        /// </summary>
        static NodeFactory factory;
    }
}
