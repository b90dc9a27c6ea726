/*
 * Represents a T-SQL date/time data type in the syntax tree as four children: an optional opening
 * bracket, a required date/time keyword, an optional closing bracket and an optional size. The
 * keyword's Kind serves as the node's SqlType value, and GetSize hands back the size child. Nodes
 * come from validating constructors, from Copy and Replace (both go through TSqlEmit), from the
 * Builder, or from the Serializer, which reads children back in the same order that GetSlot and
 * WriteChildren use. The factory also supplies error nodes that carry only a location or raw text.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDateTimes : SqlDateTime, ITSqlAst
    {
        /// <summary>
        /// Optional opening bracket; when Copy or the Builder is told to add one, it uses the
        /// standard Lbracket punctuator.
        /// </summary>
        public readonly Option<SqlPunctuator> Lbracket;

        /// <summary>
        /// Required child: every validating constructor rejects null here, and its Kind gives the
        /// node's Value.
        /// </summary>
        public readonly TSqlDateTimeKeyword Alias;

        public readonly Option<SqlPunctuator> Rbracket;

        /// <summary>
        /// Optional size after the keyword; it is slot 3 and the last child serialized.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Offset;

        public const string NodeName = "DateTimes";

        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Constant returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842636292L;

        /// <summary>
        /// A plain cast, so each Kind value must line up numerically with the matching SqlType
        /// value.
        /// </summary>
        public override SqlType Value => (SqlType)Alias.Kind;

        public override SqlDataTypeSize GetSize() => Offset.Value;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlDateTimeKeyword alias)
        {
            // Only Alias is checked, because the brackets and Offset are Options and may
            // legitimately be empty.
            string missing = alias is null ? "Alias" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TSqlDateTimes must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validation sits in the argument list because a constructor initializer cannot hold
        /// statements. MemberValidation either throws or returns true, so lbracket always passes
        /// through unchanged. The trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDateTimes(Option<SqlPunctuator> lbracket, TSqlDateTimeKeyword alias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> offset) : this(MemberValidation(alias) ? lbracket : default, alias, rbracket, offset, 0) { }

        /// <summary>
        /// Same check, then chains to the location-aware constructor, which passes false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDateTimes(Option<SqlPunctuator> lbracket, TSqlDateTimeKeyword alias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> offset, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alias) ? lbracket : default, alias, rbracket, offset) { }

        /// <summary>
        /// The unused __filler parameter only separates this unchecked overload from the validating
        /// one with the same first four parameters; the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDateTimes(Option<SqlPunctuator> lbracket, TSqlDateTimeKeyword alias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> offset, int __filler)
            : base(0)
        {
            _ = InitToken;
            Lbracket = lbracket;
            Alias = alias;
            Rbracket = rbracket;
            Offset = offset;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDateTimes(ref LocationInfo locationInfo, Option<SqlPunctuator> lbracket, TSqlDateTimeKeyword alias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> offset)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Lbracket = lbracket;
            Alias = alias;
            Rbracket = rbracket;
            Offset = offset;
        }

        /// <summary>
        /// Error-node constructors pass the error flag or raw text to the base and leave every
        /// child field unset, so Alias is null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDateTimes(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDateTimes(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDateTimes(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDateTimes(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Copies the language-wide InitToken once for the type; the runtime runs this before any
        /// constructor body, which each reads the field.
        /// </summary>
        static TSqlDateTimes()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.DateTimes;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0 to 3 is Lbracket, Alias, Rbracket, Offset, matching SlotCount. The
            // Options fill the slot themselves, while Alias is filled directly.
            switch (index)
            {
                case 0:
                    return Lbracket.Fill(ref slot);
                case 1:
                    return slot.Fill(Alias);
                case 2:
                    return Rbracket.Fill(ref slot);
                case 3:
                    return Offset.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDateTimes, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Each argument left null keeps the current child. For brackets, true inserts the standard
        /// punctuator and false removes it; for example, Copy(lbracket: false, rbracket: false)
        /// keeps Alias and Offset but drops both brackets. Offset is a nullable Option so callers
        /// can pass an empty Option to clear the size, which plain null would treat as keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDateTimes Copy(bool? lbracket = default, TSqlDateTimeKeyword alias = null, bool? rbracket = default, Option<SqlDataTypeSize>? offset = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SqlPunctuator> newLbracket = Lbracket;
            if (lbracket.HasValue)
            {
                newLbracket = lbracket.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lbracket : (Option<SqlPunctuator>)Option.Empty;
            }

            Option<SqlPunctuator> newRbracket = Rbracket;
            if (rbracket.HasValue)
            {
                newRbracket = rbracket.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rbracket : (Option<SqlPunctuator>)Option.Empty;
            }

            TSqlDateTimes copy = TSqlEmit.Instance.CreateDateTimes(newLbracket, alias ?? Alias, newRbracket, offset ?? Offset);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the results are reassembled in
            // slot order.
            return TSqlEmit.Instance.CreateDateTimes(ctx.Apply<SqlPunctuator>(Lbracket), ctx.Apply<TSqlDateTimeKeyword>(Alias), ctx.Apply<SqlPunctuator>(Rbracket), ctx.Apply<SqlDataTypeSize>(Offset));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Makes error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDateTimes, TSqlDateTimes.Builder>
        {
            protected override TSqlDateTimes CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDateTimes(ref location);
            }

            protected override TSqlDateTimes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDateTimes(text);
            }

            public override TSqlDateTimes.Builder CreateBuilder(TSqlDateTimes node)
            {
                return new TSqlDateTimes.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlDateTimes>
        {
            public override long Key => TSqlDateTimes.uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, or deserialized
            /// children land in the wrong fields.
            /// </summary>
            protected override void WriteChildren(TSqlDateTimes node, SerializerContext ctx)
            {
                node.Lbracket.Serialize(ctx);
                ctx.Write<TSqlDateTimeKeyword>(node.Alias);
                node.Rbracket.Serialize(ctx);
                node.Offset.Serialize(ctx);
            }

            protected override TSqlDateTimes CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, so a null Alias read from the stream is not rejected
                // here.
                return new TSqlDateTimes(
                    Option<SqlPunctuator>.Read(ctx),
                    (TSqlDateTimeKeyword)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<SqlDataTypeSize>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDateTimes>
        {
            /// <summary>
            /// Null means keep the origin's bracket when building from an origin. The constructor
            /// sets true only when the origin has the bracket, so an absent bracket stays null.
            /// </summary>
            private bool? lbracket;

            private TSqlDateTimeKeyword alias;

            private bool? rbracket;

            /// <summary>
            /// Holds either a finished size node or a nested builder; BuildImpl prefers the nested
            /// builder's result.
            /// </summary>
            private BaseBuilder.Member<SqlDataTypeSize> offset;

            public Builder(TSqlDateTimes origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Lbracket.HasValue)
                    {
                        lbracket = true;
                    }

                    alias = origin.Alias;
                    if (origin.Rbracket.HasValue)
                    {
                        rbracket = true;
                    }

                    if (origin.Offset.HasValue)
                    {
                        offset.Value = origin.Offset.Value;
                    }
                }
            }

            public override int TypeId => TSqlConstants.DateTimes;

            public bool? Lbracket
            {
                get => lbracket;
                set
                {
                    lbracket = value;
                    SetModified();
                }
            }

            public TSqlDateTimeKeyword Alias
            {
                get => alias;
                set
                {
                    // Null is accepted once an origin exists, because Copy then falls back to the
                    // origin's Alias.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Alias value can't be null.");
                    }

                    alias = value;
                    SetModified();
                }
            }

            public bool? Rbracket
            {
                get => rbracket;
                set
                {
                    rbracket = value;
                    SetModified();
                }
            }

            public SqlDataTypeSize Offset
            {
                get => offset.Value;
                set => offset.SetValue(value, this);
            }

            public TBuilder GetOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref offset);
            }

            public void SetOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize
            {
                offset.SetBuilder((IAstBuilder<SqlDataTypeSize>)builder, this);
            }

            public MemberProxy<SqlDataTypeSize> GetOffsetSlot()
            {
                // The proxy reaches the offset field by reference, so edits made through it change
                // this builder's member directly.
                return BaseBuilder.CreateMemberProxy<Builder, SqlDataTypeSize>(this, (Builder builder) => ref builder.offset);
            }

            protected override TSqlDateTimes BuildImpl()
            {
                // With an origin, building is a Copy, so null brackets and a null alias keep the
                // origin's children, and the tracker token links the result.
                if (Origin is not null)
                {
                    return Origin.Copy(lbracket, alias, rbracket, Option.New<SqlDataTypeSize>(((IBuilder<SqlDataTypeSize>)offset.Builder)?.Build() ?? offset.Value), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, TSqlEmit builds a fresh node with the collected comments.
                    // A null Alias surfaces here as ArgumentNullException and is rethrown as the
                    // builder's missing-member exception.
                    return TSqlEmit.Instance.DateTimes(alias, lbracket, rbracket, ((IBuilder<SqlDataTypeSize>)offset.Builder)?.Build() ?? offset.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
