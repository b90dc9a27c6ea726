/*
 * Represents the SQL character SUBSTRING call, `SUBSTRING(value FROM start [FOR length])`, as an
 * immutable syntax-tree node that keeps every keyword and punctuator token alongside its operand
 * expressions. The node can be created from parsed tokens (with validation), from deserialized
 * children, or as an error node. It exposes its children as eight ordered slots for generic
 * traversal, and it serializes them in that same order. Edits go through `Copy`, `Replace` or the
 * nested `Builder`, which all produce new nodes through `SqlEmit.Instance`. `Accept` lowers the
 * node to a plain function call for value visitors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    public class SqlCharacterSubstringFunctionExpr : SqlStringValueFunctionExpr
    {

        /// <summary>
        /// Token fields are kept so the node reproduces the source text exactly. The required ones
        /// are checked for null by the validating constructors.
        /// </summary>
        public readonly SqlKeyword Substring;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr CharacterValueExpr;
        public readonly SqlKeyword From;
        public readonly SqlExpr     StartPosition;
        /// <summary>
        /// `For` and `StringLength` are the optional tail of the call. Either may be empty, and
        /// neither is checked by `MemberValidation`.
        /// </summary>
        public readonly Option<SqlKeyword> For;
        public readonly Option<SqlExpr> StringLength;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "CharacterSubstringFunctionExpr";
        /// <summary>
        /// Created on the first read of `Factory` and then reused.
        /// </summary>
        static Factory<SqlCharacterSubstringFunctionExpr, Builder> factory;
        /// <summary>
        /// Returned by the serializer's `Key` to tag this node type in serialized output, so it
        /// must stay the same for stored data to read back.
        /// </summary>
        const long uniqueKey = 639276723485720073L;
        public override bool IsValueCall => true;

        /// <summary>
        /// Only the operands are passed, in source order. `SUBSTRING(x FROM 2 FOR 3)` becomes
        /// `Call("SUBSTRING", [x, 2, 3])`, and without the FOR part it becomes `[x, 2]`.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            var arguments = new List<SqlExpr> { CharacterValueExpr, StartPosition };
            // The argument count follows `StringLength` alone. The `For` keyword token is not
            // consulted here.
            if (StringLength.HasValue)
            {
                arguments.Add(StringLength.Value);
            }
            return visitor.Call("SUBSTRING", arguments);
        }

        
        /// <summary>
        /// The node is ranked as unary-level, so surrounding printers can decide whether it needs
        /// parentheses.
        /// </summary>
        protected internal override Precedence Precedence
        {
            get
            {
                return Precedence.Unary;
            }
        }

        /// <summary>
        /// `MemberValidation` is called inside the constructor initializer, so null members are
        /// rejected before any base constructor runs. It either throws or returns true, which means
        /// the conditional always passes `substring` through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCharacterSubstringFunctionExpr(SqlKeyword substring, SqlPunctuator lpar, SqlExpr characterValueExpr, SqlKeyword from, SqlExpr    startPosition, Option<SqlKeyword> @for, Option<SqlExpr> stringLength, SqlPunctuator rpar)
            : this(MemberValidation(substring, lpar, characterValueExpr, from, startPosition, rpar) ? substring : default, lpar, characterValueExpr, from, startPosition, @for, stringLength, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword substring, SqlPunctuator lpar, SqlExpr characterValueExpr, SqlKeyword from, SqlExpr    startPosition, SqlPunctuator rpar)
        {
            // The conditional chain names only the first null member it finds, in declaration
            // order. If both `lpar` and `from` are null, the exception reports `Lpar`.
            string message = substring == null ? nameof(Substring) : lpar == null ? nameof(Lpar) : characterValueExpr == null ? nameof(CharacterValueExpr) : from == null ? nameof(From) : startPosition == null ? nameof(StartPosition) : rpar == null ? nameof(Rpar) : null;
            if (message != null)
            {
                throw new ArgumentNullException(message, "SqlCharacterSubstringFunctionExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only keeps this signature apart from the internal constructor.
        /// This path assigns the fields without validation and is used by the serializer and the
        /// validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCharacterSubstringFunctionExpr(SqlKeyword substring, SqlPunctuator lpar, SqlExpr characterValueExpr, SqlKeyword from, SqlExpr    startPosition, Option<SqlKeyword> @for, Option<SqlExpr> stringLength, SqlPunctuator rpar, int __filler) : base(0)
        {
            Substring = substring;
            Lpar = lpar;
            CharacterValueExpr = characterValueExpr;
            From = from;
            StartPosition = startPosition;
            For = @for;
            StringLength = stringLength;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation trick as the location-free constructor, but it also records source
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCharacterSubstringFunctionExpr(SqlKeyword substring, SqlPunctuator lpar, SqlExpr characterValueExpr, SqlKeyword from, SqlExpr    startPosition, Option<SqlKeyword> @for, Option<SqlExpr> stringLength, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(substring, lpar, characterValueExpr, from, startPosition, rpar) ? substring : default, lpar, characterValueExpr, from, startPosition, @for, stringLength, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCharacterSubstringFunctionExpr(ref LocationInfo locationInfo, SqlKeyword substring, SqlPunctuator lpar, SqlExpr characterValueExpr, SqlKeyword from, SqlExpr    startPosition, Option<SqlKeyword> @for, Option<SqlExpr> stringLength, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Substring = substring;
            Lpar = lpar;
            CharacterValueExpr = characterValueExpr;
            From = from;
            StartPosition = startPosition;
            For = @for;
            StringLength = stringLength;
            Rpar = rpar;
        }

        /// <summary>
        /// Builds a node with location info and no members. The caller chooses whether it is
        /// flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCharacterSubstringFunctionExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by `NodeFactory` when the input could not be parsed
        /// into this shape.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCharacterSubstringFunctionExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node that carries only a location. It passes `true` as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCharacterSubstringFunctionExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCharacterSubstringFunctionExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CharacterSubstringFunctionExpr;
            }
        }

        /// <summary>
        /// Slot indexes follow source token order, from 0 for SUBSTRING to 7 for the closing
        /// parenthesis, and must agree with `SlotCount`. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Substring);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return slot.Fill(CharacterValueExpr);
                case 3:
                    return slot.Fill(From);
                case 4:
                    return slot.Fill(StartPosition);
                case 5:
                    // Optional members fill the slot through the `Option` itself, so an empty FOR
                    // or length is handled there rather than by `slot.Fill`.
                    return For.Fill(ref slot);
                case 6:
                    return StringLength.Fill(ref slot);
                case 7:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Gives generic code access to error-node creation and to builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCharacterSubstringFunctionExpr, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlCharacterSubstringFunctionExpr Copy(SqlExpr characterValueExpr = default, SqlExpr    startPosition = default, bool? @for = null, Option<SqlExpr>? stringLength = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlCharacterSubstringFunctionExpr copy = SqlEmit.Instance.CreateCharacterSubstringFunctionExpr(Substring, Lpar, characterValueExpr ?? CharacterValueExpr, From, startPosition ?? StartPosition, @for.HasValue ? @for.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.For : (Option<SqlKeyword>)Option.Empty : For, stringLength.HasValue ? stringLength.Value : StringLength, Rpar);
            // Links the new node to this one through the given tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Every child, including tokens and empty options, is passed through `ctx.Apply` so
        /// replacements can reach any position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCharacterSubstringFunctionExpr(ctx.Apply(Substring), ctx.Apply(Lpar), ctx.Apply(CharacterValueExpr), ctx.Apply(From), ctx.Apply(StartPosition), ctx.Apply(For), ctx.Apply(StringLength), ctx.Apply(Rpar));
        }


        /// <summary>
        /// Supplies the error-node constructors and builders used through the static `Factory`
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCharacterSubstringFunctionExpr, Builder>
        {
            protected override SqlCharacterSubstringFunctionExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCharacterSubstringFunctionExpr(ref location);
            }

            protected override SqlCharacterSubstringFunctionExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCharacterSubstringFunctionExpr(text);
            }

            public override SqlCharacterSubstringFunctionExpr.Builder CreateBuilder(SqlCharacterSubstringFunctionExpr node)
            {
                return new SqlCharacterSubstringFunctionExpr.Builder(node);
            }
        }


        /// <summary>
        /// Exported via MEF as an `ISerializerDelegate`, so a composition-based serializer can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCharacterSubstringFunctionExpr>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order must match the read order in `CreateObject` exactly. Optional members
            /// serialize themselves so that an empty value round-trips.
            /// </summary>
            protected override void WriteChildren(SqlCharacterSubstringFunctionExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Substring);
                ctx.Write(node.Lpar);
                ctx.Write(node.CharacterValueExpr);
                ctx.Write(node.From);
                ctx.Write(node.StartPosition);
                node.For.Serialize(ctx);
                node.StringLength.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SqlCharacterSubstringFunctionExpr CreateObject(SerializerContext ctx)
            {
                // The filler constructor is used here, so deserialized nodes skip
                // `MemberValidation`.
                return new SqlCharacterSubstringFunctionExpr((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart that holds only the operands and a FOR flag. Tokens come from the
        /// origin node or from `SqlEmit` when the node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCharacterSubstringFunctionExpr>
        {
            BaseBuilder.Member<SqlExpr> characterValueExpr;
            BaseBuilder.Member<SqlExpr>     startPosition;
            /// <summary>
            /// Three-state flag. Null leaves `For` as the origin has it, true adds FOR, and false
            /// removes it.
            /// </summary>
            bool? @for;
            BaseBuilder.Member<SqlExpr> stringLength;

            public Builder(SqlCharacterSubstringFunctionExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    characterValueExpr.Value = origin.CharacterValueExpr;
                    startPosition.Value = origin.StartPosition;
                    // The flag is set only when the origin has a FOR keyword. Otherwise it stays
                    // null, and `Copy` keeps the origin's empty `For`.
                    if (origin.For.HasValue)
                    {
                        @for = origin.For.HasValue;
                    }
                    if (origin.StringLength.HasValue)
                    {
                        stringLength.Value = origin.StringLength.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.CharacterSubstringFunctionExpr;
                }
            }

            public SqlExpr CharacterValueExpr
            {
                get
                {
                    return characterValueExpr.Value;
                }
                set
                {
                    characterValueExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CharacterValueExpr)} value can't be null."), this);
                }
            }

            public TBuilder GetCharacterValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref characterValueExpr);
            }

            public void SetCharacterValueExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                characterValueExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetCharacterValueExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.characterValueExpr);
            }

            public SqlExpr StartPosition
            {
                get
                {
                    return startPosition.Value;
                }
                set
                {
                    startPosition.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(StartPosition)} value can't be null."), this);
                }
            }

            public TBuilder GetStartPositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref startPosition);
            }

            public void SetStartPositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                startPosition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetStartPositionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.startPosition);
            }

            public bool? For
            {
                get
                {
                    return @for;
                }
                set
                {
                    @for = value;
                    SetModified();
                }
            }

            public SqlExpr StringLength
            {
                get
                {
                    return stringLength.Value;
                }
                set
                {
                    // Unlike the required operands, null is accepted because the length is
                    // optional.
                    stringLength.SetValue(value, this);
                }
            }

            public TBuilder GetStringLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref stringLength);
            }

            public void SetStringLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                stringLength.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetStringLengthSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.stringLength);
            }

            /// <summary>
            /// With an origin, the node is copied, so the original tokens survive. Without one,
            /// `SqlEmit` builds a fresh node from the operands and any comments.
            /// </summary>
            protected override SqlCharacterSubstringFunctionExpr BuildImpl()
            {
                if (Origin != null)
                {
                    // The length is always wrapped in an Option, so it is taken from this
                    // builder's state: a nested builder's result if one was set, otherwise the
                    // stored value.
                    return Origin.Copy(characterValueExpr.GetValue(), startPosition.GetValue(), @for, Option.New(stringLength.Builder?.Build() ?? stringLength.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CharacterSubstringFunctionExpr(characterValueExpr.GetValue(), startPosition.GetValue(), @for, stringLength.Builder?.Build() ?? stringLength.Value, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null required operand surfaces from `SqlEmit` as
                        // `ArgumentNullException`. Here it is turned into the builder's
                        // missing-member error.
                        throw GetMissingMemberException(ex);
                    }
                }
            }

        }
    }
}
