/*
 * Represents a cursor FOR loop statement as an immutable syntax node with five children: the FOR
 * keyword, a cursor name, the IN keyword, either a named cursor with parameters or a set query,
 * and the loop body. The public internal constructors check that no child is null before the
 * protected constructors store them. GetSlot, the serializer and Replace all visit the children in
 * the same fixed order. The nested Builder edits the cursor name, the cursor-or-query choice and
 * the body, then either copies an existing node or makes a new one through OraEmit.
 */
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
    [GrammarElement("CURSOR FOR LOOP"), Category("Statement")]
    public class OraPlCursorForLoop
        : SqlStat, ISqlLoopStatement, IScopeDefining
    {
        public readonly SqlKeyword For;
        public readonly SqlName CursorName;
        public readonly SqlKeyword In;
        public readonly Choice<OraPlNameParameters, SqlSetQuery> CursorOrSelect;
        public readonly SqlBaseLoopBody Loop;

        public const string NodeName = "PlCursorForLoop";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723780349680L;

        /// <summary>
        /// Only the exact Loop instance counts, since the test is reference equality and not
        /// structural equality. For that child this node is the scope, with LOOP_BODY coverage.
        /// Every other child, including the cursor query, gets null.
        /// </summary>
        public (CoverageKind, ICompound)? GetScope(ICompound childBelow)
        => ReferenceEquals(childBelow, Loop) ? (CoverageKind.LOOP_BODY, this) : null;

        static OraPlCursorForLoop()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCursorForLoop(SqlKeyword @for, SqlName cursorName, SqlKeyword @in, Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect, SqlBaseLoopBody loop)
            : this(MemberValidation(@for, cursorName, @in, cursorOrSelect, loop) ? @for : null, cursorName, @in, cursorOrSelect, loop, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, SqlName cursorName, SqlKeyword @in, Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect, SqlBaseLoopBody loop)
        {
            // Members are checked in declaration order and only the first null one is reported.
            // For example, if both cursorName and loop are null, the parameter name is
            // "CursorName". The choice is tested through its Value, not the choice itself.
            string missingMember = @for is null ? "For"
                : cursorName is null ? "CursorName"
                : @in is null ? "In"
                : cursorOrSelect.Value is null ? "CursorOrSelect"
                : loop is null ? "Loop"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraPlCursorForLoop must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without any null check. The serializer's CreateObject uses this
        /// overload, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorForLoop(SqlKeyword @for, SqlName cursorName, SqlKeyword @in, Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect, SqlBaseLoopBody loop, int __filler)
            : base(0)
        {
            _ = InitToken;
            For = @for;
            CursorName = cursorName;
            In = @in;
            CursorOrSelect = cursorOrSelect;
            Loop = loop;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but also records the source location
        /// passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorForLoop(SqlKeyword @for, SqlName cursorName, SqlKeyword @in, Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect, SqlBaseLoopBody loop, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, cursorName, @in, cursorOrSelect, loop) ? @for : null, cursorName, @in, cursorOrSelect, loop)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCursorForLoop(ref LocationInfo locationInfo, SqlKeyword @for, SqlName cursorName, SqlKeyword @in, Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect, SqlBaseLoopBody loop)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            For = @for;
            CursorName = cursorName;
            In = @in;
            CursorOrSelect = cursorOrSelect;
            Loop = loop;
        }

        /// <summary>
        /// Leaves all five child fields null. The base receives the caller's isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorForLoop(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Leaves the children null. NodeFactory uses this to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorForLoop(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag to the base and leaves the children null.
        /// NodeFactory.CreateErrorNode uses it for location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorForLoop(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCursorForLoop(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlCursorForLoop;

        /// <summary>
        /// Slot indexes 0 to 4 follow the field order and match SlotCount. Index 3 is filled by the
        /// choice itself, because it may hold either of two node types. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(For);
                case 1:
                    return slot.Fill(CursorName);
                case 2:
                    return slot.Fill(In);
                case 3:
                    return CursorOrSelect.Fill(ref slot);
                case 4:
                    return slot.Fill(Loop);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCursorForLoop, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraPlCursorForLoop Copy(SqlName cursorName = null, Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect = default, SqlBaseLoopBody loop = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For and In always come from this node. A null argument keeps the current member. A
            // choice whose Kind is 0, as the default value has, keeps the current CursorOrSelect.
            // So Copy(loop: body) keeps the cursor name and query and swaps only the body.
            OraPlCursorForLoop copy = OraEmit.Instance.CreatePlCursorForLoop(For, cursorName ?? CursorName, In, cursorOrSelect.Kind == 0 ? CursorOrSelect : cursorOrSelect, loop ?? Loop);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreatePlCursorForLoop(ctx.Apply<SqlKeyword>(For), ctx.Apply<SqlName>(CursorName), ctx.Apply<SqlKeyword>(In), ctx.Apply<OraPlNameParameters, SqlSetQuery>(CursorOrSelect), ctx.Apply<SqlBaseLoopBody>(Loop));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCursorForLoop, Builder>
        {
            protected override OraPlCursorForLoop CreateErrorNode(ref LocationInfo location)
                => new OraPlCursorForLoop(ref location);

            protected override OraPlCursorForLoop CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPlCursorForLoop(text);

            public override Builder CreateBuilder(OraPlCursorForLoop node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlCursorForLoop>
        {
            /// <summary>
            /// Returns the fixed uniqueKey constant, which the serializer uses as this node type's
            /// key.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPlCursorForLoop node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: keyword, name,
                // keyword, choice, body.
                ctx.Write<SqlKeyword>(node.For);
                ctx.Write<SqlName>(node.CursorName);
                ctx.Write<SqlKeyword>(node.In);
                node.CursorOrSelect.Serialize(ctx);
                ctx.Write<SqlBaseLoopBody>(node.Loop);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them. It uses the filler
            /// constructor, which stores them without null validation.
            /// </summary>
            protected override OraPlCursorForLoop CreateObject(SerializerContext ctx)
                => new OraPlCursorForLoop((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<OraPlNameParameters, SqlSetQuery>.Read(ctx), (SqlBaseLoopBody)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCursorForLoop>
        {
            private BaseBuilder.Member<SqlName> cursorName;
            private Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect;
            private ChoiceBuilder<OraPlNameParameters, SqlSetQuery> cursorOrSelectBuilder;
            private BaseBuilder.Member<SqlBaseLoopBody> loop;

            /// <summary>
            /// Only the three editable members are taken from the origin. The FOR and IN keywords
            /// are not held by the builder.
            /// </summary>
            public Builder(OraPlCursorForLoop origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    cursorName.Value = origin.CursorName;
                    cursorOrSelect = origin.CursorOrSelect;
                    loop.Value = origin.Loop;
                }
            }

            public override int TypeId => OraConstants.PlCursorForLoop;

            public SqlName CursorName
            {
                get => cursorName.Value;
                // Null is rejected whether or not the builder has an origin.
                set => cursorName.SetValue(value ?? throw new ArgumentNullException("value", "CursorName value can't be null."), this);
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref cursorName);

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => cursorName.SetBuilder((IAstBuilder<SqlName>)builder, this);

            public MemberProxy<SqlName> GetCursorNameSlot()
                => BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.cursorName);

            /// <summary>
            /// Created on first access from the current choice. Once it exists, BuildImpl builds
            /// the choice from it instead of from the cursorOrSelect field.
            /// </summary>
            public ChoiceBuilder<OraPlNameParameters, SqlSetQuery> CursorOrSelectBuilder
                => cursorOrSelectBuilder ?? (cursorOrSelectBuilder = CreateChoiceBuilder<OraPlNameParameters, SqlSetQuery>(cursorOrSelect));

            public Choice<OraPlNameParameters, SqlSetQuery> CursorOrSelect
            {
                get => cursorOrSelect;
                set
                {
                    // Without an origin, a null-valued choice is rejected. With an origin it is
                    // accepted and handed to Copy, which keeps the origin's choice only when the
                    // Kind is 0.
                    if (Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException("value", "CursorOrSelect value can't be null.");
                    }
                    cursorOrSelect = value;
                    SetModified();
                    // Dropping the choice builder makes the next build use this assigned value
                    // rather than an older builder's result.
                    cursorOrSelectBuilder = null;
                }
            }

            public SqlBaseLoopBody Loop
            {
                get => loop.Value;
                // Null is rejected whether or not the builder has an origin.
                set => loop.SetValue(value ?? throw new ArgumentNullException("value", "Loop value can't be null."), this);
            }

            public TBuilder GetLoopBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlBaseLoopBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlBaseLoopBody, TNode, TBuilder>(factory, ref loop);

            public void SetLoopBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlBaseLoopBody
                => loop.SetBuilder((IAstBuilder<SqlBaseLoopBody>)builder, this);

            public MemberProxy<SqlBaseLoopBody> GetLoopSlot()
                => BaseBuilder.CreateMemberProxy<Builder, SqlBaseLoopBody>(this, builder => ref builder.loop);

            protected override OraPlCursorForLoop BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so the origin's FOR and IN
                // keywords are reused and any member left unset falls back to the origin's value.
                if (Origin is not null)
                {
                    OraPlCursorForLoop origin = Origin;
                    SqlName newCursorName = cursorName.GetValue();
                    Choice<OraPlNameParameters, SqlSetQuery> newCursorOrSelect;
                    if (cursorOrSelectBuilder is not null)
                    {
                        // The built choice is written back to the field, so the CursorOrSelect
                        // getter afterwards returns what was built.
                        newCursorOrSelect = cursorOrSelect = cursorOrSelectBuilder.Build();
                    }
                    else
                    {
                        newCursorOrSelect = cursorOrSelect;
                    }
                    // The origin path is outside the try below, so an ArgumentNullException here
                    // is not converted to a missing-member exception.
                    return origin.Copy(newCursorName, newCursorOrSelect, loop.GetValue(), CopyTrackerToken);
                }
                try
                {
                    OraEmit emit = OraEmit.Instance;
                    SqlName newCursorName = cursorName.GetValue();
                    Choice<OraPlNameParameters, SqlSetQuery> newCursorOrSelect;
                    if (cursorOrSelectBuilder is not null)
                    {
                        newCursorOrSelect = cursorOrSelect = cursorOrSelectBuilder.Build();
                    }
                    else
                    {
                        newCursorOrSelect = cursorOrSelect;
                    }
                    // No keywords are passed, only the cursor name, the choice, the body and the
                    // builder's comments.
                    return emit.PlCursorForLoop(newCursorName, newCursorOrSelect, loop.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member from the emitter surfaces as the builder's missing-member
                    // exception instead of the raw ArgumentNullException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
