/*
 * Defines the syntax-tree node for an XML table column made of a column name followed by two
 * keywords, For and Ordinality, each held in a read-only field. The internal constructors check
 * that no child is null before the node exists, while the serializer and the error factory use
 * constructors that skip this check. Tree walkers reach the children through GetSlot and
 * SlotCount, rewrites go through Replace and Copy, and the nested Builder edits only the column
 * name before BuildImpl copies its origin or asks SqlEmit for a new node. The nested Serializer
 * writes and reads the three children in one fixed order.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    
    public  class SqlXmlColumnForOrdinality : SqlXmlColumnElement
    {
        
        public readonly SqlName ColumnName;
        
        public readonly SqlKeyword For;
        
        public readonly SqlKeyword Ordinality;
        
        public const string NodeName = "XmlColumnForOrdinality";
        
        private static  NodeFactory factory;
        
        /// <summary>
        /// The nested Serializer reports this value as its Key.
        /// </summary>
        private const System.Int64 uniqueKey = 639276723485869599;

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null child throws
        /// ArgumentNullException before any base constructor runs; MemberValidation either throws
        /// or returns true, so the conditional always passes columnName through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlXmlColumnForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality) : 
                this(MemberValidation(columnName, @for, ordinality) ? columnName : default, @for, ordinality, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static System.Boolean MemberValidation(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality)
        {
            // Members are checked in declaration order and only the first null is reported: with
            // For and Ordinality both null, the exception names For.
            var argName =
                    columnName is null ? "ColumnName" :
                    @for is null ? "For" :
                    ordinality is null ? "Ordinality" :
                    default(System.String);
            if (!(argName is null))
            {
                throw new System.ArgumentNullException(argName, "SqlXmlColumnForOrdinality must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns the children without any null check; the trailing int only separates this
        /// signature from the validating one, and both the first constructor and the serializer's
        /// CreateObject end up here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality, int __filler) : 
                base(0)
        {
            this.ColumnName = columnName;
            this.For = @for;
            this.Ordinality = ordinality;
        }
        
        /// <summary>
        /// Same validation as the first constructor; the location then goes to the constructor
        /// below, which passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlXmlColumnForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(columnName, @for, ordinality) ? columnName : default, @for, ordinality)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnForOrdinality(ref LocationInfo locationInfo, SqlName columnName, SqlKeyword @for, SqlKeyword ordinality) : 
                base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.For = @for;
            this.Ordinality = ordinality;
        }
        
        /// <summary>
        /// This and the following constructors set no child, so all three fields stay null; the
        /// location-only and text overloads are the ones NodeFactory uses to build error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnForOrdinality(ref LocationInfo locationInfo, System.Boolean isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SqlXmlColumnForOrdinality(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SqlXmlColumnForOrdinality(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnForOrdinality(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override System.Int32 AstType
        {
            get
            {
                return SqlConstants.XmlColumnForOrdinality;
            }
        }
        
        /// <summary>
        /// Maps slot indexes to children in source order: 0 is ColumnName, 1 is For and 2 is
        /// Ordinality. Any other index throws, so this range must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ColumnName);
                case 1:
                    return slot.Fill(this.For);
                case 2:
                    return slot.Fill(this.Ordinality);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override System.Int32 SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The factory is created on the first access and kept in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlXmlColumnForOrdinality, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// An omitted or null columnName keeps the current name, while For and Ordinality are
        /// always taken from this node; the new node is then linked to this one through TrackCopy
        /// with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlXmlColumnForOrdinality Copy(SqlName columnName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var compound = SqlEmit.Instance.CreateXmlColumnForOrdinality(columnName ?? this.ColumnName, this.For, this.Ordinality);
            TrackCopy(compound, trackerTokenSource);
            return compound;
        }
        
        /// <summary>
        /// Runs the replacer over each child in slot order and builds a new node from the results;
        /// this node's read-only fields are left as they were.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateXmlColumnForOrdinality(ctx.Apply<SqlName>(this.ColumnName), ctx.Apply<SqlKeyword>(this.For), ctx.Apply<SqlKeyword>(this.Ordinality));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node; callers reach it through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlXmlColumnForOrdinality, Builder>
        {
            protected override SqlXmlColumnForOrdinality CreateErrorNode(ref LocationInfo location)
            {
                return new SqlXmlColumnForOrdinality(ref location);
            }
            protected override SqlXmlColumnForOrdinality CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SqlXmlColumnForOrdinality(text);
            }
            public override Builder CreateBuilder(SqlXmlColumnForOrdinality node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Official serializer for <see cref="T:SqlXmlColumnForOrdinality"/>.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : SqlXmlColumnForOrdinality.CompoundSerializer<SqlXmlColumnForOrdinality>
        {
            public override System.Int64 Key
            {
                get
                {
                    return SqlXmlColumnForOrdinality.uniqueKey;
                }
            }
            
            /// <summary>
            /// Method in charge of writing the children of <see cref="T:SqlXmlColumnForOrdinality"/> to the serializer context.
            /// </summary>
            protected override void WriteChildren(SqlXmlColumnForOrdinality node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: the name first,
                // then the two keywords.
                ctx.Write(node.ColumnName);
                ctx.Write(node.For);
                ctx.Write(node.Ordinality);
            }
            
            /// <summary>
            /// SqlXmlColumnForOrdinality factory through the serializer.
            /// </summary>
            protected override SqlXmlColumnForOrdinality CreateObject(SerializerContext ctx)
            {
                // Reads the three children in the order they were written and uses the
                // non-validating constructor, so no null check runs on this path.
                return new SqlXmlColumnForOrdinality(((SqlName)(ctx.Read())), ((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Mutable editor for this node. Only the column name can be changed here; the two keywords
        /// come from the origin node when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlXmlColumnForOrdinality>
        {
            
            private Member<SqlName> columnName;
            
            /// <summary>
            /// With an origin, the builder starts from its column name, so building without edits
            /// reproduces that name; without one, the name stays unset until assigned.
            /// </summary>
            public Builder(SqlXmlColumnForOrdinality origin = default) : 
                    base(origin)
            {
                if ((origin is object))
                {
                    this.columnName.Value = origin.ColumnName;
                }
            }
            
            public override System.Int32 TypeId
            {
                get
                {
                    return SqlConstants.XmlColumnForOrdinality;
                }
            }
            
            public SqlName ColumnName
            {
                get
                {
                    return this.columnName.Value;
                }
                set
                {
                    // Null is rejected, so this setter cannot clear the name.
                    this.columnName.SetValue((((SqlName)(value))) ?? throw new System.ArgumentNullException(nameof(value), "ColumnName value can\'t be null."), this);
                }
            }

            /// <summary>
            /// Creates a child builder for the column name from the given factory and keeps it in
            /// the columnName member.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
            }
            
            public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                        where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own columnName member.
            /// </summary>
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy(this, x => {
                    return ref x.columnName;
                });
            }
            
            /// <summary>
            /// With an origin, the node is copied so For, Ordinality and copy tracking carry over
            /// and only the name is replaced; otherwise a new node is created from the name and the
            /// builder's comments.
            /// </summary>
            protected override SqlXmlColumnForOrdinality BuildImpl()
            {
                if ((this.Origin is object))
                {
                    return this.Origin.Copy(this.columnName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.XmlColumnForOrdinality(this.columnName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    // An ArgumentNullException from node creation is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
