/*
 * Models an OPEN statement for a cursor, with three children: the OPEN keyword, the cursor name,
 * and an optional USING clause held in an Option. The validating constructors require the keyword
 * and the name but allow Using to be empty. Serialization writes and reads the three children in
 * the same fixed order. Copy and Builder can change the name and the USING clause, but not the
 * keyword, which Copy always reuses from the original. Builder keeps each editable child as a
 * member that holds either a value or a nested builder, and nested builders are built at BuildImpl
 * time.
 */
using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    [CategoryAttribute("Statement - Cursors", true, false)]
    [GrammarElementAttribute("OPEN", true, false)]
    public class SqlOpenStatement : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement, ISqlCursorUsage
    {
        /// <summary>
        /// Fixed category label reported for every OPEN statement, whatever it contains.
        /// </summary>
        public string CodeUnitCategory => "CURSORS";
        public ElementKind GetElementKind() => ElementKind.Open;

        public readonly SqlKeyword Open;
        public readonly SqlName CursorName;
        /// <summary>
        /// Holds no value when the statement has no USING clause; this child is the only optional
        /// one and is not null-checked.
        /// </summary>
        public readonly Option<SqlUsing> Using;
        public const string NodeName = "OpenStatement";
        static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to tag serialized OPEN statements, so it must not
        /// collide with other node keys.
        /// </summary>
        const long uniqueKey = 639276723485491398L;
        /// <summary>
        /// Validation runs in the constructor initializer, so a null keyword or name throws before
        /// any field is assigned. The conditional always yields open, because MemberValidation
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOpenStatement(SqlKeyword open, SqlName cursorName, Option<SqlUsing> @using)
            : this(
                (MemberValidation(open, cursorName) ? open : null) /*...always initialize member 'open'*/,
                cursorName,
                @using,
                0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword open, SqlName cursorName)
        {
            // Open is checked before CursorName, so only the first missing member is reported. For
            // example, if both are null the error names "Open"; if only the name is null it names
            // "CursorName".
            var errorMissing = open == null
                ? "Open"
                : cursorName == null
                ? "CursorName"
                : null;
            if (errorMissing != null) { throw new ArgumentNullException(errorMissing, $"SqlOpenStatement must not contain null members."); }
            return true;
        }
        /// <summary>
        /// The unused int separates this overload from the validating internal constructor with the
        /// same children. It assigns all three fields unchecked and is the path the serializer
        /// uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOpenStatement(SqlKeyword open, SqlName cursorName, Option<SqlUsing> @using, int __filler) //...Used to disambiguate the same constructor
            : base(
                0)
        {
            Open = open;
            CursorName = cursorName;
            Using = @using;
        }
        [ExcludeFromCodeCoverage]
        internal SqlOpenStatement(SqlKeyword open, SqlName cursorName, Option<SqlUsing> @using, ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                (MemberValidation(open, cursorName) ? open : null) /*...always initialize member 'open'*/,
                cursorName,
                @using)
        { }
        /// <summary>
        /// Location-first parameter order distinguishes this overload from the internal one. It
        /// passes false as the error flag because real children are supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOpenStatement(ref LocationInfo locationInfo, SqlKeyword open, SqlName cursorName, Option<SqlUsing> @using)
            : base(
                ref locationInfo
                , false) 
        {
            Open = open;
            CursorName = cursorName;
            Using = @using;
        }
        /// <summary>
        /// Leaves all three children unset; intended for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOpenStatement(ref LocationInfo locationInfo, bool isError)
            : base(
                ref locationInfo
                , isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlOpenStatement(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Always flags the node as an error; NodeFactory uses it for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOpenStatement(ref LocationInfo locationInfo)
            : base(
                ref locationInfo 
                , true) { }
        [ExcludeFromCodeCoverage]
        protected SqlOpenStatement(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.OpenStatement;
        /// <summary>
        /// Slots 0 and 1 are filled directly from the keyword and the name. Slot 2 is filled by the
        /// Option itself because it may hold no clause. Any index past 2 throws, in line with
        /// SlotCount being 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Open);
                case 1: return slot.Fill(CursorName);
                case 2: return Using.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlOpenStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlOpenStatement, Builder>
        {
            protected override SqlOpenStatement CreateErrorNode(ref LocationInfo location) => new SqlOpenStatement(ref location);
            protected override SqlOpenStatement CreateErrorNode(Sequence<PlainAtom> text) => new SqlOpenStatement(text);
            public override Builder CreateBuilder(SqlOpenStatement node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlOpenStatement>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The order Open, CursorName, Using must match CreateObject, which reads the keyword,
            /// the name and the Option back in that sequence and uses the unvalidated filler
            /// constructor.
            /// </summary>
            protected override void WriteChildren(SqlOpenStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Open);
                ctx.Write(node.CursorName);
                node.Using.Serialize(ctx);
            }
            protected override SqlOpenStatement CreateObject(SerializerContext ctx)
            {
                return new SqlOpenStatement(((SqlKeyword)ctx.Read()), (SqlName)ctx.Read(), Option<SqlUsing>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public SqlOpenStatement Copy(SqlName cursorName = null, Option<SqlUsing>? @using = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateOpenStatement(Open, cursorName ?? CursorName, @using != null ? (Option<SqlUsing>)@using : Using);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// The replacer is applied to all three children, including the keyword, unlike Copy, which
        /// never replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateOpenStatement(ctx.Apply(Open), ctx.Apply(CursorName), ctx.Apply(Using));
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlOpenStatement>
            {
                /// <summary>
                /// Each member holds either a direct value or a nested builder; BuildImpl builds
                /// the nested builder when one is set.
                /// </summary>
                private BaseBuilder.Member<SqlName> cursorName;
                private BaseBuilder.Member<SqlUsing> @using;
                /// <summary>
                /// Only the name and a present USING clause are copied from the origin, so an
                /// absent clause leaves the member empty. The keyword is not tracked here;
                /// Origin.Copy reuses it at build time.
                /// </summary>
                public Builder(SqlOpenStatement origin = null) : base(origin) {
                    if (origin != null)
                    {
                        cursorName.Value = origin.CursorName;
                        if (origin.Using.HasValue) { @using.Value = origin.Using.Value; }
                    }
                }
                public override int TypeId => SqlConstants.OpenStatement;
                /// <summary>
                /// Unlike the Using setter, this one rejects null whether or not an origin exists.
                /// </summary>
                public SqlName CursorName
                {
                    get => cursorName.Value;
                    set => cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"CursorName value can't be null.")
                    , this);
                }
                /// <summary>
                /// Gets the builder for SqlName, creating it from <see cref="CursorName"/> ir is not created.
                /// </summary>
                public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref cursorName);
                /// <summary>
                /// Sets the builder for SqlName.
                /// </summary>
                public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => cursorName.SetBuilder(builder, this);
                /// <summary>
                /// Creates a Member Proxy which access the value/builder for SqlName in this builder
                /// </summary>
                public MemberProxy<SqlName> GetCursorNameSlot() => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.cursorName);
                /// <summary>
                /// Null is accepted here, since the USING clause is optional.
                /// </summary>
                public SqlUsing Using
                {
                    get => @using.Value;
                    set => @using.SetValue(value
                    , this);
                }
                /// <summary>
                /// Gets the builder for SqlUsing, creating it from <see cref="Using"/> ir is not created.
                /// </summary>
                public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref @using);
                /// <summary>
                /// Gets a builder for SqlUsing, creating it from <see cref="Using"/> ir is not created.
                /// <para/>
                /// This is an utility builder, you can explicitly call
                /// <see cref="GetUsingBuilder{TNode,TBuilder}(IBuilderFactory{TNode,TBuilder})"/> to get more
                /// specific building.
                /// <para/>
                /// This method differs on :<br/>
                /// <see cref="GetUsingBuilder{TNode,TBuilder}(IBuilderFactory{TNode,TBuilder})"/> wich requires you to specify the builder, but allows you to use return a more specific node.<br/>
                /// <see cref="SetUsingBuilder{TNode}(IAstBuilder{TNode})"/> which does not create (neither returns) a builder. Only 'sets' the member of class to be built.
                /// </summary>
                public SqlUsing.Builder GetUsingBuilder() => GetUsingBuilder<SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
                /// <summary>
                /// Sets the builder for SqlUsing.
                /// </summary>
                public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing => @using.SetBuilder(builder, this);
                /// <summary>
                /// Creates a Member Proxy which access the value/builder for SqlUsing in this builder
                /// </summary>
                public MemberProxy<SqlUsing> GetUsingSlot() => CreateMemberProxy<Builder, SqlUsing>(this, static builder => ref builder.@using);
                /// <summary>
                /// A USING builder, if set, takes precedence over the stored USING value. With an
                /// origin, the name and the wrapped USING result go to Origin.Copy, which keeps the
                /// original keyword. Without one, SqlEmit creates the statement from the name, the
                /// clause and the comments, and an ArgumentNullException is reported as a missing
                /// member.
                /// </summary>
                protected override SqlOpenStatement BuildImpl()
                {
                    if (Origin != null) return Origin.Copy(cursorName.GetValue(), Option.New(@using.Builder?.Build() ?? @using.Value), CopyTrackerToken);
                    try { return SqlEmit.Instance.OpenStatement(cursorName.GetValue(), @using.Builder?.Build() ?? @using.Value, Comments); }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
    }
}
