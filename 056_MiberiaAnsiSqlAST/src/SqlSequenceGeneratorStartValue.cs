using System;

using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node holding the signed numeric start value of a sequence generator; its only child,
    /// StartValue, is required to be non-null on normal construction.
    /// </summary>
    public class SqlSequenceGeneratorStartValue : SqlCompound
    {
        #region Members

        public readonly SqlSignedNumericLiteral StartValue;

        #endregion

        #region AstNode Implementation

        public const string NodeName = "SequenceGeneratorStartValue";
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorStartValue(SqlSignedNumericLiteral startValue) : this(MemberValidation(startValue)? startValue : null, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSignedNumericLiteral startValue)
        {
            string arg = startValue == null? "StartValue" : null;
            if(arg != null) {
                throw new ArgumentNullException(arg, "SqlSequenceGeneratorStartValue must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartValue(SqlSignedNumericLiteral startValue, int __filler) : base(0) {
            StartValue = startValue;
        }
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorStartValue(SqlSignedNumericLiteral startValue, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startValue)? startValue : null) { }
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartValue(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlSignedNumericLiteral startValue) : base(ref locationInfo, false) {
            StartValue = startValue;
        }
        /// <summary>
        /// Error nodes leave StartValue null; callers handling parsed errors must check it before
        /// use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartValue(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorStartValue(Sequence text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorStartValue(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartValue(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.SequenceGeneratorStartValue; }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The single slot 0 is StartValue; any other index throws, matching SlotCount of 1.
            switch(index) {
                case 0 : return slot.Fill(StartValue);
                default : throw new ArgumentException("Index out of bounds");
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion

        /// <summary>
        /// Base class instance for creating SqlSequenceGeneratorStartValue nodes. This is provided
        /// as an alternative to using static methods of the same name on the node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSequenceGeneratorStartValue, Builder> Factory
		{
			// Lazy and unsynchronized, so concurrent first access may create more than one
			// factory; any of them behaves the same.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        /// <summary>
        /// Copies the node.
        /// </summary>
        /// <returns>
        /// The node copy.
        /// ---
        /// Note: If a replacer is given to the replacement context, the resulting 
        ///       value the replacer produced during a copy will be used instead.
        /// </returns>
        /// <param name="sign">Node to substitute the Sign child of the copy.</param>
        /// <param name="literal">Node to substitute the Literal child of the copy.</param>
        /// <param name="trackerTokenSource">Instance to receive a token generated during copy.</param>
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorStartValue Copy(Zenletia.Common.AST.Option<SqlSign>? sign = default(Zenletia.Common.AST.Option<SqlSign>?), SqlLiteral literal = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Sign and literal substitutions are passed on to the child's own Copy, which builds a
			// new StartValue; the tracker token source is given to both the child copy and this
			// node's copy.
			var result = SqlEmit.Instance. CreateSequenceGeneratorStartValue(StartValue.Copy(sign, literal, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
       /// <summary>
        /// Applies replacements to children nodes, without copying the node itself.
        /// </summary>
        /// <param name="ctx">Context that holds replacement information.</param>
        /// <returns>
        /// The copy or replacement resulting from the context.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
            return SqlEmit.Instance
                .CreateSequenceGeneratorStartValue(ctx.Apply(StartValue));
        } 
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<SqlSequenceGeneratorStartValue, Builder>
        {	
            protected override SqlSequenceGeneratorStartValue CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlSequenceGeneratorStartValue(ref location);
            }
            protected override SqlSequenceGeneratorStartValue CreateErrorNode(Sequence text)
            {
                return new SqlSequenceGeneratorStartValue(text);
            }
            public override Builder CreateBuilder(SqlSequenceGeneratorStartValue node)
            {
                return new Builder(node);
            }
        }
        #region AstNode Implementation

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
        internal class Serializer
        : Zenletia.Common.AST.Compound.CompoundSerializer<SqlSequenceGeneratorStartValue>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(SqlSequenceGeneratorStartValue node, SerializerContext ctx)
            {
                // Exactly one child is written, and CreateObject reads exactly one back; the two
                // must stay in step.
                ctx.Write(node.StartValue);
            }
            protected override SqlSequenceGeneratorStartValue CreateObject(SerializerContext ctx)
            {
                return new SqlSequenceGeneratorStartValue((SqlSignedNumericLiteral)(ctx.Read()), 0);
            }
        }

        #endregion 
        private static NodeFactory factory;
        /// <summary>
        /// Type key for serialized data; it must stay unique and unchanged for existing serialized
        /// trees to load.
        /// </summary>
        private const long uniqueKey = 639276723485261508L;
        /// <summary>
        /// Builder class for SqlSequenceGeneratorStartValue nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlSequenceGeneratorStartValue>
		{
			public Builder(SqlSequenceGeneratorStartValue origin = null) : base(origin)
			{
				if(origin != null) {
					// Only the existing child value is taken from the origin; unlike the
					// set-schema builder, BuildImpl does not copy from Origin.
					startValue.Value = origin.StartValue;
				}
			}
			/// <inheritdoc/>
			public override int TypeId
			{
				get { return SqlConstants.SequenceGeneratorStartValue; }
			}
			#region Properties
            /// <summary>
            /// StartValue for the StartValue child of the node.
            /// This value can't be null.
            /// </summary>
            public SqlSignedNumericLiteral StartValue
			{
				get { return startValue.Value; }
				set { startValue.SetValue(value == null ? throw new ArgumentNullException("value", "StartValue value can't be null.") : value, this); }
			}
			/// <summary>
			/// Gets the builder associated with the StartValue child of the node.
			/// If such a builder is not associated yet, a matching builder will be
			/// created from the given factory and the child node.
			/// </summary>
			/// <param name="factory">Builder factory for matching this child.</param>
			/// <typeparam name="TNode">Type of the child node.</typeparam>
			/// <typeparam name="TBuilder">Type of the child builder to create.</typeparam>
			/// <returns>The child builder.</returns>
            public TBuilder GetStartValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSignedNumericLiteral
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref startValue);
			}
			/// <summary>
			/// Sets the associated builder for the StartValue child of the node.
			/// The builder will be used to build the actual node object.
			/// </summary>
			/// <param name="builder">New StartValue child builder.</param>
			/// <typeparam name="TNode">Type of the builder node.</typeparam>
            public void SetStartValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlSignedNumericLiteral
			{
				startValue.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets a proxy instance for the StartValue child of the node.
			/// The proxy may contain a value or a builder instance for a future
			/// value to set.
			/// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlSignedNumericLiteral> GetStartValueSlot()
			{
				return CreateMemberProxy<Builder, SqlSignedNumericLiteral>(this, (ref Builder builder) => ref builder.startValue);
			}
			#endregion

			#region IAstBuilder Implementation
            protected override SqlSequenceGeneratorStartValue BuildImpl()
			{
                // The node is always built anew from the current StartValue, even when the builder
                // started from an origin, so no copy tracking happens here.
                try {
                    return SqlEmit.Instance
                        .SequenceGeneratorStartValue(startValue.GetValue());
                }
                catch(ArgumentNullException e) {
                    // An unset StartValue surfaces as ArgumentNullException and is reported as a
                    // missing member instead.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion

            #region Members
            private Zenletia.Common.AST.BaseBuilder.Member<SqlSignedNumericLiteral> startValue;
            #endregion
        }
    }
}
