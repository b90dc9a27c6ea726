/*
 * Represents a labeled SQL statement that closes with a label: an immutable syntax-tree node
 * holding a statement and a label name. The internal constructors check both members with
 * MemberValidation and then chain to protected constructors that only assign the fields. The
 * error-node constructors leave both members null. Tree walkers read the members through GetSlot
 * in a fixed order, and the Serializer writes and reads them in that same order. Copy and Replace
 * rebuild the node through SqlEmit, and the nested Builder gathers members one at a time and
 * produces a node in BuildImpl.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlEndLabeledStat : SqlBaseLabeledStat
    {
        /// <summary>
        /// Readonly, so it cannot change after construction; the error-node constructors never
        /// assign it, so it stays null on those nodes.
        /// </summary>
        public readonly ISqlStatement Statement;
        public readonly SqlName LabelName;
        public const string NodeName = "EndLabeledStat";

        /// <summary>
        /// Created lazily by the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485987503L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// statement on; it is there so the null check runs before chaining to the assigning
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEndLabeledStat(ISqlStatement statement, SqlName labelName)
            : this(MemberValidation(statement, labelName)
            ? statement
            : null,
            labelName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement statement, SqlName labelName)
        {
            // Reports only the first null member, and Statement is checked before LabelName, so
            // with both null the exception names Statement.
            string memberName = statement == null ? "Statement" : labelName == null ? "LabelName" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName,"SqlEndLabeledStat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this non-validating overload from the internal
        /// one with the same two members; the Serializer calls it with default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlEndLabeledStat(ISqlStatement statement, SqlName labelName, int __filler)
            : base(0)
        {
        	Statement = statement;
        	LabelName = labelName;
        }

        /// <summary>
        /// Runs the same validation as the first constructor, but also records a source location by
        /// calling the base constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEndLabeledStat(ISqlStatement statement, SqlName labelName, ref LocationInfo locationInfo)
          : this(
                ref locationInfo,
                MemberValidation(statement, labelName)
                  ? statement
                  : null,    labelName)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlEndLabeledStat(ref LocationInfo locationInfo, ISqlStatement statement, SqlName labelName)
            : base(ref locationInfo, false)
        {
        	Statement = statement;
        	LabelName = labelName;
        }

        /// <summary>
        /// Leaves both members null; the caller's isError flag decides whether the located node
        /// counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlEndLabeledStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Builds a node from raw text without assigning any member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlEndLabeledStat(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Used by NodeFactory for error nodes: the base receives isError true, and both members
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlEndLabeledStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SqlEndLabeledStat(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get { return SqlConstants.EndLabeledStat; }
        }

        /// <summary>
        /// Index 0 is Statement and index 1 is LabelName; this order must match SlotCount, and any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          if (index == 0)
          {
              return slot.Fill(Statement);
          }
          if (index == 1)
          {
              return slot.Fill(LabelName);
          }
          throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
          get { return 2; }
        }
        /// <summary>
        /// Creates the NodeFactory on first access and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlEndLabeledStat, Builder> Factory
        {
          get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument means keep the current member, so Copy can replace members but never
        /// clear them; for example, Copy(labelName: x) yields a node with this node's Statement and
        /// label x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlEndLabeledStat Copy(ISqlStatement statement = null, SqlName labelName = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
          var result = SqlEmit.Instance.CreateEndLabeledStat(statement ?? this.Statement, labelName ?? this.LabelName);
          TrackCopy(result, trackerTokenSource);
          return result;
        }

        /// <summary>
        /// Applies the replacer context to each member and emits a new node, leaving this one
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          return SqlEmit.Instance.CreateEndLabeledStat(ctx.Apply<ISqlStatement>(this.Statement), ctx.Apply<SqlName>(this.LabelName));

        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and Builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlEndLabeledStat, Builder>
        {
          protected override SqlEndLabeledStat CreateErrorNode(ref LocationInfo location)
          {
            return new SqlEndLabeledStat(ref location);
          }

          protected override SqlEndLabeledStat CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new SqlEndLabeledStat(text);
          }

          public override Builder CreateBuilder(SqlEndLabeledStat node)
          {
            return new Builder(node);
          }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlEndLabeledStat>
        {
          public override long Key
          {
            get { return uniqueKey; }
          }

          /// <summary>
          /// Writes Statement and then LabelName; CreateObject reads them back in this order, so
          /// the two methods must change together.
          /// </summary>
          protected override void WriteChildren(SqlEndLabeledStat node, SerializerContext ctx)
          {
            ctx.Write<ISqlStatement>(node.Statement);
            ctx.Write<SqlName>(node.LabelName);
          }

          /// <summary>
          /// Uses the filler constructor, which assigns the read values without calling
          /// MemberValidation; the casts expect the types that WriteChildren wrote, in the same
          /// order.
          /// </summary>
          protected override SqlEndLabeledStat CreateObject(SerializerContext ctx)
          {
            
            return new SqlEndLabeledStat
            (
              (ISqlStatement)ctx.Read(),
              (SqlName)ctx.Read(),
              default(int)
            );
                        
          }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlEndLabeledStat>
        {
          #region Members
          private Member<ISqlStatement> statement;
          private Member<SqlName> labelName;
          #endregion
          /// <summary>
          /// Given an origin, both members start from its values so that BuildImpl can copy it;
          /// without one, they start unset.
          /// </summary>
          public Builder(SqlEndLabeledStat origin = null)
            : base(origin)
          {
            if (origin != null)
            {
              
              statement.Value = origin.Statement;
              labelName.Value = origin.LabelName;
            }
          }

          public override int TypeId
          {
            get { return SqlConstants.EndLabeledStat; }
          }

          #region Member Accessors
          public ISqlStatement Statement
          {
            get
            {
              return statement.Value;
            }
            set
            {
              // Rejects null immediately, so a member can be left unset but never explicitly set
              // to null.
              statement.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Statement value can't be null."), this);
            }
          }

        	/// <summary>
        	/// Returns a child builder for the Statement member through the base GetBuilder, which
        	/// receives the member field by reference.
        	/// </summary>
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
            /// <summary>
            /// The ref-returning lambda lets the proxy reach the builder's own statement field
            /// rather than a copy of it.
            /// </summary>
            public MemberProxy<ISqlStatement> GetStatementSlot()
            {
              return CreateMemberProxy(this, _ => ref _.statement);
            }
            public SqlName LabelName
          {
            get
            {
              return labelName.Value;
            }
            set
            {
              labelName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LabelName value can't be null."), this);
            }
          }

        	public TBuilder GetLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
              where TNode : SqlName
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return base.GetBuilder<SqlName, TNode, TBuilder>(factory, ref labelName);
            }

            public void SetLabelNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            {
              labelName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetLabelNameSlot()
            {
              return CreateMemberProxy(this, _ => ref _.labelName);
            }
          #endregion
          /// <summary>
          /// There are two routes: with an origin, the node is copied and CopyTrackerToken is
          /// passed along; otherwise a new node is emitted through SqlEmit.
          /// </summary>
          protected override SqlEndLabeledStat BuildImpl()
          {
            if (Origin != null)
            {
              // If a member value comes back null, Copy falls back to the origin's value for that
              // member.
              return Origin.Copy(statement.GetValue(), labelName.GetValue(), CopyTrackerToken);
            }
            try
            {
              return SqlEmit.Instance.EndLabeledStat(statement.GetValue(), labelName.GetValue());
            }
            
            catch (ArgumentNullException e)
            {
              // Turns the ArgumentNullException for an unset member into the base class's
              // missing-member exception.
              throw GetMissingMemberException(e);
            }
          }
        }
    }
}
