/*
 * Represents a keyword followed by a parenthesized, comma-separated list of file format option
 * items, as an immutable syntax-tree node that can serve as a create-table option. The validating
 * constructors reject any null child, while the serializer rebuilds nodes through an unvalidated
 * constructor, reading children in the order they were written. GetSlot and SlotCount expose the
 * four children by index for generic traversal. Copy, Replace and the Builder each produce a new
 * node through TSqlEmit.Instance, and the Builder lets only the Items list be changed.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Children are kept in source order: Format_Options, Lpar, Items, Rpar. Serialization, GetSlot
    /// and Replace all rely on this order, so adding or reordering a child means updating all of
    /// them together.
    /// </summary>
    public class TSqlExternalFileFormatOptions : TSqlCompound, ISqlCreateTableOption
    {
        #region Children

        /// <summary>
        /// Format_Options Child
        /// </summary>
        public readonly TSqlKeyword Format_Options;

        /// <summary>
        /// Lpar Child
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Items Child
        /// </summary>
        public readonly Sequence<TSqlFileFormatOptionItem, SqlComma> Items;

        /// <summary>
        /// Rpar Child
        /// </summary>
        public readonly SqlPunctuator Rpar;

        #endregion Children


        #region Constants

        /// <summary>
        /// NodeName (ExternalFileFormatOptions)
        /// </summary>
        public const string NodeName = "ExternalFileFormatOptions";

        #endregion Constants


        #region NodeFactory Definitions

        /// <summary>
        /// Instance Factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Factory (TSqlExternalFileFormatOptions)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlExternalFileFormatOptions,Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field, so later
                // reads return the same NodeFactory.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion NodeFactory Definitions


        #region Serialization

        #region Serializer Definitions

        /// <summary>
        /// Serializer (Zenletia.Common.Serialization.ISerializerDelegate)
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlExternalFileFormatOptions>
        {
            /// <summary>
            /// Returning the class's own constant keeps the serializer's Key identical to the
            /// node's UniqueKey.
            /// </summary>
            public override long Key { get { return TSqlExternalFileFormatOptions.uniqueKey; } }

            #region Write Methods

            /// <summary>
            /// The order here is keyword, opening parenthesis, item sequence, closing parenthesis.
            /// CreateObject must read in exactly this order, or each cast there would receive the
            /// wrong child.
            /// </summary>
            protected override void WriteChildren(TSqlExternalFileFormatOptions node, SerializerContext ctx)
            {
                ctx.Write(node.Format_Options);
                ctx.Write(node.Lpar);
                node.Items.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            #endregion Write Methods


            #region Read Methods

            /// <summary>
            /// Passing 0 as the last argument selects the protected filler constructor, which skips
            /// MemberValidation, so deserialized children are not null-checked again.
            /// </summary>
            protected override TSqlExternalFileFormatOptions CreateObject(SerializerContext ctx)
            {
                return new TSqlExternalFileFormatOptions(
                    (TSqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<TSqlFileFormatOptionItem, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
            #endregion Read Methods

        }
        #endregion Serializer Definitions


        #region Unique Key

        public long UniqueKey { get { return uniqueKey; } }
        /// <summary>
        /// This constant is shared by UniqueKey and Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723842128422;

        #endregion Unique Key
        #endregion Serialization


        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the chained this(...) call because a constructor
        /// initializer cannot hold statements. It either throws or returns true, so the conditional
        /// always forwards format_Options unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExternalFileFormatOptions(TSqlKeyword format_Options, SqlPunctuator lpar, Sequence<TSqlFileFormatOptionItem, SqlComma> items, SqlPunctuator rpar) : this(MemberValidation(format_Options, lpar, items, rpar)?format_Options:null, lpar, items, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword format_Options, SqlPunctuator lpar, Sequence<TSqlFileFormatOptionItem, SqlComma> items, SqlPunctuator rpar)
        {
            // The children are checked in declaration order, and only the first null one is named.
            // For example, if both lpar and rpar are null, the exception's parameter name is Lpar.
            // Casting to object forces a reference comparison, so no overloaded == operator is
            // involved.
            var nullMemberName = (object)format_Options == null ? "Format_Options" : (object)lpar == null ? "Lpar" : (object)items == null ? "Items" : (object)rpar == null ? "Rpar" : null;
            if (nullMemberName != null) throw new System.ArgumentNullException(nullMemberName, "TSqlExternalFileFormatOptions must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the validating internal
        /// constructor, and its value is ignored; 0 is passed to the base with no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatOptions(TSqlKeyword format_Options, SqlPunctuator lpar, Sequence<TSqlFileFormatOptionItem, SqlComma> items, SqlPunctuator rpar, int __filler) : base(0) {
            this.Format_Options = format_Options;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }

        /// <summary>
        /// This applies the same null check, then hands the location to the protected overload,
        /// which passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExternalFileFormatOptions(TSqlKeyword format_Options, SqlPunctuator lpar, Sequence<TSqlFileFormatOptionItem, SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(format_Options, lpar, items, rpar)?format_Options:null, lpar, items, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatOptions(ref LocationInfo locationInfo, TSqlKeyword format_Options, SqlPunctuator lpar, Sequence<TSqlFileFormatOptionItem, SqlComma> items, SqlPunctuator rpar) : base(ref locationInfo, false) {
            this.Format_Options = format_Options;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }

        /// <summary>
        /// All children stay null here, and the caller's error flag is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        #endregion Constructors

        #region AST Implementation

        /// <summary>
        /// NodeFactory uses this constructor to build an error node that keeps the raw text atoms
        /// instead of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExternalFileFormatOptions(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This error node carries only a location; true is passed as the error flag and every
        /// child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExternalFileFormatOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlExternalFileFormatOptions(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ExternalFileFormatOptions; } }

        /// <summary>
        /// Indexes 0 to 3 map onto the children in declaration order, and the Items slot leaves
        /// filling to the sequence's own Fill. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Format_Options);
                case 1: return slot.Fill(Lpar);
                case 2: return Items.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must match the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion AST Implementation

        #region API Methods

        #region With Methods

        /// <summary>
        /// Only Items can be replaced. Passing null keeps the current list, so an empty replacement
        /// has to be a non-null empty sequence. The keyword and parentheses are reused, and
        /// TrackCopy records the new node with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExternalFileFormatOptions Copy(Sequence<TSqlFileFormatOptionItem, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateExternalFileFormatOptions(this.Format_Options, this.Lpar, (object)items == null ? this.Items : items, this.Rpar);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this passes every child, including the keyword and both parentheses,
        /// through ctx.Apply before emitting the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateExternalFileFormatOptions(ctx.Apply(this.Format_Options), ctx.Apply(this.Lpar), ctx.Apply(this.Items), ctx.Apply(this.Rpar));
        }

        #endregion With Methods

        #endregion API Methods

        #region Builders
        /// <summary>
        /// NodeFactory implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlExternalFileFormatOptions,Builder>
        {
            protected override TSqlExternalFileFormatOptions CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlExternalFileFormatOptions(ref location);
            }

            protected override TSqlExternalFileFormatOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExternalFileFormatOptions(text);
            }

            public override Builder CreateBuilder(TSqlExternalFileFormatOptions node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Node Builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExternalFileFormatOptions>
        {
            #region Private Members

            /// <summary>
            /// This holds the origin's Items. With no origin it stays null until the Items setter
            /// runs.
            /// </summary>
            private Sequence<TSqlFileFormatOptionItem, SqlComma> items;

            /// <summary>
            /// This stays null until ItemsBuilder is read. Once it exists, BuildImpl builds from it
            /// and ignores the items field.
            /// </summary>
            private SequenceBuilder<TSqlFileFormatOptionItem, SqlComma> itemsBuilder;


            #endregion Private Members

            #region Constructors

            /// <summary>
            /// Without an origin nothing is copied, so Items starts null.
            /// </summary>
            public Builder(TSqlExternalFileFormatOptions origin = null) : base(origin)
            {
                if(origin == null) return;
                this.items = origin.Items;

            }
            #endregion Constructors

            #region Properties

            public override int TypeId { get { return TSqlConstants.ExternalFileFormatOptions; } }

            /// <summary>
            /// The builder is created from the current items on first read and then reused until
            /// the Items setter discards it.
            /// </summary>
            public SequenceBuilder<TSqlFileFormatOptionItem, SqlComma> ItemsBuilder { get { return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items)); } }

            /// <summary>
            /// Setting Items marks the builder modified and drops any existing ItemsBuilder, so
            /// edits made through an earlier ItemsBuilder are lost.
            /// </summary>
            public Sequence<TSqlFileFormatOptionItem, SqlComma> Items { get { return items; } set { items = value; this.SetModified(); itemsBuilder = null; } }

            #endregion Properties

            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keyword and
            /// parentheses; if Items was set to null and no ItemsBuilder exists, Copy also keeps
            /// the origin's list. Without an origin, TSqlEmit builds a fresh node from items and
            /// Comments. An ArgumentNullException for a missing child is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlExternalFileFormatOptions BuildImpl()
            {
                if(this.Origin != null)
                    return Origin.Copy(itemsBuilder?.Build() ?? items, base.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.ExternalFileFormatOptions(itemsBuilder?.Build() ?? items, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion Builders
        }
    }
}
