/*
 * Models a node with two child slots: a REPLACE keyword at index 0 and a where clause at index 1.
 * The validating constructors reject null children from inside the constructor initializer, while
 * the serializer and error-node paths skip that check. Copy and Replace produce new nodes through
 * SparkEmit.Instance. The Builder tracks only the where clause and copies its origin node when it
 * has one.
 */
#pragma warning disable 162, 219, 414, 1591, 1718, 0168

using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Spark.Sql.Ast
{
    public class SparkReplaceWhereClause : SqlCompound
    {
        [First]
        public readonly SqlKeyword REPLACE;
        [After("REPLACE")]
        public readonly SqlWhereClause WhereClause;

        public const string NodeName = "ReplaceWhereClause";
        /// <summary>
        /// Reading this in every constructor forces the static initializer, and so
        /// SparkLanguageServices.InitToken, to be evaluated before an instance is built.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation returns true or throws, so rEPLACE is always passed on unchanged once
        /// both children are known to be non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkReplaceWhereClause(SqlKeyword rEPLACE, SqlWhereClause whereClause)
            : this(MemberValidation(rEPLACE, whereClause)
              ? rEPLACE : null, whereClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rEPLACE, SqlWhereClause whereClause)
        {
            // REPLACE is checked first, so when both are null the exception names REPLACE.
            var __missingMemberName = rEPLACE == null ? "REPLACE" : whereClause == null ? "WhereClause" : null;
            if(__missingMemberName != null)
            {
                throw new ArgumentNullException(__missingMemberName, "SparkReplaceWhereClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the validating one; it stores nulls
        /// as given, and the Serializer depends on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkReplaceWhereClause(SqlKeyword rEPLACE, SqlWhereClause whereClause, int __filler)
            : base(0)
        {
            _ = InitToken;

            REPLACE = rEPLACE;
            WhereClause = whereClause;
        }

        [ExcludeFromCodeCoverage]
        internal SparkReplaceWhereClause(SqlKeyword rEPLACE, SqlWhereClause whereClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rEPLACE, whereClause) ? rEPLACE : null, whereClause)
        {
        }

        /// <summary>
        /// False tells the base this is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkReplaceWhereClause(ref LocationInfo locationInfo, SqlKeyword rEPLACE, SqlWhereClause whereClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            REPLACE = rEPLACE;
            WhereClause = whereClause;
        }

        [ExcludeFromCodeCoverage]
        protected SparkReplaceWhereClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkReplaceWhereClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node for a location, with both children left null; NodeFactory creates these.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkReplaceWhereClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkReplaceWhereClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.ReplaceWhereClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			// Index 0 is REPLACE and index 1 is WhereClause, the same order the Serializer writes
			// them.
			if (index == 0)
		 { return slot.Fill(REPLACE); }
			else if (index == 1)
		 { return slot.Fill(WhereClause); }
			else { throw new ArgumentException("Index out of bounds"); }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the two indices GetSlot accepts.
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkReplaceWhereClause, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passing null keeps the existing where clause; REPLACE is always copied from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkReplaceWhereClause Copy(SqlWhereClause whereClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SparkEmit.Instance.CreateReplaceWhereClause(REPLACE, whereClause ?? WhereClause);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children are mapped through the replacer context before SparkEmit rebuilds the
            // node.
            return SparkEmit.Instance.CreateReplaceWhereClause(ctx.Apply(REPLACE), ctx.Apply(WhereClause));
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
        private class NodeFactory : Factory<SparkReplaceWhereClause, Builder>
        {
            protected override SparkReplaceWhereClause CreateErrorNode(ref LocationInfo location)
            {
                return new SparkReplaceWhereClause(ref location);
            }

            protected override SparkReplaceWhereClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkReplaceWhereClause(text);
            }

            public override Builder CreateBuilder(SparkReplaceWhereClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key and distinct from the insert body's key.
        /// </summary>
        const long uniqueKey = 639276723765250474L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkReplaceWhereClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SparkReplaceWhereClause node, SerializerContext ctx)
            {
                    // Write order must match the read order in CreateObject.
                    ctx.Write(node.REPLACE);
                    ctx.Write(node.WhereClause);
            }

            protected override SparkReplaceWhereClause CreateObject(SerializerContext ctx)
            {
                // The filler overload skips validation, so a null child read from the stream is
                // stored as is.
                return new SparkReplaceWhereClause(
                 (SqlKeyword)ctx.Read(),
                 (SqlWhereClause)ctx.Read(),
                0); // End of Parameter list!
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkReplaceWhereClause>
        {
            /// <summary>
            /// Preloads only the where clause, the single member this builder tracks.
            /// </summary>
            public Builder(SparkReplaceWhereClause origin = null) : base(origin)
            {
                if(origin != null){
                    whereClause.Value = origin.WhereClause;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SparkConstants.ReplaceWhereClause;
                }

            }

            private BaseBuilder.Member<SqlWhereClause> whereClause;
            public SqlWhereClause WhereClause
            {
                get
                {
                    return whereClause.Value;
                }
                set
                {
                    // Assigning null throws immediately, naming WhereClause.
                    whereClause.SetValue(value ?? throw new ArgumentNullException("value", "WhereClause value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands out a nested builder for the where clause, created through the given factory.
            /// </summary>
            public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWhereClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref whereClause);
            }

            public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWhereClause
            {
                whereClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives access to the whereClause member through a proxy bound to this builder's
            /// field.
            /// </summary>
            public MemberProxy< SqlWhereClause > GetWhereClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlWhereClause>(this, builder => ref builder.whereClause);
            }
            protected override SparkReplaceWhereClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy keeps the origin's where clause when the builder holds
                    // no value.
                    return Origin.Copy(whereClause.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the where clause and Comments go to SparkEmit, which
                        // supplies the rest of the node.
                        return SparkEmit.Instance.ReplaceWhereClause(whereClause.GetValue(), Comments);
                    }
                    catch(ArgumentNullException ex)
                    {
                        // Converts a null-argument failure into the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

#pragma warning restore 162, 219, 414, 1591, 1718, 0168
