/*
 * Defines an immutable syntax-tree node whose only child is a keyword. GetCommentType reports that
 * keyword as the comment target kind, and generic tree walkers see it as slot 0. The validating
 * constructors reject a null keyword; the protected ones, used by the serializer and the error
 * paths, skip that check. Copies, replacements and builder output are all produced through
 * PgEmit.Instance, and the MEF-exported serializer writes and reads the single child under a fixed
 * key.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>PG COMMENT ON OPERATOR.</summary>
    public class PgCommentOnOperator : PgCompound, ISqlCommentType
    {
        [Compound.First]
        public readonly PgKeyword Operator;

        public const string NodeName = "CommentOnOperator";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731582943L;

        /// <summary>
        /// Falls back to an empty string when the keyword's Text is null, so callers get a non-null
        /// string whenever the keyword itself is set.
        /// </summary>
        public string GetCommentType() { return this.Operator.Text ?? ""; }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnOperator(PgKeyword @operator)
            : this(MemberValidation(@operator) ? @operator : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword @operator)
        {
            string missing = @operator == null ? "Operator" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "PgCommentOnOperator must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnOperator(PgKeyword @operator, int __filler)
            : base(0)
        {
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnOperator(PgKeyword @operator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator) ? @operator : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnOperator(ref LocationInfo locationInfo, PgKeyword @operator)
            : base(ref locationInfo, false)
        {
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnOperator(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnOperator(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.CommentOnOperator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching SlotCount of 1, and any other index throws.
            if (index == 0)
            {
                return slot.Fill((Atom)this.Operator);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PgCommentOnOperator, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PgCommentOnOperator Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyCommentOnOperator(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual PgCommentOnOperator CopyCommentOnOperator(ICopyTrackerTokenSource trackerTokenSource)
        {
            // TrackCopy links the new node to the optional token source, which is null when the
            // caller passes none.
            PgCommentOnOperator copy = PgEmit.Instance.CreateCommentOnOperator(this.Operator);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply maps the keyword to its replacement and a new node is emitted, leaving
            // this node's readonly field untouched.
            return PgEmit.Instance.CreateCommentOnOperator(ctx.Apply<PgKeyword>(this.Operator));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCommentOnOperator, Builder>
        {
            protected override PgCommentOnOperator CreateErrorNode(ref LocationInfo location)
            {
                return new PgCommentOnOperator(ref location);
            }

            protected override PgCommentOnOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCommentOnOperator(text);
            }

            public override Builder CreateBuilder(PgCommentOnOperator node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgCommentOnOperator>
        {
            public override long Key
            {
                // This key identifies the node type in serialized data, so it must stay unique and
                // unchanged for stored data to read back.
                get { return PgCommentOnOperator.uniqueKey; }
            }

            protected override void WriteChildren(PgCommentOnOperator node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Operator);
            }

            protected override PgCommentOnOperator CreateObject(SerializerContext ctx)
            {
                // Reads the child in the order WriteChildren wrote it and uses the filler
                // constructor, so no null check applies on load.
                return new PgCommentOnOperator((PgKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCommentOnOperator>
        {
            public Builder(PgCommentOnOperator origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return PgConstants.CommentOnOperator; }
            }

            protected override PgCommentOnOperator BuildImpl()
            {
                // A builder seeded with a node returns a tracked copy of it; otherwise a fresh
                // node is emitted from the builder's collected comments.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.CommentOnOperator(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
