/*
 * An insertion target given by a single SqlName, which is also exposed as a table reference:
 * GetName returns the stored name and GetTableAlias always returns null. Construction, copying,
 * replacement, serialization and the Builder follow the same pattern as SqlInsertIntoBody, with
 * one required child at slot 0. The validating internal constructors throw on a null name, while
 * the filler constructor used by the Serializer does not check.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST 
{
    public class SqlInsertionTargetName :

        SqlInsertionTarget, 
        ISqlTableReference

    {
        /// <summary>
        /// Returns the same SqlName held in InsertionTarget, typed as ISqlName.
        /// </summary>
        public ISqlName GetName()
        {
            return InsertionTarget;
        }
        /// <summary>
        /// Always null, because this kind of target carries no alias.
        /// </summary>
        public ISqlName GetTableAlias()
        {
            return null;
        }
        
        /// <summary>
        /// Required; unlike SqlInsertIntoBody.InsertionTarget, which holds this whole node, this
        /// field holds the bare name.
        /// </summary>
        public readonly SqlName InsertionTarget;
        

        /// <summary>
        /// The ternary always picks insertionTarget because MemberValidation either throws or
        /// returns true; the check runs before chaining to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertionTargetName(SqlName insertionTarget) : this(MemberValidation(insertionTarget) ? insertionTarget : null, 0)
        {
        }

        /// <summary>
        /// Returns bool only so it can sit inside constructor initializer expressions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName insertionTarget)
        {

            if(insertionTarget == null)
                throw new System.ArgumentNullException("InsertionTarget", "SqlInsertionTargetName must not contain null members.");


            return true;
        }


        /// <summary>
        /// No validation; the Serializer uses it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertionTargetName(SqlName insertionTarget, int __filler) : base(0)
        {
            InsertionTarget = (insertionTarget);
        }

        [ExcludeFromCodeCoverage]
        internal SqlInsertionTargetName(SqlName insertionTarget, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insertionTarget) ? insertionTarget : null)
        {
        }

        /// <summary>
        /// Records the location and passes false, so the node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertionTargetName(ref LocationInfo locationInfo, SqlName insertionTarget) : base(ref locationInfo, false)
        {
            InsertionTarget = insertionTarget;
        }

        /// <summary>
        /// This and the following constructors leave InsertionTarget null; the two that NodeFactory
        /// uses produce error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]


        protected SqlInsertionTargetName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertionTargetName(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertionTargetName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected SqlInsertionTargetName(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.InsertionTargetName;

        /// <summary>
        /// Only index 0 is valid, matching a SlotCount of 1, and it returns the name so generic
        /// traversal can reach it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(InsertionTarget);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        public const string NodeName = "InsertionTargetName";
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsertionTargetName, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current name; the new node comes from
        /// SqlEmit.Instance.CreateInsertionTargetName and is then passed to TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertionTargetName Copy(
            SqlName insertionTarget = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SqlEmit.Instance.CreateInsertionTargetName(insertionTarget ?? InsertionTarget);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Passes the name through ctx.Apply and rebuilds, so a replaced name yields a new target
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                SqlEmit
                    .Instance
                    .CreateInsertionTargetName(
                        ctx.Apply(InsertionTarget)
                    );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlInsertionTargetName, Builder>
        {
            /// <inheritdoc/>
            protected override SqlInsertionTargetName CreateErrorNode(ref LocationInfo
                location) => new SqlInsertionTargetName(ref location);

            /// <inheritdoc/>
            protected override SqlInsertionTargetName CreateErrorNode(Sequence<PlainAtom
                > text) => new SqlInsertionTargetName(text);

            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlInsertionTargetName node) => new Builder(node
                );
        }


        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; it writes and reads the single name
        /// child in the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertionTargetName>
        {
            public override long Key => uniqueKey;
                        const long uniqueKey = (long)639276723485943879L;

            protected override void WriteChildren(SqlInsertionTargetName node,
                SerializerContext ctx)
            {
                ctx.Write(node.InsertionTarget);
            }

            protected override SqlInsertionTargetName CreateObject(SerializerContext ctx)
            {
                // Casts the object read back to SqlName, and the filler constructor skips the null
                // check.
                return new SqlInsertionTargetName((SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builds a new node either by copying Origin with the staged name or, when there is no
        /// origin, through SqlEmit.Instance.InsertionTargetName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlInsertionTargetName>
        {
            Member<SqlName> insertionTarget;

            public Builder(SqlInsertionTargetName origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Seeds the member from the origin so that an untouched builder rebuilds an
                    // equivalent node.
                    insertionTarget.Value = origin.InsertionTarget;
                }
            }

            public override int TypeId => SqlConstants.InsertionTargetName;

            public SqlName InsertionTarget
            {
               get => insertionTarget.Value;
               set
               {
                  // The name is required, so null is refused when it is set rather than at build
                  // time.
                  if(value == null)
                  {
                     throw new System.ArgumentNullException("value", "InsertionTarget value can't be null.");
                  }
                  insertionTarget.SetValue(value, this);
               }
            }
            

            /// <summary>
            /// Delegates to the shared GetBuilder helper, passing the member by ref.
            /// </summary>
            public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref insertionTarget);
            }

            public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                insertionTarget.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda.
            /// </summary>
            public MemberProxy<SqlName> GetInsertionTargetSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.insertionTarget);
            }
            

            /// <summary>
            /// _Implementation for Build_
            /// </summary>
            protected override SqlInsertionTargetName BuildImpl()
            {
                // Passes the member's current value to Copy; if GetValue returns null, Copy keeps
                // the origin's name.
                if (Origin != null)
                {
                    return
                        Origin.Copy(
                            insertionTarget.GetValue(),
                            CopyTrackerToken);
                }

                // Without an origin, a missing name surfaces as an ArgumentNullException from the
                // emitter and is rethrown as the builder's missing-member exception.
                try
                {
                    return
                        SqlEmit
                            .Instance
                            .InsertionTargetName(
                                insertionTarget.GetValue()
                    			);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
