/*
 * Represents an SQL literal used as an expression: a node with one Literal child whose text is
 * read, unquoted, evaluated and reported. GetLiteral strips one pair of enclosing single quotes
 * unless Raw is requested, and Accept, GetUnquotedLiteral and GetRawLiteral build on it.
 * GetGrammarElement counts only NULL and UNKNOWN literals. The internal constructors validate and
 * the protected ones only store. Copy goes through the virtual CopyLiteralExpr, so subclasses such
 * as SqlIntervalLiteral keep their own type. The nested Builder either copies an origin or emits a
 * new node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    [Category("Functions & Expressions")]
    public class SqlLiteralExpr : SqlExpr, ISqlLiteral, IDynamicGrammarElement, ILiteralOperand, ISqlExpressionWithValue
    {
        /// <summary>
        /// Gives the visitor the unquoted text from GetLiteral(), so the literal 'abc' arrives as
        /// abc.
        /// </summary>
        public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(IValueExpressionVisitor visitor) =>
            visitor.Literal(GetLiteral(), false);

        /// <summary>
        /// Member for the <see cref="Literal"/> property.
        /// </summary>
        public readonly SqlLiteral Literal;

        /// <summary>
        /// Marks literals as atomic when precedence is compared.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.Atomic;

        /// <summary>
        /// The set ignores case, so null and Unknown also match; each instance gets its own set.
        /// </summary>
        private HashSet<string> grammarElementsToBeCounted = new(StringComparer.OrdinalIgnoreCase)
        {
            "NULL",
            "UNKNOWN",
        };

        /// <summary>
        /// Returns the text in upper case when it is NULL or UNKNOWN in any case; for example, null
        /// gives NULL. Any other literal, such as 42 or 'x', gives the IGNORE_GRAMMAR_ELEMENT
        /// marker. The elements context is not used.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            var text = Literal.Text;

            if (grammarElementsToBeCounted.Contains(text))
            {
                return text.ToUpperInvariant();
            }

            return "IGNORE_GRAMMAR_ELEMENT";
        }

        /// <summary>
        /// Gets the value of this literal.
        /// </summary>
        public string GetValue()
        {
            return Literal.Text;
        }

        /// <summary>
        /// Gets the literal value of this literal, the format of the string can change depending on the format
        /// </summary>
        /// <param name="format">The format of the string returned.</param>
        /// <returns>The literal string.</returns>
        public string GetLiteral(LiteralFormat format = LiteralFormat.Unquoted)
        {
            // Raw returns the text with its delimiters; every other format falls through to
            // unquoting.
            if (format == LiteralFormat.Raw)
            {
                return Literal.Text;
            }

            var text = Literal.Text;

            // Strips only one outer pair of single quotes, and only when the text has at least two
            // characters. 'ab' gives ab, '' gives an empty string, a lone ' is left as is, and
            // inner doubled quotes are not unescaped, so 'it''s' gives it''s.
            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
            {
                return text.Substring(1, text.Length - 2);
            }
            return text;
        }
        /// <summary>
        /// Returns an unresolvable result when no literal is set, as on error nodes. Otherwise the
        /// raw text, quotes included, goes to the context's FromLiteral.
        /// </summary>
        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            if (Literal == null)
            {
                return context.Unresolvable();
            }
            return context.FromLiteral(Literal.Text);
        }
        /// <summary>
        /// Gets the literal value of this literal, without its delimiters (quotes or brackets).
        /// </summary>
        /// <returns>The literal string.</returns>
        public string GetUnquotedLiteral()
        {
            return this.GetLiteral(LiteralFormat.Unquoted);
        }

        /// <summary>
        /// Gets the literal value of this literal with its delimiters (quotes or brackets).
        /// </summary>
        /// <returns>The literal string.</returns>
        public string GetRawLiteral()
        {
            return this.GetLiteral(LiteralFormat.Raw);
        }

        /// <summary>
        /// Validates the literal inside the initializer before anything is stored; MemberValidation
        /// throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLiteralExpr(
              SqlLiteral literal
            ) : this(
            MemberValidation(literal) ? literal : null,
            0)
        {
        }

        /// <summary>
        /// Stores the literal without a check; the int only separates this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLiteralExpr(
              SqlLiteral literal
            , int __filler
            ) : base(0)
        {
            this.Literal = literal;
        }

        /// <summary>
        /// Throws ArgumentNullException naming Literal when it is null, and otherwise returns true
        /// so it can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private static bool MemberValidation(
              SqlLiteral literal
            )
        {
            var paramName =
                  literal is null ? nameof(Literal) :
                  default;
            if (paramName != default)
            {
                throw new ArgumentNullException(paramName, $"{nameof(SqlLiteralExpr)} must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal SqlLiteralExpr(
              SqlLiteral literal
            , ref LocationInfo locationInfo) : this(
              ref locationInfo,
              MemberValidation(literal) ? literal : null
            )
        {
        }

        /// <summary>
        /// Location-aware store. It passes false where the error constructors below pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLiteralExpr(
              ref LocationInfo locationInfo
            , SqlLiteral literal
            ) : base(ref locationInfo, false)
        {
            this.Literal = literal;
        }

        /// <summary>
        /// Error-style nodes: Literal stays null in each of these constructors, which is the case
        /// Eval reports as unresolvable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLiteralExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlLiteralExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlLiteralExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLiteralExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.LiteralExpr;

        /// <summary>
        /// One child only, so any index other than 0 throws, matching SlotCount 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Literal);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Node name for serialized representation.
        /// </summary>
        public const string NodeName = "LiteralExpr";

        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlLiteralExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tie serialized data to this node type.
        /// </summary>
        const long uniqueKey = 639276723486001105L;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<SqlLiteralExpr, Builder>
        {
            protected override SqlLiteralExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLiteralExpr(ref location);
            }

            protected override SqlLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLiteralExpr(text);
            }

            public override Builder CreateBuilder(SqlLiteralExpr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for MEF discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLiteralExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlLiteralExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Literal);
            }

            /// <summary>
            /// Reads the single child and uses the filler constructor, so deserialization skips
            /// MemberValidation.
            /// </summary>
            protected override SqlLiteralExpr CreateObject(SerializerContext ctx)
            {
                return new SqlLiteralExpr(
                      (SqlLiteral)ctx.Read() /*Literal*/
                    , 0);
            }
        }

        #region Copy
        /// <summary>
        /// Virtual hook behind Copy, which subclasses override to return their own type. This
        /// version keeps the current literal when the argument is null, emits a new node and
        /// records it with the tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            var newLiteralExpr = SqlEmit.Instance.CreateLiteralExpr(
                literal is null ? Literal : literal
                );
            TrackCopy(newLiteralExpr, trackerTokenSource);
            return newLiteralExpr;
        }

        /// <summary>
        /// Not virtual, but it dispatches through CopyLiteralExpr, so copying an SqlIntervalLiteral
        /// yields an SqlIntervalLiteral.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLiteralExpr Copy(
              SqlLiteral literal = null
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            return CopyLiteralExpr(literal, trackerTokenSource);
        }

        /// <summary>
        /// Rebuilds the node with the literal passed through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateLiteralExpr(
                  ctx.Apply(this.Literal)
                );
        }

        #endregion

        /// <summary>
        /// Node builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLiteralExpr>
        {
            /// <summary>
            /// Seeds the literal from the origin when there is one.
            /// </summary>
            public Builder(SqlLiteralExpr origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    literal = origin.Literal;
                }
            }

            public override int TypeId => SqlConstants.LiteralExpr;

            SqlLiteral literal;

            public SqlLiteral Literal
            {
                get => literal;
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // literal makes Copy keep the origin's literal.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(Literal)} value can't be null.");
                    }

                    literal = value;
                    SetModified();
                }
            }

            protected override SqlLiteralExpr BuildImpl()
            {
                // Origin.Copy goes through the virtual hook, so a builder seeded from a subclass
                // node returns that subclass.
                if (Origin is not null)
                {
                    return Origin.Copy(
                          this.literal
                        , CopyTrackerToken
                        );
                }

                // An ArgumentNullException raised while emitting, such as from a missing literal,
                // becomes the builder's missing-member exception.
                try
                {
                    return SqlEmit.Instance.LiteralExpr(
                          literal: literal
                        );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
