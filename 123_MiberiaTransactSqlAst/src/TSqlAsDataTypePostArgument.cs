/*
 * Models a syntax node made of the keyword member Aas followed by the SqlDataType member Type, and
 * hands Type back through GetDataType for ISqlDataTypeArgument. Internal constructors check both
 * members for null before chaining to protected constructors that store them, while the error
 * constructors keep only a location or raw text. GetSlot and SlotCount expose the two children in
 * the fixed order Aas then Type, the same order the nested Serializer writes and reads. New
 * instances come from TSqlEmit, through Copy and Replace or through the nested Builder, which
 * edits only Type and, given an origin node, keeps that origin's Aas.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using MemberAccessor = Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlDataType, Miberia.Transact.Sql.Ast.TSqlAsDataTypePostArgument.Builder>;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Nil = Zenletia.Common.Nil;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Represents the TSqlAsDataTypePostArgument:
    /// <code>
    /// AsDataTypePostArgument
    ///     : Aas [DataType]
    /// </code>
    /// </summary>
    public class TSqlAsDataTypePostArgument : SqlCompound, ISqlPostArgument, ISqlDataTypeArgument
    {
        #region Constants
        public const string NodeName = "AsDataTypePostArgument";
        #endregion
        #region Members
        public readonly SqlKeyword Aas;
        public readonly SqlDataType Type;
        public SqlDataType GetDataType()
        {
            return Type;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Validation runs inside the chained argument list because a constructor initializer
        /// cannot hold statements. The conditional always yields aas, since MemberValidation either
        /// throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAsDataTypePostArgument(SqlKeyword aas, SqlDataType type) : this(MemberValidation(aas, type) ? aas : null, type, 0) 
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlDataType type)
        {
            // Aas is checked before Type, so when both are null the exception names "Aas". The
            // method returns true only so it can sit inside the constructor-chain expression.
            var memberName = aas is null ? "Aas" : type is null ? "Type" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(
                    memberName, "" + nameof(TSqlAsDataTypePostArgument) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this storing constructor a signature distinct from
        /// the validating one. It does no null check, and the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAsDataTypePostArgument(SqlKeyword aas, SqlDataType type, int __filler) : base(0) 
        {
            // Reads and discards the static InitToken, which the static constructor copies from
            // TSqlLanguageServices.InitToken.
            _ = InitToken;
            this.Aas = aas;
            this.Type = type;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAsDataTypePostArgument(SqlKeyword aas, SqlDataType type, ref LocationInfo locationInfo) : this(
            ref locationInfo,
                MemberValidation(aas, type) ? aas : null,
                type)
        {
        }

        /// <summary>
        /// Stores a located node; the false passed to the base marks it as not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAsDataTypePostArgument(
            ref LocationInfo locationInfo,
                SqlKeyword aas,
                SqlDataType type)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Aas = aas;
            this.Type = type;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAsDataTypePostArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAsDataTypePostArgument(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from a location alone, so Aas and Type stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAsDataTypePostArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAsDataTypePostArgument(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion
        
        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AsDataTypePostArgument;

        /// <summary>
        /// Index 0 is Aas and index 1 is Type, and any other index throws. SlotCount must stay 2
        /// while there are these two children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Aas);
            if (index == 1) return slot.Fill(Type);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAsDataTypePostArgument, TSqlAsDataTypePostArgument.Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// Builds a new node through TSqlEmit that always reuses Aas, and a null type keeps the
        /// current Type. Copy() therefore duplicates the node, while Copy(t) replaces only Type.
        /// The result is then registered through TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAsDataTypePostArgument Copy(SqlDataType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tsqlasdatatypepostargument = TSqlEmit.Instance.CreateAsDataTypePostArgument(
                Aas,
                type == null ? Type : type);
            this.TrackCopy(tsqlasdatatypepostargument, trackerTokenSource);
            return tsqlasdatatypepostargument;
        }

        /// <summary>
        /// Passes each child through the replacer context and builds a new node from the results,
        /// so a replacement inside Aas or Type yields a new parent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateAsDataTypePostArgument(
                ctx.Apply(this.Aas),
                ctx.Apply(this.Type));
        }
        #endregion
        
        #region Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;
        #endregion
        
        #region Reflection
        static readonly Nil InitToken;

        static TSqlAsDataTypePostArgument()
        {
            TSqlAsDataTypePostArgument.InitToken = TSqlLanguageServices.InitToken;
            
        }
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAsDataTypePostArgument, TSqlAsDataTypePostArgument.Builder>
        {

            protected override TSqlAsDataTypePostArgument CreateErrorNode(
                ref LocationInfo location)
            {
                return new TSqlAsDataTypePostArgument(ref location);
            }

            protected override TSqlAsDataTypePostArgument CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TSqlAsDataTypePostArgument(text);
            }

            public override TSqlAsDataTypePostArgument.Builder CreateBuilder(
                TSqlAsDataTypePostArgument node)
            {
                return new TSqlAsDataTypePostArgument.Builder(node);
            }
        }
        #endregion
        
        #region Serializer
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723842435138L;
        /// <summary>
        /// The Export attribute publishes the serializer for MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlAsDataTypePostArgument>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Aas and then Type. CreateObject reads them back in the same order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlAsDataTypePostArgument node, SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.Type);
            }

            protected override TSqlAsDataTypePostArgument CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read becomes Aas and the
                // second becomes Type. The filler constructor stores them without the null check.
                return new TSqlAsDataTypePostArgument((SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), 0);
            }

        }
        #endregion
        #region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlAsDataTypePostArgument>
		{
			/// <summary>
			/// Holds the Type value or a nested builder for it, and is filled from the origin node
			/// when one is given.
			/// </summary>
			private BaseBuilder.Member<SqlDataType> type;
			public Builder(TSqlAsDataTypePostArgument origin = null) : base(origin)
			{
				if (origin != null)
				{
					type.Value = origin.Type;
				}
			}

			public override int TypeId => TSqlConstants.AsDataTypePostArgument;

			/// <exception cref="System.ArgumentNullException">
			/// Value can't be null.
			/// </exception>
			public SqlDataType Type
			{
				get => type.Value;
				// Null is rejected here with ArgumentNullException instead of being stored.
				set => type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
			}

			/// <summary>
			/// GetTypeBuilder, SetTypeBuilder and GetTypeSlot all act on the same type member that
			/// the Type property reads and writes.
			/// </summary>
			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref type);
			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType => type.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
			public MemberProxy<SqlDataType> GetTypeSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.type);

			protected override TSqlAsDataTypePostArgument BuildImpl()
			{
				// With an origin, Copy reuses the origin's Aas and takes the builder's current
				// Type value.
				if (Origin != null) return Origin.Copy(type.GetValue(), CopyTrackerToken);
				try
				{
					// Without an origin, the node is emitted from the Type value and the collected
					// Comments.
					return TSqlEmit.Instance.AsDataTypePostArgument(
						type.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException raised by the emitter is rethrown as the base
					// builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
    }
}
