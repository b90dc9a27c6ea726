/*
 * An immutable syntax node that pairs a SET/UNSET keyword with an alter option, usable both as a
 * table alter action and as a view alter option. The internal constructors check that both members
 * are non-null before delegating to protected ones that store them, while the error constructors
 * leave them unset. The two children are exposed as slots 0 and 1, and serialization writes and
 * reads them in that same order. Edits go through the nested Builder, which either copies an
 * origin node or emits a fresh one through SfEmit, as Copy and Replace also do.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using ReflectionType = System.Type;

namespace Miberia.SnowFlake.Sql.Ast
{
    using ast = AnsiSql.AST;

    public class SfSetUnsetAlterOption
        :SfAlterTableAction, ast.ISqlAlterViewOption
    {
        public readonly ast.SqlSetUnsetKeyword SetUnset;

        public readonly ISfAlterOption Argument;

        public const string NodeName = "SetUnsetAlterOption";

        #region Constructors



        /// <summary>
        /// Reading SfLanguageServices.InitToken here ensures that class's static state is
        /// initialized no later than the first use of this type.
        /// </summary>
        static SfSetUnsetAlterOption()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		private static readonly Nil InitToken;

        /// <summary>
        /// The validation runs inside the constructor initializer, so it throws before the base
        /// constructor runs. The ternary always yields setUnset, because MemberValidation either
        /// returns true or throws. The trailing 0 selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSetUnsetAlterOption(ast.SqlSetUnsetKeyword setUnset, ISfAlterOption argument)
            : this(SfSetUnsetAlterOption.MemberValidation(setUnset, argument) ? setUnset : default, argument, 0)
		{
		}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ast.SqlSetUnsetKeyword setUnset, ISfAlterOption argument)
        {
            // SetUnset is checked first, so when both members are null the exception names
            // SetUnset.
            string nullParamName = setUnset is null ? nameof(SetUnset) :
                                   argument is null ? nameof(Argument) :
                                   null;

            if (nullParamName != null)
            {
                throw new ArgumentNullException(nullParamName, "SfSetUnsetAlterOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// __filler only keeps this signature apart from the validating two-argument overload. It
        /// stores the values unchecked, and the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSetUnsetAlterOption(ast.SqlSetUnsetKeyword setUnset, ISfAlterOption argument, int __filler)
            : base(0)
        {
            this.SetUnset = setUnset;
            this.Argument = argument;
        }

        [ExcludeFromCodeCoverage]
        internal SfSetUnsetAlterOption(ast.SqlSetUnsetKeyword setUnset, ISfAlterOption argument, ref LocationInfo locationInfo)
            : this(ref locationInfo, SfSetUnsetAlterOption.MemberValidation(setUnset, argument) ? setUnset : default, argument)
		{
		}

        /// <summary>
        /// Passing false marks the node as not an error. Validation has already happened in the
        /// internal overload that chains here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSetUnsetAlterOption(ref LocationInfo locationInfo, ast.SqlSetUnsetKeyword setUnset, ISfAlterOption argument)
            : base(ref locationInfo, false)
        {
            this.SetUnset = setUnset;
            this.Argument = argument;
        }

        /// <summary>
        /// An error node built this way leaves SetUnset and Argument null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSetUnsetAlterOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfSetUnsetAlterOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This always creates an error node, and Factory964 uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfSetUnsetAlterOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfSetUnsetAlterOption(PlainAtom node)
            : base(node)
        {
        }

        #endregion


        #region Language mapping

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.SetUnsetAlterOption;

        #endregion

        #region Slots

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 is the argument, which matches SlotCount of 2. Any
            // other index throws.
            switch (index)
            {
                case 0: return slot.Fill(this.SetUnset);
                case 1: return slot.Fill(this.Argument);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory and Copying

        /// <summary>
        /// Builds error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory964:Factory<SfSetUnsetAlterOption, Builder>
        {
            protected override SfSetUnsetAlterOption CreateErrorNode(ref LocationInfo location)
                => new SfSetUnsetAlterOption(ref location);

            protected override SfSetUnsetAlterOption CreateErrorNode(Sequence<PlainAtom> text)
                => new SfSetUnsetAlterOption(text);

            public override Builder CreateBuilder(SfSetUnsetAlterOption node)
                => new Builder(node);
        }

        private static Factory964 factory;

        /// <summary>
        /// The factory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SfSetUnsetAlterOption, Builder> Factory
            => factory ??= new Factory964();

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serialized form.
        /// </summary>
        private const Int64 uniqueKey = 638536996269826770L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfSetUnsetAlterOption>
        {
            public override Int64 Key => uniqueKey;

            protected override void WriteChildren(SfSetUnsetAlterOption node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: keyword first, then
                // argument.
                ctx.Write(node.SetUnset);
                ctx.Write(node.Argument);
            }

            /// <summary>
            /// This uses the unvalidated filler constructor, so deserialized members are stored
            /// without a null check.
            /// </summary>
            protected override SfSetUnsetAlterOption CreateObject(SerializerContext ctx)
                => new SfSetUnsetAlterOption((ast.SqlSetUnsetKeyword)ctx.Read(), (ISfAlterOption)ctx.Read(), 0);
    }

        /// <summary>
        /// A null parameter means "keep the current value," so Copy cannot clear a member. The
        /// result is built through SfEmit and then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSetUnsetAlterOption Copy(ast.SqlSetUnsetKeyword setUnset = null, ISfAlterOption argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateSetUnsetAlterOption(setUnset is null ? this.SetUnset : setUnset, argument ?? this.Argument);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is passed through the replacer context before a new node is emitted from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SfEmit.Instance.CreateSetUnsetAlterOption(ctx.Apply<ast.SqlSetUnsetKeyword>(this.SetUnset), ctx.Apply<ISfAlterOption>(this.Argument));

        #endregion


        #region Language Services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        #endregion

        #region Builder

        /// <summary>
        /// <code>
        ///setUnset: SqlSetUnsetKeyword
        ///argument: ISfAlterOption
        /// </code>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SfSetUnsetAlterOption>
        {
            private ast.SqlSetUnsetKeyword @setUnset;
            /// <summary>
            /// Member can hold either a finished value or a child builder for the argument slot.
            /// </summary>
            private Member<ISfAlterOption> @argument;

            public Builder(SfSetUnsetAlterOption origin = null)
                : base(origin)
            {
                // Without an origin, both members start null and must be set before Build.
                if (origin != null)
                {
                    this.setUnset = origin.@SetUnset;
                    this.@argument.Value = origin.@Argument;
                }
            }

            public override int TypeId => SfConstants.SetUnsetAlterOption;

            public ast.SqlSetUnsetKeyword @SetUnset
            {
                get => this.setUnset;
                set
                {
                    // Null is rejected only when building from scratch. When editing an origin,
                    // null is kept and BuildImpl's Copy then falls back to the origin's keyword.
                    if (this.Origin is null && value is null)
                        throw new ArgumentNullException(nameof(value), "SetUnset value can't be null.");
                    this.setUnset = value;
                    this.SetModified();
                }
            }

            public ISfAlterOption @Argument
            {
                get => this.@argument.Value;
                // Unlike SetUnset, Argument rejects null even when an origin exists.
                set => this.@argument.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Argument value can't be null."), this);
            }

            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: class, ISfAlterOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the argument's builder, using the factory to obtain it and keeping it in
                // the argument member.
                return ((IBaseBuilder)this).GetBuilder<ISfAlterOption, TNode, TBuilder>(factory, ref this.argument);
            }

            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: class, ISfAlterOption
            {
                this.argument.SetBuilder(builder, this);
            }

            public MemberProxy<ISfAlterOption> GetArgumentSlot()
                => CreateMemberProxy<Builder, ISfAlterOption>(this, _ => ref _.@argument);

            protected override SfSetUnsetAlterOption BuildImpl()
            {
                // When an origin exists, Copy fills any member left null from the origin.
                // Otherwise SfEmit requires both members, and its ArgumentNullException is turned
                // into a missing-member error by GetMissingMemberException.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        setUnset: this.setUnset,
                        argument: this.argument.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SfEmit.Instance.SetUnsetAlterOption(
                            setUnset: this.setUnset,
                            argument: this.argument.GetValue());
                    }
                    catch (ArgumentNullException exception)
                    {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }

        #endregion
    }
}
