/*
 * Represents a syntax tree node made of four keywords and one name, exposed as five ordered slots,
 * serialized, and rebuilt through copies, replacement and a builder. The public constructors check
 * that no member is null and throw ArgumentNullException naming the first missing one, while the
 * serializer path and the error-node constructors skip that check. Copies, replacement and builds
 * all create the new node through TdEmit.Instance rather than through a constructor. The builder
 * exposes only the name, and when it has an origin it keeps that origin's keywords. Slot indexes
 * and the serializer's write and read order all follow From, Error, Table, For, Name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SqlType = Miberia.AnsiSql.AST.SqlType;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdFromHelpErrorTable : TdFromHelpTable
    {
        /// <summary>
        /// Keyword tokens are stored as given; From is inherited from the base class, and these
        /// fields hold the remaining three.
        /// </summary>
        public readonly SqlKeyword Error;
        public readonly SqlKeyword Table;
        public readonly SqlKeyword For;
        /// <summary>
        /// This is the only member a Builder can change, and Copy also accepts a replacement for
        /// it.
        /// </summary>
        public readonly SqlName Name;

        public const string NodeName = "FromHelpErrorTable";

        /// <summary>
        /// The factory is created on first access to Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer returns this value as its Key.
        /// </summary>
        private const long uniqueKey = 639276723624053327L;

        /// <summary>
        /// The ternary runs MemberValidation before the chained constructor; because it either
        /// returns true or throws, from always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdFromHelpErrorTable(SqlKeyword from, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
            : this(MemberValidation(from, error, table, @for, name) ? from : null, error, table, @for, name, 0)
        {
        }

        /// <summary>
        /// Members are checked in declaration order and only the first null one is reported, e.g.
        /// with error and name both null the exception names "Error".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword from, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
        {
            string paramName = (
                from == null ? "From" :
                error == null ? "Error" :
                table == null ? "Table" :
                @for == null ? "For" :
                name == null ? "Name" :
                null);

            if (paramName != null)
                throw new ArgumentNullException(paramName, "TdFromHelpErrorTable must not contain null members.");

            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the validating internal one; this
        /// constructor stores members without null checks and is the one the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdFromHelpErrorTable(SqlKeyword from, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name, int __filler)
            : base(from, 0)
        {
            Error = error;
            Table = table;
            For = @for;
            Name = name;
        }

        /// <summary>
        /// It applies the same validation as the first constructor and also records the source
        /// location through the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdFromHelpErrorTable(SqlKeyword from, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, error, table, @for, name) ? from : null, error, table, @for, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdFromHelpErrorTable(ref LocationInfo locationInfo, SqlKeyword from, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
            : base(ref locationInfo, from)
        {
            Error = error;
            Table = table;
            For = @for;
            Name = name;
        }

        /// <summary>
        /// It builds a node with no members, carrying only a location and the error flag passed to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdFromHelpErrorTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This error node is built from raw text atoms and leaves every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdFromHelpErrorTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this error node for a location; the base receives true as the error
        /// flag, and all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdFromHelpErrorTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdFromHelpErrorTable(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.FromHelpErrorTable; }
        }

        /// <summary>
        /// Index 0 to 4 maps to From, Error, Table, For, Name, matching SlotCount and the
        /// serializer order; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(From);
                case 1:
                    return slot.Fill(Error);
                case 2:
                    return slot.Fill(Table);
                case 3:
                    return slot.Fill(For);
                case 4:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdFromHelpErrorTable>
        {
            public override long Key
            {
                get { return TdFromHelpErrorTable.uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, because the values are
            /// read back by position.
            /// </summary>
            protected override void WriteChildren(TdFromHelpErrorTable node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Error);
                ctx.Write(node.Table);
                ctx.Write(node.For);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// It reads the five children by position and casts them, using the non-validating
            /// constructor, so null children that are read back are not rejected.
            /// </summary>
            protected override TdFromHelpErrorTable CreateObject(SerializerContext ctx)
            {
                return new TdFromHelpErrorTable(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdFromHelpErrorTable, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// This lets base class code copy the node without knowing its concrete type, keeping the
        /// current name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdFromHelpTable CopyFromHelpTable(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// It builds a new node through TdEmit.Instance that reuses the same keyword instances,
        /// then passes the node and token source to TrackCopy; a null name keeps the current one,
        /// so Copy cannot clear it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdFromHelpErrorTable Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateFromHelpErrorTable(From, Error, Table, For, name ?? Name);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// The replacer context is applied to each of the five children, and a fresh node is
        /// emitted from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateFromHelpErrorTable(ctx.Apply(From), ctx.Apply(Error), ctx.Apply(Table), ctx.Apply(For), ctx.Apply(Name));
        }

        /// <summary>
        /// It supplies the generic Factory with error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdFromHelpErrorTable, Builder>
        {
            protected override TdFromHelpErrorTable CreateErrorNode(ref LocationInfo location)
            {
                return new TdFromHelpErrorTable(ref location);
            }

            protected override TdFromHelpErrorTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdFromHelpErrorTable(text);
            }

            public override Builder CreateBuilder(TdFromHelpErrorTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// This is a mutable builder for the node in which only Name can be set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdFromHelpErrorTable>
        {
            private Member<SqlName> name;

            public Builder(TdFromHelpErrorTable origin = null)
            : base(origin)
            {
                // Name is seeded from the origin so that an unchanged builder rebuilds with the
                // same name.
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.FromHelpErrorTable; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected when the value is set, but on a builder without an origin the
                // member stays unset if it is never assigned.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name); }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// It hands out a proxy bound to the name member by reference, so edits made through it
            /// affect this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.name);
            }


            protected override TdFromHelpErrorTable BuildImpl()
            {
                // With an origin, the result is a copy of it carrying the builder's current name
                // and copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }

                // Without an origin, the node comes from the name and the builder's comments
                // alone, and any ArgumentNullException from that call is turned into the builder's
                // missing-member exception.
                try
                {
                    return TdEmit.Instance.FromHelpErrorTable(
                        name.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
