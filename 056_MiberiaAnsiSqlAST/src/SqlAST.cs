/*
 * Defines SQL syntax-tree node types: a keyword atom for AS/IN-style keywords, an abstract base
 * for FOR-body compounds, a BY-expression compound and a CURSOR call compound. Each compound keeps
 * its children in readonly fields and exposes them in a fixed order through GetSlot and SlotCount;
 * its serializer writes and reads the children in that same order. Validating constructors reject
 * null children, while the unvalidated, location-only and text-only constructors produce raw or
 * error nodes. New nodes come from the shared SqlEmit.Instance, either through Copy and Replace or
 * through each compound's Builder, which rebuilds from an origin node or from scratch.
 */
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlAsInKeyword : SqlKeyword
    {
        /// <summary>
        /// The nested Serializer reports this value as its Key, so it is what ties a serialized
        /// node back to this type.
        /// </summary>
        private const long uniqueKey = 639276723486653012L;

        /// <summary>
        /// Only the nested Serializer's CreateObject calls this, to get a blank instance.
        /// </summary>
        protected SqlAsInKeyword() { }

        /// <summary>
        /// The enum cast keeps the numeric value, so each AsInKeyword member becomes the Keyword
        /// with the same underlying value.
        /// </summary>
        internal SqlAsInKeyword(AsInKeyword kind, ref Zenletia.Common.AST.EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Unlike the overload above, this one takes the keyword's text explicitly along with atom
        /// metadata.
        /// </summary>
        internal SqlAsInKeyword(string text, AsInKeyword kind, ref Zenletia.Common.AST.AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a bare AsInKeyword value be used wherever a SqlAsInKeyword is expected; the
        /// instance comes from SqlEmit.Instance rather than a constructor here.
        /// </summary>
        public static implicit operator SqlAsInKeyword(AsInKeyword kind)
        {
            return SqlEmit.Instance.AsInKeyword(kind);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type id shared with the rest of the SQL tree through SqlConstants.
            get { return SqlConstants.AsInKeyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            // Returns the per-type index that was fetched once when the class was initialized.
            get { return SqlAsInKeyword.nodeIndex; }
        }

        /// <summary>
        /// Atom.GetNodeIndex runs once, during static initialization of this class, and the result
        /// is cached for NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        /// <summary>
        /// Although a blank line follows, this attribute decorates the nested Serializer class
        /// below, exporting it through MEF as an ISerializerDelegate.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<SqlAsInKeyword>
        {
            /// <summary>
            /// Builds the blank instance through the parameterless constructor; it reads nothing
            /// from ctx itself.
            /// </summary>
            protected override SqlAsInKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlAsInKeyword();
            }

            /// <summary>
            /// Gets the unique key to identify the type.
            /// </summary>
            /// <value>
            /// The unique type key.
            /// </value>
            public override long Key { get { return uniqueKey; } }
        }
    }

    /// <summary>
    /// Represents the common base class for all for body constructs.
    /// </summary>
    public abstract class SqlBaseForBody : SqlCompound
    {
        /// <summary>
        /// Fixed node name for this abstract family; derived classes declare their own.
        /// </summary>
        public const string NodeName = "BaseForBody";

        /// <summary>
        /// The int parameter only marks this overload apart from the others; its value is ignored
        /// and base receives 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlBaseForBody(int __filler)
            : base(0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlBaseForBody(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlBaseForBody(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// This overload always passes isError true, so a node built from a location alone is an
        /// error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlBaseForBody(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlBaseForBody(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }
    }

    /// <summary>
    /// BY keyword followed by an expression, with two slots: 0 is By and 1 is Expr.
    /// </summary>
    public class SqlByExpr : SqlCompound
    {
        /// <summary>
        /// Both children are non-null on nodes made through the validating constructors; error and
        /// text-only nodes leave them null.
        /// </summary>
        public readonly SqlKeyword By = null;
        public readonly SqlExpr Expr = null;

        public const string NodeName = "ByExpr";

        private const long uniqueKey = 639276723486450408L;

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so the check happens
        /// before any field is set; it either returns true (the ternary then yields by) or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlByExpr(SqlKeyword by, SqlExpr expr)
            : this((MemberValidation(by, expr) ? by : null), expr, 0)
        { }

        /// <summary>
        /// Only the first null member is reported, checked in slot order: with both by and expr
        /// null, the exception names "By".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword by, SqlExpr expr)
        {
            string param;
            if ((by == null)) param = "By";
            else if ((expr == null)) param = "Expr";
            else param = null;
            if ((param != null))
            {
                throw new System.ArgumentNullException(param, "SqlByExpr must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validating; the serializer uses it so deserialized nodes skip the null
        /// check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlByExpr(SqlKeyword by, SqlExpr expr, int __filler)
            : base(0)
        {
            this.By = by;
            this.Expr = expr;
        }

        /// <summary>
        /// Same validation as the constructor above, but it also records the location and marks the
        /// node as not being an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlByExpr(SqlKeyword by, SqlExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(by, expr) ? by : null), expr)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlByExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword by, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            this.By = by;
            this.Expr = expr;
        }

        /// <summary>
        /// Sets no children, so By and Expr stay null; isError chooses whether the node counts as
        /// an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlByExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Text-only node, used by NodeFactory to make error nodes from raw atoms.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlByExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always an error node, since isError is passed as true; NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlByExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlByExpr(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ByExpr; }
        }

        /// <summary>
        /// Index 0 gives By and 1 gives Expr; any other index, negative ones included, throws. The
        /// order must match SlotCount and the serializer's read/write order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.By);
                case 1:
                    return slot.Fill(this.Expr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created the first time Factory is read and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlByExpr, SqlByExpr.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region NodeCopy
        /// <summary>
        /// Only Expr can be swapped; By is always carried over from this node. A null argument
        /// keeps the current Expr, so Copy() yields a fresh node with the same children, and
        /// TrackCopy links it to this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlByExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var transformed = SqlEmit.Instance.CreateByExpr(this.By, expr ?? this.Expr);
            this.TrackCopy(transformed, trackerTokenSource);
            return transformed;
        }

        /// <summary>
        /// Unlike Copy, both children, the keyword included, pass through the replacer before the
        /// node is rebuilt.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateByExpr(
                ctx.Apply(this.By),
                ctx.Apply(this.Expr));
        }
        #endregion

        #region AST NodeFactory
        /// <summary>
        /// Supplies error nodes for this type and builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlByExpr, SqlByExpr.Builder>
        {
            protected override SqlByExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlByExpr(ref location);
            }
            protected override SqlByExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlByExpr(text);
            }
            public override Builder CreateBuilder(SqlByExpr node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region AST Node Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlByExpr>
        {
            /// <summary>
            /// Gets the unique key to identify the type.
            /// </summary>
            /// <value>
            /// The unique type key.
            /// </value>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes By then Expr; CreateObject reads them back in that order, so changing either
            /// side breaks the casts on reading.
            /// </summary>
            protected override void WriteChildren(SqlByExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.By);
                ctx.Write(node.Expr);
            }

            protected override SqlByExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The reads are evaluated left to right, giving By then Expr, and the filler
                // constructor skips null validation.
                return new SqlByExpr((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion

        #region AST Node Builder
        /// <summary>
        /// Tracks only Expr; By cannot be set here. With an origin, By is kept through Copy;
        /// without one, only the expression and comments are handed to SqlEmit.Instance.ByExpr.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlByExpr>
        {
            Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> expr;

            public Builder(SqlByExpr origin = null)
                : base(origin)
            {
                // Seeding from the origin lets the builder start with the node's current
                // expression.
                if ((origin != null))
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.ByExpr; }
            }

            public SqlExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    // Null is rejected at once, so an unset member can only come from never
                    // assigning it.
                    this.expr.SetValue((value ?? throw new System.ArgumentNullException("value", "Expr value can't be null.")), this);
                }
            }

            #region NodeProperty Builder accessors
            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a child builder obtained through factory and bound to the expr member,
                // so the member is filled from that builder.
                return this.GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            #endregion

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own expr
                // field in place; the cast selects the MemberAccessor delegate type.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlExpr, Builder>)((SqlByExpr.Builder builder) => ref builder.expr));
            }

            /// <summary>
            /// With an origin the result is a tracked copy carrying CopyTrackerToken; otherwise a
            /// new node is emitted with the builder's comments.
            /// </summary>
            protected override SqlByExpr BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // A builder made without an origin whose Expr was never set ends here with
                        // an ArgumentNullException.
                        return SqlEmit.Instance.ByExpr((this.expr.GetValue()), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // The null-argument failure is rethrown as the builder's missing-member
                        // exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a CURSOR call declaration.
    /// </summary>
    public class SqlCursorCall : SqlCompound
    {
        /// <summary>
        /// Name, Properties and For fill slots 0, 1 and 2, and are non-null on nodes made through
        /// the validating constructors.
        /// </summary>
        public readonly SqlName Name = null;
        public readonly SqlCursorProperties Properties = null;
        public readonly SqlKeyword For = null;

        public const string NodeName = "CursorCall";

        private const long uniqueKey = 639276723486451983L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCursorCall(SqlName name, SqlCursorProperties properties, SqlKeyword @for)
            : this((MemberValidation(name, properties, @for) ? name : null), properties, @for, 0)
        { }

        /// <summary>
        /// Checked in slot order, so when several members are null only the first is named: with
        /// Name and For both null, the exception names "Name".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlCursorProperties properties, SqlKeyword @for)
        {
            string param;
            if ((name == null)) param = "Name";
            else if ((properties == null)) param = "Properties";
            else if ((@for == null)) param = "For";
            else param = null;
            if ((param != null))
            {
                throw new System.ArgumentNullException(param, "SqlCursorCall must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated assignment, used by the serializer to rebuild nodes from stored children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCursorCall(SqlName name, SqlCursorProperties properties, SqlKeyword @for, int __filler)
            : base(0)
        {
            this.Name = name;
            this.Properties = properties;
            this.For = @for;
        }

        /// <summary>
        /// Validates all three members before the location-aware constructor sets them and marks
        /// the node as not being an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCursorCall(SqlName name, SqlCursorProperties properties, SqlKeyword @for, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(name, properties, @for) ? name : null), properties, @for)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCursorCall(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlName name, SqlCursorProperties properties, SqlKeyword @for)
            : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Properties = properties;
            this.For = @for;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCursorCall(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCursorCall(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node from a location alone; NodeFactory uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCursorCall(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCursorCall(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.CursorCall; }
        }

        /// <summary>
        /// Slot order is Name, Properties, For; it must match SlotCount and the serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    return slot.Fill(this.Properties);
                case 2:
                    return slot.Fill(this.For);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        private static NodeFactory factory = null;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlCursorCall, SqlCursorCall.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region NodeCopy
        /// <summary>
        /// Name and Properties can be swapped, and null keeps the current one; For is always
        /// reused. For example, Copy(properties: p) keeps Name and For and takes p.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCursorCall Copy(SqlName name = null, SqlCursorProperties properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var transformed = SqlEmit.Instance.CreateCursorCall(name ?? this.Name, properties ?? this.Properties, this.For);
            this.TrackCopy(transformed, trackerTokenSource);
            return transformed;
        }

        /// <summary>
        /// All three children, For included, go through the replacer before the node is recreated.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCursorCall(
                ctx.Apply(this.Name),
                ctx.Apply(this.Properties),
                ctx.Apply(this.For));
        }
        #endregion

        #region AST NodeFactory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCursorCall, SqlCursorCall.Builder>
        {
            protected override SqlCursorCall CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlCursorCall(ref location);
            }
            protected override SqlCursorCall CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlCursorCall(text);
            }
            public override Builder CreateBuilder(SqlCursorCall node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region AST Node Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCursorCall>
        {
            /// <summary>
            /// Gets the unique key to identify the type.
            /// </summary>
            /// <value>
            /// The unique type key.
            /// </value>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes in slot order; CreateObject reads back Name, Properties, For in the same
            /// sequence.
            /// </summary>
            protected override void WriteChildren(SqlCursorCall node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Properties);
                ctx.Write(node.For);
            }

            protected override SqlCursorCall CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three reads line up with the
                // written order.
                return new SqlCursorCall((SqlName)ctx.Read(), (SqlCursorProperties)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region AST Node Builder
        /// <summary>
        /// Holds Name and Properties but not For; For comes only from an origin through Copy, or is
        /// left to SqlEmit.Instance.CursorCall, which receives only name, properties and comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCursorCall>
        {
            Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            Zenletia.Common.AST.BaseBuilder.Member<SqlCursorProperties> properties;

            public Builder(SqlCursorCall origin = null)
                : base(origin)
            {
                // When seeded from an origin, both members start with the node's values, so
                // BuildImpl can copy without anything being set first.
                if ((origin != null))
                {
                    this.name.Value = origin.Name;
                    this.properties.Value = origin.Properties;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.CursorCall; }
            }

            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Rejects null immediately, like the Properties setter.
                    this.name.SetValue((value ?? throw new System.ArgumentNullException("value", "Name value can't be null.")), this);
                }
            }

            #region NodeProperty Builder accessors
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Binds a child builder from factory to the name member.
                return this.GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }
            #endregion

            public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
            {
                // The accessor returns the name field by reference, so the proxy works on the
                // builder's own storage.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlName, Builder>)((SqlCursorCall.Builder builder) => ref builder.name));
            }

            public SqlCursorProperties Properties
            {
                get
                {
                    return this.properties.Value;
                }
                set
                {
                    this.properties.SetValue((value ?? throw new System.ArgumentNullException("value", "Properties value can't be null.")), this);
                }
            }

            #region NodeProperty Builder accessors
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCursorProperties
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.properties);
            }

            /// <summary>
            /// Convenience overload that uses SqlCursorProperties' own factory and builder type.
            /// </summary>
            public SqlCursorProperties.Builder GetPropertiesBuilder()
            {
                return GetPropertiesBuilder<SqlCursorProperties, SqlCursorProperties.Builder>(AST.SqlCursorProperties.Factory);
            }

            public void SetPropertiesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlCursorProperties
            {
                this.properties.SetBuilder(builder, this);
            }
            #endregion

            public Zenletia.Common.AST.MemberProxy<SqlCursorProperties> GetPropertiesSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlCursorProperties, Builder>)((SqlCursorCall.Builder builder) => ref builder.properties));
            }

            /// <summary>
            /// Properties takes the child builder's result if one was set, otherwise the stored
            /// value; Name goes through GetValue. With an origin, the result is a tracked copy that
            /// keeps the origin's For.
            /// </summary>
            protected override SqlCursorCall BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.name.GetValue(), ((this.properties.Builder)?.Build() ?? this.properties.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a Name or Properties that was never set surfaces here
                        // as ArgumentNullException and is rethrown below as a missing-member
                        // error.
                        return SqlEmit.Instance.CursorCall((this.name.GetValue()), ((this.properties.Builder)?.Build() ?? this.properties.Value), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }

}
