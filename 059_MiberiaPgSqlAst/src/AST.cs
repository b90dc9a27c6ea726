/*
 * Defines two syntax tree nodes for PostgreSQL array types: PgArraySizeType holds one bracket pair
 * around an optional size expression, and PgArrayType pairs an element data type with a sequence
 * of those bracket nodes. Each node exposes its children through numbered slots, can be copied or
 * rewritten through PgEmit, is written and read back by a nested Serializer identified by a fixed
 * key, and can be edited through a nested Builder that either copies an origin node or emits a new
 * one. The internal constructors call MemberValidation inside the constructor chain, so a null
 * required member throws ArgumentNullException before any field is set. Error-node constructors
 * leave every member unset.
 */
using System;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;


/*****************************  BEGIN MANUAL USINGS   *****************************/

/*****************************   END MANUAL USINGS    *****************************/


namespace Miberia.Pg.Sql.Ast {
    /*************************   BEGIN MANUAL EXTENSIONS   *************************/

    /**************************   END MANUAL EXTENSIONS    *************************/

    /// <summary>
    /// Array size specification that can appear after an array type.
    /// </summary>
    public class PgArraySizeType : SqlExpr {
        protected override Precedence Precedence => Precedence.Primary;

        public const string NodeName = "ArraySizeType";

        /// <summary>
        /// The static constructor copies this from PgLanguageServices.InitToken, so
        /// PgLanguageServices is initialized before any node of this type exists; each constructor
        /// reads it into a discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723732223286L;

/// <summary>
/// MemberValidation runs while the arguments for the chained constructor are evaluated, so it
/// throws before that constructor's body runs; it either returns true or throws, so the ternary
/// always passes lbracket. Expression is not checked because an empty Option is allowed.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal PgArraySizeType (SqlPunctuator lbracket, Option<SqlExpr> expression, SqlPunctuator rbracket)
                : this (MemberValidation(lbracket, rbracket) ? lbracket : null, expression, rbracket, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lbracket, SqlPunctuator rbracket) {
            // Lbracket is checked first, so when both brackets are null the exception names
            // "Lbracket".
            var nullMember = lbracket == null ? "Lbracket" : rbracket == null ? "Rbracket" : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, $"{ nameof(PgArraySizeType) } must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArraySizeType(SqlPunctuator lbracket, Option<SqlExpr> expression, SqlPunctuator rbracket, int __filler) 
                : base(0) {
            _ = InitToken;
            Lbracket = lbracket; // Filter null
            Expression = expression; // Don't filter null
            Rbracket = rbracket; // Filter null
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it keeps the source location and
        /// passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal PgArraySizeType (SqlPunctuator lbracket, Option<SqlExpr> expression, SqlPunctuator rbracket, ref LocationInfo locationInfo)
                : this (ref locationInfo, MemberValidation(lbracket, rbracket) ? lbracket : null, expression, rbracket) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArraySizeType(ref LocationInfo locationInfo, SqlPunctuator lbracket, Option<SqlExpr> expression, SqlPunctuator rbracket)
                : base(ref locationInfo, false) {
            _ = InitToken;
            Lbracket = lbracket; // Filter null
            Expression = expression; // Don't filter null
            Rbracket = rbracket; // Filter null
        }

        /// <summary>
        /// Error node: brackets and Expression keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArraySizeType(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; members keep their default
        /// values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgArraySizeType(Sequence<PlainAtom> text)
                : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node at a location; it passes isError: true and
        /// sets no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgArraySizeType(ref LocationInfo locationInfo)
                : base(ref locationInfo, isError: true) {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArraySizeType(PlainAtom node)
                : base(node) {
            _ = InitToken;
        }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int AstType { get { return PgConstants.ArraySizeType; } }

/// <summary>
/// Slot order is 0 Lbracket, 1 Expression, 2 Rbracket, matching SlotCount and the Serializer's
/// write order. Expression fills its slot through Option's own Fill, so an empty Option is handled
/// there. Any other index, including a negative one, throws ArgumentException.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Lbracket);
                case 1: return Expression.Fill(ref slot);
                case 2: return slot.Fill(Rbracket);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
/// <summary>
/// Must equal the number of cases that GetSlot handles.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int SlotCount { get { return 3; } }
        
        private static NodeFactory factory;
/// <summary>
/// The NodeFactory is created on the first read of Factory and reused after that.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public static Factory<PgArraySizeType, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

/// <summary>
/// A null expression argument keeps the current Expression, and an empty Option clears it. The
/// brackets are always taken from this node. TrackCopy links the new node to trackerTokenSource.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public PgArraySizeType Copy(Option<SqlExpr>? expression = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var tempVar = PgEmit.Instance.CreateArraySizeType(Lbracket, expression != null ? (Option<SqlExpr>)expression : Expression, Rbracket);            TrackCopy(tempVar, trackerTokenSource);
            return tempVar;
        }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) {
            // Every child, including both brackets, is passed through ctx.Apply, and the result is
            // rebuilt through PgEmit.
            return PgEmit.Instance.CreateArraySizeType(ctx.Apply(Lbracket), ctx.Apply(Expression), ctx.Apply(Rbracket));
        }
        
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public override LanguageServices Services {
            get { return PgLanguageServices.Instance; }
        }

        static PgArraySizeType() {
            InitToken = PgLanguageServices.InitToken;
        }
		/*************************   BEGIN MANUAL SECTION ****************************/

		/**************************   END MANUAL SECTION  ****************************/		
     
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private class NodeFactory : Factory<PgArraySizeType, Builder> {
            protected override PgArraySizeType CreateErrorNode (ref LocationInfo location) {
                return new PgArraySizeType (ref location); 
            }
            
            protected override PgArraySizeType CreateErrorNode (Sequence<PlainAtom> text) {
                return new PgArraySizeType (text);
            }

            public override Builder CreateBuilder (PgArraySizeType node) {
                return new Builder (node); 
            }
        }
/// <summary>
/// WriteChildren writes Lbracket, Expression and Rbracket, and CreateObject must read them back in
/// that same order. CreateObject uses the constructor with the int parameter, which bypasses
/// MemberValidation.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<PgArraySizeType> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PgArraySizeType node, SerializerContext ctx) {
                ctx.Write(node.Lbracket);
                node.Expression.Serialize(ctx);
                ctx.Write(node.Rbracket);
            }

