/*
 * Models a DB2 column-definition option made of three keyword tokens, held as COMPRESS, System and
 * Default, as an immutable syntax-tree node. The validating constructors reject any null child.
 * The protected constructors used by the serializer and for error nodes skip that check. GetSlot,
 * the serializer and Replace all walk the children in the same order: COMPRESS, System, Default.
 * Copy and Replace get new instances from Db2Emit.Instance, and the nested Builder either copies
 * an existing node or asks Db2Emit for a fresh one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2ColumnOptionCompressSystem : Db2Compound, ISqlColumnDefinitionOption
    {
        /// <summary>
        /// MemberValidation runs inside the argument list before the chained constructor and throws
        /// on any null child. Because it only ever returns true, the ternary always passes cOMPRESS
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnOptionCompressSystem(Db2Keyword cOMPRESS, SqlKeyword system, SqlKeyword @default)
        : this(MemberValidation(cOMPRESS, system, @default) ? cOMPRESS : null, system, @default, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword cOMPRESS, SqlKeyword system, SqlKeyword @default)
        {
            string nullArg = cOMPRESS == null ? "COMPRESS" :
                               system == null ? "System" :
                               @default == null ? "Default" :
                               null;
            if (nullArg != null)
            {
                throw new ArgumentNullException(nullArg, $"{nameof(Db2ColumnOptionCompressSystem)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor: the unused int parameter keeps this overload apart from the
        /// validating one. Serializer.CreateObject calls it, so deserialized children reach the
        /// fields without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionCompressSystem(Db2Keyword COMPRESS, SqlKeyword System, SqlKeyword Default, int __filler)
            : base(0)
        {
            this.Default = Default;
            this.COMPRESS = COMPRESS;
            this.System = System;
        }

        /// <summary>
        /// Runs the same null check as the three-argument constructor and also records the source
        /// location; the base call passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnOptionCompressSystem(Db2Keyword cOMPRESS, SqlKeyword system, SqlKeyword @default, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cOMPRESS, system, @default) ? cOMPRESS : null, system, @default) { }
        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionCompressSystem(ref LocationInfo locationInfo, Db2Keyword cOMPRESS, SqlKeyword system, SqlKeyword @default)
            : base(ref locationInfo, false)
        {
            this.Default = @default;
            this.COMPRESS = cOMPRESS;
            this.System = system;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionCompressSystem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-node constructors that the NodeFactory uses, built from unparsed text or from a
        /// location with the error flag set to true. No child fields are assigned, so they stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnOptionCompressSystem(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnOptionCompressSystem(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionCompressSystem(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ColumnOptionCompressSystem;
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 3;
        /// <summary>
        /// Slot order must match WriteChildren and CreateObject. Any index outside 0 to 2, negative
        /// ones included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.COMPRESS);
                case 1: return slot.Fill(this.System);
                case 2: return slot.Fill(this.Default);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnOptionCompressSystem, Builder> Factory => factory ?? (factory = new NodeFactory());

        public const string NodeName = "ColumnOptionCompressSystem";

        // Memebers
        public readonly Db2Keyword COMPRESS;
        public readonly SqlKeyword System;
        public readonly SqlKeyword Default;
        /// <summary>
        /// Passes the same three child references to Db2Emit, then hands the new node and the
        /// optional token source to TrackCopy before returning it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ColumnOptionCompressSystem Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateColumnOptionCompressSystem(COMPRESS, System, Default);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child separately and builds a new node from the
        /// three results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateColumnOptionCompressSystem(ctx.Apply(COMPRESS), ctx.Apply(System), ctx.Apply(Default));
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ColumnOptionCompressSystem, Builder>
        {
            protected override Db2ColumnOptionCompressSystem CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ColumnOptionCompressSystem(ref location);
            }

            protected override Db2ColumnOptionCompressSystem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ColumnOptionCompressSystem(text);
            }

            public override Builder CreateBuilder(Db2ColumnOptionCompressSystem node)
            {
                return new Builder(node);
            }
        }
        private const Int64 uniqueKey = 639276723740085599L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ColumnOptionCompressSystem>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2ColumnOptionCompressSystem node, SerializerContext ctx)
            {
                ctx.Write(node.COMPRESS);
                ctx.Write(node.System);
                ctx.Write(node.Default);
            }

            /// <summary>
            /// Reads the children back in the order WriteChildren wrote them, since C# evaluates
            /// the arguments left to right. The non-validating constructor means a null child read
            /// back is not rejected here.
            /// </summary>
            protected override Db2ColumnOptionCompressSystem CreateObject(SerializerContext ctx)
            {
                return new Db2ColumnOptionCompressSystem((Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ColumnOptionCompressSystem>
        {
            [ExcludeFromCodeCoverage]
            public Builder(Db2ColumnOptionCompressSystem origin = null)
                : base(origin)
            { }

            public override int TypeId
            {
                [ExcludeFromCodeCoverage]
                get { return Db2Constants.ColumnOptionCompressSystem; }
            }

            /// <summary>
            /// This builder has no member setters, so with an origin it only copies that node.
            /// Otherwise it asks Db2Emit for a node from the collected comments alone, and any
            /// ArgumentNullException from that call is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Db2ColumnOptionCompressSystem BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.ColumnOptionCompressSystem(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
