/*
 * Represents a statement preceded by a label as an immutable syntax-tree node holding a label and
 * a statement, in that order. The validating internal constructors reject null members before
 * chaining to protected constructors that only assign fields, and the error-node constructors
 * assign nothing. GetSlot, WriteChildren and CreateObject all handle Label before Statement, so
 * slot walks and serialized data share one order. Copy and Replace rebuild the node through
 * SqlEmit. The nested Builder sets the members one at a time, or seeds them from an existing node,
 * and then either copies that origin or emits a new node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlLabeledStat : SqlBaseLabeledStat
    {
        /// <summary>
        /// Readonly; the error-node constructors leave it null, because they never assign it.
        /// </summary>
        public readonly SqlBaseLabel Label;
        public readonly ISqlStatement Statement;
        public const string NodeName = "LabeledStat";

        /// <summary>
        /// Filled on first use of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485988588L;

        /// <summary>
        /// The conditional always yields label, because MemberValidation returns true or throws;
        /// the call only forces the null check to happen before the fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLabeledStat(SqlBaseLabel label, ISqlStatement statement)
            : this(MemberValidation(label, statement)
            ? label
            : null,
            statement, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlBaseLabel label, ISqlStatement statement)
        {
            // Label is checked first, so when both members are null the exception names Label
            // rather than Statement.
            string memberName = label == null ? "Label" : statement == null ? "Statement" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName,"SqlLabeledStat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is ignored; it gives this assigning constructor a different signature
        /// from the validating internal one, and the Serializer passes default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLabeledStat(SqlBaseLabel label, ISqlStatement statement, int __filler)
            : base(0)
        {
        	Label = label;
        	Statement = statement;
        }

        /// <summary>
        /// Validates like the two-member constructor and also stores the location, passing isError
        /// false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLabeledStat(SqlBaseLabel label, ISqlStatement statement, ref LocationInfo locationInfo)
          : this(
                ref locationInfo,
                MemberValidation(label, statement)
                  ? label
                  : null,    statement)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlLabeledStat(ref LocationInfo locationInfo, SqlBaseLabel label, ISqlStatement statement)
            : base(ref locationInfo, false)
        {
        	Label = label;
        	Statement = statement;
        }

        /// <summary>
        /// Assigns no members; only the location and the caller's isError flag reach the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLabeledStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Error node built from raw text; Label and Statement stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLabeledStat(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// NodeFactory's location-based error node: isError is fixed to true and no member is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLabeledStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SqlLabeledStat(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get { return SqlConstants.LabeledStat; }
        }

        /// <summary>
        /// Slot 0 is Label and slot 1 is Statement, the reverse of their order in
        /// SqlEndLabeledStat; indexes outside 0 to 1 throw, which matches SlotCount being 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          if (index == 0)
          {
              return slot.Fill(Label);
          }
          if (index == 1)
          {
              return slot.Fill(Statement);
          }
          throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
          get { return 2; }
        }
        /// <summary>
        /// Lazily creates and caches one NodeFactory in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlLabeledStat, Builder> Factory
        {
          get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null arguments keep the current members, so Copy() with no arguments rebuilds the same
        /// pair, and Copy(statement: s) keeps this Label with statement s; a member can never be
        /// cleared this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLabeledStat Copy(SqlBaseLabel label = null, ISqlStatement statement = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
          var result = SqlEmit.Instance.CreateLabeledStat(label ?? this.Label, statement ?? this.Statement);
          TrackCopy(result, trackerTokenSource);
          return result;
        }

        /// <summary>
        /// Produces a new node from the replacer context's result for each member, without
        /// modifying this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          return SqlEmit.Instance.CreateLabeledStat(ctx.Apply<SqlBaseLabel>(this.Label), ctx.Apply<ISqlStatement>(this.Statement));

        }

        /// <summary>
        /// Creates Builders from existing nodes and error nodes from either a location or raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLabeledStat, Builder>
        {
          protected override SqlLabeledStat CreateErrorNode(ref LocationInfo location)
          {
            return new SqlLabeledStat(ref location);
          }

          protected override SqlLabeledStat CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new SqlLabeledStat(text);
          }

          public override Builder CreateBuilder(SqlLabeledStat node)
          {
            return new Builder(node);
          }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLabeledStat>
        {
          public override long Key
          {
            get { return uniqueKey; }
          }

          /// <summary>
          /// The write order, Label then Statement, must match the read order in CreateObject, or
          /// the casts there would receive the wrong values.
          /// </summary>
          protected override void WriteChildren(SqlLabeledStat node, SerializerContext ctx)
          {
            ctx.Write<SqlBaseLabel>(node.Label);
            ctx.Write<ISqlStatement>(node.Statement);
          }

          /// <summary>
          /// Calls the filler constructor, so deserialized values are assigned without
          /// MemberValidation.
          /// </summary>
          protected override SqlLabeledStat CreateObject(SerializerContext ctx)
          {
            
            return new SqlLabeledStat
            (
              (SqlBaseLabel)ctx.Read(),
              (ISqlStatement)ctx.Read(),
              default(int)
            );
                        
          }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLabeledStat>
        {
          #region Members
          private Member<SqlBaseLabel> label;
          private Member<ISqlStatement> statement;
          #endregion
          /// <summary>
          /// Seeding from an origin lets BuildImpl later copy it instead of emitting a new node.
          /// </summary>
          public Builder(SqlLabeledStat origin = null)
            : base(origin)
          {
            if (origin != null)
            {
              
              label.Value = origin.Label;
              statement.Value = origin.Statement;
            }
          }

          public override int TypeId
          {
            get { return SqlConstants.LabeledStat; }
          }

          #region Member Accessors
          public SqlBaseLabel Label
          {
            get
            {
              return label.Value;
            }
            set
            {
              // Null is rejected at once with ArgumentNullException, so Label can stay unset but
              // cannot be explicitly nulled.
              label.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Label value can't be null."), this);
            }
          }

        	/// <summary>
        	/// Hands the label field by reference to the base GetBuilder, which returns a child
        	/// builder of the requested type.
        	/// </summary>
        	public TBuilder GetLabelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
              where TNode : SqlBaseLabel
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return base.GetBuilder<SqlBaseLabel, TNode, TBuilder>(factory, ref label);
            }

            public void SetLabelBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlBaseLabel
            {
              label.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy refers to the builder's label field itself through the ref-returning
            /// lambda.
            /// </summary>
            public MemberProxy<SqlBaseLabel> GetLabelSlot()
            {
              return CreateMemberProxy(this, _ => ref _.label);
            }
            public ISqlStatement Statement
          {
            get
            {
              return statement.Value;
            }
            set
            {
              statement.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Statement value can't be null."), this);
            }
          }

        	public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
              where TNode : class, ISqlStatement
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return base.GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref statement);
            }

            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : class, ISqlStatement
            {
              statement.SetBuilder(builder, this);
            }
            public MemberProxy<ISqlStatement> GetStatementSlot()
            {
              return CreateMemberProxy(this, _ => ref _.statement);
            }
          #endregion
          /// <summary>
          /// With an origin, Copy receives the member values and CopyTrackerToken, and any null
          /// value falls back to the origin's member; without one, SqlEmit builds the node, and an
          /// ArgumentNullException from an unset member becomes the base class's missing-member
          /// exception.
          /// </summary>
          protected override SqlLabeledStat BuildImpl()
          {
            if (Origin != null)
            {
              return Origin.Copy(label.GetValue(), statement.GetValue(), CopyTrackerToken);
            }
            try
            {
              return SqlEmit.Instance.LabeledStat(label.GetValue(), statement.GetValue());
            }
            
            catch (ArgumentNullException e)
            {
              throw GetMissingMemberException(e);
            }
          }
        }
    }
}
