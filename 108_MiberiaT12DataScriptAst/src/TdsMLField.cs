/*
 * Models a multi-load FIELD statement as an immutable tree node: a keyword, a field name literal,
 * a required field statement, and optional point operator, NULLIF expression and drop statement.
 * Nodes come from the validating internal constructors, from the nested factory and builder, or
 * from the serializer, which uses the unvalidated filler constructor. The six children have one
 * fixed order, and GetSlot, Replace and the serializer all walk them in that order. Copy and
 * Builder.BuildImpl both create new nodes through TdsEmit. An existing node is never modified; an
 * edit always produces a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using CategoryAttribute = Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute;

namespace Miberia.T12Data.Script.Ast
{
    [GrammarElement("FIELD", true, false)]
    [Category("Multi Load", true, false)]
    public class TdsMLField
        : TdsStatWithPoint, IMLoadAst, ITdsScriptTopLevelStatement, ITdsScriptStatement
    {
        public const string NodeName = "MLField";

        /// <summary>
        /// Required keyword token. Copy always carries it over unchanged, and only Replace can
        /// substitute it.
        /// </summary>
        public readonly TdsKeyword Field;

        public readonly TdsLiteral FieldName;

        public readonly TdsMLFieldStatement FieldStatement;

        /// <summary>
        /// Optional child. It stays empty when the statement has no NULLIF clause and is never
        /// checked for null.
        /// </summary>
        public readonly Option<TdsMLNullIfExpression> NullIfExpr;

        public readonly Option<TdsFieldDrop> DropStatement;

        #region Construction

        #region Validation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword @field, TdsLiteral fieldName, TdsMLFieldStatement fieldStatement)
        {
            // Reports only the first null member in the order Field, FieldName, FieldStatement.
            // For example, if both fieldName and fieldStatement are null, the exception names
            // "FieldName".
            string nullMember = (@field == null) ? "Field" : (fieldName == null) ? "FieldName" : (fieldStatement == null) ? "FieldStatement" : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "TdsMLField must not contain null members.");
            // Returns true only so the call can sit inside a constructor initializer expression;
            // every failing case throws before this line.
            return true;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A `this(...)` initializer cannot run statements, so validation is folded into the
        /// ternary. MemberValidation either returns true or throws, which means the `default`
        /// branch is never taken and point passes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLField(Option<TdsOperator> point, TdsKeyword @field, TdsLiteral fieldName, TdsMLFieldStatement fieldStatement, Option<TdsMLNullIfExpression> nullIfExpr, Option<TdsFieldDrop> dropStatement) : this(MemberValidation(@field, fieldName, fieldStatement) ? point : default, @field, fieldName, fieldStatement, nullIfExpr, dropStatement, 0) { }

        /// <summary>
        /// Same validation as the overload above, but it forwards the caller's location information
        /// to the base class instead of using the filler path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLField(Option<TdsOperator> point, TdsKeyword @field, TdsLiteral fieldName, TdsMLFieldStatement fieldStatement, Option<TdsMLNullIfExpression> nullIfExpr, Option<TdsFieldDrop> dropStatement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@field, fieldName, fieldStatement) ? point : default, @field, fieldName, fieldStatement, nullIfExpr, dropStatement) { }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. It stores
        /// members without null checks, and Serializer.CreateObject relies on that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsMLField(
            Option<TdsOperator> point,
            TdsKeyword @field,
            TdsLiteral fieldName,
            TdsMLFieldStatement fieldStatement,
            Option<TdsMLNullIfExpression> nullIfExpr,
            Option<TdsFieldDrop> dropStatement,
            int __filler)
            : base(point, 0)
        {
            this.Field = @field;
            this.FieldName = fieldName;
            this.FieldStatement = fieldStatement;
            this.NullIfExpr = nullIfExpr;
            this.DropStatement = dropStatement;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsMLField(
            ref LocationInfo locationInfo,
            Option<TdsOperator> point,
            TdsKeyword @field,
            TdsLiteral fieldName,
            TdsMLFieldStatement fieldStatement,
            Option<TdsMLNullIfExpression> nullIfExpr,
            Option<TdsFieldDrop> dropStatement)
            : base(ref locationInfo, point)
        {
            this.Field = @field;
            this.FieldName = fieldName;
            this.FieldStatement = fieldStatement;
            this.NullIfExpr = nullIfExpr;
            this.DropStatement = dropStatement;
        }

        /// <summary>
        /// Lets derived types create a node that has a location but no members, flagged as an error
        /// or not.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsMLField(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-recovery constructor built from raw text. The member fields stay at their
        /// defaults, so callers must not assume Field or FieldName are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsMLField(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Always marks the node as an error. NodeFactory.CreateErrorNode uses it when only a
        /// location is known.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsMLField(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsMLField(PlainAtom node) : base(node) { }

        #endregion

        #endregion

        #region Overrides

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLField; } }

        /// <summary>
        /// Maps a child index to its member. Indexes 0 to 5 follow the declaration order and must
        /// stay in step with SlotCount, Replace and the serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Optional members fill the slot through their Option wrapper, while required
                // members are passed straight to slot.Fill.
                case 0: return this.Point.Fill(ref slot);
                case 1: return slot.Fill(this.Field);
                case 2: return slot.Fill(this.FieldName);
                case 3: return slot.Fill(this.FieldStatement);
                case 4: return this.NullIfExpr.Fill(ref slot);
                case 5: return this.DropStatement.Fill(ref slot);
                // Any index outside 0 to 5 (SlotCount is 6) throws instead of returning an empty
                // slot.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        #endregion

        #region Factory

        private static NodeFactory factory;

        /// <summary>Returns a factory object capable of generating nodes of type TdsMLField</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsMLField, Builder> Factory
        {
            // The factory is created on first access and then reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLField, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads map directly to the matching error constructors, so
            /// nodes from the factory carry no child members.
            /// </summary>
            protected override TdsMLField CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLField(ref location);
            }

            protected override TdsMLField CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLField(text);
            }

            public override Builder CreateBuilder(TdsMLField node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy and Replace Support

        /// <summary>
        /// Passes null for every override, so the copy keeps all members and changes at most the
        /// point operator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, null, null, null, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep this node's value". The Option parameters are nullable, so a
        /// caller can pass an explicitly empty Option to clear the member, which plain null cannot
        /// express.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLField Copy(
            bool? point = null,
            TdsLiteral fieldName = null,
            TdsMLFieldStatement fieldStatement = null,
            Option<TdsMLNullIfExpression>? nullIfExpr = null,
            Option<TdsFieldDrop>? dropStatement = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Point has three states. null keeps this.Point, true inserts Operator.Point and false
            // gives Option.Empty; for example, Copy(point: false) removes an existing point and
            // leaves the other members as they are.
            var node = TdsEmit.Instance.CreateMLField(
                point != null ? (point == true ? (Option<TdsOperator>)Operator.Point : Option.Empty) : this.Point,
                this.Field,
                (fieldName == null) ? this.FieldName : fieldName,
                fieldStatement ?? this.FieldStatement,
                nullIfExpr != null ? nullIfExpr.Value : this.NullIfExpr,
                dropStatement != null ? dropStatement.Value : this.DropStatement
            );
            // Registers the new node with the tracker source, if one is given, so the copy can be
            // traced back to this node.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, this also routes the Field keyword through the replacer context, so every
        /// one of the six children can be substituted. It rebuilds the node through TdsEmit in slot
        /// order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLField(
                ctx.Apply(this.Point),
                ctx.Apply(this.Field),
                ctx.Apply(this.FieldName),
                ctx.Apply(this.FieldStatement),
                ctx.Apply(this.NullIfExpr),
                ctx.Apply(this.DropStatement)
            );
        }

        #endregion

        #region Serialization

        /// <summary>Exports a serializer instance for this node type.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLField>
        {
            /// <summary>
            /// Serializer.Key returns this file's uniqueKey constant, so node and key stay linked
            /// to each other.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                TdsMLField node,
                SerializerContext ctx)
            {
                // The write order here must exactly match the read order in CreateObject. Optional
                // members are written through their own Serialize so an empty value can be read
                // back by Option.Read.
                node.Point.Serialize(ctx);
                ctx.Write(node.Field);
                ctx.Write(node.FieldName);
                ctx.Write(node.FieldStatement);
                node.NullIfExpr.Serialize(ctx);
                node.DropStatement.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node is not checked for null members.
            /// </summary>
            protected override TdsMLField CreateObject(SerializerContext ctx)
            {
                return new TdsMLField(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    (TdsLiteral)ctx.Read(),
                    (TdsMLFieldStatement)ctx.Read(),
                    Option<TdsMLNullIfExpression>.Read(ctx),
                    Option<TdsFieldDrop>.Read(ctx),
                    0
                );
            }
        }

        const long uniqueKey = 639276723739014941L;

        #endregion

        #region Builder

        /// <summary>
        /// Builder class for type TdsMLField.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLField>
        {
            #region Constructors

            /// <summary>
            /// Starts from an existing node when one is given, so the builder can edit a copy; with
            /// no origin every member starts unset.
            /// </summary>
            public Builder(TdsMLField origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Point is set only when the origin has one, so an origin without a point
                    // leaves it null. BuildImpl then passes that null to Copy, which keeps the
                    // origin's (empty) point.
                    if (origin.Point.HasValue)
                        this.point = origin.Point.HasValue;
                    // The field name is a plain field rather than a Member wrapper, so no nested
                    // builder or slot proxy exists for it.
                    this.fieldName = origin.FieldName;
                    this.fieldStatement.Value = origin.FieldStatement;
                    if (origin.NullIfExpr.HasValue)
                        this.nullIfExpr.Value = origin.NullIfExpr.Value;
                    if (origin.DropStatement.HasValue)
                        this.dropStatement.Value = origin.DropStatement.Value;
                }
            }

            #endregion

            #region Overrides

            public override int TypeId { get { return TdsConstants.MLField; } }

            #endregion

            #region Members

            /// <summary>
            /// null means "not specified". With an origin this keeps the origin's point in Copy;
            /// without an origin the null goes as-is to TdsEmit.MLField.
            /// </summary>
            private bool? point;
            /// <summary>
            /// Member accessor.
            /// </summary>
            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    // Marks the builder as changed after any assignment, including null.
                    SetModified();
                }
            }

            private TdsLiteral fieldName;
            /// <summary>
            /// Member accessor.
            /// </summary>
            public TdsLiteral FieldName
            {
                get { return this.fieldName; }
                set
                {
                    // Null is rejected only for a fresh builder. With an origin, null is accepted
                    // because Copy then falls back to origin.FieldName.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "FieldName value can't be null.");
                    this.fieldName = value;
                    SetModified();
                }
            }

            private Member<TdsMLFieldStatement> fieldStatement;
            /// <summary>
            /// Member accessor.
            /// </summary>
            public TdsMLFieldStatement FieldStatement
            {
                get { return this.fieldStatement.Value; }
                set
                {
                    // Unlike FieldName, null is rejected even when an origin exists, because the
                    // throw sits inside the expression that is passed to SetValue.
                    this.fieldStatement.SetValue(value ?? throw new ArgumentNullException("value", "FieldStatement value can't be null."), this);
                }
            }

            /// <summary>
            /// Return a builder that allows to modify FieldStatement. If a builder is already associated to this member, the builder is reused. 
            /// Otherwise a new builder is created from the factory parameter. 
            /// </summary>
            public TBuilder GetFieldStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsMLFieldStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.fieldStatement);
            }

            /// <summary>
            /// Sets the value of FieldStatement to the value returned by the builder argument.
            /// </summary>
            public void SetFieldStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsMLFieldStatement
            {
                this.fieldStatement.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy object which is written each time that the inner tree nodes finishes to build.
            /// </summary>
            public MemberProxy<TdsMLFieldStatement> GetFieldStatementSlot()
            {
                // The lambda returns a reference into this builder's own field, so the proxy
                // writes directly into the member storage instead of into a copy.
                return CreateMemberProxy(this, (builder) => ref builder.fieldStatement);
            }

            private Member<TdsMLNullIfExpression> nullIfExpr;
            /// <summary>
            /// Member accessor.
            /// </summary>
            public TdsMLNullIfExpression NullIfExpr
            {
                get { return this.nullIfExpr.Value; }
                set
                {
                    // No null check, since NULLIF is optional; null clears the value held here.
                    this.nullIfExpr.SetValue(value, this);
                }
            }

            /// <summary>
            /// Return a builder that allows to modify NullIfExpr. If a builder is already associated to this member, the builder is reused. 
            /// Otherwise a new builder is created from the factory parameter. 
            /// </summary>
            public TBuilder GetNullIfExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsMLNullIfExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.nullIfExpr);
            }

            /// <summary>
            /// Sets the value of NullIfExpr to the value returned by the builder argument.
            /// </summary>
            public void SetNullIfExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsMLNullIfExpression
            {
                this.nullIfExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy object which is written each time that the inner tree nodes finishes to build.
            /// </summary>
            public MemberProxy<TdsMLNullIfExpression> GetNullIfExprSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.nullIfExpr);
            }

            private Member<TdsFieldDrop> dropStatement;
            /// <summary>
            /// Member accessor.
            /// </summary>
            public TdsFieldDrop DropStatement
            {
                get { return this.dropStatement.Value; }
                set
                {
                    // Same as NullIfExpr: the drop statement is optional, so null is accepted.
                    this.dropStatement.SetValue(value, this);
                }
            }

            /// <summary>
            /// Return a builder that allows to modify DropStatement. If a builder is already associated to this member, the builder is reused. 
            /// Otherwise a new builder is created from the factory parameter. 
            /// </summary>
            public TBuilder GetDropStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsFieldDrop
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.dropStatement);
            }

            /// <summary>
            /// Sets the value of DropStatement to the value returned by the builder argument.
            /// </summary>
            public void SetDropStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFieldDrop
            {
                this.dropStatement.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy object which is written each time that the inner tree nodes finishes to build.
            /// </summary>
            public MemberProxy<TdsFieldDrop> GetDropStatementSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.dropStatement);
            }

            #endregion

            #region Build

            /// <summary>
            /// Creates a tree node from the data that the builder contains. 
            /// </summary>
            protected override TdsMLField BuildImpl()
            {
                // Origin path. A nested builder for an optional member is built first and its
                // result used; otherwise the stored value is used. The result is wrapped in a
                // non-null Option, so Copy always takes the builder's value over the origin's.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.point,
                        this.fieldName,
                        this.fieldStatement.GetValue(),
                        Option.New((this.nullIfExpr.Builder as IBuilder<TdsMLNullIfExpression>)?.Build() ?? this.nullIfExpr.Value),
                        Option.New((this.dropStatement.Builder as IBuilder<TdsFieldDrop>)?.Build() ?? this.dropStatement.Value),
                        this.CopyTrackerToken
                    );
                // No-origin path. The arguments go to TdsEmit.MLField in a different order (name,
                // statement, point, ...), and no Field keyword is passed, together with the
                // builder's comments.
                try
                {
                    return TdsEmit.Instance.MLField(
                        this.fieldName,
                        this.fieldStatement.GetValue(),
                        this.point,
                        (this.nullIfExpr.Builder as IBuilder<TdsMLNullIfExpression>)?.Build() ?? this.nullIfExpr.Value,
                        (this.dropStatement.Builder as IBuilder<TdsFieldDrop>)?.Build() ?? this.dropStatement.Value,
                        this.Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Turns an ArgumentNullException from node creation into the base builder's
                    // missing-member error, which gives the caller a clearer report than the raw
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }

            #endregion
        }

        #endregion
    }
}
