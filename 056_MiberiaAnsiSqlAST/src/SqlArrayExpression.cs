/*
 * Models an array literal in the SQL syntax tree as an immutable node. The node holds an optional
 * keyword, an opening bracket token, a comma-separated element sequence and a closing bracket
 * token. Internal constructors reject a null bracket or element sequence before assigning fields,
 * while the serializer rebuilds nodes through the unchecked constructor. GetSlot, WriteChildren
 * and CreateObject all walk the four members in the same order, keyword first and closing bracket
 * last, so that order must stay in step across them. Changes go through Copy, Replace or the
 * nested Builder, each producing a new node via SqlEmit rather than altering this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Common = Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    ///     This node represents an ARRAY LITERAL expression.
    /// </summary>
    [Category("Functions & Expressions", true, false)]
    [GrammarElement("ARRAY LITERAL", true, false)]
    public class SqlArrayExpression
        : SqlExpr
    {
        /// <summary>
        /// Node name constant
        /// </summary>
        public const string NodeName = "ArrayExpression";

        /// <summary>
        /// The Array member.
        /// </summary>
        public readonly Option<SqlKeyword> Array;
        /// <summary>
        /// The LeftPunctuator member.
        /// </summary>
        public readonly SqlLbOrLbT LeftPunctuator;
        /// <summary>
        /// The ArrayElements member.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> ArrayElements;
        /// <summary>
        /// The RightPunctuator member.
        /// </summary>
        public readonly SqlRbOrRbT RightPunctuator;

        /// <summary>
        /// Creates a new instance of the SqlArrayExpression class
        /// </summary>
        /// <param name="array">Value assigned to Array property.</param>
        /// <param name="leftPunctuator">Value assigned to LeftPunctuator property.</param>
        /// <param name="arrayElements">Value assigned to ArrayElements property.</param>
        /// <param name="rightPunctuator">Value assigned to RightPunctuator property.</param>
        [ExcludeFromCodeCoverage]
        internal SqlArrayExpression(Option<SqlKeyword> array, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator) : this(MemberValidation(leftPunctuator, arrayElements, rightPunctuator) ? array : default, leftPunctuator, arrayElements, rightPunctuator, 0) { }

        /// <summary>
        /// Does the same validation as the constructor above, but keeps the supplied source
        /// location by chaining to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlArrayExpression(Option<SqlKeyword> array, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(leftPunctuator, arrayElements, rightPunctuator) ? array : default, leftPunctuator, arrayElements, rightPunctuator) { }

        /// <summary>
        /// Assigns members without any null checks; the int parameter only selects this overload
        /// and is otherwise ignored. Both the validating constructor above and the serializer use
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArrayExpression(Option<SqlKeyword> array, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator, int __filler)
            : base(0)
        {
            Array = array;
            LeftPunctuator = leftPunctuator;
            ArrayElements = arrayElements;
            RightPunctuator = rightPunctuator;
        }
        /// <summary>
        /// Returns true or throws, never false, so the callers' "? array : default" always passes
        /// array through; the call exists to run the checks before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator)
        {
            // Only the first null member in bracket, elements, bracket order is reported; e.g.
            // with both brackets null the exception names LeftPunctuator. The optional keyword is
            // not checked here.
            string nullMemberName =
                leftPunctuator is null
                    ? "LeftPunctuator"
                    : arrayElements is null
                        ? "ArrayElements"
                        : rightPunctuator is null
                            ? "RightPunctuator"
                            : null;

            if (nullMemberName is not null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlArrayExpression must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Creates a new instance of the SqlArrayExpression class
        /// </summary>
        /// <param name="locationInfo">Location information of the node.</param>
        /// <param name="array">Value assigned to Array property.</param>
        /// <param name="leftPunctuator">Value assigned to LeftPunctuator property.</param>
        /// <param name="arrayElements">Value assigned to ArrayElements property.</param>
        /// <param name="rightPunctuator">Value assigned to RightPunctuator property.</param>
        [ExcludeFromCodeCoverage]
        protected SqlArrayExpression(ref LocationInfo locationInfo, Option<SqlKeyword> array, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator)
            : base(ref locationInfo, false)
        {
            Array = array;
            LeftPunctuator = leftPunctuator;
            ArrayElements = arrayElements;
            RightPunctuator = rightPunctuator;
        }

        /// <summary>
        /// Creates a new instance of the SqlArrayExpression class
        /// </summary>
        /// <param name="locationInfo">Location information of the node.</param>
        /// <param name="isError">Is the node containing a syntax error?</param>
        [ExcludeFromCodeCoverage]
        protected SqlArrayExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new instance of the SqlArrayExpression class
        /// </summary>
        /// <param name="text">Vector of tokens that forms a node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlArrayExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates a new instance of the SqlArrayExpression class
        /// </summary>
        /// <param name="locationInfo">Location information of the node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlArrayExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Creates a new instance of the SqlArrayExpression class
        /// </summary>
        /// <param name="node">Single token that gets parsed as an error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlArrayExpression(PlainAtom node)
            :base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (int)SqlConstants.ArrayExpression; } }

        /// <summary>
        /// Maps a child index to a member: 0 the keyword (which may be empty), 1 the opening
        /// bracket, 2 the elements, 3 the closing bracket; the count must agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The optional keyword and the element sequence fill the slot themselves,
                    // unlike the single tokens, which go through slot.Fill.
                    return Array.Fill(ref slot);
                case 1:
                    return slot.Fill(LeftPunctuator);
                case 2:
                    return ArrayElements.Fill(ref slot);
                case 3:
                    return slot.Fill(RightPunctuator);
                default:
                    // Any index outside 0..3 throws instead of returning an empty slot.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlArrayExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current member. For the keyword, null keeps it, true forces an
        /// ARRAY keyword and false removes it; e.g. Copy(array: false) on "ARRAY[1, 2]" yields a
        /// node with an empty Array and the same brackets and elements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlArrayExpression Copy(bool? array = null, SqlLbOrLbT leftPunctuator = null, Sequence<SqlExpr, SqlComma> arrayElements = null, SqlRbOrRbT rightPunctuator = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateArrayExpression(array.HasValue ? array.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Array : (Option<SqlKeyword>)Option.Empty : Array, leftPunctuator ?? LeftPunctuator, arrayElements ?? ArrayElements, rightPunctuator ?? RightPunctuator);
            // Records the new node as a copy of this one, using the tracker source when one is
            // given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, including the optional keyword and the sequence, is passed through the
            // replacer before a new node is built from the results.
            return SqlEmit.Instance.CreateArrayExpression(ctx.Apply(Array), ctx.Apply(LeftPunctuator), ctx.Apply(ArrayElements), ctx.Apply(RightPunctuator));
        }

        // These constants are used to create the unique key for each type.
        const long uniqueKey=639276723485703004;
        /// <summary>
        /// Backing field for Factory; it stays null until Factory is first read.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Gets the precedence of the node.
        /// </summary>
        protected internal override Precedence Precedence
        {
            get
            {
                // Reports atomic precedence whatever the elements inside the brackets are.
                return Miberia.AnsiSql.AST.Precedence.Atomic;
            }
        }

        /// <summary>
        /// Supplies error nodes built through the error constructors and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<SqlArrayExpression, Builder>
        {
            protected override SqlArrayExpression CreateErrorNode(ref LocationInfo location)
            {
                // This constructor passes true as the error flag to the base.
                return new SqlArrayExpression(ref location);
            }

            protected override SqlArrayExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlArrayExpression(text);
            }

            public override Builder CreateBuilder(SqlArrayExpression node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so a MEF composition can discover it; its Key ties
        /// serialized data to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SqlArrayExpression>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlArrayExpression node, SerializerContext ctx)
            {
                node.Array.Serialize(ctx);
                ctx.Write(node.LeftPunctuator);
                node.ArrayElements.Serialize(ctx);
                ctx.Write(node.RightPunctuator);
            }

            protected override SqlArrayExpression CreateObject(SerializerContext ctx)
            {
                // Reads children in the written order and uses the unchecked constructor, so no
                // null validation occurs on deserialization.
                return new SqlArrayExpression(Option<SqlKeyword>.Read(ctx), (SqlLbOrLbT)(object)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlRbOrRbT)(object)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder class to create SqlArrayExpression instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<SqlArrayExpression>
        {
            /// <summary>
            /// Holds the tri-state keyword choice, with the same meaning as Copy's array argument:
            /// null keeps the origin's choice, true adds the keyword, false drops it.
            /// </summary>
            bool? array;
            Member<SqlLbOrLbT> leftPunctuator;
            Sequence<SqlExpr, SqlComma> arrayElements;
            /// <summary>
            /// Lazily created editable view of arrayElements; when present, its output takes
            /// precedence over arrayElements at build time.
            /// </summary>
            SequenceBuilder<SqlExpr, SqlComma> arrayElementsBuilder;
            Member<SqlRbOrRbT> rightPunctuator;
            public Builder(SqlArrayExpression origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Inside this branch HasValue is true, so array becomes true; a node without
                    // the keyword leaves array null.
                    if (origin.Array.HasValue) { array = origin.Array.HasValue; }
                    leftPunctuator.Value = origin.LeftPunctuator;
                    arrayElements = origin.ArrayElements;
                    rightPunctuator.Value = origin.RightPunctuator;

                }
            }
            /// <summary>
            /// Matches the AstType the built node reports.
            /// </summary>
            public override int TypeId { get { return (int)SqlConstants.ArrayExpression; } }
            public bool? Array
            {
                get { return array; }
                set
                {
                    array = value;
                    SetModified();
                }
            }
            public SqlLbOrLbT LeftPunctuator
            {
                get { return leftPunctuator.Value; }
                // Rejects null at once; SetValue receives this builder so the change is tracked on
                // it.
                set { leftPunctuator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LeftPunctuator value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the opening bracket, obtained through the given factory
            /// and tied to the leftPunctuator member.
            /// </summary>
            public TBuilder GetLeftPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLbOrLbT where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref leftPunctuator);
            }

            public void SetLeftPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLbOrLbT
            {
                leftPunctuator.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLbOrLbT> GetLeftPunctuatorSlot()
            {
                // The proxy reaches the leftPunctuator field by reference, so edits through it
                // land in this builder.
                return CreateMemberProxy(this, (builder) => ref builder.leftPunctuator);
            }
            public SequenceBuilder<SqlExpr, SqlComma> ArrayElementsBuilder
            {
                // Created from the current arrayElements on first use; later edits go to that
                // builder, not to the stored sequence.
                get { return arrayElementsBuilder ?? (arrayElementsBuilder = CreateSequenceBuilder(arrayElements)); }
            }
            public Sequence<SqlExpr, SqlComma> ArrayElements
            {
                get
                {
                    return arrayElements;
                }
                set
                {
                    arrayElements = value;
                    SetModified();
                    // Dropping the builder keeps stale builder contents from overriding the newly
                    // assigned sequence in BuildImpl.
                    arrayElementsBuilder = null;
                }
            }
            public SqlRbOrRbT RightPunctuator
            {
                get { return rightPunctuator.Value; }
                // Applies the same null rejection as LeftPunctuator.
                set { rightPunctuator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RightPunctuator value can't be null."), this); }
            }

            public TBuilder GetRightPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRbOrRbT where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref rightPunctuator);
            }

            public void SetRightPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRbOrRbT
            {
                rightPunctuator.SetBuilder(builder, this);
            }

            public MemberProxy<SqlRbOrRbT> GetRightPunctuatorSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.rightPunctuator);
            }
            /// <summary>
            /// Takes one of two paths: with an origin, the node is produced through Origin.Copy;
            /// without one, SqlEmit builds a fresh node and must receive every required member.
            /// </summary>
            protected override SqlArrayExpression BuildImpl()
            {
                if (Origin is not null)
                {
                    // Output from the element builder wins over the stored sequence, and the copy
                    // is tracked with CopyTrackerToken.
                    return Origin.Copy(array, leftPunctuator.GetValue(), arrayElementsBuilder?.Build() ?? arrayElements, rightPunctuator.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // The argument order differs from the node's member order: both brackets come
                    // before the keyword flag and the elements. Comments gathered on the builder
                    // are passed along.
                    return SqlEmit.Instance.ArrayExpression(leftPunctuator.GetValue(), rightPunctuator.GetValue(), array, arrayElementsBuilder?.Build() ?? arrayElements, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised during creation is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
