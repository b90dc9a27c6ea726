/*
 * Represents a WITH SERDEPROPERTIES (...) clause as an immutable syntax-tree node with three
 * children: the WITH keyword, the SERDEPROPERTIES keyword and a parenthesized property list. The
 * regular constructors reject any null child and chain to protected constructors that store all
 * three. The error and parse-error constructors create placeholder nodes with no children. The
 * children are exposed through three ordered slots, are rewritten one by one in Replace, and are
 * written and read in the same fixed order by a MEF-exported serializer. Copy and the nested
 * Builder only expose the property list for change.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [Category("DDL Content"), GrammarElement("SERDE PROPERTIES")]
    public class SparkWithSerdeProperties : SparkCompound
    {
        /// <summary>
        /// Children in slot order 0, 1 and 2. The validating constructors reject null for each of
        /// them, while the error constructors that take no children leave all three null.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly SparkKeyword Serdeproperties;
        public readonly SqlParenthesizedExpr Properties;
        
        public const string NodeName = "WithSerdeProperties";
        #region Factory
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static Factory1113 factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<SparkWithSerdeProperties, Builder> Factory
        {
            get { return factory ?? (factory = new Factory1113()); }
        }
        #endregion

        #region Constructors
        #region Regular created nodes constructor

        /// <summary>
        /// One MemberValidation call checks all three arguments, so only the first argument is
        /// routed through the conditional. A null in any position throws before any constructor
        /// body runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkWithSerdeProperties(SqlKeyword with, SparkKeyword serdeproperties, SqlParenthesizedExpr properties)
            : this(MemberValidation(with, serdeproperties, properties) ? with : null, serdeproperties, properties, 0)
        {
        }

        /// <summary>
        /// Only the first null in the order With, Serdeproperties, Properties is reported. For
        /// example, with both keywords null and a list present, the exception names "With".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SparkKeyword serdeproperties, SqlParenthesizedExpr properties)
        {
            string nullMemberName = 
                with == null ? "With" : 
                serdeproperties == null ? "Serdeproperties" : 
                properties == null ? "Properties" : 
                null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "SparkWithSerdeProperties must not contain null members.");
            return true;
        }

        /// <summary>
        /// The body ignores the int parameter and does no null check. The serializer calls this
        /// constructor directly with the children it has read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkWithSerdeProperties(SqlKeyword with, SparkKeyword serdeproperties, SqlParenthesizedExpr properties, int __filler)
            : base(0)
        {
            this.With=with;
            this.Serdeproperties=serdeproperties;
            this.Properties=properties;
        }

        #endregion
        #region Error node constructors
        
        /// <summary>
        /// Applies the same three-way check as the regular constructor, then passes the location to
        /// the base with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkWithSerdeProperties(SqlKeyword with, SparkKeyword serdeproperties, SqlParenthesizedExpr properties, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, serdeproperties, properties) ? with : null, serdeproperties, properties)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkWithSerdeProperties(ref LocationInfo locationInfo, SqlKeyword with, SparkKeyword serdeproperties, SqlParenthesizedExpr properties)
            : base(ref locationInfo, false)
        {
            this.With=with;
            this.Serdeproperties=serdeproperties;
            this.Properties=properties;
        }
        
        /// <summary>
        /// Stores no children, so all three fields stay null, and the caller's isError flag is
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkWithSerdeProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion
        #region Parse error node constructors

        /// <summary>
        /// Hands the atom sequence to the base and leaves all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkWithSerdeProperties(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkWithSerdeProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkWithSerdeProperties(PlainAtom node):base(node)
        {
        }

        #endregion
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.WithSerdeProperties; }
        }

        /// <summary>
        /// Indices 0 to 2 follow the field order and match the SlotCount of 3; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(With);
                
                case 1:
                    return slot.Fill(Serdeproperties);
                
                case 2:
                    return slot.Fill(Properties);
                
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Factory node creation
        
        /// <summary>
        /// Both CreateErrorNode overloads map onto the parse-error constructors, and CreateBuilder
        /// seeds a Builder from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1113  : Factory<SparkWithSerdeProperties, Builder>{
            protected override SparkWithSerdeProperties CreateErrorNode(ref LocationInfo location)
            {
                return new SparkWithSerdeProperties(ref location);
            }

            protected override SparkWithSerdeProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkWithSerdeProperties(text);
            }

            public override Builder CreateBuilder(SparkWithSerdeProperties node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Creates a new SparkWithSerdeProperties node by replacing the Properties member with the value provided as
        /// an argument, copying the node location and replacement tracking information.
        /// </summary>
        /// <param name="properties">SqlParenthesizedExpr value to assign</param>
        /// <param name="trackerTokenSource">Source for a tracker token to be returned and added to the nodes copied </param>
        [ExcludeFromCodeCoverage]
        public SparkWithSerdeProperties Copy(SqlParenthesizedExpr properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current list, so calling Copy() with no arguments emits a
            // new node with the same three children. The two keywords are reused in every case.
            var resultNode=SparkEmit.Instance.CreateWithSerdeProperties(With, Serdeproperties, properties ?? Properties);
            TrackCopy(resultNode, trackerTokenSource);
            return resultNode;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer on its own, and a new node is emitted from
            // the three results.
            return SparkEmit.Instance.CreateWithSerdeProperties(ctx.Apply(With), ctx.Apply(Serdeproperties), ctx.Apply(Properties));
        }


        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SparkWithSerdeProperties>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order With, Serdeproperties, Properties is the order CreateObject reads
            /// and casts in, so changing one side requires changing the other.
            /// </summary>
            protected override void WriteChildren(SparkWithSerdeProperties node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Serdeproperties);
                ctx.Write(node.Properties);
            }

            protected override SparkWithSerdeProperties CreateObject(SerializerContext ctx)
            {
                // The casts take the values in the order they were written and go through the
                // unchecked constructor, skipping MemberValidation.
                return new SparkWithSerdeProperties((SqlKeyword)ctx.Read(),(SparkKeyword)ctx.Read(),(SqlParenthesizedExpr)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 618352107430612102L;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder <SparkWithSerdeProperties>
        {
            /// <summary>
            /// Only the property list is seeded from the origin, because the keywords are not
            /// builder members.
            /// </summary>
            public Builder(SparkWithSerdeProperties origin = null):base(origin)
            {
                if(origin != null)
                {
                    properties.Value = origin.Properties;
                }
            }
            
            #region Properties
            public override int TypeId { get { return SparkConstants.WithSerdeProperties; } }

            private Member<SqlParenthesizedExpr> properties;
            public SqlParenthesizedExpr Properties
            {
                get { return properties.Value; }
                // The throw expression rejects null before SetValue is called, so an explicit null
                // list is never stored.
                set { properties.SetValue(value ?? throw new ArgumentNullException("value", "Properties value can't be null."), this); }
            }

            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlParenthesizedExpr,TNode,TBuilder>(factory, ref properties);
            }

            /// <summary>
            /// This overload uses SqlParenthesizedExpr's own factory, so callers get a plain
            /// SqlParenthesizedExpr.Builder without naming the type arguments.
            /// </summary>
            public SqlParenthesizedExpr.Builder GetPropertiesBuilder()
            {
                return GetPropertiesBuilder<SqlParenthesizedExpr,SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
            }

            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
            {
                properties.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlParenthesizedExpr> GetPropertiesSlot()
            {
                // The ref-returning lambda lets the proxy reach the builder's properties field by
                // reference.
                return CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, x => ref x.properties);
            }
            #endregion

            protected override SparkWithSerdeProperties BuildImpl()
            {
                // With an origin, the result is a Copy that keeps the origin's keywords. A pending
                // child builder is built first and wins over the stored value, and
                // CopyTrackerToken is handed to Copy as the token source.
                if (Origin != null) return Origin.Copy(properties.Builder?.Build() ?? properties.Value, CopyTrackerToken);

                // Without an origin, only the list and the builder's Comments go to SparkEmit. An
                // ArgumentNullException from a missing list is rethrown as the builder's
                // missing-member exception.
                try {return SparkEmit.Instance.WithSerdeProperties( properties.Builder?.Build() ?? properties.Value, Comments);}
                catch (ArgumentNullException e) {throw GetMissingMemberException(e);}
            }
        }
        #endregion
    }

}
