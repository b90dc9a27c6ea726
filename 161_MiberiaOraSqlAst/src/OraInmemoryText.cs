/*
 * Represents an immutable syntax-tree node holding a required keyword and a required choice
 * between a name list and a column-name-using sequence. The validating constructors reject a null
 * keyword or a choice with no value. GetSlot exposes both children, and Copy and Replace rebuild
 * the node through OraEmit.Instance. The nested Serializer writes the keyword and then the choice,
 * and reads them back in that order. The nested Builder keeps either a finished choice or a lazily
 * created choice builder, and it resolves that pair into a node by copying its origin or through
 * OraEmit.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    #region OraInmemoryText

    public class OraInmemoryText : OraCompound
    {
        /// <summary>
        /// Required. Validation throws when it is null; error nodes leave it at its default.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Text;
        /// <summary>
        /// Required. Validation rejects a choice whose Value is null, whichever alternative it
        /// holds.
        /// </summary>
        public readonly Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> Items;

		public const string NodeName = @"InmemoryText";

        private const long uniqueKey = 639276723778792207L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryText(global::Miberia.AnsiSql.AST.SqlKeyword text, Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items)
            : this(MemberValidation(text, items) ? text : null, items, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword text, Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items)
        {
            #pragma warning disable CS0472 // The result of the expression is always the same since a value of this type is never equal to 'null'
            // Text is tested first. If both members are null, the exception names "Text".
            if (null == text || null == items.Value)
                throw new ArgumentNullException(null == text ? "Text" : "Items", "OraInmemoryText must not contain null members.");
            #pragma warning restore CS0472 // The result of the expression is always the same since a value of this type is never equal to 'null'
            return true;
        }

        /// <summary>
        /// The filler int only separates this non-validating overload from the validating one.
        /// Serializer.CreateObject calls it, so deserialized members are not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInmemoryText(global::Miberia.AnsiSql.AST.SqlKeyword text, Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items, int __filler) : base(0)
        {
            this.Text = text;
            this.Items = items;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryText(global::Miberia.AnsiSql.AST.SqlKeyword text, Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(text, items) ? text : null, items)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInmemoryText(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword text, Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items) : base(ref locationInfo, false)
        {
            this.Text = text;
            this.Items = items;
        }

		/// <summary>
		/// Error or placeholder node with both members left at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInmemoryText(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            this.Text = default;
            this.Items = default;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInmemoryText(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInmemoryText(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInmemoryText(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.InmemoryText;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the choice, which fills the slot itself. Any other
        /// index throws, so these cases must stay in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Text);
                case 1: return Items.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory<OraInmemoryText, Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraInmemoryText, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInmemoryText, Builder>
        {
            protected override OraInmemoryText CreateErrorNode(ref LocationInfo location)
            {
                return new OraInmemoryText(ref location);
            }

            protected override OraInmemoryText CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInmemoryText(text);
            }

            public override Builder CreateBuilder(OraInmemoryText node)
            {
                return new Builder(node);
            }
        }

        #endregion NodeFactory

        #endregion Factory

        #region Copy Methods

        /// <summary>
        /// A choice whose Kind equals the default, such as the default argument, counts as "not
        /// given" and keeps the current Items. Any other Kind replaces them. The keyword is always
        /// reused, and TrackCopy links the copy to the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryText Copy(Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items = default(Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence>), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newOne = OraEmit.Instance.CreateInmemoryText(Text, items.Kind != default ? items : Items);
            TrackCopy(newOne, trackerTokenSource);
            return newOne;
        }

        /// <summary>
        /// Runs the replacer context over both children and builds a fresh node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateInmemoryText(ctx.Apply(Text), ctx.Apply(Items));
        }

        #endregion Copy Methods

        #region Serialization

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInmemoryText>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order, keyword first and then the choice, must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(OraInmemoryText node, SerializerContext ctx)
            {
                ctx.Write(node.Text);
                node.Items.Serialize(ctx);
            }

            protected override OraInmemoryText CreateObject(SerializerContext ctx)
            {
                return new OraInmemoryText((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence>.Read(ctx), 0);
            }
        }

        #endregion Serializer

        #endregion Serialization

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraInmemoryText>
        {
            /// <summary>
            /// The origin's choice is copied as-is. The keyword is not stored here; BuildImpl takes
            /// it from the origin through Copy.
            /// </summary>
            public Builder(OraInmemoryText origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    this.items = origin.Items;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.InmemoryText;
                }
            }

            private Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items;
			/// <summary>
			/// Stays null until ItemsBuilder is first read. It is then seeded from the items held
			/// at that moment.
			/// </summary>
			private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> itemsBuilder;
			public ChoiceBuilder<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> ItemsBuilder => itemsBuilder ?? (itemsBuilder = CreateChoiceBuilder<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence>(items));
            public Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> Items
            {
                get
                {
                    return items;
                }
                // A choice with a null value is rejected only when there is no origin. Setting
                // also discards any existing choice builder, so edits made through ItemsBuilder
                // before this call are lost.
                set
                {
                    if (null == Origin && value.Value == null)
                        throw new ArgumentNullException("value", "Items value can't be null.");
                    items = value;
                    SetModified();
					itemsBuilder = null;
                }
            }

            /// <summary>
            /// When a choice builder exists, its result is built and written back to the field, so
            /// later builds and reads see it. Otherwise the stored choice is used. With an origin,
            /// Copy keeps the origin's keyword, and a choice of default Kind keeps the origin's
            /// Items. Without an origin, OraEmit gets only the choice and the comments, and an
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraInmemoryText BuildImpl()
            {
                if (null != Origin)
                {
					var oldOrigin = Origin;
					// This local shadows the field, which is why the field is written through
					// this.items.
					Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items;
					if (itemsBuilder != null)
						this.items = items = itemsBuilder.Build();
					else
						 items = this.items;
                    return oldOrigin.Copy(items, CopyTrackerToken);
                }
                try
                {
					// Same resolution as the origin branch: the built choice is written back to
					// the field, and the local is what gets passed on.
					Choice<Miberia.AnsiSql.AST.SqlNameList, OraColumnNameUsingSequence> items;
					if (itemsBuilder != null)
						this.items = items = itemsBuilder.Build();
					else
						 items = this.items;
					return OraEmit.Instance.InmemoryText(items, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion Builder
    }

    #endregion OraInmemoryText
}
