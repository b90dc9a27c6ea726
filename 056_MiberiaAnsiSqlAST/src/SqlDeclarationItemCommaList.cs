/*
 * Represents a comma-separated list of SQL declaration items as an immutable syntax-tree node that
 * exposes its items through GetDeclarationItems. Parsed or validated nodes come through the
 * internal constructors, which reject a null list before chaining to the protected constructors
 * that store it. Error nodes come from NodeFactory and leave List unset. Copy and Replace rebuild
 * the node through SqlEmit.Instance, the Serializer writes and reads the single List child, and
 * Builder gathers edits and turns them into a new node or a copy of its origin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {

    // Grammar rules:
    // - ansiSql/declarationItemCommaList is ansiSql/declarationItem (SqlComma ansiSql/declarationItem)*
    public class SqlDeclarationItemCommaList : SqlDeclareStatementBody {
        /// <summary>
        /// Declaration items with their comma separators, kept in the parsed order; this is the
        /// node's only child, exposed as slot 0.
        /// </summary>
        public readonly Sequence<ISqlDeclarationItem, SqlComma> List;

        public const string NodeName = "DeclarationItemCommaList";

        /// <summary>
        /// Returning List directly yields the items themselves as ISqlDeclarationItem values.
        /// </summary>
        public override IEnumerable<ISqlDeclarationItem> GetDeclarationItems()
        {
            return List;
        }

        /// <summary>
        /// MemberValidation runs inside the argument expression, so it throws before any base
        /// constructor runs; it only ever returns true, so the ternary always passes list through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDeclarationItemCommaList(Sequence<ISqlDeclarationItem, SqlComma> list)
            : this(MemberValidation(list) ? list : null, __filler: 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null list; an empty but non-null sequence passes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<ISqlDeclarationItem, SqlComma> list)
        {
            if (list is null)
            {
                throw new ArgumentNullException(nameof(List), "SqlDeclarationItemCommaList must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler parameter only gives this storing constructor a distinct signature from the
        /// validating one, so it skips the null check; the Serializer relies on this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemCommaList(Sequence<ISqlDeclarationItem, SqlComma> list, int __filler)
            : base(0)
        {
            this.List = list;
        }

        /// <summary>
        /// Same null check as the plain internal constructor, then records the source location
        /// through the non-error base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDeclarationItemCommaList(Sequence<ISqlDeclarationItem, SqlComma> list, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(list) ? list : null)    
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemCommaList(ref LocationInfo locationInfo, Sequence<ISqlDeclarationItem, SqlComma> list) : base(ref locationInfo, false)
        {
            this.List = list;
        }

        /// <summary>
        /// Error-node constructors such as this one never assign List, so code reading List must
        /// allow for null on error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemCommaList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; List stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDeclarationItemCommaList(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDeclarationItemCommaList(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemCommaList(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.DeclarationItemCommaList; }

        /// <summary>
        /// Slot 0 is filled from List; any other index throws, which keeps this in line with
        /// SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.List.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 1; }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDeclarationItemCommaList, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get => factory ?? (factory = new NodeFactory());
        }

        /// <summary>
        /// A null list argument means keep this node's List, so Copy(null) copies the items
        /// unchanged; TrackCopy then links the new node to the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDeclarationItemCommaList Copy(
            Sequence<ISqlDeclarationItem, SqlComma> list = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDeclarationItemCommaList copy
                = SqlEmit.Instance.CreateDeclarationItemCommaList(
                    list ?? this.List);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// ctx.Apply transforms the list, and a fresh node is built from the result rather than
        /// altering this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDeclarationItemCommaList(
                ctx.Apply(List));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDeclarationItemCommaList, Builder>
        {
            /// <summary>
            /// Location-based error nodes are marked as errors through the base constructor and
            /// carry no list.
            /// </summary>
            protected override SqlDeclarationItemCommaList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDeclarationItemCommaList(ref location);
            }

            protected override SqlDeclarationItemCommaList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDeclarationItemCommaList(text);
            }

            public override Builder CreateBuilder(SqlDeclarationItemCommaList node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDeclarationItemCommaList>
        {
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Identifies this node type in serialized data; it differs from the keys of the other
            /// node serializers here.
            /// </summary>
            private const long uniqueKey = 639276723485565180L;

            protected override void WriteChildren(SqlDeclarationItemCommaList node, SerializerContext ctx)
            {
                SequenceExt.Serialize(node.List, ctx);
            }

            /// <summary>
            /// Reads the list back and uses the unchecked __filler constructor, mirroring
            /// WriteChildren's single child.
            /// </summary>
            protected override SqlDeclarationItemCommaList CreateObject(SerializerContext ctx)
            {
                return new SqlDeclarationItemCommaList(
                    Sequence<ISqlDeclarationItem, SqlComma>.Read(ctx), __filler: 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDeclarationItemCommaList>
        {
            /// <summary>
            /// Starts as the origin's List, or null when there is no origin.
            /// </summary>
            private Sequence<ISqlDeclarationItem, SqlComma> list;

            public Builder(SqlDeclarationItemCommaList origin = null) : base(origin)
            {
                if (origin is object)
                {
                    list = origin.List;
                }
            }

            public override int TypeId
            {
                get => SqlConstants.DeclarationItemCommaList;
            }

            private SequenceBuilder<ISqlDeclarationItem, SqlComma> listBuilder;
            public SequenceBuilder<ISqlDeclarationItem, SqlComma> ListBuilder
            {
                // The sequence builder is created lazily from the current list and then holds
                // pending per-item edits.
                get => listBuilder ?? (listBuilder = CreateSequenceBuilder(list));
            }

            public Sequence<ISqlDeclarationItem, SqlComma> List
            {
                get => list;
                // Replacing the whole list drops any sequence builder, so edits made through an
                // earlier ListBuilder are discarded.
                set
                {
                    list = value;
                    SetModified();
                    listBuilder = null;
                }
            }

            /// <summary>
            /// Prefers the sequence builder's output when one exists, otherwise the plain list;
            /// with an origin, a null result makes Copy keep the origin's List.
            /// </summary>
            protected override SqlDeclarationItemCommaList BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(listBuilder?.Build() ?? list, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a list left unset reaches SqlEmit as null.
                        return SqlEmit.Instance.DeclarationItemCommaList(listBuilder?.Build() ?? list);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException raised during creation is reported as a
                        // missing-member error instead.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
