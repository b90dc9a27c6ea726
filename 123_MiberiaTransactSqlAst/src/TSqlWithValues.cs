/*
 * Holds a two-keyword clause node, With followed by Values, as an immutable TSqlCompound. The
 * internal constructors reject a null keyword, while the protected filler and error-node
 * constructors set members directly or leave them null. GetSlot exposes the pair by position, and
 * Copy and Replace rebuild the node through TSqlEmit. A lazily created NodeFactory produces error
 * nodes and builders, and the serializer writes and reads both keywords in the same order. The
 * Builder exposes no editable parts.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Compound = Zenletia.Common.AST.Compound;
using Zenletia.Common.Text;
using Text = Zenletia.Common.Text;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlWithValues: TSqlCompound
    {
        #region Components
        public readonly SqlKeyword With;
        
        public readonly SqlKeyword Values;
        #endregion
        
        public const string NodeName = "WithValues";
        
        static NodeFactory factory;
        
        private const long uniqueKey = 639276723842090302;
        
        /// <summary>
        /// Runs the null check in the constructor initializer, before the base constructor.
        /// MemberValidation returns true or throws, so with is always what gets passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithValues(SqlKeyword with, SqlKeyword values)
        :
            this(MemberValidation(with, values)? with: null, values, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlKeyword values)
        {
            // With is checked before Values, so when both are null the exception names With.
            String compName = (with == null? "With":
                (values == null? "Values": null));
            if (compName != null)
                throw new ArgumentNullException(compName, "TSqlWithValues must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns both keywords without checking them. The int parameter only distinguishes this
        /// overload, and deserialization calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithValues(SqlKeyword with, SqlKeyword values, int __filler)
        :
            base(0)
        {
            this.With = with;
            this.Values = values;
        }
        
        /// <summary>
        /// Validates both keywords, then passes the location to the base with the error flag set to
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithValues(SqlKeyword with, SqlKeyword values, ref LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(with, values)? with: null, values)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlWithValues(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword values)
        :
            base(ref locationInfo, false)
        {
            this.With = with;
            this.Values = values;
        }
        
        /// <summary>
        /// Leaves both keywords null, and the base receives whatever error flag the caller gives.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithValues(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from a run of atoms for NodeFactory, with With and Values left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithValues(Sequence<PlainAtom> text)
        :
            base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node for a location alone, passing true as the base's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithValues(ref LocationInfo locationInfo)
        :
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlWithValues(PlainAtom node)
        :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.WithValues;
            }
        }

        /// <summary>
        /// Slot 0 is With and slot 1 is Values. Any other index throws, which matches SlotCount
        /// being 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return slot.Fill(this.Values);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        /// <summary>
        /// NodeFactory is created on the first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithValues, TSqlWithValues.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Nothing can be changed here: both existing keywords are passed back to TSqlEmit, and
        /// TrackCopy relates the new node to the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        public TSqlWithValues Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateWithValues(this.With, this.Values);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the context to each keyword, With first, and rebuilds the node from the two
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWithValues(ctx.Apply(this.With), ctx.Apply(this.Values));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlWithValues, TSqlWithValues.Builder>
        {
            protected override TSqlWithValues CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithValues(ref location);
            }
            
            protected override TSqlWithValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithValues(text);
            }
            
            public override Builder CreateBuilder(TSqlWithValues node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TSqlWithValues>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The order here, With then Values, must match the two reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlWithValues node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.With);
                ctx.Write<SqlKeyword>(node.Values);
            }
            
            protected override TSqlWithValues CreateObject(SerializerContext ctx)
            {
                // The filler constructor takes the two deserialized keywords as they are, without
                // the null check.
                return new TSqlWithValues((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Has no editable members of its own, so building depends only on the origin and on the
        /// comments and copy token held by the base builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TSqlWithValues>
        {
            
            public Builder(TSqlWithValues origin = null)
            :
                base(origin)
            {
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.WithValues;
                }
            }

            /// <summary>
            /// With an origin, the result is a plain copy. Otherwise TSqlEmit builds the clause
            /// from the comments alone, and a missing-argument error is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlWithValues BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.WithValues(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
