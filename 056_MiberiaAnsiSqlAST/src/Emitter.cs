/*
 * Defines two immutable syntax-tree nodes for SQL interval types: a SECOND field written as a
 * digit and an optional fractional precision inside parentheses, and a qualifier of the form start
 * field TO end field. Each node checks its required children in its internal constructors and
 * exposes them to generic traversal through numbered slots. Changes are made by building a new
 * node through Copy, Replace or the nested Builder, never by mutating one. A lazily created
 * factory makes error nodes and builders. A nested serializer writes and reads the children in
 * slot order under a fixed key.
 */
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Implements ITypeSize by reading Precision from the digit text and Scale from the optional
    /// fractional precision's digit. The two parenthesis tokens are kept as ordinary children.
    /// </summary>
    public class SqlIntervalSecond : SqlCompound, ITypeSize
    {
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        public readonly global::Miberia.AnsiSql.AST.SqlLiteral Digit;

        /// <summary>
        /// Held as an Option because absence is a valid state. It is never null-checked by
        /// MemberValidation and is filled and serialized through the Option's own methods.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision> FractionalPrecision;

        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        public const string NodeName = "IntervalSecond";

        /// <summary>
        /// Validation runs inside the constructor-initializer arguments, so a null child throws
        /// before the base constructor runs. The conditional always yields lpar, because
        /// MemberValidation either returns true or throws. The trailing 0 selects the unvalidated
        /// protected overload.
        /// </summary>
        internal SqlIntervalSecond(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral digit, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision> fractionalPrecision, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : this(MemberValidation(lpar, digit, rpar) ? lpar : null, digit, fractionalPrecision, rpar, 0)
        {
        }

        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral digit, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // Checks in the fixed order Lpar, Digit, Rpar and reports only the first null one. For
            // example, a null digit together with a null rpar gives the parameter name Digit.
            var nullMemberName = lpar is null ? "Lpar" : digit is null ? "Digit" : rpar is null ? "Rpar" : null;
            if (nullMemberName is not null)
            {
                throw new System.ArgumentNullException(nullMemberName, "SqlIntervalSecond must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler only separates this overload from the internal one with the same
        /// four children. It skips validation, so the serializer's CreateObject can pass children
        /// unchecked.
        /// </summary>
        protected SqlIntervalSecond(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral digit, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision> fractionalPrecision, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.Digit = digit;
            this.FractionalPrecision = fractionalPrecision;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Applies the same validation as the other internal constructor, but also carries a source
        /// location and passes isError false to the base.
        /// </summary>
        internal SqlIntervalSecond(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral digit, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision> fractionalPrecision, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, digit, rpar) ? lpar : null, digit, fractionalPrecision, rpar)
        {
        }

        protected SqlIntervalSecond(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral digit, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision> fractionalPrecision, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Digit = digit;
            this.FractionalPrecision = fractionalPrecision;
            this.Rpar = rpar;
        }

        protected SqlIntervalSecond(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text atoms; no child field is assigned, so all four stay
        /// null.
        /// </summary>
        protected internal SqlIntervalSecond(global::Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form with only a location and base isError true; every child field stays
        /// null. The factory's CreateErrorNode uses this overload and the text overload.
        /// </summary>
        protected internal SqlIntervalSecond(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected SqlIntervalSecond(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        protected override int AstType => SqlConstants.IntervalSecond;

        /// <summary>
        /// Exposes the children by index in source order. The indices must stay in step with
        /// SlotCount and with the serializer's write order. Index 2 delegates to the Option, so an
        /// absent precision still fills its slot through Option.Fill. Any index outside 0 to 3
        /// throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return slot.Fill(this.Digit);
                case 2:
                    return this.FractionalPrecision.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 4;

        /// <summary>
        /// Backing field for Factory; it is empty until the first read of that property.
        /// </summary>
        private static Factory608? factory;

        /// <summary>
        /// Creates the factory on first access and returns the cached instance on every later
        /// access.
        /// </summary>
        public static global::Zenletia.Common.AST.Factory<SqlIntervalSecond, global::Miberia.AnsiSql.AST.SqlIntervalSecond.Builder> Factory => factory ?? (factory = new Factory608());

        private class Factory608 : global::Zenletia.Common.AST.Factory<SqlIntervalSecond, global::Miberia.AnsiSql.AST.SqlIntervalSecond.Builder>
        {
            protected override SqlIntervalSecond CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlIntervalSecond(ref location);
            }

            protected override SqlIntervalSecond CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlIntervalSecond(text);
            }

            public override global::Miberia.AnsiSql.AST.SqlIntervalSecond.Builder CreateBuilder(SqlIntervalSecond node)
            {
                return new Miberia.AnsiSql.AST.SqlIntervalSecond.Builder(node);
            }
        }

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data. The
        /// start-to-end node below uses a different constant.
        /// </summary>
        private const long uniqueKey = 636939570659924293L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// this serializer by that contract.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlIntervalSecond>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in the same order,
            /// so reordering either side breaks round trips.
            /// </summary>
            protected override void WriteChildren(SqlIntervalSecond node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.Digit);
                node.FractionalPrecision.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SqlIntervalSecond CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Passes 0 to reach the protected, unvalidated constructor. A stream that yields
                // null children therefore produces a node with null fields instead of throwing
                // ArgumentNullException.
                return new SqlIntervalSecond((global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlLiteral)ctx.Read(), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// The mutable builder keeps only Digit and FractionalPrecision. Lpar and Rpar have no
        /// builder members, so a build from an origin reuses the origin's parentheses through Copy.
        /// </summary>
        public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.AnsiSql.AST.SqlIntervalSecond>
        {
            /// <summary>
            /// A plain field rather than a Member, because Digit has no child-builder accessors.
            /// </summary>
            private global::Miberia.AnsiSql.AST.SqlLiteral digit;

            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision> fractionalPrecision;

            /// <summary>
            /// Seeds from the origin when there is one. FractionalPrecision is copied only when
            /// present, so the member stays unset when the origin has none.
            /// </summary>
            public Builder(global::Miberia.AnsiSql.AST.SqlIntervalSecond origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.digit = origin.Digit;
                    if (origin.FractionalPrecision.HasValue)
                        this.fractionalPrecision.Value = origin.FractionalPrecision.Value;
                }
            }

            public override int TypeId => SqlConstants.IntervalSecond;

            public global::Miberia.AnsiSql.AST.SqlLiteral Digit
            {
                get
                {
                    return this.digit;
                }
                set
                {
                    // Null is rejected only when there is no Origin. With an origin a null digit
                    // is accepted, and Copy later falls back to the origin's Digit, so setting
                    // Digit to null and then building keeps the original digit.
                    if (this.Origin is null && value is null)
                    {
                        throw new System.ArgumentNullException("value", "Digit value can't be null.");
                    }

                    this.digit = value;
                    this.SetModified();
                }
            }

            public global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision FractionalPrecision
            {
                get
                {
                    return this.fractionalPrecision.Value;
                }
                set
                {
                    // Unlike Digit, a null value goes straight to the member, since the precision
                    // is optional.
                    this.fractionalPrecision.SetValue(value, this);
                }
            }

            public TBuilder GetFractionalPrecisionBuilder<TNode, TBuilder>
                (global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Works on the member by reference, so the builder obtained from the factory is
                // tied to this builder's field. BuildImpl then prefers the member's Builder, when
                // one is set, over its Value.
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision, TNode, TBuilder>(factory, ref this.fractionalPrecision);
            }

            public void SetFractionalPrecisionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision
            {
                this.fractionalPrecision.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision> GetFractionalPrecisionSlot()
            {
                // The proxy reaches the member through a ref-returning lambda. Edits made through
                // the proxy therefore change this builder's field rather than a copy of it.
                return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision>(this, builder => ref builder.fractionalPrecision);
            }

            protected override global::Miberia.AnsiSql.AST.SqlIntervalSecond BuildImpl()
            {
                // With an origin, the node is built through Copy, so Lpar, Rpar and copy tracking
                // come from the origin. A pending child builder for the precision wins over the
                // stored value.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                        this.digit,
                        (global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision>)(this.fractionalPrecision.Builder?.Build() ?? this.fractionalPrecision.Value),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter receives only the digit, the precision and
                    // the comments. An ArgumentNullException it raises, for example when no Digit
                    // was set, is rewrapped by GetMissingMemberException.
                    return global::Miberia.AnsiSql.AST.SqlEmit.Instance.IntervalSecond(
                        this.digit,
                        this.fractionalPrecision.Builder?.Build() ?? this.fractionalPrecision.Value,
                        comments: this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// A null argument means keep the current child, while Lpar and Rpar are always taken from
        /// this node. The result is a new node from CreateIntervalSecond, which TrackCopy records
        /// against the token source.
        /// </summary>
        public SqlIntervalSecond Copy(global::Miberia.AnsiSql.AST.SqlLiteral? digit = null, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision>? fractionalPrecision = null, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateIntervalSecond(
                    this.Lpar,
                    digit ?? this.Digit,
                    fractionalPrecision ?? this.FractionalPrecision,
                    this.Rpar
                );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with every child passed through ctx.Apply in slot order; the
            // optional precision is passed as its Option.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateIntervalSecond(
                     ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar),
                     ctx.Apply<Miberia.AnsiSql.AST.SqlLiteral>(this.Digit),
                     ctx.Apply<Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision>(this.FractionalPrecision),
                     ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar)
                   );
        }

        /// <summary>
        /// Both flags use -1 as the marker for absent. A digit whose text parses as -1 therefore
        /// also reads as having no precision.
        /// </summary>
        public bool HasPrecision => this.Precision != (-1L);

        public bool HasScale => this.Scale != (-1L);

        /// <summary>
        /// Parses the digit's text as a long. Text 6 gives 6, while non-numeric text or text
        /// outside the long range gives -1.
        /// </summary>
        public long Precision => long.TryParse(this.Digit.Text, out long result) ? result : -1L;

        /// <summary>
        /// When the precision is absent, Value is null and the null-conditional yields null text.
        /// TryParse then returns false and Scale is -1. A fractional digit with text 3 gives 3.
        /// </summary>
        public long Scale => long.TryParse(this.FractionalPrecision.Value?.Digit.Text, out long result) ? result : -1L;
    }
}


namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Qualifier of the form start field TO end field. The To keyword is a fixed child that neither
    /// the builder nor Copy can replace.
    /// </summary>
    public class SqlIntervalStartToEnd : global::Miberia.AnsiSql.AST.SqlIntervalQualifier
    {
        public readonly global::Miberia.AnsiSql.AST.SqlStartField StartField;

        public readonly global::Miberia.AnsiSql.AST.SqlKeyword To;

        public readonly global::Miberia.AnsiSql.AST.SqlEndField EndField;

        public const string NodeName = "IntervalStartToEnd";

        public override string GetText()
        {
            // Builds the text from parts rather than from the source: the start field's keyword
            // text in upper case, a literal TO, then the end field's own text. For example, start
            // keyword day and end text SECOND give DAY TO SECOND. The To child's text is not used,
            // and the end field is not upper-cased here.
            return this.StartField.Keyword.Keyword.Text.ToUpperInvariant() + " TO " + this.EndField.GetText();
        }

        /// <summary>
        /// Uses the same validate-then-delegate pattern as SqlIntervalSecond. The checks run in the
        /// order StartField, To, EndField.
        /// </summary>
        internal SqlIntervalStartToEnd(global::Miberia.AnsiSql.AST.SqlStartField startField, global::Miberia.AnsiSql.AST.SqlKeyword to, global::Miberia.AnsiSql.AST.SqlEndField endField) : this(MemberValidation(startField, to, endField) ? startField : null, to, endField, 0)
        {
        }

        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlStartField startField, global::Miberia.AnsiSql.AST.SqlKeyword to, global::Miberia.AnsiSql.AST.SqlEndField endField)
        {
            var nullMemberName = startField is null ? "StartField" : to is null ? "To" : endField is null ? "EndField" : null;
            if (nullMemberName is not null)
            {
                throw new System.ArgumentNullException(nullMemberName, "SqlIntervalStartToEnd must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler overload skips validation and is the one used by the serializer's
        /// CreateObject.
        /// </summary>
        protected SqlIntervalStartToEnd(global::Miberia.AnsiSql.AST.SqlStartField startField, global::Miberia.AnsiSql.AST.SqlKeyword to, global::Miberia.AnsiSql.AST.SqlEndField endField, int __filler) : base(0)
        {
            this.StartField = startField;
            this.To = to;
            this.EndField = endField;
        }

        internal SqlIntervalStartToEnd(global::Miberia.AnsiSql.AST.SqlStartField startField, global::Miberia.AnsiSql.AST.SqlKeyword to, global::Miberia.AnsiSql.AST.SqlEndField endField, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startField, to, endField) ? startField : null, to, endField)
        {
        }

        protected SqlIntervalStartToEnd(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlStartField startField, global::Miberia.AnsiSql.AST.SqlKeyword to, global::Miberia.AnsiSql.AST.SqlEndField endField) : base(ref locationInfo, false)
        {
            this.StartField = startField;
            this.To = to;
            this.EndField = endField;
        }

        protected SqlIntervalStartToEnd(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal SqlIntervalStartToEnd(global::Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form with only a location and base isError true; all three child fields stay
        /// null.
        /// </summary>
        protected internal SqlIntervalStartToEnd(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected SqlIntervalStartToEnd(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        protected override int AstType => SqlConstants.IntervalStartToEnd;

        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            // The slot order StartField, To, EndField must match SlotCount 3 and the serializer's
            // write order. Any other index throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.StartField);
                case 1:
                    return slot.Fill(this.To);
                case 2:
                    return slot.Fill(this.EndField);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 3;

        private static Factory609? factory;

        /// <summary>
        /// Creates the factory on first access and caches it in the static field.
        /// </summary>
        public static global::Zenletia.Common.AST.Factory<SqlIntervalStartToEnd, global::Miberia.AnsiSql.AST.SqlIntervalStartToEnd.Builder> Factory => factory ?? (factory = new Factory609());

        private class Factory609 : global::Zenletia.Common.AST.Factory<SqlIntervalStartToEnd, global::Miberia.AnsiSql.AST.SqlIntervalStartToEnd.Builder>
        {
            protected override SqlIntervalStartToEnd CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlIntervalStartToEnd(ref location);
            }

            protected override SqlIntervalStartToEnd CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlIntervalStartToEnd(text);
            }

            public override global::Miberia.AnsiSql.AST.SqlIntervalStartToEnd.Builder CreateBuilder(SqlIntervalStartToEnd node)
            {
                return new Miberia.AnsiSql.AST.SqlIntervalStartToEnd.Builder(node);
            }
        }

        /// <summary>
        /// Returned as this node's Serializer.Key; it differs from SqlIntervalSecond's key.
        /// </summary>
        private const long uniqueKey = 636939570659934293L;

        [System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlIntervalStartToEnd>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlIntervalStartToEnd node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the children in slot order, which CreateObject reads back unchanged.
                ctx.Write(node.StartField);
                ctx.Write(node.To);
                ctx.Write(node.EndField);
            }

            protected override SqlIntervalStartToEnd CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The trailing 0 takes the unvalidated constructor, so null children read from the
                // stream are kept as they are.
                return new SqlIntervalStartToEnd((global::Miberia.AnsiSql.AST.SqlStartField)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlEndField)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// The builder edits only the two fields. To comes from the origin through Copy and is not
        /// passed when building without an origin.
        /// </summary>
        public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.AnsiSql.AST.SqlIntervalStartToEnd>
        {
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlStartField> startField;

            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlEndField> endField;

            public Builder(global::Miberia.AnsiSql.AST.SqlIntervalStartToEnd origin = null) : base(origin)
            {
                // Seeds both members from the origin's fields, so an unchanged builder rebuilds an
                // equivalent node.
                if (origin is not null)
                {
                    this.startField.Value = origin.StartField;
                    this.endField.Value = origin.EndField;
                }
            }

            public override int TypeId => SqlConstants.IntervalStartToEnd;

            public global::Miberia.AnsiSql.AST.SqlStartField StartField
            {
                get
                {
                    return this.startField.Value;
                }
                set
                {
                    // Rejects null whether or not there is an origin, unlike
                    // SqlIntervalSecond.Builder.Digit.
                    this.startField.SetValue(value ?? throw new System.ArgumentNullException("value", "StartField value can't be null."), this);
                }
            }

            public TBuilder GetStartFieldBuilder<TNode, TBuilder>
                (global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlStartField
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlStartField, TNode, TBuilder>(factory, ref this.startField);
            }

            public void SetStartFieldBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlStartField
            {
                this.startField.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlStartField> GetStartFieldSlot()
            {
                // Uses a ref-returning lambda, so proxy edits land in this builder's startField
                // member.
                return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlStartField>(this, builder => ref builder.startField);
            }

            public global::Miberia.AnsiSql.AST.SqlEndField EndField
            {
                get
                {
                    return this.endField.Value;
                }
                set
                {
                    // Rejects null in every case, matching the StartField setter.
                    this.endField.SetValue(value ?? throw new System.ArgumentNullException("value", "EndField value can't be null."), this);
                }
            }

            public TBuilder GetEndFieldBuilder<TNode, TBuilder>
                (global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlEndField
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlEndField, TNode, TBuilder>(factory, ref this.endField);
            }

            public void SetEndFieldBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlEndField
            {
                this.endField.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlEndField> GetEndFieldSlot()
            {
                return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlEndField>(this, builder => ref builder.endField);
            }

            protected override global::Miberia.AnsiSql.AST.SqlIntervalStartToEnd BuildImpl()
            {
                // Each GetValue result is cast with as, so a value of another type becomes null.
                // With an origin, Copy then keeps the origin's field in its place.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                        this.startField.GetValue() as global::Miberia.AnsiSql.AST.SqlStartField,
                        this.endField.GetValue() as global::Miberia.AnsiSql.AST.SqlEndField,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a missing field surfaces as an ArgumentNullException from
                    // the emitter, which GetMissingMemberException rewraps.
                    return global::Miberia.AnsiSql.AST.SqlEmit.Instance.IntervalStartToEnd(
                        this.startField.GetValue() as global::Miberia.AnsiSql.AST.SqlStartField,
                        this.endField.GetValue() as global::Miberia.AnsiSql.AST.SqlEndField,
                        comments: this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        public SqlIntervalStartToEnd Copy(global::Miberia.AnsiSql.AST.SqlStartField? startField = null, global::Miberia.AnsiSql.AST.SqlEndField? endField = null, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument keeps the current field, and To is always taken from this node.
            // TrackCopy links the new node to the token source.
            var copy = global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateIntervalStartToEnd(
                    startField ?? this.StartField,
                    this.To,
                    endField ?? this.EndField
                );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with each child passed through ctx.Apply in slot order, including
            // the To keyword that Copy never changes.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateIntervalStartToEnd(
                     ctx.Apply<Miberia.AnsiSql.AST.SqlStartField>(this.StartField),
                     ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.To),
                     ctx.Apply<Miberia.AnsiSql.AST.SqlEndField>(this.EndField)
                   );
        }
    }
}
