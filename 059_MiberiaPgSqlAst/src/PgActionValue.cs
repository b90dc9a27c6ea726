/*
 * Defines an immutable syntax-tree node with a required action keyword and an optional
 * parenthesized name list. It also holds the node's factory, serializer and mutable builder. The
 * validating constructors run MemberValidation before handing off to the protected constructors
 * that store the fields, while the error and text constructors set no members at all. Tree walkers
 * read the two children through GetSlot and SlotCount. Copy and Replace rebuild the node through
 * PgEmit, and the Builder either copies from an origin node or creates a fresh one the same way.
 */
#pragma warning disable 1591

namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Pg.Sql.Ast;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// <file_summary>ActionValue</file_summary>
    /// </summary>
    public class PgActionValue : PgCompound, ISqlAction
    {
        /// <summary>
        /// Member ActionKeyword.
        /// </summary>
        public readonly PgActionKeyword ActionKeyword;
        /// <summary>
        /// Member NameList.
        /// </summary>
        public readonly Option<SqlParenthesizedNameList> NameList;

        /// <summary>
        /// Constant that represents the name of this node
        /// </summary>
        public const string NodeName = "ActionValue";

        /// <summary>
        /// Validation sits inside the this(...) argument because a constructor initializer cannot
        /// hold statements; the conditional only yields actionKeyword after MemberValidation
        /// returns true, since a null keyword throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgActionValue(PgActionKeyword actionKeyword, Option<SqlParenthesizedNameList> nameList)
            : this(MemberValidation(actionKeyword) ? actionKeyword : null, nameList, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgActionKeyword actionKeyword)
        {
            // @as carries the member name used as the exception's parameter name; with one
            // required member it is either "ActionKeyword" or null.
            var @as = actionKeyword == null ? "ActionKeyword" : null;
            if (@as != null)
            {
                throw new ArgumentNullException(@as, $"{nameof(PgActionValue)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this non-validating overload apart from the internal one with
        /// the same member types; the serializer calls it, so deserialized values skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgActionValue(PgActionKeyword actionKeyword, Option<SqlParenthesizedNameList> nameList, int __filler)
            : base(0)
        {
            ActionKeyword = actionKeyword;
            NameList = nameList;
        }

        /// <summary>
        /// Putting locationInfo first selects the protected overload below instead of calling this
        /// constructor again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgActionValue(PgActionKeyword actionKeyword, Option<SqlParenthesizedNameList> nameList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(actionKeyword) ? actionKeyword : null, nameList)
        {
        }

        /// <summary>
        /// Passing false as the error flag marks a well-formed node, unlike the error constructors
        /// further down.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgActionValue(ref LocationInfo locationInfo, PgActionKeyword actionKeyword, Option<SqlParenthesizedNameList> nameList)
            : base(ref locationInfo, false)
        {
            ActionKeyword = actionKeyword;
            NameList = nameList;
        }

        [ExcludeFromCodeCoverage]
        protected PgActionValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; both members stay unset, so ActionKeyword is null
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgActionValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error constructor used by NodeFactory.CreateErrorNode; it passes true as the error flag
        /// and sets no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgActionValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgActionValue(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
            => PgConstants.ActionValue;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the optional list, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(ActionKeyword);
            if (index == 1) return NameList.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            => 2;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgActionValue, PgActionValue.Builder>
        {
            protected override PgActionValue CreateErrorNode(ref LocationInfo location)
            {
                return new PgActionValue(ref location);
            }

            protected override PgActionValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgActionValue(text);
            }

            public override Builder CreateBuilder(PgActionValue node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgActionValue, PgActionValue.Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means keep the current value: a null keyword falls back to ActionKeyword
        /// and a null nameList falls back to NameList. For example, Copy(nameList: other) keeps the
        /// keyword and swaps only the list. TrackCopy then receives the new node and the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgActionValue Copy(PgActionKeyword actionKeyword = null, Zenletia.Common.AST.Option<SqlParenthesizedNameList>? nameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateActionValue(
                        (actionKeyword == null ? this.ActionKeyword : actionKeyword),
                        nameList ?? this.NameList
                        );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child passes through the replacer context in the same keyword-then-list order used
        /// by GetSlot and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateActionValue(
                        ctx.Apply(ActionKeyword),
                        ctx.Apply(NameList)
                        );
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgActionValue>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, or the two children
            /// would be read back into the wrong members.
            /// </summary>
            protected override void WriteChildren(PgActionValue node, SerializerContext ctx)
            {
                ctx.Write(node.ActionKeyword);
                node.NameList.Serialize(ctx);
            }

            protected override PgActionValue CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null keyword read from the stream is not
                // rejected at this point.
                return new PgActionValue((PgActionKeyword)ctx.Read(), Option<SqlParenthesizedNameList>.Read(ctx), 0);
            }
        }
        private const long uniqueKey = 639276723731816510L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgActionValue>
        {
            private PgActionKeyword actionKeyword;
            /// <summary>
            /// Unlike the keyword field, this member can hold either a plain value or a nested
            /// builder.
            /// </summary>
            private BaseBuilder.Member<SqlParenthesizedNameList> nameList;

            public Builder(PgActionValue origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.actionKeyword = origin.ActionKeyword;
                    // The list is copied only when the origin's option has a value; otherwise the
                    // member stays empty.
                    if (origin.NameList.HasValue) nameList.Value = origin.NameList.Value;
                }
            }

            public override int TypeId
                => PgConstants.ActionValue;

            public PgActionKeyword ActionKeyword
            {
                get => actionKeyword;
                set
                {
                    // Null is rejected only for a fresh builder; with an origin, a null keyword
                    // reaches Copy, which then keeps the origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "ActionKeyword value can't be null.");
                    }
                    actionKeyword = value;
                    SetModified();
                }
            }

            public SqlParenthesizedNameList NameList
            {
                get => nameList.Value;
                set => nameList.SetValue(value, this);
            }

            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref nameList);

            public SqlParenthesizedNameList.Builder GetNameListBuilder()
            => GetNameListBuilder(SqlParenthesizedNameList.Factory);

            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlParenthesizedNameList
                => nameList.SetBuilder(builder, this);

            public MemberProxy<SqlParenthesizedNameList> GetNameListSlot() => CreateMemberProxy(this, builder => ref builder.nameList);
            /// <summary>
            /// When a nested name-list builder was set, its Build result wins over the stored
            /// value; otherwise NameList is used.
            /// </summary>
            protected override PgActionValue BuildImpl()
            {
                // The resolved list is wrapped with Option.New and passed to Copy together with
                // CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(actionKeyword, 
                        Option.New((nameList.Builder as SqlParenthesizedNameList.Builder)?.Build() ?? NameList),
                        CopyTrackerToken);

                try
                {
                    return PgEmit.Instance.ActionValue(actionKeyword, 
                        (nameList.Builder as SqlParenthesizedNameList.Builder)?.Build() ?? NameList);
                }
                catch (ArgumentNullException missing)
                {
                    // An ArgumentNullException for a missing member is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(missing);
                }
            }
        }
    }




}
