/*
 * Defines an immutable syntax-tree node holding an optional keyword, an optional assignment
 * operator and a required expression; SfFileFormatClause holds it as the named-format side of its
 * choice. Construction, copying, replacement and serialization follow the same pattern as the
 * clause node. The internal constructors validate only the expression, the protected ones store
 * fields, and Serializer reads nodes back through the unchecked constructor. Unlike the clause
 * builder, this Builder keeps the expression in a member slot that can take either a direct value
 * or a nested builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfFileFormatName : SfCompound
    {
        /// <summary>
        /// Optional keyword in slot 0.
        /// </summary>
        public readonly Option<SfKeyword> FormatName;
        
        /// <summary>
        /// Optional assignment operator in slot 1, present or absent independently of FormatName.
        /// </summary>
        public readonly Option<SqlOperator> Assign;
        
        /// <summary>
        /// Required expression in slot 2, and the only member that MemberValidation checks.
        /// </summary>
        public readonly SqlExpr Literal;

        public const string NodeName = "FileFormatName";

        static NodeFactory factory = null;

        /// <summary>
        /// Throws ArgumentNullException naming Literal when the expression is null; the two
        /// optional members may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]        static bool MemberValidation(SqlExpr literal)
        {
            string parameterName =
                null != literal ? null : "Literal"
            ;
            
            if (parameterName != null)
                throw new ArgumentNullException(
                    parameterName,
                    $"{nameof(SfFileFormatName)} must not contain null members."
                );
            return true;
        }

        /// <summary>
        /// The check runs inside the chained call, so a null literal throws before any field is
        /// set; the default branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfFileFormatName(Option<SfKeyword> formatName, Option<SqlOperator> assign, SqlExpr literal) : this(MemberValidation(literal) ? formatName : default, assign, literal, 0) { }

        [ExcludeFromCodeCoverage]
        internal SfFileFormatName(Option<SfKeyword> formatName, Option<SqlOperator> assign, SqlExpr literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? formatName : default, assign, literal) { }

        /// <summary>
        /// Stores the fields without checks and is selected by the filler int; the serializer uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected SfFileFormatName(Option<SfKeyword> formatName, Option<SqlOperator> assign, SqlExpr literal, int __filler)
            : base (0)
        {
            FormatName = formatName;
            Assign = assign;
            Literal = literal;
        }

        [ExcludeFromCodeCoverage]        protected SfFileFormatName(
            ref LocationInfo locationInfo,
            Option<SfKeyword> formatName, Option<SqlOperator> assign, SqlExpr literal
        ) : base (ref locationInfo, false)
        {
            FormatName = formatName;
            Assign = assign;
            Literal = literal;
        }

        /// <summary>
        /// Error-node constructor; leaves all three children at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected SfFileFormatName(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]        protected internal SfFileFormatName(Sequence<PlainAtom> text) : base (text)
        {
        }
        [ExcludeFromCodeCoverage]        protected internal SfFileFormatName(ref LocationInfo locationInfo) : this(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]        protected SfFileFormatName(PlainAtom node) : base (node)
        {
        }

        [ExcludeFromCodeCoverage]        protected override int AstType { get { return SfConstants.FileFormatName; } }

        /// <summary>
        /// Positions 0 to 2 follow source order, and the optional members delegate filling to their
        /// wrapper. SlotCount must stay 3 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return FormatName.Fill(ref slot);

                case 1:
                    return Assign.Fill(ref slot);

                case 2:
                    return slot.Fill(Literal);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]        public static Factory<SfFileFormatName, Builder> Factory
        {
            // Created lazily and cached in the static field.
            get { return SfFileFormatName.factory ?? (SfFileFormatName.factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276724022651487;

        /// <summary>
        /// For each optional member, null keeps the current child, true inserts the standard token
        /// and false removes it. A null literal keeps the current expression, so Copy cannot clear
        /// it. For example, Copy(assign: false) yields the same keyword and literal without the
        /// operator.
        /// </summary>
        [ExcludeFromCodeCoverage]        public SfFileFormatName Copy(
            bool? 
                formatName = null,
            bool? 
                assign = null,
            SqlExpr 
                literal = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = SfEmit.Instance.CreateFileFormatName(
                formatName.HasValue ? formatName.Value ? (SfKeyword)Keyword.FormatName : Option.Empty : this.FormatName,
                assign.HasValue ? assign.Value ? (SqlOperator)global::Miberia.AnsiSql.AST.Operator.Assign : Option.Empty : this.Assign,
                literal ?? this.Literal
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and the order is preserved.
            return SfEmit.Instance.CreateFileFormatName(
                ctx.Apply<SfKeyword>(FormatName),
                ctx.Apply<SqlOperator>(Assign),
                ctx.Apply<SqlExpr>(Literal)
            );
        }

        [ExcludeFromCodeCoverage]        class NodeFactory : Factory<SfFileFormatName, Builder>
        {
            protected override SfFileFormatName CreateErrorNode(ref LocationInfo location)
            {
                return new SfFileFormatName(ref location);
            }
            
            protected override SfFileFormatName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfFileFormatName(text);
            }

            public override Builder CreateBuilder(SfFileFormatName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A serializer for the SfFileFormatName class.
        /// </summary>
        [ExcludeFromCodeCoverage]        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfFileFormatName>
        {
            public override long Key
            {
                get { return SfFileFormatName.uniqueKey; }
            }

            protected override void WriteChildren(SfFileFormatName node, SerializerContext ctx)
            {
                // The order here must match CreateObject: keyword option, operator option, then
                // expression.
                node.FormatName.Serialize(ctx);
                node.Assign.Serialize(ctx);
                ctx.Write(node.Literal);
            }

            protected override SfFileFormatName CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip the Literal check.
                return new SfFileFormatName(
                    Option<SfKeyword>.Read(ctx),
                    Option<SqlOperator>.Read(ctx),
                    (SqlExpr)ctx.Read()
                    , 0
                );
            }
        }

        /// <summary>
        /// A builder for the <see cref="SfFileFormatName"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]        public class Builder : CompoundBuilder<SfFileFormatName>
        {
            public Builder (SfFileFormatName origin = null)
                : base (origin)
            {
                // Optional members become true only when present in origin, and the origin's
                // expression is stored as the member's direct value.
                if (origin != null)
                {
                    if (origin.FormatName.HasValue)
                        formatName = origin.FormatName.HasValue;
                    if (origin.Assign.HasValue)
                        assign = origin.Assign.HasValue;
                    literal.Value = origin.Literal;
                }
            }

            public override int TypeId { get { return SfConstants.FileFormatName; } }

            /// <summary>
            /// {Option}
            /// </summary>
            public bool? FormatName
            {
                get { return formatName; }
                set { formatName = value; SetModified(); }
            }
            
            /// <summary>
            /// {Option}
            /// </summary>
            public bool? Assign
            {
                get { return assign; }
                set { assign = value; SetModified(); }
            }
            
            public SqlExpr Literal
            {
                get { return this.literal.Value; }
                set {
                    // Null is rejected even when an origin is set, unlike the clause builder's
                    // FormatOption.
                    this.literal.SetValue(value ??
                        throw new ArgumentNullException("value", "Literal value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the literal, created through the given factory and kept
            /// in the same literal member that otherwise holds a direct value.
            /// </summary>
            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref literal);
            /// <summary>
            /// Installs the given builder into the literal member.
            /// </summary>
            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => this.literal.SetBuilder(builder, this);
            /// <summary>
            /// Wraps a by-reference accessor to the literal member in a proxy bound to this
            /// builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetLiteralSlot()
                => CreateMemberProxy(this, (self) => ref self.literal);

            bool? formatName;
            bool? assign;
            /// <summary>
            /// Holds the expression either as a value or as a nested builder; BuildImpl reads it
            /// through GetValue.
            /// </summary>
            BaseBuilder.Member<SqlExpr> literal;

            /// <summary>
            /// With an origin, a null result from GetValue makes Copy keep the origin's expression.
            /// Without an origin, the emitter receives the literal, the two optional flags and the
            /// comments.
            /// </summary>
            protected override SfFileFormatName BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    bool? 
                        formatName = this.formatName;
                    bool? 
                        assign = this.assign;
                    SqlExpr 
                        literal = this.literal.GetValue();
                    return origin.Copy(
                        formatName, 
                        assign, 
                        literal, 
                        CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        var emitter = SfEmit.Instance;
                        SqlExpr 
                            literal = this.literal.GetValue();
                        return emitter.FileFormatName(
                            literal,
                            formatName,
                            assign,
                            Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        // Converts a null-argument failure, such as a missing literal, into the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
