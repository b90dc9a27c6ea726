/*
 * Models the ALTER COLUMN action of an ALTER TABLE statement in the Spark SQL syntax tree as an
 * immutable node with four children: the change keyword, an optional COLUMN keyword, the column
 * name and the column action. The internal constructors validate the required children and then
 * chain to protected constructors that only assign fields, while the serializer and error-node
 * factory call the unvalidated constructors directly. GetSlot, the Serializer and Copy all visit
 * the children in the same fixed order. The nested Builder collects edits and produces a new node,
 * either through Copy on an existing node or through the Spark emitter for a fresh one.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    #region namespaces
    
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    
    #endregion
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false)][Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("ALTER TABLE ALTER COLUMN", true, false)]
    public class SparkAlterColumnDefinition : SqlAlterTableAction
    {
        /// <summary>
        /// The children, in slot and serialization order; Column is the only optional one and may
        /// be empty, while the validating constructors reject null for the other three.
        /// </summary>
        public readonly SparkAlterChangeKeyword Alter;
        public readonly Option<SqlKeyword> Column;
        public readonly SqlName ColumnIdentifier;
        public readonly SqlAlterColumnAction AlterColumnAction;
        
        #region constants
        
        /// <summary>String used in the XML in order to identify a reference to a node of 
        /// type SparkAlterColumnDefinition.</summary>
        public const string NodeName = @"AlterColumnDefinition";
        
        #endregion
        /// <summary>
        /// Each constructor reads this into a local, so every construction touches this static
        /// field, which is initialised from SparkLanguageServices.InitToken; the local is not
        /// otherwise used.
        /// </summary>
        static readonly Nil InitToken = SparkLanguageServices.InitToken;
        
        /// <summary>
        /// The arguments of this(...) are evaluated before the chained constructor runs, so
        /// MemberValidation throws before any field is set; the conditional always yields alter
        /// because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction) : this(MemberValidation(alter, columnIdentifier, alterColumnAction)?alter:null, column, columnIdentifier, alterColumnAction, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkAlterChangeKeyword alter, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction)
        {
            {
                // Picks the first null required member in the order Alter, ColumnIdentifier,
                // AlterColumnAction; for example, with only ColumnIdentifier and AlterColumnAction
                // null, the exception names "ColumnIdentifier". Column is an Option and is not
                // checked.
                var arg = (alter==null?"Alter":null)??(columnIdentifier==null?"ColumnIdentifier":null)??(alterColumnAction==null?"AlterColumnAction":null);
                if (arg!=null)
                    throw new ArgumentNullException(arg, "SparkAlterColumnDefinition must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only gives this unvalidated constructor a distinct signature;
        /// Serializer.CreateObject calls it with 0 and so skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction, int __filler) : base(0)
        {
            Nil initToken = InitToken;
            Alter = alter;
            Column = column;
            ColumnIdentifier = columnIdentifier;
            AlterColumnAction = alterColumnAction;
        }
        
        [ExcludeFromCodeCoverage]
        internal SparkAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, columnIdentifier, alterColumnAction)?alter:null, column, columnIdentifier, alterColumnAction)
        {
        }
        
        /// <summary>
        /// Assigns children without checking them; callers reach it either after MemberValidation
        /// or from derived types that take on that duty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkAlterColumnDefinition(ref LocationInfo locationInfo, SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction) : base(ref locationInfo, false)
        {
            Nil initToken = InitToken;
            Alter = alter;
            Column = column;
            ColumnIdentifier = columnIdentifier;
            AlterColumnAction = alterColumnAction;
        }
        
        /// <summary>
        /// Builds a node with location but no children, so all four child fields stay at their
        /// defaults (null references and a default Option).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkAlterColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }
        
        /// <summary>
        /// Error node built from raw text; the factory below uses it, and the children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkAlterColumnDefinition(Sequence<PlainAtom> text) : base(text)
        {
            Nil initToken = InitToken;
        }
        
        /// <summary>
        /// Always passes true as isError to the base, making this the location-based error
        /// constructor used by the factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkAlterColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkAlterColumnDefinition(PlainAtom node) : base(node)
        {
            Nil initToken = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.AlterColumnDefinition;
            }
        }
        
        /// <summary>
        /// Maps slot indexes 0 to 3 to Alter, Column, ColumnIdentifier and AlterColumnAction;
        /// Column fills the slot through its Option, so an empty Column is handled there. Any other
        /// index throws, so the range must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return Column.Fill(ref slot);
                case 2:
                    return slot.Fill(ColumnIdentifier);
                case 3:
                    return slot.Fill(AlterColumnAction);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        
        private static Factory1091 factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<SparkAlterColumnDefinition, SparkAlterColumnDefinition.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory??(factory = new Factory1091());
            }
        }
        
        /// <summary>
        /// Returned as the Serializer's Key; it must stay stable, as it ties serialized data to
        /// this node type.
        /// </summary>
        private const long uniqueKey = 638409031470714860L;
        
        [ExcludeFromCodeCoverage]
        public SparkAlterColumnDefinition Copy(SparkAlterChangeKeyword alter = null, bool? column = default(bool?), SqlName columnIdentifier = null, SqlAlterColumnAction alterColumnAction = null, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null argument keeps the current child; for column, null keeps Column, true sets
            // the COLUMN keyword and false empties it. For example, Copy(column: false) on a node
            // whose Column holds the keyword yields the same node text without COLUMN.
            var result = SparkEmit.Instance.CreateAlterColumnDefinition(alter??Alter, column==null?Column:column.Value?((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column):Option.Empty, columnIdentifier??ColumnIdentifier, alterColumnAction??AlterColumnAction);
            // Registers the new node as a copy of this one using the optional tracker token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order and builds a new node from the
            // results through the emitter.
            return SparkEmit.Instance.CreateAlterColumnDefinition(ctx.Apply(Alter), ctx.Apply(Column), ctx.Apply(ColumnIdentifier), ctx.Apply(AlterColumnAction));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory1091 : Factory<SparkAlterColumnDefinition, SparkAlterColumnDefinition.Builder>
        {
            /// <summary>
            /// Error-node factories route to the constructors that mark the node as an error and
            /// leave its children unset.
            /// </summary>
            protected override SparkAlterColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SparkAlterColumnDefinition(ref location);
            }
            
            protected override SparkAlterColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkAlterColumnDefinition(text);
            }
            
            public override SparkAlterColumnDefinition.Builder CreateBuilder(SparkAlterColumnDefinition node)
            {
                return new SparkAlterColumnDefinition.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkAlterColumnDefinition>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SparkAlterColumnDefinition node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: Alter, Column,
                // ColumnIdentifier, AlterColumnAction.
                ctx.Write(node.Alter);
                node.Column.Serialize(ctx);
                ctx.Write(node.ColumnIdentifier);
                ctx.Write(node.AlterColumnAction);
            }
            
            protected override SparkAlterColumnDefinition CreateObject(SerializerContext ctx)
            {
                // Reads children in write order and uses the unvalidated constructor, so stored
                // nulls are accepted without a check.
                return new SparkAlterColumnDefinition((SparkAlterChangeKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), (SqlAlterColumnAction)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkAlterColumnDefinition>
        {
            public Builder(SparkAlterColumnDefinition origin = default(SparkAlterColumnDefinition)) : base(origin)
            {
                // Seeds the builder from an existing node; Column becomes true only when the
                // origin has the keyword, otherwise it stays null, which Copy treats as keeping
                // the origin's empty Column.
                if (origin!=null)
                {
                    alter = origin.Alter;
                    if (origin.Column.HasValue)
                    {
                        column = origin.Column.HasValue;
                    }
                    columnIdentifier.Value = origin.ColumnIdentifier;
                    alterColumnAction.Value = origin.AlterColumnAction;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SparkConstants.AlterColumnDefinition;
                }
            }
            
            private SparkAlterChangeKeyword alter;
            
            public SparkAlterChangeKeyword Alter
            {
                get
                {
                    return alter;
                }
                set
                {
                    // Null is allowed only when editing an existing node, because BuildImpl then
                    // passes it to Copy, which keeps the origin's Alter.
                    if (Origin==null&&value==null)
                        throw new ArgumentNullException("value", "Alter value can't be null.");
                    alter = value;
                    SetModified();
                }
            }
            
            private bool? column;
            
            public bool? Column
            {
                get
                {
                    return column;
                }
                set
                {
                    column = value;
                    SetModified();
                }
            }
            
            private Member<SqlName> columnIdentifier;
            
            public SqlName ColumnIdentifier
            {
                get
                {
                    return columnIdentifier.Value;
                }
                set
                {
                    // Null is always rejected here, even with an origin; SetValue also records the
                    // change against this builder.
                    columnIdentifier.SetValue(value??throw new ArgumentNullException("value", "ColumnIdentifier value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for the column name, created by the given factory and held
            /// in the columnIdentifier member.
            /// </summary>
            public TBuilder GetColumnIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnIdentifier);
            }
            
            public void SetColumnIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                columnIdentifier.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetColumnIdentifierSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's columnIdentifier member directly.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnIdentifier);
            }
            
            private Member<SqlAlterColumnAction> alterColumnAction;
            
            public SqlAlterColumnAction AlterColumnAction
            {
                get
                {
                    return alterColumnAction.Value;
                }
                set
                {
                    alterColumnAction.SetValue(value??throw new ArgumentNullException("value", "AlterColumnAction value can't be null."), this);
                }
            }
            
            public TBuilder GetAlterColumnActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAlterColumnAction where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlAlterColumnAction, TNode, TBuilder>(factory, ref alterColumnAction);
            }
            
            public void SetAlterColumnActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAlterColumnAction
            {
                alterColumnAction.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlAlterColumnAction> GetAlterColumnActionSlot()
            {
                return CreateMemberProxy<Builder, SqlAlterColumnAction>(this, builder => ref builder.alterColumnAction);
            }
            
            protected override SparkAlterColumnDefinition BuildImpl()
            {
                // With an origin, unset values (null alter, null column) fall back to the origin's
                // children through Copy, and the copy is linked with the builder's tracker token.
                if (Origin!=null)
                    return Origin.Copy(alter, column, columnIdentifier.GetValue(), alterColumnAction.GetValue(), CopyTrackerToken); 
                try
                {
                    // Without an origin, the emitter builds the node with the builder's comments;
                    // a null required member surfaces as ArgumentNullException.
                    return SparkEmit.Instance.AlterColumnDefinition(alter, columnIdentifier.GetValue(), alterColumnAction.GetValue(), column, Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
