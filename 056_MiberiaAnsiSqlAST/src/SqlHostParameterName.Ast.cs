/*
 * Models a host parameter reference as a tree node with two mandatory children: a colon punctuator
 * followed by an identifier expression. Validating constructors reject null children. The
 * constructors that take an int filler skip that check, and the nested serializer uses one of them
 * to rebuild a node from its stream. Children are visited by slot index, and the serializer writes
 * and reads them in that same order. Copy, Replace and the Builder all produce new nodes through
 * the SqlEmit instance, while name lookup and evaluation are passed to the identifier whenever it
 * is itself an ISqlName.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{

	/// <content>
	/// provides definitions for the <see cref="SqlHostParameterName"/>(<see cref="SqlConstants.HostParameterName"/>) class. It is part of the <link AnsiSqlGrammarAst.Ast.root, Ansi sql generated Ast></link>.
	/// </content>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class SqlHostParameterName : SqlExpr, ISqlBinding, INamedOperand, ISqlName
	{
		/// <summary>Name of the SqlHostParameterName node type.</summary>
		public const string NodeName = "HostParameterName";

		/// <summary>
		/// Backing field for the Factory property, which creates a NodeFactory on first access and
		/// returns that same instance afterwards.
		/// </summary>
		private static NodeFactory factory=null;

		/// <summary>
        /// Factory of current <see cref="SqlHostParameterName"/> node .
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlHostParameterName, SqlHostParameterName.Builder> Factory => factory ?? (factory = new NodeFactory());

		#region RuleAPI
		
		/// <summary>
		/// Slot 0 of the node. Every non-error constructor sets it, and Copy has no parameter for
		/// it, so copies always keep the existing colon.
		/// </summary>
		public readonly SqlPunctuator Colon;
		/// <summary>
		/// Slot 1 of the node. GetName, Eval and Names read it and only get a real name from it
		/// when it implements ISqlName.
		/// </summary>
		public readonly SqlExpr Identifier;

		#endregion # RuleAPI 

		#region Constructors

		/// <summary>
        /// Constructs a SqlHostParameterName ast node.
		/// </summary>
        /// <param name="colon">
        /// (SqlPunctuator) Cardinality: Mandatory
        /// </param>
        /// <param name="identifier">
        /// (SqlExpr) Cardinality: Mandatory
        /// </param>        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlHostParameterName(SqlPunctuator colon, SqlExpr identifier)
            : this(MemberValidation(colon, identifier) ? colon : null, identifier, 0)
		{
		}

        /// <summary>
        /// Returns true or throws, which lets the validating constructors call it inside their
        /// constructor initializer; the conditional there therefore always passes the colon
        /// argument through, and the check runs before any base constructor. Members are tested in
        /// declaration order, so when both are null the exception names "Colon".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator colon, SqlExpr identifier)
		{
            var nameOfMemberWithNullValue = colon is null ? "Colon"
                                         : identifier is null ? "Identifier"
                                         : null;
            if (nameOfMemberWithNullValue != null)
            {
                throw new ArgumentNullException(nameOfMemberWithNullValue, $"SqlHostParameterName must not contain null members.");
            }
			return true;
		}

		#region Low level constructors
        
        /// <summary>
        /// Assigns the children without any null check. The int argument only separates this
        /// overload from the validating one, and the serializer's CreateObject calls it with 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlHostParameterName(SqlPunctuator colon, SqlExpr identifier, int __filler)
            : base(0)
        {
            Colon = colon;
            Identifier = identifier;
        }
        
        /// <summary>
        /// Validating variant that also records a source location. It chains to the location
        /// constructor below, which passes false as the base error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlHostParameterName(SqlPunctuator colon, SqlExpr identifier, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(colon, identifier) ? colon : null, identifier)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlHostParameterName(ref LocationInfo locationInfo, SqlPunctuator colon, SqlExpr identifier)
            : base(ref locationInfo, false)
        {
            Colon = colon;
            Identifier = identifier;
        }
        
        /// <summary>
        /// The constructors from here on build error nodes and leave Colon and Identifier null.
        /// They take a location with an explicit flag, a raw text sequence, a location that is
        /// always flagged true, or a single atom.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlHostParameterName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

        /// <summary>
        /// NodeFactory.CreateErrorNode calls this when only raw text is available.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlHostParameterName(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        /// <summary>
        /// NodeFactory.CreateErrorNode calls this for a location; it passes true as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlHostParameterName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlHostParameterName(PlainAtom node)
			: base(node)
		{
		}

        #endregion
        #endregion

        #region ISql methods
		
        /// <summary>
        ///   Gets an integer value that uniquely identifies
        ///   the Ast type of the current node (SqlConstants.HostParameterName)
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.HostParameterName;

        /// <summary>
        /// Index 0 fills the slot with Colon and index 1 with Identifier; any other index throws
        /// ArgumentException. SlotCount below must stay at 2 and agree with this mapping.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            if (index == 0) return slot.Fill(this.Colon);
            if (index == 1) return slot.Fill(this.Identifier);
        	throw new ArgumentException("Index out of bounds");
		}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Serialization
		/// <summary>
		/// Serializes and deserializes <see cref="SqlHostParameterName"/> instances
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal partial class Serializer : CompoundSerializer<SqlHostParameterName>
		{
			/// <summary>
			/// Returned through Key to identify this serializer among the parts exported as
			/// ISerializerDelegate.
			/// </summary>
			const long uniqueKey = 639276723486287133L;

            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Colon first and Identifier second. CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlHostParameterName node, SerializerContext ctx)
			{
                ctx.Write(node.Colon);
                ctx.Write(node.Identifier);
            }
            /// <summary>
            /// Rebuilds through the unvalidated filler constructor, so a null child read from the
            /// context is stored as is instead of raising ArgumentNullException.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlHostParameterName CreateObject(SerializerContext ctx)
                => new SqlHostParameterName((SqlPunctuator)ctx.Read(),(SqlExpr)ctx.Read(), 0);
        }
		#endregion

		#region Factories

		#region NodeFactory
        /// <summary>
        /// Supplies the generic Factory base with error nodes and builders. Both CreateErrorNode
        /// overloads go through the error constructors, which leave the children null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlHostParameterName, SqlHostParameterName.Builder>
		{
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlHostParameterName CreateErrorNode(ref LocationInfo location)
			{
				return new SqlHostParameterName(ref location);
			}
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlHostParameterName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlHostParameterName(text);
			}
            /// <summary>
            /// Wraps an existing node as the builder's origin, so that BuildImpl derives its result
            /// through Copy.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlHostParameterName node)
				=> new Builder(node);
		}

		#endregion

        #region Copy
		/// <summary>
		/// Creates a copy of the current node 
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlHostParameterName Copy(SqlExpr identifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // Only the identifier can be replaced, and a null argument keeps the current one. For
            // example, Copy() gives a new node with both children unchanged, while Copy(x) keeps
            // Colon and uses x as Identifier.
            var copy = SqlEmit.Instance.CreateHostParameterName(this.Colon, identifier ?? this.Identifier);
            // Passes the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
		}
        #endregion

        #region Replace

        #region protected methods
        /// <summary>
        /// Applies the replacer context to each child in slot order, then builds a fresh node from
        /// the results through the SqlEmit instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateHostParameterName(ctx.Apply(this.Colon), ctx.Apply(this.Identifier));
        }
        #endregion

        #endregion

        #endregion

        #region ISqlName

        /// <summary>
        /// Reports unary precedence for this expression.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// Returns the identifier's name in the requested format. If the identifier does not
        /// implement ISqlName, the result is an empty string, never null.
        /// </summary>
        public string GetName(NameFormat format)
        {
            var name = this.Identifier as ISqlName;
            if (name is null)
            {
                return string.Empty;
            }
            return name.GetName(format);
        }

        /// <summary>
        /// Resolves the parameter through the evaluation context by its identifier. An identifier
        /// that is not an ISqlName yields context.Unresolvable() instead of an exception.
        /// </summary>
        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            var name = this.Identifier as ISqlName;
            if (name is null)
            {
                return context.Unresolvable();
            }
            return context.ResolveName(name);
        }

        /// <summary>
        /// Both shortcuts go through GetName, so they also return an empty string when the
        /// identifier carries no name.
        /// </summary>
        public string GetSimpleName() => GetName(NameFormat.Simple);

        public string GetQualifiedName() => GetName(NameFormat.Fullname);

        #endregion

        #region INamedAst

        /// <summary>
        /// Lazily yields exactly one entry, the name in NameFormat.Name. That entry is an empty
        /// string when the identifier is not an ISqlName.
        /// </summary>
        public IEnumerable<string> Names
        {
            get
            {
                yield return GetName(NameFormat.Name);
            }
        }

        #endregion
    }

	#region Builder

	/// <content>
	/// Provides a class definition for a <see cref="SqlHostParameterName.Builder" />.
	/// </content>
    public partial class SqlHostParameterName : SqlExpr, ISqlBinding, INamedOperand
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlHostParameterName>
        {
        
            /// <summary>
            /// Given an origin, preloads only the Identifier member from it. The builder holds no
            /// Colon member at all, so a colon can only come from the origin through Copy.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SqlHostParameterName origin=null)
            : base(origin)
            {
                if(origin is not null)
                {
                    identifier.Value = origin.Identifier;
                }
            }
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId { get => SqlConstants.HostParameterName; }
            private Member<SqlExpr> identifier;
            /// <summary>
            /// The setter throws ArgumentNullException naming Identifier when given null, so this
            /// member cannot be cleared once set.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SqlExpr Identifier { get => identifier.Value; set => identifier.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Identifier)} value can't be null."), this); }
            /// <summary>
            /// Returns a builder for the identifier child made by the given factory, using the base
            /// GetBuilder helper on the identifier member.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref identifier);
            /// <summary>
            /// Attaches a child builder for the identifier in place of a finished node.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr 
            => this.identifier.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the identifier member as a proxy; the static lambda returns a ref to the
            /// field, so the proxy reads and writes this builder's own storage.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetIdentifierSlot()
            => CreateMemberProxy(this, static builder => ref builder.identifier);
            /// <summary>
            /// With an origin, returns a copy that keeps the origin's Colon and takes the builder's
            /// current identifier. Without one, emits a new node from the identifier and the
            /// collected Comments alone.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlHostParameterName BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(identifier.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.HostParameterName(identifier.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts an ArgumentNullException raised while emitting into the base
                    // class's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }

    #endregion

}
