/*
 * Defines a table-version-name syntax-tree node with a single None keyword child. Normal
 * construction rejects a null keyword, while error-node constructors keep only a location or raw
 * text. Slot access, Copy, Replace and the serializer all handle just that one child, and new
 * nodes come from SyEmit.Instance. The nested Builder has no editable members: it either copies an
 * origin node or asks SyEmit for a fresh one that carries the builder's comments. A factory that
 * is created lazily and cached hands out builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyNoneTableVersionName : SyTableVersionName
    {
        public readonly SqlKeyword None;
        public const string NodeName = "NoneTableVersionName";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723919707940L;

        /// <summary>
        /// MemberValidation throws ArgumentNullException naming "None" for a null keyword, and
        /// otherwise returns true, so the keyword passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyNoneTableVersionName(SqlKeyword none)
            : this(MemberValidation(none) ? none : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword none)
        {
            string missing = none == null ? "None" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SyNoneTableVersionName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this unvalidated overload apart. The serializer calls it
        /// directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyNoneTableVersionName(SqlKeyword none, int __filler)
            : base(0)
        {
            None = none;
        }

        [ExcludeFromCodeCoverage]
        internal SyNoneTableVersionName(SqlKeyword none, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(none) ? none : null)
        {
        }

        /// <summary>
        /// Stores the keyword and gives the base a location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyNoneTableVersionName(ref LocationInfo locationInfo, SqlKeyword none)
            : base(ref locationInfo, false)
        {
            None = none;
        }

        [ExcludeFromCodeCoverage]
        protected SyNoneTableVersionName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SyNoneTableVersionName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node: isError is true and None stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyNoneTableVersionName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyNoneTableVersionName(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SyConstants.NoneTableVersionName; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index. Any other value throws, in line with SlotCount of 1.
            if (index == 0)
            {
                return slot.Fill(None);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SyNoneTableVersionName, Builder> Factory
        {
            // The NodeFactory is created on the first read and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SyNoneTableVersionName Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same None keyword and is then registered with the optional
            // tracker source.
            SyNoneTableVersionName copy = SyEmit.Instance.CreateNoneTableVersionName(None);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through the replacer context before SyEmit rebuilds the node.
            return SyEmit.Instance.CreateNoneTableVersionName(ctx.Apply<SqlKeyword>(None));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyNoneTableVersionName, Builder>
        {
            protected override SyNoneTableVersionName CreateErrorNode(ref LocationInfo location)
            {
                return new SyNoneTableVersionName(ref location);
            }

            protected override SyNoneTableVersionName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyNoneTableVersionName(text);
            }

            public override Builder CreateBuilder(SyNoneTableVersionName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SyNoneTableVersionName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SyNoneTableVersionName node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.None);
            }

            protected override SyNoneTableVersionName CreateObject(SerializerContext ctx)
            {
                // Reads the single child written by WriteChildren, casting it back to a keyword.
                return new SyNoneTableVersionName((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyNoneTableVersionName>
        {
            public Builder(SyNoneTableVersionName origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SyConstants.NoneTableVersionName; }
            }

            protected override SyNoneTableVersionName BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a plain copy, since there is no member to
                    // change.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Only Comments is supplied, and SyEmit provides the keyword. An
                    // ArgumentNullException from SyEmit becomes the builder's missing-member
                    // exception.
                    return SyEmit.Instance.NoneTableVersionName(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
