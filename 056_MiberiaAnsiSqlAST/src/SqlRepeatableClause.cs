/*
 * Models a clause made of four children: a keyword, a left punctuator, an argument expression and
 * a right punctuator. It supplies validated construction, slot access, copying, serialization and
 * a builder for that node. The validating constructors reject any null child before fields are
 * set. The serializer bypasses that check through the filler constructor and reads children back
 * in the order it writes them. Copy and the Builder can change only Argument, reusing the keyword
 * and both punctuators from the original node; Replace passes all four children through the
 * replacer context.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// AstType and Builder.TypeId both return SqlConstants.RepeatableClause, which keeps the node
    /// and its builder on one type id.
    /// </summary>
    public class SqlRepeatableClause : SqlCompound
    {
        #region Children

        /// <summary>
        /// Repeatable child (SqlKeyword node)
        /// </summary>
        public readonly SqlKeyword Repeatable;

        /// <summary>
        /// Lpar child (SqlPunctuator node)
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Argument child (SqlExpr node)
        /// </summary>
        public readonly SqlExpr Argument;

        /// <summary>
        /// Rpar child (SqlPunctuator node)
        /// </summary>
        public readonly SqlPunctuator Rpar;
        #endregion

        /// <summary>
        /// Node's name (RepeatableClause)
        /// </summary>
        public const string NodeName = "RepeatableClause";
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// MemberValidation runs in the initializer before any field is set. It throws on a null
        /// child or returns true, so repeatable always reaches the chained constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRepeatableClause(SqlKeyword repeatable, SqlPunctuator lpar, SqlExpr argument, SqlPunctuator rpar) : this(MemberValidation(repeatable, lpar, argument, rpar)? repeatable: null, lpar, argument, rpar, 0)
        {
        }
        /// <summary>
        /// Children are checked in the order Repeatable, Lpar, Argument, Rpar, and only the first
        /// null one is reported. For example, with Lpar and Rpar both null, the exception names
        /// "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword repeatable, SqlPunctuator lpar, SqlExpr argument, SqlPunctuator rpar)
        {
            string nullMember = repeatable == null? "Repeatable": lpar == null? "Lpar": argument == null? "Argument": rpar == null? "Rpar": null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlRepeatableClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the fields without null checks. The ignored int parameter separates this
        /// signature from the validating one, and the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRepeatableClause(SqlKeyword repeatable, SqlPunctuator lpar, SqlExpr argument, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Repeatable = repeatable;
            this.Lpar = lpar;
            this.Argument = argument;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Same validation as the four-argument constructor, then chains to the constructor that
        /// hands locationInfo to the base with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRepeatableClause(SqlKeyword repeatable, SqlPunctuator lpar, SqlExpr argument, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(repeatable, lpar, argument, rpar)? repeatable: null, lpar, argument, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlRepeatableClause(ref LocationInfo locationInfo, SqlKeyword repeatable, SqlPunctuator lpar, SqlExpr argument, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Repeatable = repeatable;
            this.Lpar = lpar;
            this.Argument = argument;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Assigns no child, so all four fields stay null and the caller supplies the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRepeatableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Text-based error-node constructor used by NodeFactory; every child field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRepeatableClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes isError as true to the base, so the node is marked as an error and has no
        /// children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRepeatableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Built from a single PlainAtom through the base; no child field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRepeatableClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.RepeatableClause;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 map to Repeatable, Lpar, Argument and Rpar in declaration order. Any
            // other index throws, which matches SlotCount returning 4.
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Repeatable);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.Argument);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRepeatableClause, Builder> Factory
        {
            get
            {
                // The NodeFactory is created only while the field is null and is then reused.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null argument keeps the current expression, so Copy cannot clear Argument. The keyword
        /// and both punctuators are always reused, and the new node is registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRepeatableClause Copy(SqlExpr argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlRepeatableClause copy = SqlEmit.Instance.CreateRepeatableClause(this.Repeatable, this.Lpar, argument ?? this.Argument, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs ctx.Apply over all four children, the punctuators included, before creating the
            // replacement node.
            return SqlEmit.Instance.CreateRepeatableClause(ctx.Apply<SqlKeyword>(this.Repeatable), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlExpr>(this.Argument), ctx.Apply<SqlPunctuator>(this.Rpar));
        }
        /// <summary>
        /// Error nodes come from the location-only and text constructors; builders wrap the given
        /// node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRepeatableClause, Builder>
        {
            protected override SqlRepeatableClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRepeatableClause(ref location);
            }
            protected override SqlRepeatableClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRepeatableClause(text);
            }
            public override Builder CreateBuilder(SqlRepeatableClause node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported for composition as an ISerializerDelegate. Key returns the uniqueKey constant
        /// declared at the end of the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlRepeatableClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SqlRepeatableClause node, SerializerContext ctx)
            {
                // Writes the children in slot order. CreateObject reads them back in exactly this
                // order, so the two methods must change together.
                ctx.Write(node.Repeatable);
                ctx.Write(node.Lpar);
                ctx.Write(node.Argument);
                ctx.Write(node.Rpar);
            }
            protected override SqlRepeatableClause CreateObject(SerializerContext ctx)
            {
                // Reconstructs through the filler constructor, so null children read from the
                // stream are not rejected here.
                return new SqlRepeatableClause((SqlKeyword)((object)ctx.Read()), (SqlPunctuator)((object)ctx.Read()), (SqlExpr)((object)ctx.Read()), (SqlPunctuator)((object)ctx.Read()), 0);
            }
        }
        /// <summary>
        /// Argument is the only editable part; the keyword and punctuators are reused from the
        /// origin when one exists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRepeatableClause>
        {
            /// <summary>
            /// Set either directly with a node through SetValue or with a nested builder through
            /// SetBuilder. Both calls pass this builder along with the value.
            /// </summary>
            Member<SqlExpr> argument;
            public Builder(SqlRepeatableClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Preloads the origin's argument so that building an unmodified builder copies
                    // the same expression.
                    this.argument.Value = origin.Argument;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SqlConstants.RepeatableClause;
                }
            }
            public SqlExpr Argument
            {
                get
                {
                    return this.argument.Value;
                }
                set
                {
                    // Null is rejected here with an ArgumentNullException, so the node value can
                    // only be replaced, never cleared through this property.
                    this.argument.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Argument value can't be null."), this);
                }
            }
            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Delegates to the base GetBuilder on the argument field, with the factory
                // choosing which builder type to return for it.
                return this.GetBuilder(factory, ref this.argument);
            }
            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // Attaches a nested builder to the argument field instead of a finished node; the
                // TNode constraint keeps it limited to SqlExpr results.
                this.argument.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetArgumentSlot()
            {
                // The lambda returns the argument field by reference, so the proxy works on this
                // builder's own field.
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.argument);
            }
            protected override SqlRepeatableClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Reads the argument through GetValue rather than Value, then copies the
                    // origin with it, keeping the origin's keyword and punctuators.
                    return Origin.Copy(this.argument.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, only the argument and the builder's comments go to
                        // SqlEmit.
                        return SqlEmit.Instance.RepeatableClause(this.argument.GetValue(), this.Comments);
                    }
                    catch(ArgumentNullException e)
                    {
                        // An ArgumentNullException raised while creating the node is rethrown in
                        // the form produced by GetMissingMemberException.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486368299L;
    }
}