            protected override PgArraySizeType CreateObject(SerializerContext ctx) {
                return new PgArraySizeType((SqlPunctuator)ctx.Read(), Option<SqlExpr>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
/// <summary>
/// Only Expression can be edited here. The brackets come from the origin node in a Copy, or from
/// PgEmit.ArraySizeType when there is no origin.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public new class Builder : CompoundBuilder<PgArraySizeType> {
            BaseBuilder.Member<SqlExpr> expression;

            public Builder(PgArraySizeType origin = null) : base(origin) {
                if (origin != null) {
                    // An origin with an empty Expression leaves the member unset, so a later Build
                    // passes no size expression.
                    if (origin.Expression.HasValue) this.expression.Value = origin.Expression.Value;
                }
            }

            public override int TypeId {
                get {
                    return PgConstants.ArraySizeType;
                }
            }
            public SqlExpr Expression {
                get {
                    return expression.Value;
                }
                set {
                    // Unlike PgArrayType.Builder.DataType, this setter has no null check.
                    expression.SetValue(value, this);
                }
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Returns a child builder for Expression from the given factory, so the expression
                // can be edited in place; BuildImpl builds it.
                return GetBuilder(factory, ref expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.expression.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExpressionSlot() {
                return CreateMemberProxy(this, b => ref b.expression);
            }

            /// <summary>
            /// A child builder for the expression takes precedence over a plain value. With an
            /// origin, Copy keeps the origin's brackets. Without an origin, PgEmit.ArraySizeType
            /// builds the node with the builder's Comments, and an ArgumentNullException it throws
            /// is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PgArraySizeType BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(expression.Builder?.Build() ?? expression.Value, CopyTrackerToken);
                try {
                    return PgEmit.Instance.ArraySizeType(expression.Builder?.Build() ?? expression.Value, Comments);
                } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        /// <summary>
        /// Lbracket and Rbracket are non-null on nodes made through the validating constructors.
        /// Expression is an Option and may be empty.
        /// </summary>
        public readonly SqlPunctuator Lbracket;
        public readonly Option<SqlExpr> Expression;
        public readonly SqlPunctuator Rbracket;
    }

    /// <summary>
    /// Array type definition.
    /// </summary>
    public class PgArrayType : SqlDataType, ISqlArrayType {
        /// <summary>
        /// Reports SqlType.Array whatever the element type is.
        /// </summary>
        public override SqlType Value => SqlType.Array;

        public const string NodeName = "ArrayType";

        private static readonly Nil InitToken;
        private const long uniqueKey = 639276723732225834L;

        /// <summary>
        /// Appends one "[]" per item and ignores any size expressions. For example, a DataType
        /// named "integer" with two items gives "integer[][]", and with no items the result is just
        /// the element name.
        /// </summary>
        public string GetDataTypeName(NameFormat format) => DataType.GetName(format) + string.Join(string.Empty, Items.Select(item => "[]"));
        /// <summary>
        /// Returns the fixed NodeName "ArrayType"; GetDataTypeName builds the type's own name.
        /// </summary>
        public override string GetName(NameFormat format) => NodeName;

/// <summary>
/// DataType and Items are both checked for null. An empty Items sequence passes the check.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal PgArrayType (SqlDataType dataType, Sequence<PgArraySizeType> items)
                : this (MemberValidation(dataType, items) ? dataType : null, items, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataType dataType, Sequence<PgArraySizeType> items) {
            // DataType is checked first, so when both are null the exception names "DataType".
            var nullMember = dataType == null ? "DataType" : items == null ? "Items" : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, $"{ nameof(PgArrayType) } must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArrayType(SqlDataType dataType, Sequence<PgArraySizeType> items, int __filler) 
                : base(0) {
            _ = InitToken;
            DataType = dataType; // Filter null
            Items = items; // Filter null
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal PgArrayType (SqlDataType dataType, Sequence<PgArraySizeType> items, ref LocationInfo locationInfo)
                : this (ref locationInfo, MemberValidation(dataType, items) ? dataType : null, items) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArrayType(ref LocationInfo locationInfo, SqlDataType dataType, Sequence<PgArraySizeType> items)
                : base(ref locationInfo, false) {
            _ = InitToken;
            DataType = dataType; // Filter null
            Items = items; // Filter null
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArrayType(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgArrayType(Sequence<PlainAtom> text)
                : base(text) {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgArrayType(ref LocationInfo locationInfo)
                : base(ref locationInfo, isError: true) {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgArrayType(PlainAtom node)
                : base(node) {
            _ = InitToken;
        }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int AstType { get { return PgConstants.ArrayType; } }

/// <summary>
/// Slot 0 is DataType and slot 1 is the whole Items sequence, which fills its slot through its own
/// Fill.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(DataType);
                case 1: return Items.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
/// <summary>
/// Must equal the number of cases that GetSlot handles.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int SlotCount { get { return 2; } }
        
        private static NodeFactory factory;
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public static Factory<PgArrayType, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

/// <summary>
/// A null argument keeps the current member, so Copy cannot set DataType or Items to null.
/// TrackCopy links the new node to trackerTokenSource.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public PgArrayType Copy(SqlDataType dataType = null, Sequence<PgArraySizeType> items = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var tempVar = PgEmit.Instance.CreateArrayType(dataType ?? DataType, items ?? Items);            TrackCopy(tempVar, trackerTokenSource);
            return tempVar;
        }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) {
            // DataType and Items are both passed through ctx.Apply before the node is rebuilt
            // through PgEmit.
            return PgEmit.Instance.CreateArrayType(ctx.Apply(DataType), ctx.Apply(Items));
        }
        
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public override LanguageServices Services {
            get { return PgLanguageServices.Instance; }
        }

        static PgArrayType() {
            InitToken = PgLanguageServices.InitToken;
        }
		/*************************   BEGIN MANUAL SECTION ****************************/

		/**************************   END MANUAL SECTION  ****************************/		
     
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private class NodeFactory : Factory<PgArrayType, Builder> {
            protected override PgArrayType CreateErrorNode (ref LocationInfo location) {
                return new PgArrayType (ref location); 
            }
            
            protected override PgArrayType CreateErrorNode (Sequence<PlainAtom> text) {
                return new PgArrayType (text);
            }

            public override Builder CreateBuilder (PgArrayType node) {
                return new Builder (node); 
            }
        }
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<PgArrayType> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// WriteChildren writes DataType and then Items, and CreateObject reads them back in
            /// that order.
            /// </summary>
            protected override void WriteChildren(PgArrayType node, SerializerContext ctx) {
                ctx.Write(node.DataType);
                node.Items.Serialize(ctx);
            }

            protected override PgArrayType CreateObject(SerializerContext ctx) {
                return new PgArrayType((SqlDataType)ctx.Read(), Sequence<PgArraySizeType>.Read(ctx), 0);
            }
        }
/// <summary>
/// DataType is held as a builder member that may carry a child builder. Items is held either as a
/// plain sequence or as a SequenceBuilder created on demand.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public new class Builder : CompoundBuilder<PgArrayType> {
            BaseBuilder.Member<SqlDataType> dataType;
            Sequence<PgArraySizeType> items;

            public Builder(PgArrayType origin = null) : base(origin) {
                if (origin != null) {
                    // Copies both members from the origin, so a builder made from an existing node
                    // starts with the same element type and brackets.
                    this.dataType.Value = origin.DataType;
                    this.items = origin.Items;
                }
            }

            public override int TypeId {
                get {
                    return PgConstants.ArrayType;
                }
            }
            public SqlDataType DataType {
                get {
                    return dataType.Value;
                }
                set {
                    // Rejects null at once, instead of leaving the error until BuildImpl.
                    dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{ nameof(DataType) } value can't be null."), this);
                }
            }
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Returns a child builder for DataType from the given factory; dataType.GetValue
                // in BuildImpl uses it.
                return GetBuilder(factory, ref dataType);
            }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType {
                this.dataType.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataType> GetDataTypeSlot() {
                return CreateMemberProxy(this, b => ref b.dataType);
            }
            private SequenceBuilder<PgArraySizeType> itemsBuilder;
            public SequenceBuilder<PgArraySizeType> ItemsBuilder {
                get {
                    // The SequenceBuilder is created on first access from the current items. Once
                    // it exists, BuildImpl uses its output rather than items.
                    return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items));
                }
            }
            public Sequence<PgArraySizeType> Items {
                get {
                    return items;
                }
                // Dropping itemsBuilder makes the assigned sequence win: edits made through an
                // earlier ItemsBuilder are discarded. SetModified marks the builder as changed.
                set {
                    items = value;
                    SetModified();
                    itemsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy treats null members as "keep the origin's value". Without one,
            /// a missing DataType or Items makes PgEmit.ArrayType throw ArgumentNullException,
            /// which is rethrown through GetMissingMemberException. Unlike PgArraySizeType.Builder,
            /// no Comments are passed.
            /// </summary>
            protected override PgArrayType BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(dataType.GetValue(), itemsBuilder?.Build() ?? items, CopyTrackerToken);
                try {
                    return PgEmit.Instance.ArrayType(dataType.GetValue(), itemsBuilder?.Build() ?? items);
                } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        /// <summary>
        /// DataType and Items are non-null on nodes made through the validating constructors.
        /// </summary>
        public readonly SqlDataType DataType;
        public readonly Sequence<PgArraySizeType> Items;
    }

/*******************   BEGIN MANUAL Adittional Concrete Nodes    *******************/

/********************   END MANUAL Adittional Concrete Nodes    ********************/

}
