/*
 * Holds a NO PRIMARY INDEX clause as an immutable compound node made of three required keywords
 * and an optional trailing comma. Internal constructors validate the keywords and then chain into
 * protected constructors that only assign fields. The serializer and the error-node paths call
 * those protected constructors directly. GetSlot and SlotCount expose the four children in source
 * order, and Copy and Replace rebuild the node through TdEmit. The nested Builder collects an
 * optional comma override, then builds either by copying its origin or by emitting a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdNoPrimaryIndex : TdIndexDefinition
    {
        #region Node members
        /// <summary>
        /// Required keyword children; the internal constructors reject a default value for any of
        /// them through MemberValidation.
        /// </summary>
        public readonly SqlKeyword No;
        public readonly SqlKeyword Primary;
        public readonly SqlKeyword Index;
        /// <summary>
        /// Optional trailing comma; an empty Option means the clause has no comma, and slot 3 is
        /// filled from the Option itself.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        #endregion

        public const string NodeName = "NoPrimaryIndex";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        private const long uniqueKey = 639276723624077599L;

        #region Constructors
        /// <summary>
        /// A constructor initializer cannot run statements, so MemberValidation is called inside
        /// the argument expression. It either returns true or throws, so no is passed through
        /// unchanged. The trailing 0 only selects the field-assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNoPrimaryIndex(SqlKeyword no, SqlKeyword primary, SqlKeyword index, Option<SqlPunctuator> comma)
        : this((MemberValidation(no, primary, index) ? no : default), primary, index, comma, 0)
        { }

        /// <summary>
        /// Checks members in the order No, Primary, Index and throws ArgumentNullException naming
        /// the first default one. For example, a null Primary together with a null Index reports
        /// "Primary". Comma is optional and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword no, SqlKeyword primary, SqlKeyword index)
        {
            var paramName = no == default ? "No" : primary == default ? "Primary" : index == default ? "Index" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "TdNoPrimaryIndex must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without validation; __filler only distinguishes this overload from the
        /// internal one with the same member parameters. Serializer.CreateObject calls it directly,
        /// so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNoPrimaryIndex(SqlKeyword no, SqlKeyword primary, SqlKeyword index, Option<SqlPunctuator> comma, int __filler)
        :base(0)
        {
            this.No = no;
            this.Primary = primary;
            this.Index = index;
            this.Comma = comma;
        }

        /// <summary>
        /// Uses the same in-argument validation as the first constructor but records the source
        /// location through the protected overload, which passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNoPrimaryIndex(SqlKeyword no, SqlKeyword primary, SqlKeyword index, Option<SqlPunctuator> comma, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(no, primary, index) ? no : default, primary, index, comma)
        { }

        [ExcludeFromCodeCoverage]
        protected TdNoPrimaryIndex(
            ref LocationInfo locationInfo,
            SqlKeyword no, SqlKeyword primary, SqlKeyword index, Option<SqlPunctuator> comma
        )
        : base(ref locationInfo, false)
        {
            this.No = no;
            this.Primary = primary;
            this.Index = index;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected TdNoPrimaryIndex(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// These are the error-node constructors used by NodeFactory. The text overload keeps raw
        /// atoms, and the location overload marks the node as an error by passing true. Both leave
        /// every member field at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNoPrimaryIndex(Sequence<PlainAtom> text)
        : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdNoPrimaryIndex(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected TdNoPrimaryIndex(PlainAtom node)
        : base(node)
        { }
        #endregion

        #region Compound structure members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.NoPrimaryIndex; } }

        /// <summary>
        /// Maps slot indices to children in source order: 0 No, 1 Primary, 2 Index, 3 Comma, with
        /// the optional comma filling its slot through the Option. Any other index throws, so
        /// SlotCount must stay at 4 and change together with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.No);
                case 1: return slot.Fill(this.Primary);
                case 2: return slot.Fill(this.Index);
                case 3: return this.Comma.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion

        #region Accessors
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdNoPrimaryIndex, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Modifiers
        /// <summary>
        /// The comma argument is tri-state: null keeps the current Comma, true inserts a new comma
        /// punctuator and false removes it. The three keywords are always reused. TrackCopy then
        /// links the new node to this one through the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNoPrimaryIndex Copy(
            bool? comma = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = TdEmit.Instance.CreateNoPrimaryIndex(
                no: No,
                primary: Primary,
                index: Index,
                comma: comma == null ? Comma : comma.Value ? new Option<SqlPunctuator>(Punctuator.Comma) : Option.Empty
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes every child, including the optional comma, through the replacer context and
        /// rebuilds, so replaced children keep their positions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateNoPrimaryIndex(
                no:      ctx.Apply<SqlKeyword>(this.No),
                primary: ctx.Apply<SqlKeyword>(this.Primary),
                index:   ctx.Apply<SqlKeyword>(this.Index),
                comma:   ctx.Apply<SqlPunctuator>(this.Comma)
            );
        }
        #endregion

        #region Private members
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdNoPrimaryIndex, Builder>
        {
            protected override TdNoPrimaryIndex CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TdNoPrimaryIndex(ref location); }
            protected override TdNoPrimaryIndex CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) { return new TdNoPrimaryIndex(text); }

            public override Builder CreateBuilder(TdNoPrimaryIndex node) { return new Builder(node); }
        }
        /// <summary>
        /// Exported as an ISerializerDelegate for composition. Reads are positional, so
        /// WriteChildren and CreateObject must keep the same order: No, Primary, Index, then the
        /// comma option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdNoPrimaryIndex>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdNoPrimaryIndex node, SerializerContext ctx)
            {
                ctx.Write(node.No);
                ctx.Write(node.Primary);
                ctx.Write(node.Index);
                node.Comma.Serialize(ctx);
            }
            protected override TdNoPrimaryIndex CreateObject(SerializerContext ctx)
            {
                return new TdNoPrimaryIndex(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    0
                );
            }

        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdNoPrimaryIndex> 
        {
            #region Constructor
            /// <summary>
            /// Sets comma only when the origin has one; otherwise comma stays null. A null comma at
            /// build time keeps the origin's Comma, which is then absent anyway, so an untouched
            /// builder reproduces the origin.
            /// </summary>
            public Builder(TdNoPrimaryIndex origin = default): base(origin)
            {
                if(origin != default)
                {
                    if(origin.Comma.HasValue) { this.comma = origin.Comma.HasValue; }
                }
            }

            public override int TypeId { get { return TdConstants.NoPrimaryIndex; } }
            #endregion
            #region Members
            bool? comma;
            #endregion
            #region Accessors
            /// <summary>
            /// Setting the property, even to null, marks the builder modified.
            /// </summary>
            public bool? Comma { get { return comma; } set { comma = value; SetModified(); } }
            #endregion
            #region Implementation
            /// <summary>
            /// With an origin, builds by copying it with the comma override and the builder's
            /// tracker token. Without one, only the comma choice and the collected comments go to
            /// TdEmit, and any ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdNoPrimaryIndex BuildImpl() 
            {
                if (Origin != default)
                {
                    return Origin.Copy(
                        comma,
                        this.CopyTrackerToken
                    );
                }
                try
                {
                    return TdEmit.Instance.NoPrimaryIndex(
                        comma : comma,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
            #endregion
        }
        #endregion
    }
}
