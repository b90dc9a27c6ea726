/*
 * Represents the Spark SQL form of an ADD table element as a syntax tree node, made of an ADD
 * keyword, an optional COLUMN keyword, a left parenthesis, a comma-separated sequence of column
 * elements and a right parenthesis. Public-facing constructors reject null required members before
 * delegating, and the children are exposed through five slots in source order, the same order the
 * serializer writes and reads them. Copy and Replace rebuild nodes through SparkEmit. The nested
 * Builder records edits to the Column flag and the elements, then either copies its origin node or
 * emits a new one. The private factory creates error nodes and builders.
 */
#pragma warning disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public class SparkAddTableElement : SqlAddTableElement, ISparkAst
    {
        public const string NodeName = "AddTableElement";
        /// <summary>
        /// Lpar comes after Column, which matches GetSlot, where Column is slot 1 and Lpar is slot
        /// 2.
        /// </summary>
        [AfterAttribute("Column")]
        public readonly SqlPunctuator Lpar;
        [AfterAttribute("Elements")]
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// The static constructor assigns this from SparkLanguageServices.InitToken, and every
        /// instance constructor reads it into a discarded local.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on first access through the Factory property.
        /// </summary>
        private static Factory1103 factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638404028841139490L;
        [ExcludeFromCodeCoverage]
        internal SparkAddTableElement(SqlKeyword add, Option<SqlKeyword> column, SqlPunctuator lpar, Sequence<SqlAddColumnElement, SqlComma> elements, SqlPunctuator rpar) : this(MemberValidation(add, lpar, elements, rpar) ? add : null, column, lpar, elements, rpar, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, SqlPunctuator lpar, Sequence<SqlAddColumnElement, SqlComma> elements, SqlPunctuator rpar)
        {
            // The first null member is reported, checked in the order Add, Lpar, Elements, Rpar.
            // For example, if both lpar and rpar are null, the name is "Lpar". Column is not
            // checked. The object casts force reference comparison and bypass any overloaded ==
            // operator.
            string memberName = 
            (object)add == null ? "Add" :
            (object)lpar == null ? "Lpar" :
            (object)elements == null ? "Elements" :
            (object)rpar == null ? "Rpar" : null;
            if (memberName != null) throw new ArgumentNullException(
                memberName, 
                "SparkAddTableElement must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SparkAddTableElement(SqlKeyword add, Option<SqlKeyword> column, SqlPunctuator lpar, Sequence<SqlAddColumnElement, SqlComma> elements, SqlPunctuator rpar, int __filler) : base(add, column, lpar, elements, rpar, 0)
        {
            var __dummy = SparkAddTableElement.InitToken;
            this.Lpar = lpar;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal SparkAddTableElement(SqlKeyword add, Option<SqlKeyword> column, SqlPunctuator lpar, Sequence<SqlAddColumnElement, SqlComma> elements, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(add, lpar, elements, rpar) ? add : null, column, lpar, elements, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SparkAddTableElement(ref LocationInfo locationInfo, SqlKeyword add, Option<SqlKeyword> column, SqlPunctuator lpar, Sequence<SqlAddColumnElement, SqlComma> elements, SqlPunctuator rpar) : base(ref locationInfo, add, column, lpar, elements, rpar)
        {
            var __dummy = SparkAddTableElement.InitToken;
            this.Lpar = lpar;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected SparkAddTableElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var __dummy = SparkAddTableElement.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkAddTableElement(Sequence<PlainAtom> text) : base(text)
        {
            var __dummy = SparkAddTableElement.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkAddTableElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var __dummy = SparkAddTableElement.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SparkAddTableElement(PlainAtom node) : base(node)
        {
            var __dummy = SparkAddTableElement.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.AddTableElement;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Add);
            if (index == 1) return this.Column.Fill(ref slot);
            if (index == 2) return slot.Fill(this.Lpar);
            if (index == 3) return this.Elements.Fill(ref slot);
            if (index == 4) return slot.Fill(this.Rpar);
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SparkAddTableElement, SparkAddTableElement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory1103());
            }
        }
        [ExcludeFromCodeCoverage]
        public SparkAddTableElement Copy(bool? column = default, Sequence<SqlAddColumnElement, SqlComma> elements = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SparkEmit.Instance.CreateAddTableElement(this.Add, column.HasValue ? column.Value ? (Option<SqlKeyword>)(SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Column) : (Option<SqlKeyword>)Option.Empty : this.Column, this.Lpar, elements ?? this.Elements, this.Rpar);
            // Records the new node as a copy of this one, using the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, and the node is rebuilt
            // from the results.
            return SparkEmit.Instance.CreateAddTableElement(add: ctx.Apply(this.Add), column: ctx.Apply(this.Column), lpar: ctx.Apply(this.Lpar), elements: ctx.Apply(this.Elements), rpar: ctx.Apply(this.Rpar));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }
        static SparkAddTableElement()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        private class Factory1103 : Factory<SparkAddTableElement, SparkAddTableElement.Builder>
        {
            protected override SparkAddTableElement CreateErrorNode(ref LocationInfo location)
            {
                return new SparkAddTableElement(ref location);
            }
            protected override SparkAddTableElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkAddTableElement(text);
            }
            public override SparkAddTableElement.Builder CreateBuilder(SparkAddTableElement node)
            {
                return new SparkAddTableElement.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkAddTableElement>
        {
            public override long Key
            {
                get
                {
                    return SparkAddTableElement.uniqueKey;
                }
            }
            protected override void WriteChildren(SparkAddTableElement node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, or
                // deserialization will assign children to the wrong members.
                ctx.Write(node.Add);
                node.Column.Serialize(ctx);
                ctx.Write(node.Lpar);
                SequenceExt.Serialize(node.Elements, ctx);
                ctx.Write(node.Rpar);
            }
            protected override SparkAddTableElement CreateObject(SerializerContext ctx)
            {
                // Calls the protected constructor, so MemberValidation is not run on deserialized
                // children.
                return new SparkAddTableElement((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<SqlAddColumnElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SparkAddTableElement>
        {
            private bool? column;
            private Sequence<SqlAddColumnElement, SqlComma> elements;
            private SequenceBuilder<SqlAddColumnElement, SqlComma> elementsBuilder;
            public Builder(SparkAddTableElement origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Column becomes true only when the origin has the keyword. Otherwise it stays
                    // null, and Copy then leaves the origin's Column as it is.
                    if (origin.Column.HasValue) this.column = origin.Column.HasValue;
                    this.elements = origin.Elements;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SparkConstants.AddTableElement;
                }
            }
            public bool? Column
            {
                get
                {
                    return this.column;
                }
                set
                {
                    this.column = value;
                    this.SetModified();
                }
            }
            public SequenceBuilder<SqlAddColumnElement, SqlComma> ElementsBuilder
            {
                get
                {
                    // Created lazily from whatever sequence is current at first access.
                    return this.elementsBuilder ?? (this.elementsBuilder = this.CreateSequenceBuilder(this.elements));
                }
            }
            public new Sequence<SqlAddColumnElement, SqlComma> Elements
            {
                get
                {
                    return this.elements;
                }
                set
                {
                    this.elements = value;
                    this.SetModified();
                    // Dropping the pending builder makes BuildImpl use the sequence just assigned
                    // instead of stale builder contents.
                    this.elementsBuilder = null;
                }
            }
            protected override SparkAddTableElement BuildImpl()
            {
                // With an origin, any builder-produced elements take precedence over the stored
                // sequence, and unchanged values are passed as null so Copy keeps them.
                if (this.Origin != null) return this.Origin.Copy(column: this.column, elements: this.elementsBuilder?.Build() ?? this.elements, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    // Without an origin, a new node is emitted from the Column flag, the elements
                    // and the builder's comments.
                    return SparkEmit.Instance.AddTableElement(column: this.column, elements: this.elementsBuilder?.Build() ?? this.elements, comments: this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null member reported during emission is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
