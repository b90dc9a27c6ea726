/*
 * Models a date/time value function as a syntax tree node with a required date/time default option
 * and an optional precision. The internal constructors null-check the option through
 * MemberValidation, then forward to protected constructors that assign the fields. The error
 * constructors leave both fields unset. GetSlot exposes the two children in a fixed order, and
 * Copy and Replace rebuild the node through SqlEmit. The nested Serializer writes and reads the
 * children in that same order. The Builder gathers plain values or child builders before it
 * produces a node.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public class SqlDateTimeValueFunction : SqlCompound, ISqlName
    {
        /// <summary>
        /// Required child. The validating constructors and the Builder setter reject null, and
        /// GetName reads further into it only when it is a SqlDateTimeValueOption.
        /// </summary>
        public readonly SqlDateTimeDefaultOption Alias;

        /// <summary>
        /// Optional child whose HasValue tells whether a precision was supplied. The Builder checks
        /// HasValue before copying it.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Precision;

        public const string NodeName = "DateTimeValueFunction";

        /// <summary>
        /// Created the first time Factory is read and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify the serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485558402L;

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null alias throws
        /// ArgumentNullException naming Alias before any field is assigned. The null! branch is
        /// never taken, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeValueFunction(SqlDateTimeDefaultOption @alias, Option<SqlDataTypeSize> precision) : this((MemberValidation(@alias) ? @alias : null!), precision, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlDateTimeDefaultOption @alias)
        {
            // Only Alias is checked. Precision is an Option and gets no null test here.
            string param_error = @alias is null ? nameof(Alias) : null;
            if (param_error is not null) throw new ArgumentNullException(param_error, "SqlDateTimeValueFunction must not contain null members.");
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeValueFunction(SqlDateTimeDefaultOption @alias, Option<SqlDataTypeSize> precision, int __filler) : base(0)
        {
            Alias = @alias;
            Precision = precision;
        }


        /// <summary>
        /// Runs the same validation as the two-argument constructor but forwards to the
        /// location-aware constructor, which passes false for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeValueFunction(SqlDateTimeDefaultOption @alias, Option<SqlDataTypeSize> precision, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(@alias) ? @alias : null!), precision)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeValueFunction(ref LocationInfo locationInfo, SqlDateTimeDefaultOption @alias, Option<SqlDataTypeSize> precision) : base(ref locationInfo, false)
        {
            Alias = @alias;
            Precision = precision;
        }

        /// <summary>
        /// This constructor and the text, location-only and PlainAtom constructors below leave
        /// Alias null and Precision at its default. Code that reads members of such nodes has to
        /// allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDateTimeValueFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeValueFunction(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeValueFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeValueFunction(PlainAtom node) : base(node)
        {
        }
        #endregion



        #region Members
        /// <summary>
        /// Yields exactly one element, an empty string, whatever the node contains.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> Names 
        { 
            get
            {
                yield return string.Empty;
            }
        }

        /// <summary>
        /// Pattern-matches Alias against SqlDateTimeValueOption and returns the text of that
        /// option's Alias.Kind through EnumValues.ToText. For any other option, or a null Alias on
        /// an error node, the match fails and an empty string is returned.
        /// </summary>
        public string GetName(NameFormat format)
        {
            if(this.Alias is not SqlDateTimeValueOption sqlDateTimeValueOption)
                return string.Empty;
            return EnumValues.ToText(sqlDateTimeValueOption.Alias.Kind);
        }

        #region IAst Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DateTimeValueFunction; }
        }
        #endregion


        #region Compound Members

        /// <summary>
        /// Slot 0 is Alias and slot 1 is Precision, and Precision fills its slot through its own
        /// Fill method. Any other index throws ArgumentException, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)  
        {
            switch (index)
            {
                case 0: return slot.Fill(Alias);
                case 1: return Precision.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            } 
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion


        #region Node Factories

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDateTimeValueFunction, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion


        #region Copy method

        /// <summary>
        /// An argument left null keeps the current member: a null alias falls back to Alias, so
        /// Copy cannot clear it. Precision is a nullable Option, so passing any Option wrapper
        /// replaces Precision, even one holding no value. The new node comes from SqlEmit and is
        /// linked to this one through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDateTimeValueFunction Copy(SqlDateTimeDefaultOption @alias = null, Option<SqlDataTypeSize>? precision = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateDateTimeValueFunction(@alias ?? Alias, precision.HasValue ? precision.Value : Precision);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion


        #region Replacer process

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context separately before SqlEmit builds the
            // new node, so Alias and Precision can be replaced independently.
            return SqlEmit.Instance.CreateDateTimeValueFunction(ctx.Apply(Alias), ctx.Apply(Precision));
        }

        #endregion

        #region Factory and Builder

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlDateTimeValueFunction, Builder>
        {
            /// <summary>
            /// Error nodes use the constructors that assign no members.
            /// </summary>
            protected override SqlDateTimeValueFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDateTimeValueFunction(ref location);
            }

            protected override SqlDateTimeValueFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDateTimeValueFunction(text);
            }

            public override Builder CreateBuilder(SqlDateTimeValueFunction node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Compound Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDateTimeValueFunction>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Alias before Precision. CreateObject reads them back in the same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlDateTimeValueFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Alias);
                node.Precision.Serialize(ctx);
            }

            protected override SqlDateTimeValueFunction CreateObject(SerializerContext ctx)
            {
                // Builds through the constructor that takes the filler argument, which assigns the
                // values read from the stream directly.
                return new SqlDateTimeValueFunction((SqlDateTimeDefaultOption)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDateTimeValueFunction>
        {
            /// <summary>
            /// Each Member holds either a direct value or a child builder. BuildImpl uses the child
            /// builder's result for precision when one is set.
            /// </summary>
            private Member<SqlDateTimeDefaultOption> alias;

            private Member<SqlDataTypeSize> precision;

            /// <summary>
            /// When started from an existing node, the builder copies Alias, and copies Precision
            /// only if HasValue is true; otherwise the precision member stays unset.
            /// </summary>
            public Builder(SqlDateTimeValueFunction origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    this.alias.Value = origin.Alias;
                    if (origin.Precision.HasValue)
                    {
                        this.precision.Value = origin.Precision.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.DateTimeValueFunction;

            public SqlDateTimeDefaultOption Alias 
            { 
                get { return alias.Value; }
                // The setter rejects null, so Alias can only be left unset by never assigning it.
                set { alias.SetValue(value ?? throw new ArgumentNullException("value", "Alias value can't be null."), this); }
            }

            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDateTimeDefaultOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref alias);
            }

            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDateTimeDefaultOption
            {
                alias.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDateTimeDefaultOption> GetAliasSlot()
            {              
                // The static ref-returning lambda locates the alias field on whatever builder the
                // proxy is handed. It captures nothing.
                return CreateMemberProxy(this, static builder => ref builder.alias);
            }

            public SqlDataTypeSize Precision 
            { 
                get { return precision.Value; }
                set { precision.SetValue(value, this); }
            }

            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref precision);
            }

            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            {
                precision.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataTypeSize> GetPrecisionSlot()
            {              
                return CreateMemberProxy(this, static builder => ref builder.precision);
            }

            /// <summary>
            /// With an Origin, a null from the alias member makes Copy fall back to the origin's
            /// Alias. Precision is taken from its child builder's Build result when a builder is
            /// set, otherwise from its stored value, and is wrapped with Option.New. Without an
            /// Origin, SqlEmit creates the node, and an ArgumentNullException is rethrown as the
            /// exception returned by GetMissingMemberException.
            /// </summary>
            protected override SqlDateTimeValueFunction BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return Origin.Copy(alias.GetValue(), (Option<SqlDataTypeSize>?)Option.New<SqlDataTypeSize>(((IBuilder<SqlDataTypeSize>)precision.Builder)?.Build() ?? precision.Value), this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.DateTimeValueFunction(alias.GetValue(), ((IBuilder<SqlDataTypeSize>)precision.Builder)?.Build() ?? precision.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion


        #endregion
    }
}
