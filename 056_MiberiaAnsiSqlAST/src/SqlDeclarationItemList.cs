/*
 * Represents a list of declaration items, each closed by its own semicolon, as an immutable
 * syntax-tree node. The internal constructors reject a null list and then chain to protected
 * constructors that store it. Error nodes built by NodeFactory leave List unset. Copy and Replace
 * create new nodes through SqlEmit.Instance and never change this one. The Serializer round-trips
 * the one List child, and Builder keeps either a whole list or a lazily made sequence builder and
 * produces a node from whichever one it has.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {

    // Grammar rules:
    // - ansiSql/declarationItemList is ansiSql/declarationItemWithSemiColon+
    public class SqlDeclarationItemList : SqlDeclareStatementBody {
        /// <summary>
        /// Semicolon-terminated items in parsed order; the grammar requires at least one, and the
        /// node exposes the list as slot 0.
        /// </summary>
        public readonly Sequence<SqlDeclarationItemWithSemiColon> List;

        public const string NodeName = "DeclarationItemList";

        /// <summary>
        /// Each element is a SqlDeclarationItemWithSemiColon, which implements ISqlDeclarationItem,
        /// so the sequence can be returned as declaration items without conversion.
        /// </summary>
        public override IEnumerable<ISqlDeclarationItem> GetDeclarationItems()
        {
            return List;
        }

        /// <summary>
        /// Validation sits in the chained argument, so a null list throws before base construction;
        /// when it doesn't throw it returns true, and list passes through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDeclarationItemList(Sequence<SqlDeclarationItemWithSemiColon> list)
            : this(MemberValidation(list) ? list : null, __filler: 0)
        {
        }

        /// <summary>
        /// Only null is rejected; the sequence's contents and length are not checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlDeclarationItemWithSemiColon> list)
        {
            if (list is null)
            {
                throw new ArgumentNullException(nameof(List), "SqlDeclarationItemList must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter just separates this unchecked storing constructor from the validating
        /// overload; deserialization calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemList(Sequence<SqlDeclarationItemWithSemiColon> list, int __filler)
            : base(0)
        {
            this.List = list;
        }

        /// <summary>
        /// Validates, then records the location as a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDeclarationItemList(Sequence<SqlDeclarationItemWithSemiColon> list, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(list) ? list : null)    
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemList(ref LocationInfo locationInfo, Sequence<SqlDeclarationItemWithSemiColon> list) : base(ref locationInfo, false)
        {
            this.List = list;
        }

        /// <summary>
        /// Constructors that build error nodes leave List null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDeclarationItemList(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error at the given location, with no list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDeclarationItemList(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemList(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.DeclarationItemList; }

        /// <summary>
        /// Index 0 maps to List; any other index throws ArgumentException.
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
        /// Kept equal to the number of indexes GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 1; }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDeclarationItemList, Builder> Factory
        {
            // The factory is created lazily and cached in the static field.
            get => factory ?? (factory = new NodeFactory());
        }

        /// <summary>
        /// Passing null for list keeps the current List; the copy is then registered with the
        /// tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDeclarationItemList Copy(
            Sequence<SqlDeclarationItemWithSemiColon> list = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDeclarationItemList copy
                = SqlEmit.Instance.CreateDeclarationItemList(
                    list ?? this.List);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rewrites List through the replacer context and wraps the result in a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDeclarationItemList(
                ctx.Apply(List));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDeclarationItemList, Builder>
        {
            protected override SqlDeclarationItemList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDeclarationItemList(ref location);
            }

            protected override SqlDeclarationItemList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDeclarationItemList(text);
            }

            /// <summary>
            /// Editing an existing node starts from a builder seeded with that node's list.
            /// </summary>
            public override Builder CreateBuilder(SqlDeclarationItemList node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDeclarationItemList>
        {
            /// <summary>
            /// This key is what the serialization layer uses to pick this serializer.
            /// </summary>
            public override long Key { get => uniqueKey; }

            private const long uniqueKey = 639276723485566895L;

            protected override void WriteChildren(SqlDeclarationItemList node, SerializerContext ctx)
            {
                SequenceExt.Serialize(node.List, ctx);
            }

            /// <summary>
            /// Reads exactly what WriteChildren wrote and bypasses the null check through the
            /// __filler overload.
            /// </summary>
            protected override SqlDeclarationItemList CreateObject(SerializerContext ctx)
            {
                return new SqlDeclarationItemList(
                    Sequence<SqlDeclarationItemWithSemiColon>.Read(ctx), __filler: 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDeclarationItemList>
        {
            /// <summary>
            /// Seeded from the origin's List when there is an origin.
            /// </summary>
            private Sequence<SqlDeclarationItemWithSemiColon> list;

            public Builder(SqlDeclarationItemList origin = null) : base(origin)
            {
                if (origin is object)
                {
                    list = origin.List;
                }
            }

            public override int TypeId
            {
                get => SqlConstants.DeclarationItemList;
            }

            private SequenceBuilder<SqlDeclarationItemWithSemiColon> listBuilder;
            public SequenceBuilder<SqlDeclarationItemWithSemiColon> ListBuilder
            {
                // Built on demand from list; once created, BuildImpl prefers its output.
                get => listBuilder ?? (listBuilder = CreateSequenceBuilder(list));
            }

            public Sequence<SqlDeclarationItemWithSemiColon> List
            {
                get => list;
                // Setting a new list marks the builder modified and discards any sequence builder
                // made from the old list.
                set
                {
                    list = value;
                    SetModified();
                    listBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result comes from Copy, and a null list there falls back to the
            /// origin's List; without one, SqlEmit creates the node.
            /// </summary>
            protected override SqlDeclarationItemList BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(listBuilder?.Build() ?? list, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.DeclarationItemList(listBuilder?.Build() ?? list);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A null-argument failure from creation is reported as the missing-member
                        // exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
