using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The generated AST node for <c>ValueExpressionInterval</c>.
    /// </summary>
    [Category("Functions & Expressions", true, false)]
    public class SqlValueExpressionInterval : SqlExpr, IDynamicGrammarElement
    {
        /// <summary>
        /// Created on first access to Factory and then reused for every later access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serialization key for this node type. It must stay unique among the exported
        /// serializers. Changing it stops data written with the old key from being matched to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723485804475L;

        /// <summary>
        /// Child <c>ValueExpressionPrimary</c>, which can be of type <c>SqlExpr</c>.
        /// </summary>
        public readonly SqlExpr ValueExpressionPrimary;

        /// <summary>
        /// Child <c>IntervalQualifier</c>, which can be of type <c>SqlIntervalQualifier</c>.
        /// </summary>
        public readonly SqlIntervalQualifier IntervalQualifier;
        /// <summary>
        /// Name of the dialect specific node type.
        /// </summary>
        public const string NodeName = "ValueExpressionInterval";

        /// <summary>
        /// Gets the precedence of this expression.
        /// </summary>
        protected internal override Precedence Precedence
        {
            // Treated as atomic, so the printer never needs parentheses around this expression.
            get { return Precedence.Atomic; }
        }

        /// <summary>
        /// Returns the grammar element name used for assessment.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // Builds the grammar element name from the qualifier text, upper-cased and followed by
            // " INTERVAL". For example, a qualifier rendered as "day to second" gives "DAY TO
            // SECOND INTERVAL".
            return IntervalQualifier.GetText().ToUpperInvariant() + " INTERVAL";
        }

        /// <summary>
        /// Creates a node with the given children, which must not be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlValueExpressionInterval(SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier) : this(MemberValidation(valueExpressionPrimary, intervalQualifier) ? valueExpressionPrimary : (SqlExpr)null, intervalQualifier, default(int))
        {
        }

        /// <summary>
        /// Checks the children in declared order and reports only the first null one by name. It
        /// always returns true when it returns at all, so the ternary in the calling constructors
        /// only ever passes the argument through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier)
        {
            // The order of this chain sets which member name the exception carries when both
            // children are null. In that case ValueExpressionPrimary is the one reported.
            string nullMemberName =
                valueExpressionPrimary == null ? nameof(ValueExpressionPrimary):
                intervalQualifier == null ? nameof(IntervalQualifier):
                null;

            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlValueExpressionInterval must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Sets the members of this node to the given values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlValueExpressionInterval(SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier, int __filler) : base(default(int))
        {
            // Only the validating constructors check for null. This overload, tagged by the unused
            // int argument, assigns directly and is the one the serializer uses.
            this.ValueExpressionPrimary = valueExpressionPrimary;
            this.IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// Creates a node with the given children and location; the children must not be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlValueExpressionInterval(SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(valueExpressionPrimary, intervalQualifier) ? valueExpressionPrimary : (SqlExpr)null, intervalQualifier)
        {
        }

        /// <summary>
        /// Sets the location and the members of this node to the given values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlValueExpressionInterval(ref LocationInfo locationInfo, SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier) : base(ref locationInfo, false)
        {
            this.ValueExpressionPrimary = valueExpressionPrimary;
            this.IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// Creates a node at the given location, optionally marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlValueExpressionInterval(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from the given text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlValueExpressionInterval(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlValueExpressionInterval(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Creates a node from the given atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlValueExpressionInterval(PlainAtom node) : base(node)
        {
        }
        
        /// <summary>
        /// Returns this node's AST type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ValueExpressionInterval; }
        }

        /// <summary>
        /// Fills the given slot structure to describe its typed contents.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the declared child order: 0 is the value and 1 is the qualifier.
            // The range must agree with SlotCount.
            switch(index)
            {
                case 0: return slot.Fill((ICompound)this.ValueExpressionPrimary);
                case 1: return slot.Fill((ICompound)this.IntervalQualifier);         
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of slots in this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 2; }
        }

        /// <summary>
        /// A factory for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlValueExpressionInterval, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Returns a node of the same type as this node with the provided children, and no location assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlValueExpressionInterval Copy(SqlExpr valueExpressionPrimary = null, SqlIntervalQualifier intervalQualifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so passing null never clears a
            // child. The result goes through SqlEmit and carries no location.
            SqlValueExpressionInterval result = SqlEmit.Instance.CreateValueExpressionInterval(valueExpressionPrimary ?? this.ValueExpressionPrimary, intervalQualifier ?? this.IntervalQualifier);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Returns an instance of type Compound, in which this Compound's children are replaced by other compounds if the transformer has one for a given child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // This always builds a new node, even when the context returns the same children.
            return SqlEmit.Instance.CreateValueExpressionInterval(ctx.Apply<SqlExpr>(this.ValueExpressionPrimary ), ctx.Apply<SqlIntervalQualifier>(this.IntervalQualifier ));
        }

        /// <summary>
        /// Supplies error nodes and builders for this type through the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlValueExpressionInterval, Builder>
        {
            protected override SqlValueExpressionInterval CreateErrorNode(ref LocationInfo location)
            {
                return new SqlValueExpressionInterval(ref location);
            }

            protected override SqlValueExpressionInterval CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlValueExpressionInterval(text);
            }

            public override Builder CreateBuilder(SqlValueExpressionInterval node)
            {
                return new Builder(node);
            }
        }
    
        /// <summary>
        /// Serializer responsible for reading and writing this node instance's data to an IO stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlValueExpressionInterval>
        {
            public override long Key
            {
                get { return SqlValueExpressionInterval.uniqueKey; }
            }

            protected override void WriteChildren(SqlValueExpressionInterval node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject. The primary value
                // comes first, then the qualifier.
                ctx.Write<SqlExpr>(node.ValueExpressionPrimary);
                ctx.Write<SqlIntervalQualifier>(node.IntervalQualifier);
            }

            protected override SqlValueExpressionInterval CreateObject(SerializerContext ctx)
            {
            // This overload skips null validation, so whatever the stream yields is stored as is.
            return new SqlValueExpressionInterval((SqlExpr)ctx.Read(), (SqlIntervalQualifier)ctx.Read(), default(int));
            }
        }
        /// <summary>
        /// A <see cref="CompoundBuilder">Compound builder</see> for instances of type <see cref="SqlValueExpressionInterval">SqlValueExpressionInterval</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlValueExpressionInterval>
        {
            private Member<SqlExpr> valueExpressionPrimary;
            private Member<SqlIntervalQualifier> intervalQualifier;

            /// <summary>
            /// Creates an instance of this type of builder.
            /// </summary>
            /// <param name="origin">The origin node for this builder.</param>
            public Builder(SqlValueExpressionInterval origin = null) : base(origin)
            {
                // Without an origin, both members start unset, and BuildImpl then needs them to be
                // assigned.
                if (origin != null)
                {
                    this.valueExpressionPrimary.Value = origin.ValueExpressionPrimary;
                    this.intervalQualifier.Value = origin.IntervalQualifier;
                }
            }

            /// <summary>
            /// Returns an integer that identifies the <see cref="IAstClass.AstType">ast type</see> for this node.
            /// </summary>
            public override int TypeId
            {
                get { return SqlConstants.ValueExpressionInterval; }
            }

            /// <summary>
            /// Gets or sets the value of the <see cref="SqlValueExpressionInterval.ValueExpressionPrimary">ValueExpressionPrimary</see> child.
            /// </summary>
            public SqlExpr ValueExpressionPrimary
            {
                get { return this.valueExpressionPrimary.Value; }
                // Rejects null here, so a missing child shows up at assignment instead of at build
                // time.
                set { this.valueExpressionPrimary.SetValue(value ?? throw new ArgumentNullException("value", "ValueExpressionPrimary value can't be null."), this); }
            }

            /// <summary>
            /// Returns the builder associated with the node assigned to this node's ValueExpressionPrimary child, if any, or creates one from the given factory, assigns it to the child, and returns it otherwise.
            /// </summary>
            /// <param name="factory">The factory used to create a builder, if necessary</param>
            public TBuilder GetValueExpressionPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.valueExpressionPrimary);
            }

            /// <summary>
            /// Defines the given builder as the builder for this node's ValueExpressionPrimary child.
            /// </summary>
            /// <param name="builder">The builder to assign as memeber.</param>
            public void SetValueExpressionPrimaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.valueExpressionPrimary.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy object that allows external code to safely modify a the node assigned to a child using a builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetValueExpressionPrimarySlot()
            {
                // The proxy refers to the field by ref, so changes made through it land in this
                // builder's member.
                return CreateMemberProxy(this, (m) => ref m.valueExpressionPrimary);
            }

            /// <summary>
            /// Gets or sets the value of the <see cref="SqlValueExpressionInterval.IntervalQualifier">IntervalQualifier</see> child.
            /// </summary>
            public SqlIntervalQualifier IntervalQualifier
            {
                get { return this.intervalQualifier.Value; }
                set { this.intervalQualifier.SetValue(value ?? throw new ArgumentNullException("value", "IntervalQualifier value can't be null."), this); }
            }

            /// <summary>
            /// Returns the builder associated with the node assigned to this node's IntervalQualifier child, if any, or creates one from the given factory, assigns it to the child, and returns it otherwise.
            /// </summary>
            /// <param name="factory">The factory used to create a builder, if necessary</param>
            public TBuilder GetIntervalQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIntervalQualifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlIntervalQualifier, TNode, TBuilder>(factory, ref this.intervalQualifier);
            }

            /// <summary>
            /// Defines the given builder as the builder for this node's IntervalQualifier child.
            /// </summary>
            /// <param name="builder">The builder to assign as memeber.</param>
            public void SetIntervalQualifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIntervalQualifier
            {
                this.intervalQualifier.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy object that allows external code to safely modify a the node assigned to a child using a builder.
            /// </summary>
            public MemberProxy<SqlIntervalQualifier> GetIntervalQualifierSlot()
            {
                return CreateMemberProxy(this, (m) => ref m.intervalQualifier);
            }

            /// <summary>
            /// Returns this builder's product. If a node is the origin of this builder, returns a copy of the specified node with the provided children, otherwise, verifies that none of this builder's members are null, then returns a new instance of type node with this builder's children.
            /// </summary>
            /// <throws cref="MissingMemberException">If an exception of type <see cref="ArgumentNullException"/> is thrown by the node's constructor or factory method.</throws>
            protected override SqlValueExpressionInterval BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, a member that is still unset comes through as null, and Copy
                    // falls back to the origin's child. For the qualifier, a child builder's
                    // product takes precedence over the stored value.
                    return this.Origin.Copy(valueExpressionPrimary: this.valueExpressionPrimary.GetValue(), intervalQualifier: ((IBuilder<SqlIntervalQualifier>)this.intervalQualifier.Builder)?.Build() ?? this.intervalQualifier.Value, trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, both children must resolve to non-null values,
                        // otherwise the factory method throws.
                        return SqlEmit.Instance.ValueExpressionInterval(valueExpressionPrimary: this.valueExpressionPrimary.GetValue(), intervalQualifier: ((IBuilder<SqlIntervalQualifier>)this.intervalQualifier.Builder)?.Build() ?? this.intervalQualifier.Value);
                    }
                    catch (ArgumentNullException cause)
                    {
                        // Converts the null-argument failure into the builder's missing-member
                        // error, so callers see which member was never supplied.
                        throw GetMissingMemberException(cause);
                    }
                }
            }
        }    };

    /// <summary>
    /// Extension methods used to render an AST node to a string using default options.
    /// </summary>
    public static class SqlPredicateRenderExtensions
    {
        /// <summary>
        /// Renders the node as a single line, collapsing all whitespace to single spaces.
        /// </summary>
        public static string RenderInline(this ICompound node)
        {
            // The whole printed text is buffered in memory before it is collapsed.
            using (var sw = new StringWriter())
            {
                node.Services.PrettyPrinter.Print(node, sw, Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterOptions.Spaced());
                // Splitting on a null separator array splits on any whitespace. RemoveEmptyEntries
                // drops the gaps between runs of whitespace. For example, "SELECT\n   a ,  b"
                // becomes "SELECT a , b", with no leading or trailing space.
                return string.Join(" ", sw.ToString().Split(default(char[]), StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
