/*
 * Models a PL/SQL OPEN statement as an immutable AST node with four child slots: the keyword, the
 * cursor name, an optional argument list and an optional USING clause. The internal constructors
 * reject a null keyword or cursor name and then chain to protected constructors that store the
 * members. The remaining constructors build error nodes or nodes from raw text. Changes never
 * mutate a node: Copy, Replace and the nested Builder each produce a new node through OraEmit. The
 * nested Serializer writes the children in slot order and reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    using static Zenletia.Common.AST.Compound;

    using static OraConstants;

    /// <summary>
    /// Oracle PL/SQL "OPEN" statement that opens a previously declared cursor, optionally passing
    /// an argument list and a USING clause.
    /// </summary>
    [Category("Statement", true, false),
     GrammarElement("OPEN", true, false)]
    public class OraPlOpenStatement : SqlOpenStatement, IOraAst
    {
        /// <summary>
        /// Assigned only by the two constructors that receive members; the error and raw-text
        /// constructors leave it at its default value.
        /// </summary>
        [After(nameof(CursorName))]
        public readonly Option<SqlArgumentList> ArgumentList;
        public const string NodeName = "PlOpenStatement";

        /// <summary>
        /// Each constructor reads this field, so the class statics are initialized before a node
        /// exists, and that initialization evaluates OraLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723780419803L;

        [ExcludeFromCodeCoverage]
        internal OraPlOpenStatement(SqlKeyword open, SqlName cursorName, Option<SqlArgumentList> argumentList, Option<SqlUsing> @using)
            : this(MemberValidation(open, cursorName) ? open : null!, cursorName, argumentList, @using, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword open, SqlName cursorName)
        {
            // Open is checked first, so when both arguments are null the exception names "Open".
            string? name = null;
            if (open is null)
                name = "Open";
            else if (cursorName is null)
                name = "CursorName";
            if (name != null)
                throw new ArgumentNullException(name, "OraPlOpenStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the internal one with the
        /// same member types; this path skips null validation and is the one the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlOpenStatement(SqlKeyword open, SqlName cursorName, Option<SqlArgumentList> argumentList, Option<SqlUsing> @using, int __filler)
            : base(open, cursorName, @using, 0)
        {
            _ = InitToken;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Same validation as the first constructor, but it keeps the caller's location; the
        /// protected target takes the ref location first, which keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlOpenStatement(SqlKeyword open, SqlName cursorName, Option<SqlArgumentList> argumentList, Option<SqlUsing> @using, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(open, cursorName) ? open : null!, cursorName, argumentList, @using)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlOpenStatement(ref LocationInfo locationInfo, SqlKeyword open, SqlName cursorName, Option<SqlArgumentList> argumentList, Option<SqlUsing> @using)
            : base(ref locationInfo, open, cursorName, @using)
        {
            _ = InitToken;
            ArgumentList = argumentList;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlOpenStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlOpenStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node with isError forced to true; the factory uses this for
        /// CreateErrorNode(ref location).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlOpenStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlOpenStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlOpenStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0 to 3 matches SlotCount and the order the serializer writes. Absent
            // options are filled through Option.Fill instead of slot.Fill.
            switch (index)
            {
                case 0: return slot.Fill(Open);
                case 1: return slot.Fill(CursorName);
                case 2: return ArgumentList.Fill(ref slot);
                case 3: return Using.Fill(ref slot);
                default:
                    // Any index outside 0 to 3 lands here, including negative ones.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory? factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlOpenStatement, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
                
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlOpenStatement, Builder>
        {
            protected override OraPlOpenStatement CreateErrorNode(ref LocationInfo location)
                => new OraPlOpenStatement(ref location);

            protected override OraPlOpenStatement CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPlOpenStatement(text);

            public override Builder CreateBuilder(OraPlOpenStatement node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public OraPlOpenStatement Copy(
            SqlName? cursorName = null,
            Option<SqlArgumentList>? argumentList = null,
            Option<SqlUsing>? @using = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument keeps the current value, while any supplied Option replaces it, even
            // one without a value. For example, Copy(argumentList: x) keeps CursorName and Using.
            // The Open keyword is always reused.
            OraPlOpenStatement copy = OraEmit.Instance.CreatePlOpenStatement(Open, cursorName ?? CursorName,
                argumentList ?? ArgumentList, @using ?? Using);
            // Registers the new node as a copy of this one, using the given token source when
            // there is one.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreatePlOpenStatement(ctx.Apply(Open), ctx.Apply(CursorName), ctx.Apply(ArgumentList), ctx.Apply(Using));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlOpenStatement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must stay identical to the read order in CreateObject, or the
            /// casts there receive the wrong child types.
            /// </summary>
            protected override void WriteChildren(OraPlOpenStatement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Open);
                ctx.Write<SqlName>(node.CursorName);
                node.ArgumentList.Serialize(ctx);
                node.Using.Serialize(ctx);
            }

            protected override OraPlOpenStatement CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip the null check on Open
                // and CursorName.
                return new OraPlOpenStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<SqlArgumentList>.Read(ctx),
                    Option<SqlUsing>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlOpenStatement>
        {
            public Builder(OraPlOpenStatement? origin = null)
                : base(origin)
            {
                // Optional members are copied only when present, so an absent argument list or
                // USING clause stays unset in the builder.
                if (origin != null)
                {
                    cursorName.Value = origin.CursorName;
                    if (origin.ArgumentList.HasValue)
                        argumentList.Value = origin.ArgumentList.Value;
                    if (origin.Using.HasValue)
                        @using.Value = origin.Using.Value;
                }
            }

            public override int TypeId => OraConstants.PlOpenStatement;

            private Member<SqlName> cursorName;
            public SqlName CursorName
            {
                get => cursorName.Value;
                // Only CursorName rejects null here; the ArgumentList and Using setters accept it
                // because those members are optional.
                set => cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlName
                => GetBuilder(factory, ref cursorName);

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => cursorName.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the builder's field, so the proxy reads and
            /// writes that field directly without capturing state.
            /// </summary>
            public MemberProxy<SqlName> GetCursorNameSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.cursorName);

            private Member<SqlArgumentList> argumentList;
            public SqlArgumentList ArgumentList
            {
                get => argumentList.Value;
                set => argumentList.SetValue(value, this);
            }
            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref argumentList);
            /// <summary>
            /// Shortcut that uses the default SqlArgumentList factory.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentListBuilder() => GetArgumentListBuilder(SqlArgumentList.Factory);
            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
                => argumentList.SetBuilder(builder, this);

            public MemberProxy<SqlArgumentList> GetArgumentListSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.argumentList);

            private Member<SqlUsing> @using;
            public SqlUsing Using
            {
                get => @using.Value;
                set => @using.SetValue(value, this);
            }
            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref @using);
            /// <summary>
            /// Shortcut that uses the default SqlUsing factory.
            /// </summary>
            public SqlUsing.Builder GetUsingBuilder() => GetUsingBuilder(SqlUsing.Factory);
            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUsing
                => @using.SetBuilder(builder, this);

            public MemberProxy<SqlUsing> GetUsingSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.@using);

            /// <inheritdoc/>
            protected override OraPlOpenStatement BuildImpl()
            {
                // With an origin, building goes through Copy, so the origin's Open keyword is
                // reused and the copy is tracked. A pending child builder's result takes
                // precedence over a plainly set value. Both options are always passed as wrapped
                // values, so they replace the origin's.
                if (Origin != null)
                    return Origin.Copy(
                        cursorName.GetValue(),
                        Option.New(argumentList.Builder?.Build() ?? argumentList.Value),
                        Option.New(@using.Builder?.Build() ?? @using.Value),
                        CopyTrackerToken);
                try
                {
                    // Without an origin, the node is created from the current members together
                    // with the builder's comments.
                    return OraEmit.Instance.PlOpenStatement(
                        cursorName.GetValue(),
                        argumentList.Builder?.Build() ?? argumentList.Value,
                        @using.Builder?.Build() ?? @using.Value,
                        base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException here usually means a required member such as
                    // CursorName was never set, and it is rethrown as a missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
