/*
 * An immutable syntax-tree node for a cast with a FORMAT clause, holding eight children in a fixed
 * order: Cast, Lpar, CastOperand, Aas, Target, Format, FormatString and Rpar. The internal
 * constructors check the children with MemberValidation and then pass them to protected
 * constructors that assign the readonly fields. Error and missing nodes come from constructors
 * that leave those fields null. GetSlot, Replace and the nested Serializer all walk the children
 * in that same order. The nested Builder edits only the operand, the target and the format string.
 * It produces a node either by copying its origin or by calling BQEmit, and the lazily created
 * Factory supplies error nodes and builders.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// CAST(expression AS STRING FORMAT 'format_string')
    /// This node represents a cast expression with a custom format string.
    /// </summary>
    /// <remarks>Instances of this node can be created only with the Factory.</remarks>
    public class BQCastWithFormat : SqlCast, IBQAst
    {
        /// <summary>
        /// This error copy constructor is only used by ASTErrorNode to ensure a valid tree as the result of a parsing request.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQCastWithFormat(BQKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlKeyword format, SqlLiteralExpr formatString, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // Omit the reference to the value to avoid the significative overhead.
            _ = InitToken;

            // Fields are assigned without checks here. The __filler argument only tells this
            // overload apart from the internal one that takes the same eight members, and it is
            // reached from the serializer and from error copies as well as after MemberValidation.
            Cast = cast;
            Lpar = lpar;
            CastOperand = castOperand;
            Aas = aas;
            Target = target;
            Format = format;
            FormatString = formatString;
            Rpar = rpar;
        }

        /// <summary>
        /// Instances of this class must be created with the factory method Create.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQCastWithFormat(BQKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlKeyword format, SqlLiteralExpr formatString, SqlPunctuator rpar)
            : this(
                  MemberValidation(cast, lpar, castOperand, aas, target, format, formatString, rpar) ? cast : null,
                  lpar,
                  castOperand,
                  aas,
                  target,
                  format,
                  formatString,
                  rpar,
                  0) { }

        /// <summary>
        /// This runs inside a constructor initializer, where statements cannot appear, so it is
        /// called in a ternary that picks cast. It either throws or returns true, so the null
        /// branch of that ternary is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlKeyword format, SqlLiteralExpr formatString, SqlPunctuator rpar)
        {
            // The chain reports only the first null member, in slot order. For example, with lpar
            // and target both null, missingMember becomes "Lpar" and target is never checked.
            string? missingMember = cast is null ? "Cast"
                : lpar is null ? "Lpar"
                : castOperand is null ? "CastOperand"
                : aas is null ? "Aas"
                : target is null ? "Target"
                : format is null ? "Format"
                : formatString is null ? "FormatString"
                : rpar is null ? "Rpar"
                : null;

            if (missingMember != null)
            {
                // The missing member's name goes into the exception's parameter name, so callers
                // can tell which child was absent.
                throw new ArgumentNullException(missingMember, "BQCastWithFormat must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Instances of this class must be created with the factory method Create.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQCastWithFormat(BQKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlKeyword format, SqlLiteralExpr formatString, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(cast, lpar, castOperand, aas, target, format, formatString, rpar) ? cast : null,
                lpar,
                castOperand,
                aas,
                target,
                format,
                formatString,
                rpar)
        { }

        /// <summary>
        /// This copy constructor is used by ASTFactory to create error nodes with the original location information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQCastWithFormat(ref LocationInfo locationInfo, BQKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlKeyword format, SqlLiteralExpr formatString, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            // Omit the reference to the value to avoid the significative overhead.
            _ = InitToken;

            // This is the same assignment as in the filler constructor, but base(ref locationInfo,
            // false) also records source location. The internal ref-LocationInfo constructor
            // validates before it delegates here.
            Cast = cast;
            Lpar = lpar;
            CastOperand = castOperand;
            Aas = aas;
            Target = target;
            Format = format;
            FormatString = formatString;
            Rpar = rpar;
        }

        /// <summary>
        /// Base copy constructor for error and missing nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQCastWithFormat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Omit the reference to the value to avoid the significative overhead.
            _ = InitToken;
        }

        /// <summary>
        /// Base copy constructor required by ASTFactory to create missing nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQCastWithFormat(Sequence<PlainAtom> text) : base(text)
        {
            // Omit the reference to the value to avoid the significative overhead.
            _ = InitToken;
        }

        /// <summary>
        /// Base copy constructor required by ASTFactory to create bogus nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQCastWithFormat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            // Omit the reference to the value to avoid the significative overhead.
            _ = InitToken;
        }

        /// <summary>
        /// Base copy constructor for error plain nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQCastWithFormat(PlainAtom node) : base(node)
        {
            // Omit the reference to the value to avoid the significative overhead.
            _ = InitToken;
        }

        /// <summary>
        /// The static constructor sets the shared InitToken once for the type. The instance
        /// constructors only read it through a discard.
        /// </summary>
        static BQCastWithFormat()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Gets the UUID of the class
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => BQConstants.CastWithFormat; }

        /// <summary>
        /// Returns the number of available slots.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 8; }

        /// <summary>
        /// Each index from 0 to 7 maps to one child in source order, which matches SlotCount of 8.
        /// Any other index, including a negative one, throws ArgumentException. Reordering these
        /// cases without also changing the serializer and constructors would make slot positions
        /// disagree with stored data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // On error nodes built by the location or text constructors, these fields are null
                // and are passed to Fill as they are.
                case 0: return slot.Fill(Cast);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(CastOperand);
                case 3: return slot.Fill(Aas);
                case 4: return slot.Fill(Target);
                case 5: return slot.Fill(Format);
                case 6: return slot.Fill(FormatString);
                case 7: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The node is closed by its own Lpar and Rpar tokens and reports Primary precedence.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// These fields are readonly and set only in constructors, so changing a child means
        /// building a new node through Copy, Replace or Builder.
        /// </summary>
        public readonly BQKeyword Cast;
        public readonly SqlPunctuator Lpar;
        public readonly SqlCastOperand CastOperand;
        public readonly SqlKeyword Aas;
        public readonly SqlCastTarget Target;
        public readonly SqlKeyword Format;
        public readonly SqlLiteralExpr FormatString;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Creates a copy of the given node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public BQCastWithFormat Copy(SqlCastOperand? castOperand = null, SqlCastTarget? target = null, SqlLiteralExpr? formatString = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Keyword and punctuator tokens are reused from this node, and only the three nullable
            // arguments can be substituted. A null argument keeps the existing child, so Copy
            // cannot clear a member. For example, Copy(target: t2) keeps CastOperand and
            // FormatString and uses t2 as Target.
            var copy = BQEmit.Instance.CreateCastWithFormat(Cast, Lpar, castOperand ?? CastOperand, Aas, target ?? Target, Format, formatString ?? FormatString, Rpar);

            // The new node is registered as a copy of this one through the optional tracker token
            // source, which defaults to null.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child passes through ctx.Apply, so keywords and punctuation can
            // be replaced as well. The results are handed to BQEmit in slot order.
            return BQEmit.Instance.CreateCastWithFormat(ctx.Apply(Cast), ctx.Apply(Lpar), ctx.Apply(CastOperand), ctx.Apply(Aas), ctx.Apply(Target), ctx.Apply(Format), ctx.Apply(FormatString), ctx.Apply(Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        /// <summary>
        /// This single token is shared by all instances and is assigned only in the static
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;

        public const string NodeName = "CastWithFormat";

        #region Factory

        /// <summary>
        /// The factory is created on the first read of the Factory property and cached in this
        /// field afterwards.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<BQCastWithFormat, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQCastWithFormat, Builder>
        {
            /// <summary>
            /// Location-based error nodes go through the constructor that passes isError true,
            /// leaving all eight children null.
            /// </summary>
            protected override BQCastWithFormat CreateErrorNode(ref LocationInfo location)
            {
                return new BQCastWithFormat(ref location);
            }

            protected override BQCastWithFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Text-based error nodes keep the raw atom sequence in the base class, and all
                // eight children are null.
                return new BQCastWithFormat(text);
            }

            public override Builder CreateBuilder(BQCastWithFormat node)
            {
                // The builder starts from this node, so its three editable members begin with the
                // node's values and BuildImpl copies from it.
                return new Builder(node);
            }
        }

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:", Justification = "Any for compilation process.")]
        internal class Serializer : CompoundSerializer<BQCastWithFormat>
        {
            /// <summary>
            /// The serializer is identified by the fixed uniqueKey constant.
            /// </summary>
            public override long Key { get => uniqueKey; }

            protected override void WriteChildren(BQCastWithFormat node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly, because the
                // children are read back by position with no names.
                ctx.Write(node.Cast);
                ctx.Write(node.Lpar);
                ctx.Write(node.CastOperand);
                ctx.Write(node.Aas);
                ctx.Write(node.Target);
                ctx.Write(node.Format);
                ctx.Write(node.FormatString);
                ctx.Write(node.Rpar);
            }

            protected override BQCastWithFormat CreateObject(SerializerContext ctx)
            {
                // The eight values are read in the order WriteChildren wrote them and cast to each
                // child's type. The trailing 0 picks the filler constructor, so a restored node is
                // assigned without MemberValidation.
                return new BQCastWithFormat(
                    (BQKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlCastOperand)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlCastTarget)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlLiteralExpr)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        #endregion

        /// <summary>
        /// This is the value returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723729966052L;

        #endregion

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:", Justification = "Any for auto-generated code.")]
        public class Builder : CompoundBuilder<BQCastWithFormat>
        {
            #region Members

			/// <summary>
			/// Only the three members that vary have storage here. Cast, Lpar, Aas, Format and Rpar
			/// come from the origin in Copy or from BQEmit.CastWithFormat in BuildImpl.
			/// </summary>
			private Member<SqlCastOperand> castOperand;

			private Member<SqlCastTarget> target;

			private Member<SqlLiteralExpr> formatString;


            /// <summary>
            /// This is the same constant the node returns from AstType.
            /// </summary>
            public override int TypeId { get => BQConstants.CastWithFormat; }

            #endregion

            #region Constructors
            public Builder(BQCastWithFormat? origin = null) : base(origin)
            {
                // With an origin, the three members are preloaded, so members the caller leaves
                // alone carry the origin's values into Copy.
                if (origin != null)
                {
					castOperand.Value = origin.CastOperand;

					target.Value = origin.Target;

					formatString.Value = origin.FormatString;

                }
            }
            #endregion

            #region Accesors

            #region CastOperand
            public  SqlCastOperand CastOperand
            {
                get => castOperand.Value;
                // Null is rejected here, and the value is stored through SetValue with this
                // builder passed along.
                set => castOperand.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CastOperand value can't be null."), this);
            }

            public  TBuilder GetCastOperandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCastOperand where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref, so the nested builder is attached to this builder's
                // own field, not to a copy of it.
                return GetBuilder(factory, ref castOperand);
            }
            public  SqlCastOperand.Builder GetCastOperandBuilder()
            {
                // This overload uses SqlCastOperand.Factory. Target and FormatString have no such
                // overload and need an explicit factory.
                return GetCastOperandBuilder(SqlCastOperand.Factory);
            }

            public  void SetCastOperandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCastOperand
            {
                castOperand.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCastOperand> GetCastOperandSlot()
			{
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's storage directly without capturing state.
                return CreateMemberProxy(this, static (builder) => ref builder.castOperand);
			}
            #endregion
            #region Target
            public  SqlCastTarget Target
            {
                get => target.Value;
                // The null rule is the same as for CastOperand: assigning null throws
                // ArgumentNullException before the member changes.
                set => target.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Target value can't be null."), this);
            }

            public  TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCastTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Target uses the same by-ref pattern as the CastOperand builder.
                return GetBuilder(factory, ref target);
            }

            public  void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCastTarget
            {
                target.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCastTarget> GetTargetSlot()
			{
                return CreateMemberProxy(this, static (builder) => ref builder.target);
			}
            #endregion
            #region FormatString
            public  SqlLiteralExpr FormatString
            {
                get => formatString.Value;
                // Null is rejected here too, so a built node keeps FORMAT paired with a literal.
                set => formatString.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FormatString value can't be null."), this);
            }

            public  TBuilder GetFormatStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // As with the other members, the nested builder is bound to this field by
                // reference.
                return GetBuilder(factory, ref formatString);
            }

            public  void SetFormatStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                formatString.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetFormatStringSlot()
			{
                // The proxy works the same way as GetCastOperandSlot and GetTargetSlot, giving
                // direct ref access to formatString.
                return CreateMemberProxy(this, static (builder) => ref builder.formatString);
			}
            #endregion

            #endregion

            #region Abstract methods implementation
            /// <summary>
            /// There are two paths. With an origin, the node is copied so the origin's tokens are
            /// kept. Without one, it is built anew through BQEmit.
            /// </summary>
            protected override BQCastWithFormat BuildImpl()
            {
                if(Origin != null)
                {
                    // If any GetValue call yields null, Copy keeps the origin's child for that
                    // member through its ?? fallbacks.
                    return Origin.Copy(castOperand.GetValue(), target.GetValue(), formatString.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the three members and Comments are supplied.
                    // BQEmit.CastWithFormat supplies the rest of the syntax.
                    return BQEmit.Instance.CastWithFormat(castOperand.GetValue(), target.GetValue(), formatString.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from construction is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion

        }
        #endregion
    }
}
