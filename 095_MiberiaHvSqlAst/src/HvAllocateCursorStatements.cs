/*
 * Defines the syntax-tree node for an ALLOCATE CURSOR statement, with six children in fixed order:
 * three keywords, a cursor name, a procedure-or-result part and a locator name. It also defines
 * HvAllocateCursorProcedure, one concrete form of that part, holding a single keyword. Each node
 * type pairs validated constructors that throw on a null child with unvalidated and error
 * constructors. Each also has a lazily created factory for error nodes and builders, a serializer
 * whose write order matches its read order, and a builder that either copies an origin node or
 * calls HvEmit to create a new one.
 */
#pragma warning disable CS1591 //Disable warning about undocumented classes.

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

#nullable enable
namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// ALLOCATE CURSOR Statement
    /// </summary>
    [GrammarElement("ALLOCATE CURSOR", true, false)]
    [Category("Statement - Cursors", true, false)]
    public class HvAllocateCursor : SqlStat
    {
        /// <summary>
        /// Children are kept in source order, and GetSlot, Serializer and Replace all walk them in
        /// that same order, so reordering these fields means changing all three together.
        /// </summary>
        public readonly HvKeyword Allocate;
        public readonly Miberia.AnsiSql.AST.SqlName CursorName;
        public readonly HvKeyword Cursor;
        public readonly HvKeyword For;
        public readonly HvAllocateCursorProcedureOrResult ProcedureOrResult;
        public readonly Miberia.AnsiSql.AST.SqlName LocatorName;

        public const string NodeName = "AllocateCursor";
        /// <summary>
        /// Set once in the static constructor; each instance constructor reads it again through a
        /// discard, which has no other effect.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Key reported by the serializer below; it differs from the key used by
        /// HvAllocateCursorProcedure and is used as it stands.
        /// </summary>
        private const long uniqueKey = 639276723729454434L;

        /// <summary>
        /// Reading HvLanguageServices.InitToken here makes the runtime initialize
        /// HvLanguageServices before the first HvAllocateCursor is created.
        /// </summary>
        static HvAllocateCursor()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation either returns true, so allocate passes through unchanged, or throws;
        /// the conditional only runs the check before chaining to the filler constructor, and never
        /// actually yields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvAllocateCursor(HvKeyword allocate, SqlName cursorName, HvKeyword cursor, HvKeyword @for, HvAllocateCursorProcedureOrResult procedureOrResult, SqlName locatorName)
            : this(MemberValidation(allocate, cursorName, cursor, @for, procedureOrResult, locatorName) ? allocate : null, cursorName, cursor, @for, procedureOrResult, locatorName, 0)
        {
        }

        /// <summary>
        /// Checks children in declaration order and names only the first null one; for example,
        /// with both cursor and locatorName null, the exception names "Cursor". It never returns
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword allocate, SqlName cursorName, HvKeyword cursor, HvKeyword @for, HvAllocateCursorProcedureOrResult procedureOrResult, SqlName locatorName)
        {
            string missing = allocate is null ? "Allocate"
                : cursorName is null ? "CursorName"
                : cursor is null ? "Cursor"
                : @for is null ? "For"
                : procedureOrResult is null ? "ProcedureOrResult"
                : locatorName is null ? "LocatorName"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "HvAllocateCursor must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without any null check; the int parameter only separates this
        /// overload from the validated one. Serializer.CreateObject calls it directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvAllocateCursor(HvKeyword allocate, SqlName cursorName, HvKeyword cursor, HvKeyword @for, HvAllocateCursorProcedureOrResult procedureOrResult, SqlName locatorName, int __filler)
            : base(0)
        {
            _ = InitToken;
            Allocate = allocate;
            CursorName = cursorName;
            Cursor = cursor;
            For = @for;
            ProcedureOrResult = procedureOrResult;
            LocatorName = locatorName;
        }

        /// <summary>
        /// Runs the same validation as the locationless constructor, then chains to the located
        /// constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvAllocateCursor(HvKeyword allocate, SqlName cursorName, HvKeyword cursor, HvKeyword @for, HvAllocateCursorProcedureOrResult procedureOrResult, SqlName locatorName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(allocate, cursorName, cursor, @for, procedureOrResult, locatorName) ? allocate : null, cursorName, cursor, @for, procedureOrResult, locatorName)
        {
        }

        /// <summary>
        /// Passes false for isError, so a validated node that has a location is never marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvAllocateCursor(ref LocationInfo locationInfo, HvKeyword allocate, SqlName cursorName, HvKeyword cursor, HvKeyword @for, HvAllocateCursorProcedureOrResult procedureOrResult, SqlName locatorName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Allocate = allocate;
            CursorName = cursorName;
            Cursor = cursor;
            For = @for;
            ProcedureOrResult = procedureOrResult;
            LocatorName = locatorName;
        }

        /// <summary>
        /// On nodes built through this and the following constructors, the child fields stay null;
        /// such nodes carry only a location, raw text or an atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvAllocateCursor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal HvAllocateCursor(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it to create error nodes at a given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvAllocateCursor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvAllocateCursor(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The same constant is the builder's TypeId, which ties the node and its builder to one
        /// type number.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.AllocateCursor;

        /// <summary>
        /// Maps indexes 0 to 5 onto the children in declaration order and returns what Slot.Fill
        /// returns. Any other index, negative ones included, throws ArgumentException, and
        /// SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Allocate);
                case 1:
                    return slot.Fill(CursorName);
                case 2:
                    return slot.Fill(Cursor);
                case 3:
                    return slot.Fill(For);
                case 4:
                    return slot.Fill(ProcedureOrResult);
                case 5:
                    return slot.Fill(LocatorName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// The factory is created on first access, and the same instance is returned on every later
        /// access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvAllocateCursor, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps this node's own value, so a copy can never clear a child, and the
        /// three keywords are always reused from this node. The new node is then passed, with this
        /// one, to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvAllocateCursor Copy(SqlName cursorName = null, HvAllocateCursorProcedureOrResult procedureOrResult = null, SqlName locatorName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            HvAllocateCursor copy = HvEmit.Instance.CreateAllocateCursor(Allocate, cursorName ?? CursorName, Cursor, For, procedureOrResult ?? ProcedureOrResult, locatorName ?? LocatorName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this passes every child through ctx.Apply, keywords included, in slot order
        /// before building the replacement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateAllocateCursor(
                ctx.Apply<HvKeyword>(Allocate),
                ctx.Apply<SqlName>(CursorName),
                ctx.Apply<HvKeyword>(Cursor),
                ctx.Apply<HvKeyword>(For),
                ctx.Apply<HvAllocateCursorProcedureOrResult>(ProcedureOrResult),
                ctx.Apply<SqlName>(LocatorName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;

        /// <summary>
        /// Error nodes come from the location or text constructors, so their children are null;
        /// builders wrap the given node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvAllocateCursor, Builder>
        {
            protected override HvAllocateCursor CreateErrorNode(ref LocationInfo location)
            {
                return new HvAllocateCursor(ref location);
            }

            protected override HvAllocateCursor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvAllocateCursor(text);
            }

            public override Builder CreateBuilder(HvAllocateCursor node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvAllocateCursor>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the six children in slot order; CreateObject must read them back in exactly
            /// this order, because each Read is cast to the type expected at that position.
            /// </summary>
            protected override void WriteChildren(HvAllocateCursor node, SerializerContext ctx)
            {
                ctx.Write<HvKeyword>(node.Allocate);
                ctx.Write<SqlName>(node.CursorName);
                ctx.Write<HvKeyword>(node.Cursor);
                ctx.Write<HvKeyword>(node.For);
                ctx.Write<HvAllocateCursorProcedureOrResult>(node.ProcedureOrResult);
                ctx.Write<SqlName>(node.LocatorName);
            }

            /// <summary>
            /// C# evaluates arguments from left to right, so the reads follow the write order; the
            /// trailing 0 selects the unvalidated constructor.
            /// </summary>
            protected override HvAllocateCursor CreateObject(SerializerContext ctx)
            {
                return new HvAllocateCursor(
                    (HvKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (HvKeyword)ctx.Read(),
                    (HvKeyword)ctx.Read(),
                    (HvAllocateCursorProcedureOrResult)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Only the cursor name, the procedure-or-result part and the locator name can be edited.
        /// Copy reuses the origin's keywords, and BuildImpl never passes any keywords to HvEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvAllocateCursor>
        {
            private BaseBuilder.Member<SqlName> cursorName;
            private BaseBuilder.Member<HvAllocateCursorProcedureOrResult> procedureOrResult;
            private BaseBuilder.Member<SqlName> locatorName;

            /// <summary>
            /// With an origin, the three members start from its children; without one, they stay
            /// unset until they are assigned.
            /// </summary>
            public Builder(HvAllocateCursor origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    cursorName.Value = origin.CursorName;
                    procedureOrResult.Value = origin.ProcedureOrResult;
                    locatorName.Value = origin.LocatorName;
                }
            }

            public override int TypeId => HvConstants.AllocateCursor;

            public SqlName CursorName
            {
                get => cursorName.Value;
                // Null is rejected here, so a member can be left empty only by never assigning it.
                set => cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
            }

            /// <summary>
            /// Gets a child builder of the requested type for the cursor name through the base
            /// GetBuilder, passing the member field by reference so the base works on it in place.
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
                cursorName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                // The proxy reaches the field through a ref-returning lambda, so its reads and
                // writes act on this builder's own member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.cursorName);
            }

            public HvAllocateCursorProcedureOrResult ProcedureOrResult
            {
                get => procedureOrResult.Value;
                set => procedureOrResult.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ProcedureOrResult value can't be null."), this);
            }

            public TBuilder GetProcedureOrResultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvAllocateCursorProcedureOrResult
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<HvAllocateCursorProcedureOrResult, TNode, TBuilder>(factory, ref procedureOrResult);
            }

            public void SetProcedureOrResultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : HvAllocateCursorProcedureOrResult
            {
                procedureOrResult.SetBuilder((IAstBuilder<HvAllocateCursorProcedureOrResult>)builder, this);
            }

            public MemberProxy<HvAllocateCursorProcedureOrResult> GetProcedureOrResultSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, HvAllocateCursorProcedureOrResult>(this, builder => ref builder.procedureOrResult);
            }

            public SqlName LocatorName
            {
                get => locatorName.Value;
                set => locatorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LocatorName value can't be null."), this);
            }

            public TBuilder GetLocatorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref locatorName);
            }

            public void SetLocatorNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                locatorName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetLocatorNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.locatorName);
            }

            /// <summary>
            /// With an origin, this delegates to Origin.Copy, where any member whose GetValue is
            /// null falls back to the origin's child. Without one, HvEmit builds a new node from
            /// the three members and the collected Comments, and any ArgumentNullException is
            /// rethrown as the exception built by GetMissingMemberException.
            /// </summary>
            protected override HvAllocateCursor BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(cursorName.GetValue(), procedureOrResult.GetValue(), locatorName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return HvEmit.Instance.AllocateCursor(cursorName.GetValue(), procedureOrResult.GetValue(), locatorName.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// ALLOCATE CURSOR Statement - Procedure
    /// </summary>
    public class HvAllocateCursorProcedure : HvAllocateCursorProcedureOrResult
    {
        /// <summary>
        /// The only child; it fills slot 0 and is serialized alone.
        /// </summary>
        public readonly HvKeyword Procedure;

        public new const string NodeName = "AllocateCursorProcedure";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, distinct from the one HvAllocateCursor uses.
        /// </summary>
        private const long uniqueKey = 639276723729455747L;

        /// <summary>
        /// MemberValidation throws for a null procedure, so the keyword always reaches the filler
        /// constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvAllocateCursorProcedure(HvKeyword procedure)
            : this(MemberValidation(procedure) ? procedure : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword procedure)
        {
            string missing = procedure is null ? "Procedure" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "HvAllocateCursorProcedure must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the keyword without a null check; Serializer.CreateObject uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedure(HvKeyword procedure, int __filler)
            : base(0)
        {
            Procedure = procedure;
        }

        [ExcludeFromCodeCoverage]
        internal HvAllocateCursorProcedure(HvKeyword procedure, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(procedure) ? procedure : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedure(ref LocationInfo locationInfo, HvKeyword procedure)
            : base(ref locationInfo, false)
        {
            Procedure = procedure;
        }

        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedure(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvAllocateCursorProcedure(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true for isError; NodeFactory uses it for error nodes at a location, whose
        /// Procedure stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvAllocateCursorProcedure(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedure(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.AllocateCursorProcedure;

        /// <summary>
        /// Only index 0 is valid, which matches SlotCount being 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Procedure);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<HvAllocateCursorProcedure, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no child arguments, so the copy always reuses Procedure; it is then passed, with
        /// this node, to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvAllocateCursorProcedure Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            HvAllocateCursorProcedure copy = HvEmit.Instance.CreateAllocateCursorProcedure(Procedure);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to the single keyword and rebuilds the node through HvEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateAllocateCursorProcedure(ctx.Apply<HvKeyword>(Procedure));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvAllocateCursorProcedure, Builder>
        {
            protected override HvAllocateCursorProcedure CreateErrorNode(ref LocationInfo location)
            {
                return new HvAllocateCursorProcedure(ref location);
            }

            protected override HvAllocateCursorProcedure CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvAllocateCursorProcedure(text);
            }

            public override Builder CreateBuilder(HvAllocateCursorProcedure node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvAllocateCursorProcedure>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the one child that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(HvAllocateCursorProcedure node, SerializerContext ctx)
            {
                ctx.Write<HvKeyword>(node.Procedure);
            }

            protected override HvAllocateCursorProcedure CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the unvalidated constructor, so a null read is stored
                // without a check.
                return new HvAllocateCursorProcedure((HvKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Has no editable members, because the single keyword is not exposed for setting.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvAllocateCursorProcedure>
        {
            public Builder(HvAllocateCursorProcedure origin = null)
                : base(origin)
            {
            }

            public override int TypeId => HvConstants.AllocateCursorProcedure;

            /// <summary>
            /// With an origin, returns a copy of it; otherwise HvEmit creates the node from
            /// Comments alone, and any ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override HvAllocateCursorProcedure BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return HvEmit.Instance.AllocateCursorProcedure(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
