/*
 * An immutable syntax-tree node for a cursor OPEN statement that carries an argument list, adding
 * an Arguments child to the inherited Open, CursorName and Using members. Internal constructors
 * reject null Open, CursorName or Arguments, while protected overloads build error nodes,
 * text-backed nodes and deserialized nodes without that check. GetSlot, Replace and the nested
 * Serializer all handle the children in the same order: Open, CursorName, Arguments, Using. The
 * nested Builder gathers member values or sub-builders and, in BuildImpl, either copies an origin
 * node or emits a fresh one through VtEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    public class VtCursorBoundOpenStatement : SqlOpenStatement
    {
        /// <summary>
        /// The attribute orders this child directly after the inherited CursorName. Because the
        /// field is readonly, only constructors set it, and the error-node constructors leave it
        /// null.
        /// </summary>
        [Compound.After(nameof(CursorName))]
        public readonly SqlArgumentList Arguments;
        public const string NodeName = "CursorBoundOpenStatement";
        /// <summary>
        /// Every constructor reads this field. That runs this class's static initializer, and with
        /// it the read of VtLanguageServices.InitToken, before any node exists.
        /// </summary>
        private static readonly Nil InitToken = VtLanguageServices.InitToken;

        /// <summary>
        /// A constructor initializer cannot hold statements, so validation runs inside the chained
        /// argument. MemberValidation either throws or returns true, so the ternary always passes
        /// open through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtCursorBoundOpenStatement(SqlKeyword open, SqlName cursorName, SqlArgumentList arguments, Option<SqlUsing> @using) :
            this(MemberValidation(open, cursorName, arguments) ? open : null, cursorName, arguments, @using, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword open, SqlName cursorName, SqlArgumentList arguments)
        {
            // Checks run in order Open, CursorName, Arguments, and only the first null one is
            // reported. For example, with Open and CursorName set but Arguments null, the
            // exception names "Arguments". Using is an Option and is not checked.
            string memberName = open is null ? "Open" : cursorName is null ? "CursorName" : arguments is null ? "Arguments" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "VtCursorBoundOpenStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only sets this unvalidated overload apart from the internal one with
        /// the same first four parameters. The serializer's CreateObject calls it, so values read
        /// from a stream are not re-checked for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtCursorBoundOpenStatement(SqlKeyword open, SqlName cursorName, SqlArgumentList arguments, Option<SqlUsing> @using, int __filler) :
            base(open, cursorName, @using, 0)
        {
            _ = InitToken;
            Arguments = arguments;
        }

        /// <summary>
        /// Location-aware counterpart of the validating constructor. Here default for the
        /// reference-typed open is null, but it is never reached because validation throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtCursorBoundOpenStatement(SqlKeyword open, SqlName cursorName, SqlArgumentList arguments, Option<SqlUsing> @using, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(open, cursorName, arguments) ? open : default, cursorName, arguments, @using)
        {
        }

        /// <summary>
        /// Unvalidated location-aware overload. Validated callers arrive here only after
        /// MemberValidation has passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtCursorBoundOpenStatement(ref LocationInfo locationInfo, SqlKeyword open, SqlName cursorName, SqlArgumentList arguments, Option<SqlUsing> @using) :
            base(ref locationInfo, open, cursorName, @using)
        {
            _ = InitToken;
            this.Arguments = arguments;
        }

        /// <summary>
        /// Error-node form: Arguments stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtCursorBoundOpenStatement(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this when an error node must be created from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtCursorBoundOpenStatement(Sequence<PlainAtom> text) :
            base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error, passing isError as true. NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtCursorBoundOpenStatement(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtCursorBoundOpenStatement(PlainAtom node) :
            base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.CursorBoundOpenStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index values 0 to 3 match SlotCount. Any other index throws. Using is an Option and
            // fills the slot through its own Fill method rather than slot.Fill.
            return index switch
            {
                0 => slot.Fill(Open),
                1 => slot.Fill(CursorName),
                2 => slot.Fill(Arguments),
                3 => Using.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<VtCursorBoundOpenStatement, Builder> Factory =>
            factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<VtCursorBoundOpenStatement, Builder>
        {
            protected override VtCursorBoundOpenStatement CreateErrorNode(ref LocationInfo location)
            {
                return new VtCursorBoundOpenStatement(ref location);
            }

            protected override VtCursorBoundOpenStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtCursorBoundOpenStatement(text);
            }

            public override Builder CreateBuilder(VtCursorBoundOpenStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A null argument keeps this node's current value. Using is a nullable Option, so null
        /// means keep the current Using, while a supplied Option, even an empty one, replaces it.
        /// Open is always carried over. TrackCopy then links the new node to this one through the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtCursorBoundOpenStatement Copy(
            SqlName cursorName = default,
            SqlArgumentList arguments = default,
            Option<SqlUsing>? @using = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = VtEmit.Instance.CreateCursorBoundOpenStatement(
                this.Open,
                cursorName ?? this.CursorName,
                arguments ?? Arguments,
                @using.HasValue ? @using.Value : this.Using);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, Open included, passes through the replacer context, and a new node is
            // emitted from the results.
            return VtEmit.Instance.CreateCursorBoundOpenStatement(
                ctx.Apply(Open),
                ctx.Apply(CursorName),
                ctx.Apply(Arguments),
                ctx.Apply(Using));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtCursorBoundOpenStatement>
        {
            /// <summary>
            /// Ties this serializer to the constant uniqueKey declared below.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtCursorBoundOpenStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or the casts there
                // will receive the wrong children.
                ctx.Write(node.Open);
                ctx.Write(node.CursorName);
                ctx.Write(node.Arguments);
                Option<SqlUsing> option = node.Using;
                option.Serialize(ctx);
            }

            protected override VtCursorBoundOpenStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new VtCursorBoundOpenStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlArgumentList)ctx.Read(),
                    Option<SqlUsing>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Returned as Serializer.Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723730629763L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtCursorBoundOpenStatement>
        {
            private BaseBuilder.Member<SqlName> cursorName;
            private BaseBuilder.Member<SqlArgumentList> arguments;
            private BaseBuilder.Member<SqlUsing> @using;

            /// <summary>
            /// Copies the origin's members into the builder. Using is copied only when the origin's
            /// Option has a value, otherwise that member stays unset. Open is not stored, because
            /// BuildImpl takes it from Origin.Copy.
            /// </summary>
            public Builder(VtCursorBoundOpenStatement origin = default)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.cursorName.Value = origin.CursorName;
                    this.arguments.Value = origin.Arguments;
                    if (origin.Using.HasValue) this.@using.Value = origin.Using.Value;
                }
            }

            public override int TypeId => VtConstants.CursorBoundOpenStatement;

            public SqlName CursorName
            {
                get => cursorName.Value;
                // Null is rejected here, matching the node's own non-null rule. The Using setter
                // further down has no such check.
                set => cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
            }

            /// <summary>
            /// Returns a sub-builder for CursorName made by the given factory and registers it in
            /// the cursorName member, so BuildImpl can build from it.
            /// </summary>
            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref cursorName);
            }

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                cursorName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                return CreateMemberProxy(this, GetCursorNameBuilderSlotAccess);
            }

            /// <summary>
            /// Yields a ref to the builder's field, so the member proxy reads and writes the member
            /// in place rather than a copy.
            /// </summary>
            static readonly MemberAccessor<SqlName, Builder> GetCursorNameBuilderSlotAccess =
                new MemberAccessor<SqlName, Builder>(builder => ref builder.cursorName);

            public SqlArgumentList Arguments
            {
                get => arguments.Value;
                set => arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Arguments value can't be null."), this);
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref arguments);
            }

            /// <summary>
            /// Convenience overload that uses SqlArgumentList's own factory.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentsBuilder()
            {
                return GetArgumentsBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
            {
                arguments.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentsSlot()
            {
                return CreateMemberProxy(this, GetArgumentsBuilderSlotAccess);
            }

            static readonly MemberAccessor<SqlArgumentList, Builder> GetArgumentsBuilderSlotAccess =
                new MemberAccessor<SqlArgumentList, Builder>(builder => ref builder.arguments);

            public SqlUsing Using
            {
                get => @using.Value;
                set => @using.SetValue(value, this);
            }

            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref @using);
            }

            /// <summary>
            /// Convenience overload that uses SqlUsing's own factory.
            /// </summary>
            public SqlUsing.Builder GetUsingBuilder()
            {
                return GetUsingBuilder(SqlUsing.Factory);
            }

            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUsing
            {
                @using.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingSlot()
            {
                return CreateMemberProxy(this, GetUsingBuilderSlotAccess);
            }

            static readonly MemberAccessor<SqlUsing, Builder> GetUsingBuilderSlotAccess =
                new MemberAccessor<SqlUsing, Builder>(builder => ref builder.@using);

            /// <summary>
            /// For Arguments and Using, a registered sub-builder's Build result wins over a
            /// directly set value. With an origin, Copy keeps the origin's Open and records the
            /// copy against CopyTrackerToken. Without one, VtEmit builds the node and receives the
            /// collected Comments.
            /// </summary>
            protected override VtCursorBoundOpenStatement BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        cursorName.GetValue(),
                        ((IBuilder<SqlArgumentList>)arguments.Builder)?.Build() ?? arguments.Value,
                        Option.New<SqlUsing>(((IBuilder<SqlUsing>)@using.Builder)?.Build() ?? @using.Value),
                        CopyTrackerToken);
                }
                // Only the fresh-emit path is wrapped. An ArgumentNullException from an unset
                // member is turned into the builder's missing-member exception.
                try
                {
                    return VtEmit.Instance.CursorBoundOpenStatement(
                        cursorName.GetValue(),
                        ((IBuilder<SqlArgumentList>)arguments.Builder)?.Build() ?? arguments.Value,
                        ((IBuilder<SqlUsing>)@using.Builder)?.Build() ?? @using.Value,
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
