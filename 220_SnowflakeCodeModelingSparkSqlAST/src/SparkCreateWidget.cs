/*
 * Represents a CREATE WIDGET statement node in a Spark SQL syntax tree, holding five children: the
 * Create, Widget and Text keywords, a name and a default clause. Internal constructors check every
 * child for null, then hand off to protected constructors that store the children, with or without
 * a source location; other protected constructors build error nodes with no children. GetSlot,
 * Replace, the nested Serializer and every constructor use the same child order. The nested
 * Builder edits only the name and default clause, and builds either by copying an origin node or
 * by calling SparkEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Sql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
#region Category Markers
    [Category("Statement", true, false)]
#pragma warning disable 672
#pragma warning restore 672
#endregion
    [GrammarElement("CREATE WIDGET", true, false)]
    public class SparkCreateWidget : SparkStat, ISqlQuery, IDml, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, ITopLevelElement, ISqlReturnValue
    {
        /// <summary>
        /// Each child is readonly and assigned only in a constructor; this field order is the order
        /// used by GetSlot, Replace, the Serializer and all constructor parameters.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SparkKeyword Widget;
        public readonly SqlKeyword Text;
        public readonly SqlName Name;
        public readonly SqlDefaultClause DefaultClause;

        public const string NodeName = "CreateWidget";

        /// <summary>
        /// Returned by the nested Serializer as its Key, the value that tells this node type apart
        /// from others such as SparkZOrderClause, whose key differs.
        /// </summary>
        private const long uniqueKey = 638422913529999470L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor or any field assignment runs; since it returns true, the ternary
        /// always passes create through and its null branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkCreateWidget
            ( SqlKeyword create
            , SparkKeyword widget
            , SqlKeyword text
            , SqlName name
            , SqlDefaultClause defaultClause
            )
            : this(MemberValidation(create, widget, text, name, defaultClause) ? create : null, widget, text, name, defaultClause, 0)
        { }

        /// <summary>
        /// Reports only the first null child in declaration order; with both widget and name null,
        /// for example, the exception names "Widget". Returns true so it can sit inside constructor
        /// initializer expressions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
            ( SqlKeyword create
            , SparkKeyword widget
            , SqlKeyword text
            , SqlName name
            , SqlDefaultClause defaultClause
            )
        {
            var nullParameterName
              = create == null ? "Create"
              : widget == null ? "Widget"
              : text == null ? "Text"
              : name == null ? "Name"
              : defaultClause == null ? "DefaultClause"
              : null;

            if (nullParameterName != null)
            {
                throw new ArgumentNullException(nullParameterName, "SparkCreateWidget must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checks; the unused Int32 parameter only gives this overload
        /// a signature distinct from the validating one. The Serializer calls it directly with 0,
        /// and it passes 0 to the base instead of a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkCreateWidget
            ( SqlKeyword create
            , SparkKeyword widget
            , SqlKeyword text
            , SqlName name
            , SqlDefaultClause defaultClause
            , Int32 __filler
            ) : base (0)
            {
                this.Create = create;
                this.Widget = widget;
                this.Text = text;
                this.Name = name;
                this.DefaultClause = defaultClause;
            }

        /// <summary>
        /// Applies the same null check as the first constructor, then records the source location
        /// through the ref-based protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkCreateWidget
            ( SqlKeyword create
            , SparkKeyword widget
            , SqlKeyword text
            , SqlName name
            , SqlDefaultClause defaultClause
            , ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(create, widget, text, name, defaultClause) ? create : null, widget, text, name, defaultClause)
        { }

        /// <summary>
        /// Passes isError false to the base, marking a well-formed node that has a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkCreateWidget
            ( ref LocationInfo locationInfo
            , SqlKeyword create
            , SparkKeyword widget
            , SqlKeyword text
            , SqlName name
            , SqlDefaultClause defaultClause
            ) : base (ref locationInfo, false)
            {
                this.Create = create;
                this.Widget = widget;
                this.Text = text;
                this.Name = name;
                this.DefaultClause = defaultClause;
            }

        /// <summary>
        /// Leaves all five children null; the caller decides whether the node is flagged as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkCreateWidget(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text atoms, with every child left null; the Factory uses it
        /// for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkCreateWidget(Sequence<PlainAtom> text) : base (text) { }
        /// <summary>
        /// Error node at a location, flagged with isError true; the Factory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkCreateWidget(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SparkCreateWidget(PlainAtom node) : base (node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.CreateWidget;

        /// <summary>
        /// Maps indices 0 to 4 onto the children in source order; any other index throws
        /// ArgumentException, so this range has to match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return slot.Fill(this.Widget);
                case 2: return slot.Fill(this.Text);
                case 3: return slot.Fill(this.Name);
                case 4: return slot.Fill(this.DefaultClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// The factory is created on first access and reused from the static field afterwards; its
        /// error-node methods call the location and text constructors, and CreateBuilder wraps an
        /// existing node in a Builder seeded from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkCreateWidget, Builder> Factory { get { return factory ?? (factory = new Factory1168()); } } private static Factory1168 factory; [ExcludeFromCodeCoverage] private class Factory1168 : Factory<SparkCreateWidget, Builder> { protected override SparkCreateWidget CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new SparkCreateWidget(ref location); } protected override SparkCreateWidget CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new SparkCreateWidget(text); } public override Builder CreateBuilder(SparkCreateWidget node) { return new Builder(node); } }

        /// <summary>
        /// A null argument means keep the current child, so Copy cannot clear Name or
        /// DefaultClause, and the three keywords are always reused. TrackCopy then links the new
        /// node to this one, using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkCreateWidget Copy
            ( SqlName name = null
            , SqlDefaultClause defaultClause = null
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var result = SparkEmit.Instance.CreateCreateWidget(Create, Widget, Text, name ?? Name, defaultClause ?? DefaultClause);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies ctx to each child in slot order and passes the results to SparkEmit in that same
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateCreateWidget
                ( ctx.Apply(this.Create)
                , ctx.Apply(this.Widget)
                , ctx.Apply(this.Text)
                , ctx.Apply(this.Name)
                , ctx.Apply(this.DefaultClause)
                );
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Reading is positional, so WriteChildren
        /// and CreateObject must use the same order; CreateObject casts each ctx.Read() result to
        /// the type expected at that position.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 659
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkCreateWidget>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkCreateWidget node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Widget);
                ctx.Write(node.Text);
                ctx.Write(node.Name);
                ctx.Write(node.DefaultClause);
            }
            /// <summary>
            /// Uses the unchecked storing constructor, so children are stored exactly as read and
            /// the node carries no location.
            /// </summary>
            protected override SparkCreateWidget CreateObject(SerializerContext ctx)
            {
                return new SparkCreateWidget
                    ( (SqlKeyword)ctx.Read()
                    , (SparkKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlName)ctx.Read()
                    , (SqlDefaultClause)ctx.Read()
                    , 0
                    );
            }
        }
#pragma warning restore 659

        /// <summary>
        /// Mutable builder for Name and DefaultClause only; the keywords cannot be set here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkCreateWidget>
        {
            /// <summary>
            /// When an origin is given, its Name and DefaultClause seed the members, and BuildImpl
            /// later copies the origin instead of creating a fresh node.
            /// </summary>
            public Builder(SparkCreateWidget origin = null)
            : base (origin) { if (origin != null) { this.name.Value = origin.Name; this.defaultClause.Value = origin.DefaultClause; } }

            public override int TypeId { get { return SparkConstants.CreateWidget; } }

            // Start of 'SparkCreateWidget.Name.Builder'
            // member 'Name' is concrete ...
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            /// <summary>
            /// Rejects null with ArgumentNullException before SetValue is called, passing this
            /// builder along with the value.
            /// </summary>
            public SqlName Name { get { return name.Value; } set { name.SetValue(value == null ? throw new ArgumentNullException(nameof(value), "Name value can't be null.") : value, this); } }
            /// <summary>
            /// Returns a nested builder for the name, obtained through the base GetBuilder with
            /// this member's storage passed by reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.name); }
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName { name.SetBuilder(builder, this); }
            /// <summary>
            /// Exposes the name member by reference through a proxy, so callers can reach it
            /// without going through the property.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy(this, builder => ref builder.name); }
            // End of 'SparkCreateWidget.Name.Builder'

            // Start of 'SparkCreateWidget.DefaultClause.Builder'
            // member 'DefaultClause' is concrete ...
            private Zenletia.Common.AST.BaseBuilder.Member<SqlDefaultClause> defaultClause;
            /// <summary>
            /// Same null rule as Name: a null value throws instead of clearing the member.
            /// </summary>
            public SqlDefaultClause DefaultClause { get { return defaultClause.Value; } set { defaultClause.SetValue(value == null ? throw new ArgumentNullException(nameof(value), "DefaultClause value can't be null.") : value, this); } }
            public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDefaultClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.defaultClause); }
            public void SetDefaultClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlDefaultClause { defaultClause.SetBuilder(builder, this); }
            public Zenletia.Common.AST.MemberProxy<SqlDefaultClause> GetDefaultClauseSlot() { return CreateMemberProxy(this, builder => ref builder.defaultClause); }
            // End of 'SparkCreateWidget.DefaultClause.Builder'

            protected override SparkCreateWidget BuildImpl()
            {
                // With an origin, copies it; the default clause comes from the nested builder's
                // Build result when one is attached, otherwise from the stored value.
                if (Origin != null) return Origin.Copy(name.GetValue(), this.defaultClause.Builder?.Build() ?? this.defaultClause.Value, CopyTrackerToken);
                else {
                    try {
                        // Without an origin, only the name, default clause and Comments are passed
                        // to SparkEmit; an ArgumentNullException from it, such as for a member
                        // never set, is replaced by the exception from GetMissingMemberException.
                        return SparkEmit.Instance.CreateWidget
                        (name.GetValue(), this.defaultClause.Builder?.Build() ?? this.defaultClause.Value, Comments); }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); } }
            }
        }
    } // class SparkCreateWidget
}
