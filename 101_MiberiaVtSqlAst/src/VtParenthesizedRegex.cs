/*
 * Represents a parenthesized group of regex elements in the syntax tree: an opening punctuator, a
 * sequence of inner expressions, a closing punctuator and an optional operator. Once constructed,
 * the node's members are read-only. Changes go through Copy, Replace or the nested Builder, and
 * each of these creates a new node through VtEmit. GetSlot exposes the four children to generic
 * traversal in a fixed order, and the Serializer writes and reads them in that same order.
 * NodeFactory supplies error nodes and builders to the shared factory machinery.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Miberia.Vt.Sql.Ast.VtConstants;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary><code>T-SQL { ... }</code>
    /// <para><code>T-SQL ( <paramref name="regex"/> <paramref name="rpar"/> <paramref name="operator"/>? )</code></para>
    /// </summary>
    public class VtParenthesizedRegex : SqlExpr, IVtAst
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "ParenthesizedRegex";

        /// <summary /> T-SQL "("
        public readonly SqlPunctuator Lpar;

        /// <summary /> 
        public readonly Sequence<SqlExpr> Regex;

        /// <summary /> T-SQL ")"
        public readonly SqlPunctuator Rpar;

        /// <summary />
        public readonly Option<VtRegexOperator> Operator;
        /// <inheritdoc/>
        protected override Precedence Precedence { get { return Precedence.RelationalAndTypeTesting; } }
        /// <summary />
        [ExcludeFromCodeCoverage]
        internal VtParenthesizedRegex(SqlPunctuator lpar, Sequence<SqlExpr> regex, SqlPunctuator rpar, Option<VtRegexOperator> @operator)
            : this(MemberValidation(lpar, regex, rpar) ? lpar : null, regex, rpar, @operator, 0)
        {
        }
        /// <summary>
        /// Checks the three required members in declaration order and throws for the first null
        /// one, naming it. Otherwise it returns true, which lets the internal constructors run the
        /// check in their initializer before the chained constructor stores anything. Operator is
        /// not checked, because an absent operator is an empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlExpr> regex, SqlPunctuator rpar)
        {
            string nullMember = null;
            if (lpar == null) nullMember = "Lpar";
            else if (regex == null) nullMember = "Regex";
            else if (rpar == null) nullMember = "Rpar";

            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "VtParenthesizedRegex must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the members with no location and no null checks. The unused int parameter only
        /// separates this overload from the validating one with the same first four parameters.
        /// Serializer.CreateObject calls it, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtParenthesizedRegex(SqlPunctuator lpar, Sequence<SqlExpr> regex, SqlPunctuator rpar, Option<VtRegexOperator> @operator, int __filler)
            : base(0)
        {
            // Reading the static field makes sure its initializer, which takes
            // VtLanguageServices.InitToken, has run before any instance of this node exists.
            _ = InitToken;
            this.Lpar = lpar;
            this.Regex = regex;
            this.Rpar = rpar;
            this.Operator = @operator;
        }
        /// <summary>
        /// Validating variant that also records the source location, passing the location by
        /// reference through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtParenthesizedRegex(SqlPunctuator lpar, Sequence<SqlExpr> regex, SqlPunctuator rpar, Option<VtRegexOperator> @operator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, regex, rpar) ? lpar : null, regex, rpar, @operator)
        {
        }    
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtParenthesizedRegex(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlExpr> regex, SqlPunctuator rpar, Option<VtRegexOperator> @operator)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.Regex = regex;
            this.Rpar = rpar;
            this.Operator = @operator;
        }
        /// <summary>
        /// Builds a node carrying only a location and the given error flag, with Lpar, Regex, Rpar
        /// and Operator left at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtParenthesizedRegex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node built from raw text atoms.
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected internal VtParenthesizedRegex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node with a location only: it passes isError true to the base and leaves every
        /// member at its default. NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtParenthesizedRegex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary />
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        protected VtParenthesizedRegex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return ParenthesizedRegex; }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order, 0 to 3, matching SlotCount. Index 1 lets the sequence
            // fill the slot itself, and index 3 lets the Option do so, which is how an absent
            // operator is handled. Any other index, such as 4, throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.Regex.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
                case 3: return this.Operator.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public static Factory<VtParenthesizedRegex, Builder> Factory
        {
            // Created on first access and cached in the static field, so later calls return the
            // same NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtParenthesizedRegex, Builder>
        {
            protected override VtParenthesizedRegex CreateErrorNode(ref LocationInfo location)
            {
                return new VtParenthesizedRegex(ref location);
            }
            protected override VtParenthesizedRegex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtParenthesizedRegex(text);
            }
            public override Builder CreateBuilder(VtParenthesizedRegex node)
            {
                return new Builder(node);
            }
        }
        static readonly Nil InitToken = VtLanguageServices.InitToken;
        static NodeFactory factory;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806")]
        public new VtParenthesizedRegex Copy(Sequence<SqlExpr> regex = null, RegexOperator? @operator = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lpar and Rpar are always carried over from this node. A null regex or a null
            // operator keeps the current value, so passing only an operator changes just the
            // operator. A supplied RegexOperator is cast to VtRegexOperator before VtEmit builds
            // the node.
            VtParenthesizedRegex result = VtEmit.Instance.CreateParenthesizedRegex(Lpar, regex ?? Regex, Rpar, @operator.HasValue ? (VtRegexOperator)@operator.Value : Operator);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order and rebuilds through
            // VtEmit, so a replacement anywhere below yields a new node while this one stays as it
            // is.
            return VtEmit.Instance.CreateParenthesizedRegex(ctx.Apply(Lpar), ctx.Apply(Regex), ctx.Apply(Rpar), ctx.Apply(this.Operator));
        }
        /// <summary />
        private const long uniqueKey = 639276723730672979L;
        #region Serialization
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtParenthesizedRegex>
        { 
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order. CreateObject reads from the context one value
            /// after another, so it must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(VtParenthesizedRegex node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Regex.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.Operator.Serialize(ctx);
            }
            protected override VtParenthesizedRegex CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the restored node takes the members
                // exactly as they were read.
                return new VtParenthesizedRegex((SqlPunctuator)ctx.Read(), Sequence<SqlExpr>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<VtRegexOperator>.Read(ctx), 0);
            }
        }
        #endregion
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return VtLanguageServices.Instance; } }
        #region Builder
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtParenthesizedRegex>
        {
			/// <summary>
			/// Pending inner sequence. Once regexBuilder has been created, its content takes
			/// precedence over this field in BuildImpl.
			/// </summary>
			Sequence<SqlExpr> regex;
			SequenceBuilder<SqlExpr> regexBuilder;
			RegexOperator? @operator;

			/// <inheritdoc/>
			public Builder(VtParenthesizedRegex origin = null)
				: base(origin) 
			{
				// Only the editable members are loaded from origin. Lpar and Rpar stay on the
				// origin and come back through Copy in BuildImpl. The operator is kept as its
				// RegexOperator kind, so it can be changed without building a VtRegexOperator.
				if(origin != null)
				{
					this.regex = origin.Regex;
					if(origin.Operator.HasValue)
					{
						this.@operator = (RegexOperator)origin.Operator.Value.Kind;
					}
				}
			}
					/// <inheritdoc/>
			public override int TypeId { get { return ParenthesizedRegex; } }
			/// <summary />
			public SequenceBuilder<SqlExpr> RegexBuilder
			{
				get
				{
					// Created lazily from the current regex. From then on, edits made through the
					// returned builder win over the regex field at build time.
					return regexBuilder ?? (regexBuilder =CreateSequenceBuilder(regex));
				}
			}

			/// <summary />
			public Sequence<SqlExpr> Regex 
			{
				get { return this.regex; }
				set 
				{
					this.regex = value;
					this.SetModified();
					// Dropping regexBuilder makes the assigned sequence authoritative. Without
					// this step, content from an earlier builder would override the new value in
					// BuildImpl.
					regexBuilder = null;
				}
			}

			/// <summary />
			public RegexOperator? Operator 
			{
				get { return this.@operator; }
				set 
				{
					this.@operator = value;
					this.SetModified();
				}
			}
					/// <inheritdoc/>
			protected override VtParenthesizedRegex BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, which keeps the origin's
				// punctuators and any member passed as null. Without an origin, VtEmit creates the
				// node from the regex, the operator and the comments. An ArgumentNullException
				// from that call is turned into the builder's missing-member exception.
				if (this.Origin != null) 
				{
						return this.Origin.Copy(regexBuilder?.Build() ?? this.regex, this.@operator, CopyTrackerToken);
				}
				else 
				{ 
				  	try 
					{ 
						return VtEmit.Instance.ParenthesizedRegex(regexBuilder?.Build() ?? this.regex, this.@operator, this.Comments);
					} 
					catch(ArgumentNullException e) 
					{ 
						throw this.GetMissingMemberException(e); 
					}
				}
			}

		}
        #endregion
    }
}
