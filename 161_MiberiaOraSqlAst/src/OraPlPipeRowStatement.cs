/*
 * Defines the syntax tree node for a PIPE ROW statement, which holds the PIPE and ROW keywords,
 * the two parentheses and the row expression as five immutable children. The internal constructors
 * check every child for null and then chain to protected constructors that only assign fields. The
 * error-node constructors leave the children unset. GetSlot, Replace and the serializer all visit
 * the children in one order (Pipe, Row, Lpar, RowExpr, Rpar), which must stay in step with
 * SlotCount. New nodes come from OraEmit, either directly through Copy and Replace or through the
 * nested Builder, which lets callers change only the row expression.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    [Category("Statement", true, false)]
    [GrammarElement("PIPE ROW", true, false)]
    public partial class OraPlPipeRowStatement : SqlStat
    {
        public readonly OraKeyword Pipe;

        public readonly OraKeyword Row;

        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// The expression whose value is piped out. It is the only child that Copy and the Builder
        /// let callers replace.
        /// </summary>
        public readonly SqlExpr RowExpr;

        public readonly SqlPunctuator Rpar;

        public const string NodeName = "PlPipeRowStatement";

        /// <summary>
        /// Set from OraLanguageServices in the static constructor. Reading that class's static
        /// field makes its type initialization run before this class's own initialization finishes.
        /// </summary>
        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780428071L;

        static OraPlPipeRowStatement()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Validated constructor. MemberValidation runs inside the chaining argument, so a null
        /// child throws before the base constructor runs. Because it returns true, pipe passes
        /// through unchanged, and the trailing 0 selects the non-validating assigning overload.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        internal OraPlPipeRowStatement([NotNull] OraKeyword pipe, [NotNull] OraKeyword row, [NotNull] SqlPunctuator lpar, [NotNull] SqlExpr rowExpr, [NotNull] SqlPunctuator rpar)
                    : this(
                        MemberValidation(
                            pipe, row, lpar, rowExpr, rpar) ? pipe : default,
                        row, lpar, rowExpr, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword pipe, OraKeyword row, SqlPunctuator lpar, SqlExpr rowExpr, SqlPunctuator rpar)
        {
            // Picks the first null child in declaration order. For example, with both row and rpar
            // null, the exception names Row.
            var memberName =
                pipe is null ? nameof(Pipe) :
                row is null ? nameof(Row) :
                lpar is null ? nameof(Lpar) :
                rowExpr is null ? nameof(RowExpr) :
                rpar is null ? nameof(Rpar) :
                null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraPlPipeRowStatement must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigning constructor with no null checks, reached from the validated constructor and
        /// from Serializer.CreateObject. The unused int parameter only separates its signature from
        /// the internal overload that takes the same children.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPipeRowStatement([NotNull] OraKeyword pipe, [NotNull] OraKeyword row, [NotNull] SqlPunctuator lpar, [NotNull] SqlExpr rowExpr, [NotNull] SqlPunctuator rpar, int __filler)
            : base(0)
        {
            var _noUseAssigment = InitToken;
            Pipe = pipe;
            Row = row;
            Lpar = lpar;
            RowExpr = rowExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Location-recording counterpart of the validated constructor. It validates the same way,
        /// then forwards to the location-taking assigning constructor, which passes false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlPipeRowStatement([NotNull] OraKeyword pipe, [NotNull] OraKeyword row, [NotNull] SqlPunctuator lpar, [NotNull] SqlExpr rowExpr, [NotNull] SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(
                    pipe, row, lpar, rowExpr, rpar) ? pipe : default,
                row, lpar, rowExpr, rpar)
        {
        }

        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPipeRowStatement(ref LocationInfo locationInfo, [NotNull] OraKeyword pipe, [NotNull] OraKeyword row, [NotNull] SqlPunctuator lpar, [NotNull] SqlExpr rowExpr, [NotNull] SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            var _noUseAssigment = InitToken;
            Pipe = pipe;
            Row = row;
            Lpar = lpar;
            RowExpr = rowExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves every child null; the caller decides through isError whether the node is marked
        /// as an error.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPipeRowStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _noUseAssigment = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; the children stay null. NodeFactory uses it for the text
        /// form of CreateErrorNode.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected internal OraPlPipeRowStatement([NotNull] Sequence<PlainAtom> text)
            : base(text)
        {
            var _noUseAssigment = InitToken;
        }

        /// <summary>
        /// Error node at a location with the error flag set to true; NodeFactory.CreateErrorNode
        /// uses it.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected internal OraPlPipeRowStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _noUseAssigment = InitToken;
        }

        /// <summary>
        /// Builds from an existing PlainAtom; the children stay null.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPipeRowStatement(PlainAtom node)
            : base(node)
        {
            var _noUseAssigment = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlPipeRowStatement;

        /// <summary>
        /// Maps each child index to its child in source order. Indexes outside 0 to 4 throw, so
        /// this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Pipe);
                case 1:
                    return slot.Fill(Row);
                case 2:
                    return slot.Fill(Lpar);
                case 3:
                    return slot.Fill(RowExpr);
                case 4:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Gets the factory used to create <see cref="OraPlPipeRowStatement"/> nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraPlPipeRowStatement, OraPlPipeRowStatement.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

        /// <summary>
        /// Copies this <see cref="OraPlPipeRowStatement"/> node replacing the specified members.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        public OraPlPipeRowStatement Copy(SqlExpr rowExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keywords and punctuators are reused from this node. A null rowExpr keeps the
            // current expression, so Copy() with no arguments yields an equivalent node.
            var result = OraEmit.Instance.CreatePlPipeRowStatement(Pipe, Row, Lpar, rowExpr ?? RowExpr, Rpar);
            // Links the result to this node through the tracker token source. The parameter
            // defaults to null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, in slot order, through the replacer context and builds a new
            // node from the results. Here any child can change, not only RowExpr.
            return OraEmit.Instance.CreatePlPipeRowStatement(ctx.Apply(Pipe), ctx.Apply(Row), ctx.Apply(Lpar), ctx.Apply(RowExpr), ctx.Apply(Rpar));
        }

        [return: NotNull]
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get; } = OraLanguageServices.Instance;

        /// <summary>
        /// Factory producing <see cref="OraPlPipeRowStatement"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlPipeRowStatement, OraPlPipeRowStatement.Builder>
        {
            #region Factory

            protected override OraPlPipeRowStatement CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes made by the factory carry no children.
                return new OraPlPipeRowStatement(ref location);
            }

            protected override OraPlPipeRowStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlPipeRowStatement(text);
            }

            public override OraPlPipeRowStatement.Builder CreateBuilder(OraPlPipeRowStatement node)
            {
                // The builder is seeded from the given node, so building it without changes copies
                // that node.
                return new OraPlPipeRowStatement.Builder(node);
            }

            #endregion
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlPipeRowStatement>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(OraPlPipeRowStatement node, SerializerContext ctx)
            {
                // Writes the five children in slot order. CreateObject reads them back in exactly
                // this order, so the two methods must change together.
                ctx.Write(node.Pipe);
                ctx.Write(node.Row);
                ctx.Write(node.Lpar);
                ctx.Write(node.RowExpr);
                ctx.Write(node.Rpar);
            }

            [return: NotNull]
            [ExcludeFromCodeCoverage]
            protected override OraPlPipeRowStatement CreateObject(SerializerContext ctx)
            {
                // Casts each read value to the child type expected at that position, then uses the
                // assigning constructor, which skips MemberValidation.
                return new OraPlPipeRowStatement(
                        (OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
    }

    public partial class OraPlPipeRowStatement
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlPipeRowStatement>
        {
            /// <summary>
            /// The builder has no members for the keywords or punctuators. On a rebuild they are
            /// reused from Origin through Copy.
            /// </summary>
            private Member<SqlExpr> rowExpr;

            public Builder(OraPlPipeRowStatement origin = default)
                : base(origin)
            {
                // With no origin, rowExpr stays unset until the setter or a child builder fills
                // it.
                if (origin is object)
                {
                    this.rowExpr.Value = origin.RowExpr;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => OraConstants.PlPipeRowStatement;

            public SqlExpr RowExpr
            {
                get
                {
                    return this.rowExpr.Value;
                }

                set
                {
                    // Rejects null when it is assigned rather than later at Build.
                    this.rowExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"RowExpr value can't be null."), this);
                }
            }

            public TBuilder GetRowExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a child builder for the row expression from the factory and keeps it in the
                // rowExpr member, so later builds take the expression from it.
                return GetBuilder(factory, ref this.rowExpr);
            }

            public void SetRowExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.rowExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRowExprSlot()
            {
                // The accessor returns the field by reference, so the proxy reads and writes the
                // builder's own member, not a copy.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(a => ref a.rowExpr));
            }

            [return: NotNull]
            [ExcludeFromCodeCoverage]
            protected override OraPlPipeRowStatement BuildImpl()
            {
                // With an origin, the result is a Copy that keeps Pipe, Row and the parentheses
                // and takes the builder's current row expression.
                var node = Origin;
                if (node is object)
                {
                    return node.Copy(
                                this.rowExpr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the node is emitted from the row expression and the
                        // builder's comments. An ArgumentNullException thrown here is rethrown as
                        // the builder's missing-member exception.
                        return OraEmit.Instance.PlPipeRowStatement(this.rowExpr.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
