/*
 * Represents an optional No keyword followed by the Auto and Compress keywords as an immutable
 * syntax-tree node with three child slots. Internal constructors require Auto and Compress but
 * accept an empty No, then chain to protected constructors that store the fields. Copy, Replace,
 * the Builder and the nested Serializer all produce new nodes rather than changing an existing
 * one. In Copy and the Builder, the No child is controlled by a nullable bool instead of a keyword
 * node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAutoCompress : TdCompound
    {
        /// <summary>
        /// Empty when the keyword is absent; unlike Auto and Compress, it is never validated.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly TdKeyword Auto;
        public readonly TdKeyword Compress;
        public const string NodeName = "AutoCompress";

        /// <summary>
        /// Checks Auto before Compress and either returns true or throws; No is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword auto, TdKeyword compress)
        {
            var paramName = (auto == null) ? "Auto"
                  : (compress == null) ? "Compress"
                  : null;

            if (paramName != null) throw new ArgumentNullException(paramName, "TdAutoCompress must not contain null members.");
            return true;
        }
        /// <summary>
        /// Validation runs inside the initializer. Since it never returns false, the default branch
        /// is never taken and No passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAutoCompress(Option<SqlKeyword> no, TdKeyword auto, TdKeyword compress) : this(MemberValidation(auto, compress) ? no : default, auto, compress, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdAutoCompress(Option<SqlKeyword> no, TdKeyword auto, TdKeyword compress, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(auto, compress) ? no : default, auto, compress) { }

        /// <summary>
        /// Storing overload with no validation, selected by the int argument; the Serializer uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAutoCompress(Option<SqlKeyword> no, TdKeyword auto, TdKeyword compress, int __filler)
            : base(0)
        {
            this.No = no;
            this.Auto = auto;
            this.Compress = compress;
        }
        [ExcludeFromCodeCoverage]
        protected TdAutoCompress(ref LocationInfo locationInfo, Option<SqlKeyword> no, TdKeyword auto, TdKeyword compress)
            : base(ref locationInfo, false)
        {
            this.No = no;
            this.Auto = auto;
            this.Compress = compress;
        }
        /// <summary>
        /// This error constructor and the ones below leave all three fields at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAutoCompress(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdAutoCompress(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdAutoCompress(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdAutoCompress(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.AutoCompress; } }
        /// <summary>
        /// Slot 0 is the optional No, filled through the option's own Fill so the empty case is
        /// handled there. Slots 1 and 2 are Auto and Compress, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.No.Fill(ref slot);
                case 1: return slot.Fill(this.Auto);
                case 2: return slot.Fill(this.Compress);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdAutoCompress, TdAutoCompress.Builder>
        {
            protected override TdAutoCompress CreateErrorNode(ref LocationInfo location)
            {
                return new TdAutoCompress(ref location);
            }

            protected override TdAutoCompress CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAutoCompress(text);
            }

            public override Builder CreateBuilder(TdAutoCompress node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access and then cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAutoCompress, TdAutoCompress.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        private const long uniqueKey = 639276723623939496L;
        /// <summary>
        /// The nullable flag decides No: null keeps this node's No, true sets the No keyword and
        /// false empties it. For example, Copy(false) on a node that has No yields Auto Compress
        /// without it. Auto and Compress always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAutoCompress Copy(bool? no = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateAutoCompress(
                no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)(Miberia.AnsiSql.AST.Keyword.No) : Option<SqlKeyword>.Empty) : this.No
, this.Auto
, this.Compress
);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Writes No through the option's own serializer, then Auto and Compress. CreateObject
        /// reads them back in that order and bypasses validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAutoCompress>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdAutoCompress node, SerializerContext ctx)
            {
                node.No.Serialize(ctx);
                ctx.Write(node.Auto);
                ctx.Write(node.Compress);
            }

            protected override TdAutoCompress CreateObject(SerializerContext ctx)
            {
                return new TdAutoCompress(
                    Option<SqlKeyword>.Read(ctx)
, (TdKeyword)ctx.Read()
, (TdKeyword)ctx.Read()
, 0);
            }
        }
        /// <summary>
        /// Each child, including the optional No, goes through the replacer before TdEmit creates
        /// the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAutoCompress(
                ctx.Apply(this.No)
, ctx.Apply(this.Auto)
, ctx.Apply(this.Compress)
);
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAutoCompress>
        {
            /// <summary>
            /// Null means no change is requested; Copy shows how true and false are applied.
            /// </summary>
            private bool? no;

            public Builder(TdAutoCompress origin = null)
                : base(origin)
            {
                if (origin == null)
                {
                }
                else
                {
                    // Stores true when the origin has No. An origin without it leaves the flag
                    // null rather than false, which Copy treats as keeping the origin's empty No.
                    if (origin.No.HasValue) this.no = origin.No.HasValue;
                }
            }

            public override int TypeId { get { return TdConstants.AutoCompress; } }

            public bool? No
            {
                get { return no; }
                // Any assignment marks the builder as modified, even if the value is unchanged.
                set
                {
                    no = value;
                    SetModified();
                }
            }

            protected override TdAutoCompress BuildImpl()
            {
                // With an origin, Copy applies the flag and the copy-tracker token. Otherwise
                // TdEmit.AutoCompress receives only the flag and Comments, and an
                // ArgumentNullException is rethrown as the builder's missing-member exception.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        no
                        , CopyTrackerToken
);
                }
                try
                {
                    return TdEmit.Instance.AutoCompress(
                        no
                        , Comments
);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
