/*
 * Represents a GOTO statement as an immutable syntax node holding the Goto keyword and a required
 * label name, marked as a top-level control-of-flow statement. The validating constructors reject
 * null members, while the serializer and error paths use overloads that skip that check. Slots,
 * Replace and the serializer all use the same order: Goto, then Label. The nested Builder either
 * copies an existing node with a possibly new label or asks SqlEmit for a new statement.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    [Category("Statement - Control of Flow", true, false)]
    [GrammarElement("GOTO", true, false)]
    public class SqlGoto : SqlStat, ISqlTopLevelStatement
    {
        public readonly SqlKeyword Goto;
        public readonly SqlName Label;
        public const string NodeName = "Goto";
        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, the value that ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723486282459L;

        [ExcludeFromCodeCoverage]
        internal SqlGoto(SqlKeyword @goto, SqlName label)
            : this(MemberValidation(@goto, label) ? @goto : null, label, 0)
        { }

        /// <summary>
        /// Goto is checked before Label, so when both are null the exception names Goto.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @goto, SqlName label)
        {
            string missingMember = @goto == null ? nameof(Goto) : label == null ? nameof(Label) : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(SqlGoto)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused _filler argument only separates this overload from the validating one with
        /// the same member types; the serializer passes 0 to skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGoto(SqlKeyword @goto, SqlName label, int _filler)
            : base(0)
        {
            Goto = @goto;
            Label = label;
        }

        [ExcludeFromCodeCoverage]
        internal SqlGoto(SqlKeyword @goto, SqlName label, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@goto, label) ? @goto : null, label)

        { }

        [ExcludeFromCodeCoverage]
        protected SqlGoto(ref LocationInfo locationInfo, SqlKeyword @goto, SqlName label)
            : base(ref locationInfo, false)
        {
            Goto = @goto;
            Label = label;
        }

        [ExcludeFromCodeCoverage]
        protected SqlGoto(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlGoto(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always passes true for the error flag; NodeFactory uses it for error nodes built from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGoto(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlGoto(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Goto;

        /// <summary>
        /// Index 0 is Goto and 1 is Label, matching SlotCount of 2; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Goto);
            }
            if (index == 1)
            {
                return slot.Fill(Label);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlGoto, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null label keeps the current Label, and the Goto keyword is always reused. The result
        /// is passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGoto Copy(SqlName label = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlGoto result = SqlEmit.Instance.CreateGoto(Goto, label ?? Label);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, both children go through the replacer context, so the keyword may be
        /// replaced too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateGoto(ctx.Apply(Goto), ctx.Apply(Label));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGoto, Builder>
        {
            protected override SqlGoto CreateErrorNode(ref LocationInfo location)
            {
                return new SqlGoto(ref location);
            }

            protected override SqlGoto CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlGoto(text);
            }

            public override Builder CreateBuilder(SqlGoto node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGoto>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: Goto, then Label.
            /// </summary>
            protected override void WriteChildren(SqlGoto node, SerializerContext ctx)
            {
                ctx.Write(node.Goto);
                ctx.Write(node.Label);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized members are not checked for null.
            /// </summary>
            protected override SqlGoto CreateObject(SerializerContext ctx)
            {
                return new SqlGoto((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGoto>
        {
            private Member<SqlName> label;

            /// <summary>
            /// Only the label is carried over. The Goto keyword is not a builder member; it comes
            /// from the origin when copying, or from SqlEmit otherwise.
            /// </summary>
            public Builder(SqlGoto origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    label.Value = origin.Label;
                }
            }

            public override int TypeId => SqlConstants.Goto;

            public SqlName Label
            {
                get => label.Value;
                // Null is rejected because a GOTO statement requires a label.
                set => label.SetValue(value ?? throw new ArgumentNullException("value", "Label value can't be null."), this);
            }
            public TBuilder GetLabelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref label);
            }

            public void SetLabelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                label.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetLabelSlot() => CreateMemberProxy<SqlGoto.Builder, SqlName>(this, static builder => ref builder.label);

            /// <summary>
            /// With an origin, BuildImpl copies it with the current label, keeping its Goto
            /// keyword. Otherwise SqlEmit creates a new statement carrying the collected Comments.
            /// A missing label surfaces as an ArgumentNullException, which is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override SqlGoto BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(label.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.Goto(label.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
