/*
 * Represents the DATE type keyword as a node with a single slot holding that keyword. It reports
 * SqlType.Date through Value and has no size, so GetSize returns null. Construction, slot access,
 * copying, replacement and serialization all carry that one keyword. Builder has no editable
 * members: it either copies an origin or asks SqlEmit for a fresh node carrying the builder's
 * comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using PlainAtom = Zenletia.Common.AST.PlainAtom;

namespace Miberia.AnsiSql.AST
{
    public class SqlDate : SqlDateTime
    {
        public SqlKeyword Date;

        public const string NodeName = "Date";

        public override SqlType Value => SqlType.Date;

        /// <summary>
        /// Overrides the ITypeSize-returning base method with a narrower return type. Callers must
        /// handle null, which here means no size.
        /// </summary>
        public override SqlDataTypeSize GetSize()
        {
            return null;
        }

        /// <summary>
        /// Validating constructor. MemberValidation throws ArgumentNullException for a null date
        /// before the base constructor runs, and the trailing 0 routes to the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDate(SqlKeyword date)
            : this(MemberValidation(date) ? date : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword date)
        {
            // The reported parameter name is NodeName, so a null keyword is reported as Date.
            string argname = date==null? NodeName : null;
            if (argname != null) throw new System.ArgumentNullException(argname, "SqlDate must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigning overload without the null check. The int parameter only separates its
        /// signature from the internal constructor, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDate(SqlKeyword date, int __filler)
            : base(0)
        {
            Date = date;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDate(SqlKeyword date, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(date) ? date : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDate(ref LocationInfo locationInfo, SqlKeyword date)
            : base(ref locationInfo, false)
        {
            Date = date;
        }

        /// <summary>
        /// The error and text-backed constructors leave Date unassigned; the one taking only a
        /// LocationInfo marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDate(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDate(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.Date; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching SlotCount 1; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Date);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        static NodeFactory factory;

        const long uniqueKey = 639276723486532757L;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDate, Builder> Factory
        {
            // The factory instance is created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDate, Builder>
        {
            protected override SqlDate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDate(ref location);
            }
            protected override SqlDate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDate(text);
            }

            public override Builder CreateBuilder(SqlDate node)
            {
                return new Builder(node);
            }
        }

        #region Copier Methods

        [ExcludeFromCodeCoverage]
        public SqlDate Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // No member can be changed, so the copy is built from the same Date keyword.
            var NewNode = SqlEmit.Instance.CreateDate(Date);
            TrackCopy(NewNode, trackerTokenSource);
            return NewNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDate(ctx.Apply(Date));
        }
        #endregion

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlDate>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlDate node, SerializerContext ctx)
            {
                // The single keyword written here is what CreateObject reads back and passes with
                // 0, which skips validation.
                ctx.Write(node.Date);
            }

            protected override SqlDate CreateObject(SerializerContext ctx)
            {
                return new SqlDate((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDate>
        {
            public Builder(SqlDate origin = null):base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.Date; }
            }

            [ExcludeFromCodeCoverage]
            protected override SqlDate BuildImpl()
            {
                // With an origin, the builder copies it. Otherwise SqlEmit.Date builds a fresh
                // node carrying Comments, and an ArgumentNullException from it becomes the
                // builder's missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
               try
                {
                    return SqlEmit.Instance.Date(Comments);
                }
                catch (System.ArgumentNullException argEx)
                {
                    throw GetMissingMemberException(argEx);
                }
            }
        }
    }
}
