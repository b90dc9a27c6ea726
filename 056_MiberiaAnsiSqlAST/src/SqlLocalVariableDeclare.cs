using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node for a local variable declaration: one or more names, an optional data type and an
    /// optional initial value, exposed through three slots in that order.
    /// </summary>
    [Category("Statement")]
    [GrammarElement("DECLARE VARIABLE")]
    public class SqlLocalVariableDeclare : SqlCompound, ISqlDeclarationItem, ISqlExplicitTypedNode, ISqlVariableAssignment
    {
        public const string NodeName = "LocalVariableDeclare";

        /// <summary>
        /// Required member; every public construction path runs MemberValidation on it, so only the
        /// serializer and error-node constructors can leave it null.
        /// </summary>
        public readonly SqlNameList VariablesNames;
        /// <summary>
        /// Optional members are held as Option values, so "absent" is distinct from a null
        /// reference and keeps its meaning through Copy, Replace and serialization.
        /// </summary>
        public readonly Option<SqlTypeAttribute> DataType;
        public readonly Option<SqlLocalVariableAssignExpression> AssignExpression;

        public bool AllowsDecFloatTypeInSF => false;

        /// <summary>
        /// Every declared name counts as assigned, even when no initial value is given.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<ISqlName> GetAssignedVariableNames()
        {
            return VariablesNames.Names;
        }

        /// <summary>
        /// Yields at most one value, and only when the assign expression's inner value is an
        /// SqlExpr; for any other inner value or a missing expression the sequence is empty.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<SqlExpr> GetAssignedValues() {
            if (AssignExpression.HasValue && AssignExpression.Value.Value is SqlExpr expr) {
                yield return expr;
            }
        }

        /// <summary>
        /// Returns true so it can sit inside a constructor-chaining expression; the real effect is
        /// the ArgumentNullException thrown before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameList variablesNames)
        {

            var __pName = variablesNames == null ? "VariablesNames" : null;
            if (__pName != null)
                throw new System.ArgumentNullException(__pName, "SqlLocalVariableDeclare must not contain null members.");


            return true;
        }

        /// <summary>
        /// The trailing 0 selects the non-validating constructor below; the validating step runs
        /// first, so a null names list throws rather than building a half-made node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression): this(MemberValidation(variablesNames) ? variablesNames : null, dataType, assignExpression, 0) {}
        /// <summary>
        /// Unvalidated path, also used by the serializer, which trusts the stream to hold a names
        /// list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression, int __filler):
            base(0)
        {
            this.VariablesNames = variablesNames;
            this.DataType = dataType;
            this.AssignExpression = assignExpression;
        }

        [ExcludeFromCodeCoverage]
        internal SqlLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(variablesNames) ? variablesNames : null, dataType, assignExpression) {
        }
        /// <summary>
        /// Same as the unvalidated constructor but keeps the source location; the node is marked as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLocalVariableDeclare(ref LocationInfo locationInfo, SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression) : base(ref locationInfo, false)
        {
            this.VariablesNames = variablesNames;
            this.DataType = dataType;
            this.AssignExpression = assignExpression;
        }
        [ExcludeFromCodeCoverage]
        protected SqlLocalVariableDeclare(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Gets an object which contains several methods to create SqlLocalVariableDeclare trees.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlLocalVariableDeclare, Builder> Factory => SqlLocalVariableDeclare.factory ?? (SqlLocalVariableDeclare.factory = new NodeFactory());
        
        /// <summary>
        /// Created lazily on first access; two threads racing here can each create an instance, and
        /// the later write wins.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Identifies this node type in the binary stream; changing it makes previously serialized
        /// trees unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723485576739L;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlLocalVariableDeclare, Builder>
        {
            /// <summary>
            /// Error nodes carry only a location or raw text and leave all members unset, so code
            /// reading an error node must not expect VariablesNames to be present.
            /// </summary>
            protected override SqlLocalVariableDeclare CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLocalVariableDeclare(ref location);
            }
            
            protected override SqlLocalVariableDeclare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLocalVariableDeclare(text);
            }
            
            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlLocalVariableDeclare node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Creates node's copy using nodes as members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLocalVariableDeclare Copy(SqlNameList variablesNames = null, Option<SqlTypeAttribute>? dataType = null, Option<SqlLocalVariableAssignExpression>? assignExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments mean "keep the current member". The Option parameters are nullable so
            // that a caller can pass an explicit empty Option to drop a data type or initial
            // value; that is different from passing null.
            SqlLocalVariableDeclare _result = SqlEmit.Instance.CreateLocalVariableDeclare(variablesNames ?? this.VariablesNames, dataType.HasValue ? dataType.Value : this.DataType, assignExpression.HasValue ? assignExpression.Value : this.AssignExpression);
            this.TrackCopy(_result, trackerTokenSource);
            return _result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through the replacer, so replacements made anywhere below this
            // node show up in the rebuilt declaration.
            return SqlEmit.Instance.CreateLocalVariableDeclare 
                (
                    variablesNames: ctx.Apply(this.VariablesNames),
                    dataType: ctx.Apply(this.DataType),
                    assignExpression: ctx.Apply(this.AssignExpression)
                );
        }
        
        /// <summary>
        /// Represents the node builder. It allows to modify node members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLocalVariableDeclare>
        {
            /// <summary>
            /// Each Member holds either a finished node or a child builder. When a child builder
            /// exists, it takes precedence at build time.
            /// </summary>
            private Member<SqlNameList> variablesNames;
            private Member<SqlTypeAttribute> dataType;
            private Member<SqlLocalVariableAssignExpression> assignExpression;
            
            ///<summary>Initializes a new instance of the SqlLocalVariableDeclare.Builder class.</summary>
            public Builder(SqlLocalVariableDeclare origin = null) : base(origin) 
            {
                if (origin != null)
                {
                    this.variablesNames.Value = origin.VariablesNames;
                    // Options are unwrapped here, so an absent value leaves the member at its
                    // default. It then comes back as an empty Option in BuildImpl.
                    if (origin.DataType.HasValue) {
                      this.dataType.Value = origin.DataType.Value;
                    }
                    if (origin.AssignExpression.HasValue) {
                      this.assignExpression.Value = origin.AssignExpression.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.LocalVariableDeclare;

            /// <summary>
            /// Gets or sets the VariablesNames node. Should be an object of type SqlNameList class.
            /// </summary>
            public SqlNameList VariablesNames
            {
                get => variablesNames.Value;
                // Unlike DataType and AssignExpression, the names list cannot be cleared, because
                // a declaration without names fails validation.
                set => variablesNames.SetValue(value ?? throw new System.ArgumentNullException("value", "VariablesNames value can't be null."), this);
            }
            
            ///<summary>
            /// Gets or sets the VariablesNames node builder. Returns the existent node builder or a newly created one.
            ///</summary>
            public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref variablesNames);
            
            ///<summary>
            /// Gets or sets the VariablesNames node builder. Returns the existent node builder or a newly created one.
            ///</summary>
            public SqlNameList.Builder GetVariablesNamesBuilder() => GetVariablesNamesBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
            
            ///<summary>
            /// Sets the VariablesNames node builder. You must set the new builder right after construction, before you set any other change.
            ///</summary>
            public void SetVariablesNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlNameList => SetBuilder(builder, ref variablesNames);
            
            /// <summary>
            /// Creates a proxy delegate which allows to change the VariablesNames node.
            /// </summary>
            public MemberProxy<SqlNameList> GetVariablesNamesSlot() => CreateMemberProxy<Builder, SqlNameList>(this, static builder => ref builder.variablesNames);
            
            /// <summary>
            /// Gets or sets the DataType node. Should be an object of type SqlTypeAttribute class.
            /// </summary>
            public SqlTypeAttribute DataType
            {
                get => dataType.Value;
                set => dataType.SetValue(value, this);
            }
            
            ///<summary>
            /// Gets or sets the DataType node builder. Returns the existent node builder or a newly created one.
            ///</summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTypeAttribute where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlTypeAttribute, TNode, TBuilder>(factory, ref dataType);
              
            
            ///<summary>
            /// Sets the DataType node builder. You must set the new builder right after construction, before you set any other change.
            ///</summary>
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlTypeAttribute => SetBuilder(builder, ref dataType);
            
            /// <summary>
            /// Creates a proxy delegate which allows to change the DataType node.
            /// </summary>
            public MemberProxy<SqlTypeAttribute> GetDataTypeSlot() => CreateMemberProxy<Builder, SqlTypeAttribute>(this, static builder => ref builder.dataType);
            
            /// <summary>
            /// Gets or sets the AssignExpression node. Should be an object of type SqlLocalVariableAssignExpression class.
            /// </summary>
            public SqlLocalVariableAssignExpression AssignExpression
            {
                get => assignExpression.Value;
                set => assignExpression.SetValue(value, this);
            }
            
            ///<summary>
            /// Gets or sets the AssignExpression node builder. Returns the existent node builder or a newly created one.
            ///</summary>
            public TBuilder GetAssignExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLocalVariableAssignExpression where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlLocalVariableAssignExpression, TNode, TBuilder>(factory, ref assignExpression);
              
            
            ///<summary>
            /// Sets the AssignExpression node builder. You must set the new builder right after construction, before you set any other change.
            ///</summary>
            public void SetAssignExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLocalVariableAssignExpression => SetBuilder(builder, ref assignExpression);
            
            /// <summary>
            /// Creates a proxy delegate which allows to change the AssignExpression node.
            /// </summary>
            public MemberProxy<SqlLocalVariableAssignExpression> GetAssignExpressionSlot() => CreateMemberProxy<Builder, SqlLocalVariableAssignExpression>(this, static builder => ref builder.assignExpression);
            
            /// <summary>
            /// Creates a new AST node object using the members defined in this builder.
            /// </summary>
            protected override SqlLocalVariableDeclare BuildImpl()
            {
                // With an origin, Copy is used so the copy stays tracked. In this case a null data
                // type or assign expression is wrapped in Option.New and replaces the origin's
                // value instead of keeping it.
                if (Origin != null) 
                {
                    return Origin.Copy ( this.variablesNames.Builder?.Build() ?? this.variablesNames.Value, Option.New(this.dataType.Builder?.Build() ?? this.dataType.Value), Option.New(this.assignExpression.Builder?.Build() ?? this.assignExpression.Value), CopyTrackerToken);
                }
                // With no origin, a missing names list surfaces from validation as
                // ArgumentNullException and is turned into the builder's missing-member error.
                try 
                {
                    return SqlEmit.Instance.LocalVariableDeclare ( this.variablesNames.Builder?.Build() ?? this.variablesNames.Value, this.dataType.Builder?.Build() ?? this.dataType.Value, this.assignExpression.Builder?.Build() ?? this.assignExpression.Value);
                }
                catch(System.ArgumentNullException __ex)
                {
                    throw GetMissingMemberException(__ex);
                }
            }
        }
        
        /// <summary>
        /// Represents the node serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLocalVariableDeclare>
        {
            /// <inheritdoc/>
            public override long Key => uniqueKey;
            
            /// <inheritdoc/>
            protected override void WriteChildren(SqlLocalVariableDeclare node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: names, then data type,
                // then assign expression.
                ctx.Write(node.VariablesNames);
                {
                    node.DataType.Serialize(ctx);
                }
                {
                    node.AssignExpression.Serialize(ctx);
                }
            }
            
            /// <inheritdoc/>
            protected override SqlLocalVariableDeclare CreateObject(SerializerContext ctx)
            {
                // Reads members in the same order as WriteChildren and calls the filler
                // constructor, which skips null validation.
                return new SqlLocalVariableDeclare((SqlNameList)ctx.Read(), Option<SqlTypeAttribute>.Read(ctx), Option<SqlLocalVariableAssignExpression>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlLocalVariableDeclare(Sequence<PlainAtom> text):
            base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlLocalVariableDeclare(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlLocalVariableDeclare(PlainAtom node):
            base(node)
        {
        }

        /// <summary>
        /// Gets the node's AST type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.LocalVariableDeclare;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow member declaration order; visitors and the serializer rely on 0
            // = names, 1 = type, 2 = value.
            switch(index)
            {
                case 0: return slot.Fill(this.VariablesNames);
                case 1: return this.DataType.Fill(ref slot);
                case 2: return this.AssignExpression.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
    }
}
