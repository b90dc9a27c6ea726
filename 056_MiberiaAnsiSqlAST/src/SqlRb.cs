/*
 * Holds one SqlPunctuator as a single-slot syntax tree node and is one of the SqlRbOrRbT variants.
 * New nodes come from the validating internal constructors, from SqlEmit.Instance calls in Copy
 * and Replace, or from the nested Builder. The lazily created NodeFactory supplies error nodes and
 * builders. The nested Serializer writes the one child and rebuilds the node from it in the same
 * position.
 */
using System;
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    public class SqlRb : SqlRbOrRbT
    {

        /// <summary>
        /// Marked new to hide the base NodeName, so this type reports its own name.
        /// </summary>
        public new const string NodeName = "Rb";

        /// <summary>
        /// Created on the first read of Factory, then shared by every SqlRb.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723486361745L;
        /// <summary>
        /// Exposes the inherited Punctuator under this node's own name and adds no storage.
        /// </summary>
        public SqlPunctuator Rbracket
        {
            get
            {
                return this.Punctuator;
            }
        }

        /// <summary>
        /// Validation runs inside the chained call's argument, so a null punctuator throws
        /// ArgumentNullException, with parameter name "Punctuator", before any base constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRb(SqlPunctuator punctuator) : this((MemberValidation(punctuator) ? punctuator : default), 0) { }

        /// <summary>
        /// Either returns true or throws, which lets it sit in a constructor initializer. The
        /// ternary yields the name of a null member, and a non-null name triggers the throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator punctuator) => (string)(
                (punctuator == null) ? "Punctuator" :
                null) is string nullError ? throw new ArgumentNullException(nullError, "SqlRb must not contain null members.") : true;

        /// <summary>
        /// The unused int only separates this unchecked overload from the validating one. The
        /// serializer calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRb(SqlPunctuator punctuator ,int __filler) : base(punctuator , 0) { }

        /// <summary>
        /// Checks the punctuator the same way, then hands off to the overload that records the
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRb(SqlPunctuator punctuator, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(punctuator) ? punctuator : default)) { }

        [ExcludeFromCodeCoverage]
        protected SqlRb(ref LocationInfo locationInfo, SqlPunctuator punctuator) : base(ref locationInfo, punctuator) { }

        [ExcludeFromCodeCoverage]
        protected SqlRb(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRb(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location by passing isError as true; no punctuator is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRb(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlRb(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Rb;

        /// <summary>
        /// Index 0 returns the punctuator. Any other index, negatives included, throws
        /// ArgumentException, in line with SlotCount being 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(this.Punctuator);
            throw new ArgumentException("Index out of bounds");
                }

                [ExcludeFromCodeCoverage]
                protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlRb, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Lets code holding an SqlRbOrRbT copy the node without knowing the variant, by delegating
        /// to Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlRbOrRbT CopyRbOrRbT(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Builds a new node from the same Punctuator reference through SqlEmit, and TrackCopy
        /// links it to this node. trackerTokenSource defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRb Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlRb result;
            result = SqlEmit.Instance.CreateRb(this.Punctuator);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer on the child and builds a fresh node from the result. Unlike Copy, it
        /// does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            SqlRb result;
            result = SqlEmit.Instance.CreateRb(ctx.Apply<SqlPunctuator>(this.Punctuator));
            return result;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRb, Builder>
        {
            protected override SqlRb CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRb(ref location);
            }

            protected override SqlRb CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRb(text);
            }

            public override Builder CreateBuilder(SqlRb node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRb>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlRb node, SerializerContext ctx)
            {
                ctx.Write(node.Punctuator);
            }

            /// <summary>
            /// Reads the child back in the slot order that WriteChildren used. Because it goes
            /// through the filler constructor, a null read here is not rejected.
            /// </summary>
            protected override SqlRb CreateObject(SerializerContext ctx)
            {
                return new SqlRb(
                            (SqlPunctuator)ctx.Read(),
                            0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRb>
        {
            public Builder(SqlRb origin = default) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.Rb;

            /// <summary>
            /// With an Origin set, this returns that node's tracked copy and ignores Comments.
            /// Otherwise it asks SqlEmit for a node carrying Comments. An ArgumentNullException
            /// from a missing member is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SqlRb BuildImpl()
            {
                                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Rb(base.Comments);
                }catch(ArgumentNullException ane)
                {
                        throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
