using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using CoreAst = Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Class representing a <c>SqlDefaultExprBehavior</c>.
    /// </summary>
    public class SqlDefaultExprBehavior : SqlJsonTableBehaviorStart
    {
        /// <summary>
        /// The key used as an identifier of the node name in the serializer.
        /// </summary>
#pragma warning disable CS8981
        [SuppressMessage("UnitTest", "VSTEST_CODE_SMELLS")]
        public const string NodeName = "DefaultExprBehavior";
#pragma warning restore CS8981

        #region Members

        /// <summary>
        /// <para>
        /// Represents the member in the grammar that corresponds to the following definition:
        ///<code>
        /// 'DEFAULT' </code>
        /// </para>
        /// </summary>
        public readonly SqlKeyword Default;

        /// <summary>
        /// <para>
        /// Represents the member in the grammar that corresponds to the following definition:
        ///<code>
        /// value_expression </code>
        /// </para>
        /// </summary>
        public readonly SqlExpr ValueExpression;

        #endregion

        #region Constructors

#pragma warning disable CS8618
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="default">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'DEFAULT' </code>
        /// </para>
        /// </param>
        /// <param name="valueExpression">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// value_expression </code>
        /// </para>
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlDefaultExprBehavior(
            SqlKeyword @default,
            SqlExpr valueExpression)
            : this(@default: MemberValidation(@default, valueExpression) ? @default : default, valueExpression, 0)
        {
        }
#pragma warning restore CS8618

        /// <summary>
        /// Runs before the fields are assigned; the null checks happen in member order, so when
        /// both are null the error names Default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @default, SqlExpr valueExpression)
        {
            // Both members are required, unlike the optional ARRAY in SqlWithoutArray.
            string missingMemberName = 
                @default == null ? "Default":
                valueExpression == null ? "ValueExpression":
                null;

            if (missingMemberName != null)
            {
                // The member name is the parameter name of the exception, which builders turn into
                // a missing-member error.
                throw new ArgumentNullException(missingMemberName, $"{nameof(SqlDefaultExprBehavior)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// <remarks>Filler param is not used, but it is an easy way to create an specific initializer.</remarks>
        /// </summary>
        /// <param name="default">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'DEFAULT' </code>
        /// </para>
        /// </param>
        /// <param name="valueExpression">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// value_expression </code>
        /// </para>
        /// </param>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SqlDefaultExprBehavior(SqlKeyword @default, SqlExpr valueExpression, int __filler)
            : base(0)
        {
            // The filler constructor does no null check; deserialization relies on it to rebuild
            // whatever was read.
            this.Default = @default;
            this.ValueExpression = valueExpression;
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="default">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'DEFAULT' </code>
        /// </para>
        /// </param>
        /// <param name="valueExpression">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// value_expression </code>
        /// </para>
        /// </param>
        /// <param name="locationInfo">The node location.</param>
        [ExcludeFromCodeCoverage]
        internal SqlDefaultExprBehavior(SqlKeyword @default, SqlExpr valueExpression, ref LocationInfo locationInfo)
            : this(locationInfo: ref locationInfo, @default: MemberValidation(@default, valueExpression) ? @default : default, valueExpression)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="locationInfo">The node location.</param>
        /// <param name="default">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'DEFAULT' </code>
        /// </para>
        /// </param>
        /// <param name="valueExpression">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// value_expression </code>
        /// </para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDefaultExprBehavior(ref LocationInfo locationInfo,
            SqlKeyword @default,
            SqlExpr valueExpression)
            : base(ref locationInfo, false)
        {
            this.Default = @default;
            this.ValueExpression = valueExpression;
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class.
        /// </summary>
        /// <param name="locationInfo">The current node location.</param>
        /// <param name="isError">Flag of the node creation status.</param>
        [ExcludeFromCodeCoverage]
        protected SqlDefaultExprBehavior(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="text">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlDefaultExprBehavior(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="locationInfo">The error node location.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlDefaultExprBehavior(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an unknown text.
        /// </summary>
        /// <param name="node">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlDefaultExprBehavior(PlainAtom node)
            : base(node)
        {
        }

        #endregion


        #region Properties Overrides

        /// <summary>
        /// Gets the CoreAst.SqlNode.AstType of this <c>SqlNode</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must equal Builder.TypeId so a node and its builder report the same type.
                return SqlConstants.DefaultExprBehavior;
            }
        }


#pragma warning disable CS8600, CS8602, CS8603
        /// <summary>
        /// Fills the provided slot with the member indicated by its index.
        /// </summary>
        /// <param name="index">Number of the member to fill inside slot.</param>
        /// <param name="slot">The slot to fill.</param>
        /// <returns>An integer that indicate the valid arguments in the slot.</returns>
#pragma warning restore CS8600, CS8602, CS8603
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order DEFAULT then the expression matches the serializer and Replace;
            // reordering any of them alone breaks traversal or reading.
            if (index == 0) { return slot.Fill(this.Default); }
            if (index == 1) { return slot.Fill(this.ValueExpression); }
            // Only indexes 0 and 1 exist, as SlotCount reports.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of children the node has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        #endregion

#region Factory
        /// <summary>
        /// Returns a AST node factory for <c>SqlDefaultExprBehavior</c> trees.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDefaultExprBehavior, Builder> Factory
        {
            get
            {
                // Lazy, unlocked initialization; a race only creates a second identical factory.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDefaultExprBehavior, Builder>
        {
            /// <summary>
            /// Creates an error node that cannot be parsed.
            /// </summary>
            /// <param name="location">The node location.</param>
            /// <returns>An error node.</returns>
            protected override SqlDefaultExprBehavior CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes carry neither DEFAULT nor the expression.
                return new SqlDefaultExprBehavior(ref location);
            }

            /// <summary>
            /// Creates an error node that cannot be parsed.
            /// </summary>
            /// <param name="text">The text contained by the error node.</param>
            /// <returns>An error node.</returns>
            protected override SqlDefaultExprBehavior CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SqlDefaultExprBehavior(text);
            }
#pragma warning disable CS8604
            /// <summary>
            /// Create a builder for the SqlNode node.
            /// </summary>
            /// <param name="node">The origin node.</param>
            /// <returns>A builder instace.</returns>
            public override Builder CreateBuilder(SqlDefaultExprBehavior node)
            {
                return new Builder(node);
            }
#pragma warning restore CS8604
        }

        /// <summary>
        /// A factory for serializer nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<SqlDefaultExprBehavior>
        {
            /// <summary>
            /// Gets the key used in the class linked with this serializer, it will be used by the contex to get a 
            /// factory linked with this class.
            /// </summary>
            public override long Key
            {
                // The serialization context finds this serializer by this key, so changing it
                // orphans stored data.
                get { return uniqueKey; }
            }

            /// <summary>
            /// Method responsable to descompose the object into its elemental parts
            /// and store them into the serializer.
            /// </summary>
            /// <param name="node">The object that must be serialized.</param>
            /// <param name="ctx">The serialization context</param>
            protected override void WriteChildren(SqlDefaultExprBehavior node, SerializerContext ctx)
            {
                // Two plain writes, read back in the same order by CreateObject.
                ctx.Write(node.Default);  
                ctx.Write(node.ValueExpression);  
            }

            /// <summary>
            /// Method responsable for deserialize the object from the serializer context.
            /// </summary>
            /// <param name="ctx">The deserializer context, which has methods to extract the data.</param>
            /// <returns>The deserialized object.</returns>
            /// <exception cref="System.NullReferenceException">
            /// If one of the required node members is null.
            /// </exception>
            protected override SqlDefaultExprBehavior CreateObject(SerializerContext ctx)
            {
                var member0 = ((SqlKeyword)ctx.Read());
                var member1 = ((SqlExpr)ctx.Read());
                // Goes through the unvalidated constructor, so a null read is stored as it is
                // rather than rejected here.
                return new SqlDefaultExprBehavior(member0, member1, 0);
            }
        }

#pragma warning disable CS8618
        /// <summary>
        /// Class representing a <c>SqlDefaultExprBehavior</c> that allows to mutate it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<SqlDefaultExprBehavior>
        {
            /// <summary>
            /// Holds either a node value or a child builder, so the expression can be edited in
            /// place before Build.
            /// </summary>
            BaseBuilder.Member<SqlExpr> valueExpression;

            /// <summary>
            /// Initializes a new instance of the <c>SqlNode.Builder</c> class,
            /// allowing origin to initialize it's properties. 
            /// </summary>
            /// <param name="origin">Origin node to access its properties.</param>
            public Builder(SqlDefaultExprBehavior origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the expression is copied from the origin; the DEFAULT keyword is not
                    // editable and comes back from the origin during Build.
                    valueExpression.Value = origin.ValueExpression;
                }
            }
            
            /// <summary>
            /// Gets the type of the Node, it must be one of the <c>SqlConstants</c>.
            /// If the type does not enter in <c>SqlConstants</c> the client must 
            /// overwrite <c>AstType</c> property.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.DefaultExprBehavior;
                }
            }


            /// <summary>
            /// Gets or sets values of <c>valueExpression</c>.            
            /// </summary>
            public SqlExpr ValueExpression
            {
                get { return valueExpression.Value; }
                set
                {
                    // Null is rejected at once because the expression is required; leaving it
                    // unset is instead reported at Build.
                    valueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValueExpression value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets the builder of the SqlExpr node.
            /// </summary>
            /// <typeparam name="TNode"><c>SqlExpr</c> node type.</typeparam>
            /// <typeparam name="TBuilder">Builder type.</typeparam>
            /// <param name="factory">A factory to create the contained node builder.</param>
            /// <returns>An instance of Builder of this node type.</returns>
            public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(CoreAst.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, CoreAst.IAstBuilder<TNode>
            {
                // Hands out a child builder bound to this member, so edits made through it show up
                // in GetValue at Build.
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref valueExpression);
            }

            /// <summary>
            /// Sets a specific builder as child node of this builder.
            /// </summary>
            /// <typeparam name="TNode">Type of <c>SqlExpr</c></typeparam>
            /// <param name="builder">Builder instance, it can be a builder created with any factory or a specific one.</param>
            public void SetValueExpressionBuilder<TNode>(CoreAst.IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                // Replaces any value already held with a child builder.
                valueExpression.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates a slot related to the specific node with a referencial to the
            /// owner node builder.
            /// </summary>
            /// <returns>A slot instance, which can be used to access to the member data.</returns>
            public CoreAst.MemberProxy<SqlExpr> GetValueExpressionSlot()
            {
                // The proxy reaches the field by ref, so writes through it go to this builder's
                // member and not to a copy of the struct.
                return CreateMemberProxy<Builder, SqlExpr>(this,
                    (builder) => ref builder.valueExpression);
            }
            
            /// <summary>
            /// Creates the node that corresponds to the actual state of the builder.
            /// </summary>
            /// <returns>The built node.</returns>
            protected override SqlDefaultExprBehavior BuildImpl()
            {
                if (Origin != null)
                {
                    // A null from GetValue keeps the origin's expression, because Copy falls back
                    // to this.ValueExpression.
                    return Origin.Copy(valueExpression.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin an unset expression reaches node creation as null; that
                    // ArgumentNullException is caught below.
                    return SqlEmit.Instance.DefaultExprBehavior(
                        valueExpression.GetValue(), Comments);
                }
                catch(ArgumentNullException e)
                {
                    // Turns the null-argument failure into the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
#pragma warning restore CS8618
#endregion

        /// <summary>
        /// Must not collide with any other exported serializer's key.
        /// </summary>
        private const long uniqueKey = 639276723485963665L;

        
        /// <summary>
        /// <para>
        /// Returns a new <c>DefaultExprBehavior</c>, which is similar to this node
        /// but with the corresponding properties changed.
        /// </para>
        /// </summary>
        /// <returns><para>
        /// Returns a new <c>DefaultExprBehavior</c>, which is similar to this node
        /// but with the corresponding properties changed.
        /// </para></returns>
        [ExcludeFromCodeCoverage]
        public SqlDefaultExprBehavior Copy(SqlExpr valueExpression = default, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy can only replace the expression, and passing null keeps the current one, so it
            // cannot clear a required member.
            SqlDefaultExprBehavior copyedNode = 
            SqlEmit.Instance.CreateDefaultExprBehavior(
                this.Default,
                valueExpression: valueExpression ?? this.ValueExpression);

            TrackCopy(copyedNode, trackerTokenSource);
            return copyedNode;
        }

#pragma warning disable CS8602
        /// <summary>
        /// Creates a mutable equivalent Node
        /// </summary>
        /// <returns>A mutable builder instace.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to both children in slot order.
            return SqlEmit.Instance.CreateDefaultExprBehavior(
                ctx.Apply(Default),
                ctx.Apply(ValueExpression));
        }

#pragma warning restore CS8602

    }
}
