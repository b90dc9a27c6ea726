/*
 * Defines the syntax-tree node for three keyword tokens, stored as Data, CAPTURE and Keyword,
 * which can stand as a create-table option or property. The internal constructors check that no
 * member is null and then chain to protected constructors that only assign fields. The serializer
 * and the error-node paths call the protected constructors directly. Tree walkers read the members
 * through GetSlot in a fixed order. Because every member is readonly, Replace, Copy and the
 * Builder each produce a new node through Db2Emit instead of changing this one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{

    public class Db2DataCapture : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, IDb2Ast
    {
        public readonly SqlKeyword Data;
        public readonly Db2Keyword CAPTURE;
        public readonly Db2NoneChangesKeyword Keyword;
        public const string NodeName = "DataCapture";
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized output, so the type can
        /// be told apart from other node types.
        /// </summary>
        private const long uniqueKey = 639276723740141638L;

        [ExcludeFromCodeCoverage]
        internal Db2DataCapture(SqlKeyword data, Db2Keyword cAPTURE, Db2NoneChangesKeyword keyword)
            : this(MemberValidation(data, cAPTURE, keyword) ? data : null, cAPTURE, keyword, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword data, Db2Keyword cAPTURE, Db2NoneChangesKeyword keyword)
        {
            // Members are checked in declaration order and only the first null one is reported.
            // For example, a null cAPTURE together with a null keyword gives an
            // ArgumentNullException naming CAPTURE.
            var errorParam =
                data is null ? nameof(Data) :
                cAPTURE is null ? nameof(CAPTURE) :
                keyword is null ? nameof(Keyword) :
                null;
            if (errorParam is not null)
                throw new ArgumentNullException(errorParam, "Db2DataCapture must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataCapture(SqlKeyword data, Db2Keyword cAPTURE, Db2NoneChangesKeyword keyword, int __filler)
            : base(0)
        {
            // Reading the static field forces this class's static initialization, and with it the
            // Db2LanguageServices.InitToken read, to happen by the time an instance is built.
            // Without an explicit static constructor, the runtime may otherwise postpone it.
            _ = InitToken;
            Data = data;
            CAPTURE = cAPTURE;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal Db2DataCapture(SqlKeyword data, Db2Keyword cAPTURE, Db2NoneChangesKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(data, cAPTURE, keyword) ? data : null, cAPTURE, keyword)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2DataCapture(ref LocationInfo locationInfo, SqlKeyword data, Db2Keyword cAPTURE, Db2NoneChangesKeyword keyword)
           : base(ref locationInfo, false)
        {
            _ = InitToken;
            Data = data;
            CAPTURE = cAPTURE;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataCapture(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DataCapture(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DataCapture(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataCapture(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DataCapture; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Data);
                case 1: return slot.Fill(CAPTURE);
                case 2: return slot.Fill(Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        static Db2DataCapture.NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2DataCapture, Builder> Factory
        {
            get
            {
                // The factory is created on first access, and the same instance is returned after
                // that.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public Db2DataCapture Copy(Db2NoneChangesKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDataCapture(this.Data, this.CAPTURE, keyword ?? this.Keyword);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with each child passed through the context in slot order. C#
            // evaluates the three arguments left to right.
            return Db2Emit.Instance.CreateDataCapture(
                ctx.Apply<SqlKeyword>(Data),
                ctx.Apply<Db2Keyword>(CAPTURE),
                ctx.Apply<Db2NoneChangesKeyword>(Keyword));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DataCapture, Builder>
        {

            protected override Db2DataCapture CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DataCapture(ref location);
            }

            protected override Db2DataCapture CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DataCapture(text);
            }

            public override Builder CreateBuilder(Db2DataCapture node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2DataCapture>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2DataCapture node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Data);
                ctx.Write<Db2Keyword>(node.CAPTURE);
                ctx.Write<Db2NoneChangesKeyword>(node.Keyword);
            }

            protected override Db2DataCapture CreateObject(SerializerContext ctx)
            {
                // Reads must follow the write order in WriteChildren exactly, because each
                // ctx.Read call takes the next value. A mismatch would put values in the wrong
                // member or fail the cast.
                return new Db2DataCapture((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (Db2NoneChangesKeyword)ctx.Read(), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DataCapture>
        {
            private Db2NoneChangesKeyword keyword;

            public Builder(Db2DataCapture origin = default(Db2DataCapture)) : base(origin)
            {
                if (origin is not null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId => Db2Constants.DataCapture;

            public Db2NoneChangesKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }

                set
                {
                    // Null is refused only for a builder without an Origin. With an Origin, a null
                    // keyword makes Copy fall back to the origin's Keyword.
                    if (this.Origin is null && value is null)
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");

                    this.keyword = value;
                    this.SetModified();
                }
            }

            protected override Db2DataCapture BuildImpl()
            {
                // With an Origin, the node is copied, so only Keyword can differ from the origin.
                // Otherwise the emitter builds a new node from the keyword and the collected
                // comments.
                if (this.Origin is object)
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.DataCapture(this.keyword, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter is converted into the builder's
                    // missing-member exception, so the failure is reported in the builder's own
                    // terms.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }

}
