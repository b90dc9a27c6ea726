/*
 * Pairs a single declaration item with the semicolon that ends it, as an immutable syntax-tree
 * node. It implements ISqlDeclarationItem, so a declaration item list can return these nodes as
 * its items. The internal constructors require both children to be non-null, and error
 * constructors leave both unset. Copy and Replace rebuild the node through SqlEmit.Instance, and
 * the Serializer writes Item and then Semicolon and reads them back in that order. Builder edits
 * only the item: a build from an origin reuses the origin's semicolon, and a build without one
 * passes the item and the builder's comments to SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
    // Grammar rules:
    // - ansiSql/declarationItemWithSemiColon is ansiSql/declarationItem SqlPunctuator
    public class SqlDeclarationItemWithSemiColon : SqlCompound, ISqlDeclarationItem {
        /// <summary>
        /// The declared item, typed as a top-level statement; it is slot 0.
        /// </summary>
        public readonly ISqlTopLevelStatement Item;
        /// <summary>
        /// The terminating punctuator; it is slot 1.
        /// </summary>
        public readonly SqlPunctuator Semicolon;

        public const string NodeName = "DeclarationItemWithSemiColon";

        /// <summary>
        /// Both children are checked inside the argument expression before base construction; the
        /// ternary only passes item through because validation either throws or returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDeclarationItemWithSemiColon(ISqlTopLevelStatement item, SqlPunctuator semicolon)
            : this(MemberValidation(item, semicolon) ? item : null, semicolon, __filler: 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlTopLevelStatement item, SqlPunctuator semicolon)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(Item), "SqlDeclarationItemWithSemiColon must not contain null members.");
            }
            if (semicolon is null)
            {
                throw new ArgumentNullException(nameof(Semicolon), "SqlDeclarationItemWithSemiColon must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This storing constructor performs no checks; the trailing __filler only keeps its
        /// signature apart from the validating one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemWithSemiColon(ISqlTopLevelStatement item, SqlPunctuator semicolon, int __filler)
            : base(0)
        {
            this.Item = item;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Validates both children, then stores them with the source location as a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDeclarationItemWithSemiColon(ISqlTopLevelStatement item, SqlPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item, semicolon) ? item : null, semicolon)    
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemWithSemiColon(ref LocationInfo locationInfo, ISqlTopLevelStatement item, SqlPunctuator semicolon) : base(ref locationInfo, false)
        {
            this.Item = item;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Error constructors leave both Item and Semicolon null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemWithSemiColon(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDeclarationItemWithSemiColon(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDeclarationItemWithSemiColon(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDeclarationItemWithSemiColon(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.DeclarationItemWithSemiColon; }

        /// <summary>
        /// Slots follow source order: the item first, then the semicolon.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Item);
                case 1: return slot.Fill(Semicolon);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Two slots, matching GetSlot's indexes 0 and 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDeclarationItemWithSemiColon, Builder> Factory
        {
            // Lazily creates the factory once and caches it statically.
            get => factory ?? (factory = new NodeFactory());
        }

        /// <summary>
        /// Only the item can be replaced; a null item keeps the current one, and the semicolon is
        /// always this node's own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDeclarationItemWithSemiColon Copy(
            ISqlTopLevelStatement item = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDeclarationItemWithSemiColon copy
                = SqlEmit.Instance.CreateDeclarationItemWithSemiColon(
                    item ?? this.Item, 
                    this.Semicolon);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both children pass through the replacer context, so unlike Copy this can also replace
        /// the semicolon.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDeclarationItemWithSemiColon(
                ctx.Apply(Item), ctx.Apply(Semicolon));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDeclarationItemWithSemiColon, Builder>
        {
            protected override SqlDeclarationItemWithSemiColon CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDeclarationItemWithSemiColon(ref location);
            }

            protected override SqlDeclarationItemWithSemiColon CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDeclarationItemWithSemiColon(text);
            }

            public override Builder CreateBuilder(SqlDeclarationItemWithSemiColon node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDeclarationItemWithSemiColon>
        {
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Identifies this node type among serializers; it differs from the other keys here.
            /// </summary>
            private const long uniqueKey = 639276723485568965L;

            protected override void WriteChildren(SqlDeclarationItemWithSemiColon node, SerializerContext ctx)
            {
                ctx.Write(node.Item);
                ctx.Write(node.Semicolon);
            }

            protected override SqlDeclarationItemWithSemiColon CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two Read calls consume Item and
                // then Semicolon, matching WriteChildren's order; the casts assume the stream
                // holds those types in that order.
                return new SqlDeclarationItemWithSemiColon(
                    (ISqlTopLevelStatement)ctx.Read(), (SqlPunctuator)ctx.Read(), __filler: 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDeclarationItemWithSemiColon>
        {
            /// <summary>
            /// The builder tracks only the item; there is no member for the semicolon.
            /// </summary>
            private Member<ISqlTopLevelStatement> item;

            public Builder(SqlDeclarationItemWithSemiColon origin = null) : base(origin)
            {
                if (origin is object)
                {
                    // Seeds the item from the origin so an unmodified build reproduces it.
                    item.Value = origin.Item;
                }
            }

            public override int TypeId
            {
                get => SqlConstants.DeclarationItemWithSemiColon;
            }

            public ISqlTopLevelStatement Item
            { 
                get => item.Value;
                set
                {
                    // Null is rejected here at once rather than at build time.
                    item.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Item value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a typed child builder for the item from the given factory, working on the item
            /// member by reference.
            /// </summary>
            public TBuilder GetItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlTopLevelStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder<ISqlTopLevelStatement, TNode, TBuilder>(factory, ref item);

            /// <summary>
            /// Attaches an existing builder as the source of the item.
            /// </summary>
            public void SetItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlTopLevelStatement =>
                item.SetBuilder(builder, this);

            public MemberProxy<ISqlTopLevelStatement> GetItemSlot()
            {
                // The static lambda returns a reference to the item field of whichever builder it
                // receives, so the proxy can read and write the member without capturing this
                // builder.
                return CreateMemberProxy(this, static builder => ref builder.item);
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's semicolon; without one, SqlEmit receives the
            /// item and the builder's Comments.
            /// </summary>
            protected override SqlDeclarationItemWithSemiColon BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(item.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.DeclarationItemWithSemiColon(item.GetValue(), Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A null-argument failure during creation, such as an item that was never
                        // set, is rethrown as the missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
