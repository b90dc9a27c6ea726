/*
 * Models the body of an INSERT statement: an optional INTO keyword, a required insertion target
 * and an optional values part. Nodes are immutable, and changes go through Copy, Replace or the
 * nested Builder, each of which ends in a SqlEmit.Instance factory method rather than a
 * constructor. Child order is fixed as keyword, target, body, and GetSlot, the Serializer and
 * Replace all use that order, so they must be changed together. The two query-source helpers
 * report columns and a source query only when the body implements ISqlInsertQuerySource.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    [Category("DML")]
    public class SqlInsertIntoBody :
        SqlInsertStatementBody, 
        IDynamicGrammarElement
    {
        /// <summary>
        /// Empty when there is no INTO keyword; GetGrammarElement and Copy both test HasValue
        /// rather than the keyword's content.
        /// </summary>
        public readonly Option<SqlKeyword> Into;
        /// <summary>
        /// Required; the validating constructors and the Builder setter reject null here.
        /// </summary>
        public readonly SqlInsertionTarget InsertionTarget;
        /// <summary>
        /// Empty when there is no values part, in which case both query-source helpers return null.
        /// </summary>
        public readonly Option<SqlInsertIntoValues> InsertBody;

        /// <summary>
        /// _Used to get the transpiled representation of the node._
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // Example: a node whose Into has a value yields "INTO" and one whose Into is empty
            // yields an empty string, never null, so callers can concatenate the result directly.
            if (Into.HasValue == false)
                return string.Empty;

            return "INTO";
        }

        /// <summary>
        /// Returns the column list only when a body exists and implements ISqlInsertQuerySource,
        /// otherwise null, so callers must null-check; being virtual, a subclass may override it.
        /// </summary>
        public virtual Sequence<SqlExpr, SqlComma> GetInsertColumnList()
        {
            if (InsertBody.HasValue)
            {
                if (InsertBody.Value is ISqlInsertQuerySource insertQuerySource)
                {
                    return insertQuerySource.GetInsertColumns();
                }
            }
            return null;
        }

        /// <summary>
        /// Same gating as GetInsertColumnList: null when the body is missing or is not an
        /// ISqlInsertQuerySource, otherwise that body's own source query.
        /// </summary>
        public virtual ISqlQuery GetInsertSourceQuery()
        {
            if (InsertBody.HasValue)
            {
                if (InsertBody.Value is ISqlInsertQuerySource insertQuerySource)
                {
                    return insertQuerySource.GetSourceQuery();
                }
            }
            return null;
        }

        /// <summary>
        /// Either throws or returns true; returning bool lets the check run inside a constructor
        /// initializer expression before chaining to another constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlInsertionTarget insertionTarget)
        {

            if(insertionTarget == null)
                throw new System.ArgumentNullException("InsertionTarget", "SqlInsertIntoBody must not contain null members.");


            return true;
        }


        /// <summary>
        /// The ternary always yields into because MemberValidation never returns false, so its only
        /// effect is to throw ArgumentNullException for a null target before any field is set; the
        /// trailing 0 selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody) : this(MemberValidation(insertionTarget) ? into : default, insertionTarget, insertBody, 0) { }

        /// <summary>
        /// Same validation pattern, but routes to the overload that records source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insertionTarget) ? into : default, insertionTarget, insertBody) { }

        /// <summary>
        /// Unvalidated path in which the int parameter only distinguishes the signature; the
        /// Serializer calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody, int __filler) : base(0)
        {
            Into = (into);
            InsertionTarget = (insertionTarget);
            InsertBody = (insertBody);
        }

        /// <summary>
        /// Location-aware assignment without validation; passing false keeps the node from being
        /// flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertIntoBody(ref LocationInfo locationInfo, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody) : base(ref locationInfo, false)
        {
            Into = into;
            InsertionTarget = insertionTarget;
            InsertBody = insertBody;
        }

        /// <summary>
        /// This and the following constructors assign no members, so all three fields keep their
        /// default values and InsertionTarget is null; here the bool decides whether the base marks
        /// the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]


        protected SqlInsertIntoBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by NodeFactory to create an error node that keeps the raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertIntoBody(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always passes true, so a node built from a location alone is an error node; NodeFactory
        /// uses it for that purpose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertIntoBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertIntoBody(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.InsertIntoBody;

        /// <summary>
        /// Exposes children by position for generic traversal: 0 is the keyword and 2 is the body,
        /// both filled through their Option, and 1 is the target, filled directly. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return Into.Fill(ref slot);
                case 1:
                    return slot.Fill(InsertionTarget);
                case 2:
                    return InsertBody.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        public const string NodeName = "InsertIntoBody";
        /// <summary>
        /// Created on the first read of Factory and cached for later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsertIntoBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each null argument keeps the current value. into is tri-state: null keeps Into, true
        /// sets the INTO keyword and false removes it. insertBody is a nullable Option, so passing
        /// an empty Option removes the body while null keeps it. Example: Copy(into: false) gives a
        /// node with the same target and body but no INTO.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SqlInsertIntoBody Copy(
            bool? into = default,
            SqlInsertionTarget insertionTarget = default,
            Option<SqlInsertIntoValues>? insertBody = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SqlEmit.Instance.CreateInsertIntoBody(
                into.HasValue 
                    ? (into.Value ? (Option<SqlKeyword>) Keyword.Into : Option.Empty) 
                    : Into, 
                insertionTarget ?? InsertionTarget, 
                insertBody.HasValue ? insertBody.Value : InsertBody );
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Rebuilds the node after passing each member through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                SqlEmit
                    .Instance
                    .CreateInsertIntoBody(
                        ctx.Apply(Into),
                        ctx.Apply(InsertionTarget),
                        ctx.Apply(InsertBody)
                    );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlInsertIntoBody, Builder>
        {
            /// <inheritdoc/>
            protected override SqlInsertIntoBody CreateErrorNode(ref LocationInfo
                location) => new SqlInsertIntoBody(ref location);

            /// <inheritdoc/>
            protected override SqlInsertIntoBody CreateErrorNode(Sequence<PlainAtom
                > text) => new SqlInsertIntoBody(text);

            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlInsertIntoBody node) => new Builder(node
                );
        }


        /// <summary>
        /// The MEF Export lets a composition container discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertIntoBody>
        {
            public override long Key => uniqueKey;
                        const long uniqueKey = (long)639276723485942339L;

            /// <summary>
            /// Writes keyword, target, body; CreateObject reads them back in exactly this order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlInsertIntoBody node,
                SerializerContext ctx)
            {
                node.Into.Serialize(ctx);
                ctx.Write(node.InsertionTarget);
                node.InsertBody.Serialize(ctx);
            }

            protected override SqlInsertIntoBody CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the deserialized target is not null-checked.
                return new SqlInsertIntoBody(Option<SqlKeyword>.Read(ctx), (SqlInsertionTarget)ctx.Read(), Option<SqlInsertIntoValues>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable staging area whose values BuildImpl turns into a new node, either as a Copy of
        /// Origin or through SqlEmit when there is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlInsertIntoBody>
        {
            /// <summary>
            /// Tri-state: null means unset, true adds INTO and false removes it, and it is passed
            /// on unchanged to Copy or InsertIntoBody.
            /// </summary>
            bool? into;
            Member<SqlInsertionTarget> insertionTarget;
            Member<SqlInsertIntoValues> insertBody;

            public Builder(SqlInsertIntoBody origin = null) : base(origin)
            {
                if(origin != null)
                {
                    if(origin.Into.HasValue)
                    {
                        // Always stores true here; when the origin has no INTO the field stays
                        // null, which Copy treats as keep, giving the same empty result.
                        into = origin.Into.HasValue;
                    }
                    // insertionTarget and insertBody are Member wrappers that can hold either a
                    // node value or a child builder.
                    insertionTarget.Value = origin.InsertionTarget;
                    if(origin.InsertBody.HasValue)
                    {
                        insertBody.Value = origin.InsertBody.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.InsertIntoBody;

            public bool? Into
            {
                get => into;
                // Marks the builder modified explicitly, whereas the member properties below pass
                // this to SetValue instead.
                set
                {
                    into = value;
                    SetModified();
                }
            }
            public SqlInsertionTarget InsertionTarget
            {
               get => insertionTarget.Value;
               set
               {
                  // Null is refused here, unlike the InsertBody setter, because the target is
                  // required.
                  if(value == null)
                  {
                     throw new System.ArgumentNullException("value", "InsertionTarget value can't be null.");
                  }
                  insertionTarget.SetValue(value, this);
               }
            }
            

            /// <summary>
            /// Returns a child builder for the target through the shared GetBuilder helper, which
            /// receives the member by ref.
            /// </summary>
            public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertionTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref insertionTarget);
            }

            public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertionTarget
            {
                insertionTarget.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the insertionTarget field through a ref-returning lambda, so the
            /// slot can be used without exposing the field.
            /// </summary>
            public MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.insertionTarget);
            }
            
            public SqlInsertIntoValues InsertBody
            {
               get => insertBody.Value;
               // Accepts null, since the values part is optional.
               set
               {
                  insertBody.SetValue(value, this);
               }
            }
            

            public TBuilder GetInsertBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertIntoValues where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref insertBody);
            }

            public void SetInsertBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertIntoValues
            {
                insertBody.SetBuilder(builder, this);
            }

            public MemberProxy<SqlInsertIntoValues> GetInsertBodySlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.insertBody);
            }
            

            /// <summary>
            /// _Implementation for Build_
            /// </summary>
            protected override SqlInsertIntoBody BuildImpl()
            {
                // With an origin, unchanged members come from the origin through Copy, and a child
                // builder, if one was set, takes priority over a stored body value. Because the
                // body argument is always a non-null Option, Copy's keep-on-null default never
                // applies to it, and the builder's own body value stands in for the origin's.
                if (Origin != null)
                {
                    return
                        Origin.Copy(
                            into,
                            insertionTarget.GetValue(),
                            Option.New((this.insertBody.Builder?.Build() as SqlInsertIntoValues) ?? insertBody.Value),
                            CopyTrackerToken);
                }

                // Without an origin the node is built from scratch; in this SqlEmit call the
                // target comes first and the keyword second, and the builder's Comments are passed
                // along.
                try
                {
                    return
                        SqlEmit
                            .Instance
                            .InsertIntoBody(
                                insertionTarget.GetValue(),
                                into,
                                (this.insertBody.Builder?.Build() as SqlInsertIntoValues) ?? insertBody.Value,
                    				        Comments
                    			);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns an ArgumentNullException from the emitter, for example one caused by
                    // an unset target, into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
